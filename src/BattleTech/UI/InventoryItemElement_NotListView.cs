/*
 * Drives one item card in the mech lab inventory, store and salvage views, and acts as a draggable
 * item between drop targets. One SetData overload fills every label, icon, color and overlay from
 * a component reference. The other overload blanks the card and leaves the filling to a list
 * controller. Drag, hover and click events are passed to DropParent, which decides what a move
 * does. When a drag ends with the visual root hidden, the card is returned to a pool, either
 * through its controller or through the data manager. A quantity of int.MinValue is shown as "---"
 * instead of a number.
 */
using BattleTech.UI.Tooltips;
using BattleTech.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TMPro;
using ZENVORIA.Collections;
using Localize;
using ZENVORIA;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using BattleTech.UI.TMProWrapper;
using SVGImporter;

namespace BattleTech.UI
{
    /// <summary>
    /// Unity's EventSystem calls the drag and pointer handlers below because the class implements
    /// these handler interfaces.
    /// </summary>
    public class InventoryItemElement_NotListView : MonoBehaviour, IMechLabDraggableItem, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler
    {
        /// <summary>
        /// The component overload of SetData sets this to InventoryItem, and the controller
        /// overload leaves it unchanged. The Is*Type, IsInventory, IsSalvage and IsStore checks all
        /// compare against it.
        /// </summary>
        public MechLabDraggableItemType ItemType { get; set; }

        /// <summary>
        /// Stays NOT_SET until a SetData call sees a non-null drop parent. It is not updated when
        /// DropParent is reassigned later.
        /// </summary>
        public MechLabDropTargetType OriginalDropParentType => originalDropParentType;

       

        public CanvasGroup CanvasGroup => thisCanvasGroup;

        public bool AllowDrag { get; set; }

        /// <summary>
        /// Mirrors the active state of the representation object and reads false when none is
        /// assigned. OnEndDrag reads the same state to decide whether to pool the card.
        /// </summary>
        public bool ElementVisible
        {
            get
            {
                if (representation != null)
                {
                    return representation.activeInHierarchy;
                }
                return false;
            }
            set
            {
                if (representation != null)
                {
                    representation.SetActive(value);
                }
            }
        }

        public IMechLabDropTarget DropParent
        {
            get
            {
                return dropParent;
            }
            set
            {
                dropParent = value;
            }
        }

        /// <summary>
        /// Cleared at the start of each drag. If nothing has set it to true by the end of the drag,
        /// OnEndDrag hands the drop to DropParent with NOT_SET.
        /// </summary>
        public bool HandledDrop { get; set; }

        public MechComponentRef ComponentRef
        {
            get { return componentRef; }
            set { componentRef = value; }
        }
        /// <summary>
        /// Only the controller overload of SetData sets this, and PrePoolingSetup clears it. When
        /// it is present, OnEndDrag pools through it instead of through the data manager.
        /// </summary>
        public ListElementController_BASE_NotListView controller;
        [SerializeField] private GameObject representation;

        public ChassisLocations MountedLocation
        {
            get { return mountedLocation; }
            set { mountedLocation = value; }
        }

        /// <summary>
        /// Both defs are always null here, so SetTooltipData never takes its MechDef branch.
        /// </summary>
        public MechDef MechDef => null;

        public ChassisDef ChassisDef => null;

        public int Quantity => quantity;

        public GameObject GameObject => this.gameObject;

        [SerializeField] public CanvasGroup thisCanvasGroup;
        [SerializeField] public HBSDOTweenToggle buttonElement;

