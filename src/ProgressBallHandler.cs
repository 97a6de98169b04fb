/*
 * Treats each child of this RectTransform as a progress ball, colouring balls up to the current
 * index as viewed and the rest as not viewed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBallHandler : MonoBehaviour
{
    [SerializeField]
    Color _colorViewed;
    [SerializeField]
    Color _colorNotViewed;
    [SerializeField]
    GameObject _progressBallPrefab;
    int _index;

    RectTransform _rt;
    Image _currentBall;

    public int Index
    {
        get
        {
            return _index;
        }

        set
        {
            _index = value;
        }
    }

    void Awake()
    {
        _rt = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Needs Awake to have cached the RectTransform. Resets every ball and then marks only the
    /// first, so at least one child must exist.
    /// </summary>
    public void init()
    {
        for (int i = 0; i < _rt.childCount; i++)
        {
            setBallColor(i, _colorNotViewed);
        }
        _index = 0;
        setBallColor(_index, _colorViewed);
    }

    /// <summary>
    /// next and previous keep the index between 0 and the last child, and recolour only the ball
    /// they move onto or off.
    /// </summary>
    public void next()
    {
        if (_index < _rt.childCount - 1)
        {
            _index++;
            setBallColor(_index, _colorViewed);
        }
    }

    public void previous()
    {
        if (_index > 0)
        {
            setBallColor(_index, _colorNotViewed);
            _index--;
        }
    }

    /// <summary>
    /// With five balls, update(2) colours balls 0 to 2 as viewed and balls 3 and 4 as not viewed;
    /// newIndex must name an existing child.
    /// </summary>
    public void update(int newIndex)
    {
        for (int i = 0; i < newIndex; i++)
        {
            setBallColor(i, _colorViewed);
        }
        for (int i = newIndex; i < _rt.childCount; i++)
        {
            setBallColor(i, _colorNotViewed);
        }
        _index = newIndex;
        setBallColor(_index, _colorViewed);
    }

    public void addBall()
    {
        RectTransform ball = Instantiate(_progressBallPrefab, gameObject.transform).GetComponent<RectTransform>();
        ball.localScale = Vector3.one;
    }

    void setBallColor(int index, Color color)
    {
        _rt.GetChild(index).GetComponent<Image>().color = color;
    }
}
