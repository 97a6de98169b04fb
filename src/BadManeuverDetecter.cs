/*
 * Base behaviour for detectors that report a bad maneuver. On Start it caches its Transform and
 * registers itself with ScenarioView, and when given a positive active time it switches itself off
 * after that many seconds. The concrete detector adds cast settings and picks a cast strategy from
 * CastType. It then starts that strategy's coroutine, which reads the detector's properties and
 * calls badManDel when it sees something on the checked layers. Subscribers receive the detector
 * itself, so they can read its Message, IsWarning and summary settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BadManeuver : MonoBehaviour {
    [SerializeField]
    protected bool _isWarning;
    [SerializeField]
    protected float _timeToTrigger;
    [SerializeField]
    protected string _message = string.Empty;
    [SerializeField]
    protected float _availableActiveTime;
    protected Transform _tf;

    /// <summary>
    /// Called by the strategy with this detector as its argument; if no handler is attached, the
    /// checks still run but nothing is reported.
    /// </summary>
    public BadManeuverDelegate badManDel;

    protected bool _showInSummary = true;
    protected int _notificationDuration = 3;

    public bool IsWarning {
        get { return _isWarning; }
        set { _isWarning = value; }
    }

    public string Message {
        get { return _message; }
        set { _message = value; }
    }

    public Transform Tf {
        get { return _tf; }
        set { _tf = value; }
    }

    public float TimeToTrigger {
        get { return _timeToTrigger; }
        set { _timeToTrigger = value; }
    }

    public bool ShowInSummary {
        get { return _showInSummary; }
        set { _showInSummary = value; }
    }

    public int NotificationDuration {
        get { return _notificationDuration; }
        set { _notificationDuration = value; }
    }

    protected virtual void Start() {
        _tf = GetComponent<Transform>();
        ScenarioView.Instance.addBadManDetecter(this);

        // A zero or negative active time leaves the detector enabled with no time limit.
        if (_availableActiveTime > 0f) {
            StartCoroutine(checkTimeLeft());
        }
    }

    /// <summary>
    /// Counts down in whole one-second waits, so a fractional time rounds up: 2.5 goes to 1.5, 0.5
    /// and -0.5, and ends after three waits.
    /// </summary>
    protected virtual IEnumerator checkTimeLeft() {
        float secondsLeft = _availableActiveTime;
        while (secondsLeft > 0) {
            secondsLeft--;
            yield return new WaitForSeconds(1f);
        }

        // Only this component is disabled; its GameObject stays active.
        enabled = false;
    }

    public delegate void BadManeuverDelegate(BadManeuver detecter);
}

public class BadManeuverDetecter : BadManeuver {
    [SerializeField]
    float _sphereCastRadius = 5f;
    [SerializeField]
    float _maxDistance = 500f;
    [SerializeField]
    float _radius = 25f;

    [SerializeField]
    Direction _direction;

    [SerializeField]
    bool _showCastInGame;
    [SerializeField]
    Material _material;
    LineRenderer _line;

    public CastType _castType;

    CastStrategy _strategy;

    [SerializeField]
    LayerMask _layerToCheck = 1 << 8;

    public float SphereCastRadius {
        get { return _sphereCastRadius; }
        set { _sphereCastRadius = value; }
    }

    public float MaxDistance {
        get { return _maxDistance; }
        set { _maxDistance = value; }
    }

    public float Radius {
        get { return _radius; }
        set { _radius = value; }
    }

    public Direction Direction {
        get { return _direction; }
        set { _direction = value; }
    }

    public LineRenderer Line {
        get { return _line; }
        set { _line = value; }
    }

    public bool ShowCastInGame {
        get { return _showCastInGame; }
        set { _showCastInGame = value; }
    }

    public Material Material {
        get { return _material; }
        set { _material = value; }
    }

    public CastType CastType {
        get { return _castType; }
        set { _castType = value; }
    }

    public LayerMask LayerToCheck {
        get { return _layerToCheck; }
        set { _layerToCheck = value; }
    }

    protected override void Start() {
        // Runs first because every strategy reads Tf, and base.Start is what assigns it.
        base.Start();

        // Any CastType not listed falls back to the beam cast.
        switch (_castType) {
            case CastType.Beam:
                _strategy = new BeamStrategy(this);
                break;
            case CastType.Sphere:
                _strategy = new SphereStrategy(this);
                break;
            case CastType.Capsule:
                _strategy = new CapsuleStrategy(this);
                break;
            default:
                _strategy = new BeamStrategy(this);
                break;
        }

        StartCoroutine(_strategy.checkBadManeuvers());
    }
}
