/*
 * Popup severity kinds, with Info as 0 and the default.
 */
namespace BattleTech.UI
{
	public enum GenericPopupType
	{
		Info,
		Warning,
		Error
	}
}
