/*
 * Defines the contract type enum, serialized under the name ContractType; every member has an
 * explicit number, so a member's identity rests on its value, not its position.
 */
using BattleTech.Serialization;

namespace BattleTech.Framework {
    [SerializableEnum("ContractType")]
    public enum ContractType
    {
        INVALID_UNSET = 0,
        SimpleSkirmish = 1,
        TwoStageSkirmish = 2,
        SimpleBattle = 3,
        ArenaSkirmish = 4,
        SimpleSkirmishBeacon = 5,
        DestroyBase = 6,
        CaptureBase = 7,
        /// <summary>
        /// Listed between 7 and 8, but its explicit value, not its place in the list, fixes its
        /// number, so members can be reordered without changing any value.
        /// </summary>
        DefendBase = 11,
        CaptureEscort = 8,
        Rescue = 9,
        Assassinate = 10,
        AmbushConvoy = 15,
        EscortSingle = 12,
        RescueDouble = 13,
        RescueSingle = 14,
        SinglePlayerArenaSkirmish_DEPRECATED = 16,
        Story_1A_Retreat = 17,
        Story_1B_Retreat = 18,
        Story_2_ThreeYearsLater = 19,
        Story_3_Axylus = 20,
        Story_4_LiberationOfWeldry = 21,
        Story_5_ServedCold = 22,
        Story_6A_TreasureTrove = 23,
        Story_6B_TreasureTrove = 24,
        Story_7_GunboatDiplomacy = 25,
        Story_8_Locura = 26,
        Story_9_Downfall = 27,
        Panzyr_Attack = 38,
        Panzyr_Defense = 39,
        Smithon_Attack = 40,
        Smithon_Defense = 41,
        Itrom_Attack = 42,
        Itrom_Defense = 43,
        Tyrlon_Attack = 44,
        Tyrlon_Defense = 45,
        Weldry_Defense = 46,
        TravelOnly = 47,
        FireMission = 50,
        ThreeWayBattle = 52,
        AttackDefend = 53,
        /// <summary>
        /// Values jump from 53 to 200, and C# allows two members to share a value, so a new member
        /// needs a number that no member here already uses.
        /// </summary>
        CoopBattle = 200
    }
}
