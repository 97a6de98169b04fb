using UnityEngine;

public class RotateAround : MonoBehaviour {

    private Transform _tf;

    [SerializeField]
    private Transform _targetTF;

	// Use this for initialization
	void Start () {
        _tf = GetComponent<Transform>();
	}

    // Update is called once per frame
    void Update () {
        // Turns 0.02 degrees per frame, so the speed follows the frame rate.
        _tf.RotateAround(_targetTF.position, Vector3.up, 0.02f);
    }
}
