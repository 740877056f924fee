/*
 * Callback that takes a LanceButtonGroup and the LanceButton involved.
 */
namespace BattleTech.UI
{
	public delegate void LanceButtonGroupCallback(LanceButtonGroup group, LanceButton button);
}
