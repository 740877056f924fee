using BattleTech.Data;

namespace BattleTech.UI
{
	/// <summary>
	/// A screen that hosts mech lab pieces (mech storage, loadout slots, info widgets) and lends
	/// them its data manager.
	/// </summary>
	public interface IMechLabParent : IMechLabDropTarget
	{
		DataManager dataManager { get; }
	}
}
