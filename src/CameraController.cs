/*
 * Keeps a rear camera trailing a point tagged "BackPoint". It snaps there in Start. Then, on each
 * physics step, it eases its position toward the point, and while AutoFollowRotation is on it also
 * eases its pitch and yaw. Awake must cache the camera transform before Start uses it. A helper
 * sets the yacht and sea audio volumes for an in-cabin or outside mode.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Transform _backTarget;
    
    public float speed;
    private float posTime;
    public GameObject cameraBack;
    public AudioSource seaAudio;
    public AudioSource[] yachtAudios;
    private Transform _backCameraTf;
    private Animator[] _animators;

    public bool AutoFollowRotation
    {
        get { return autoFollow; }
        set
        {
            autoFollow = value;
        }
    }

    private float outVolumeYachts = 0.1f;
    private float inVolumeYachts = 0.05f;
    private float outVolumeSea = 0.05f;
    private float inVolumeSea = 0.01f;
    private float cameraWidth;
    private float cameraHeight;
    private bool autoFollow = true;

    private void Awake()
    {
        _backCameraTf = cameraBack.GetComponent<Transform>();
    }

    private void Start()
    {
        _backTarget = GameObject.FindGameObjectWithTag("BackPoint").GetComponent<Transform>();
        _backCameraTf.position = _backTarget.position;
        _backCameraTf.rotation = _backTarget.rotation;

        posTime = 1 / speed;
    }

    private void FixedUpdate()
    {
        if (_backCameraTf.position != _backTarget.position)
        {
            // The camera closes a fixed fraction of the remaining gap each step. At a 0.02 s fixed
            // step, t is 0.08, so it moves 8% closer per step and slows as it nears the point.
            _backCameraTf.position = Vector3.Lerp(_backCameraTf.position, _backTarget.position, Time.fixedDeltaTime * 4);
       }

        if (AutoFollowRotation)
        {
            // Roll is forced to 0 so the camera stays level when the target banks. At 0.02 s, t is
            // 0.2.
            Quaternion toRotation = Quaternion.Euler(_backTarget.eulerAngles.x, _backTarget.eulerAngles.y, 0);
            _backCameraTf.rotation = Quaternion.Lerp(_backCameraTf.rotation, toRotation, Time.fixedDeltaTime * 10);
        }
    }

    private void setEnableAnimators(bool value)
    {
        foreach (Animator a in _animators)
        {
            a.enabled = value;
        }
    }

    private void updateAudios(bool inCabin)
    {
        foreach (AudioSource a in yachtAudios)
        {
            // In the cabin, yachts play at 0.05 and the sea at 0.01; outside, they play at 0.1 and
            // 0.05.
            a.volume = inCabin ? inVolumeYachts : outVolumeYachts;
        }
        seaAudio.volume = inCabin ? inVolumeSea : outVolumeSea;
    }
}
