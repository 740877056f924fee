/*
 * Holds two identifiers for a yes or no choice, grouped under the suffix that matches the
 * mech_coil_fx_yesno field of AudioSwitchTypes.
 */
namespace BattleTech
{
	public static class AudioSwitchIds_mech_coil_fx_yesno
	{
		public static uint coil_fx_no = 4201670869u;

		public static uint coil_fx_yes = 4257286457u;
	}
}
