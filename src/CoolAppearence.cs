/*
 * Replays an opening animation on the child "Panel/Body" each time this object is enabled again,
 * but not the first time. The body's vertical anchors collapse to their midpoint and then spread
 * back out over about ten frames. The first enable only records the anchors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoolAppearence : MonoBehaviour
{
    private RectTransform _rtBody;

    private int count;
    private float oriAnchorMinY;
    private float oriAnchorMaxY;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        _rtBody = transform.FindChild("Panel/Body") as RectTransform;
        if (count == 0)
        {
            count++;
            // The authored anchors, which each grow returns to even after one was cut short.
            oriAnchorMinY = _rtBody.anchorMin.y;
            oriAnchorMaxY = _rtBody.anchorMax.y;
        }
        else
            StartCoroutine(coolApp());
    }

    IEnumerator coolApp() {
        // Example: anchors 0.2 to 0.8 give a midpoint of 0.5 and a pace of 0.03, so ten frames
        // bring anchorMin back to 0.2, where the 0.01 threshold stops the loop.
        float midPoint = oriAnchorMinY + (oriAnchorMaxY - oriAnchorMinY) / 2.0f;
        _rtBody.anchorMin = new Vector2(_rtBody.anchorMin.x, midPoint);
        _rtBody.anchorMax= new Vector2(_rtBody.anchorMax.x, midPoint);
        float pace = (oriAnchorMaxY - midPoint) / 10;
        while (_rtBody.anchorMin.y - oriAnchorMinY > 0.01) {
            _rtBody.anchorMin = new Vector2(_rtBody.anchorMin.x, _rtBody.anchorMin.y - pace);
            _rtBody.anchorMax = new Vector2(_rtBody.anchorMax.x, _rtBody.anchorMax.y + pace);
            yield return null;
        }
    }
}
