/*
 * Choices for when a slot group is full; 1 and 2 are named, and 0 has no name.
 */
namespace BattleTech.Save.SaveGameStructure
{
	public enum SlotGroupFullBehavior
	{
		THROW_EXCEPTION = 1,
		AUTO_OVERWRITE_OLDEST
	}
}
