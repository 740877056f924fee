/*
 * Callback given the button now selected in a radio set.
 */
namespace BattleTech.UI
{
	public delegate void OnRadioSetUpdated(ZENVORIAButton selectedButton);
}
