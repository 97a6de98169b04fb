/*
 * When a locked entry is clicked, creates the full-version panel under the scene object named
 * Canvas, which is found once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
public class LockedItem : MonoBehaviour {
  public GameObject fullVersionPanel;
  private Transform canvasTf;
  void Awake()
  {
    canvasTf = GameObject.Find("Canvas").transform;
  }
  public void Click()
  {
    GameObject go = Instantiate(fullVersionPanel, canvasTf);
    RectTransform panelRect = go.GetComponent<RectTransform>();
    panelRect.localScale = Vector3.one;
    // Anchors at 0 and 1 with zero offsets stretch the panel to fill the whole canvas.
    panelRect.anchorMax = Vector2.one;
    panelRect.anchorMin = Vector2.zero;
    panelRect.offsetMax = Vector2.zero;
    panelRect.offsetMin = Vector2.zero;
  }
}
