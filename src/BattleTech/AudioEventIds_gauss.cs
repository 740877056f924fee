/*
 * Holds two uint identifiers for gauss, one for chargeup and one for shoot.
 */
namespace BattleTech
{
    public static class AudioEventIds_gauss
    {
		public static uint gauss_chargeup = 2917197164u;

		public static uint gauss_shoot = 2452532288u;

    }

}
