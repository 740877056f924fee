using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The ground marker of a commander ability: a circle of the ability's radius at one point, or
    /// a strip from a first point to a second, and rings for the ability's least and greatest
    /// reach around the user. It is drawn by the engine.
    /// </summary>
    public class CombatTargetingReticle : MonoBehaviour
    {
        private static CombatTargetingReticle instance;

        /// <summary>The scene's reticle; made on a new object the first time one is needed.</summary>
        public static CombatTargetingReticle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("CombatTargetingReticle").AddComponent<CombatTargetingReticle>();
                }
                return instance;
            }
        }

        public Vector3 StartPosition { get; private set; }
        public Vector3 EndPosition { get; private set; }
        public float Radius { get; private set; }
        public bool IsMortar { get; private set; }
        public bool IsStrip { get; private set; }
        public float MinRange { get; private set; }
        public float MaxRange { get; private set; }
        public bool ShowMinRange { get; private set; }
        public bool ShowMaxRange { get; private set; }

        protected void Awake()
        {
            instance = this;
        }

        protected void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void UpdateReticle(Vector3 position, float radius, bool isMortar = false)
        {
            Place(position, position, radius, false);
            IsMortar = isMortar;
        }

        public void UpdateReticle(Vector3 positionA, Vector3 positionB, float radius)
        {
            Place(positionA, positionB, radius, true);
        }

        void Place(Vector3 a, Vector3 b, float radius, bool strip)
        {
            StartPosition = a;
            EndPosition = b;
            Radius = radius;
            IsStrip = strip;
            IsMortar = false;
            transform.position = a;
            gameObject.SetActive(true);
        }

        public void ShowRangeIndicators(Vector3 center, float minRange, float maxRange, bool showMin, bool showMax)
        {
            MinRange = minRange;
            MaxRange = maxRange;
            ShowMinRange = showMin;
            ShowMaxRange = showMax;
        }

        public void HideReticle()
        {
            ShowMinRange = false;
            ShowMaxRange = false;
            gameObject.SetActive(false);
        }
    }
}
