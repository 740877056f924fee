using System;
using BattleTech.Serialization;
using Localize;

namespace BattleTech
{
    /// <summary>
    /// Implementers return tooltip content as localizable Text rather than a plain string.
    /// </summary>
    public interface IToolTipDataStruct
    {
        Text ToToolTipString();
    }

    /// <summary>
    /// Members number 0 to 5 in list order, with NotSet as the default. Add new reasons at the end
    /// so the existing numbers stay put.
    /// </summary>
    [SerializableEnum("InjuryReason")]
    public enum InjuryReason
    {
        NotSet,
        ActorDestroyed,
        HeadHit,
        AmmoExplosion,
        Knockdown,
        SideTorsoDestroyed
    }

    /// <summary>
    /// Members without a number take 0 to 8 in list order, so NotSet is 7 and
    /// default(MechComponentType) is Weapon, not NotSet.
    /// </summary>
    [SerializableEnum("MechComponentType")]
    public enum MechComponentType
    {
        Weapon,
        Ammunition,
        Heatsink,
        Armor,
        EngineUpgrade,
        ChassisUpgrade,
        Functionality,
        NotSet,
        ElectronicWarfare,
        /// <summary>
        /// The prototype members are pinned at 20 to 22. A member added after ElectronicWarfare
        /// without a number would take 9 and leave them unchanged.
        /// </summary>
        Prototype_Generic = 20,
        Prototype_Weapon = 21,
        Prototype_ElectronicWarfare = 22,
    }

    /// <summary>
    /// Assigning this struct copies the value fields, but the two arrays are shared by reference,
    /// so writing into one copy's array changes the other. In a default instance both arrays are
    /// null, every flag is false and every cost is 0.
    /// </summary>
    [Serializable]
    public struct MoraleConstantsDef
    {
        // Control - mostly go to player
        public int MoraleMin;
        public int MoraleMax;

        public int CanUseInspireLevel;
        public int InspireCost;
        public bool AutoInspire;

        public bool UseOffensivePush;
        public int OffensivePushCost;
        public int OffensivePushHighMoraleCost;
        public int OffensivePushLowMoraleCost;

        public bool UseDefensivePush;
        public int DefensivePushCost;
        public int DefensivePushHighMoraleCost;
        public int DefensivePushLowMoraleCost;

        // Granular Changes

        public int MoraleInitialDefault;

        public bool UseBaselineMoraleGainEachRound;
        public int MoraleBaselineGainPerRound;

        public bool MoraleBaselineMultiplyByActive;

        public bool BaselineMultiplyByActiveElites;

        public bool BaselineAddFromSimGame;
        // length of arrays should always be the same, last entry is fairly arbitrately, not really used
        public int[] BaselineAddFromSimGameThresholds;
        public int[] BaselineAddFromSimGameValues;

        public bool BaselineAddMoraleMods;
        public bool BaselineModsOnlyBiggest;

        public bool FreeStandUpAction;

        public bool CameraHighlight;

        // For very high firepower, half damage equals finished heavy ordnance ammo
        // so if we hit the target more than 50% even at 49.9% damage, it's a major hit
        // Due to Floor functions, this 99.9 will only go down when the damage is evenly divided (half damage = 50% damage exactly)
        public float ThresholdMajorityHit;
        // turning half damage misses into min hits, depending on toHit, can get over 50% false negatives
        public float ThresholdMajorityMiss;
        // 90% prior, ~70% post-armor distribution
        public float ThresholdMinorArmor;
        // 25% prior, ~5% post-armor distribution
        public float ThresholdMajorArmor;

        // The following are changes applied to the enemy by a given unit attack

        public int ChangeEnemyCrit;
        public int ChangeEnemyAmmoExplodes;
        public int ChangeEnemyWeaponDestroyed;
        public int ChangeEnemyLocationDestroyed;

        public int ChangeMajorityAttackingShotsHit;
        public int ChangeMajorityAttackingShotsMiss;

        public int ChangeEnemyMinorArmorDamage;
        public int ChangeEnemyMajorArmorDamage;
        public int ChangeEnemyKnockedDown;

