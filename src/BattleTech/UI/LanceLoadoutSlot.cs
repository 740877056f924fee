/*
 * Represents a single lance slot in the lance configuration screen, holding at most one mech item
 * and one pilot item. It acts as a drop target that takes its drag item from its owning
 * LanceConfiguratorPanel and hands refused drops back to it. SetData binds the slot to the panel,
 * stores the tonnage limits and empties the slot; SetLockedData can then place forced items and
 * lock them. Drops run through OnMechLabDrop, which checks lock state and tonnage before OnAddItem
 * parents the item under an anchor, swaps out any occupant and asks the panel to validate the
 * lance. RefreshInitiativeData derives the shown initiative from weight class, pilot abilities,
 * mech components and the lance modifier.
 */
using Localize;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{
    public class LanceLoadoutSlot : MonoBehaviour, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
    {
        #region Attributes
        /// <summary>
        /// Full locks both the mech and the pilot half; Mech and Pilot lock only their own half, as
        /// isMechLocked and isPilotLocked show.
        /// </summary>
        public enum LockState { Unlocked, Full, Pilot, Mech };
        /// <summary>
        /// Set to the panel in SetData. Until then it is null, so DragItem is null and the drag
        /// callbacks do nothing.
        /// </summary>
        public IMechLabDropTarget parentDropTarget;

        // Data for this widget
        bool usingDragAndDrop;
        public MechLabDropTargetType dropTargetType
        {
            get { return MechLabDropTargetType.LanceSlot; }
        }

        /// <summary>
        /// The item being dragged is owned by the parent drop target, not by this slot. It is null
        /// when no parent is set.
        /// </summary>
        public IMechLabDraggableItem DragItem {
            get
            {
                if(ParentDropTarget == null) { return null; }
                return ParentDropTarget.DragItem;
            }
        }              
        public IMechLabDropTarget ParentDropTarget
        {
            get { return parentDropTarget; }
        }
        public bool UsingDragAndDrop
        {
            get { return usingDragAndDrop; }
        }
        bool initialized;
        public bool Initialized
        {
            get { return initialized; }
        }

        /// <summary>
        /// Each slot holds single items, so quantities are never stacked.
        /// </summary>
        public bool StackQuantities
        {
            get { return false; }
        }

        /// <summary>
        /// True only when a SimGameState was passed to SetData.
        /// </summary>
        public bool IsSimGame
        {
            get { return sim != null; }
        }

        public SimGameState Sim
        {
            get { return sim; }
        }
        

        public LanceLoadoutMechItem SelectedMech
        {
            get { return this.selectedMech; }
        }

        public SGBarracksRosterSlot SelectedPilot
        {
            get { return this.selectedPilot; }
        }

        // Assets
        #pragma warning disable 0649
        [SerializeField] Transform MechAnchorTransform;
        [SerializeField] Transform PilotAnchorTransform;
        [SerializeField] GameObject PilotLockedOverlay;
        [SerializeField] GameObject MechLockedOverlay;
        [SerializeField] GameObject slotHighlight;

        /// <summary>
        /// RefreshInitiativeData updates nothing unless initiativeObj, initiativeText and
        /// initiativeColor are all assigned. The tooltip is optional.
        /// </summary>
        [SerializeField] GameObject initiativeObj;
        [SerializeField] TMProWrapper.LocalizableText initiativeText;
        [SerializeField] UIColorRefTracker initiativeColor;
        [SerializeField] ZENVORIATooltip initiativeTooltip;

        /// <summary>
        /// Shown only when at least one tonnage bound is set.
        /// </summary>
        [SerializeField] GameObject dropTonnageElement;
        [SerializeField] TMProWrapper.LocalizableText dropTonnageText;

        #pragma warning restore 0649

        // Widget data
        // References       
        private LanceLoadoutMechItem         selectedMech;
        private SGBarracksRosterSlot        selectedPilot;
        private LanceConfiguratorPanel       LC;
        private SimGameState                sim;
        private DataManager dataManager;

        /// <summary>
        /// Tonnage bounds for mechs dropped here. A negative value, such as the default of -1,
        /// means that bound is not applied.
        /// </summary>
        private float minTonnage;
        private float maxTonnage;

        /// <summary>
        /// SetLockState sets this value and updates the overlays with it. Assigning the field
        /// directly leaves the overlays unchanged.
        /// </summary>
        public LockState curLockState;
        public bool isFullLocked {
            get { return curLockState == LockState.Full; }
        }
        public bool isPilotLocked
        {
            get { return curLockState == LockState.Pilot || curLockState == LockState.Full; }
        }
        public bool isMechLocked
        {
            get { return curLockState == LockState.Mech || curLockState == LockState.Full; }
        }
        #endregion

        #region Setup

        /// <summary>
        /// Must run before the slot is used. It binds the panel as parent drop target, stores the
        /// data manager used for pooling and the tonnage limits, sets the lock to Full or Unlocked,
        /// hides the highlight and empties the slot. With minTonnage 20 and maxTonnage 35 the label
        /// reads "20 - 35 Tons". With only maxTonnage 35 it reads "Max: 35 Tons". With both
        /// negative the tonnage element is hidden.
        /// </summary>
        public void SetData(LanceConfiguratorPanel LC, SimGameState sim, DataManager dataManager, bool useDragAndDrop, bool locked, float minTonnage = -1, float maxTonnage = -1)
        {
            this.LC = LC;
            this.parentDropTarget = LC;
            this.dataManager = dataManager;
            this.sim = sim;
            this.minTonnage = minTonnage;
            this.maxTonnage = maxTonnage;

            usingDragAndDrop = useDragAndDrop;
            this.SetLockState((locked) ? LockState.Full : LockState.Unlocked);

            RefreshHighlight(false);

            if (this.dropTonnageElement != null && this.dropTonnageText != null)
            {
                this.dropTonnageElement.SetActive(minTonnage >= 0f || maxTonnage >= 0f);
                if (minTonnage >= 0f && maxTonnage >= 0f)
                {
                    this.dropTonnageText.SetText("{0} - {1} Tons", minTonnage, maxTonnage);
                }
                else if (minTonnage >= 0f)
                {
                    this.dropTonnageText.SetText("Min: {0} Tons", minTonnage);
                }
                else if (maxTonnage >= 0f)
                {
                    this.dropTonnageText.SetText("Max: {0} Tons", maxTonnage);
                }
            }

            // Pools any items left over from an earlier use of this slot.
            this.Clear();


        }

        /// <summary>
        /// Returns the current mech and pilot objects to the data manager pool under their prefab
        /// names and forgets both. It then hides the initiative display, since no mech is selected,
        /// and rebuilds the layout. The lock state is left as it is.
        /// </summary>
        public void Clear()
        {
            if(selectedMech != null)
            {
                dataManager.PoolGameObject("uixPrfPanl_LC_MechSlot", selectedMech.gameObject);
            }
            if(selectedPilot != null)
            {
                dataManager.PoolGameObject("uixPrfPanl_SIM_mechWarriorSlot-Element", selectedPilot.gameObject);
            }

            selectedMech = null;
            selectedPilot = null;

            RefreshInitiativeData();

            RefreshLayout();
        }

        /// <summary>
        /// Places a forced mech and/or pilot and works out the lock: a mech alone gives Mech, a
        /// pilot alone gives Pilot, both give Full and neither gives Unlocked. With a panel, each
        /// item is placed as a simulated drag by making it the panel's grab item and dropping it on
        /// this slot. Without a panel it is added directly, with no validation.
        /// </summary>
        public void SetLockedData(IMechLabDraggableItem forcedMech, IMechLabDraggableItem forcedPilot, bool shouldBeLocked)
        {
            LockState newLockState = LockState.Unlocked;
            if(forcedMech != null)
            {
                newLockState = LockState.Mech;
                if(this.LC != null)
                {
                    this.LC.OnItemGrab(forcedMech, null);
                    OnMechLabDrop(null, MechLabDropTargetType.LanceSlot);
                }
                else
                {
                    OnAddItem(forcedMech, false);
                }
            }

            if(forcedPilot != null)
            {
                newLockState = newLockState == LockState.Mech ? LockState.Full : LockState.Pilot;
                if(this.LC != null)
                {
                    this.LC.OnItemGrab(forcedPilot, null);
                    OnMechLabDrop(null, MechLabDropTargetType.LanceSlot);
                }
                else
                {
                    OnAddItem(forcedPilot, false);
                }
            }
            // When locking is not wanted, the items stay placed but the previous lock state is
            // kept.
            if (!shouldBeLocked)
            {
                newLockState = this.curLockState;
            }

            // Applied only after both items are placed, so the drops above are checked against the
            // earlier state.
            this.SetLockState(newLockState);

        }

        /// <summary>
        /// The state is stored first, so it holds even when an overlay reference is missing and the
        /// method returns after the warning.
        /// </summary>
        public void SetLockState(LockState newLockState)
        {
            curLockState = newLockState;
            if (this.MechLockedOverlay == null || this.PilotLockedOverlay == null) {
                Debug.LogWarning($"{this.name} is missing it's Locked Overlays, please let Morgan know");
                return;
            }
            MechLockedOverlay.SetActive(isMechLocked);
            PilotLockedOverlay.SetActive(isPilotLocked);
        }

        public void RefreshHighlight(bool shouldShow)
        {
            // A fully locked slot never highlights, because OnMechLabDrop refuses both mechs and
            // pilots on it.
            slotHighlight.SetActive(shouldShow && curLockState != LockState.Full);
        }

        /// <summary>
        /// Shows the initiative only when the slot has a mech with a chassis and a pilot with a
        /// pilot def. Otherwise the display is hidden.
        /// </summary>
        public void RefreshInitiativeData()
        {
            if (initiativeObj == null || initiativeText == null || initiativeColor == null) { return; }
            if (SelectedMech == null || SelectedMech.MechDef == null || SelectedMech.MechDef.Chassis == null)
            {
                initiativeObj.SetActive(false);
                return;
            }

            if (SelectedPilot == null || SelectedPilot.Pilot == null || SelectedPilot.Pilot.pilotDef == null)
            {
                initiativeObj.SetActive(false);
                return;
            }

            initiativeObj.SetActive(true);

            //Init starts as their base weight class
            int weightClassInit = 0;
            int totalBonusInit = 0;
            // Lighter chassis start higher: LIGHT 4, MEDIUM 3, HEAVY 2, ASSAULT 1, and any other
            // class 0.
            switch (SelectedMech.MechDef.Chassis.weightClass)
            {
                case WeightClass.LIGHT:
                    weightClassInit = 4;
                    break;
                case WeightClass.MEDIUM:
                    weightClassInit = 3;
                    break;
                case WeightClass.HEAVY:
                    weightClassInit = 2;
                    break;
                case WeightClass.ASSAULT:
                    weightClassInit = 1;
                    break;
                default:
                    break;
            }

            //Pilot adds a bonus
            if (SelectedPilot.Pilot.pilotDef.AbilityDefs != null)
            {
                foreach (AbilityDef abilityDef in SelectedPilot.Pilot.pilotDef.AbilityDefs)
                {
                    foreach (EffectData effectData in abilityDef.EffectData)
                    {
                        // An effect counts only when the modifier call with true returns 0; its
                        // value from the call with false is then added. The component effects
                        // below follow the same rule.
                        if (MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, true) == 0)
                        {
                            totalBonusInit += MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, false);
                        }
                    }
                }
            }

            //Mech adds a bonus
            if (SelectedMech.MechDef.Inventory != null)
            {
                foreach (MechComponentRef mechComponentRef in SelectedMech.MechDef.Inventory)
                {
                    if (mechComponentRef.Def != null && mechComponentRef.Def.statusEffects != null)
                    {
                        foreach (EffectData effectData in mechComponentRef.Def.statusEffects)
                        {
                            if (MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, true) == 0)
                            {
                                totalBonusInit += MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, false);
                            }
                        }
                    }
                }
            }

            int lanceInit = 0;
            if (this.LC != null) {
                lanceInit = this.LC.lanceInitiativeModifier;
            }
            totalBonusInit += lanceInit;
            // The sum is clamped to 1..5. A HEAVY mech (2) with a +1 pilot ability and a lance
            // modifier of -1 shows 2. An ASSAULT mech (1) with -2 in total would reach -1 and
            // shows 1. A LIGHT mech (4) with +3 would reach 7 and shows 5.
            int finalInit = Mathf.Clamp(weightClassInit + totalBonusInit, 1, 5);
            initiativeText.SetText(string.Format("{0}", finalInit));

            // The tooltip is enabled only when a description exists for the weight class.
            // Otherwise it keeps whatever state it had.
            if (initiativeTooltip != null)
            {
                BaseDescriptionDef initiativeData = this.GetInitiativeData(SelectedMech.MechDef.Chassis.weightClass);
                if (initiativeData != null)
                {
                    this.initiativeTooltip.enabled = true;
                    this.initiativeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(initiativeData));
                }
            }

            // The color follows the summed bonus, including the lance modifier, not the clamped
            // result. A net bonus is green, a net penalty red and zero white, even when clamping
            // changes the shown number.
            initiativeColor.SetUIColor(totalBonusInit > 0 ? UIColor.Green : (totalBonusInit < 0 ? UIColor.Red : UIColor.White));
        }

        /// <summary>
        /// Maps the weight class to a description def ID and looks it up in the game's global data
        /// manager, not the slot's own. Returns null for an unmapped class or for an ID the store
        /// does not contain.
        /// </summary>
        private BaseDescriptionDef GetInitiativeData(WeightClass weight)
        {
            string defID = null;
            switch (weight)
            {
                case WeightClass.ASSAULT:
                    defID = "ConceptMechWeightAssault";
                    break;
                case WeightClass.HEAVY:
                    defID = "ConceptMechWeightHeavy";
                    break;
                case WeightClass.LIGHT:
                    defID = "ConceptMechWeightLight";
                    break;
                case WeightClass.MEDIUM:
                    defID = "ConceptMechWeightMedium";
                    break;
                default:
                    break;
            }

            BaseDescriptionDef initiativeData = new BaseDescriptionDef();
            if (!string.IsNullOrEmpty(defID) && ((ZENVORIA.Data.IDataItemStore<string>)UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs).Exists(defID))
            {
                initiativeData = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(defID);
            }
            else
            {
                initiativeData = null;
            }

            return initiativeData;
        }
        #endregion

        #region Actions

        /// <summary>
        /// Seats a mech or pilot in this slot and returns true; any other item type gets false. If
        /// the slot is occupied and the incoming item came from another lance slot, the displaced
        /// item goes there, but only when validate is true. If the item came from elsewhere, the
        /// displaced item is returned to the panel. The item is parented under the matching anchor
        /// with unit scale and zero offset. Its DropParent becomes this slot, and its raycasts are
        /// re-enabled so it can be grabbed again.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            if (item.ItemType == MechLabDraggableItemType.Mech)
            {
                LanceLoadoutMechItem mech = item as LanceLoadoutMechItem;

                mech.ShowFullData(true);

                //When a lance is set, return the other mech
                if (selectedMech != null) {
                    if (item.DropParent.dropTargetType == MechLabDropTargetType.LanceSlot)
                    {
                        if(validate && item.DropParent != null)
                        {
                            // Passing false means the receiving slot neither swaps again nor
                            // validates, which keeps a swap between two slots from recursing.
                            item.DropParent.OnAddItem(selectedMech, false);
                        }
                    }
                    else if (this.LC != null)
                    {
                        LC.ReturnItem(selectedMech);
                    }
                }

                selectedMech = mech;
                mech.toggleObj.SetState(ButtonState.Enabled);

                item.DropParent = this;
                item.CanvasGroup.blocksRaycasts = true;

                item.GameObject.transform.SetParent(MechAnchorTransform, false);
                item.GameObject.transform.localScale = Vector3.one;
                item.GameObject.transform.localPosition = Vector3.zero;

                if (validate && this.LC != null)
                {
                    this.LC.ValidateLance();
                }

                
                return true;
            }
            else if (item.ItemType == MechLabDraggableItemType.Pilot)
            {
                SGBarracksRosterSlot pilot = item as SGBarracksRosterSlot;
                pilot.ShowLCNotch(true);

                // Same swap rule as for mechs above.
                if (selectedPilot != null)
                {
                    if (item.DropParent.dropTargetType == MechLabDropTargetType.LanceSlot)
                    {
                        if (validate && item.DropParent != null)
                        {
                            item.DropParent.OnAddItem(selectedPilot, false);
                        }
                    }
                    else if (this.LC != null)
                    {
                        this.LC.ReturnItem(selectedPilot);
                    }
                }

                selectedPilot = pilot;
                pilot.toggle.SetState(ButtonState.Enabled);
                if (this.LC != null)
                {
                    pilot.AddToRadioSet(LC.pilotListWidget.listRadioSet);
                }

                item.DropParent = this;
                item.CanvasGroup.blocksRaycasts = true;

                item.GameObject.transform.SetParent(PilotAnchorTransform, false);
                item.GameObject.transform.localScale = Vector3.one;
                item.GameObject.transform.localPosition = Vector3.zero;

                if (validate && this.LC != null)
                {
                    this.LC.ValidateLance();
                }

                return true;
            }

            return false;
        }
        

        /// <summary>
        /// Clears and disables the initiative tooltip, stops the item blocking raycasts and drops
        /// the matching reference. Returns true for mechs and pilots and false otherwise. The
        /// item's GameObject is neither reparented nor pooled here.
        /// </summary>
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            this.initiativeTooltip.ClearObjects();
            this.initiativeTooltip.enabled = false;
            if (item.ItemType == MechLabDraggableItemType.Mech)
            {
                item.CanvasGroup.blocksRaycasts = false;

                selectedMech = null;

                if (validate && this.LC != null)
                {
                    this.LC.ValidateLance();
                }

                return true;
            }
            else if (item.ItemType == MechLabDraggableItemType.Pilot)
            {
                item.CanvasGroup.blocksRaycasts = false;

                selectedPilot = null;

                if (validate && this.LC != null)
                {
                    this.LC.ValidateLance();
                }


                return true;
            }

            return false;
        }

        /// <summary>
        /// Grab, hover and drag callbacks are passed to the parent only when drag and drop is
        /// enabled. A grab reports false otherwise.
        /// </summary>
        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (!UsingDragAndDrop || ParentDropTarget == null) { return false; }
            return ParentDropTarget.OnItemGrab(item, eventData);
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (!UsingDragAndDrop || ParentDropTarget == null) { return; }
            ParentDropTarget.OnItemHoverEnter(item, eventData);
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (!UsingDragAndDrop || ParentDropTarget == null) { return; }
            ParentDropTarget.OnItemHoverExit(item, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!UsingDragAndDrop || ParentDropTarget == null) { return; }
            ParentDropTarget.OnDrag(eventData);
        }

        public void OnDrop(PointerEventData eventData)
        {
            // Unity's drop event goes through the same checks as drops started in code.
            OnMechLabDrop(eventData, MechLabDropTargetType.LanceSlot);
        }

        /// <summary>
        /// Accepts the parent's current drag item if it fits. A mech needs the mech half unlocked
        /// and a chassis tonnage within the bounds; a pilot needs the pilot half unlocked; anything
        /// else is refused. A refused drop is passed to the panel's OnDrop. An accepted item is
        /// added with validation, and the panel's drag item is cleared with the add result.
        /// eventData may be null, as SetLockedData and ApplicationFocusChange pass it.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (!UsingDragAndDrop) { return; }
            if (ParentDropTarget == null || !ParentDropTarget.Initialized) { return; }
            if (DragItem == null) { return; }
            bool fitsRequest;

            if (DragItem.ItemType == MechLabDraggableItemType.Mech)
            {
                fitsRequest = !this.isMechLocked;

                if (fitsRequest && DragItem.ItemType == MechLabDraggableItemType.Mech && (minTonnage >= 0 || maxTonnage >= 0))
                {
                    float tonnage = (DragItem as LanceLoadoutMechItem).MechDef.Chassis.Tonnage;
                    // Bounds are inclusive. With 40 and 55, a 55-ton chassis fits and a 60-ton one
                    // does not. With only a max of 35, a 20-ton chassis fits.
                    if (minTonnage >= 0 && maxTonnage >= 0)
                    {
                        fitsRequest = tonnage >= minTonnage && tonnage <= maxTonnage;
                    }
                    else if (minTonnage >= 0)
                    {
                        fitsRequest = tonnage >= this.minTonnage;
                    }
                    else if (maxTonnage >= 0)
                    {
                        fitsRequest = tonnage <= this.maxTonnage;
                    }
                }
            }
            else if (DragItem.ItemType == MechLabDraggableItemType.Pilot)
            {
                fitsRequest = !this.isPilotLocked;
            }
            else
            {
                fitsRequest = false;
            }
            if (!fitsRequest)
            {
                LC.OnDrop(eventData);
                return;
            }

            bool addStatus = OnAddItem(DragItem, true);
            LC.ClearDragItem(addStatus);            
        }


        /// <summary>
        /// Slots have no repair action, so this does nothing.
        /// </summary>
        public void OrderItemRepair(IMechLabDraggableItem item)
        {
            return;
        }

      
        /// <summary>
        /// Clicks on items in this slot are handled by the parent.
        /// </summary>
        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            if (ParentDropTarget != null)
            {
                ParentDropTarget.OnButtonClicked(item);
            }
            return;
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            if (ParentDropTarget != null)
            {
                ParentDropTarget.OnButtonDoubleClicked(item);
            }
            return;
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
            // Do nothing
        }

        /// <summary>
        /// Unity calls this when the application gains or loses focus.
        /// </summary>
        public void OnApplicationFocus(bool focus)
        {
            ApplicationFocusChange(focus);
        }

        public void ApplicationFocusChange(bool isFocus)
        {
            // If we lose focus while dragging, bail out by dropping the item back into the list
            if (DragItem != null && DragItem.DropParent != null && DragItem.DropParent.dropTargetType == this.dropTargetType)
            {
                OnDrop(null);
            }
        }

        /// <summary>
        /// The pointer handlers below do nothing in this slot.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            return;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            return;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            return;
        }

        /// <summary>
        /// Returns only unlocked items to the panel, so a Mech-locked slot keeps its mech while its
        /// pilot is cleared. Unlike Clear, nothing is pooled; the panel receives the items.
        /// Initiative and lance validity are refreshed afterwards even if nothing changed.
        /// </summary>
        public void OnClearSlotsClicked()
        {
            if(LC == null || !UsingDragAndDrop)
            {
                return;
            }
            if(selectedMech != null && !this.isMechLocked)
            {
                LC.ReturnItem(selectedMech);
                selectedMech = null;
            }
            if(selectedPilot != null && !this.isPilotLocked)
            {
                LC.ReturnItem(selectedPilot);
                selectedPilot = null;
            }
            RefreshInitiativeData();
            LC.ValidateLance();
        }
        #endregion

        #region Utility
        /// <summary>
        /// Forces an immediate layout rebuild on this object and every RectTransform below it, so
        /// newly anchored items are placed at once.
        /// </summary>
        public void RefreshLayout()
        {
            RectTransform[] layoutElements = gameObject.GetComponentsInChildren<RectTransform>();
            foreach(RectTransform element in layoutElements)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(element);
            }
        }
        #endregion
    }
}
