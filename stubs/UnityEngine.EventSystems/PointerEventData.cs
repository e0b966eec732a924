// Stand-in for Unity's PointerEventData: where on the screen a pointer event happened.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }

        public PointerEventData(Vector2 position)
        {
            this.position = position;
        }
    }
}
