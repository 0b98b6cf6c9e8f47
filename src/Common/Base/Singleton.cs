namespace Common.Base
{
    /// <summary>
    /// A plain class with one shared instance, made on the first GetInstance.
    /// </summary>
    public abstract class Singleton<T> : ISingleton where T : class, new()
    {
        private static T mInstance;
        // Network threads reach some singletons too.
        private static readonly object mLock = new object();

        public static T Instance
        {
            get { return GetInstance(); }
        }

        public static T GetInstance()
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                    ISingleton singleton = mInstance as ISingleton;
                    if (singleton != null)
                    {
                        SingletonManager.sSingletons.Add(singleton);
                    }
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Called when SingletonManager drops the singletons (logout); undo what the instance set up.
        /// </summary>
        public virtual void OnUninitSingleton()
        {
        }

        void ISingleton.UninitSingleton()
        {
            OnUninitSingleton();
            lock (mLock)
            {
                if (mInstance == this)
                {
                    mInstance = null;
                }
            }
        }
    }
}
