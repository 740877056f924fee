/*
 * Runs the priority-salvage panel of the after-action salvage screen. The player drags items from
 * the parent screen into PriorityInventory until the contract's priority count is met, which
 * enables the confirm button; a confirm press is passed back to the parent. ConvertToFinalState
 * then replaces the priority area with a final area that reports LeftoverInventory. Grab, hover,
 * drag and drop events are forwarded to the parent drop target, so Init, which sets that target
 * through SetData, must run before any interaction. Each add or remove re-sorts both lists,
 * refreshes the parent's salvage value and rechecks the confirm state.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_AA_RewardChoices")]
    public class AAR_SalvageChosen : UIModule, IMechLabDropTarget
    {
        #region Variables

        private const string ItemPrefab = "uixPrfPanl_ITEM_weapon-Element";

        /// <summary>
        /// Set by SetData. The forwarding properties and event handlers below dereference it, so
        /// they need Init to have run first.
        /// </summary>
        private IMechLabDropTarget parentDropTarget;

        Contract contract;
        private SimGameState simState;
        AAR_SalvageScreen parent;

        [SerializeField] LocalizableText selectNumberText;
        /// <summary>
        /// Placeholder slots for the priority area. Slot i is visible while i is at least the
        /// number of chosen items and below the priority count, so each added item hides the next
        /// free slot.
        /// </summary>
        [SerializeField] List<GameObject> tempHoldingGridSpaces;
        [SerializeField] GameObject PriorityAreaBackground;
        [SerializeField] Transform chosenListParent;
        [SerializeField] Transform leftoverListParent;
        [SerializeField] HBSDOTweenButton confirmButton;
        [SerializeField] SVGImporter.SVGImage RaycastBlocker;
        [SerializeField] LocalizableText leftoversText;
        [SerializeField] GameObject leftoversMessageArea;

        [SerializeField] GameObject NotUsedOverlay;
        [SerializeField] GameObject NoSalvageOverlay;
        [SerializeField] GameObject PriorityArea;
        [SerializeField] GameObject FinalSalvageArea;
        [SerializeField] GameObject ConfirmButtonHoldingArea;
        [SerializeField] LocalizableText howManyReceivedText;

        float mechTonnage = 0;

        #endregion


        #region Properties


        public MechLabDropTargetType dropTargetType
        {
            get { return MechLabDropTargetType.SalvageChose; }
        }


        /// <summary>
        /// DragItem, Initialized, IsSimGame and Sim all read through ParentDropTarget, so they need
        /// SetData to have run.
        /// </summary>
        public IMechLabDraggableItem DragItem
        {
            get { return ParentDropTarget.DragItem; }
        }


        public IMechLabDropTarget ParentDropTarget
        {
            get { return parentDropTarget; }
        }


        public bool Initialized
        {
            get { return ParentDropTarget.Initialized; }
        }


        /// <summary>
        /// PriorityInventory holds the player's picks, and LeftoverInventory holds the extra
        /// salvage added through AddLeftovers. SetData recreates both as empty lists.
        /// </summary>
        public List<InventoryItemElement_NotListView> PriorityInventory;
        public List<InventoryItemElement_NotListView> LeftoverInventory;

        public bool StackQuantities
        {
            get { return false;}
        }

        public bool IsSimGame => ParentDropTarget.IsSimGame;
        public SimGameState Sim => ParentDropTarget.Sim;

        /// <summary>
        /// The comparison used by ApplySorting. It stays null until SetInitialText assigns it, and
        /// ApplySorting does nothing while it is null.
        /// </summary>
        private System.Comparison<InventoryItemElement_NotListView> currentSort;

        /// <summary>
        /// Never set to true in this class, so ApplySorting always places items with
        /// SetAsFirstSibling.
        /// </summary>
        bool invertSort = false;
        #endregion
        #region Initialization
        /// <summary>
        /// Calls the parameterless Init first, then stores the state and makes the screen the
        /// parent drop target, so forwarded drag events go back to it. The panel starts in priority
        /// mode, with the confirm area shown and the received-count text hidden.
        /// </summary>
        public void Init(AAR_SalvageScreen theScreen, SimGameState sim, Contract theContract)
        {
            Init();

            this.simState = sim;
            contract = theContract;
            parent = theScreen;

            SetData(theScreen, simState.DataManager);


            SetRaycastBlockerActive(false);

            PriorityArea.SetActive(true);
            FinalSalvageArea.SetActive(false);
            ConfirmButtonHoldingArea.SetActive(true);
            howManyReceivedText.gameObject.SetActive(false);
        }


        public void SetData(IMechLabDropTarget parentDropTarget, DataManager dataManager)
        {
            this.parentDropTarget = parentDropTarget;

            PriorityInventory = new List<InventoryItemElement_NotListView>();
            LeftoverInventory = new List<InventoryItemElement_NotListView>();
        }

        /// <summary>
        /// Both counts are clamped to what the screen made available. For example, 3 priority and 8
        /// total salvage with 6 items available give "SELECT 3" and up to 3 leftovers: 8 minus 3 is
        /// 5, capped at 6 minus 3.
        /// </summary>
        public void SetInitialText()
        {
            int primaryCount = contract.FinalPrioritySalvageCount;
            int leftoversCount = contract.FinalSalvageCount - primaryCount;

            int totalSalvage = parent.TotalSalvageMadeAvailable;
            if (primaryCount > totalSalvage)
            {
                primaryCount = totalSalvage;
            }
            if (leftoversCount > (totalSalvage - primaryCount))
            {
                leftoversCount = (totalSalvage - primaryCount);
            }

            this.selectNumberText.SetText("SELECT {0} ITEMS", primaryCount);
            this.leftoversText.SetText("AFTER CHOOSING PRIORITY ITEMS YOU WILL RECEIVE UP TO {0} ADDITIONAL PIECES OF SALVAGE", leftoversCount);

            currentSort = SortBy_SalvageTypeThenName;

            // One slot per priority pick is shown, using the contract's unclamped count.
            for (int i=0; i< tempHoldingGridSpaces.Count;i++)
            {
                if (i < contract.FinalPrioritySalvageCount)
                {
                    tempHoldingGridSpaces[i].SetActive(true);
                }
                else
                {
                    tempHoldingGridSpaces[i].SetActive(false);
                }
            }
            ApplySorting();//Force Sort To Happen

            TestHaveAllPriority();
            // Making the background the first sibling draws it behind the other children of its
            // parent.
            PriorityAreaBackground.transform.SetAsFirstSibling();
            ForceRefreshImmediate();
        }


        #endregion
    #region Events
        /// <summary>
        /// Base handling runs first. Only the ConfirmSalvage button is acted on here, by telling
        /// the parent screen.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            if (button == "ConfirmSalvage")
            {
                parent.SalvageConfirmed();
            }
        }

        /// <summary>
        /// Hides the leftovers message and the priority area, shows the final area, disables and
        /// hides the confirm button, and reports the leftover item count as the number received.
        /// </summary>
        public void ConvertToFinalState()
        {


            leftoversMessageArea.gameObject.SetActive(false);
            PriorityArea.SetActive(false);
            FinalSalvageArea.SetActive(true);

            confirmButton.SetState(ButtonState.Disabled);
            ConfirmButtonHoldingArea.SetActive(false);
            howManyReceivedText.gameObject.SetActive(true);
            int totalItemCount = LeftoverInventory.Count;
            howManyReceivedText.SetText("{0} items received", totalItemCount);
            ForceRefreshImmediate();

        }

        /// <summary>
        /// Returns true and switches to the no-salvage layout when the contract grants no salvage
        /// at all.
        /// </summary>
        public bool TestNoSalvage()
        {
            if (contract.FinalSalvageCount < 1)
            {
                NoSalvageOverlay.SetActive(true);

                leftoversMessageArea.gameObject.SetActive(false);
                PriorityArea.SetActive(false);
                FinalSalvageArea.SetActive(true);
                ConfirmButtonHoldingArea.SetActive(false);
                ForceRefreshImmediate();

                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the contract grants no priority picks, that is, a count below 1.
        /// </summary>
        public bool TestNoPriority()
        {
            if (contract.FinalPrioritySalvageCount < 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detaches the item from any earlier drop parent, then makes this panel its drop parent
        /// and moves it under the leftover list. Passing false to SetParent and resetting the scale
        /// make the item take the list's layout instead of keeping its world placement.
        /// </summary>
        public void AddLeftovers(InventoryItemElement_NotListView item)
        {
            LeftoverInventory.Add(item);
            if (item.DropParent != null)
            {
                item.RemoveFromParent();
            }
            item.DropParent = this;
            item.gameObject.transform.SetParent(leftoverListParent, false);
            item.gameObject.transform.localScale = Vector3.one;
        }


        public void TestHaveAllPriority()
        {
            if (HasAllPriority())
            {
                confirmButton.SetState(ButtonState.Enabled);
            }
            else
            {
                confirmButton.SetState(ButtonState.Disabled);
            }
        }
        /// <summary>
        /// The required count is clamped to the items available; for example, 4 priority picks with
        /// only 2 items available is met once 2 are chosen.
        /// </summary>
        public bool HasAllPriority()
        {
            int primaryCount = contract.FinalPrioritySalvageCount;

            int totalSalvage = parent.TotalSalvageMadeAvailable;
            if (primaryCount > totalSalvage)
            {
                primaryCount = totalSalvage;
            }
            if (PriorityInventory.Count >= primaryCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sums the CBill values of the leftover list when it has items, otherwise of the priority
        /// list. Items without a controller add nothing.
        /// </summary>
        public int CalculateCurrentSalvageValue()
        {
            int costValue = 0;
            if (LeftoverInventory != null && LeftoverInventory.Count > 0)
            {
                foreach (InventoryItemElement_NotListView item in this.LeftoverInventory)
                {
                    if (item.controller != null)
                    {
                        costValue += item.controller.GetCBillValue();
                    }
                }

            }
            else
            {
                foreach (InventoryItemElement_NotListView item in this.PriorityInventory)
                {
                    if (item.controller != null)
                    {
                        costValue += item.controller.GetCBillValue();
                    }
                }
            }

            return costValue;
        }
        #endregion
        #region Interaction
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {

            if (PriorityInventory.Count >= contract.FinalPrioritySalvageCount) // at max of priority, act no more
            {
                return false;
            }

            InventoryItemElement_NotListView itemElement = item as InventoryItemElement_NotListView;
            int priorityCount = PriorityInventory.Count;
            // The slot at the current count is the next free placeholder, and it is hidden before
            // the item takes its place.
            tempHoldingGridSpaces[priorityCount].SetActive(false);
            PriorityInventory.Add(itemElement);
            parent.RemoveFromInventoryList(itemElement);//remove from holding
            itemElement.DropParent = this;
            // Resets the item's toggle to the Enabled state, as ForceDeselectOfItem does.
            HBSDOTweenToggle rayLock = itemElement.GetComponent<HBSDOTweenToggle>();
            if (rayLock != null)
            {
                rayLock.SetState(ButtonState.Enabled);
            }

            itemElement.gameObject.transform.SetParent(chosenListParent, false);
            itemElement.gameObject.transform.localScale = Vector3.one;
            // After the move, the lists are re-sorted, the parent recomputes the salvage value,
            // and the confirm button is rechecked.
            ApplySorting();
            parent.UpdateSalvageValue();
            TestHaveAllPriority();
            PriorityAreaBackground.transform.SetAsFirstSibling();
            return true;
        }


        /// <summary>
        /// Outside a sim game nothing is removed. Otherwise the item leaves PriorityInventory and
        /// the freed placeholder slot reappears. The item is not reparented here, and the method
        /// returns false in both cases.
        /// </summary>
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            // Don't allow item removal if this isn't a sim game context.
            if (IsSimGame == false)
            {
                return false;
            }

            InventoryItemElement_NotListView itemElement = item as InventoryItemElement_NotListView;

            PriorityInventory.Remove(itemElement);

            if (PriorityInventory.Count < tempHoldingGridSpaces.Count)
            {
                tempHoldingGridSpaces[PriorityInventory.Count].SetActive(true);
            }
            ApplySorting();
            parent.UpdateSalvageValue();
            TestHaveAllPriority();
            PriorityAreaBackground.transform.SetAsFirstSibling();
            return false;
        }

        /// <summary>
        /// Grab, hover, drag and double-click events go straight to the parent drop target.
        /// </summary>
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
            // The NOT_SET type passed here is replaced with SalvageChose in OnMechLabDrop.
            this.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
        }

        /// <summary>
        /// Does nothing until the parent reports itself initialized. Otherwise the drop is passed
        /// on tagged as SalvageChose, so the parent knows it landed on this panel.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (parentDropTarget.Initialized == false)
            {
                return;
            }
            parentDropTarget.OnMechLabDrop(eventData, MechLabDropTargetType.SalvageChose);
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {

        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {

        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            parentDropTarget.OnButtonDoubleClicked(item);
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
            RaycastBlocker.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Only leftover elements are changed. With ForceToEnabledState, each one is first reset
        /// through ForceDeselectOfItem.
        /// </summary>
        public void SetSalvageChosenElementsInteractable(bool isInteractable, bool ForceToEnabledState = false)
        {
            foreach (InventoryItemElement_NotListView element in this.LeftoverInventory)
            {
                if (ForceToEnabledState == true)
                {
                    ForceDeselectOfItem(element);
                }
                element.SetDraggable(isInteractable);
                element.SetClickable(isInteractable);
            }
        }

        public void ForceDeselectOfItem(InventoryItemElement_NotListView item)
        {
            HBSDOTweenToggle toggleComp = item.GetComponent<HBSDOTweenToggle>();
            if (toggleComp != null)
            {
                toggleComp.SetState(ButtonState.Enabled);
            }
        }


        public void OnApplicationFocus(bool focus)
        {
            this.ApplicationFocusChange(focus);
        }


        /// <summary>
        /// If a drag is in progress when focus changes, it is finished as a drop with null pointer
        /// data, which OnMechLabDrop forwards to the parent.
        /// </summary>
        public void ApplicationFocusChange(bool isFocus)
        {
            if (this.DragItem != null)
            {
                this.OnDrop(null);
            }
        }
        #endregion
        #region Sort

        /// <summary>
        /// Orders by display name, then by id when the names match, using string.CompareTo.
        /// </summary>
        private int SortBy_Name(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
        {
            string aname = a.controller.GetName();
            string bname = b.controller.GetName();
            int i = aname.CompareTo(bname);
            if (i == 0)
            {
                string aid = a.controller.GetId();
                string bid = b.controller.GetId();
                i = aid.CompareTo(bid);

            }
            return i;
        }
        /// <summary>
        /// Orders by salvage sort value, ascending. Ties fall back to SortBy_Name with the
        /// arguments swapped, which gives descending name order. Pairs where either side lacks a
        /// controller or salvage definition compare as equal.
        /// </summary>
        private int SortBy_SalvageTypeThenName(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
        {
            int i = 0;
            if (a.controller != null && b.controller != null)
            {

                if (a.controller.salvageDef != null && b.controller.salvageDef != null)
                {
                    int aSalvageVal = a.controller.salvageDef.GetSalvageSortVal();
                    int bSalvageVal = b.controller.salvageDef.GetSalvageSortVal();
                    i = aSalvageVal.CompareTo(bSalvageVal);
                    if (i == 0)
                    {
                        return SortBy_Name(b, a);
                    }
                    return i;
                }

            }
            return i;
        }

        /// <summary>
        /// Sorts both lists, then moves each element to first sibling in list order, so the last
        /// sorted element ends up first in the layout. On screen, the highest salvage sort value
        /// comes first, and equal values appear in ascending name order.
        /// </summary>
        public void ApplySorting()
        {
            if (currentSort == null)
            {
                return;
            }
            PriorityInventory.Sort(currentSort);
            LeftoverInventory.Sort(currentSort);
            for (int i = 0; i < PriorityInventory.Count; i++)
            {
                if (invertSort)
                {
                    PriorityInventory[i].gameObject.transform.SetAsLastSibling();
                }
                else
                {
                    PriorityInventory[i].gameObject.transform.SetAsFirstSibling();
                }
            }
            for (int i = 0; i < LeftoverInventory.Count; i++)
            {
                if (invertSort)
                {
                    LeftoverInventory[i].gameObject.transform.SetAsLastSibling();
                }
                else
                {
                    LeftoverInventory[i].gameObject.transform.SetAsFirstSibling();
                }
            }
        }

        #endregion

        public void SetConfirmButtonState(ButtonState state)
        {
            confirmButton.SetState(state);
        }

		/// <summary>
		/// Enter clicks the confirm button only if it is visible, and plays the salvage-received
		/// sound when the click happens.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			bool buttonPressed = ClickButtonIfVisible(confirmButton);
            if (buttonPressed)
            {
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_salvage_received, WwiseManager.GlobalAudioObject);
            }
            return buttonPressed;
		}
	}
}
