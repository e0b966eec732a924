// Stand-in for DOTween's chainable tween settings and controls (Kill and IsPlaying are safe on a null tween).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.Ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.IndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.EndApplied && delay > 0f && t is Tweener tweener)
            {
                tweener.Undo();
            }

            t.Delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.Relative = isRelative;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.Completed = action;
            return t;
        }

        /// <summary>
        /// This takes no complete flag, unlike DOTween's Kill(complete), so the tween always stops
        /// where it is and never jumps to its end.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.Killed = true;
            }
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && !t.Done && !t.Killed;
        }
    }
}
