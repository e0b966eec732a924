// Stand-in for DOTween's Sequence: a timeline of tweens, appended one after another or joined to the previous one.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private readonly List<(Tween Tween, float Offset)> _children = new List<(Tween, float)>();
        private float _lastOffset;

        internal Sequence() : base(0f)
        {
        }

        public Sequence Append(Tween tween)
        {
            return Insert(Duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(_lastOffset, tween);
        }

        public Sequence AppendInterval(float interval)
        {
            Duration += interval;
            return this;
        }

        /// <summary>
        /// Insert is private here, whereas DOTween's Sequence exposes Insert(atPosition, tween)
        /// publicly, along with Prepend.
        /// </summary>
        private Sequence Insert(float offset, Tween tween)
        {
            DOTween.Remove(tween);
            tween.Started = tween.EndApplied = false;
            _children.Add((tween, offset));
            _lastOffset = offset;
            Duration = System.MathF.Max(Duration, offset + tween.Delay + tween.Duration);
            return this;
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float elapsed)
        {
            foreach (var (tween, offset) in _children)
            {
                if (!tween.Done && !tween.Killed && elapsed >= offset)
                {
                    tween.Advance(elapsed - offset - tween.Position);
                }
            }
        }

        internal override void Finish()
        {
            foreach (var (tween, _) in _children)
            {
                if (!tween.Done && !tween.Killed)
                {
                    tween.Advance(float.PositiveInfinity);
                }
            }
        }
    }
}
