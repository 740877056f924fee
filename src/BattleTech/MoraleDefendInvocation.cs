/*
 * Carries a morale defend action for one actor across the network as just that actor's GUID.
 * Invoke finds the actor in the receiving game state and publishes a MoraleDefendSequence for it
 * on the message center's stack, tied to this message. If the actor cannot be found, Invoke logs
 * the GUID and returns false.
 */
using System;
using System.Text;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MoraleDefendInvocation")]
    public class MoraleDefendInvocation : InvocationMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string SourceGUID { get; private set; }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.MoraleDefendInvocation;
            }
        }

        /// <summary>
        /// Writes the single source GUID on one line for logging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Source Guid = {0}\n", this.SourceGUID);
            return stringBuilder.ToString();
        }

        private MoraleDefendInvocation()
        {
        }

        /// <summary>
        /// Passes a random integer from 0 to 99998 to the base constructor and stores only the
        /// actor's GUID.
        /// </summary>
        public MoraleDefendInvocation(AbstractActor source) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.SourceGUID = source.GUID;
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            AbstractActor abstractActor = combatGameState.FindActorByGUID(this.SourceGUID);
            if (abstractActor == null)
            {
                InvocationMessage.logger.LogError(string.Format("MoraleDefendInvocation.Invoke failed! Source AbstractActor with GUID {0} not found!", this.SourceGUID));
                return false;
            }
            MoraleDefendSequence message = new MoraleDefendSequence(abstractActor);
            InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, message, this);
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