        public int ChangeDFADealt;

        public int ChangeEnemyDestroyedLight;
        public int ChangeEnemyDestroyedMedium;
        public int ChangeEnemyDestroyedHeavy;
        public int ChangeEnemyDestroyedAssault;
        public int ChangeEnemyDestroyedMeleeAdditional;

        public int ChangeObjectiveCompleted;
        public int ChangeObjectiveFailed;

        
        // The following are changes applied to an allied unit, by the enemy attacking it's ally

        public int ChangeAllyCrit;
        public int ChangeAllyAmmoExplodes;
        public int ChangeAllyWeaponDestroyed;
        public int ChangeAllyLocationDestroyed;

        public int ChangeAllyMinorArmorDamage;
        public int ChangeAllyMajorArmorDamage;
        public int ChangeAllyKnockedDown;

        public int ChangeDFAReceived;

        public int ChangeAllyDestroyedLight;
        public int ChangeAllyDestroyedMedium;
        public int ChangeAllyDestroyedHeavy;
        public int ChangeAllyDestroyedAssault;
        public int ChangeAllyDestroyedMeleeAdditional;

        public bool CanAIBeInspired;
        public EffectData InspiredEffect;
        public EffectData InitiativeDelayEffect;
        public float InspirationAccelerationMultiplier;
    }

    /// <summary>
    /// Copies of this struct share one MoveTable array by reference, and in
    /// default(MovementConstants) it is null.
    /// </summary>
    [Serializable]
    public struct MovementConstants
    {
        public float[] MoveTable;

        // The threshold for rotation-in-place (see Mech.OrderRotateInPlace())
        public float RotateInPlaceThreshold;

        // The maximum range at which melee attacks can launch from, which is based on a Unit's Melee Weapon radius
        public float MeleeDistance;

        // If a Mech has no Melee radius, we show melee at this distance.
        public float DefaultMeleeEngageRange;

        // Penalty to movement for being overheated
        public float OverheatedMovePenalty;
        // Penalty to movement for having a damaged leg yellow
        public float LegDamageYellowPenalty;
        // Penalty to movement for having a damaged leg red
        public float LegDamageRedPenalty;
        // Penalty to movement for having a destroyed leg
        public float LegDestroyedPenalty;
        // Minimum movement speed the unit will have after all penalties
        public float MinMoveSpeed;

        public float JumpjetVelocityMultiplier;
        public bool DEBUG_UseJumpjetDuration;
        public float DEBUG_JumpjetDuration;

        // The minimum jump height if the move is jump, else default 0
        public float JumpjetMinHeight;

        // The minimum jump in a hex needed for DFA
        public float DFAMinHeight;
        // The height where the DFA execution should take over
        public float DFAExecutionHeight;

        // Unit/sec
        public float DefaultFallRate;

        // This is an experimental flag to variate the pathing grid
        public bool ExperimentalFlag;

        public float ExperimentalGridDistance;

        public int ExperimentalHexRadius;

        public float MaxMeleeVerticalOffset;

        public int NumMeleeDestinationChoices;

        public bool SortMeleeHexesByPathingCost;

        public int NumDFADestinationChoices;

        public float ExperimentalDotForestColorR;
        public float ExperimentalDotForestColorG;
        public float ExperimentalDotForestColorB;

        public float ExperimentalDotWaterColorR;
        public float ExperimentalDotWaterColorG;
        public float ExperimentalDotWaterColorB;

        public float ExperimentalDotDistantColorR;
        public float ExperimentalDotDistantColorG;
        public float ExperimentalDotDistantColorB;

        public float PathBlockerGradeMultiplier;
    }

    /// <summary>
    /// Each member uses the same bit as the like-named TerrainMaskFlags member, so a cast between
    /// the two keeps these flags; a new member here needs the matching bit there.
    /// </summary>
    [Flags]
    public enum PaintOverTerrainMaskFlags
    {
        Water = 0x08,
        Forest = 0x10,
        Rough = 0x20,
        Custom = 0x40,
        Road = 0x80,
        DestroyedBuilding = 0x400
    }

