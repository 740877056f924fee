/*
 * Holds seven public static uint identifiers for aircraft events: landing and destruction entries
 * for the leopard and union names, leopard takeoff and touchAndGo entries, and one dropship gencon
 * landing entry.
 */
namespace BattleTech
{
    public static class AudioEventIds_aircraft
    {
		public static uint aircraft_dropship_gencon_landing = 3307102648u;

		public static uint aircraft_leopard_destruction = 556692128u;

		public static uint aircraft_leopard_landing = 1271550741u;

		public static uint aircraft_leopard_takeoff = 199263772u;

		public static uint aircraft_leopard_touchAndGo = 4220346206u;

		public static uint aircraft_union_destruction = 3671973990u;

		public static uint aircraft_union_landing = 3475508787u;

    }

}
