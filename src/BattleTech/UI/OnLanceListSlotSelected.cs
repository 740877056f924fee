/*
 * Callback for a LanceFullSlot picked within a LanceList.
 */
namespace BattleTech.UI
{
	public delegate void OnLanceListSlotSelected(LanceFullSlot slot, LanceList list);
}
