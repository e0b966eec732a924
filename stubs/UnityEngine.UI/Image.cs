// Stand-in for Unity UI's Image: a sprite drawn on the canvas, filled to fillAmount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
}
