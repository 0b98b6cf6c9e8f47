using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// A component with one shared instance per scene: the one the scene holds (FindObjectOfType), or
    /// one made on first GetInstance on a new scene object. It goes with its scene; the next
    /// GetInstance after a scene load finds or makes a new one.
    /// </summary>
    public abstract class MonoSceneSingleton<T> : MonoBehaviour where T : MonoSceneSingleton<T>
    {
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
                    // Awake makes it the instance.
                    found = new GameObject(typeof(T).Name).AddComponent<T>();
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
                Destroy(this);
                return;
            }
            if (mInstance == null)
            {
                InitSingleton();
            }
        }

        protected virtual void OnDestroy()
        {
            if (mInstance == this)
            {
                OnSingletonDestroy();
                mInstance = null;
            }
        }

        private void InitSingleton()
        {
            mInstance = (T)this;
            OnSingletonAwake();
        }

        /// <summary>
        /// Called once, when this component becomes the instance.
        /// </summary>
        protected virtual void OnSingletonAwake()
        {
        }

        /// <summary>
        /// Called when the instance is destroyed, with its scene or on its own.
        /// </summary>
        protected virtual void OnSingletonDestroy()
        {
        }
    }
}
