/*
 * Gathers the identifiers of the switch groups, as opposed to the values inside a group. Four
 * fields share their names with the suffixes of the AudioSwitchIds_ classes that hold those
 * groups' values: mech_coil_fx_yesno, mech_hit_or_miss, weapon_type and Mission_Status. That link
 * rests only on the matching names, since no code here ties a group to its values. The other
 * groups have no matching value class among these files.
 */
namespace BattleTech
{
	public static class AudioSwitchTypes
	{
		public static uint amb_rain = 3302041772u;

		public static uint amb_thunder = 1809647772u;

		public static uint amb_wind = 1439088316u;

		public static uint atmosphere = 2145253833u;

		public static uint dialog_argo_ambient = 847525126u;

		public static uint dialog_argo_group = 1080170475u;

		public static uint dialog_argo_simgame_characters = 1535714468u;

		public static uint dialog_argo_simgame_lines = 986886865u;

		public static uint dialog_character_type_pilots = 1866382214u;

		public static uint dialog_dark_light = 2844252669u;

		public static uint dialog_lines_computer_ai = 4292795424u;

		/// <summary>
		/// dialog_lines_m060 (189522257) and m065 (189522260) differ by three, while m050 and m060
		/// differ by far more. The mission number in a field name therefore cannot be turned into
		/// its identifier.
		/// </summary>
		public static uint dialog_lines_m005 = 223077554u;

		public static uint dialog_lines_m010 = 206299844u;

		public static uint dialog_lines_m020 = 256632733u;

		public static uint dialog_lines_m030 = 239855146u;

		public static uint dialog_lines_m040 = 155966987u;

		public static uint dialog_lines_m050 = 139189400u;

		public static uint dialog_lines_m060 = 189522257u;

		public static uint dialog_lines_m065 = 189522260u;

		public static uint dialog_lines_m070 = 172744702u;

		public static uint dialog_lines_m080 = 88856543u;

		public static uint dialog_lines_m090 = 72078956u;

		public static uint dialog_lines_m100 = 2269696718u;

		public static uint dialog_lines_pilots = 3493716597u;

		public static uint dialog_missions = 1152906633u;

		public static uint dialog_origin_type = 1505203089u;

		public static uint dialog_procedural_mission = 58128390u;

		public static uint dialog_radio_yesno = 649810696u;

		public static uint dialog_restoration_mission = 2466203055u;

		public static uint mech_coil_fx_yesno = 449292984u;

		public static uint mech_engine_damaged_badly_yesno = 3832589143u;

		public static uint mech_engine_damaged_mildly_yesno = 3189586716u;

		public static uint mech_foot_type = 3534506920u;

		public static uint mech_hit_or_miss = 897968671u;

		public static uint mech_weight_type = 333423572u;

		public static uint surface_type = 4064446173u;

		public static uint under_water = 447521081u;

		public static uint weapon_type = 3942364280u;

		public static uint zzzdialog_mission_002_gencon = 1548044450u;

		/// <summary>
		/// Mission_Status and Skirmish come after the alphabetical run of lowercase names instead
		/// of sorting within it. Search the whole class when looking for a group.
		/// </summary>
		public static uint Mission_Status = 2532777846u;

		public static uint Skirmish = 2956551389u;
	}
}
