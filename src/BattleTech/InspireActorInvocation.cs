/*
 * Carries a request to inspire one combat actor, named by GUID and tagged with a random number.
 * The constructor records the actor's GUID, and Invoke later looks that GUID up in the combat
 * state and asks the actor's own team to inspire it.
 */
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Logging;

namespace BattleTech {
    [SerializableContract("InspireActorInvocation")]
    public class InspireActorInvocation : InvocationMessage {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.InspireActorInvocation;

        [SerializableMember(SerializationTarget.Networking)]
        public string targetGUID { get; set; }

        /// <summary>
        /// UnityEngine.Random.Range with int bounds excludes the upper bound, so the value passed
        /// to the base constructor lies in 0 to 99998.
        /// </summary>
        public InspireActorInvocation(AbstractActor actor) : base(UnityEngine.Random.Range(0, 99999)) {
            this.targetGUID = actor.GUID;
        }

        // Serialization constructor
        private InspireActorInvocation() { }

        public override bool Invoke(CombatGameState combatGameState) {
            AbstractActor targetActor = combatGameState.FindActorByGUID(this.targetGUID);
            // An unknown GUID is logged and reported as failure by returning false, and nothing is
            // inspired.
            if (targetActor == null) {
                logger.LogError($"InspireActorInvocation.Invoke Unable to find an Actor with GUID " + this.targetGUID);
                return false;
            }

            if (logger.IsDebugEnabled) {
                logger.LogDebug($"[InspireActorInvocation.Invoke] inspiring Unit {targetGUID}");
            }
            // The actor's team, not the message, applies the inspiration.
            targetActor.team.InspireUnit(targetActor);

            return true;
        }
    }
}
