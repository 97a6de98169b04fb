/*
 * Runs the ship's minimap through a secondary top-down camera. Start finds the "Player" object,
 * builds four zoom levels and launches two endless coroutines. One recentres the camera over the
 * ship every frame; the other refreshes the course and speed labels each second. Zoom steps go
 * through RadarCameraController.setOrthographicSize. Update pins the success-area icon to the
 * minimap edge when its target is out of view.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class RadarController : MonoBehaviour
{
    /// <summary>
    /// Callers pass these raw ints to MoveCamera: 4 zooms in and 5 zooms out. Any other value is
    /// ignored.
    /// </summary>
    private enum Direcciones { ADELANTE = 4, ATRAS = 5 };

    protected SimPosTimeData simPosTimeData = new SimPosTimeData();
    [SerializeField]
    private Camera secondaryCamera;


    private GPSZoomSetting _currentZoomValue;
    [SerializeField]
    private Transform _successBounds;
    private Transform _tfSecCamera;
    private Transform _tfShip;
    private Transform _iconSuccessBounds;
    [SerializeField]
    private Collider logicBounds;
    [SerializeField]
    private Material oceanTileIcon;
    [SerializeField]
    private GameObject _navDataPanel;
    [SerializeField]
    private TextMeshProUGUI _COGValueText;
    [SerializeField]
    private TextMeshProUGUI _SOGValueText;
    [SerializeField]
    private TextMeshProUGUI scaleText;
    private GameObject _ship;
    /// VARIABLES HOLD GPS ***********************************************
    internal float timeButtonDown;

    //calibrate the zoom speed in the inspector
    [SerializeField]
    private float zoomSpeed = 400f;
    /// <summary>
    /// Start fills this array so that each entry's ZoomValue equals its index, which MoveCamera
    /// relies on when stepping.
    /// </summary>
    private GPSZoomSetting[] _zoomValues = new GPSZoomSetting[4];

    private void Awake()
    {
        simPosTimeData = new SimPosTimeData();
    }

    void Start()
    {
        _ship = GameObject.FindGameObjectWithTag("Player");
        _tfShip = _ship.GetComponent<Transform>();
        _iconSuccessBounds = _successBounds.FindChild("RadarIcon");
        // This changes the material asset itself, so every renderer sharing it gets the 159x159
        // tiling.
        oceanTileIcon.mainTextureScale = new Vector2(159f, 159f);

        // A higher level means a smaller orthographic size, so a closer view: 300, 200, 150 and
        // 100 from level 0 to level 3. Play starts at 200.
        _zoomValues[3] = new GPSZoomSetting(3, 100.0f, 93.5f);
        _zoomValues[2] = new GPSZoomSetting(2, 150.0f, 140.25f);
        _zoomValues[1] = new GPSZoomSetting(1, 200.0f, 187.0f);
        _zoomValues[0] = new GPSZoomSetting(0, 300.0f, 187.0f);

        _currentZoomValue = _zoomValues[1];


        _tfSecCamera = secondaryCamera.GetComponent<Transform>();
        // Only x and z follow the ship; the camera keeps its own height.
        _tfSecCamera.position = new Vector3(_tfShip.position.x, _tfSecCamera.position.y, _tfShip.position.z);
        

        updateMiniMapZoomVizSettings();
        FollowShip();

        // Activar coroutine de actualizar los datos de navegacion
        StartCoroutine(updateNavDataCor());
    }

    void Update()
    {
        //Obtenemos la posicion del area de exito en el minimapa.
        Vector3 viewportPoint = secondaryCamera.WorldToViewportPoint(_successBounds.position);
        // A z above 0 means the point is in front of the camera. An x and y strictly inside 0..1
        // mean it lies within the minimap view.
        bool isOnScreen = viewportPoint.z > 0 && viewportPoint.x > 0 && viewportPoint.x < 1 && viewportPoint.y > 0 && viewportPoint.y < 1;
        if (!isOnScreen)
        {
            Vector3 screenCoords = secondaryCamera.WorldToViewportPoint(_successBounds.position);
            // Clamps to a 5% margin, so (1.3, 0.4) becomes (0.95, 0.4). A z of 1 places the icon
            // one unit in front of the camera.
            Vector3 newCoords = new Vector3(
                    (screenCoords.x > 0.95f) ? 0.95f : (screenCoords.x < 0.05f ? 0.05f : screenCoords.x),
                    (screenCoords.y > 0.95f) ? 0.95f : (screenCoords.y < 0.05f ? 0.05f : screenCoords.y),
                    1f
                );
            _iconSuccessBounds.position = secondaryCamera.ViewportToWorldPoint(newCoords);
        }
        else
        {
            // When the target is back on screen, the icon returns to its parent's origin.
            _iconSuccessBounds.localPosition = Vector3.zero;
        }
    }


    internal void updateNavData()
    {
        // Nothing updates while the panel is hidden, so the labels keep their last values.
        if (_navDataPanel.activeSelf)    
        {
            Station sh = _ship.GetComponent<Station>();
            if (sh != null)
            {
                // The casts truncate, so 12.9 knots shows as 12.
                simPosTimeData.heading = (int)sh.Heading;
                simPosTimeData.speed = (int)(sh.Speed);
            }
            else {
                // Without a Station on the ship, the labels show heading 0 and speed 20.
                simPosTimeData.heading = 0;
                simPosTimeData.speed = 20;
            }


            // The 00# format pads to three digits, so 7 shows as "007º". Speed shows its absolute
            // value.
            _COGValueText.text = string.Format("{0:00#}º", simPosTimeData.heading);           
            _SOGValueText.text = string.Format("{0:00#} kt", Mathf.Abs(simPosTimeData.speed));
        }
    }

    public void MoveCamera(int direccion)
    {
        switch ((Direcciones)direccion)
        {
            case Direcciones.ADELANTE:
                // Levels run 0..3; a step past either end does nothing.
                if (_currentZoomValue.ZoomValue < 3)
                {
                    _currentZoomValue = _zoomValues[_currentZoomValue.ZoomValue + 1];
                    updateMiniMapZoomVizSettings();
                }
                break;
            case Direcciones.ATRAS:
                if (_currentZoomValue.ZoomValue > 0)
                {
                    _currentZoomValue = _zoomValues[_currentZoomValue.ZoomValue - 1];
                    updateMiniMapZoomVizSettings();
                }
                break;
        }
    }

    private void updateMiniMapZoomVizSettings()
    {
        secondaryCamera.GetComponent<RadarCameraController>().setOrthographicSize(_currentZoomValue.CamOrthoSize);
    }

    public void FollowShip()
    {
        StartCoroutine("followShip");
        return;
    }

    internal void StartMoveCamera(int direction)
    {
        // Started by name so that StopMoveCamera can stop it with the same string.
        StartCoroutine("MoveCameraCR",direction);
    }

    internal void StopMoveCamera()
    {
        StopCoroutine("MoveCameraCR");
    }

    /// <summary>
    /// Works like key repeat: one step at once, then, after a 1 s hold, a step every 0.1 s until
    /// stopped.
    /// </summary>
    private IEnumerator MoveCameraCR(int direction) {
        MoveCamera(direction);

        yield return new WaitForSeconds(1f);

        while (true)
        {
            MoveCamera(direction);
            yield return new WaitForSeconds(0.1f);
        }
    }
    

    private IEnumerator followShip()
    {
        while (true)
        {
            //update camera position
            float player_x = _tfShip.position.x;
            float player_z = _tfShip.position.z;
            // rounding to nearest pixel ensures that the background texture doesn't drag behind the player sprite as they move
            float rounded_x = RoundToNearestPixel(player_x);
            float rounded_z = RoundToNearestPixel(player_z);
            Vector3 new_pos = new Vector3(rounded_x, _tfSecCamera.position.y, rounded_z);
            _tfSecCamera.position = new_pos;
            yield return null;
        }
    }

    private IEnumerator updateNavDataCor()
    {
        while (true)
        {

            updateNavData();
            yield return new WaitForSeconds(1.0f);
            
        }
    }

    /// <summary>
    /// Snaps to a 0.001-unit grid: 12.34567 becomes 12345.67, then 12346, then 12.346.
    /// </summary>
    float RoundToNearestPixel(float unityUnits)
    {
        float valueInPixels = unityUnits*1000;
        valueInPixels = Mathf.Round(valueInPixels);
        float roundedUnityUnits = valueInPixels *(0.001f);
        return roundedUnityUnits;
    }
}

/// <summary>
/// One zoom level: its index, the camera's orthographic size for it and a scale value.
/// OceanIconTiling takes no constructor argument and stays 0 unless set.
/// </summary>
class GPSZoomSetting
{
    private int _zoomValue;
    private float _oceanIconTiling;
    private float _camOrthoSize;
    private float _scale;

    public GPSZoomSetting(int zoomValue, float camOrthoSize, float scale)
    {
        this.ZoomValue = zoomValue;
        this.CamOrthoSize = camOrthoSize;
        this.Scale = scale;
    }

    public int ZoomValue
    {
        get
        {
            return _zoomValue;
        }

        set
        {
            _zoomValue = value;
        }
    }

    public float OceanIconTiling
    {
        get
        {
            return _oceanIconTiling;
        }

        set
        {
            _oceanIconTiling = value;
        }
    }

    public float CamOrthoSize
    {
        get
        {
            return _camOrthoSize;
        }

        set
        {
            _camOrthoSize = value;
        }
    }

    public float Scale
    {
        get
        {
            return _scale;
        }

        set
        {
            _scale = value;
        }
    }
}
