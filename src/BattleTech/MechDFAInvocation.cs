/*
 * Records a death-from-above attack as source and target GUIDs, a weapon list, and the jump
 * destination and rotation taken from the mech's jump pathing at construction. Invoke resolves
 * these against the combat state, checks that the source is a Mech, rebuilds the weapon list and
 * publishes a MechDFASequence. Any failed step logs and returns false.
 */
namespace BattleTech
{
	using System;
	using System.Collections.Generic;
	using Serialization;
	using UnityEngine;

	[SerializableContract("MechDFAInvocation")]
	public class MechDFAInvocation : InvocationMessage
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.MechDFAInvocation; } }

		[SerializableMember(SerializationTarget.Networking)]
		public string SourceGUID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public string TargetGUID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		private InvocationWeaponList invocationWeapons;

		[SerializableMember(SerializationTarget.Networking)]
		public Vector3 JumpLocation { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public Quaternion JumpRotation { get; private set; }

		public MechDFAInvocation(Mech mech, ICombatant target, List<Weapon> weaponsToUse) :
			base(UnityEngine.Random.Range(0, 99999))
		{
			// Without jump pathing the constructor logs and returns before setting any field, so
			// the invocation carries no GUIDs, weapons or jump data.
			if (mech.JumpPathing == null)
			{
				logger.LogError("MechDFAInvocation Attempted to create a MechDFAInvocation but mech has no JumpPathing!");
				return;
			}

			SourceGUID = mech.GUID;
			this.TargetGUID = target.GUID;

			this.invocationWeapons = new InvocationWeaponList(weaponsToUse);

			// Landing point and facing are fixed here, so later changes to the mech's jump pathing
			// do not affect this invocation.
			JumpLocation = mech.JumpPathing.ResultDestination;
			JumpRotation = mech.JumpPathing.ResultAngleAsQuaternion;
		}

		private MechDFAInvocation() { }

		public override bool Invoke(CombatGameState combatGameState)
		{
			AbstractActor source = combatGameState.FindActorByGUID(SourceGUID);
			if (source == null)
			{
				logger.LogError(string.Format("MechDFAInvocation.Invoke failed! Source AbstractActor with GUID {0} not found!", SourceGUID));
				return false;
			}
			// The found source must also be a Mech, and any other AbstractActor type fails here.
			Mech mech = source as Mech;
			if (mech == null)
			{
				logger.LogError("MechDFAInvocation.Invoke failed! Unable to convert source AbstractActor to Mech!");
				return false;
			}

			// The target only needs to be an ICombatant, while the source must be an
			// AbstractActor.
			ICombatant target = combatGameState.FindCombatantByGUID(TargetGUID);

			if (target == null)
			{
				logger.LogError(string.Format("MechDFAInvocation.Invoke failed! Target AbstractActor with GUID {0} not found!", TargetGUID));
				return false;
			}

			List<Weapon> weapons = invocationWeapons.ToWeaponList(source);

			if (weapons == null)
			{
				logger.LogError("DFA.Invoke failed! Unable to create list of weapons.");
				return false;
			}

			MechDFASequence DFASequence = new MechDFASequence(mech, target, weapons, JumpLocation, JumpRotation);

			PublishStackSequence(combatGameState.MessageCenter, DFASequence, this);

			return true;
		}
    }
}
