/*
 * Carries a request to vent coolant for an actor across the network as that actor's GUID. Invoke
 * looks the GUID up as both an actor and a team. If neither matches, it logs and returns false. If
 * an actor matches, it publishes a VentCoolantSequence on the message center's stack; a match on a
 * team alone publishes nothing but still returns true.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("VentCoolantInvocation")]
    public class VentCoolantInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.VentCoolantInvocation;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public string targetGUID { get; set; }

        /// <summary>
        /// Only an actor can be passed in, so a message built here always stores an actor's GUID.
        /// </summary>
        public VentCoolantInvocation(AbstractActor actor) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.targetGUID = actor.GUID;
        }

        private VentCoolantInvocation()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            AbstractActor actor = combatGameState.FindActorByGUID(this.targetGUID);
            Team team = combatGameState.Teams.Find((Team x) => x.GUID == this.targetGUID);
            if (actor == null && team == null)
            {
                InvocationMessage.logger.LogError("VentCoolantInvocation.Invoke Unable to find an Actor or Team with GUID " + this.targetGUID);
                return false;
            }
            // The log line and the published sequence happen only for an actor; a match on a team
            // alone skips both.
            if (actor != null)
            {
                InvocationMessage.logger.LogDebug("VentCoolantInvocation.Invoke publish VentCoolantSequence");
                IStackSequence message = new VentCoolantSequence(actor);
                InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, message, this);
            }
            return true;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }
    }
}