        /// <summary>
        /// ClearEverything deactivates every object in this list.
        /// </summary>
        [Header("------ MASTER LIST OF ALL ELEMENTS WE AFFECT ------")]
        [SerializeField]public List<GameObject> masterListOfElements;
        [Header("------ Different Layout Types ------")]
        [SerializeField]public List<GameObject> weaponStoreElements;
        [SerializeField] public List<GameObject> weaponSalvageElements;
        [SerializeField] public List<GameObject> weaponInventoryElements;
        [SerializeField] public List<GameObject> gearStoreElements;
        [SerializeField] public List<GameObject> gearSalvageElements;
        [SerializeField] public List<GameObject> gearInventoryElements;
        [SerializeField] public List<GameObject> mechPartStoreElements;
        [SerializeField] public List<GameObject> mechPartSalvageElements;
        [SerializeField] public List<GameObject> mechPartInventoryElements;
        [SerializeField] public List<GameObject> fullMechStoreElements;
        [SerializeField] public List<GameObject> fullMechSalvageElements;

        [Header("------ Other stuff ------")]

        [SerializeField]public LocalizableText itemName;
        [SerializeField]public LocalizableText manufacturerName;

        [SerializeField]public LocalizableText bonusStat1;
        [SerializeField]public LocalizableText bonusStat2;

        [SerializeField]public LocalizableText damageValue;
        [SerializeField]public UIColorRefTracker damageValueColor;

        [SerializeField]public LocalizableText stabilityValue;
        [SerializeField]public UIColorRefTracker stabilityValueColor;

        [SerializeField]public LocalizableText heatValue;
        [SerializeField]public UIColorRefTracker heatValueColor;

        [SerializeField]public LocalizableText tonnageValue;
        [SerializeField]public UIColorRefTracker tonnageValueColor;

        [SerializeField]public LocalizableText slotsValue;
        [SerializeField]public UIColorRefTracker slotsValueColor;

        [SerializeField]public LocalizableText quantityValue;
        [SerializeField]public UIColorRefTracker quantityValueColor;

        [SerializeField]public SVGImage icon;
        [SerializeField]public UnityEngine.UI.Image iconMech;
        [SerializeField]public UIColorRefTracker iconMechBackgroundColor;
        /// <summary>
        /// All of these trackers get the same color: white when the card is cleared, and the
        /// component's color in RefreshItemColor.
        /// </summary>
        [SerializeField]public UIColorRefTracker[] iconBGColors;

        [SerializeField]public GameObject statusIcon;

        [SerializeField]public GameObject highlightFrame;

        [SerializeField]public GameObject damagedOverlay;
        [SerializeField]public GameObject damagedUnderlay;
        [SerializeField]public GameObject repairOverlay;
        [SerializeField]public GameObject outOfStockOverlay;

        [SerializeField]public ZENVORIATooltip tooltip;
        [SerializeField]public LocalizableText mechPartName;

        [SerializeField]public List<GameObject> storeElements;
        [SerializeField]public LocalizableText sellingText;
        [SerializeField] public LocalizableText storeValueText;
        /// <summary>
        /// The controller overload of SetData looks this up from storeValueText. Until then it can
        /// be null, and every use checks for that.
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
        [SerializeField] public GameObject qtyElement;

        [SerializeField] private ZENVORIATooltip SalvageTooltip;

        private IMechLabDropTarget dropParent;
        private MechComponentRef componentRef;
        public RectTransform thisRectTransform;
        private ChassisLocations mountedLocation;
        /// <summary>
        /// Only the component overload sets this. It serves the SVG icon cache, ammo refresh and
        /// the fallback pooling path.
        /// </summary>
        private DataManager dataManager;
        private int quantity;
        /// <summary>
        /// When true, OnBeginDrag refuses to start a drag while quantity is below 1.
        /// </summary>
        private bool isStoreItem;
        public WeaponDef weaponDef;
        public AmmunitionBoxDef ammoBoxDef;

        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;

        private UnityAction<InventoryItemElement_NotListView> clickCB;
        
        public void Initialize()
        {
        }

