/*
 * Drives the radar's orthographic camera and keeps the "Radar"-tagged icons at a readable size as
 * the zoom changes. The icons are gathered lazily, in Start or on the first zoom change, whichever
 * comes first.
 */
using UnityEngine;

public class RadarCameraController : MonoBehaviour {
    
    private GameObject[] _listLabels;
    private GameObject[] _listIcons;
    private Transform _tf;
    private Camera _camera;
    

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        _tf = gameObject.GetComponent<Transform>();
    }

    void Start () {
        if (_listIcons == null) { 
            loadList();
        }
	}


    private void loadList()
    {
        _listIcons = GameObject.FindGameObjectsWithTag("Radar");
        foreach (GameObject go in _listIcons)
        {
            go.GetComponent<Transform>().localScale = new Vector3(245.2f, 245.2f, 245.2f);
        }
    }
    

    public void setOrthographicSize(float value)
    {
        this._camera.orthographicSize = value;
        updateIcons();
    }

    private void updateIcons()
    {
        float scale = 0.048f * _camera.orthographicSize + 15.2f;
        if (_listIcons == null)
        {
            
            loadList();
        }

        foreach (GameObject go in _listIcons)
        {

            Transform t = go.GetComponent<Transform>();
            // The scale grows with zoom: size 200 gives 0.048*200+15.2 = 24.8. Dividing by the
            // parent's x scale keeps the world size the same, so each icon needs a parent.
            t.localScale = new Vector3(scale / t.parent.localScale.x, scale / t.parent.localScale.x, scale / t.parent.localScale.x);
        }

        scale = 0.038f * _camera.orthographicSize + 6f;
    }
}
