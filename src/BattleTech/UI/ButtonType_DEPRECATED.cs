/*
 * Button kinds: Default, Radio or Toggle, with Default as 0.
 */
namespace BattleTech.UI
{
	public enum ButtonType_DEPRECATED
	{
		Default,
		Radio,
		Toggle
	}
}
