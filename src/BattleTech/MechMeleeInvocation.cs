/*
 * Carries a mech's melee attack across the network and rebuilds it as a MechMeleeSequence. The
 * message holds the attacker's GUID, the target's GUID, the weapons to fire and the position to
 * strike from. Weapons travel as an InvocationWeaponList and are turned back into Weapon objects
 * for the mech on the receiving side. Invoke resolves both GUIDs, checks that the attacker is a
 * Mech, and publishes the sequence on the message center's stack, tied to this message.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MechMeleeInvocation")]
    public class MechMeleeInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.MechChargeInvocation;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public string MechGUID { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string TargetGUID { get; private set; }

        /// <summary>
        /// Stores GUIDs rather than object references, so the receiver must find both the attacker
        /// and the target in its own game state.
        /// </summary>
        public MechMeleeInvocation(Mech mech, ICombatant target, List<Weapon> weaponsToFire, Vector3 desiredMeleePosition) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.MechGUID = mech.GUID;
            this.TargetGUID = target.GUID;
            this.desiredMeleePosition = desiredMeleePosition;
            this.weaponList = new InvocationWeaponList(weaponsToFire);
        }

        private MechMeleeInvocation()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            AbstractActor abstractActor = combatGameState.FindActorByGUID(this.MechGUID);
            // The target is looked up as any combatant, not only as an actor.
            ICombatant combatant = combatGameState.FindCombatantByGUID(this.TargetGUID, false);
            // Both lookups run before any check. A missing attacker, a missing target or an
            // attacker that is not a Mech each log and return false without publishing anything.
            if (abstractActor == null)
            {
                InvocationMessage.logger.LogError(string.Format("MechMeleeInvocation.Invoke failed! AbstractActor with GUID {0} not found!", this.MechGUID));
                return false;
            }
            if (combatant == null)
            {
                InvocationMessage.logger.LogError(string.Format("MechMeleeInvocation.Invoke failed! Target AbstractActor with GUID {0} not found!", this.TargetGUID));
                return false;
            }
            Mech mech = abstractActor as Mech;
            if (mech == null)
            {
                InvocationMessage.logger.LogError("MechMeleeInvocation.Invoke failed! Unable to convert AbstractActor actor to Mech!");
                return false;
            }
            // The sent weapon list is resolved back to Weapon objects using this mech.
            List<Weapon> weaponList = this.weaponList.ToWeaponList(mech);
            MechMeleeSequence message = new MechMeleeSequence(mech, combatant, weaponList, this.desiredMeleePosition);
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

        [SerializableMember(SerializationTarget.Networking)]
        public InvocationWeaponList weaponList;

        /// <summary>
        /// The position the attacker should strike from, passed unchanged to the melee sequence.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public Vector3 desiredMeleePosition;
    }
}
