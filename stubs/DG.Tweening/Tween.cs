// Stand-in for DOTween's Tween and Tweener: a timed change with delay, ease, update mode and completion callback.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float Duration;
        internal float Delay;
        internal Ease Ease = Ease.OutSine;
        internal bool IndependentUpdate;
        internal bool Relative;
        internal TweenCallback Completed;
        internal bool Started;
        internal bool EndApplied;
        internal bool Done;
        internal bool Killed;
        internal float Position;
        internal object Target;

        protected Tween(float duration)
        {
            Duration = duration;
            DOTween.Add(this);
        }

        internal abstract void Begin();
        internal abstract void Apply(float elapsed);
        internal abstract void Finish();

        // Moves the tween's clock (delay included) on by deltaTime.
        internal void Advance(float deltaTime)
        {
            Position += deltaTime;
            if (Position < Delay)
            {
                return;
            }

            if (!Started)
            {
                Started = true;
                Begin();
            }

            float elapsed = Position - Delay;
            if (elapsed < Duration)
            {
                Apply(elapsed);
                return;
            }

            Complete();
        }

        // Takes the tween to its end value at once, beginning it first if its delay is still running.
        internal void Complete()
        {
            if (!Started)
            {
                Started = true;
                Begin();
            }

            if (!EndApplied)
            {
                Finish();
            }

            Done = true;
            Completed?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _begin;
        private readonly Action<float> _set;
        private readonly Action _finish;

        // begin takes the start value, set applies an eased fraction, finish sets the exact end value.
        internal Tweener(float duration, Action begin, Action<float> set, Action finish) : base(duration)
        {
            _begin = begin;
            _set = set;
            _finish = finish;
        }

        internal override void Begin() => _begin();

        internal override void Apply(float elapsed) => _set(EaseCurve.Evaluate(Ease, elapsed / Duration));

        internal override void Finish() => _finish();

        // A zero-length tween with no delay applies its end value as soon as it is made.
        internal Tweener Run()
        {
            if (Duration <= 0f)
            {
                Started = EndApplied = true;
                Begin();
                Finish();
            }

            return this;
        }

        // A zero-length tween given a delay after it applied its end value goes back to its start value.
        internal void Undo()
        {
            _set(0f);
            Started = EndApplied = false;
        }
    }
}
