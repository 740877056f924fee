/*
 * Carries a mech's jump across the network and replays it as a jump sequence. The message holds
 * the mech's GUID, its landing position and rotation, and an optional death-from-above target. One
 * constructor reads the landing pose from the mech's current jump pathing; the other takes the
 * pose directly and leaves DFATarget null. Invoke finds the mech again by GUID in the receiving
 * game state, sets auto-brace outside interleaved turns, and pushes a MechJumpSequence onto the
 * message center's stack, tied to this message.
 */
using System;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MechJumpInvocation")]
    public class MechJumpInvocation : InvocationMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string MechGUID { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool AbilityConsumesFiring { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public Vector3 FinalDestination { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public Quaternion FinalRotation { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool IsDFA { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public ICombatant DFATarget { get; set; }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.MechJumpInvocation;
            }
        }

        /// <summary>
        /// Passes a random integer from 0 to 99998 to the base constructor, since Unity's integer
        /// Range excludes the upper bound. The landing pose is copied from JumpPathing when the
        /// message is built, so later path changes do not alter the message.
        /// </summary>
        public MechJumpInvocation(Mech mech, ICombatant DFATarget, bool abilityConsumesFiring) : base(UnityEngine.Random.Range(0, 99999))
        {
            // Without JumpPathing the constructor logs and returns before setting any property, so
            // MechGUID, the pose and both flags keep their defaults.
            if (mech.JumpPathing == null)
            {
                InvocationMessage.logger.LogError("MechJumpInvocation attempted to create a jump invocation but mech has no JumpPathing!");
                return;
            }
            this.MechGUID = mech.GUID;
            this.FinalDestination = mech.JumpPathing.ResultDestination;
            this.FinalRotation = mech.JumpPathing.ResultAngleAsQuaternion;
            this.DFATarget = DFATarget;
            // IsDFA is derived rather than passed in: any non-null target marks the jump as a
            // death-from-above attack.
            this.IsDFA = (DFATarget != null);
            this.AbilityConsumesFiring = abilityConsumesFiring;
        }

        /// <summary>
        /// Takes the pose explicitly, so this constructor needs no JumpPathing and never sets a DFA
        /// target.
        /// </summary>
        public MechJumpInvocation(Mech mech, Vector3 destinationPosition, Quaternion destinationOrientation, bool abilityConsumesFiring) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.MechGUID = mech.GUID;
            this.FinalDestination = destinationPosition;
            this.FinalRotation = destinationOrientation;
            this.IsDFA = false;
            this.AbilityConsumesFiring = abilityConsumesFiring;
        }

        /// <summary>
        /// Leaves every property at its default; only the public constructors fill them.
        /// </summary>
        private MechJumpInvocation()
        {
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            Mech mech = combatGameState.FindActorByGUID(this.MechGUID) as Mech;
            if (mech == null)
            {
                InvocationMessage.logger.LogError(string.Format("MechJumpInvocation.Invoke Mech with GUID {0} not found!", this.MechGUID));
                return false;
            }
            // Auto-brace is set only when the turn director is not interleaved.
            if (!combatGameState.TurnDirector.IsInterleaved)
            {
                mech.AutoBrace = true;
            }
            // The sequence gets the pose, target and firing flag stored in the message, not the
            // mech's current pathing.
            MechJumpSequence mechJumpSequence = new MechJumpSequence(mech, this.FinalDestination, this.FinalRotation, this.DFATarget, this.AbilityConsumesFiring);
            InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, mechJumpSequence, this);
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