        /// <summary>
        /// The order of steps matters here. Quantity is stored before ClearInfo, which colors the
        /// quantity text from it. dropParent is assigned before the DropParent check reads it back.
        /// With a null componentRef the method returns after the "---" placeholders and the tooltip
        /// step, so the click callback is not replaced and the canvas group is not re-enabled.
        /// Otherwise RefreshInfo fills the card.
        /// </summary>
        public void SetData(MechComponentRef componentRef, DataManager dataManager, IMechLabDropTarget dropParent,
            int quantity,
            bool isStoreItem = false,
            UnityAction<InventoryItemElement_NotListView> callback = null)
        {
            this.componentRef = componentRef;
            this.dataManager = dataManager;
            this.quantity = quantity;
            this.isStoreItem = isStoreItem;
            this.dropParent = dropParent;
            ItemType = MechLabDraggableItemType.InventoryItem;
            SetDraggable(true);
            thisRectTransform = base.gameObject.GetComponent<RectTransform>();
            if (DropParent != null)
            {
                originalDropParentType = dropParent.dropTargetType;
            }
            ElementVisible = true;
            mountedLocation = ChassisLocations.None;
            ClearInfo();
            SetTooltipData();
            if (componentRef == null)
            {
                return;
            }
            RefreshInfo();
            clickCB = callback;
            thisCanvasGroup.interactable = true;
            thisCanvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Neither componentRef nor dataManager is set here, so both keep their earlier values. The
        /// early-return check tests that kept componentRef. After PrePoolingSetup it is null, so
        /// the canvas group stays as it was. ClearEverything runs before storeValueTextColor is
        /// looked up, so on a first call that color reset is skipped.
        /// </summary>
        public void SetData(ListElementController_BASE_NotListView controller, IMechLabDropTarget dropParent, int quantity, bool isStoreItem = false, UnityAction<InventoryItemElement_NotListView> callback = null)
        {
            this.quantity = quantity;
            this.isStoreItem = isStoreItem;
            this.dropParent = dropParent;
            this.controller = controller;
            SetDraggable(true);
            thisRectTransform = base.gameObject.GetComponent<RectTransform>();
            if (DropParent != null)
            {
                originalDropParentType = dropParent.dropTargetType;
            }
            ElementVisible = true;
            mountedLocation = ChassisLocations.None;
            clickCB = callback;
            ClearEverything();
            storeValueTextColor = storeValueText.GetComponent<UIColorRefTracker>();
            SetTooltipData();
            if (componentRef == null)
            {
                return;
            }
            thisCanvasGroup.interactable = true;
            thisCanvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Does nothing when no salvage tooltip is assigned. Because MechDef is always null, only
        /// the component def can supply the tooltip's default state.
        /// </summary>
        public void SetTooltipData()
        {
            if (SalvageTooltip != null)
            {
                if (MechDef != null)
                {
                    SalvageTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(MechDef));
                }
                else if (componentRef != null)
                {
                    SalvageTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(TooltipUtilities.MechComponentDefHandlerForTooltip(componentRef.Def)));
                }
            }
        }

        public void SetClickCB(UnityAction<InventoryItemElement_NotListView> callback)
        {
            clickCB = callback;
        }

        /// <summary>
        /// The result goes straight to RefreshQuantity. For example, 3 plus -3 gives 0, which shows
        /// "0" in red.
        /// </summary>
        public void ModifyQuantity(int quantityToAdd)
        {
            quantity += quantityToAdd;
            RefreshQuantity();
        }

        public void SetHighlight(bool shouldShow)
        {
            highlightFrame.SetActive(shouldShow);
        }

