// Stands in for UnityEngine.Input: touches and key presses set by the host for the frames that follow.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static Touch? _touch;
        private static bool _touchBegan;

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount => _touch.HasValue ? 1 : 0;

        public static Touch GetTouch(int index) => _touch.Value;

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);

        public static void SetTouch(Vector2 screenPoint)
        {
            _touchBegan = !_touch.HasValue;
            _touch = new Touch { position = screenPoint, phase = _touchBegan ? TouchPhase.Began : TouchPhase.Moved };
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
            if (_touch.HasValue && _touchBegan)
            {
                _touchBegan = false;
                _touch = new Touch { position = _touch.Value.position, phase = TouchPhase.Stationary };
            }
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
