// Stands in for UnityEngine.Input: touches and key presses set by the host for the frames that follow.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static Touch? _touch;

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount => _touch.HasValue ? 1 : 0;

        /// <summary>
        /// Ignores index and returns the single touch, and throws when none is held. Unity throws
        /// only for an index outside touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => _touch.Value;

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);

        public static void SetTouch(Vector2 screenPoint)
        {
            _touch = new Touch { position = screenPoint };
        }

        public static void ClearTouch()
        {
            _touch = null;
        }

        public static void PressKey(KeyCode key)
        {
            Pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            Down.UnionWith(Pressed);
            Pressed.Clear();
        }

        internal static void EndFrame()
        {
            Down.Clear();
        }

        internal static void Reset()
        {
            Pressed.Clear();
            Down.Clear();
            _touch = null;
            multiTouchEnabled = true;
        }
    }
}
