/*
 * Lists one unsigned 32-bit identifier per weapon name, grouped under the suffix that matches the
 * weapon_type field of AudioSwitchTypes. Callers choose a field by name and use its number as it
 * is.
 */
namespace BattleTech
{
	public static class AudioSwitchIds_weapon_type
	{
		public static uint ac_auto = 450438649u;

		public static uint ac_rotary = 696820367u;

		public static uint ac_single = 3627983112u;

		public static uint ac10_rotary = 4176923886u;

		public static uint ac10_single = 3621895933u;

		public static uint ac2_ac5_auto = 4221968409u;

		public static uint ac20_rotary = 1192473941u;

		public static uint ac20_single = 660544758u;

		public static uint coil_large = 1009145912u;

		public static uint coil_medium = 1324829558u;

		public static uint coil_small = 3597256592u;

		public static uint gauss = 3142837592u;

		public static uint inferno = 2189337314u;

		public static uint laser_large = 4048453998u;

		public static uint laser_medium = 136592768u;

		public static uint laser_small = 3760557578u;

		public static uint lbx_ac10 = 495505687u;

		/// <summary>
		/// lbx_ac2 (3223912094) and lbx_ac5 (3223912089) sit five apart, while lbx_ac10 and
		/// lbx_ac20 are far from both. The numbers therefore give no usable ordering by calibre.
		/// </summary>
		public static uint lbx_ac2 = 3223912094u;

		public static uint lbx_ac20 = 512283274u;

		public static uint lbx_ac5 = 3223912089u;

		public static uint lrm = 897701324u;

		public static uint machinegun = 3678545986u;

		public static uint narc = 948652511u;

		public static uint ppc = 997675476u;

		public static uint ppc_snub = 1762575197u;

		public static uint pulse = 1316273048u;

		public static uint srm = 728792239u;
	}
}
