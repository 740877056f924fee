/*
 * Sort direction, with Ascending as 0 and the default.
 */
namespace BattleTech.UI
{
	public enum SortOrder
	{
		Ascending,
		Descending
	}
}
