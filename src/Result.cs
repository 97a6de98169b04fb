/*
 * Carries one run's outcome from ScenarioController to ScenarioView. ScenarioView copies it into
 * the results panel and checks Failed and WarningMessages before showing the rating prompt.
 * Because this is a struct, copies duplicate the flags but share the same two lists.
 */
using System.Collections.Generic;

public struct Result
{
    private bool _hasCollided;
    private bool _hasManeuveredBad;
    private bool _hasLeftRecommendedBounds;
    private bool _hasFinished;
    private bool _isOutOfTime;
    private bool _failed;
    private List<string> _warningMessages;
    private List<string> _badManMessages;

    public Result(bool  hasCollided, bool hasManeuveredBad, bool hasLeftRecommendedBounds, bool outOfTime,
         bool hasFinished, List<string> warningMessages, List<string> badManMessages)
    {
        _hasCollided = hasCollided;
        _hasManeuveredBad = hasManeuveredBad;
        _hasLeftRecommendedBounds = hasLeftRecommendedBounds;
        _isOutOfTime = outOfTime;
        _hasFinished = hasFinished;
        _warningMessages = warningMessages;
        _badManMessages = badManMessages;
        // Failed is computed only here, from collision, bad maneuver and leaving bounds; running
        // out of time does not count, and the later setters never recompute it.
        _failed = _hasCollided || _hasManeuveredBad || _hasLeftRecommendedBounds;
    }

    public bool HasCollided { get => _hasCollided; set => _hasCollided = value; }
    public bool HasManeuveredBad { get => _hasManeuveredBad; set => _hasManeuveredBad = value; }
    public bool HasLeftRecommendedBounds { get => _hasLeftRecommendedBounds; set => _hasLeftRecommendedBounds = value; }
    public bool HasFinished { get => _hasFinished; set => _hasFinished = value; }
    public bool Failed { get => _failed; set => _failed = value; }
    public List<string> WarningMessages { get => _warningMessages; set => _warningMessages = value; }
    public List<string> BadManMessages { get => _badManMessages; set => _badManMessages = value; }
    public bool IsOutOfTime { get => _isOutOfTime; set => _isOutOfTime = value; }
}
