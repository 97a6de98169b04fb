// Stand-in for TextMesh Pro's UI text component: a text and a colour.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