    /// <summary>
    /// Hidden is 0, so a region whose display type is never set reads as hidden.
    /// </summary>
    [SerializableEnum("RegionDisplayType")]
    public enum RegionDisplayType
    {
        Hidden,
        Positive,
        Negative,
        HostileDropZone,
        EvacZone,
        DangerZone,
        CaptureZone,
        TargetZone,
        EscortZone,
        DenialZone
    }

    /// <summary>
    /// VersionZero is 0, so an unset value reads as the oldest version. Append later versions so
    /// each keeps its number.
    /// </summary>
    [SerializableEnum("RegionVersion")]
    public enum RegionVersion
    {
        VersionZero,
        VersionOne,
        VersionTwo,
    }

    [SerializableEnum("ShopItemType")]
    public enum ShopItemType
    {
        /// <summary>
        /// Chassis_DEPRECATED holds 0, which keeps every later member at its number. It is also
        /// default(ShopItemType), and None is 9, so an unset field reads as Chassis_DEPRECATED, not
        /// None.
        /// </summary>
        Chassis_DEPRECATED,
        Weapon,
        AmmunitionBox,
        HeatSink,
        JumpJet,
        MechPart,
        Upgrade,
        Mech,
        Reference,
        None,
        Unset
    }

    /// <summary>
    /// Values are signed and run in order from -3 to 3, so reputations can be compared as integers,
    /// with INDIFFERENT at 0 as the default.
    /// </summary>
    public enum SimGameReputation
    {
        LOATHED = -3,
        HATED = -2,
        DISLIKED = -1,
        INDIFFERENT = 0,
        LIKED = 1,
        FRIENDLY = 2,
        HONORED = 3,
        /// <summary>
        /// HONORED and ALLIED share the value 3, so they compare equal and a stored 3 cannot say
        /// which was meant; turning 3 back into a name may give either.
        /// </summary>
        ALLIED = 3
    }

    /// <summary>
    /// InstantlyAtSpawnPoint is 0 and so the method used by an unset value.
    /// </summary>
    [SerializableEnum("SpawnUnitMethodType")]
    public enum SpawnUnitMethodType
    {
        InstantlyAtSpawnPoint,
        ViaLeopardDropship,
        DropPod,
        Instantaneous = InstantlyAtSpawnPoint
    }

    /// <summary>
    /// NotSet is 0 and so the default source. Members take their numbers from list order, so add
    /// new sources after Falling to keep the existing numbers.
    /// </summary>
    public enum StabilityChangeSource
    {
        NotSet,
        Attack,
        BodyPartDamaged,
        BodyPartDestroyed,
        LegDestroyed,
        Effect,
        Moving,
        RemainingStationary,
        Bracing,
        StandingUp,
        DeferWithAbility,
        Jumping,
        DFA,
        Debug,
        Falling,

    }

    /// <summary>
    /// Each value widens the set of units a stray shot may hit: 0 is enemies only, 1 adds neutral
    /// units and 2 allows everyone.
    /// </summary>
    public enum StrayShotValidTargets
    {
        ENEMIES_ONLY = 0,
        ENEMIES_AND_NEUTRAL = 1,
        EVERYONE = 2,
    }

    [SerializableEnum("TeamEnum")]
    public enum TeamEnum
    {
        /// <summary>
        /// INVALID_UNSET is 0 and so the default, meaning an unassigned team field reads as unset
        /// rather than as PlayerOne.
        /// </summary>
        INVALID_UNSET = 0,
        PlayerOne = 1,
        PlayerOneSupport = 2,
        PlayerTwo = 3,
        PlayerTwoSupport = 4,
        Employer = 5,
        Target = 6,
        TargetsAlly = 7,
        NeutralToAll = 8,
        HostileToAll = 9,
        World = 10,
        EmployersAlly = 11
    }

