/*
 * Declares shared game enums and a few plain data structs, most tagged with a SerializableEnum or
 * SerializableContract name. None of the types hold logic. Their numeric values still matter,
 * because several enums use explicit or negative values, aliases or bit flags rather than plain
 * declaration order.
 */
using BattleTech.Serialization;
using System;

namespace BattleTech
{
    /// <summary>
    /// Named values run from 6 to 42 with no member at 0, so a default-initialized field of this
    /// type holds an unnamed value.
    /// </summary>
    public enum ComputerVOEvents
    {
        Access_Denied = 6,
        Access_Granted = 7,
        Airstrike_Confirmed = 8,
        Airstrike_Pressed = 9,
        Artillery_Confirmed = 10,
        Artillery_Pressed = 11,
        Authenticate_Command_ID = 12,
        Authenticate_Generic = 13,
        Base_Confirmed = 14,
        Commander_Rockhouse = 15,
        Mech_Powerup_Enemy = 16,
        Mech_Powerup_Player = 17,
        Mission_Fail = 18,
        Mission_Load = 19,
        Mission_Start = 20,
        Mission_Success = 21,
        Objective_All_Units_Destroyed = 22,
        Objective_Complete_No = 23,
        Objective_Complete_Yes = 24,
        Objective_Secondary_Complete_No = 25,
        Objective_Timer = 26,
        Retreat_Confirmed = 27,
        Satellite_Pressed = 28,
        Sorry_Dave = 29,
        Support_Confirmed = 30,
        Support_Pressed = 31,
        Transmission_Incoming = 32,
        Vehicle_Confirmed = 33,
        Vehicle_Powerup_Enemy = 34,
        Warning_Airstrike_Inbound = 35,
        Warning_Airstrike_Possible = 36,
        Warning_Artillery_Inbound = 37,
        Warning_Artillery_Possible = 38,
        Warning_Generic = 39,
        Warning_Reinforcements_Enemy = 40,
        Welcome_Commander = 41,
        Welcome_Generic = 42
    }

    [SerializableEnum("DialogueAudioEventEnum")]
    public enum DialogueAudioEventEnum
    {
        NONE,
        /// <summary>
        /// Each value matches the number in its name, so m010 is 10 and m100 is 100, while NONE
        /// stays at 0.
        /// </summary>
        AudioSwitch_dialog_lines_m010 = 10,
        AudioSwitch_dialog_lines_m020 = 20,
        AudioSwitch_dialog_lines_m030 = 30,
        AudioSwitch_dialog_lines_m040 = 40,
        AudioSwitch_dialog_lines_m050 = 50,
        AudioSwitch_dialog_lines_m060 = 60,
        AudioSwitch_dialog_lines_m070 = 70,
        AudioSwitch_dialog_lines_m080 = 80,
        AudioSwitch_dialog_lines_m090 = 90,
        AudioSwitch_dialog_lines_m100 = 100
    }

    [SerializableEnum("DialogueShownStatus")]
    public enum DialogueShownStatus
    {
        NotShown,
        Shown
    }

    [SerializableEnum("DialogueSourceType")]
    public enum DialogueSourceType
    {
        /// <summary>
        /// INVALID_UNSET is 0, so a source that was never assigned reads as invalid.
        /// </summary>
        INVALID_UNSET,
        FromEditor,
        FromFile,
        FromBucket
    }

    [SerializableEnum("Disposition")]
    public enum Disposition
    {
        INVALID_UNSET,
        Player,
        Enemy,
        Friendly,
        Neutral,
        ByFaction_NOTIMPLEMENTED
    }

    [SerializableEnum("DropshipAnimationState")]
    public enum DropshipAnimationState
    {
        /// <summary>
        /// Landed, not INVALID_UNSET, is 0, so a default value reads as Landed; OnMap shares that
        /// 0, and Enum.ToString may return either name for it.
        /// </summary>
        INVALID_UNSET = -1,
        OffScreen = 1,
        Landing = 2,
        Landed = 0,
        TakingOff = 3,
        Dropoff = 4,
        OnMap = Landed
    }

    [SerializableEnum("DropshipLocation"), Flags]
    public enum DropshipLocation
    {
        /// <summary>
        /// Rooms are single bits combined with OR; UNKNOWN is the empty set, while NONE below is a
        /// bit of its own (256), not zero.
        /// </summary>
        UNKNOWN = 0,
        SHIP = 1,
        CMD_CENTER = 2,
        BARRACKS = 4,
        ENGINEERING = 8,
        NAVIGATION = 16,
        MECH_BAY = 32,
        CPT_QUARTER = 64,
        CONFERENCE = 128,
        NONE = 256,
        HIRING = 512,
        SHOP = 1024,
        /// <summary>
        /// DS_LEOPARD 119 is SHIP|CMD_CENTER|BARRACKS|NAVIGATION|MECH_BAY|CPT_QUARTER
        /// (1+2+4+16+32+64), every bit up to 64 except ENGINEERING; DS_ARGO 127 sets all seven bits
        /// from 1 to 64.
        /// </summary>
        DS_LEOPARD = 119,
        DS_ARGO = 127
    }

