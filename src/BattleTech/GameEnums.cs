/*
 * Declares the integer-backed enumerations used across the combat, mech lab, simulation and
 * tooling code. Most carry a SerializableEnum attribute with a name string, and in several enums
 * that string differs from the C# enum name. Several [Flags] enums use power-of-two members, so
 * values can be OR-ed together and tested with bitwise AND. A number of enums define alias members
 * that share a numeric value with an earlier member, so both names compare equal.
 */
using System;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableEnum("IncludeInBuild")]
    public enum IncludeInBuild
    {
        Include = 0,
        Exclude = 1
    }

    public enum InstabilityRelativity
    {
        Relative = 0,
        Absolute = 1
    }

    public enum InstabilitySource
    {
        Terrain = 0,
        JumpingFalling = 1,
        TurningSprinting = 2,
        Collisions = 3,
        MeleeWeapon = 4,
        RangedWeapon = 5
    }

    /// <summary>
    /// ToUnit, ToLance and ToTeam are distinct bits, so ToUnit | ToTeam gives 5. None is an alias
    /// for the zero value, and because two names share that value, Enum.ToString may print either
    /// name.
    /// </summary>
    [Flags]
    [SerializableEnum("IssueAIOrderTo")]
    public enum IssueAIOrderTo
    {
        INVALID_UNSET = 0,
        ToUnit = 1,
        ToLance = 2,
        ToTeam = 4,
        None = INVALID_UNSET
    }

    /// <summary>
    /// V1 is an alias, so (LanceVersion)1 compares equal to both VersionOne and V1.
    /// </summary>
    [SerializableEnum("LanceVersion")]
    public enum LanceVersion
    {
        VersionZero = 0,
        VersionOne = 1,
        V1 = VersionOne
    }

    /// <summary>
    /// Blocked aliases LOFBlocked (1). The values rise from LOFBlocked to LOFClear, so a test of
    /// &gt;= LOFObstructed matches both obstructed and clear.
    /// </summary>
    [SerializableEnum("LineOfFireLevel")]
    public enum LineOfFireLevel
    {
        NotSet = 0,
        LOFBlocked = 1,
        LOFObstructed = 2,
        LOFClear = 3,
        Blocked = LOFBlocked
    }

    /// <summary>
    /// Backed by byte, so each value takes one byte and only 0 to 255 can be stored.
    /// </summary>
    public enum LobbyOperation : byte
    {
        Created = 0,
        Error = 1,
        Updated = 2
    }

    /// <summary>
    /// Values climb from Functional (0) to Destroyed (3), so a test such as &gt;= Penalized matches
    /// Penalized, NonFunctional and Destroyed.
    /// </summary>
    [SerializableEnum("LocationDamageLevel")]
    public enum LocationDamageLevel
    {
        Functional = 0,
        Penalized = 1,
        NonFunctional = 2,
        Destroyed = 3
    }

    /// <summary>
    /// NOT_SET is -1 and cannot clash with the other members, which start at 10 and run without
    /// gaps to 24.
    /// </summary>
    public enum MechLabDraggableItemType
    {
        NOT_SET = -1,
        InventoryItem = 10,
        MechComponentItem = 11,
        Mech = 12,
        Chassis = 13,
        Pilot = 14,
        InventoryWeapon = 15,
        StoreWeapon = 16,
        SalvageWeapon = 17,
        InventoryGear = 18,
        StoreGear = 19,
        SalvageGear = 20,
        InventoryPart = 21,
        StorePart = 22,
        SalvagePart = 23,
        StoreFullMech = 24
    }

    /// <summary>
    /// Values run from -1 to 12 with no member at 4, so casting 4 yields an unnamed value.
    /// </summary>
    public enum MechLabDropTargetType
    {
        NOT_SET = -1,
        MechLab = 0,
        InventoryList = 1,
        MechLocation = 2,
        Dismount = 3,
        MechBay = 5,
        SalvageScreen = 6,
        SalvageList = 7,
        SalvageChose = 8,
        MechList = 9,
        LanceConfigurator = 10,
        LanceSlot = 11,
        PilotList = 12
    }

    public enum MechValidationLevel
    {
        Basic = 0,
        Full = 1,
        FullStock = 2,
        MechLab = 3
    }

    public enum MechValidationType
    {
        ValidManifest = 0,
        InMaintenance = 1,
        Overweight = 2,
        Underweight = 3,
        WeaponsMissing = 4,
        AmmoMissing = 5,
        AmmoUnneeded = 6,
        InvalidJumpjets = 7,
        InvalidInventorySlots = 8,
        InvalidHardpoints = 9,
        StructureDamaged = 10,
        StructureDestroyed = 11
    }

    /// <summary>
    /// As flags, a set such as Low | Medium is 6, and None (0) sets no bit. HasFlag(None) returns
    /// true for any value.
    /// </summary>
    [Flags]
    public enum MeleeAttackHeight
    {
        None = 0,
        Ground = 1,
        Low = 2,
        Medium = 4,
        High = 8
    }

    /// <summary>
    /// Melee aliases MeleeWeapon, so both names compare equal to 7.
    /// </summary>
    [SerializableEnum("MeleeAttackType")]
    public enum MeleeAttackType
    {
        NotSet = 0,
        Punch = 1,
        Kick = 2,
        Stomp = 3,
        Tackle = 4,
        Charge = 5,
        DFA = 6,
        MeleeWeapon = 7,
        Melee = MeleeWeapon
    }

    [SerializableEnum("MessageTimerType")]
    public enum MessageTimerType
    {
        Rounds = 0,
        Phases = 1
    }

    /// <summary>
    /// Each value is the zero-based position of its letter in A to Z: Alpha is 0, Juliett is 9 and
    /// Zulu is 25. Casting an index from 0 to 25 therefore gives the matching word.
    /// </summary>
    public enum MilitaryAlphabet
    {
        Alpha = 0,
        Bravo = 1,
        Charlie = 2,
        Delta = 3,
        Echo = 4,
        Foxtrot = 5,
        Golf = 6,
        Hotel = 7,
        India = 8,
        Juliett = 9,
        Kilo = 10,
        Lima = 11,
        Mike = 12,
        November = 13,
        Oscar = 14,
        Papa = 15,
        Quebec = 16,
        Romeo = 17,
        Sierra = 18,
        Tango = 19,
        Uniform = 20,
        Victor = 21,
        Whiskey = 22,
        XRay = 23,
        Yankee = 24,
        Zulu = 25
    }

    /// <summary>
    /// Undecided aliases NotFinished (0), which is also the value of default(MissionResult).
    /// </summary>
    [SerializableEnum("MissionResult")]
    public enum MissionResult
    {
        NotFinished = 0,
        Victory = 1,
        Defeat = 2,
        Retreat = 3,
        Undecided = NotFinished
    }

    [SerializableEnum("MoveType")]
    public enum MoveType
    {
        None = 0,
        Walking = 1,
        Sprinting = 2,
        Backward = 3,
        Jumping = 4,
        Melee = 5,
        SensorShadow = 6
    }

    [SerializableEnum("Operator")]
    public enum Operator
    {
        Equal = 0,
        NotEqual = 1,
        LessThan = 2,
        GreaterThan = 3,
        LessThanOrEqual = 4,
        GreaterThanOrEqual = 5
    }

    public enum PilotingCheckContext
    {
        NotSet = 0,
        DFAFailure = 1
    }

    public enum PlayableState
    {
        IncludeInBuild = 0,
        IncludeForTest = 1,
        Exclude = 2
    }

    /// <summary>
    /// Members start at 1, so a zero-initialized ProfileSection matches no member.
    /// </summary>
    public enum ProfileSection
    {
        AllInfluenceMaps = 1,
        Locations = 2,
        PositionalFactors = 3,
        HostileFactors = 4,
        AllyFactors = 5
    }

    [SerializableEnum("RangeCategory")]
    public enum RangeCategory
    {
        Short = 0,
        Medium = 1,
        Long = 2
    }

    /// <summary>
    /// The attribute string differs from the enum name. No member is 0, so
    /// default(ReserveActorAction) is an unnamed value.
    /// </summary>
    [SerializableEnum("ReserveActionType")]
    public enum ReserveActorAction
    {
        DONE = 1,
        DEFER = 2
    }

    public enum RoadAppliedState
    {
        Unapplied = 0,
        Applied = 1,
        Complete = 2
    }

    public enum RoadModel
    {
        None = 0,
        OneLaneRoad = 1,
        TwoLaneRoad = 2
    }

    /// <summary>
    /// No member is 3: the values skip from RiverWalkable (2) to RoadDirt (4).
    /// </summary>
    public enum RoadPreset
    {
        Custom = 0,
        RampedTerrain = 1,
        RiverWalkable = 2,
        RoadDirt = 4,
        OneLaneRoad = 5,
        TwoLaneRoad = 6
    }

    public enum RoadSplineMask
    {
        None = 0,
        Road = 1,
        River = 2
    }

    [SerializableEnum("RouteEditorMode")]
    public enum RouteEditorMode
    {
        INVALID_UNSET = 0,
        Drawing = 1,
        Complete = 2
    }

    [SerializableEnum("RouteTransitType")]
    public enum RouteTransitType
    {
        INVALID_UNSET = 0,
        OneWay = 1,
        Circuit = 2,
        PingPong = 3
    }

    [SerializableEnum("ShipUpgradeCategory")]
    public enum ShipUpgradeCategory
    {
        POWER_SYSTEM = 0,
        STRUCTURE = 1,
        DRIVE_SYSTEM = 2,
        HABITAT_POD = 3,
        MED_BAY = 4,
        RECREATION = 5,
        MECH_BAY = 6,
        REPAIR_REFIT = 7,
        TRAINING = 8
    }

    public enum SimGameCrew
    {
        Crew_Darius = 0,
        Crew_Sumire = 1,
        Crew_Yang = 2,
        Crew_Farah = 3
    }

    public enum SimGameLogLevel
    {
        VERBOSE = 0,
        MAJOR = 1,
        CRITICAL = 2
    }

    /// <summary>
    /// INVALID (-1) is kept apart from NONE (0), and NONE is the value a fresh field starts with.
    /// </summary>
    public enum SimGameShipAnimation
    {
        INVALID = -1,
        NONE = 0,
        ORBIT_PLANET = 1,
        DOCK_AT_JUMPSHIP = 2,
        LEAVE_JUMPSHIP = 3,
        JUMPSHIP_CHARGE_AND_JUMP = 4,
        JUMPSHIP_CHARGE_AND_JUMP_THEN_LEAVE = 5,
        TRAVEL_IN_SPACE = 6,
        ARRIVE_AT_PLANET = 7,
        LEAVE_PLANET = 8
    }

    [SerializableEnum("SimGameTravelStatus")]
    public enum SimGameTravelStatus
    {
        IN_SYSTEM = 0,
        AT_JUMP_POINT = 1,
        WARMING_ENGINES = 2,
        TRANSIT_TO_JUMP = 3,
        TRANSIT_FROM_JUMP = 4,
        TRANSITION_ANIMATING = 5,
        UNKNOWN = 6
    }

    public enum SkillType
    {
        NotSet = 0,
        Generalist = 1,
        Piloting = 2,
        Gunnery = 3,
        Guts = 4,
        Tactics = 5
    }

    /// <summary>
    /// OffScreen is declared first but holds 1, while Landed holds 0. So
    /// default(StartingDropshipAnimationState) is Landed (alias LandedOnMap), not INVALID_UNSET
    /// (-1).
    /// </summary>
    [SerializableEnum("StartingDropshipAnimationState")]
    public enum StartingDropshipAnimationState
    {
        INVALID_UNSET = -1,
        OffScreen = 1,
        Landed = 0,
        LandedOnMap = Landed
    }

    public enum StatType
    {
        Invalid = 0,
        Movement = 1,
        HeatEffeciency = 2,
        Durability = 3,
        AvgRange = 4,
        Melee = 5,
        Firepower = 6
    }

    /// <summary>
    /// The enum is named StatsType, while its serialized name string is StatsCompareType_ENUM.
    /// </summary>
    [SerializableEnum("StatsCompareType_ENUM")]
    public enum StatsType
    {
        MECHS = 0,
        TURN_DIRECTOR = 1,
        RANDOM_VALUES = 2,
        ATTACK_DIRECTOR = 3,
        INVOCATION_HANDLER = 4,
        COMBAT_GAME_CONSTANTS = 5
    }

    [SerializableEnum("TeamController")]
    public enum TeamController
    {
        Computer = 0,
        Player1 = 1,
        Player2 = 2
    }

    public enum TimeOfDay
    {
        NotSet = 0,
        Noon = 1,
        GoldenHour = 2,
        Midnight = 3
    }

    /// <summary>
    /// As flags, Mech | Vehicle is 3, so one mask can name several unit kinds; UNDEFINED (0) sets
    /// no bit.
    /// </summary>
    [Flags]
    [SerializableEnum("UnitType")]
    public enum UnitType
    {
        UNDEFINED = 0,
        Mech = 1,
        Vehicle = 2,
        Turret = 4,
        Building = 8
    }

    public enum VOEventType
    {
        Pilot = 0,
        Computer = 1,
        NPC = 2,
        Story = 3
    }

    public enum VOPlayChance
    {
        Always = 0,
        Common = 1,
        Uncommon = 2,
        Rare = 3,
        Special = 4
    }

    /// <summary>
    /// All is 31, the sum of Turret, Front, Left, Right and Rear (1+2+4+8+16). MainBody is 30,
    /// which is All without Turret. Invalid is bit 16 (65536), outside All, so Invalid &amp; All is
    /// None.
    /// </summary>
    [Flags]
    [SerializableEnum("Types_VehicleChassisLocations")]
    public enum VehicleChassisLocations
    {
        None = 0,
        Turret = 1,
        Front = 2,
        Left = 4,
        Right = 8,
        Rear = 16,
        All = 31,
        MainBody = 30,
        Invalid = 65536
    }

    public enum VehicleMovementType
    {
        Wheeled = 0,
        Tracked = 1,
        Hovered = 2,
        Aerospace = 3
    }
}
