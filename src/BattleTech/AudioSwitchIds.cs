/*
 * Holds numeric audio switch identifiers, with one static class per switch group and one public
 * static uint field per switch value. The classes only supply numbers, and nothing here selects or
 * applies a switch. Several values repeat numbers declared elsewhere in the document, such as the
 * radio yes/no and atmosphere values shared with the state classes. Which group such a number
 * belongs to must come from context, not from the number. Every field is mutable, so reassigning
 * one changes only that field and leaves its twin in the other class untouched.
 */
namespace BattleTech
{
    /// <summary>
    /// Each ambient switch group (rain, thunder, wind) has exactly a yes and a no value. Unlike the
    /// state groups, none of them has a None entry for an unset switch.
    /// </summary>
    public static class AudioSwitchIds_amb_rain
    {
        public static uint rain_no = 446025863u;
        public static uint rain_yes = 2260843131u;
    }

    public static class AudioSwitchIds_amb_thunder
    {
        public static uint thunder_no = 4240568597u;
        public static uint thunder_yes = 3826943609u;
    }

    public static class AudioSwitchIds_amb_wind
    {
        public static uint wind_no = 117246475u;
        public static uint wind_yes = 24978207u;
    }

    /// <summary>
    /// These have the same names and the same numbers as AudioStateIds_atmosphere, minus None. The
    /// two classes hold separate fields, so they stay equal only as long as nothing reassigns
    /// either one.
    /// </summary>
    public static class AudioSwitchIds_atmosphere
    {
        public static uint atmosphere_low = 1069886618u;
        public static uint atmosphere_normal = 2637591973u;
    }

    /// <summary>
    /// The four numbered biome IDs differ only in their last digits (…891, …888, …889, …894), so
    /// copying one by hand needs care. X_Biome is the only value outside that run.
    /// </summary>
    public static class AudioSwitchIds_Biome
    {
        public static uint Biome_1 = 4071323891u;
        public static uint Biome_2 = 4071323888u;
        public static uint Biome_3 = 4071323889u;
        public static uint Biome_4 = 4071323894u;
        public static uint X_Biome = 4105274810u;
    }

    /// <summary>
    /// As with the biome group, the four numbered cinematic IDs differ only in their last digits
    /// (…364, …367, …366, …361), while X_Cinematic stands apart.
    /// </summary>
    public static class AudioSwitchIds_Cinematic
    {
        public static uint Cinematic_1 = 2827936364u;
        public static uint Cinematic_2 = 2827936367u;
        public static uint Cinematic_3 = 2827936366u;
        public static uint Cinematic_4 = 2827936361u;
        public static uint X_Cinematic = 1803714969u;
    }

    /// <summary>
    /// radio_no and radio_yes carry the same numbers as in AudioStateIds_dialog_radio_yesno, so one
    /// number serves both as a state value and as a switch value.
    /// </summary>
    public static class AudioSwitchIds_dialog_1_radio_yesno
    {
        public static uint radio_no = 3547511324u;
        public static uint radio_yes = 3553635542u;
    }

    /// <summary>
    /// This group has only two values. The prefixes bt001 and bt002 are part of the names, not an
    /// index, and the IDs bear no relation to them.
    /// </summary>
    public static class AudioSwitchIds_dialog_2_missions
    {
        public static uint bt001_startup = 1913094934u;
        public static uint bt002_gencon = 942718908u;
    }

