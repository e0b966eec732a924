// Stand-in for DOTween's DOTween class: the list of live tweens, advanced once a frame by the player loop.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween tween)
        {
            _tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Kill(object target, bool complete)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.Target == target && !tween.Killed && !tween.Done)
                {
                    if (complete)
                    {
                        tween.Complete();
                    }

                    tween.Killed = true;
                }
            }
        }

        // Tweens made during this frame's callbacks start moving next frame.
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.Killed && !tween.Done)
                {
                    // Unscaled time here stands in for DOTween's timescale-independent update.
                    // This stub has no UpdateType, so fixed, late and manual updates cannot be
                    // chosen.
                    tween.Advance(tween.IndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }

            _tweens.RemoveAll(tween => tween.Killed || tween.Done);
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }
    }
}
