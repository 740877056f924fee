/*
 * Defines what a combat participant exposes: combat state and game representation, position and
 * rotation, team membership, per-location armor and structure, effect creation and cancellation,
 * hit-location choice, damage resolution, and death and knockdown handling. Because it extends
 * ITaggedItem and IGuid, implementers also provide those members. Some properties carry
 * SerializableMember with a SerializationTarget of SaveGame, Networking or All, and the rest carry
 * none.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
	[SerializableContract("ICombatant")]
	public interface ICombatant : ITaggedItem, IGuid
	{
		CombatGameState Combat { get; }

		GameRepresentation GameRep { get; }

		PilotableActorDef PilotableActorDef { get; }

		bool IsTabTarget { get; }

		bool NeedsWorldActorElements { get; }

		[SerializableMember(SerializationTarget.SaveGame)]
		bool IsForcedVisible { get; set; }

		/// <summary>
		/// Only the current position and rotation are tagged for both SaveGame and Networking;
		/// LastTargetedPhaseNumber and its per-attacker dictionary use All instead.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
		Vector3 CurrentPosition { get; set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		Vector3 TargetPosition { get; }

		[SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
		Quaternion CurrentRotation { get; set; }

		Vector3[] LOSTargetPositions { get; }

		Vector3[] GetLOSTargetPositions(Vector3 position, Quaternion rotation);

		Team team { get; }

		void AddToTeam(Team team);

		void RemoveFromTeam();

		string uid { get; }

		string LogDisplayName { get; }

		DescriptionDef Description { get; }

		UnitType UnitType { get; }

		bool IsPilotable { get; }

		Pilot GetPilot();

		[SerializableMember(SerializationTarget.All)]
		int LastTargetedPhaseNumber { get; set; }

		[SerializableMember(SerializationTarget.All)]
		Dictionary<string, int> LastTargetedPhaseNumberByAttackerGUID { get; set; }

		StatCollection StatCollection { get; }

		/// <summary>
		/// The two overloads differ only in the creator's type, AbstractActor or Team, so a call
		/// passing a bare null creator is ambiguous and does not compile until the null is cast.
		/// Optional skipLogging defaults come from the type the call is made through, so calls
		/// through ICombatant use false whatever an implementation declares.
		/// </summary>
		bool CreateEffect(EffectData effect, Ability fromAbility, string sourceID, int stackItemUID, AbstractActor creator, bool skipLogging = false);

		bool CreateEffect(EffectData effect, Ability fromAbility, string sourceID, int stackItemUID, Team creator, bool skipLogging = false);

		void CancelEffect(Effect effect, bool skipLogging = false);

		void OnEffectEnd(Effect effect);

		bool IsInRegion(string regionGuid);

		float ArmorForLocation(int loc);

		float MaxArmorForLocation(int loc);

		float StructureForLocation(int loc);

		float MaxStructureForLocation(int loc);

		float StartingArmor { get; }

		float CurrentArmor { get; }

		float SummaryArmorMax { get; }

		float SummaryArmorCurrent { get; }

		float StartingStructure { get; }

		float SummaryStructureMax { get; }

		float SummaryStructureCurrent { get; }

		bool IsAnyStructureExposed { get; }

		float HealthAsRatio { get; }

		bool IsDead { get; }

		bool IsOperational { get; }

		bool IsShutDown { get; }

		bool IsProne { get; }

		bool CanMove { get; }

		float DodgeChance(AbstractActor attacker, Weapon weapon);

		void TakeWeaponDamage(WeaponHitInfo hitInfo, int hitLocation, Weapon weapon, float damageAmount, float directStructureDamage, int hitIndex, DamageType damageType);

		void ResolveWeaponDamage(WeaponHitInfo hitInfo);

		void ResolveWeaponDamage(WeaponHitInfo hitInfo, Weapon weapon, MeleeAttackType meleeAttackType);

		void ResolveAttackSequence(string sourceID, int sequenceID, int stackItemID, AttackDirection attackDirection);

		int GetHitLocation(AbstractActor attacker, float hitLocationRoll, int calledShotLocation, float bonusMultiplier);

		int GetHitLocation(AbstractActor attacker, Vector3 attackPosition, float hitLocationRoll, int calledShotLocation, float bonusMultiplier);

		List<int> GetPossibleHitLocations(AbstractActor attacker);

		int GetAdjacentHitLocation(Vector3 attackPosition, float randomRoll, int previousHitLocation, float originalMultiplier, float adjacentMultiplier);

		/// <summary>
		/// The four ref arguments must be definitely assigned before the call. The method may
		/// overwrite them, so the caller's hitLocation, attackDirection, secondaryTargetId and
		/// secondaryHitLocation can change alongside the returned position.
		/// </summary>
		Vector3 GetImpactPosition(AbstractActor attacker, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation);

		bool IsFlaggedForDeath { get; }

		void FlagForDeath(string reason, DeathMethod deathMethod, DamageType damageType, int location, int stackItemID, string attackerID, bool isSilent);

		void HandleDeath(string attackerGUID);

		void HandleKnockdown(int previousStackID, string sourceID, Vector2 attackDirection, SequenceFinished fallSequenceCompletedCallback);
	}
}
