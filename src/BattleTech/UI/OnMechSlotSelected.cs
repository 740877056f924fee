/*
 * Callback for a picked LanceMechSlot.
 */
namespace BattleTech.UI
{
	public delegate void OnMechSlotSelected(LanceMechSlot slot);
}
