// Stand-in for the Unity engine: UnityEngine.Events, the callback lists behind UI events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call that a scene or prefab file wires to an event: a method of a script, by name, with a fixed
    /// argument written as text (none when empty).</summary>
    internal class PersistentCall
    {
        public Object Target;
        public string Method;
        public string Argument;

        public void Invoke()
        {
            System.Reflection.MethodInfo method = null;
            foreach (System.Reflection.MethodInfo m in Target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (m.Name == Method && m.GetParameters().Length == (Argument.Length == 0 ? 0 : 1))
                    method = m;
            }
            if (method == null)
            {
                Debug.LogError("No method " + Method + " on " + Target.GetType().Name);
                return;
            }
            object[] args = Argument.Length == 0 ? null
                : new object[] { System.Convert.ChangeType(Argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            method.Invoke(Target, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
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
