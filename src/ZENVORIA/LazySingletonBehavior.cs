using UnityEngine;

namespace ZENVORIA
{
    /// <summary>
    /// A behaviour of which one instance exists. The first read of Instance takes the one already in
    /// the scene, or else creates it on a new GameObject named after the type. A subclass claims
    /// the place in its Awake with SingletonInit; a second instance gets false and removes itself.
    /// </summary>
    public abstract class LazySingletonBehavior<T> : MonoBehaviour where T : LazySingletonBehavior<T>
    {
        protected static T _instance;

        /// <summary>Set once the application starts quitting; work queued after that is dropped.</summary>
        protected static bool appShuttingDown;

        public static bool HasInstance
        {
            get { return _instance != null; }
        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Object.FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        GameObject gameObject = new GameObject(typeof(T).Name);
                        T created = gameObject.AddComponent<T>();
                        if (_instance == null)
                        {
                            _instance = created;
                        }
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Makes this the instance, unless another one holds the place: then this component is
        /// destroyed and false is returned.
        /// </summary>
        protected bool SingletonInit(bool dontdestroyonload)
        {
            if (_instance != null && _instance != this)
            {
                Object.Destroy(this);
                return false;
            }
            _instance = (T)this;
            if (dontdestroyonload)
            {
                Object.DontDestroyOnLoad(gameObject);
            }
            return true;
        }

        protected virtual void OnApplicationQuit()
        {
            appShuttingDown = true;
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
