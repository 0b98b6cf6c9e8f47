using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// A component with one shared instance that lives for the whole run: the one already present
    /// (FindObjectOfType), or one made on first GetInstance on a new object under the kept
    /// "MonoSingleton" root object.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour, ISingleton where T : MonoSingleton<T>
    {
        private const string ROOT_NAME = "MonoSingleton";
        private static T mInstance;

        public static T Instance
        {
            get { return GetInstance(); }
        }

        public static T GetInstance()
        {
            if (mInstance == null)
            {
                T found = FindObjectOfType<T>();
                if (found == null)
                {
                    GameObject root = GameObject.Find(ROOT_NAME);
                    if (root == null)
                    {
                        root = new GameObject(ROOT_NAME);
                        DontDestroyOnLoad(root);
                    }
                    GameObject go = new GameObject(typeof(T).Name);
                    go.transform.SetParent(root.transform);
                    if (go.transform.parent == null)
                    {
                        // The root is being destroyed (the end of a logout's frame): none is made for the session
                        // that ends, and the caller gets null.
                        Destroy(go);
                        return null;
                    }
                    // Awake makes it the instance.
                    found = go.AddComponent<T>();
                }
                if (mInstance == null)
                {
                    found.InitSingleton();
                }
            }
            return mInstance;
        }

        protected virtual void Awake()
        {
            if (mInstance != null && mInstance != this)
            {
                // A second copy (a scene loaded again) gives way to the first.
                Destroy(this);
                return;
            }
            if (mInstance == null)
            {
                if (transform.parent == null)
                {
                    DontDestroyOnLoad(gameObject);
                }
                InitSingleton();
            }
        }

        protected virtual void OnDestroy()
        {
            if (mInstance == this)
            {
                // Still the instance (found again after a logout dropped it): its set-up goes with it.
                OnSingletonDestroy();
                OnUninitSingleton();
                mInstance = null;
                SingletonManager.sSingletons.Remove(this);
            }
        }

        private void InitSingleton()
        {
            mInstance = (T)this;
            SingletonManager.sSingletons.Add(this);
            OnSingletonAwake();
        }

        /// <summary>
        /// Called once, when this component becomes the instance.
        /// </summary>
        protected virtual void OnSingletonAwake()
        {
        }

        /// <summary>
        /// Called when the instance is destroyed.
        /// </summary>
        protected virtual void OnSingletonDestroy()
        {
        }

        /// <summary>
        /// Called when SingletonManager drops the singletons (logout), or when the instance is destroyed; undo what the
        /// instance set up.
        /// </summary>
        public virtual void OnUninitSingleton()
        {
        }

        void ISingleton.UninitSingleton()
        {
            OnUninitSingleton();
            if (mInstance == this)
            {
                mInstance = null;
            }
        }
    }
}
