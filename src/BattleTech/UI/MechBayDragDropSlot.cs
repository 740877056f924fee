/*
 * Connects one mech bay slot to drag and drop. SetData links it to the sim state, the bay panel
 * and its row. After that, Unity drop events and card callbacks are passed on to the bay panel,
 * which does the actual work. The slot itself keeps only the card it currently shows. Every
 * forward checks the bay panel for null, so a slot set up without one ignores grabs and drops.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    /// <summary>
    /// One bay slot of a mech bay row. Holds the card shown in it and passes cards dropped on it
    /// to the mech bay, which readies or moves the mech into this slot.
    /// </summary>
    public class MechBayDragDropSlot : MonoBehaviour, IMechLabDropTarget, IDropHandler, IEventSystemHandler
    {
        private SimGameState sim;
        private MechBayPanel mechBay;
        private MechBayRowWidget row;
        /// <summary>
        /// The card attached through OnAddItem. Only OnRemoveItem with that same card clears it.
        /// </summary>
        private IMechLabDraggableItem item;

        public int BaySlot { get; private set; }

        public MechBayRowWidget Row
        {
            get { return this.row; }
        }

        public MechLabDropTargetType dropTargetType
        {
            get { return MechLabDropTargetType.MechBay; }
        }

        public IMechLabDraggableItem DragItem
        {
            // Reads the drag in progress from the bay panel, so every slot of the bay reports the
            // same dragged card. Without a panel this is null.
            get { return this.mechBay != null ? this.mechBay.DragItem : null; }
        }

        public IMechLabDropTarget ParentDropTarget
        {
            get { return this.mechBay; }
        }

        public bool Initialized
        {
            // Initialized and IsSimGame both depend only on the sim state. A slot given a bay
            // panel but a null sim therefore reports itself as neither.
            get { return this.sim != null; }
        }

        public bool StackQuantities
        {
            get { return false; }
        }

        public bool IsSimGame
        {
            get { return this.sim != null; }
        }

        public SimGameState Sim
        {
            get { return this.sim; }
        }

        /// <summary>
        /// mechBay is null outside the sim game's bay; the slot then accepts no drops.
        /// </summary>
        public void SetData(SimGameState sim, MechBayPanel mechBay, MechBayRowWidget row, int baySlot)
        {
            this.sim = sim;
            this.mechBay = mechBay;
            this.row = row;
            this.BaySlot = baySlot;
        }

        /// <summary>
        /// Attaches the card shown in this slot; the card reports to this slot from now on.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            if (item == null)
            {
                return false;
            }
            this.item = item;
            // Setting DropParent sends the card's later grabs and button clicks back through this
            // slot. The validate flag is not read here or in OnRemoveItem.
            item.DropParent = this;
            return true;
        }

        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            // A card other than the attached one is refused, so a stale remove cannot clear a
            // newer card. For example, with card A attached, removing B returns false and A stays.
            if (item == null || this.item != item)
            {
                return false;
            }
            this.item = null;
            return true;
        }

        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            return this.mechBay != null && this.mechBay.OnItemGrab(item, eventData);
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnDrop(PointerEventData eventData)
        {
            // Unity's drop event follows the same path as a drop raised through the mech lab
            // interface.
            this.OnMechLabDrop(eventData, this.dropTargetType);
        }

        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (this.mechBay != null)
            {
                // addToType is ignored. The bay panel receives only the slot index and works out
                // the dragged card itself.
                this.mechBay.DropOnBaySlot(this.BaySlot);
            }
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            if (this.mechBay != null)
            {
                this.mechBay.OnButtonClicked(item);
            }
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
        }

        public void ApplicationFocusChange(bool hasFocus)
        {
        }
    }
}
