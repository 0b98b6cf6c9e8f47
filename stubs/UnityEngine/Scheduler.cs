// Stand-in for the Unity engine: runs coroutines and Invoke / InvokeRepeating calls as the frames pass.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();

        // ---- coroutines ----

        /// <summary>Starts a coroutine and runs it up to its first yield, as Unity does.</summary>
        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.mOwner = owner;
            c.mRoutine = routine;
            c.mStack.Push(routine);
            sCoroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Resumes the coroutines whose wait is over; endOfFrame: the pass after LateUpdate.</summary>
        public static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.mDone)
                    continue;
                if (c.mOwner == null || !c.mOwner.gameObject.IsLive)
                {
                    c.mDone = true;
                    continue;
                }
                if (Ready(c, endOfFrame))
                    Advance(c);
            }
            sCoroutines.RemoveAll(c => c.mDone);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object wait = c.mWait;
            if (wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (wait is WaitForSeconds)
                return Time.time >= c.mResumeTime;
            if (wait is Coroutine)
                return ((Coroutine)wait).mDone;
            if (wait is AsyncOperation)
                return ((AsyncOperation)wait).isDone;
            if (wait is CustomYieldInstruction)
                return !((CustomYieldInstruction)wait).keepWaiting;
            // Any other yielded value resumes on the next pass that is not end-of-frame; in Unity
            // a WaitForFixedUpdate resumes after the physics step instead.
            return true;
        }

        static void Advance(Coroutine c)
        {
            c.mWait = null;
            while (c.mStack.Count > 0 && !c.mDone)
            {
                IEnumerator top = c.mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.mDone = true;
                    return;
                }
                if (!more)
                {
                    c.mStack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    c.mStack.Push((IEnumerator)current);
                    continue;
                }
                c.mWait = current;
                if (current is WaitForSeconds)
                    c.mResumeTime = Time.time + ((WaitForSeconds)current).mSeconds;
                return;
            }
            c.mDone = true;
        }

        public static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.mOwner == owner)
                routine.mDone = true;
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in sCoroutines)
            {
                if (c.mOwner == owner && c.mRoutine == routine)
                    c.mDone = true;
            }
        }

        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in sCoroutines)
            {
                if (c.mOwner == owner && c.mMethodName == methodName)
                    c.mDone = true;
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in sCoroutines)
            {
                if (c.mOwner == owner)
                    c.mDone = true;
            }
        }

        // ---- Invoke ----

        public static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            sInvokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + delay, Repeat = repeat });
        }

        public static void CancelInvoke(MonoBehaviour owner, string method)
        {
            sInvokes.RemoveAll(e => e.Owner == owner && (method == null || e.Method == method));
        }

        /// <summary>Calls the Invoke entries that are due; repeating ones are set for their next time.</summary>
        public static void RunInvokes()
        {
            foreach (InvokeEntry e in sInvokes.ToArray())
            {
                if (e.Owner.mDestroyed)
                {
                    sInvokes.Remove(e);
                    continue;
                }
                if (e.Time > Time.time || !sInvokes.Contains(e))
                    continue;
                if (e.Repeat < 0f)
                    sInvokes.Remove(e);
                else
                    e.Time += Math.Max(e.Repeat, Time.deltaTime);
                EngineHost.CallMethod(e.Owner, e.Method, null);
            }
        }

        /// <summary>Forgets everything of a destroyed script.</summary>
        public static void Forget(MonoBehaviour owner)
        {
            StopAll(owner);
            CancelInvoke(owner, null);
        }
    }
}
