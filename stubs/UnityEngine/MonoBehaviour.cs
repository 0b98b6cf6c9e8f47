// Stand-in for the Unity engine: MonoBehaviour, a game script with its life cycle, coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Life cycle state, driven by EngineHost.
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mOnEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine); }

        /// <summary>Starts the named coroutine method of this script with its one argument; StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine c = Scheduler.Start(this, (IEnumerator)method.Invoke(this, new object[] { value }));
            if (c != null)
                c.mMethodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }

        /// <summary>Stops only the coroutines started by that name.</summary>
        public void StopCoroutine(string methodName) { Scheduler.Stop(this, methodName); }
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
