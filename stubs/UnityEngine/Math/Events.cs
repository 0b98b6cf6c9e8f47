// Stand-in for the Unity engine: UnityEngine.Events, the callback lists behind UI events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call that a scene or prefab file wires to an event: a public method of a script with its fixed
    /// argument, if it takes one. A copy of the object keeps the method and points Target at the copy's script.</summary>
    internal class PersistentCall
    {
        public Object Target;
        public System.Reflection.MethodInfo Method;
        public object[] Arguments;

        public void Invoke()
        {
            Method.Invoke(Target, System.Reflection.BindingFlags.DoNotWrapExceptions, null, Arguments, null);
        }
    }

    /// <summary>A list of callbacks taking no argument: the file's calls, then those added, in the order they were added.</summary>
    public class UnityEvent
    {
        private List<UnityAction> mListeners = new List<UnityAction>();
        internal List<PersistentCall> mPersistentCalls = new List<PersistentCall>();

        public void AddListener(UnityAction call) { mListeners.Add(call); }

        /// <summary>Removes every registration of this method on this target.</summary>
        public void RemoveListener(UnityAction call) { mListeners.RemoveAll(l => l == call); }

        public void Invoke()
        {
            foreach (PersistentCall call in mPersistentCalls.ToArray())
                call.Invoke();
            // A copy, so that callbacks may add or remove listeners while this runs.
            foreach (UnityAction l in mListeners.ToArray())
                l();
        }
    }

    /// <summary>A list of callbacks taking one argument, called in the order they were added.</summary>
    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }

        /// <summary>Removes every registration of this method on this target.</summary>
        public void RemoveListener(UnityAction<T0> call) { mListeners.RemoveAll(l => l == call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> l in mListeners.ToArray())
                l(arg0);
        }
    }
}
