// Stand-in for the Unity engine: UnityEngine.Events, the callback lists behind UI events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A list of callbacks taking no argument, called in the order they were added.</summary>
    public class UnityEvent
    {
        private List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { mListeners.Add(call); }

        /// <summary>Removes every registration of this method on this target.</summary>
        public void RemoveListener(UnityAction call) { mListeners.RemoveAll(l => l == call); }

        public void Invoke()
        {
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
