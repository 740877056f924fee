/*
 * Callback for a picked LanceMechWarriorSlot.
 */
namespace BattleTech.UI
{
	public delegate void OnMechWarriorSlotSelected(LanceMechWarriorSlot slot);
}
