/*
 * Lets a UI element redraw its colours through RefreshUIColors.
 */
namespace BattleTech.UI
{
	public interface IUIRefreshable
	{
		void RefreshUIColors();
	}
}
