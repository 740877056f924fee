/*
 * Holds one public static uint identifier, amb_steam_engineeringRoom, with no other members.
 */
namespace BattleTech
{
    public static class AudioEventIds_amb
    {
		public static uint amb_steam_engineeringRoom = 2012392099u;

    }

}
