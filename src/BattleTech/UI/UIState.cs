/*
 * UI states whose values 0, 4 and 5 match ButtonState's Enabled, Unavailable and Disabled.
 */
namespace BattleTech.UI
{
	public enum UIState
	{
		Enabled,
		Unavailable = 4,
		Disabled
	}
}
