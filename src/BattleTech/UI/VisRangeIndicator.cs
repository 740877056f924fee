using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The rings around the selected unit showing how far it sees (spotter range) and senses
    /// (sensor range), following the position it previews. The rings are drawn by the engine.
    /// </summary>
    public class VisRangeIndicator : MonoBehaviour
    {
        private static VisRangeIndicator instance;

        /// <summary>The scene's indicator; made on a new object the first time one is needed.</summary>
        public static VisRangeIndicator Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("VisRangeIndicator").AddComponent<VisRangeIndicator>();
                }
                return instance;
            }
        }

        public AbstractActor Actor { get; private set; }

        public float SpotterRange { get; private set; }

        public float SensorRange { get; private set; }

        public bool Visible => gameObject.activeSelf;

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

        /// <summary>Takes the actor's current ranges and shows them around where it stands.</summary>
        public void Refresh(AbstractActor actor)
        {
            Actor = actor;
            if (actor == null || actor.Combat == null)
            {
                Hide();
                return;
            }
            SpotterRange = actor.Combat.LOS.GetAdjustedSpotterRange(actor);
            SensorRange = actor.Combat.LOS.GetAdjustedSensorRange(actor);
            UpdateIndicator(actor.CurrentPosition);
        }

        public void UpdateIndicator(Vector3 position)
        {
            if (Actor == null)
            {
                return;
            }
            transform.position = position;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
