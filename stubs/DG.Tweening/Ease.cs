// Stand-in for DOTween's Ease: the easing curves the project picks, mapping time fraction to value fraction.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBack,
        OutCubic,
        OutSine
    }

    internal static class EaseCurve
    {
        private const float Overshoot = 1.7f;

        internal static float Evaluate(Ease ease, float t)
        {
            float u = t - 1f;
            switch (ease)
            {
                case Ease.OutBack: return 1f + u * u * ((Overshoot + 1f) * u + Overshoot);
                case Ease.OutCubic: return 1f + u * u * u;
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                default: return t;
            }
        }
    }
}
