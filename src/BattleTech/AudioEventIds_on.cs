/*
 * Holds three uint identifiers: ground impact hit, ground impact miss and melee impact.
 */
namespace BattleTech
{
    public static class AudioEventIds_on
    {
		public static uint on_ground_impact_hit = 846702759u;

		public static uint on_ground_impact_miss = 1134680808u;

		public static uint on_melee_impact = 3039888256u;

    }

}