        /// <summary>
        /// Resets the card to "---" placeholders. The quantity color still follows the stored
        /// quantity: red for 0 or below, white for positive values and int.MinValue. Unlike
        /// ClearEverything, it leaves the layout lists and the store and mech texts alone.
        /// </summary>
        public void ClearInfo()
        {
            itemName.SetText("---");
            manufacturerName.SetText("---");
            bonusStat1.SetText("");
            bonusStat2.SetText("");
            damageValue.SetText("---");
            damageValueColor.SetUIColor(UIColor.White);
            stabilityValue.SetText("---");
            stabilityValueColor.SetUIColor(UIColor.White);
            heatValue.SetText("---");
            heatValueColor.SetUIColor(UIColor.White);
            tonnageValue.SetText("---");
            tonnageValueColor.SetUIColor(UIColor.White);
            slotsValue.SetText("---");
            slotsValueColor.SetUIColor(UIColor.White);
            quantityValue.SetText("---");
            quantityValueColor.SetUIColor(quantity > 0 || quantity == int.MinValue ? UIColor.White : UIColor.Red);
            
            icon.vectorGraphics = null;
            foreach (var color in iconBGColors)
            {
                color.SetUIColor(UIColor.White);
            }
            statusIcon.SetActive(false);
            highlightFrame.SetActive(false);
            damagedOverlay.SetActive(false);
            damagedUnderlay.SetActive(false);
            repairOverlay.SetActive(false);
            outOfStockOverlay.SetActive(false);
            if (tooltip != null)
            {
                tooltip.ClearObjects();
            }
        }

        /// <summary>
        /// Blanks the card with empty strings and hides every master-list element plus the tonnage,
        /// slots and quantity containers. The parts label goes back to "You Have:" and the quantity
        /// color to plain white.
        /// </summary>
        public void ClearEverything()
        {
            itemName.SetText("");
            manufacturerName.SetText("");
            bonusStat1.SetText("");
            bonusStat2.SetText("");
            damageValue.SetText("");
            damageValueColor.SetUIColor(UIColor.White);
            stabilityValue.SetText("");
            stabilityValueColor.SetUIColor(UIColor.White);
            heatValue.SetText("");
            heatValueColor.SetUIColor(UIColor.White);
            tonnageValue.SetText("");
            tonnageValueColor.SetUIColor(UIColor.White);
            slotsValue.SetText("");
            slotsValueColor.SetUIColor(UIColor.White);
            quantityValue.SetText("");
            quantityValueColor.SetUIColor(UIColor.White);

            icon.vectorGraphics = null;
            foreach (var color in iconBGColors)
            {
                color.SetUIColor(UIColor.White);
            }
            statusIcon.SetActive(false);
            highlightFrame.SetActive(false);
            damagedOverlay.SetActive(false);
            damagedUnderlay.SetActive(false);
            repairOverlay.SetActive(false);
            outOfStockOverlay.SetActive(false);
            if (tooltip != null)
            {
                tooltip.ClearObjects();
            }
            foreach (var e in masterListOfElements)
            {
                e.SetActive(false);
            }
            storeValueText.SetText("");
            if (storeValueTextColor != null)
            {
                storeValueTextColor.SetUIColor(UIColor.White);
            }
            mechNameText.SetText("");
            mechVariantText.SetText("");
            mechTonText.SetText("");
            mechPartsLabelText.SetText("You Have:");
            mechPartsNumbersText.SetText("");
            gearBonusText.SetText("");
            gearBonusTextB.SetText("");
            tonnageElement.SetActive(false);
            numSlotsElement.SetActive(false);
            qtyElement.SetActive(false);
        }

