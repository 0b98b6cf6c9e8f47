// Stand-in for the Unity engine: MonoBehaviour, a game script with its life cycle, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Life cycle state, driven by EngineHost.
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mOnEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine); }

        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }

        /// <summary>Stops only coroutines started by name; no script here starts one by name, so none stops.</summary>
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { Scheduler.StopAll(this); }

        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
