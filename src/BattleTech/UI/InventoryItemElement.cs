/*
 * Drives one inventory list item: it holds either a component reference or a data controller,
 * fills its text, icon and overlays from that data, and passes drag, hover and click events on to
 * its drop target. Callers pick one of two SetData paths. The component path clears to "---"
 * placeholders with ClearInfo and then fills every field through RefreshInfo. The controller path
 * blanks everything with ClearEverything, hides the tokenized layout objects and fills nothing
 * itself. A quantity of int.MinValue means "no count": it is shown as "---" and is not tinted red,
 * and at drag end an item whose representation is no longer active in the hierarchy is pooled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SVGImporter;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;

namespace BattleTech.UI
{
    public class InventoryItemElement : ZENVORIAListViewItem, IDragHandler, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IMechLabDraggableItem, IPointerEnterHandler, IPointerExitHandler
    {
        // Backing fields for properties
        private IMechLabDropTarget dropParent;
        /// <summary>
        /// Set by the component SetData path or the ComponentRef setter; RefreshInfo,
        /// SetDamageAndRepairOverlays and RefreshItemColor read it, so it must be non-null before
        /// they run.
        /// </summary>
        private MechComponentRef componentRef;
        /// <summary>
        /// Fetched from this GameObject on each SetData call, so it refers to the element's own
        /// RectTransform after setup.
        /// </summary>
        public RectTransform thisRectTransform;
        /// <summary>
        /// Both SetData paths reset this to ChassisLocations.None, so a reused element starts
        /// unmounted until something assigns MountedLocation.
        /// </summary>
        private ChassisLocations mountedLocation;
        /// <summary>
        /// Only the component path sets this; RefreshInfo uses it for the SVG icon cache and ammo
        /// refresh, and OnEndDrag uses it to pool the GameObject when no controller is set.
        /// </summary>
        private DataManager dataManager;
        /// <summary>
        /// int.MinValue is a sentinel for "no count": RefreshQuantity prints "---" for it and
        /// neither it nor a positive value gets the red tint.
        /// </summary>
        private int quantity;
        /// <summary>
        /// Read in OnBeginDrag, where a store item with a quantity below 1 cannot be picked up.
        /// </summary>
        private bool isStoreItem;
        /// <summary>
        /// Filled by RefreshInfo from the component's definition; null for components that are not
        /// weapons, which skips the damage, stability and heat fields.
        /// </summary>
        public WeaponDef weaponDef;
        public AmmunitionBoxDef ammoBoxDef;
        /// <summary>
        /// Called by OnButtonClicked before the drop parent is notified.
        /// </summary>
        private UnityAction<InventoryItemElement> clickCB;
        
        /// <summary>
        /// Non-null marks the controller-based data path; OnEndDrag uses it to choose between
        /// pooling the controller and pooling the GameObject.
        /// </summary>
        public InventoryDataObject_BASE controller;

        #region Fully Defined

        /// <summary>
        /// Set to InventoryItem by the component SetData path; the Is...Type and Is... checks below
        /// compare against this value.
        /// </summary>
        public MechLabDraggableItemType ItemType { get; set; }

        public CanvasGroup CanvasGroup
        {
            get
            {
                return this.thisCanvasGroup;
            }
        }

        public ZENVORIARadioSet Parent
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// Empty here, so the radio set link is managed only through SetParent.
        /// </summary>
        public virtual void SetRadioParent(ZENVORIARadioSet parent) { }

        public virtual void RemoveFromRadioParent() { }

        /// <summary>
        /// Attaches to or detaches from a radio set: passing null while attached removes this
        /// button from the current set, and attaching adds it only if the set's RadioButtons does
        /// not already contain it, so repeated calls do not register it twice.
        /// </summary>
        public void SetParent(ZENVORIARadioSet radioSet)
        {
            // When both radioSet and the current parent are null, this branch is skipped and the
            // method falls through to assign null and return.
            if (radioSet == null && this.parent != null)
            {
                this.parent.RemoveButtonFromRadioSet(this);
                this.parent = null;
                return;
            }
            this.parent = radioSet;
            if (this.parent == null)
            {
                return;
            }
            if (!this.parent.RadioButtons.Contains(this))
            {
                this.parent.AddButtonToRadioSet(this);
            }
        }

        public bool AllowDrag { get; set; }

        /// <summary>
        /// Reports false when representation is unassigned, and the setter then does nothing, so
        /// visibility always reflects the representation GameObject.
        /// </summary>
        public bool ElementVisible
        {
            get
            {
                return this.representation != null && this.representation.activeInHierarchy;
            }
            set
            {
                if (this.representation != null)
                {
                    this.representation.SetActive(value);
                }
            }
        }

        public IMechLabDropTarget DropParent
        {
            get
            {
                return this.dropParent;
            }
            set
            {
                this.dropParent = value;
            }
        }

        /// <summary>
        /// Starts as NOT_SET and is overwritten only when SetData receives a drop parent; otherwise
        /// a reused element keeps the value it already had.
        /// </summary>
        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;

        public MechLabDropTargetType OriginalDropParentType
        {
            get
            {
                return this.originalDropParentType;
            }
        }

        /// <summary>
        /// Reset to false in OnBeginDrag; if it is still false in OnEndDrag, the drop parent is
        /// sent OnMechLabDrop with NOT_SET.
        /// </summary>
        public bool HandledDrop { get; set; }

        public MechComponentRef ComponentRef
        {
            get
            {
                return this.componentRef;
            }
            set
            {
                this.componentRef = value;
            }
        }

        public ChassisLocations MountedLocation
        {
            get
            {
                return this.mountedLocation;
            }
            set
            {
                this.mountedLocation = value;
            }
        }

        /// <summary>
        /// Always null for this element, so SetTooltipData takes its component branch whenever a
        /// component reference is present.
        /// </summary>
        public MechDef MechDef
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Always null for this element.
        /// </summary>
        public ChassisDef ChassisDef
        {
            get
            {
                return null;
            }
        }

        public int Quantity
        {
            get
            {
                return this.quantity;
            }
        }

        public GameObject GameObject
        {
            get
            {
                return base.gameObject;
            }
        }

        /// <summary>
        /// Dereferences componentRef directly, so call it only after a component has been assigned.
        /// </summary>
        public string GetComponentRefID()
        {
            return this.componentRef.ComponentDefID;
        }

        #endregion

        public void Initialize()
        {
        }

        /// <summary>
        /// The normal SetData path
        /// </summary>
        /// <param name="componentRef"></param>
        /// <param name="dataManager"></param>
        /// <param name="dropParent"></param>
        /// <param name="quantity"></param>
        /// <param name="isStoreItem"></param>
        /// <param name="callback"></param>
        public void SetData(MechComponentRef componentRef, DataManager dataManager, IMechLabDropTarget dropParent, int quantity, bool isStoreItem = false, UnityAction<InventoryItemElement> callback = null)
        {
            // Setup fields
            this.componentRef = componentRef;
            // Component path: stores the inputs, makes the item draggable and visible, and clears
            // to placeholders. Tooltip data is set before the null check, so an empty slot still
            // ends up in the cleared state. Text, interactivity and the click callback are applied
            // only when componentRef is present.
            this.dataManager = dataManager;
            this.quantity = quantity;
            this.isStoreItem = isStoreItem;
            this.dropParent = dropParent;
            ItemType = MechLabDraggableItemType.InventoryItem;

            // Standard darg overrides
            SetDraggable(true);
            // GetComponent is repeated on every SetData so a pooled element picks up its own
            // transform again.
            thisRectTransform = base.gameObject.GetComponent<RectTransform>();
            if (DropParent != null)
            {
                originalDropParentType = dropParent.dropTargetType;
            }
            ElementVisible = true;
            mountedLocation = ChassisLocations.None;

            // Clear display first, since we will use it in all cases
            ClearInfo();

            // Runs after ClearInfo, so with a null componentRef the salvage tooltip is left as it
            // was and only the cleared placeholders show.
            SetTooltipData();

            // With no component the method stops here, so RefreshInfo, which dereferences
            // componentRef, never runs on an empty slot.
            if (componentRef == null) return;

            // Do the actual population of data
            RefreshInfo();

            // Assigned only after a component is present; an empty slot keeps whatever callback it
            // had before.
            clickCB = callback;
            thisCanvasGroup.interactable = true;
            thisCanvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// The controller SetData path.
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="dropParent"></param>
        /// <param name="quantity"></param>
        /// <param name="isStoreItem"></param>
        /// <param name="callback"></param>
        public void SetData(InventoryDataObject_BASE controller, IMechLabDropTarget dropParent, int quantity, bool isStoreItem = false, UnityAction<InventoryItemElement> callback = null)
        {
            // Setup fields
            this.quantity = quantity;
            // Controller path: stores the inputs and controller, makes the item draggable and
            // visible, then blanks every field and hides all objects in masterListOfElements
            // through ClearEverything. Unlike the component path it sets the click callback before
            // clearing and calls no RefreshInfo.
            this.isStoreItem = isStoreItem;
            this.dropParent = dropParent;
            this.controller = controller;

            // Standard darg overrides
            SetDraggable(true);
            // Same transform fetch as the component path, so either path leaves thisRectTransform
            // set.
            thisRectTransform = base.gameObject.GetComponent<RectTransform>();
            if (DropParent != null)
            {
                originalDropParentType = dropParent.dropTargetType;
            }
            ElementVisible = true;
            mountedLocation = ChassisLocations.None;
            clickCB = callback;

            // Clear display first, since we will use it in all cases
            ClearEverything();

            // Setup sell price custom colorization for sell text boxes.
            storeValueTextColor = storeValueText.GetComponent<UIColorRefTracker>();

            // storeValueTextColor is looked up from storeValueText's GameObject just before this
            // call, so later calls to SetSellTextColor tint that tracker.
            SetTooltipData();

            // We ran ClearEverything(), so we can return at this point if there is no component
            // Of particular interest is the fact that the Clear-Everything handling disables all gameobjects contained in masterListOfElements.
            // This is very useful for repurposing these elements and tokenize their functionality.
            if (componentRef == null) return;

            thisCanvasGroup.interactable = true;
            thisCanvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Sets the tooltip data based on what type of element we are for
        /// </summary>
        public void SetTooltipData()
        {
            // SalvageTooltip is optional in the prefab; without it nothing happens. With it, the
            // tooltip gets state data from MechDef if present, otherwise from the component
            // definition.
            if (SalvageTooltip != null)
            {
                // Handle mechs
                if (this.MechDef != null)
                {
                    this.SalvageTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(this.MechDef));
                }
                // Handle components
                else if (this.componentRef != null)
                {
                    // Wraps the component definition in the tooltip handler from TooltipUtilities
                    // before converting it to state data.
                    this.SalvageTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(TooltipUtilities.MechComponentDefHandlerForTooltip(this.componentRef.Def)));
                }
            }
        }

        /// <summary>
        /// Set the function to call when clicked.
        /// </summary>
        /// <param name="callback"></param>
        public void SetClickCB(UnityAction<InventoryItemElement> callback)
        {
            // Replaces any callback passed to SetData; passing null stops OnButtonClicked from
            // calling anything except the drop parent.
            clickCB = callback;
        }

        /// <summary>
        /// Set whether or not this element is used in a list view.
        /// </summary>
        /// <param name="usedInListView"></param>
        public void SetIfUsedInListView(bool usedInListView)
        {
            // Only records the flag in UsedInListView for use by subclasses or other code.
            UsedInListView = usedInListView;
        }

        /// <summary>
        /// Adds a signed delta and redraws; for example, quantity 2 with quantityToAdd -2 gives 0,
        /// which RefreshQuantity shows as "0" in red and which also hides the out-of-stock overlay.
        /// </summary>
        public void ModifyQuantity(int quantityToAdd)
        {
            this.quantity += quantityToAdd;
            this.RefreshQuantity();
        }

        public void SetHighlight(bool shouldShow)
        {
            // Direct toggle; ClearInfo, ClearEverything and RefreshInfo all turn the highlight off
            // again.
            this.highlightFrame.SetActive(shouldShow);
        }

        /// <summary>
        /// Resets the component-path fields to "---" placeholders and white colours, clears the
        /// icon and hides every overlay. The quantity colour still follows the stored quantity, so
        /// 0 or a negative count stays red while int.MinValue stays white.
        /// </summary>
        public void ClearInfo()
        {
            // Clear common stuff

            this.itemName.SetText("---", new object[0]);
            this.manufacturerName.SetText("---", new object[0]);

            this.bonusStat1.SetText("", new object[0]);
            this.bonusStat2.SetText("", new object[0]);
            this.damageValue.SetText("---", new object[0]);
            this.damageValueColor.SetUIColor(UIColor.White);
            this.stabilityValue.SetText("---", new object[0]);
            this.stabilityValueColor.SetUIColor(UIColor.White);
            this.heatValue.SetText("---", new object[0]);
            this.heatValueColor.SetUIColor(UIColor.White);
            this.tonnageValue.SetText("---", new object[0]);
            this.tonnageValueColor.SetUIColor(UIColor.White);
            this.slotsValue.SetText("---", new object[0]);
            this.slotsValueColor.SetUIColor(UIColor.White);
            this.quantityValue.SetText("---", new object[0]);
            // Example: quantity -1 gives red, quantity 5 gives white, and int.MinValue gives white
            // because it means "no count".
            this.quantityValueColor.SetUIColor((this.quantity <= 0 && this.quantity != int.MinValue) ? UIColor.Red : UIColor.White);
            this.icon.vectorGraphics = null;
            foreach (UIColorRefTracker uicolorRefTracker in this.iconBGColors)
            {
                uicolorRefTracker.SetUIColor(UIColor.White);
            }
            this.statusIcon.SetActive(false);
            this.highlightFrame.SetActive(false);
            this.damagedOverlay.SetActive(false);
            this.damagedUnderlay.SetActive(false);
            this.repairOverlay.SetActive(false);
            this.outOfStockOverlay.SetActive(false);
            // cantPurchaseInStoreOverlay and tooltip are optional, so both are null-checked here
            // and elsewhere.
            if (this.cantPurchaseInStoreOverlay != null)
            {
                this.cantPurchaseInStoreOverlay.SetActive(false);
            }
            if (this.tooltip != null)
            {
                this.tooltip.ClearObjects();
            }
        }

        /// <summary>
        /// Clears the new tokenized elements and such
        /// </summary>
        public void ClearEverything()
        {
            // Clears common stuff
            this.itemName.SetText("", new object[0]);
            // Same reset as ClearInfo but with empty strings instead of "---" and an unconditional
            // white quantity colour, then also clears the store, mech, mech-part and gear fields
            // added for the controller path.
            this.manufacturerName.SetText("", new object[0]);

            this.bonusStat1.SetText("", new object[0]);
            this.bonusStat2.SetText("", new object[0]);
            this.damageValue.SetText("", new object[0]);
            this.damageValueColor.SetUIColor(UIColor.White);
            this.stabilityValue.SetText("", new object[0]);
            this.stabilityValueColor.SetUIColor(UIColor.White);
            this.heatValue.SetText("", new object[0]);
            this.heatValueColor.SetUIColor(UIColor.White);
            this.tonnageValue.SetText("", new object[0]);
            this.tonnageValueColor.SetUIColor(UIColor.White);
            this.slotsValue.SetText("", new object[0]);
            this.slotsValueColor.SetUIColor(UIColor.White);
            this.quantityValue.SetText("", new object[0]);
            this.quantityValueColor.SetUIColor(UIColor.White);
            this.icon.vectorGraphics = null;
            foreach (UIColorRefTracker uicolorRefTracker in this.iconBGColors)
            {
                uicolorRefTracker.SetUIColor(UIColor.White);
            }
            this.statusIcon.SetActive(false);
            this.highlightFrame.SetActive(false);
            this.damagedOverlay.SetActive(false);
            this.damagedUnderlay.SetActive(false);
            this.repairOverlay.SetActive(false);
            this.outOfStockOverlay.SetActive(false);
            if (this.cantPurchaseInStoreOverlay != null)
            {
                this.cantPurchaseInStoreOverlay.SetActive(false);
            }
            if (this.tooltip != null)
            {
                this.tooltip.ClearObjects();
            }

            // Disables all newly added tokenized elements
            foreach (GameObject go in masterListOfElements)
            {
                // Turns off every object in masterListOfElements, so a reused element shows none
                // of its layout-specific pieces until something turns them back on.
                go.SetActive(false);
            }

            // Clears mech store stuff
            storeValueText.SetText("", new object[0]);
            // The tracker may not be assigned yet, so the colour reset is skipped when it is null.
            if (storeValueTextColor != null)
            {
                storeValueTextColor.SetUIColor(UIColor.White);
            }

            // Clears mech stuff
            mechNameText.SetText ("", new object[0]);
            mechVariantText.SetText ("", new object[0]);
            mechTonText.SetText ("", new object[0]);

            // Clears mech part stuff
            mechPartsLabelText.SetText ("You Have:", new object[0]);
            // The label is set to a fixed string rather than cleared, so it reads the same after
            // every reset.
            mechPartsNumbersText.SetText ("", new object[0]);

            // Clears gear stuff
            gearBonusText.SetText ("", new object[0]);
            // The tonnage, slot and quantity containers are hidden here; RefreshQuantity turns
            // qtyElement back on for any real count.
            gearBonusTextB.SetText ("", new object[0]);
            tonnageElement.SetActive (false);
            numSlotsElement.SetActive (false);
            qtyElement.SetActive (false);
        }

        /// <summary>
        /// Fills every component-path field from componentRef.Def. It assumes componentRef is
        /// non-null, which SetData checks before calling, and ends by setting colour, quantity,
        /// overlays and the default tooltip.
        /// </summary>
        public void RefreshInfo()
        {
            // Both casts yield null for other component kinds, so weaponDef and ammoBoxDef are
            // non-null only for matching definitions.
            this.weaponDef = (this.componentRef.Def as WeaponDef);
            AmmunitionBoxDef ammunitionBoxDef = this.componentRef.Def as AmmunitionBoxDef;
            this.ammoBoxDef = ammunitionBoxDef;
            // Only ammunition boxes are refreshed, using the stored DataManager, before any of
            // their values are displayed.
            if (this.ammoBoxDef != null)
            {
                this.ammoBoxDef.refreshAmmo(this.dataManager);
            }

            // Refresh common stuff
            this.itemName.SetText(this.componentRef.Def.Description.UIName, new object[0]);
            this.manufacturerName.SetText(this.componentRef.Def.Description.Manufacturer, new object[0]);

            // Covers having just BonusValueA or both A and B
            if (!string.IsNullOrEmpty(this.componentRef.Def.BonusValueA))
            {
                // Bonus values fill the first slot first: A goes to slot 1 and B to slot 2 when
                // both exist, while a B without an A is moved up into slot 1 so there is never a
                // gap above a value.
                this.bonusStat1.SetText(this.componentRef.Def.BonusValueA, new object[0]);
                // Having them both
                if (!string.IsNullOrEmpty(this.componentRef.Def.BonusValueB))
                {
                    this.bonusStat2.SetText(this.componentRef.Def.BonusValueB, new object[0]);
                }
                // Only having BonusValueA
                else
                {
                    this.bonusStat2.SetText("", new object[0]);
                }
            }
            // Covers the niche condition of having only BonusValueB, but not BonusValueA
            else if (!string.IsNullOrEmpty(this.componentRef.Def.BonusValueB) && string.IsNullOrEmpty(this.componentRef.Def.BonusValueA))
            {
                // Example: BonusValueA empty and BonusValueB set gives slot 1 = B and slot 2
                // empty.
                this.bonusStat1.SetText(this.componentRef.Def.BonusValueB, new object[0]);
                this.bonusStat2.SetText("", new object[0]);
            }
            // No bonus stats...?
            else
            {
                this.bonusStat1.SetText("", new object[0]);
                this.bonusStat2.SetText("", new object[0]);
            }

            // Refresh weapon/gear stuff
            if (this.weaponDef != null)
            {
                // Damage and stability get an "xN" suffix for multi-shot weapons; for example,
                // Damage 5 with ShotsWhenFired 4 reads "5x4", and with 1 shot it reads just "5".
                // Heat is never multiplied.
                this.damageValue.SetText("{0}", new object[]
                {
                   this.weaponDef.Damage
                });
                if (this.weaponDef.ShotsWhenFired > 1)
                {
                    this.damageValue.AppendTextAndRefresh("x{0}", new object[]
                    {
                       this.weaponDef.ShotsWhenFired
                    });
                }
                this.damageValueColor.SetUIColor(UIColor.White);
                this.stabilityValue.SetText("{0}", new object[]
                {
                    this.weaponDef.Instability
                });
                if (this.weaponDef.ShotsWhenFired > 1)
                {
                    this.stabilityValue.AppendTextAndRefresh("x{0}", new object[]
                    {
                        this.weaponDef.ShotsWhenFired
                    });
                }
                this.stabilityValueColor.SetUIColor(UIColor.White);
                this.heatValue.SetText("{0}", new object[]
                {
                    this.weaponDef.HeatGenerated
                });
                this.heatValueColor.SetUIColor(UIColor.White);
            }

            // Refresh common stuff II
            this.tonnageValue.SetText("{0}", new object[]
            {
                this.componentRef.Def.Tonnage
            });
            // Tonnage and slot count are shown for every component, weapon or not.
            this.tonnageValueColor.SetUIColor(UIColor.White);
            this.slotsValue.SetText("{0}", new object[]
            {
                this.componentRef.Def.InventorySize
            });
            this.slotsValueColor.SetUIColor(UIColor.White);

            // An icon named in the description is loaded from the SVG cache; otherwise the generic
            // icon for the component's type is used.
            if (!string.IsNullOrEmpty(this.componentRef.Def.Description.Icon))
            {
                this.icon.vectorGraphics = this.dataManager.SVGCache.GetAsset(this.componentRef.Def.Description.Icon);
            }
            else
            {
                this.icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(this.componentRef);
            }
            // Both refresh calls reuse the stored componentRef and quantity, so they can also be
            // called alone after those values change.
            this.RefreshItemColor();
            this.RefreshQuantity();
            this.statusIcon.SetActive(false);
            this.highlightFrame.SetActive(false);
            // Overlay state depends on DamageLevel and on whether the drop parent is in the sim
            // game, so it is computed after the base fields are set.
            this.SetDamageAndRepairOverlays();
            // The tooltip receives the state data only when both the definition and the tooltip
            // exist, and the method returns right after.
            ZENVORIATooltipStateData hbstooltipStateData = new ZENVORIATooltipStateData();
            if (this.componentRef.Def != null && this.tooltip != null)
            {
                hbstooltipStateData.SetObject(TooltipUtilities.MechComponentDefHandlerForTooltip(this.componentRef.Def));
                this.tooltip.SetDefaultStateData(hbstooltipStateData);
                return;
            }
            hbstooltipStateData.SetDisabled();
        }

        /// <summary>
        /// Tints every icon background with the colour MechComponentRef derives from the current
        /// component.
        /// </summary>
        public void RefreshItemColor()
        {
            UIColor uicolor = MechComponentRef.GetUIColor(this.componentRef);
            foreach (UIColorRefTracker uicolorRefTracker in this.iconBGColors)
            {
                uicolorRefTracker.SetUIColor(uicolor);
            }
        }

        /// <summary>
        /// Redraws the count from the stored quantity. The int.MinValue sentinel shows "---" and
        /// leaves qtyElement as it is, while any other value turns qtyElement on. Every call also
        /// hides the out-of-stock overlay.
        /// </summary>
        public void RefreshQuantity()
        {
            if (this.quantity == int.MinValue)
            {
                this.quantityValue.SetText("---", new object[0]);
            }
            else
            {
                qtyElement.SetActive(true);
                this.quantityValue.SetText(string.Format("{0}", this.quantity), new object[0]);
            }
            // Example: quantity 0 prints "0" in red; quantity 3 prints "3" in white.
            this.quantityValueColor.SetUIColor((this.quantity <= 0 && this.quantity != int.MinValue) ? UIColor.Red : UIColor.White);
            SetOutOfStockOverlay(false);
        }

        /// <summary>
        /// Returns false when there is no drop parent; otherwise returns whatever the drop parent's
        /// OnRemoveItem reports, passing validate through.
        /// </summary>
        public bool RemoveFromParent(bool validate = true)
        {
            bool result = false;
            if (this.DropParent != null)
            {
                result = this.DropParent.OnRemoveItem(this, validate);
            }
            return result;
        }

        public void OnRepairClicked()
        {
            // The button path always asks the drop parent to order the repair.
            this.RepairComponent(true);
        }

        public void RepairComponent(bool validate)
        {
            // The repair overlay is shown, and the damage overlays hidden, before the order is
            // placed and regardless of it; with validate false only the visuals change.
            this.SetRepairOverlay(true);
            if (validate && this.DropParent != null)
            {
                this.DropParent.OrderItemRepair(this);
            }
        }
        
        public void SetDraggable(bool isDraggable)
        {
            this.AllowDrag = isDraggable;
        }

        /// <summary>
        /// A component counts as damaged for any DamageLevel other than Functional and Installing.
        /// Outside the sim game both damage overlays follow that flag and the repair overlay stays
        /// off. In the sim game, InstallingNonFunctional shows the repair overlay instead of the
        /// damaged overlay, and the underlay is always hidden.
        /// </summary>
        public void SetDamageAndRepairOverlays()
        {
            // Determine whether or not we have a damaged component
            bool inventoryWeaponDamaged =
                this.componentRef.DamageLevel != ComponentDamageLevel.Functional
                && this.componentRef.DamageLevel != ComponentDamageLevel.Installing;

            // Handle damage and undamaged overlays
            damagedOverlay.SetActive(inventoryWeaponDamaged);
            // These base settings are written first so the sim-game branch below only has to
            // override them.
            damagedUnderlay.SetActive(inventoryWeaponDamaged);

            // Handle our repair overlays
            repairOverlay.SetActive(false);

            // Check if we are the sim game
            if (DropParent != null && DropParent.IsSimGame)
            {
                // Example in the sim game: DamageLevel InstallingNonFunctional gives repair
                // overlay on and both damage overlays off.
                bool inventoryWeaponActiveRepair =
                    this.componentRef.DamageLevel == ComponentDamageLevel.InstallingNonFunctional;
                repairOverlay.SetActive(inventoryWeaponActiveRepair);
                this.damagedOverlay.SetActive(inventoryWeaponActiveRepair ? false : inventoryWeaponDamaged); // Only show damaged overlay if we are NOT actively repairing
                damagedUnderlay.SetActive(false);
            }

        }

        public void SetRepairOverlay(bool shouldShow)
        {
            // Damage overlays are hidden unconditionally, so turning the repair overlay off again
            // does not bring them back; call SetDamageAndRepairOverlays for that.
            this.damagedOverlay.SetActive(false);
            this.damagedUnderlay.SetActive(false);
            this.repairOverlay.SetActive(shouldShow);
        }

        public void SetOutOfStockOverlay(bool shouldShow)
        {
            this.outOfStockOverlay.SetActive(shouldShow);
        }

        /// <summary>
        /// Reads the overlay's own active flag, so it reflects the last SetOutOfStockOverlay call,
        /// and RefreshQuantity resets it to false.
        /// </summary>
        public bool IsOutOfStock
        {
            get { return outOfStockOverlay.activeSelf; }
        }

        public void SetCannotPurchaseInStoreOverlay(bool shouldShow)
        {
            // Optional overlay; without it the call does nothing.
            if (this.cantPurchaseInStoreOverlay != null)
            {
                this.cantPurchaseInStoreOverlay.SetActive(shouldShow);
            }
        }

        /// <summary>
        /// A drag does not start when dragging is disabled or when a store item has a quantity
        /// below 1. Otherwise raycast blocking is turned off so pointer raycasts reach the targets
        /// under the dragged item, HandledDrop is reset, and the drop parent is told about the
        /// grab.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            if (this.isStoreItem && this.quantity < 1)
            {
                return;
            }
            this.thisCanvasGroup.blocksRaycasts = false;
            this.HandledDrop = false;
            if (this.DropParent != null)
            {
                this.DropParent.OnItemGrab(this, eventData);
            }
        }

        /// <summary>
        /// Every drag event is forwarded as is; the drop parent handles the movement.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (this.DropParent != null)
            {
                this.DropParent.OnDrag(eventData);
            }
        }

        /// <summary>
        /// Raycast blocking is restored only if the item is still interactable. If no target set
        /// HandledDrop during the drag, the drop parent gets a drop with NOT_SET. An item whose
        /// representation is no longer active in the hierarchy is then pooled.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            // If we aren't draggable, don't bother dragging
            if (!this.AllowDrag) return;

            // An element that was made non-interactable during the drag keeps ignoring raycasts.
            if (this.thisCanvasGroup.interactable)
            {
                this.thisCanvasGroup.blocksRaycasts = true;
            }
            if (!this.HandledDrop && this.DropParent != null)
            {
                this.DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
            }

            // An inactive representation means the item was not kept where it was shown, so it is
            // pooled.
            if (!this.representation.activeInHierarchy)
            {
                if (controller != null)
                {
                    // If there was no place to drop, pool the inventory data object that we dragged
                    if (this.DropParent.dropTargetType == MechLabDropTargetType.InventoryList)
                    {
                        // On the controller path the data object is pooled only when the drop
                        // parent is the inventory list; for other target types nothing is pooled
                        // here.
                        controller.Pool();
                        return;
                    }
                }
                // If we don't have a controller, this is a legacy sort of drag, which means we are working with componentRefs
                else
                {
                    // If we can't be dropped anywhere, pool the normal inventory drag element, like usual
                    this.dataManager.PoolGameObject(MechLabInventoryWidget.INVENTORY_ITEM_PREFAB, base.gameObject);
                }
            }
        }

        /// <summary>
        /// Hover enter and exit are forwarded to the drop parent together with the element and
        /// event data.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (this.DropParent != null)
            {
                this.DropParent.OnItemHoverEnter(this, eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (this.DropParent != null)
            {
                this.DropParent.OnItemHoverExit(this, eventData);
            }
        }

        /// <summary>
        /// The stored click callback runs first and then the drop parent is notified; either one
        /// may be absent.
        /// </summary>
        public void OnButtonClicked()
        {
            if (this.clickCB != null)
            {
                this.clickCB(this);
            }
            if (this.DropParent != null)
            {
                this.DropParent.OnButtonClicked(this);
            }
        }

        /// <summary>
        /// Double clicks go only to the drop parent; the click callback is not used.
        /// </summary>
        public void OnButtonDoubleClicked()
        {
            if (this.DropParent != null)
            {
                this.DropParent.OnButtonDoubleClicked(this);
            }
        }

        /// <summary>
        /// True for the inventory, salvage and store weapon kinds; the generic InventoryItem set by
        /// the component SetData path matches none of these checks.
        /// </summary>
        public bool IsWeaponType()
        {
            return (this.ItemType == MechLabDraggableItemType.InventoryWeapon || this.ItemType == MechLabDraggableItemType.SalvageWeapon || this.ItemType == MechLabDraggableItemType.StoreWeapon);
        }

        public bool IsMechPartType()
        {
            return (this.ItemType == MechLabDraggableItemType.InventoryPart || this.ItemType == MechLabDraggableItemType.SalvagePart || this.ItemType == MechLabDraggableItemType.StorePart);
        }

        public bool IsGearType()
        {
            return (this.ItemType == MechLabDraggableItemType.InventoryGear || this.ItemType == MechLabDraggableItemType.SalvageGear || this.ItemType == MechLabDraggableItemType.StoreGear);
        }

        /// <summary>
        /// Groups by source instead of by kind: the three Inventory kinds here, the Salvage and
        /// Store kinds in the next two checks.
        /// </summary>
        public bool IsInventory()
        {
            return (this.ItemType == MechLabDraggableItemType.InventoryGear || this.ItemType == MechLabDraggableItemType.InventoryWeapon || this.ItemType == MechLabDraggableItemType.InventoryPart);
        }

        public bool IsSalvage()
        {
            return (this.ItemType == MechLabDraggableItemType.SalvageGear || this.ItemType == MechLabDraggableItemType.SalvageWeapon || this.ItemType == MechLabDraggableItemType.SalvagePart);
        }

        public bool IsStore()
        {
            return (this.ItemType == MechLabDraggableItemType.StoreGear || this.ItemType == MechLabDraggableItemType.StoreWeapon || this.ItemType == MechLabDraggableItemType.StorePart);
        }

        private string GetItemNameText()
        {
            return controller.GetName();
        }

        public void SetSellTextColor(UIColor color)
        {
            if (this.storeValueTextColor != null)
            {
                this.storeValueTextColor.SetUIColor(color);
            }
        }

        /// <summary>
        /// Resets the button to Enabled and drops the component, weapon, ammo and controller
        /// references so a pooled element keeps no data from its last use.
        /// </summary>
        public void PrePoolingSetup()
        {
            SetButtonState(ButtonState.Enabled);
            ComponentRef = null;
            weaponDef = null;
            ammoBoxDef = null;
            controller = null;
        }

        /// <summary>
        /// Clickable is the inverse of locked.
        /// </summary>
        public void SetClickable(bool isClickable)
        {
            SetLocked(!isClickable);
        }

        public void SetButtonState(ButtonState state)
        {
            SetState(state, false);
        }

        /// <summary>
        /// Shows exactly one of the SVG icon and the mech image: true shows the SVG icon, false
        /// shows iconMech.
        /// </summary>
        public void SetIconNotImageActive(bool isIconActive)
        {
            icon.gameObject.SetActive(isIconActive);
            iconMech.gameObject.SetActive(!isIconActive);
        }

        private void OnDestroy()
        {
            // Clears the sprite reference when the element is destroyed.
            iconMech.sprite = null;
        }

        // Variables for customizing layout by sorting affected elements into lists
        [Header("------ MASTER LIST OF ALL ELEMENTS WE AFFECT ------")]
        #region HeaderList
        [SerializeField]
        public List<GameObject> masterListOfElements;
        #endregion

        /// <summary>
        /// The layout lists below group the objects for each item kind and source; ClearEverything
        /// hides everything in masterListOfElements.
        /// </summary>
        [Header("------ Different Layout Types ------")]

        #region WeaponStoreElements
        [SerializeField]
        public List<GameObject> weaponStoreElements;
        #endregion

        #region WeaponSalvageElements
        [SerializeField]
        public List<GameObject> weaponSalvageElements;
        #endregion

        #region WeaponInventoryElements
        [SerializeField]
        public List<GameObject> weaponInventoryElements;
        #endregion

        #region GearStoreElements
        [SerializeField]
        public List<GameObject> gearStoreElements;
        #endregion

        #region GearSalvageElements
        [SerializeField]
        public List<GameObject> gearSalvageElements;
        #endregion

        #region GearInventoryElements
        [SerializeField]
        public List<GameObject> gearInventoryElements;
        #endregion

        #region MechPartStoreElements
        [SerializeField]
        public List<GameObject> mechPartStoreElements;
        #endregion

        #region MechPartSalvageElements
        [SerializeField]
        public List<GameObject> mechPartSalvageElements;
        #endregion

        #region MechPartInventoryElements
        [SerializeField]
        public List<GameObject> mechPartInventoryElements;
        #endregion

        #region FullMechStoreElements
        [SerializeField]
        public List<GameObject> fullMechStoreElements;
        #endregion

        #region FullMechSalvageElements
        [SerializeField]
        public List<GameObject> fullMechSalvageElements;
        #endregion

        /// <summary>
        /// Prefab references used by the clear and refresh methods; the optional ones are
        /// null-checked wherever they are used.
        /// </summary>
        [Header("------ Other stuff ------")]

        [SerializeField]
        private GameObject representation;

        /// <summary>
        /// Like the other text fields, it shows "---" after ClearInfo and an empty string after
        /// ClearEverything.
        /// </summary>
        [SerializeField]
        public LocalizableText itemName;

        [SerializeField]
        public LocalizableText manufacturerName;

        [SerializeField]
        public LocalizableText bonusStat1;

        [SerializeField]
        public LocalizableText bonusStat2;

        [SerializeField]
        public LocalizableText damageValue;

        [SerializeField]
        public UIColorRefTracker damageValueColor;

        [SerializeField]
        public LocalizableText stabilityValue;

        [SerializeField]
        public UIColorRefTracker stabilityValueColor;

        [SerializeField]
        public LocalizableText heatValue;

        [SerializeField]
        public UIColorRefTracker heatValueColor;

        [SerializeField]
        public LocalizableText tonnageValue;

        [SerializeField]
        public UIColorRefTracker tonnageValueColor;

        [SerializeField]
        public LocalizableText slotsValue;

        [SerializeField]
        public UIColorRefTracker slotsValueColor;

        [SerializeField]
        public LocalizableText quantityValue;

        [SerializeField]
        public UIColorRefTracker quantityValueColor;

        [SerializeField]
        public SVGImage icon;

        [SerializeField]
        public Image iconMech;

        [SerializeField]
        public UIColorRefTracker iconMechBackgroundColor;

        /// <summary>
        /// Every tracker here is set to white by the clear methods and to the component colour by
        /// RefreshItemColor.
        /// </summary>
        [SerializeField]
        public UIColorRefTracker[] iconBGColors;

        [SerializeField]
        public GameObject statusIcon;

        [SerializeField]
        public GameObject highlightFrame;

        /// <summary>
        /// damagedOverlay, damagedUnderlay and repairOverlay are switched together by
        /// SetDamageAndRepairOverlays and SetRepairOverlay.
        /// </summary>
        [SerializeField]
        public GameObject damagedOverlay;

        [SerializeField]
        public GameObject damagedUnderlay;

        [SerializeField]
        public GameObject repairOverlay;

        /// <summary>
        /// Its active state is also what IsOutOfStock reports.
        /// </summary>
        [SerializeField]
        public GameObject outOfStockOverlay;

        /// <summary>
        /// May be left unassigned.
        /// </summary>
        [SerializeField]
        public GameObject cantPurchaseInStoreOverlay;

        [SerializeField]
        public ZENVORIATooltip tooltip;

        /// <summary>
        /// Both SetData paths make it interactable and raycast-blocking when a component is set,
        /// and the drag handlers switch raycast blocking off and back on.
        /// </summary>
        [SerializeField]
        public CanvasGroup thisCanvasGroup;

        /// <summary>
        /// Written by SetIfUsedInListView.
        /// </summary>
        protected bool UsedInListView;

        [SerializeField]
        public HBSDOTweenToggle buttonElement;

        /// <summary>
        /// The radio set this element belongs to; it is changed through SetParent so the set's
        /// RadioButtons list stays in step.
        /// </summary>
        [SerializeField]
        private ZENVORIARadioSet parent;

        #region ElementsAdded
        /// <summary>
        /// Fields used by the controller data path; ClearEverything resets the text and container
        /// ones among them.
        /// </summary>
        [SerializeField] public LocalizableText mechPartName;

        [SerializeField] public List<GameObject> storeElements;

        [SerializeField] public LocalizableText sellingText;

        [SerializeField] public LocalizableText storeValueText;
        /// <summary>
        /// Assigned by the controller SetData path from storeValueText; null-checked wherever it is
        /// used.
        /// </summary>
        public UIColorRefTracker storeValueTextColor;

        [SerializeField] public LocalizableText mechNameText;

        [SerializeField] public LocalizableText mechVariantText;

        [SerializeField] public LocalizableText mechTonText;

        [SerializeField] public LocalizableText mechPartsLabelText;

        [SerializeField] public LocalizableText mechPartsNumbersText;

        [SerializeField] public LocalizableText gearBonusText;

        [SerializeField] public LocalizableText gearBonusTextB;

        [SerializeField] public GameObject tonnageElement;

        [SerializeField] public GameObject numSlotsElement;

        /// <summary>
        /// Hidden by ClearEverything and shown by RefreshQuantity for any count other than
        /// int.MinValue.
        /// </summary>
        [SerializeField] public GameObject qtyElement;

        /// <summary>
        /// Optional tooltip filled by SetTooltipData; when unassigned, no tooltip data is set.
        /// </summary>
        [SerializeField]
        private ZENVORIATooltip SalvageTooltip;
        #endregion
    }
}