    [SerializableEnum("DropshipType")]
    public enum DropshipType
    {
        INVALID_UNSET,
        Leopard,
        Union,
        Argo
    }

    [SerializableEnum("EffectNature")]
    public enum EffectNature
    {
        NotSet,
        Buff,
        Debuff
    }

    [SerializableEnum("EffectTargetType")]
    public enum EffectTargetType
    {
        NotSet,
        Creator,
        SingleTarget,
        LanceMatesWithinRange,
        AlliesWithinRange,
        EnemiesWithinRange,
        AllLanceMates,
        AllAllies,
        AllEnemies
    }

    public enum EconomyScale
    {
        /// <summary>
        /// Normal is 0 and Extravagant takes the next value after Generous, so values run from -2
        /// (Spartan) through 2 (Extravagant).
        /// </summary>
        Normal,
        Restrictive = -1,
        Spartan = -2,
        Generous = 1,
        Extravagant
    }

    public enum DialogState
    {
        None,
        Talking,
        Finished
    }

    public enum EventEditorValidationMessageType
    {
        None,
        Info,
        Warning,
        Error,
        CriticalError
    }

    /// <summary>
    /// Three separate float components, each marked for the SaveGame serialization target.
    /// </summary>
    [SerializableContract("FakeVector3")]
    public struct FakeVector3
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public float x;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float y;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float z;
    }

    [SerializableEnum("FloatieEffectEvent")]
    public enum FloatieEffectEvent
    {
        NotSet,
        OnFired,
        OnDamaged
    }

    [SerializableEnum("FogOfWarState")]
    public enum FogOfWarState
    {
        Unknown,
        Surveyed,
        Observed,
        Revealed
    }

    [SerializableEnum("Gender")]
    public enum Gender
    {
        INVALID_UNSET,
        None,
        Female,
        Male,
        NonBinary
    }

    [SerializableEnum("DespawnFloatieMessage")]
    public enum DespawnFloatieMessage
    {
        NOT_SET,
        /// <summary>
        /// NoMessage is fixed at 14, and Escaped, having no value of its own, follows as 15.
        /// </summary>
        NoMessage = 14,
        Escaped
    }

    [SerializableEnum("EjectionFloatieMessage")]
    public enum EjectionFloatieMessage
    {
        NOT_SET,
        /// <summary>
        /// Values are set out of declaration order: PilotEjected is 12, ActorDisabled 13 and
        /// NoMessage 16, while NOT_SET stays 0.
        /// </summary>
        PilotEjected = 12,
        NoMessage = 16,
        ActorDisabled = 13
    }

    [SerializableEnum("ComponentType")]
    public enum ComponentType
    {
        NotSet,
        Weapon,
        AmmunitionBox,
        HeatSink,
        JumpJet,
        Upgrade,
        Special,
        MechPart
    }

    [SerializableEnum("ComponentDamageLevel")]
    public enum ComponentDamageLevel
    {
        /// <summary>
        /// Functional is 0, so a default-initialized damage level reads as Functional.
        /// </summary>
        Functional,
        Misaligned,
        Penalized,
        NonFunctional,
        Destroyed,
        Installing,
        InstallingNonFunctional
    }

    [SerializableEnum("EncounterPlayStyle")]
    public enum EncounterPlayStyle
    {
        /// <summary>
        /// Only INVALID_UNSET is -1; SinglePlayer becomes 0, so an uninitialized value reads as
        /// SinglePlayer rather than unset.
        /// </summary>
        INVALID_UNSET = -1,
        SinglePlayer,
        MultiPlayerVersus,
        MultiPlayerCoOp
    }

    [SerializableEnum("EncounterPhysicalObjectType")]
    public enum EncounterPhysicalObjectType
    {
        INVALID_UNSET,
        Region,
        Structure,
        Bridge,
        Prop
    }

    public enum Hostility
    {
        INVALID_UNSET,
        FRIENDLY,
        ENEMY,
        NEUTRAL,
        FACTION
    }

    public struct EndingPair
    {
        /// <summary>
        /// Couples one lifepath ending with the node that follows it.
        /// </summary>
        public LifepathNodeEnding ending;

        public LifepathNodeDef nextNode;
    }

    public struct DynamicAIRoleConstants
    {
        public float hysteresis;

        public int brawlerMinAbs;

        public float brawlerMaxFrac;

        public float brawlerTagMultiplier;

        public int sniperMinAbs;

        public float sniperMaxFrac;

        public float sniperTagMultiplier;
    }

    public enum CompareResult
    {
        /// <summary>
        /// Non-OK results are distinct bits (1, 2, 4) with OK as 0, so results can be merged with
        /// bitwise OR; for example, NEEDS_DATA | DATA_MISMATCH is 3.
        /// </summary>
        OK = 0x0,
        NEEDS_DATA = 0x1,
        DATA_MISMATCH = 0x2,
        COMPARISON_ERROR = 0x4
    }
}