    /// <summary>
    /// Every member but None is a single bit, so masks combine with | and are tested with &amp;.
    /// Bits 0x01 to 0x04 belong to no member.
    /// </summary>
    [Flags]
    [SerializableEnum("TerrainMaskFlags")]
    public enum TerrainMaskFlags
    {
        /// <summary>
        /// None is 0, the empty mask, so HasFlag(None) is true for every value; test for no flags
        /// with == None instead.
        /// </summary>
        None,
        Water = 0x08,
        Forest = 0x10,
        Rough = 0x20,
        Custom = 0x40,
        Road = 0x80,
        DeepWater = 0x100,
        Impassable = 0x200,
        DestroyedBuilding = 0x400,
        MapBoundary = 0x800,
        DropshipLandingZone = 0x1000,
        DangerousLocation = 0x2000,
        UseTerrain = 0x4000,
        DropPodLandingZone = 0x8000,
    }

    /// <summary>
    /// Copies of this struct share the step, moving-target and guard arrays by reference, and all
    /// of them are null in a default instance. The four moving-target arrays below are read per
    /// discrete step, so keep them the same length.
    /// </summary>
    [Serializable]
    public struct ToHitConstantsDef
    {
        // the center of the hit chance falloff, if it's a side shot
        public float FiringArcDegrees;

        // minimum hit chance, also relative to level/bonuses
        public float ToHitBaseFloor;
        // what divisor the gunnery is going into
        public float ToHitGunneryDivisor;

        // New algorithm to boost low gunner hit chance
        public bool ToHitUseSteppedAlgorithm;
        public int[] ToHitStepThresholds;
        public float[] ToHitStepValues;


        // what divisor the modifier is going into
        public float ToHitModifierDivisor;

        // unit type modifiers
        public float ToHitAssault;
        public float ToHitHeavy;
        public float ToHitMedium;
        public float ToHitLight;
        public float ToHitVehicleAssault;
        public float ToHitVehicleHeavy;
        public float ToHitVehicleMedium;
        public float ToHitVehicleLight;
        public float ToHitTurretAssault;
        public float ToHitTurretHeavy;
        public float ToHitTurretMedium;
        public float ToHitTurretLight;

        // indirect fire
        public float ToHitElevationLevelHeight;
        public float ToHitElevationModifierPerLevel;
        public bool ToHitElevationUseMultipleLevels;
        // Is the -toHit for elevation only applied to IDF targets, or possible affected by firing UP at something with walker
        public bool ToHitElevationApplyPenalties;

        // line of fire modifiers
        public float ToHitMinimumRange;
        public float ToHitShortRange;
        public float ToHitMediumRange;
        public float ToHitLongRange;
        public float ToHitMaximumRange;
        // for when their cover reduces your accuracy (ie. 1/4 cover)
        public float ToHitCoverObstructed;
        // if you have 1/2 cover, -1/2 cover is 1/4
        public float DamageResistanceObstructed;
        public float DamageResistanceIndirectFire;

        // multiplier for hit chance of a penetrating PFSR
        // prior behavior 50%
        // 100% if stacked on top of target (ie. penetrate torso without side hit on flatmap, add back arm hits), 
        // 75% original location (ie. miss left arm but hit torso or vice versa)
        // 25% adjecent (on top of enemy, front torso, gets potential hits on left arm)
        // 0% anything else
        public float ClusterChanceOriginalLocationMultiplier;
        public float ClusterChanceAdjacentMultiplier;
        public float ClusterChanceNonadjacentMultiplier;
        public bool ClusterChanceNeverMultiplyHead;
        public bool ClusterChanceNeverClusterHead;

        // hitchance modifiers
        public int GunnerySkillMultiTarget2;
        public float ToHitMultiTarget2Targets2;
        public int GunnerySkillMultiTarget3;
        public float ToHitMultiTarget3Targets2;
        public float ToHitMultiTarget3Targets3;
        public float ToHitIndirect;
        public float ToHitShutdownTargetBonus;
        public float ToHitShutdownTargetBonusMelee;
        public float ToHitProneTargetBonus;
        public float ToHitProneTargetBonusMelee;
        public float ToHitSelfOverheated;
        public float ToHitSelfSprinted;
        public float ToHitSelfWalkLight;
        public float ToHitSelfWalkMedium;
        public float ToHitSelfWalkHeavy;
        public float ToHitSelfWalkAssault;
        public float ToHitSelfWalkVehicle;
        public float ToHitSelfStoodUp;
        // part of melee, no longer needed
        public float ToHitSelfArmMountedWeapon;

