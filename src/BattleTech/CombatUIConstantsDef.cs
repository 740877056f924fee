/*
 * Groups combat-interface settings in one value type: attack-order and tick-mark switches, floatie
 * sizes and lifetime, speed-up factors, screen-shake values, pathing dead-zone distances,
 * stability ratios, turn banner text, description entries, injury strings and four charge values.
 * It has no methods or constructor, so every value comes from whatever assigns its fields. A
 * default instance has false flags, zero floats, and null for the strings, the array and the
 * dictionary. Assigning the struct copies its fields, but the array and dictionary inside are
 * shared between the copies.
 */
using System.Collections.Generic;

namespace BattleTech
{
	/// <summary>
	/// The values are plain public fields with no checks, so nothing here enforces ranges or
	/// relationships between them.
	/// </summary>
	public struct CombatUIConstantsDef
	{
		public bool sortWeaponsByAttackOrder;

		public bool collapseWeaponTypesInTickMarks;

		public float floatieSizeSmall;

		public float floatieSizeMedium;

		public float floatieSizeLarge;

		public float floatieLifetime;

		public float MoveSpeedUpFactor;

		public float AttackSpeedUpFactor;

		public bool showFLoatiesForMisses;

		public bool showFloatiesForDodges;

		public bool showStateRemovals;

		/// <summary>
		/// The type does not fix the array's length, and the field is null until it is assigned.
		/// Copies of this struct point to the same array, so writing an element through one copy
		/// changes it for all of them.
		/// </summary>
		public float[] ScreenShakeBuildingDestruction;

		public float ScreenShakeBuildingDestructionLength;

		public float ScreenShakeRangedDamageRelativeMod;

		public float ScreenShakeRangedDamageAbsoluteMod;

		public float ScreenShakeMeleeDamageRelativeMod;

		public float ScreenShakeMeleeDamageAbsoluteMod;

		public float ScreenShakeFootfallRelativeMod;

		public float ScreenShakeFootfallAbsoluteMod;

		public float ScreenShakeGroundImpactRelativeMod;

		public float ScreenShakeGroundImpactAbsoluteMod;

		public float ScreenShakeDFARelativeMod;

		public float ScreenShakeDFAAbsoluteMod;

		/// <summary>
		/// This is stored beside the per-source mods as an independent number, and nothing in this
		/// struct clamps the other screen-shake values against it.
		/// </summary>
		public float ScreenShakeMax;

		/// <summary>
		/// Min and Max are separate fields, and nothing here keeps MinDist at or below MaxDist.
		/// </summary>
		public float PathingDeadZoneMinDist;

		public float PathingDeadZoneMaxDist;

		/// <summary>
		/// The warning and danger ratios are independent floats, and this struct does not check
		/// their order.
		/// </summary>
		public float StabilityWarningRatio;

		public float StabilityDangerRatio;

		public bool AutoSelectDuringInterleaved;

		public bool AutoSelectDuringNonInterleaved;

		public bool ShowDoneWithAllButton;

		public string YourTurnText;

		public string EnemyTurnText;

		public string AlliedTurnText;

		public string NeutralTurnText;

		/// <summary>
		/// This is null in a default instance. Once set, reading a missing key through the indexer
		/// throws KeyNotFoundException, so TryGetValue suits optional entries. Copies of the struct
		/// share this one dictionary.
		/// </summary>
		public Dictionary<string, string> RangeStrings;

		public BaseDescriptionDef MoveDescription;

		public BaseDescriptionDef SprintDescription;

		public BaseDescriptionDef BackwardDescription;

		public BaseDescriptionDef JumpDescription;

		public BaseDescriptionDef FireDescription;

		public BaseDescriptionDef MoraleBarDescription;

		public BaseDescriptionDef FuryBarDescription;

		public BaseDescriptionDef MoraleAttackDescription;

		public BaseDescriptionDef MoraleCostAttackDescription;

		public BaseDescriptionDef MoraleCostAttackDescriptionFury;

		public BaseDescriptionDef MoraleCostAttackDescriptionLow;

		public BaseDescriptionDef MoraleCostAttackDescriptionHigh;

		public BaseDescriptionDef MoraleDefendDescription;

		public BaseDescriptionDef MoraleCostDefendDescription;

		public BaseDescriptionDef MoraleCostDefendDescriptionLow;

		public BaseDescriptionDef MoraleCostDefendDescriptionHigh;

		public BaseDescriptionDef FireMultiDescription;

		public BaseDescriptionDef DoneDescription;

		public BaseDescriptionDef DoneDescriptionBulwark;

		public BaseDescriptionDef DoneDescriptionNoBrace;

		public BaseDescriptionDef EjectDescription;

		public BaseDescriptionDef BadFaithRetreatDesc;

		public BaseDescriptionDef GoodFaithRetreatDesc;

		public BaseDescriptionDef PoorlyMaintained25Desc;

		public BaseDescriptionDef PoorlyMaintained50Desc;

		public BaseDescriptionDef PoorlyMaintained75Desc;

		public BaseDescriptionDef DangerousLocationDesc;

		public BaseDescriptionDef DrophipLocationDesc;

		public BaseDescriptionDef DropPodLocationDesc;

		public BaseDescriptionDef MovementTutorialDesc;

		public BaseDescriptionDef MovementStageTwoTutorialDesc;

		public BaseDescriptionDef FiringTutorialDesc;

		public BaseDescriptionDef MeleeTutorialDesc;

		public BaseDescriptionDef MoraleAttackTutorialDesc;

		public BaseDescriptionDef MoraleDefendTutorialDesc;

		public BaseDescriptionDef NonInterleaveIntroTutorialDesc;

		public BaseDescriptionDef InterleaveIntroTutorialDesc;

		public BaseDescriptionDef MoraleGeneralTutorialDesc;

		public BaseDescriptionDef MoraleGeneralStageTwoTutorialDesc;

		public BaseDescriptionDef CameraStageOneTutorialDesc;

		public BaseDescriptionDef CameraStageTwoTutorialDesc;

		public BaseDescriptionDef EvasiveTutorialDesc;

		/// <summary>
		/// The injury text fields are plain strings that start as null in a default instance, so
		/// code that formats them has to allow for a missing value.
		/// </summary>
		public string InjuryStringAmmoExplosion;

		public string InjuryStringAmmoExplosionGeneric;

		public string InjuryStringArtillery;

		public string InjuryStringDFAEnemy;

		public string InjuryStringDFAEnemyGeneric;

		public string InjuryStringDFASelf;

		public string InjuryStringDFASelfGeneric;

		public string InjuryStringDropShip;

		public string InjuryStringHeadHit;

		public string InjuryStringHeadHitGeneric;

		public string InjuryStringHeadHitMelee;

		public string InjuryStringKilledByEnemy;

		public string InjuryStringKilledByEnemyGeneric;

		public string InjuryStringKnockdownGeneric;

		public string InjuryStringKnockedDownBy;

		public string InjuryStringMelee;

		public string InjuryStringMeleeGeneric;

		public string InjuryStringOverheatedEnemy;

		public string InjuryStringOverheatedEnemyUnknown;

		public string InjuryStringOverheatedSelf;

		public string InjuryStringOverheatedSelfGeneric;

		public string InjuryStringSideTorso;

		public string InjuryStringSideTorsoGeneric;

		public string InjuryStringUnknown;

		public string InjuryStringWeapon;

		public float COIL_Footstep_Charge_Med;

		public float COIL_Footstep_Charge_Max;

		public float COIL_Projectile_Charge_Med;

		public float COIL_Projectile_Charge_Max;
	}
}
