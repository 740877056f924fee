/*
 * Describes an attack as a source GUID plus one or more sub-attacks, each naming a target GUID,
 * weapons, a melee type and a called-shot location, all serializable for networking. Invoke
 * resolves the source and builds one AttackStackSequence. Each SubAttackInvocation then adds its
 * own attack sequence to that stack, and the stack is published. Sub-attacks must be added through
 * a constructor or AddSubInvocation before Invoke, because a null list makes Invoke fail.
 */
namespace BattleTech
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Serialization;
	using UnityEngine;
	using Utility;

	[SerializableContract("SubAttackInvocation")]
	public class SubAttackInvocation
	{
		[NonSerialized]
		[fastJSON.JsonIgnore]
		private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Invocations");

		[SerializableMember(SerializationTarget.Networking)]
		public string targetGUID;

		[SerializableMember(SerializationTarget.Networking)]
		public MeleeAttackType meleeAttackType;
		[SerializableMember(SerializationTarget.Networking)]
		public int calledShotLocation;

		[SerializableMember(SerializationTarget.Networking)]
		public InvocationWeaponList invocationWeapons { get; set; }

		/// <summary>
		/// Keeps only the target's GUID and a weapon list built from the requested weapons, so the
		/// object can be sent and resolved later.
		/// </summary>
		public SubAttackInvocation(ICombatant target, List<Weapon> requestedWeapons, MeleeAttackType meleeAttackType, int calledShotLocation)
		{
			targetGUID = target.GUID;
			invocationWeapons = new InvocationWeaponList(requestedWeapons);
			this.meleeAttackType = meleeAttackType;
			this.calledShotLocation = calledShotLocation;
		}

		/// <summary>
		/// Leaves every field at its default, so targetGUID and invocationWeapons stay null until
		/// assigned.
		/// </summary>
		public SubAttackInvocation()
		{
		}

		/// <summary>
		/// Returns false without touching the stack when the target GUID or the weapon list cannot
		/// be resolved.
		/// </summary>
		public bool AddToStack(CombatGameState combatGameState, AttackStackSequence attackStackSequence, AbstractActor source)
		{

			ICombatant target = combatGameState.FindCombatantByGUID(targetGUID);
			if (target == null)
			{
				logger.LogError(string.Format("SubAttackInvocation.Invoke failed! Target AbstractActor with GUID {0} not found!", targetGUID));
				return false;
			}

			// Weapons are resolved against the source actor, and a null result counts as failure.
			List<Weapon> weapons = invocationWeapons.ToWeaponList(source);

			if (weapons == null)
			{
				logger.LogError("SubAttackInvocation.Invoke failed! Unable to create list of weapons.");
				return false;
			}

			// The attack starts from where the source stands and faces when the invocation runs,
			// not when it was created.
			attackStackSequence.AddAttackSequence(source, target, source.CurrentPosition, source.CurrentRotation, weapons, meleeAttackType, calledShotLocation);

			return true;
		}

		public override string ToString()
		{
			return string.Format("Target GUID = {0}, invocationWeapons = |{1}|, meleeAttackType = {2}",
				targetGUID, invocationWeapons.ToString(), meleeAttackType);
		}
	}

	[SerializableContract("AttackInvocation")]
	public class AttackInvocation : InvocationMessage
	{
		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.AttackInvocation; } }

		[SerializableMember(SerializationTarget.Networking)]
		public string SourceGUID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public bool isMoraleAttack;

		[SerializableMember(SerializationTarget.Networking)]
		public bool ventHeatBeforeAttack = false;

		[SerializableMember(SerializationTarget.Networking)]
		public List<SubAttackInvocation> subAttackInvocations { get; set; }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("Source Guid = {0}\n", SourceGUID);
			for (int subAttackIndex = 0; subAttackIndex < subAttackInvocations.Count; subAttackIndex++)
			{
				sb.AppendLine(subAttackInvocations[subAttackIndex].ToString());
			}
			return sb.ToString();
		}

		public int NumSubInvocations { get { return subAttackInvocations.Count; } }

		private AttackInvocation() { }

		/// <summary>
		/// Leaves subAttackInvocations null, so AddSubInvocation must be called at least once or
		/// Invoke returns false.
		/// </summary>
		public AttackInvocation(AbstractActor source) : base(UnityEngine.Random.Range(0, 99999))
		{
			SourceGUID = source.GUID;
		}

		public AttackInvocation(AbstractActor source, ICombatant target, List<Weapon> requestedWeapons, 
			MeleeAttackType meleeAttackType = MeleeAttackType.NotSet, int calledShotTarget = 0) : 
			base(UnityEngine.Random.Range(0, 99999))
		{
			SourceGUID = source.GUID;
			AddSubInvocation(target, requestedWeapons, meleeAttackType, calledShotTarget);
		}

		/// <summary>
		/// Creates the list lazily, so the first call after the single-argument constructor works.
		/// Each call appends another sub-attack in call order.
		/// </summary>
		public void AddSubInvocation(ICombatant target, List<Weapon> weapons, 
			MeleeAttackType meleeAttackType = MeleeAttackType.NotSet, int calledShotTarget = 0)
		{
			if (subAttackInvocations == null)
			{
				subAttackInvocations = new List<SubAttackInvocation>();
			}

			SubAttackInvocation sai = new SubAttackInvocation(target, weapons, meleeAttackType, calledShotTarget);
			subAttackInvocations.Add(sai);
		}

		public override bool Invoke(CombatGameState combatGameState)
		{
			if (subAttackInvocations == null)
			{
				logger.LogError("Attack.Invoke SubAttackInvocations is NULL!");
				return false;
			}

			AbstractActor source = combatGameState.FindActorByGUID(SourceGUID);
			if (source == null)
			{
				logger.LogError(string.Format("Attack.Invoke failed! Source AbstractActor with GUID {0} not found!", SourceGUID));
				return false;
			}

			AttackStackSequence attackSequence = new AttackStackSequence(source, isMoraleAttack);
			attackSequence.ventHeatBeforeAttack = ventHeatBeforeAttack;
			for (int subAttackIndex = 0; subAttackIndex < subAttackInvocations.Count; subAttackIndex++)
			{
				// The bool from AddToStack is ignored. A sub-attack whose target or weapons cannot
				// be resolved is dropped after logging, the rest still run, and Invoke returns
				// true even if every one was dropped.
				subAttackInvocations[subAttackIndex].AddToStack(combatGameState, attackSequence, source);
			}

			// Start the combat music
			if (source.team.LocalPlayerControlsTeam)
			{
				// Plays only when the source's team is controlled by the local player.
				AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "fire_engaged");
			}

			PublishStackSequence(combatGameState.MessageCenter, attackSequence, this);
			return true;
		}
    }
}
