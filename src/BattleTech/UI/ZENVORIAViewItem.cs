/*
 * Abstract shared base for view items; adds nothing to HBSDOTweenButton.
 */
namespace BattleTech.UI
{
	public abstract class ZENVORIAViewItem : HBSDOTweenButton
	{
	}
}