        /// <summary>
        /// Needs a non-null componentRef with a Def, because every line reads from it. Ammo boxes
        /// are refreshed against the data manager before any of their values are read.
        /// </summary>
        public void RefreshInfo()
        {
            weaponDef = componentRef.Def as WeaponDef;
            ammoBoxDef = componentRef.Def as AmmunitionBoxDef;
            if (ammoBoxDef != null)
            {
                ammoBoxDef.refreshAmmo(this.dataManager);
            }
            itemName.SetText(componentRef.Def.Description.UIName);
            manufacturerName.SetText(componentRef.Def.Description.Manufacturer);
            // Bonus A fills the first slot and B the second. When only B is set, B moves up to the
            // first slot: A empty and B "+10%" puts "+10%" in bonusStat1 and leaves bonusStat2 as
            // it was cleared.
            if (!string.IsNullOrEmpty(componentRef.Def.BonusValueA))
            {
                bonusStat1.SetText(componentRef.Def.BonusValueA);
                if (!string.IsNullOrEmpty(componentRef.Def.BonusValueB))
                {
                    bonusStat2.SetText(componentRef.Def.BonusValueB);
                }
            }
            else if (!string.IsNullOrEmpty(componentRef.Def.BonusValueB) && string.IsNullOrEmpty(componentRef.Def.BonusValueA))
            {
                bonusStat1.SetText(componentRef.Def.BonusValueB);
            }
            // Only weapons overwrite damage, stability and heat, so other components keep whatever
            // text the earlier clear left there. Multi-shot weapons get a multiplier: Damage 5
            // with ShotsWhenFired 4 reads "5x4".
            if (weaponDef != null)
            {
                damageValue.SetText("{0}", weaponDef.Damage);
                if (weaponDef.ShotsWhenFired > 1)
                {
                    damageValue.AppendTextAndRefresh("x{0}", weaponDef.ShotsWhenFired);
                }
                damageValueColor.SetUIColor(UIColor.White);
                stabilityValue.SetText("{0}", weaponDef.Instability);
                if (weaponDef.ShotsWhenFired > 1)
                {
                    stabilityValue.AppendTextAndRefresh("x{0}", weaponDef.ShotsWhenFired);
                }
                stabilityValueColor.SetUIColor(UIColor.White);
                heatValue.SetText("{0}", weaponDef.HeatGenerated);
                heatValueColor.SetUIColor(UIColor.White);
            }
            tonnageValue.SetText(string.Format("{0}", componentRef.Def.Tonnage));
            tonnageValueColor.SetUIColor(UIColor.White);
            slotsValue.SetText(string.Format("{0}", componentRef.Def.InventorySize));
            slotsValueColor.SetUIColor(UIColor.White);
            // A named icon is loaded from the data manager's SVG cache. With no name, the generic
            // icon for the component's type is used.
            if (!string.IsNullOrEmpty(componentRef.Def.Description.Icon))
            {
                icon.vectorGraphics = dataManager.SVGCache.GetAsset(componentRef.Def.Description.Icon);
            }
            else
            {
                icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(componentRef);
            }

            RefreshItemColor();
            RefreshQuantity();
            statusIcon.SetActive(false);
            highlightFrame.SetActive(false);
            SetDamageAndRepairOverlays();
            ZENVORIATooltipStateData stateData = new ZENVORIATooltipStateData();
            // The default tooltip state is set only when both a def and a tooltip object exist.
            if (componentRef.Def != null && tooltip != null)
            {
                stateData.SetObject(TooltipUtilities.MechComponentDefHandlerForTooltip(componentRef.Def));
                tooltip.SetDefaultStateData(stateData);
            }
            else
            {
                stateData.SetDisabled();
            }
        }

        /// <summary>
        /// Tints every icon background with the single color derived from the component reference.
        /// </summary>
        public void RefreshItemColor()
        {
            UIColor color = MechComponentRef.GetUIColor(componentRef);
            foreach (var item in iconBGColors)
            {
                item.SetUIColor(color);
            }
        }

        /// <summary>
        /// int.MinValue shows "---" and does not activate the quantity container. Any other value
        /// activates it and prints the number. Each call hides the out-of-stock overlay, so
        /// IsOutOfStock reads false after any refresh.
        /// </summary>
        public void RefreshQuantity()
        {

            if (quantity == int.MinValue)
            {
                quantityValue.SetText("---");
            }
            else
            {
                qtyElement.SetActive(true);
                quantityValue.SetText($"{quantity}");
            }
            quantityValueColor.SetUIColor(quantity > 0 || quantity == int.MinValue ? UIColor.White : UIColor.Red);
            SetOutOfStockOverlay(false);
        }

        

        /// <summary>
        /// Returns false when there is no drop parent. Otherwise it returns the parent's answer to
        /// the removal.
        /// </summary>
        public bool RemoveFromParent(bool validate = true)
        {
            bool result = false;
            if (DropParent != null)
            {
                result = DropParent.OnRemoveItem(this, validate);
            }
            return result;
        }

        public void OnRepairClicked()
        {
            RepairComponent(true);
        }

