/*
 * Adjusts one water trail to the boat's speed band. Inspector fields hold an emit flag, lifetime,
 * color gradient and local position for each of five bands, and setSpeed copies the matching set
 * into a TrailConf and applies it. A trail that stops emitting keeps its other settings. A
 * lifetime change is eased in by a coroutine, which is replaced if a newer change arrives.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;

public class TrailHandler : MonoBehaviour{

    private Trail _trail;
    private Transform _tf;

    [SerializeField]
    private bool _emitReverse;
    [SerializeField]
    private float _lifeTimeReverse;
    [SerializeField]
    private Gradient _colReverse;
    [SerializeField]
    private Vector3 _posReverse;

    [SerializeField]
    private bool _emitStopped;
    [SerializeField]
    private float _lifeTimeStopped;
    [SerializeField]
    private Gradient _colStopped;
    [SerializeField]
    private Vector3 _posStopped;

    [SerializeField]
    private bool _emitSlow;
    [SerializeField]
    private float _lifeTimeSlow;
    [SerializeField]
    private Gradient _colSlow;
    [SerializeField]
    private Vector3 _posSlow;

    [SerializeField]
    private bool _emitFast;
    [SerializeField]
    private float _lifeTimeFast;
    [SerializeField]
    private Gradient _colFast;
    [SerializeField]
    private Vector3 _posFast;

    [SerializeField]
    private bool _emitTop;
    [SerializeField]
    private float _lifeTimeTop;
    [SerializeField]
    private Gradient _colTop;
    [SerializeField]
    private Vector3 _posTop;

    /// <summary>
    /// The running lifetime coroutine, kept so a new speed change can stop it.
    /// </summary>
    private Coroutine _cor;

    // Use this for initialization
    void Start()
    {
        _trail = GetComponent<Trail>();
        _tf = GetComponent<Transform>();
    }

    public void setSpeed(Simulation.Velocity velocity)
    {
        // A Velocity outside the five cases leaves conf at its defaults, so Emit is false and the
        // trail stops emitting.
        TrailConf conf = new TrailConf();

        switch (velocity)
        {
            case Simulation.Velocity.Reverse:
                conf.Emit = _emitReverse;
                conf.LifeTime = _lifeTimeReverse;
                conf.Col = _colReverse;
                conf.Pos = _posReverse;
                break;
            case Simulation.Velocity.Stopped:
                conf.Emit = _emitStopped;
                conf.LifeTime = _lifeTimeStopped;
                conf.Col = _colStopped;
                conf.Pos = _posStopped;
                break;
            case Simulation.Velocity.Slow:
                conf.Emit = _emitSlow;
                conf.LifeTime = _lifeTimeSlow;
                conf.Col = _colSlow;
                conf.Pos = _posSlow;
                break;
            case Simulation.Velocity.Fast:
                conf.Emit = _emitFast;
                conf.LifeTime = _lifeTimeFast;
                conf.Col = _colFast;
                conf.Pos = _posFast;
                break;
            case Simulation.Velocity.Top:
                conf.Emit = _emitTop;
                conf.LifeTime = _lifeTimeTop;
                conf.Col = _colTop;
                conf.Pos = _posTop;
                break;

            default:
                break;
        }

        setTrailsConf(conf);
    }

    private void setTrailsConf(TrailConf conf)
    {
        _trail.Emit = conf.Emit;
        // Color, lifetime and position change only while emitting; a trail switched off keeps the
        // last band's values.
        if (_trail.Emit)
        {
            // Keeps the trail's current color keys and takes only the alpha keys from the band's
            // gradient.
            _trail.TrailData.ColorOverLife.SetKeys(_trail.TrailData.ColorOverLife.colorKeys, conf.Col.alphaKeys);
            // Stopping the old coroutine first keeps two coroutines from writing Lifetime at once;
            // the new one starts from wherever the old one left off.
            if (_cor != null) { StopCoroutine(_cor); }
            _cor = StartCoroutine(changeLifeTime(_trail.TrailData, conf.LifeTime));
            _tf.localPosition = conf.Pos;
        }
    }

    /// <summary>
    /// Moves the lifetime toward toSize in ten steps of 0.25 s each, ending on toSize. Going from 1
    /// to 3 steps by 0.2 per step. When the values are equal, pace is 0 and the loop exits at once.
    /// </summary>
    private IEnumerator changeLifeTime(PCTrailRendererData trail, float toSize)
    {
        float pace = (toSize - trail.Lifetime) / 10;
        float i = trail.Lifetime;

        // The test flips with the sign of pace, so a decrease such as 3 to 1, with pace -0.2, also
        // ends once i reaches toSize.
        while (pace > 0 ? i < toSize : i > toSize)
        {
            trail.Lifetime = i;
            yield return new WaitForSeconds(0.25f);
            i += pace;
        }
        // Sets the exact target, since summing float steps can stop short of it or pass it.
        trail.Lifetime = toSize;
    }

    /// <summary>
    /// Value type holding one band's settings; the default has Emit false, LifeTime 0, a null Col
    /// and a zero position.
    /// </summary>
    private struct TrailConf
    {
        private bool _emit;

        private float _lifeTime;

        private Gradient _col;

        private Vector3 _pos;

        public bool Emit
        {
            get
            {
                return _emit;
            }

            set
            {
                _emit = value;
            }
        }

        public float LifeTime
        {
            get
            {
                return _lifeTime;
            }

            set
            {
                _lifeTime = value;
            }
        }

        public Gradient Col
        {
            get
            {
                return _col;
            }

            set
            {
                _col = value;
            }
        }

        public Vector3 Pos
        {
            get
            {
                return _pos;
            }

            set
            {
                _pos = value;
            }
        }
    }
}
