// Stand-in for DOTween's shortcut extensions (core and UI modules): tweens on transforms, rect transforms, colors and the camera, and killing them by target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's version also takes an optional snapping flag, as do DOAnchorPos3D,
        /// DOAnchorPosX, DOAnchorPosY and DOMove. None of these stubs take it, and none round the
        /// value.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, Lerp, (a, b) => a + b);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, Lerp, (a, b) => a + b);
        }

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato, float elasticity, bool snapping)
        {
            return Wave(target, () => target.anchoredPosition, v => target.anchoredPosition = v, duration, (start, f) =>
            {
                Vector2 v = start + punch * Punch(f, vibrato, elasticity);
                return snapping ? new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : v;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Wave(target, () => target.localScale, v => target.localScale = v, duration, (start, f) => start + punch * Punch(f, vibrato, elasticity));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, Lerp, (a, b) => a + b);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped, (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        // Jumps to a new offset vibrato times, each turned about half a circle (give or take randomness degrees) from the last.
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Transform transform = target.transform;
            // Here vibrato is the total number of jumps over the whole duration. DOTween's shake
            // instead scales its count of jumps with the duration, so in DOTween a longer shake
            // makes more jumps for the same vibrato.
            int count = Math.Max(1, vibrato);
            int segment = -1;
            float angle = UnityEngine.Random.Range(0f, 360f);
            Vector3 offset = Vector3.zero;
            return Wave(target, () => transform.localPosition, v => transform.localPosition = v, duration, (start, f) =>
            {
                int current = (int)(f * count);
                if (current != segment)
                {
                    segment = current;
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float radians = angle * MathF.PI / 180f;
                    offset = new Vector3(MathF.Cos(radians), MathF.Sin(radians), 0f) * strength;
                }

                return start + offset * (fadeOut ? 1f - f : 1f);
            });
        }

        // Kills the live tweens on target, first taking each to its end when complete.
        public static void DOKill(this Component target, bool complete = false)
        {
            // This returns nothing, whereas DOTween's DOKill returns the number of tweens it
            // killed.
            DOTween.Kill(target, complete);
        }

        // A tween from the value found when it starts to endValue (or start + endValue when relative).
        private static Tweener To<T>(Component target, Func<T> get, Action<T> set, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T start = default, end = endValue;
            Tweener tweener = null;
            tweener = new Tweener(duration, () =>
            {
                start = get();
                end = tweener.Relative ? add(start, endValue) : endValue;
            }, f => set(lerp(start, end, f)), () => set(end)) { Target = target };
            return tweener.Run();
        }

        // A tween that moves around the value found when it starts and ends on it exactly.
        private static Tweener Wave<T>(Component target, Func<T> get, Action<T> set, float duration, Func<T, float, T> at)
        {
            T start = default;
            return new Tweener(duration, () => start = get(), f => set(at(start, f)), () => set(start)) { Target = target }.Run();
        }

        // vibrato swings towards the punch, the swings back scaled by elasticity, all fading to nothing.
        private static float Punch(float f, int vibrato, float elasticity)
        {
            float swing = MathF.Sin(2f * MathF.PI * Math.Max(1, vibrato) * f);
            return (swing < 0f ? swing * elasticity : swing) * (1f - f);
        }

        private static float Lerp(float a, float b, float f)
        {
            return a + (b - a) * f;
        }
    }
}
