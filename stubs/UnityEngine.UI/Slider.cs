// Stand-in for Unity UI's Slider (referenced by a test screen only).
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
    }
}