    /// <summary>
    /// Names pair a three-digit entry such as argo_101 with a four-digit follow-up such as
    /// argo_1012. Each has its own unrelated ID, so nothing about one ID leads to the other, and
    /// playing a pair means reading both fields.
    /// </summary>
    public static class AudioSwitchIds_dialog_argo_ambient
    {
        public static uint argo_101_darius_sumire = 1371662546u;
        public static uint argo_1012_sumire = 2774985007u;
        public static uint argo_102_sumire_darius = 821052787u;
        public static uint argo_1022_darius = 3453242439u;
        public static uint argo_103_sumire_darius = 3062202838u;
        public static uint argo_1032_darius = 739592618u;
        public static uint argo_104_sumire_darius = 1876834793u;
        public static uint argo_1042_darius = 2074188141u;
        public static uint argo_107_sumire_farah = 540176308u;
        public static uint argo_1072_farah = 2558743992u;
        public static uint argo_110_sumire_yang = 3953923299u;
        public static uint argo_1102_yang = 133837671u;
        public static uint argo_112_sumire_darius = 2449601556u;
        public static uint argo_1122_darius = 2029320768u;
        public static uint argo_113_darius_sumire = 3220007111u;
        public static uint argo_1132_sumire = 912295654u;
        public static uint argo_114_sumire_farah = 1316579336u;
        public static uint argo_1142_farah = 3028458988u;
        public static uint argo_115_sumire = 2358727638u;
        public static uint argo_119_yang = 3971756336u;
        public static uint argo_120_darius = 417855145u;
        public static uint argo_121_darius = 973591734u;
        public static uint argo_122_com = 3324916532u;
        public static uint argo_124_yang = 3574468668u;
        public static uint argo_128_com = 1693195094u;
        public static uint argo_221_yang_darius = 405519067u;
        public static uint argo_2212_darius = 3455015601u;
        public static uint argo_222_darius = 3168965450u;
        public static uint argo_223_farah_darius = 3999985462u;
        public static uint argo_2232_darius = 3202994839u;
        public static uint argo_324_darius_farah = 3475743302u;
        public static uint argo_3242_farah = 3637394281u;
        public static uint argo_325_yang_farah = 3121071336u;
        public static uint argo_3252_farah = 2550856258u;
        public static uint argo_326_darius_farah = 1321009200u;
        public static uint argo_3262_farah = 3032402435u;
        public static uint argo_327_sumire = 503961509u;
        public static uint argo_328_yang_farah = 1534366435u;
        public static uint argo_3282_farah = 1281667437u;
        /// <summary>
        /// This is a second follow-up to entry 328, after 3282; it is the only entry in this group
        /// with two follow-ups.
        /// </summary>
        public static uint argo_3283_yang = 3368411251u;
        public static uint argo_429_darius = 2950520761u;
        public static uint argo_430_darius = 3354565383u;
        public static uint argo_431_darius = 1907645980u;
        public static uint argo_432_darius = 2152770493u;
        public static uint argo_433_darius = 1499554010u;
        public static uint argo_434_darius = 4274531163u;
        public static uint argo_435_darius = 1694305712u;
    }

    /// <summary>
    /// Group lines are named by a scene number and an order within the scene (01, 02, 03), and
    /// scenes have one to three lines. That order lives only in the names, not in the IDs.
    /// </summary>
    public static class AudioSwitchIds_dialog_argo_group
    {
        public static uint group_101_01_mastiff = 491230994u;
        public static uint group_111_01_sumire = 2723974496u;
        public static uint group_111_02_darius = 4272219810u;
        public static uint group_120_01_darius = 2527690343u;
        public static uint group_120_02_sumire = 3362969749u;
        public static uint group_120_03_darius = 2789383069u;
        public static uint group_130_01_centrella = 3358241648u;
        public static uint group_130_02_darius = 2193879373u;
        public static uint group_140_01_yang = 2455293544u;
        public static uint group_140_02_sumire = 3268855987u;
        public static uint group_200_01_kamea = 1907227791u;
        public static uint group_200_02_darius = 2758582715u;
        public static uint group_200_03_alexander = 402417068u;
        public static uint group_250_01_alexander = 1413989611u;
        public static uint group_250_02_kamea = 118359501u;
        public static uint group_300_01_alexander = 2057947229u;
        public static uint group_300_02_kamea = 4097957167u;
        public static uint group_310_01_farah = 1349256478u;
        public static uint group_310_02_sumire = 3332133954u;
    }

