using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The marker at the end of a planned move or jump, facing where the unit would face, with a
    /// preview of the statuses it would have there. The marker is drawn by the engine.
    /// </summary>
    public class CombatMovementReticle : MonoBehaviour
    {
        private static CombatMovementReticle instance;

        /// <summary>The scene's reticle; made on a new object the first time one is needed.</summary>
        public static CombatMovementReticle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("CombatMovementReticle").AddComponent<CombatMovementReticle>();
                }
                return instance;
            }
        }

        /// <summary>The marker at the destination.</summary>
        public GameObject EndReticle;

        public MoveStatusPreview StatusPreview;

        public AbstractActor Actor { get; private set; }

        /// <summary>True while the facing is being turned, which plays the turning sound.</summary>
        public bool IsRotating { get; private set; }

        private Vector3 lastFacing;

        protected void Awake()
        {
            instance = this;
            if (EndReticle == null)
            {
                EndReticle = new GameObject("EndReticle");
                EndReticle.transform.SetParent(transform, false);
            }
            if (StatusPreview == null)
            {
                StatusPreview = new GameObject("MoveStatusPreview").AddComponent<MoveStatusPreview>();
                StatusPreview.transform.SetParent(transform, false);
            }
            HideReticle();
        }

        protected void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void RefreshActor(AbstractActor actor)
        {
            Actor = actor;
            lastFacing = Vector3.zero;
        }

        /// <summary>
        /// Puts the marker on the actor's path destination, facing the path's end angle. A melee
        /// move with a target shows no facing of its own. The status preview follows when the
        /// destination changed.
        /// </summary>
        public void UpdateReticle(AbstractActor actor, Vector3 worldPos, bool isJump, bool isMelee, bool hasTarget, bool destinationChanged)
        {
            Actor = actor;
            Vector3 destination = actor.Pathing.ResultDestination;
            Vector3 facing = actor.Pathing.ResultAngleAsVector;
            EndReticle.transform.position = destination;
            if (!(isMelee && hasTarget) && facing != Vector3.zero)
            {
                EndReticle.transform.rotation = Quaternion.LookRotation(facing);
            }
            EndReticle.SetActive(true);
            IsRotating = !destinationChanged && lastFacing != Vector3.zero && facing != lastFacing;
            lastFacing = facing;
            if (destinationChanged)
            {
                StatusPreview.ShowPreview(actor, destination, isJump ? MoveType.Jumping : actor.Pathing.MoveType);
            }
        }

        public void StopRotateAudio()
        {
            IsRotating = false;
        }

        public void HideReticle()
        {
            EndReticle.SetActive(false);
            StatusPreview.Visible = false;
            IsRotating = false;
        }
    }
}
