// Stand-in for Odin's SerializedScriptableObject: a ScriptableObject whose dictionaries Odin serializes (plain here).
namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