    /// <summary>
    /// computer carries 2376682602, the same number as the computer value in
    /// AudioSwitchIds_dialog_character_type_dropship. Each class keeps its own field, so the two
    /// must be changed together to stay equal.
    /// </summary>
    public static class AudioSwitchIds_dialog_argo_simgame_characters
    {
        public static uint alexander = 573109789u;
        public static uint ambient_mechbay = 3291458663u;
        public static uint ambient_space = 2819389748u;
        public static uint computer = 2376682602u;
        public static uint darius = 2847500699u;
        public static uint farah = 2691329991u;
        public static uint generic_popup = 329792647u;
        public static uint kamea = 2497995968u;
        public static uint sumire = 149009876u;
        public static uint yang = 2189599938u;
    }

    /// <summary>
    /// Line names start with a three-digit number that places related lines in runs, such as 501 to
    /// 510 and 601 to 606. The IDs do not follow that numbering, so sorting by ID does not recover
    /// the order.
    /// </summary>
    public static class AudioSwitchIds_dialog_argo_simgame_lines
    {
        public static uint simgame_100_enterRoom_1st = 536231471u;
        public static uint simgame_110_enterRoom = 1544996869u;
        public static uint simgame_150_enterRoomNews = 902993232u;
        public static uint simgame_200_greeting = 4062717699u;
        public static uint simgame_300_goodbye = 3654095062u;
        public static uint simgame_400_confirm = 3093375672u;
        public static uint simgame_501_retractHab = 1621649096u;
        public static uint simgame_502_leaveOrbit = 1371571374u;
        public static uint simgame_503_flipBurn = 3193684288u;
        public static uint simgame_504_docking = 1054266106u;
        public static uint simgame_505_jumping = 1682677816u;
        public static uint simgame_506_dockingClear = 3942605659u;
        public static uint simgame_507_orbit = 290389726u;
        public static uint simgame_508_deployHab = 2564680311u;
        public static uint simgame_509_habDeployed = 3614740851u;
        public static uint simgame_510_arrival = 2533422817u;
        /// <summary>
        /// Entries 601 to 605 each name a single planet, while 606 is named for several at once and
        /// has its own ID rather than combining theirs.
        /// </summary>
        public static uint simgame_601_planetLostWeldry = 409528310u;
        public static uint simgame_602_planetLostPanzyr = 1320551648u;
        public static uint simgame_603_planetLostSmithon = 726792323u;
        public static uint simgame_604_planetLostItrom = 3977897449u;
        public static uint simgame_605_planetLostGuldra = 650293122u;
        public static uint simgame_606_planetLostMultiple = 2548284744u;
        public static uint simgame_651_newMechwarriors = 451282236u;
        public static uint simgame_652_newBattlemechs = 3410652115u;
        public static uint simgame_653_newWeapons = 1269155523u;
        public static uint simgame_654_newEquipment = 3908439085u;
        public static uint simgame_655_deployContract = 1216870383u;
        public static uint simgame_700_acceptContract = 1713963079u;
        public static uint simgame_710_lanceConfig = 415940035u;
        public static uint simgame_720_missionReturnSuccess = 3421804962u;
        public static uint simgame_725_missionReturnFailure = 626271470u;
        public static uint simgame_740_lowFunds = 548558919u;
        public static uint simgame_750_quarterlyReport = 1039035343u;
        public static uint simgame_760_restorationMissionAvailable = 1100921294u;
        public static uint simgame_800_scheduleRefit = 2536529729u;
        public static uint simgame_810_readyMech = 3069153357u;
        public static uint simgame_820_mechAvailable = 4271897806u;
        public static uint simgame_830_salvageMechAvailable = 1239033150u;
        public static uint simgame_840_workComplete = 2521063606u;
        public static uint simgame_850_scheduleUpgrade = 1861548166u;
        public static uint simgame_860_upgradeComplete = 2324980855u;
        public static uint simgame_870_confirmTraining = 4102864319u;
    }

