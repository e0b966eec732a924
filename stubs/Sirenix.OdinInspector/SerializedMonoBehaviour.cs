// Stand-in for Odin's SerializedMonoBehaviour: a MonoBehaviour whose dictionaries Odin serializes (plain here).
namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
