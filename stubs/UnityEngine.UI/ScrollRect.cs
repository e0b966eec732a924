// Stand-in for Unity UI's ScrollRect and Scrollbar: scrolling containers the project only enables and disables.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
    }

    public class Scrollbar : MonoBehaviour
    {
    }
}
