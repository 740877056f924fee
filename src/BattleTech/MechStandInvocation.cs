/*
 * A network-serializable request that makes a mech stand. It stores only the mech's GUID. When
 * invoked against a combat game state, it resolves that GUID back to a mech and publishes a stand
 * sequence through the message center, tagged with this invocation.
 */
using System;
using UnityEngine;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("MechStandInvocation")]
    public class MechStandInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.MechStandInvocation; }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public string MechGUID { get; set; }

        /// <summary>
        /// The base receives a random integer from 0 to 99998, because Unity's integer Random.Range
        /// excludes its maximum.
        /// </summary>
        public MechStandInvocation(Mech mech)
            : base(UnityEngine.Random.Range(0, 99999))
        {
            this.MechGUID = mech.GUID;
        }

        private MechStandInvocation() : base()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            // The as-cast gives null both when no actor has the GUID and when the actor found is
            // not a Mech. Either case logs and returns false.
            Mech mech = combatGameState.FindActorByGUID(this.MechGUID) as Mech;
            if (mech == null)
            {
                logger.LogError("MechStandInvocation.Invoke failed! Unable to Mech!");
                return false;
            }

            MechStandSequence mechStandSequence = new MechStandSequence(mech);
            PublishStackSequence(combatGameState.MessageCenter, mechStandSequence, this);
            return true;
        }
    }
}
