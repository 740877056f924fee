/*
 * Carries a sensor lock from one actor onto another across the network as the two actors' GUIDs.
 * Invoke resolves both GUIDs in the receiving game state and logs an error and returns false if
 * either is missing. Otherwise it publishes a SensorLockSequence on the message center's stack,
 * tied to this message. ToString prints both GUIDs for logging.
 */
using System;
using System.Text;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("SensorLockInvocation")]
    public class SensorLockInvocation : InvocationMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string SourceGUID { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string TargetGUID { get; private set; }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.SensorLockInvocation;
            }
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Source Guid = {0}\n", this.SourceGUID);
            stringBuilder.AppendFormat("Target Guid = {0}\n", this.TargetGUID);
            return stringBuilder.ToString();
        }

        private SensorLockInvocation()
        {
        }

        /// <summary>
        /// The target is accepted as any combatant, but only its GUID is stored.
        /// </summary>
        public SensorLockInvocation(AbstractActor source, ICombatant target) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.SourceGUID = source.GUID;
            this.TargetGUID = target.GUID;
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            // The source is checked first, so when both are missing only the source error is
            // logged.
            AbstractActor source = combatGameState.FindActorByGUID(this.SourceGUID);
            if (source == null)
            {
                InvocationMessage.logger.LogError(string.Format("SensorLock.Invoke failed! Source AbstractActor with GUID {0} not found!", this.SourceGUID));
                return false;
            }
            // The target is resolved with the same actor lookup as the source, not the combatant
            // lookup, and must come back as an AbstractActor.
            AbstractActor target = combatGameState.FindActorByGUID(this.TargetGUID);
            if (target == null)
            {
                InvocationMessage.logger.LogError(string.Format("SensorLock.Invoke failed! Target AbstractActor with GUID {0} not found!", this.TargetGUID));
                return false;
            }
            SensorLockSequence message = new SensorLockSequence(source, target);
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