        // the sensor lock code is better than what we have to modify firepower
        public bool SensorLockStripsEvasivePips;
        // which can strip pips
        public int SensorLockPipsStripped;

        // penalty for not holding still

        // how many meters, each discrete step, distance equal half these distances gets penalty
        public float[] ToHitMovingTargetDistances;
        // how to evaluate each of those discrete steps, strings are potential hover text for modifiers
        public float[] ToHitMovingPipUMs;
        // each step, how many pips can it strip at maximum
        public int[] EvasivePipsMovingTarget;
        // how we describe that hover text
        public string[] ToHitMovingTargetStrings;

        // hack, since we don't have additional enum
        public float ToHitSelfWeaponDamaged;
        public float ToHitSelfWeaponLocationDamagedMinor;
        public float ToHitSelfWeaponLocationDamagedMajor;

        // guarding
        public bool UseMultipleGuardLevels;
        public int[] WeaponsAffectedByEvasive;
        // each of these are "weapons", but count as guard level max
        public int[] WeaponTypesGuaranteedEvasiveStrip;

        public float TacticsBaseFloor;
        public float TacticsDivisor;
        public float TacticsModifierDivisor;
        public float ToHitOffensivePush;

        public bool StrayShotsEnabled;
        public bool StrayShotsHitUnits;
        public StrayShotValidTargets StrayShotValidTargets;
    }

    /// <summary>
    /// Original is 0 and so the default behavior.
    /// </summary>
    [SerializableEnum("TurnDirectorBehaviorType")]
    public enum TurnDirectorBehaviorType
    {
        Original,
        RemainInterleaved,
        AlwaysInterleaved,
        Dynamic = Original
    }

    [SerializableEnum("UnitRole")]
    public enum UnitRole
    {
        /// <summary>
        /// Undefined is 0 and so the default for an unassigned role.
        /// </summary>
        Undefined = 0,
        Brawler = 1,
        Sniper = 2,
        Suppression = 3,
        Flanker = 4,
        Turret = 5,
        Vehicle = 6,
        Spotter = 7,
        Scout = 8,
        LastManStanding = 9,
        NonCombatant = 10,
        MeleeOnly = 11,
        EcmCarrier = 12,
        ActiveProbe = 13,
        Ewe = 14
    }

    public enum UrbanBuildingType
    {
        /// <summary>
        /// INVALID_UNSET is 0 and so the default for an unassigned field.
        /// </summary>
        INVALID_UNSET = 0,
        Civilian = 1,
        Corporate = 2,
        Military = 3,
        Construction = 4,
        Mega = 5,
        Utility = 6
    }

