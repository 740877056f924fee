/*
 * Callback for a picked LanceFullSlot.
 */
namespace BattleTech.UI
{
	public delegate void OnLanceSlotSelected(LanceFullSlot slot);
}
