using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The ground marker where a commander ability brings units in: a circle of the ability's
    /// radius, turned toward the second point once the first is chosen. It is drawn by the engine.
    /// </summary>
    public class CombatSpawningReticle : MonoBehaviour
    {
        private static CombatSpawningReticle instance;

        /// <summary>The scene's reticle; made on a new object the first time one is needed.</summary>
        public static CombatSpawningReticle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("CombatSpawningReticle").AddComponent<CombatSpawningReticle>();
                }
                return instance;
            }
        }

        public float Radius { get; private set; }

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

        public void UpdateReticle(Vector3 position, float radius)
        {
            UpdateReticle(position, radius, transform.rotation);
        }

        public void UpdateReticle(Vector3 position, float radius, Quaternion rotation)
        {
            Radius = radius;
            transform.position = position;
            transform.rotation = rotation;
            gameObject.SetActive(true);
        }

        public void HideReticle()
        {
            gameObject.SetActive(false);
        }
    }
}
