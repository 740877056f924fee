using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Turns an actor's upper body toward a point (or along a direction when isLookVector) over twistTime seconds;
    /// when done it calls the completion delegate with the stack item and attack sequence it was made for.
    /// </summary>
    public class ActorTwistSequence : DelaySequence
    {
        public AbstractActor Actor { get; private set; }
        public Vector3 LookAt { get; private set; }
        public bool IsLookVector { get; private set; }
        public bool IsMelee { get; private set; }

        private readonly int stackItemUID;
        private readonly int sequenceId;
        private readonly GameRepresentation.RotationCompleteDelegate completeDelegate;

        public ActorTwistSequence(AbstractActor actor, Vector3 lookAt, bool isLookVector, bool isMelee, float twistTime, int stackItemUID, int sequenceId, GameRepresentation.RotationCompleteDelegate completeDelegate)
            : base(actor.Combat, twistTime)
        {
            Actor = actor;
            LookAt = lookAt;
            IsLookVector = isLookVector;
            IsMelee = isMelee;
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
            this.completeDelegate = completeDelegate;
        }

        /// <summary>The world direction the actor ends up facing.</summary>
        public Vector3 FacingDirection
        {
            get
            {
                Vector3 direction = IsLookVector ? LookAt : LookAt - Actor.CurrentPosition;
                direction.y = 0f;
                return direction.normalized;
            }
        }

        public override void OnComplete()
        {
            base.OnComplete();
            completeDelegate?.Invoke(stackItemUID, sequenceId);
        }
    }
}
