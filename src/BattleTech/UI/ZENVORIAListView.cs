/*
 * Non-generic list view over plain objects whose rows get no data binding.
 */
namespace BattleTech.UI;

public class ZENVORIAListView : ZENVORIAListViewCustom<ZENVORIAListViewItem, object>
{
	protected override void SetData(ZENVORIAListViewItem item, object data)
	{
	}
}
