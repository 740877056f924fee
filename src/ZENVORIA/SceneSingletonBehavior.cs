using UnityEngine;

namespace ZENVORIA
{
    /// <summary>
    /// A behaviour placed in a scene of which one instance is kept: the first to wake registers
    /// itself, a later one is flagged ScheduledForDestruction and its GameObject destroyed.
    /// </summary>
    public abstract class SceneSingletonBehavior<T> : MonoBehaviour where T : SceneSingletonBehavior<T>
    {
        protected static T _instance;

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
                }
                return _instance;
            }
        }

        protected bool ScheduledForDestruction { get; private set; }

        protected virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                ScheduledForDestruction = true;
                Object.Destroy(gameObject);
                return;
            }
            _instance = (T)this;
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
