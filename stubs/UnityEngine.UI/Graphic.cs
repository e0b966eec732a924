// Stand-in for Unity UI's Graphic: the base of every drawn UI element, with its tint color.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }
}
