/*
 * Provides uint identifiers for seven voice lines, numbered vo_1 through vo_7 in their names, as
 * public static fields of a static class read by name elsewhere.
 */
namespace BattleTech
{
    public static class AudioSwitchIds_dialog_mission_002_gencon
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
