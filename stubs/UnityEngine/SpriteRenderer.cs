// Stands in for UnityEngine.Sprite and SpriteRenderer: a sprite is a named blank placeholder; a renderer keeps
// the sprite and colour it was given (nothing is drawn).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
