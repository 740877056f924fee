/*
 * Selection priority levels: None through Ability are 0 to 3, and the rest are 99 to 101.
 */
namespace BattleTech.UI
{
	public enum SelectionPriorityLevel
	{
		None,
		Move,
		BasicCommand,
		Ability,
		NoActionAvailable = 99,
		CommanderAbility = 100,
		Popup = 101
	}
}
