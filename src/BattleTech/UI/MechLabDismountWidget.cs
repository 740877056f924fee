/*
 * Acts as a child drop target in the mech lab that keeps dismounted components in its own list,
 * while passing grab, hover, drag, drop and click events up to the parent target given in Init.
 * Its public properties also read from that parent, so Init must run before any of them are used.
 * Items added here are reparented under listParent and counted in a label that switches between
 * singular and plural and hides the empty-state label once anything is held. Clearing returns
 * every held element to the data manager's object pool, reached through the parent cast as a
 * MechLabPanel.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;

using System.Collections.Generic;

namespace BattleTech.UI
{
    public class MechLabDismountWidget : MonoBehaviour, IMechLabDropTarget
    {
        public MechLabDropTargetType dropTargetType => MechLabDropTargetType.Dismount;
        public IMechLabDraggableItem DragItem => ParentDropTarget.DragItem;
        public IMechLabDropTarget ParentDropTarget => parentDropTarget;
        public bool Initialized => ParentDropTarget.Initialized;
        public bool StackQuantities => ParentDropTarget.StackQuantities;
        public bool IsSimGame => ParentDropTarget.IsSimGame;
        public SimGameState Sim => ParentDropTarget.Sim;

        private IMechLabDropTarget parentDropTarget;

        [SerializeField]
        private LocalizableText componentCountText;

        [SerializeField]
        private GameObject dismountLabelObj;

        [SerializeField]
        private RectTransform listParent;

        public List<MechLabItemSlotElement> localInventory;

        private MechLabPanel mechLab;

        public void Init(IMechLabDropTarget parentDropTarget)
        {
            this.parentDropTarget = parentDropTarget;
            // Null when the parent is not a MechLabPanel; only ClearInventory uses it, to reach
            // the data manager for pooling.
            mechLab = parentDropTarget as MechLabPanel;
            localInventory = new List<MechLabItemSlotElement>();
        }

        public void ClearData()
        {
            ClearInventory();
            RefreshComponentCountText();
        }

        private void RefreshComponentCountText()
        {
            // The suffix is empty only for a count of exactly one: 0 gives 0 COMPONENTS, 1 gives 1
            // COMPONENT, 3 gives 3 COMPONENTS.
            componentCountText.SetText("{0} COMPONENT{1}", localInventory.Count, localInventory.Count > 0 && localInventory.Count <= 1 ? "" : "S");
            dismountLabelObj.SetActive(localInventory.Count < 1);
        }

        public void ClearInventory()
        {
            // Each element is detached without keeping its world position and handed to the pool
            // under the component item prefab key; the list is emptied only after the loop.
            for (int i = localInventory.Count - 1; i >= 0; i--)
            {
                MechLabItemSlotElement mechLabItemSlotElement = localInventory[i];
                mechLabItemSlotElement.gameObject.transform.SetParent(null, false);
                mechLab.dataManager.PoolGameObject(MechLabPanel.MECHCOMPONENT_ITEM_PREFAB, mechLabItemSlotElement.gameObject);
            }

            localInventory.Clear();
        }

        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            // The validate flag is not read and the result is always true; removing an element
            // that is not in the list leaves the list unchanged but still refreshes the label.
            MechLabItemSlotElement slotElement = item as MechLabItemSlotElement;
            localInventory.Remove(slotElement);

            RefreshComponentCountText();
            return true;
        }

        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            // DropParent is set first so later grabs and focus checks see this widget as the
            // owner; the local scale is reset because reparenting with worldPositionStays false
            // keeps the old local scale.
            item.DropParent = this;

            MechLabItemSlotElement slotElement = item as MechLabItemSlotElement;
            localInventory.Add(slotElement);
            
            slotElement.gameObject.transform.SetParent(listParent, false);
            slotElement.gameObject.transform.localScale = Vector3.one;

            RefreshComponentCountText();
            return true;
        }

        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            return parentDropTarget.OnItemGrab(item, eventData);
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
            parentDropTarget.OnItemHoverEnter(item, eventData);
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
            parentDropTarget.OnItemHoverExit(item, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            parentDropTarget.OnDrag(eventData);
        }

        public void OnDrop(PointerEventData eventData)
        {
            // A plain Unity drop carries no target type, so it is forwarded as NOT_SET through the
            // same initialized check as OnMechLabDrop.
            OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
        }

        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (!parentDropTarget.Initialized)
            {
                return;
            }

            parentDropTarget.OnMechLabDrop(eventData, addToType);
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
            parentDropTarget.OrderItemRepair(item);
        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            parentDropTarget.OnButtonClicked(item);
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            // Unlike the other forwarders, this one does nothing when no parent has been set.
            ParentDropTarget?.OnButtonDoubleClicked(item);
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
            // doesn't use this
        }

        public void OnApplicationFocus(bool focus)
        {
            ApplicationFocusChange(focus);
        }

        public void ApplicationFocusChange(bool isFocus)
        {
            // The focus flag is not read, so both gaining and losing focus end an active drag
            // whose item sits in a dismount target, by dropping it with null event data.
            if (DragItem != null && DragItem.DropParent != null && DragItem.DropParent.dropTargetType == dropTargetType)
            {
                OnDrop(null);
            }
        }
    }
}
