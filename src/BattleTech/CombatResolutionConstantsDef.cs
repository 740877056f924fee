using BattleTech.Data;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Groups combat resolution tuning values as a struct of floats, ints, bools and two EffectData
	/// fields, with no methods. Assigning it copies its fields. Bools left unset read as false, and
	/// numbers read as 0.
	/// </summary>
	public struct CombatResolutionConstantsDef
	{
		public float MeleePunchWeighting;

		public float MeleeKickWeighting;

		public float MeleeTackleWeighting;

		public float MeleeDamageTonnageMultiplier;

		public float MeleeDamageDFAMultiplier;

		public float DFASelfDamageMultiplier;

		public float DFASelfDamagePilotingDivisor;

		public float DFAMissedPilotingModifier;

		public float MeleeDamageMultiplierTurret;

		public float MeleeDamageMultiplierVehicle;

		public float DefaultUnsteadyThreshold;

		public float MeleeInstabilityNormalMultiplier;

		public float MeleeInstabilityChargeMultiplier;

		public float MeleeInstabilityDFAMultiplier;

		public float ChargeDistanceThreshold;

		public int HeavyHitReactDamageThreshold;

		public float ComponentDestructionForceMultiplier;

		public float BuildingDestructionForceMultiplier;

		public float FlimsyDestructionForceMultiplier;

		/// <summary>
		/// The struct does not check that each Min is at most its Max.
		/// </summary>
		public float MissOffsetHorizontalMin;

		public float MissOffsetHorizontalMax;

		public float MissOffsetVerticalMin;

		public float MissOffsetVerticalMax;

		public float HeavyDamageThreshold;

		public float LowArmorThreshold;

		/// <summary>
		/// These four multipliers share their names with the four AttackImpactQuality members, but
		/// nothing in this struct links a field to an enum value.
		/// </summary>
		public float IneffectiveBlowDamageMultiplier;

		public float GlancingBlowDamageMultiplier;

		public float NormalBlowDamageMultiplier;

		public float SolidBlowDamageMultiplier;

		public float AICritChanceBaseMultiplier;

		public bool UnsteadyCountersGuarded;

		public bool MeleeCountersGuarded;

		public bool SolidDamageCountersGuarded;

		public bool SensorLockCountersGuarded;

		public bool UnsteadyCountersEvasive;

		public bool MeleeCountersEvasive;

		public bool SolidDamageCountersEvasive;

		public bool SensorLockCountersEvasive;

		public bool VehiclesGetEvasive;

		public float VehicleEvasiveResultMultiplier;

		public bool VehiclesGetGuarded;

		public float EvasiveDodgeChance;

		public float EntrenchedMultiplier;

		/// <summary>
		/// The StabilityDump fields below are plain ints with no range check.
		/// </summary>
		public int StabilityLevels;

		public int StabilityDumpStationary;

		public int StabilityDumpStoodUp;

		public int StabilityDumpMoving;

		public int StabilityDumpJumping;

		public int StabilityDumpBracing;

		public int StabilityDumpAbilityDefer;

		public int StabilityDumpDFA;

		public int StabilityDumpFalling;

		public bool SearchForValidCritSlot;

		public float MinCritChance;

		public bool AllowTotalNegativeModifier;

		public bool COILUsesJumping;

		public bool COILMultipliesShots;

		public EffectData CoolantVentEffect;

		public EffectData CoolantVentCooldownEffect;
	}
}
