/*
 * Offers the full version. On Start it translates every active TextMeshPro label in the scene by
 * looking up its current text in GameManager's label table. The close button destroys the panel,
 * and Click opens the store page.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
public class GetFullVersionPanel : MonoBehaviour
{
  private string storeURL;
  void Start()
  {
    storeURL = "https://play.google.com/store/apps/details?id=com.ralrizasoftware.reglasdepasoripa";
    TextMeshProUGUI[] labels = FindObjectsOfType<TextMeshProUGUI>();
    foreach (TextMeshProUGUI label in labels)
    {
      string translation;
      bool found = GameManager.Instance.Labels.TryGetValue(label.text, out translation);
      if (found)
      {
        label.text = translation;
        label.text = label.text.Replace("\\n", "\n");
      }
    }
  }
  public void closePanel()
  {
    Destroy(this.gameObject);
  }
  public void Click()
  {
    Application.OpenURL(storeURL);
  }
}
