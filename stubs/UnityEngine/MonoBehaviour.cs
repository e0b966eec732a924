// Stands in for UnityEngine.MonoBehaviour: scripts with coroutines and Invoke, run by the PlayerLoop stand-in.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        internal override void OnCloned()
        {
            _awoken = false;
            _started = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            PlayerLoop.Coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in PlayerLoop.Coroutines.ToArray())
            {
                if (coroutine.Owner == this)
                {
                    coroutine.Stop();
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Invokes.Add(new PlayerLoop.PendingInvoke(this, methodName, Time.time + time));
        }
    }
}