    /// <summary>
    /// This group holds a single value, so there is nothing to switch between within it. Its
    /// computer ID equals the one in AudioSwitchIds_dialog_argo_simgame_characters.
    /// </summary>
    public static class AudioSwitchIds_dialog_character_type_dropship
    {
        public static uint computer = 2376682602u;
    }

    /// <summary>
    /// Pilot voice values carry an f_ or m_ prefix in their names, except pilot_player_computer,
    /// which has neither. f_pro01 and f_pro07 differ by only 2 (3324912420 and 3324912418), so the
    /// two are easy to swap by mistake when edited by hand.
    /// </summary>
    public static class AudioSwitchIds_dialog_character_type_pilots
    {
        public static uint f_bear02 = 2509970612u;
        public static uint f_creep01 = 764380414u;
        public static uint f_glum01_russian = 4254278248u;
        public static uint f_kamea = 1403760099u;
        public static uint f_overload01 = 1543749003u;
        public static uint f_pro01 = 3324912420u;
        public static uint f_pro01_brit = 2548394884u;
        public static uint f_pro02_asian = 2468200006u;
        public static uint f_pro02_irish = 3036472973u;
        public static uint f_pro04_midwest = 2649039079u;
        public static uint f_pro05_tanesha = 238566885u;
        public static uint f_pro06_tough = 3778001739u;
        public static uint f_pro07 = 3324912418u;
        public static uint f_victoria = 818647763u;
        public static uint m_bear01 = 1846396730u;
        public static uint m_ermy01 = 452596055u;
        public static uint m_murdock01 = 2275959679u;
        public static uint m_overload02 = 1638236397u;
        public static uint m_pro01_stark_chad = 632405506u;
        public static uint m_pro02_david = 954515963u;
        public static uint m_pro03_brit = 3038453611u;
        public static uint m_pro04_brad = 3859381290u;
        public static uint m_pro05_rick = 4191800163u;
        public static uint m_pro06_matthew = 570629339u;
        public static uint m_pro07_allan = 1732762436u;
        public static uint m_raju = 2157237561u;
        public static uint m_rizzo01 = 2522177020u;
        public static uint m_vizzini01 = 1932654313u;
        public static uint pilot_player_computer = 2567903181u;
    }

    /// <summary>
    /// Every name ends in 01. Airstrike and artillery each have a pressed value and a confirmed
    /// value, and the two IDs in each pair are unrelated.
    /// </summary>
    public static class AudioSwitchIds_dialog_computer
    {
        public static uint airstrike_confirmed01 = 3041741102u;
        public static uint airstrike_pressed01 = 3422515047u;
        public static uint artillery_confirmed01 = 2083505842u;
        public static uint artillery_pressed01 = 337296243u;
        public static uint mission_start01 = 1590057973u;
        public static uint retreat_confirmed01 = 3653985445u;
    }

    /// <summary>
    /// dark and light are the only values of this group. There is no None or default entry, so a
    /// caller must pick one of the two.
    /// </summary>
    public static class AudioSwitchIds_dialog_dark_light
    {
        public static uint dark = 1925914845u;
        public static uint light = 1935470627u;
    }

    /// <summary>
    /// The group name shares its suffix with bt002_gencon in AudioSwitchIds_dialog_2_missions. The
    /// leading digit 1 to 7 in each name gives the sequence order, but the IDs are unordered, so
    /// stepping through the sequence has to go by name, not by comparing IDs.
    /// </summary>
    public static class AudioSwitchIds_dialog_gencon
    {
        public static uint vo_1_darius_intro01 = 434893087u;
        public static uint vo_2_darius_intro02 = 3020377605u;
        public static uint vo_3_darius_base_reached01 = 572197035u;
        public static uint vo_4_enemycommander_base_reached02 = 65715707u;
        public static uint vo_5_darius_base_reached03 = 901770539u;
        public static uint vo_6_darius_1st_contact = 2471445736u;
        public static uint vo_7_darius_success = 2608256255u;
    }

}
