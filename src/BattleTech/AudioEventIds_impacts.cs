/*
 * Holds four uint identifiers for impacts: three laser sizes, large, medium and small, plus one
 * for machinegun.
 */
namespace BattleTech
{
    public static class AudioEventIds_impacts
    {
		public static uint impacts_laser_large = 1761215494u;

		public static uint impacts_laser_medium = 3979662312u;

		public static uint impacts_laser_small = 37137826u;

		public static uint impacts_machinegun = 319277002u;

    }

}
