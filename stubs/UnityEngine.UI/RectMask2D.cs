// Stand-in for Unity UI's RectMask2D, the rectangular clip of a scroll view.
namespace UnityEngine.UI
{
    public class RectMask2D : MonoBehaviour
    {
    }
}
