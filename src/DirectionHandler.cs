using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Class used to animate wind arrows. It is based on attaching the script to a "Line Renderer" component
/// and using Bezier curves to generate a smooth line. Line renderer component provides the reference to the
/// material. So, it is necessary to create a new material each time you determine a new wind direction,
/// because changes in the material affect the behaviour of all arrows that have been created without
/// a specific material.
/// </summary>
public class DirectionHandler : MonoBehaviour
{
    [SerializeField]
    private float smoothness = 3f;
    private LineRenderer _lr;
    private Transform _tf;
    private Vector3[] _positions;
    private Material _arrowMaterial;


    void Start()
    {
        _tf = GetComponent<Transform>();
        Transform[] positionTransforms = GetComponentsInChildren<Transform>();
        // The root itself is among the found transforms and is skipped by name, so there is one
        // slot fewer than transforms.
        _positions = new Vector3[positionTransforms.Length - 1];
        int index = 0;
        foreach (Transform tr in positionTransforms)
        {
            if (tr.gameObject.name != gameObject.name)
            {
                _positions[index] = tr.position;
                index++;
            }
        }

        _lr = GetComponent<LineRenderer>();
        // Must match the curve length: 3 points at smoothness 3 give 9 positions, as built below.
        _lr.numPositions = _positions.Length * Mathf.RoundToInt(smoothness);

        Vector3[] smoothCurve = makeSmoothCurve(_positions, smoothness);

        for (int i = 0; i < smoothCurve.Length; i++)
        {
            _lr.SetPosition(i, smoothCurve[i]);
        }

        _tf.eulerAngles = new Vector3(90, _tf.eulerAngles.y, _tf.eulerAngles.z);

        // The renderer's own copy of the material, so this arrow's offset moves no other arrow.
        _arrowMaterial = _lr.material;

        StartCoroutine(animateArrows());
    }

    private IEnumerator animateArrows()
    {
        while (true)
        {
            // Scrolls the offset from 0 to minus the x tiling in 0.0005 steps, then restarts. The
            // wait is shorter than a frame, so the pace follows the frame rate.
            for (float i = 0f; i > -_arrowMaterial.mainTextureScale.x; i -= 0.0005f)
            {
                _arrowMaterial.mainTextureOffset = new Vector2(i, _arrowMaterial.mainTextureOffset.y);
                yield return new WaitForSeconds(0.0016f);
            }
        }

    }

    // **** METHOD TAKEN FROM http://wiki.unity3d.com/index.php?title=Calculate_Bezier_path ****
    private Vector3[] makeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
    {
        List<Vector3> arrayAux;
        List<Vector3> points;
        int curves = 0;
        int points_number = 0;


        // Clamped so there is at least one output point per control point.
        if (smoothness < 1.0f) smoothness = 1.0f;

        curves = arrayToCurve.Length;
        points_number = curves * Mathf.RoundToInt(smoothness) - 1;

        points = new List<Vector3>(points_number);

        float auxT = 0;

        for (int i = 0; i < points_number + 1; i++)
        {
            // t runs evenly from 0 to 1; with 9 points it steps by 0.125.
            auxT = Mathf.InverseLerp(0, points_number, i);
            arrayAux = new List<Vector3>(arrayToCurve);

            // **** FROM http://wiki.unity3d.com/index.php?title=Mathfx#Bezier_Curves ****
            for (int j = curves - 1; j > 0; j--)
            {
                // Each pass blends neighbours, leaving the point in slot 0. This is one Bezier
                // over all points, so it passes only through the first and last.
                for (int k = 0; k < j; k++)
                {
                    arrayAux[k] = (1 - auxT) * arrayAux[k] + auxT * arrayAux[k + 1];
                }
            }
            // **** END ****

            points.Add(arrayAux[0]);
        }

        return points.ToArray();
    }
    //**** END METHOD ****
}
