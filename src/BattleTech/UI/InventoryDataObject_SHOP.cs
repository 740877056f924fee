using UnityEngine.Events;

namespace BattleTech.UI
{
    /// <summary>
    /// A store row: the shop it is sold from, where a dragged row drops, and what a click on it
    /// calls. The row widget is bound to it each time the list view shows it.
    /// </summary>
    public abstract class InventoryDataObject_SHOP : InventoryDataObject_BASE
    {
        public Shop shop;
        public IMechLabDropTarget dropTarget;
        public UnityAction<InventoryItemElement> clickCallback;

        public Shop GetShop()
        {
            return shop;
        }

        /// <summary>
        /// Called when a row is (re)initialised. Store rows carry no per-row visibility state of
        /// their own: which rows show is decided by the list view's filters, so there is nothing
        /// to carry over from a previous use.
        /// </summary>
        protected void ResetVisibilityTags()
        {
        }
    }
}
