/*
 * Holds four uint identifiers for radio: one end entry and three numbered test entries.
 */
namespace BattleTech
{
    public static class AudioEventIds_radio
    {
		public static uint radio_end = 4172435892u;

		public static uint radio_test01 = 3051689856u;

		public static uint radio_test02 = 3051689859u;

		public static uint radio_test03 = 3051689858u;

    }

}
