/*
 * Cast strategies do the periodic detection for a BadManeuverDetecter. Each is built with the
 * detector, reads its transform, distances and layer mask on every tick, and calls the detector's
 * badManDel when the check succeeds. Both shown strategies loop forever in a coroutine that the
 * detector starts, waiting one scaled second between checks. When ShowCastInGame is set, the
 * constructor also attaches a visual of the cast to the detector's transform: a LineRenderer for
 * the beam, or a sphere with its collider disabled for the overlap test.
 */
using System.Collections;
using UnityEngine;

public abstract class CastStrategy : MonoBehaviour {
    protected BadManeuverDetecter _detecter;

    public abstract IEnumerator checkBadManeuvers();
    public abstract void debugCast();
}

public class BeamStrategy : CastStrategy {
    /// <summary>
    /// Local-space axis chosen from Direction; TransformDirection turns it into world space on each
    /// tick, so the beam follows the detector's rotation.
    /// </summary>
    Vector3 _directVector;

    public BeamStrategy(BadManeuverDetecter detecter) {
        _detecter = detecter;

        switch (detecter.Direction) {
            case Direction.Forward:
                _directVector = Vector3.forward;
                break;
            case Direction.Back:
                _directVector = Vector3.back;
                break;
            case Direction.Left:
                _directVector = Vector3.left;
                break;
            case Direction.Right:
                _directVector = Vector3.right;
                break;
        }


        if (_detecter.ShowCastInGame) {
            GameObject go = new GameObject();
            go.name = "LineRendererBadMan";
            go.transform.SetParent(_detecter.Tf);
            go.layer = _detecter.gameObject.layer;
            _detecter.Line = go.AddComponent<LineRenderer>();

            _detecter.Line.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            _detecter.Line.receiveShadows = false;
            _detecter.Line.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;

            if (_detecter.Material != null) {
                _detecter.Line.sharedMaterial = _detecter.Material;
            }

            // The width is the cast diameter, so the drawn line is as wide as the swept sphere.
            _detecter.Line.widthMultiplier = _detecter.SphereCastRadius * 2f;
        }
    }

    public override IEnumerator checkBadManeuvers() {
        // Counts consecutive seconds with a hit; it is compared before it is incremented.
        float segs = 0f;
        while (true) {
            Vector3 rayDirection = _detecter.Tf.TransformDirection(_directVector);
            RaycastHit info;
            if (Physics.SphereCast(_detecter.Tf.position, _detecter.SphereCastRadius, rayDirection, out info, _detecter.MaxDistance, _detecter.LayerToCheck)) {
                // With TimeToTrigger 3, successive hits see segs 0, 1, 2 and 3, so the handler
                // first runs on the fourth consecutive hit and on every hit after that;
                // TimeToTrigger 0 fires on the first hit.
                if (segs >= _detecter.TimeToTrigger && _detecter.badManDel != null) {
                    _detecter.badManDel(_detecter);
                }
                segs++;
            } else {
                // A single miss restarts the count.
                segs = 0;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public override void debugCast() {
        if (_detecter.Line != null) {
            // The rendered line is drawn at height 1 above the detector's x and z, while the
            // scene-view line below starts at the true position.
            _detecter.Line.SetPosition(0, new Vector3(_detecter.Tf.position.x, 1f, _detecter.Tf.position.z));
            _detecter.Line.SetPosition(1, new Vector3(_detecter.Tf.position.x, 1f, _detecter.Tf.position.z) + _detecter.Tf.TransformDirection(_directVector) * _detecter.MaxDistance);
        }
        Debug.DrawLine(_detecter.Tf.position, _detecter.Tf.position + _detecter.Tf.TransformDirection(_directVector) * _detecter.MaxDistance);
    }
}

public class SphereStrategy : CastStrategy {
    public SphereStrategy(BadManeuverDetecter detecter) {
        _detecter = detecter;
        if (_detecter.ShowCastInGame) {
            GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            go.name = "SphereRendererBadMan";
            go.layer = _detecter.gameObject.layer;
            // Disabled so the marker sphere takes no part in physics or in the overlap test.
            go.GetComponent<SphereCollider>().enabled = false;
            MeshRenderer renderer = go.GetComponent<MeshRenderer>();

            renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            renderer.receiveShadows = false;
            renderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;

            if (_detecter.Material != null) {
                renderer.sharedMaterial = _detecter.Material;
            }

            Transform tfSphere = go.GetComponent<Transform>();
            tfSphere.SetParent(_detecter.Tf);
            // A primitive sphere is one unit across, so a local scale of twice Radius divided by
            // the parent's x scale gives a world diameter that matches the overlap sphere: Radius
            // 25 under a parent scaled 5 gives local scale 10 and a world diameter of 50.
            tfSphere.localScale = new Vector3(_detecter.Radius / detecter.Tf.localScale.x * 2, _detecter.Radius / detecter.Tf.localScale.x * 2, _detecter.Radius / detecter.Tf.localScale.x * 2);
            tfSphere.localPosition = Vector3.zero;
            tfSphere.localEulerAngles = Vector3.zero;
        }

    }

    public override IEnumerator checkBadManeuvers() {
        while (true) {
            Collider[] colliders = Physics.OverlapSphere(_detecter.Tf.position, _detecter.Radius, _detecter.LayerToCheck);
            if (colliders.Length > 0) {
                // The handler runs once per collider found, so three overlapping colliders give
                // three calls in the same tick.
                foreach (Collider item in colliders) {
                    if (_detecter.badManDel != null) {
                        _detecter.badManDel(_detecter);
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public override void debugCast() {

    }
}
