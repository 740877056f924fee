/*
 * Extension methods that order two slot models by comparing their SaveTime values with CompareTo.
 */
namespace BattleTech.Save.SaveGameStructure
{
	public static class ISlotDataExtensions
	{
		public static bool IsNewerThan(this SlotModel self, SlotModel other)
		{
			// When the save times are equal, both this method and IsOlderThan return false.
			return self.SaveTime.CompareTo(other.SaveTime) > 0;
		}

		public static bool IsOlderThan(this SlotModel self, SlotModel other)
		{
			return self.SaveTime.CompareTo(other.SaveTime) < 0;
		}
	}
}
