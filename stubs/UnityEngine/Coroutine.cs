// Stands in for UnityEngine.Coroutine and the yield instructions WaitForSeconds (game time) and
// WaitForSecondsRealtime (unscaled time); anything else yielded waits one frame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSecondsRealtime(float time) { Seconds = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        private int _frame;
        private float _wakeTime;
        private bool _realtime;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready => Time.frameCount > _frame && (_realtime ? Time.unscaledTime : Time.time) >= _wakeTime;

        internal void Stop()
        {
            Done = true;
            PlayerLoop.Coroutines.Remove(this);
        }

        internal void MoveNext()
        {
            if (!_routine.MoveNext())
            {
                Stop();
                return;
            }
            _frame = Time.frameCount;
            _realtime = _routine.Current is WaitForSecondsRealtime;
            switch (_routine.Current)
            {
                case WaitForSeconds wait:
                    _wakeTime = Time.time + wait.Seconds;
                    break;
                case WaitForSecondsRealtime wait:
                    _wakeTime = Time.unscaledTime + wait.Seconds;
                    break;
                // A yielded Coroutine lands here and waits one frame. Unity waits until that
                // nested coroutine finishes.
                default:
                    _wakeTime = 0f;
                    break;
            }
        }
    }
}
