/*
 * Runs one scenario attempt. It starts the countdown and collects outcome flags and messages from
 * the collision, bounds, bad-maneuver and timeout handlers. It ends the attempt by freezing time
 * and building a Result. Each handler checks _hasFinished, so only the first ending event counts,
 * and running out of time only sets a flag. Leaving through finishScenario or goToMainMenu
 * restores normal time. A practice run that finishes without failing is saved as Good or as
 * Warnings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenarioController : Controller
{
	private bool _hasCollided;
	private bool _hasManeuveredBad;
	private bool _hasLeftRecommendedBounds;
	private bool _hasFinished;
	private bool _isOutOfTime;
	private bool _isRunning;
	private Result _result;
	private float currentSlowScale;

	private Timer _timer;
    private List<string> _warningMessages = new List<string>();
    private List<string> _badManMessages = new List<string>();

	[SerializeField]
	private int _availableTime = 60;

	public bool HasFinished
	{
		get { return _hasFinished; }
		set { _hasFinished = value; }
	}
			
	public bool IsRunning
	{
		get { return _isRunning; }
		set { _isRunning = value; }
	}
	
	public float CurrentSlowScale
	{
		get { return currentSlowScale; }
		set { currentSlowScale = value; }
	}
	
	public bool IsOutOfTime
	{
		get { return _isOutOfTime; }
		set { _isOutOfTime = value; }
	}

	public Timer Timer
	{
		get { return _timer; }
		set { _timer = value; }
	}
			
	public Result Result
	{
		get { return _result; }
		set { _result = value; }
	}
	
	protected override void Awake ()
	{
		_timer = GetComponent<Timer>();
        // Every object tagged Player whose name differs from the current scenario's model is
        // deactivated and destroyed, which leaves only the selected boat.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject o in objs)
        {
            if (o.name != GameManager.Instance.CurrentScenario.ModelName)
            {
                o.SetActive(false);
                Destroy(o);
            }
        }
	}

	public void initScenario()
	{
		_isRunning = true;
		// Time may still be frozen from a finished attempt, so the normal scale is restored before
		// the timer starts.
		revertSlowDown();
		_timer.startTimer(_availableTime);
	}

	public void playAgain()
	{
		// Reloads the current scene by parsing the active scene's name into the Scenes enum,
		// ignoring case; Enum.Parse throws if no member matches.
		changeScene((Scenes) System.Enum.Parse( typeof( Scenes ), SceneManager.GetActiveScene().name, true));
	}

	public void keepPlaying()
	{
		revertSlowDown();
		IsRunning = false;
	}

	public Result handleScenarioCompletion()
	{		
		// slowDown with no argument sets the time scale to 0, which freezes the simulation behind
		// the result screen.
		slowDown();
		HasFinished = true;
		_isRunning = false;
		_timer.stopTimer();
		_result = new Result(_hasCollided, _hasManeuveredBad, _hasLeftRecommendedBounds, _isOutOfTime, HasFinished, _warningMessages, _badManMessages);
		return _result;
	}


	public void handleRecommendedBoundsExit()
    {
		if (!_hasFinished)
		{
			_hasLeftRecommendedBounds = true;
			handleScenarioCompletion ();
		}
	}

	public void handleBadManeuver(BadManeuver detecter)
    {
		if (!_hasFinished) 
		{
			// Warnings are only recorded, once per distinct message, and do not end the run; any
			// other bad maneuver marks failure and ends it.
			if(detecter.IsWarning)
			{
				if(detecter.ShowInSummary && !_warningMessages.Contains(detecter.Message))
					_warningMessages.Add(detecter.Message);
			}
			else
			{
				_hasManeuveredBad = true;
				if(detecter.ShowInSummary && !_badManMessages.Contains(detecter.Message))
					_badManMessages.Add(detecter.Message);
				handleScenarioCompletion ();
			}
		}
	}

	public void handleCollision()
    {
		if (!_hasFinished) 
		{
			// A collision counts both as a bad maneuver and as a collision in the Result.
			_hasManeuveredBad = true;
			_hasCollided = true;
			handleScenarioCompletion ();
		}
	}

	public void handleOutOfTime()
	{
		if (!_hasFinished) 
		{
			_isOutOfTime = true;
		}
	}
		
	public override void goToMainMenu()
	{
		// Time.timeScale survives scene loads, so normal speed is restored before leaving.
		revertSlowDown();
		base.goToMainMenu();
	}

	public void finishScenario ()
	{			
		revertSlowDown ();		
		// HasFinished is checked before _result, because _result is only built when the scenario
		// completes.
		if (GameManager.Instance.CurrentScenarioMode == ScenarioMode.Practice && HasFinished && !_result.Failed) {
			if(_result.WarningMessages.Count > 0)
				saveScenarioStatus(ScenarioResult.Warnings);
			else
				saveScenarioStatus(ScenarioResult.Good);
		}		
		GameManager.Instance.showAd = true; 
		changeScene (Scenes.ScenarioSelection);
        
	}

	public void slowDown()
	{
		// A currentSlowScale of 1 marks a full stop; fixedDeltaTime becomes 0 together with the
		// time scale.
		currentSlowScale = 1f;
		Time.timeScale = 0f;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
	}

	public void slowDown(float percentage)
	{
		currentSlowScale = percentage;
		// The slowdown compounds: from scale 1, slowDown(0.25) gives 0.75 and a second call gives
		// 0.5625, with fixedDeltaTime at 0.02 times that scale (0.015 after the first call).
		percentage = 1f - percentage;
		Time.timeScale *= percentage;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
	}

	public void revertSlowDown()
	{
		// 0.02 is the base physics step that the slowDown methods scale.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		currentSlowScale = 0f;
	}

	/// <summary>
	/// Save the user's scenario results in DataBase.
	/// </summary>
	/// <returns>Result of query</returns>
	private bool saveScenarioStatus (ScenarioResult res)
	{
		List<Parameter> parameters = new List<Parameter>();
		
		// The result enum is stored as its integer value, and the other ids as text.
		Parameter param = new Parameter ("COMPLETED", ((int)res).ToString ());
		parameters.Add (param);
		
		param = new Parameter ("IDSCENARIO", GameManager.Instance.CurrentScenario.Id.ToString ());
		parameters.Add (param);
		
		param = new Parameter ("IDBOAT", GameManager.Instance.CurrentScenario.Boat.Id.ToString ());
		parameters.Add (param);
		
		param = new Parameter ("IDSCENARIOTYPE", ((int)GameManager.Instance.CurrentScenario.Type).ToString());
		parameters.Add (param);
		
		return GameDBM.Instance.executeModificationQuery ("QueryUpdateScenario", parameters);
	}
}
