/*
 * Receives the begin, continuation and end of drags on list view items, along with the sender item
 * and pointer data.
 */
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	public interface IListDragHandler
	{
		void OnDrag(ZENVORIAListViewItem sender, PointerEventData eventData);

		void OnBeginDrag(ZENVORIAListViewItem sender, PointerEventData eventData);

		void OnEndDrag(ZENVORIAListViewItem sender, PointerEventData eventData);
	}
}
