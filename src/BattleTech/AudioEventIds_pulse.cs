/*
 * Holds six uint identifiers as chargeup and shoot pairs for three sizes, named lrg, med and sml.
 */
namespace BattleTech
{
    public static class AudioEventIds_pulse
    {
		public static uint pulse_lrg_chargeup = 383447416u;

		public static uint pulse_lrg_shoot = 971720980u;

		public static uint pulse_med_chargeup = 736367701u;

		public static uint pulse_med_shoot = 3438267387u;

		public static uint pulse_sml_chargeup = 4041000047u;

		public static uint pulse_sml_shoot = 745217u;

    }

}
