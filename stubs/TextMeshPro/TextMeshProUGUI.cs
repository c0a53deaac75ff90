// Stand-in for TextMeshPro's UI text component (TMPro.TextMeshProUGUI): not its code. Like the
// engine stand-in's UnityEngine.UI.Text, it holds its text; nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
    }
}