        /// <summary>
        /// The repair overlay is shown at once in every case. The repair order reaches the drop
        /// parent only when validate is true and a parent exists, so false changes the visuals
        /// alone.
        /// </summary>
        public void RepairComponent(bool validate)
        {
            SetRepairOverlay(true);
            if (validate && DropParent != null)
            {
                DropParent.OrderItemRepair(this);
            }
        }

        public void SetDraggable(bool isDraggable)
        {
            AllowDrag = isDraggable;
        }

        /// <summary>
        /// Any damage level other than Functional or Installing shows both damage layers. Inside
        /// the sim game the underlay is always hidden. InstallingNonFunctional there shows the
        /// repair overlay in place of the damaged overlay.
        /// </summary>
        public void SetDamageAndRepairOverlays()
        {
            bool shouldBeShown = componentRef.DamageLevel != ComponentDamageLevel.Functional && componentRef.DamageLevel != ComponentDamageLevel.Installing;
            damagedOverlay.SetActive(shouldBeShown);
            damagedUnderlay.SetActive(shouldBeShown);
            repairOverlay.SetActive(false);
            if (DropParent != null && DropParent.IsSimGame)
            {
                bool shouldShow = componentRef.DamageLevel == ComponentDamageLevel.InstallingNonFunctional;
                repairOverlay.SetActive(shouldShow);
                if (shouldShow)
                {
                    damagedOverlay.SetActive(false);
                }
                damagedUnderlay.SetActive(false);
            }
        }

        public void SetRepairOverlay(bool shouldShow)
        {
            damagedOverlay.SetActive(false);
            damagedUnderlay.SetActive(false);
            repairOverlay.SetActive(shouldShow);
        }

        public void SetOutOfStockOverlay(bool shouldShow)
        {
            outOfStockOverlay.SetActive(shouldShow);
        }

        /// <summary>
        /// Reads the overlay's own active flag (activeSelf, not its hierarchy state), so it matches
        /// the last SetOutOfStockOverlay call.
        /// </summary>
        public bool IsOutOfStock
        {
            get
            {
                return outOfStockOverlay.activeSelf;
            }
        }

        /// <summary>
        /// Turning off raycast blocking lets pointer raycasts reach the drop targets under the
        /// dragged card during the drag. A blocked drag leaves HandledDrop and raycasting
        /// untouched.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!AllowDrag)
            {
                return;
            }
            if (isStoreItem && quantity < 1)
            {
                return;
            }
            thisCanvasGroup.blocksRaycasts = false;
            HandledDrop = false;
            if (DropParent != null)
            {
                DropParent.OnItemGrab(this, eventData);
            }
        }

