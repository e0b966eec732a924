// Stand-in for TextMesh Pro's TextMeshProUGUI: text drawn on a UI canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
