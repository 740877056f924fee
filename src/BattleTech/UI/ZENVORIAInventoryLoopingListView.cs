/*
 * Looping scroll list for inventory rows: it fills each reused row from its data object and routes
 * selection changes, clicking the row's button when both row and data are present and firing the
 * selection callback with null when both are absent.
 */
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class ZENVORIAInventoryLoopingListView : ZENVORIALoopScrollRect<InventoryItemElement, InventoryDataObject_BASE>
    {
        protected IMechLabDropTarget DropTarget;

        private UnityAction<InventoryItemElement> SelectedCallback;

        public override InventoryDataObject_BASE GetSelectedItem()
        {
            // A _selectedIndex of -1 means nothing is selected; any other value indexes
            // PivotedItems.
            return this._selectedIndex == -1 ? null : PivotedItems[this._selectedIndex];
        }

        public void SetDropTarget(IMechLabDropTarget drop)
        {
            this.DropTarget = drop;
        }

        public void SetSelectionCallback(UnityAction<InventoryItemElement> callback = null)
        {
            SelectedCallback = callback;
        }

        protected override void SetData (InventoryItemElement component, InventoryDataObject_BASE item)
		{
			// this is needed so that all the elements on the left list don't have their z-position offset due to the scrollbar being active
			var pos = component.transform.position;
			pos.z = 0;
			component.transform.position = pos;
			
			// A null item gets no setup, only the z reset above.
			if (item != null)
			{
				item.SetupLook(component);
			}
		}

        protected override void OnSelectionChanged(InventoryItemElement row, InventoryDataObject_BASE data)
        {
			if (row != null && data != null)
			{
				row.OnButtonClicked();
			}
            else if (row == null && data == null)
            {
                if (SelectedCallback != null)
                    SelectedCallback.Invoke(null);
            }
		}
    }
}
