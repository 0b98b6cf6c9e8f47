using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>
    /// What SingletonManager needs of a singleton: drop it so that the next GetInstance makes a new one.
    /// </summary>
    public interface ISingleton
    {
        void UninitSingleton();
    }

    /// <summary>
    /// Keeps every singleton made so far (Singleton and MonoSingleton register themselves), so that a
    /// logout can drop them all at once.
    /// </summary>
    public static class SingletonManager
    {
        public static List<ISingleton> sSingletons = new List<ISingleton>();

        /// <summary>
        /// Calls OnUninitSingleton on each singleton and forgets its instance. The list itself is left
        /// for the caller to clear.
        /// </summary>
        public static void DestroySingletons()
        {
            // A copy, because an OnUninitSingleton may create another singleton.
            ISingleton[] singletons = sSingletons.ToArray();
            for (int i = 0; i < singletons.Length; i++)
            {
                singletons[i].UninitSingleton();
            }
        }
    }
}
