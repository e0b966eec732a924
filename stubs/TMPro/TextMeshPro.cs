// Stand-in for TextMesh Pro's TextMeshPro: text drawn in the world.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
