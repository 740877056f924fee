/*
 * Holds two identifiers, one for a hit and one for a miss, grouped under the suffix that matches
 * the mech_hit_or_miss field of AudioSwitchTypes.
 */
namespace BattleTech
{
	public static class AudioSwitchIds_mech_hit_or_miss
	{
		public static uint mech_hit = 3138121416u;

		public static uint mech_miss = 296627169u;
	}
}
