using UnityEngine;

public static class ColorExtension
{
    public static readonly Color Red = new Color(255f / 255f, 87f / 255f, 101f / 255f);
    public static readonly Color Green = new Color(87f / 255f, 255f / 255f, 109f / 255f);
    public static readonly Color Gold = new Color(255f / 255f, 215f / 255f, 0f / 255f);
    public static readonly Color White = Color.white;
}