    /// <summary>
    /// Every member carries an explicit number and the list is not in numeric order; a new event
    /// needs a number no other member uses, because the compiler accepts duplicate values and the
    /// two events would then be indistinguishable. The numbers in use lie between 30 and 114, with
    /// gaps.
    /// </summary>
    [Serializable]
    public enum VOEvents
    {
        Generic = 73,
        Objective_Acquired_Object = 41,
        Objective_Acquired_VIP = 42,
        AirstrikeLaunched_Enemy = 43,
        AirstrikeLaunched_Ally = 44,
        ArtilleryLaunched_Enemy = 54,
        ArtilleryLaunched_Ally = 55,
        SensorLock_Ally = 112,
        SensorLock_Enemy = 113,
        Ability_Drone_Deployed = 66,
        Commander_Retreat = 92,
        Resupply_Support_Used = 94,
        AmmoDepleted_AC10 = 45,
        AmmoDepleted_AC2 = 46,
        AmmoDepleted_AC20 = 47,
        AmmoDepleted_AC5 = 48,
        AmmoDepleted_Gauss = 49,
        AmmoDepleted_LRM = 50,
        AmmoDepleted_MG = 51,
        AmmoDepleted_Multiple = 52,
        AmmoDepleted_SRM = 53,
        AmmoDepleted_Flamer = 109,
        Chatter_Generic = 57,
        Chatter_Arid = 58,
        Chatter_Frozen = 59,
        Chatter_Jungle = 60,
        Chatter_Martian = 61,
        Chatter_Urban = 62,
        Chatter_Verdant = 63,
        Chatter_PVP = 90,
        EnemySpotted_Blip = 104,
        EnemySpotted_Blip_Additional = 105,
        EnemySpotted_Flank = 101,
        Mech_Chosen = 64,
        Mech_Done = 65,
        Mech_Reserve = 91,
        Mech_Overheat_Warning = 84,
        Mech_Overheat_Shutdown = 83,
        Mech_Instability_Fall = 79,
        Mech_Stand_Restart = 81,
        Mech_Power_Restart = 106,
        MechMove_Move = 82,
        MechMove_Jump = 78,
        MechMove_Sprint = 93,
        AttackTarget_Alpha = 30,
        AttackTarget_DFA = 95,
        AttackTarget_Fire = 96,
        AttackTarget_Melee = 97,
        AttackTarget_Miss = 98,
        AttackTarget_MultiTarget = 99,
        AttackTarget_Rear = 100,
        AttackTarget_Critical = 67,
        AttackTarget_Kill = 68,
        AttackTarget_Kill_Vehicle = 70,
        AttackTarget_Kill_Turret = 107,
        AttackTarget_Kill_Building = 56,
        AttackTarget_Structure = 108,
        TakeDamage_Light = 74,
        TakeDamage_Critical = 75,
        TakeDamage_Heavy = 76,
        TakeDamage_Internal = 77,
        TakeDamage_Limping = 80,
        TakeDamage_WeaponLost = 102,
        TakeDamage_WeaponLost_All = 103,
        TakeDamage_AllyDestroyed = 71,
        TakeDamage_PilotKilled = 72,
        Pilot_Death = 85,
        Pilot_Demoralized = 86,
        Pilot_TakeDamage = 87,
        Pilot_Inspired = 88,
        Pilot_Wakeup = 89,
        Pilot_Ejecting = 111,
        Pilot_Hurt = 114
    }

    [Serializable]
    public struct VisibilityConstantsDef
    {
        public float BaseSpotterDistance;
        public float SpotterTacticsMultiplier;
        public float RatioFullVis;
        public float RatioObstructedVis;
        public float MinRatioFromActors;
        public float ShutDownVisibilityModifier;
        public float ShutDownSignatureModifier;
        public float BaseSensorDistance;
        public bool UseAsymmetricalSensors;
        public bool ShowExtendedBlipsBeforeContact;
        public float ExtendedSensorDistanceMultiplier;
        public float SensorHysteresisAdditive;
        public float ShutdownSpottingDistanceMultiplier;
        public float ProneSpottingDistanceMultiplier;
        public bool AllowRearArcSpotting;
        public int NumSensorLockSteps;
        public EffectData SensorLockSingleStepEffect;
        public int NumSensorLockImpairedEffects;
        public EffectData SensorsImpairedEffect;
        public EffectData SensorLockAntiStealthEffect;
        public EffectData FiredWeaponsAntiStealthEffect;
        public EffectData FiredWeaponsEffect;
        public float MaxShadowingDistance;
        public int NumShadowingSteps;

        public int GhostStatePipThreshold;
        public bool GhostStateHidesBlips;
    }

    /// <summary>
    /// Values rise from None (0) to LOSFull (9) in list order. No member has 7: BlipGhost is 6 and
    /// Blip4Maximum is pinned at 8, so a member added after BlipGhost without a number would take
    /// 7.
    /// </summary>
    [SerializableEnum("VisibilityLevel")]
    public enum VisibilityLevel
    {
        None,
        BlobLarge,
        BlobMedium,
        BlobSmall,
        Blip0Minimum,
        Blip1Type,
        BlipGhost,
        Blip3Position,
        Blip4Maximum = 8,
        LOSFull = 9,
        Blip3ActiveProbe = Blip3Position,
        Blip4Type = Blip4Maximum,
        DetailedInfo = Blip4Maximum
    }
}
