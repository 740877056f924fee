/*
 * Groups game tuning numbers into plain structs with public fields and no behaviour: initiative
 * phase numbers per unit class, piloting and guts settings, skill values per unit kind, and
 * summary terrain values. Because these are structs, each assignment copies the fields, and a
 * default instance holds zeros, false and a null array.
 */
using System;

namespace BattleTech
{
    /// <summary>
    /// Holds thirteen int fields: one special slot, plus light, medium, heavy and assault entries
    /// for each of mechs, vehicles and turrets.
    /// </summary>
    public struct PhaseConstantsDef
    {
        public int PhaseSpecial;
        public int PhaseLight;
        public int PhaseMedium;
        public int PhaseHeavy;
        public int PhaseAssault;
        public int PhaseLightVehicle;
        public int PhaseMediumVehicle;
        public int PhaseHeavyVehicle;
        public int PhaseAssaultVehicle;
        public int PhaseLightTurret;
        public int PhaseMediumTurret;
        public int PhaseHeavyTurret;
        public int PhaseAssaultTurret;
    }

    public struct PilotingConstantsDef
    {
        public float PilotingBaseFloor;
        public float PilotingDivisor;
        public float PilotingModifierDivisor;
        public float PilotingDamageCTPenalizedModifier;
        public float PilotingDamageLegPenalizedModifier;
        public float PilotingDamageLegNonfunctionalModifier;
        public float PilotingDFAModifier;
        public float LocationDestroyedPermanentStabilityLoss;
        public bool OnlyPermanentLossFromLegs;
        public float SideTorsoBlackRelativeInstability;
        public float CenterTorsoYellowRelativeInstability;
        public float ArmBlackRelativeInstability;
        public float LegDamageRelativeInstability;
        public float InstabilityReductionLight;
        public float InstabilityReductionMedium;
        public float InstabilityReductionHeavy;
        public float InstabilityReductionAssault;
        public float InstabilityModifierFloor;
        public int InstabilityModifierDivisor;
        public float GutsBaseFloor;
        public float GutsDivisor;
        public float GutsModifierDivisor;
        public float GutsPenaltyFromHeadDamageMinor;
        public float GutsPenaltyFromHeadDamageMajor;
        public int DefaultMaxInjuries;
        public bool InjuryPenaltyOnlyPastGuts;
        public bool UseFixedInjuryPenalty;
        public float FixedInjuryPenalty;
        public bool InjuryFromSideTorsoDestruction;
        public bool InjuryFromAmmoExplosion;
        /// <summary>
        /// An array is a reference type, so copies of this struct share one TurretAbilities array,
        /// and changing its elements through one copy shows in all of them.
        /// </summary>
        public string[] TurretAbilities;
    }

    /// <summary>
    /// Holds twelve int fields: gunnery, guts, piloting and tactics for each of mechs, vehicles and
    /// turrets.
    /// </summary>
    public struct SkillConstantsDef
    {
        public int MechDefaultGunnery;
        public int MechDefaultGuts;
        public int MechDefaultPiloting;
        public int MechDefaultTactics;
        public int VehicleDefaultGunnery;
        public int VehicleDefaultGuts;
        public int VehicleDefaultPiloting;
        public int VehicleDefaultTactics;
        public int TurretDefaultGunnery;
        public int TurretDefaultGuts;
        public int TurretDefaultPiloting;
        public int TurretDefaultTactics;
    }

    /// <summary>
    /// Only this struct in the file carries [Serializable].
    /// </summary>
    [Serializable]
    public struct TerrainValues
    {
        public float averageHeight;
        public float averageSteepness;
        public TerrainMaskFlags terrainMaskFlags;
    }
}