        /// <summary>
        /// Forwarded without the AllowDrag or stock checks that OnBeginDrag applies.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (DropParent != null)
            {
                DropParent.OnDrag(eventData);
            }
        }

        /// <summary>
        /// Only AllowDrag is checked here, not the store stock test, so this cleanup runs even for
        /// drags that OnBeginDrag refused.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!AllowDrag)
            {
                return;
            }
            // Raycasts come back only for an interactable card, so a card that was made
            // non-interactable stays transparent to the pointer.
            if (thisCanvasGroup.interactable)
            {
                thisCanvasGroup.blocksRaycasts = true;
            }
            if (!HandledDrop && DropParent != null)
            {
                DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
            }
            // A hidden visual root means the card has left the view. With a controller, pooling
            // happens only when the parent is the inventory list. Without one, the card goes back
            // to the data manager's pool under the inventory item prefab key.
            if (!representation.activeInHierarchy)
            {
                if (controller != null)
                {
                    if (DropParent.dropTargetType == MechLabDropTargetType.InventoryList)
                    {
                        controller.Pool();
                    }
                }
                else
                {
                    this.dataManager.PoolGameObject(MechLabInventoryWidget.INVENTORY_ITEM_PREFAB, base.gameObject);
                }
                
            }

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (DropParent != null)
            {
                DropParent.OnItemHoverEnter(this, eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (DropParent != null)
            {
                DropParent.OnItemHoverExit(this, eventData);
            }
        }

        /// <summary>
        /// The card's own callback runs before the drop parent is told about the click.
        /// </summary>
        public void OnButtonClicked()
        {
            if (clickCB != null)
            {
                clickCB(this);
            }
            if (DropParent != null)
            {
                DropParent.OnButtonClicked(this);
            }
        }

        public void OnButtonDoubleClicked()
        {
            if (DropParent != null)
            {
                DropParent.OnButtonDoubleClicked(this);
            }
        }

        public void SetRadioParent(ZENVORIARadioSet parent)
        {
            buttonElement.SetParent(parent);
        }

        public void RemoveFromRadioParent()
        {
            buttonElement.SetParent(null);
        }

        /// <summary>
        /// These six checks classify ItemType by kind and by source. The InventoryItem value set by
        /// the component overload of SetData matches none of them, so all six return false for it.
        /// </summary>
        public bool IsWeaponType()
        {
            return ItemType == MechLabDraggableItemType.InventoryWeapon || ItemType == MechLabDraggableItemType.SalvageWeapon || ItemType == MechLabDraggableItemType.StoreWeapon;
        }

        public bool IsMechPartType()
        {
            return ItemType == MechLabDraggableItemType.InventoryPart || ItemType == MechLabDraggableItemType.SalvagePart || ItemType == MechLabDraggableItemType.StorePart;
        }

        public bool IsGearType()
        {
            return ItemType == MechLabDraggableItemType.InventoryGear || ItemType == MechLabDraggableItemType.SalvageGear || ItemType == MechLabDraggableItemType.StoreGear;
        }

        public bool IsInventory()
        {
            return ItemType == MechLabDraggableItemType.InventoryGear || ItemType == MechLabDraggableItemType.InventoryWeapon || ItemType == MechLabDraggableItemType.InventoryPart;
        }

        public bool IsSalvage()
        {
            return ItemType == MechLabDraggableItemType.SalvageGear || ItemType == MechLabDraggableItemType.SalvageWeapon || ItemType == MechLabDraggableItemType.SalvagePart;
        }

        public bool IsStore()
        {
            return ItemType == MechLabDraggableItemType.StoreGear || ItemType == MechLabDraggableItemType.StoreWeapon || ItemType == MechLabDraggableItemType.StorePart;
        }

        /// <summary>
        /// Needs a controller, so it only works after the controller overload of SetData.
        /// </summary>
        private string GetItemNameText()
        {
            return controller.GetName();
        }

        public string GetComponentRefID()
        {
            return this.componentRef.ComponentDefID;
        }

        public void SetSellTextColor(UIColor color)
        {
            if (storeValueTextColor != null)
            {
                storeValueTextColor.SetUIColor(color);
            }
        }

        /// <summary>
        /// Re-enables the button and drops every data reference before pooling. Because
        /// componentRef is then null, the next controller SetData returns before re-enabling the
        /// canvas group.
        /// </summary>
        public void PrePoolingSetup()
        {
            SetButtonState(ButtonState.Enabled);
            this.ComponentRef = null;
            this.weaponDef = null;
            this.ammoBoxDef = null;
            this.controller = null;
        }

        public void SetClickable(bool isClickable)
        {
            if (buttonElement != null)
            {
                buttonElement.SetLocked(!isClickable);
            }
        }

        public void SetButtonState(ButtonState state)
        {
            if (buttonElement != null)
            {
                buttonElement.SetState(state, false);
            }
        }

        /// <summary>
        /// Shows exactly one of the two icon images: the vector icon when true, the mech image when
        /// false.
        /// </summary>
        public void SetIconNotImageActive(bool isIconActive)
        {
            this.icon.gameObject.SetActive(isIconActive);
            this.iconMech.gameObject.SetActive(!isIconActive);
        }

        /// <summary>
        /// Releases the sprite reference when the card is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            iconMech.sprite = null;
        }
    }
}
