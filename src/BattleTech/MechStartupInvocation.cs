/*
 * A network-serializable request that starts up a mech. It keeps just the mech's GUID. Invoke
 * looks that GUID up in the combat game state and, if it names a mech, publishes a startup
 * sequence for it through the message center together with this invocation.
 */
using BattleTech.Serialization;
using DG.Tweening;
using System;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MechStartupInvocation")]
    public class MechStartupInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.MechStartupInvocation; }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public string MechGUID { get; set; }

        /// <summary>
        /// Unity's integer Random.Range excludes the upper bound, so the value passed to the base
        /// lies between 0 and 99998.
        /// </summary>
        public MechStartupInvocation(Mech mech)
            : base(UnityEngine.Random.Range(0, 99999))
        {
            this.MechGUID = mech.GUID;
        }

        private MechStartupInvocation() : base()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            // A missing actor and a non-Mech actor both give null here. Either way no sequence is
            // published and false is returned.
            Mech mech = combatGameState.FindActorByGUID(this.MechGUID) as Mech;
            if (mech == null)
            {
                logger.LogError("MechStartupInvocation.Invoke failed! Unable to Mech!");
                return false;
            }

            MechStartupSequence mechStartupSequence = new MechStartupSequence(mech);
            PublishStackSequence(combatGameState.MessageCenter, mechStartupSequence, this);
            return true;
        }
    }
}
