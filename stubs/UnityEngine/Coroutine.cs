// Stand-in for the Unity engine: Coroutine and the values a coroutine yields to wait (WaitForSeconds, WaitForEndOfFrame...).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine: a stack of iterators (nested IEnumerators) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal string mMethodName;
        internal IEnumerator mRoutine;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal float mResumeTime;
        internal bool mDone;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A wait that lasts while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>A scene load in progress (LoadLevelAsync / LoadSceneAsync).</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool mDone;
        internal float mProgress;

        public bool isDone { get { return mDone; } }
        public float progress { get { return mProgress; } }
        public bool allowSceneActivation = true;
    }
}
