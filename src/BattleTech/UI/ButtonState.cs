/*
 * Visual states of a button, with Enabled as 0 and the default.
 */
namespace BattleTech.UI
{
	public enum ButtonState
	{
		Enabled,
		Selected,
		Highlighted,
		Pressed,
		Unavailable,
		Disabled,
		HasTarget,
		HasPreview
	}
}
