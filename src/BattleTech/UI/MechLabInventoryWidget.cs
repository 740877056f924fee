using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BattleTech.Data;
using ZENVORIA;
using ZENVORIA.Logging;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SVGImporter;
using TMPro;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    /// <summary>
    /// The attribute gives the prefab name this module is built from.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_inventory-Widget")]
    public class MechLabInventoryWidget : UIModule, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
    {
	    /// <summary>
	    /// Set only by SetData. Nearly every event handler, and the Initialized, StackQuantities,
	    /// IsSimGame and Sim properties, forward through this reference.
	    /// </summary>
	    private IMechLabDropTarget parentDropTarget;
	  
	    /// <summary>
	    /// Tab toggles. SetData forces a selection on the weapons tab, and SetMechPartFilterActive
	    /// shows or hides the mech-part tab.
	    /// </summary>
	    [SerializeField] public HBSDOTweenToggle tabAllToggleObj;
	    [SerializeField] public HBSDOTweenToggle tabWeaponsToggleObj;
	    [SerializeField] public HBSDOTweenToggle tabEquipmentToggleObj;
	    [SerializeField] public HBSDOTweenToggle tabMechPartToggleObj;
	  
	    /// <summary>
	    /// Despite its name, this dropdown holds the sort options. SetSorting reads the data string
	    /// of its selected entry.
	    /// </summary>
	    [SerializeField] private ZENVORIA_Dropdown filterDropdown;
		/// <summary>
		/// Every element added by OnAddItem is parented here, and ApplySorting changes the sibling
		/// order under this transform.
		/// </summary>
		[SerializeField] private Transform listParent;

        /// <summary>
        /// Each element added to the list joins this radio group. Elements that are fully removed
        /// leave it through SetRadioParent(null).
        /// </summary>
        [SerializeField] private ZENVORIARadioSet inventoryRadioSet;
	    [SerializeField] private GameObject HighlightFrame;
        
	    private DataManager dataManager;
        /// <summary>
        /// Pool key used to return elements that have no controller to the data manager.
        /// </summary>
        public static string INVENTORY_ITEM_PREFAB = "uixPrfPanl_ITEM_weapon-Element";

	    private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("MechLab");

	    /// <summary>
	    /// Zero-width split on each boundary between a digit and a non-digit, so "ac10x" splits
	    /// into "ac", "10" and "x". NaturalStringCompare uses it to compare numbers by value.
	    /// </summary>
	    private static readonly Regex _re = new Regex(@"(?<=\D)(?=\d)|(?<=\d)(?=\D)", RegexOptions.Compiled);

	    /// <summary>
	    /// Set to -1 by SetData. RefreshJumpJetOptions treats any negative value as "no tonnage
	    /// known" and hides no jump jets.
	    /// </summary>
	    private float mechTonnage; 
	  
	    /// <summary>
	    /// Holds one element per distinct item, because duplicates are stacked as a quantity. After
	    /// ApplySorting its order matches currentSort.
	    /// </summary>
	    public List<InventoryItemElement_NotListView> localInventory;
        /// <summary>
        /// When null, ApplySorting does nothing. SetData starts it as the type-then-name comparer.
        /// </summary>
        private Comparison<InventoryItemElement_NotListView> currentSort;
		/// <summary>
		/// Turned off by SetData and switched on or off by SetRaycastBlockerActive.
		/// </summary>
		[SerializeField] private SVGImage RaycastBlocker;
		[SerializeField] private ZENVORIARadioSet filterRadioSet;
		[SerializeField] private GameObject filterBtnAll;
		[SerializeField] private GameObject filterBtnWeaponBallistic;
		[SerializeField] private GameObject filterBtnWeaponEnergy;
		[SerializeField] private GameObject filterBtnWeaponMissile;
		[SerializeField] private GameObject filterBtnWeaponSmall;
		[SerializeField] private GameObject filterBtnEquipmentJumpjet;
		[SerializeField] private GameObject filterBtnEquipmentHeatsink;
		[SerializeField] private GameObject filterBtnEquipmentUpgrade;
		[SerializeField] private ScrollRect scrollbarArea;
		/// <summary>
		/// Per-subtype flags. Each one counts in ApplyFiltering only while the matching category
		/// flag below is also set.
		/// </summary>
		private bool filterEnabledWeaponBallistic;
		private bool filterEnabledWeaponEnergy;
		private bool filterEnabledWeaponMissile;
		private bool filterEnabledWeaponSmall;
		private bool filterEnabledJumpjet;
		private bool filterEnabledHeatsink;
		private bool filterEnabledUpgrade;
		/// <summary>
		/// Category flags for the active tab. SetFiltersAll sets all three at once, and
		/// SetFiltersWeapons, SetFiltersEquipment and SetFiltersMechParts each set exactly one.
		/// </summary>
		private bool filteringWeapons;
		private bool filteringEquipment;
		private bool filteringMechParts;

		/// <summary>
		/// The entries match the option data strings that SetSorting recognises.
		/// </summary>
		protected List<String> weaponSortOptions = new List<string> { "Name", "Type", "Tonnage", "Slots", "Cost", "Damage", "Range", "Heat" };
		protected List<String> gearSortOptions = new List<string> { "Name", "Type", "Tonnage", "Slots", "Cost" };
		/// <summary>
		/// Invoked at the end of every OnFilterButtonClicked call, including calls with an
		/// unrecognised button name.
		/// </summary>
		public Action FilteringAppliedCB;
		/// <summary>
		/// When true, the sorted list order becomes the top-to-bottom order on screen. When false,
		/// ApplySorting reverses it.
		/// </summary>
		private bool invertSort = true;

        public MechLabDropTargetType dropTargetType { get { return MechLabDropTargetType.InventoryList; } }

        public IMechLabDraggableItem DragItem
        {
            get
            {
                // Returns null when there is no parent, so ApplicationFocusChange can run before
                // SetData.
                if (ParentDropTarget == null) { return null; }
                return ParentDropTarget.DragItem;
            }
        }

        public IMechLabDropTarget ParentDropTarget { get { return parentDropTarget; } }

        /// <summary>
        /// These properties dereference ParentDropTarget with no null check, so they throw until
        /// SetData has supplied a parent.
        /// </summary>
        public bool Initialized { get { return ParentDropTarget.Initialized; } }

        public bool StackQuantities { get { return ParentDropTarget.StackQuantities; } }

        public bool IsSimGame { get { return ParentDropTarget.IsSimGame; } }

        public SimGameState Sim { get { return ParentDropTarget.Sim; } }

        /// <summary>
        /// Rebinds the widget to a parent and data manager, pools whatever elements were already
        /// listed, and resets filters and sorting. On the very first call localInventory is still
        /// null, so ClearInventory returns at once. Any later call pools the old elements through
        /// the dataManager passed in this call.
        /// </summary>
        public void SetData(IMechLabDropTarget parentDropTarget, DataManager dataManager, bool beginWithWeaponsFiltered = true, Action FilteringCB = null)
        {
            this.parentDropTarget = parentDropTarget;
            this.dataManager = dataManager;
			// Must run before localInventory is replaced, or the old elements would be lost
			// without being pooled.
			this.ClearInventory();
            this.localInventory = new List<InventoryItemElement_NotListView>();
            currentSort = SortBy_InventoryTypeThenName;
            // A negative tonnage makes RefreshJumpJetOptions show every jump jet until a real
            // tonnage is passed in.
            this.mechTonnage = -1;

			this.ResetFilters();
			// Without the weapons tab, all filter buttons are hidden, but ResetFilters has still
			// left the weapons category active.
			if (beginWithWeaponsFiltered) { tabWeaponsToggleObj.ForceRadioSetSelection(); } 
			else { this.HideFilterButtons(); }
			// The callback is stored only after the reset, and ApplyFiltering never calls it; only
			// OnFilterButtonClicked does.
			this.FilteringAppliedCB = FilteringCB;
			// The list is empty at this point, so these two calls mostly reset the scroll
			// position.
			this.ApplyFiltering();
			this.ApplySorting();
			this.SetRaycastBlockerActive(false);
        }

        public void ClearData() { }

        /// <summary>
        /// Matches the exact string passed by a UI button. The weapon subtype buttons change only
        /// the weapon flags, and the equipment subtype buttons change only the equipment flags.
        /// </summary>
        public void OnFilterButtonClicked(string button)
        {
            switch (button)
            {
                case "Weapons": this.SetFiltersWeapons(); break;
                case "Equipment": this.SetFiltersEquipment(); break;
                case "FilterAll": this.FilterAll(); break;
                case "Ballistic": this.FilterWeaponBallistic(); break;
                case "Energy": this.FilterWeaponEnergy(); break;
                case "Missile": this.FilterWeaponMissile(); break;
                case "Small": this.FilterWeaponSmall(); break;
                case "Jumpjets": this.FilterEquipmentJumpjet(); break;
                case "Heatsinks": this.FilterEquipmentHeatsink(); break;
                case "Upgrades": this.FilterEquipmentUpgrade(); break;
            }

            if (this.FilteringAppliedCB != null) { this.FilteringAppliedCB(); }
        }

        /// <summary>
        /// Returns the first active element in list order and selects its radio button when it has
        /// one. This is the top row only when invertSort is true, because a false value reverses
        /// the on-screen order. Returns null when every element is hidden or the list is empty.
        /// </summary>
        public InventoryItemElement_NotListView SelectFirstItem()
        {
            foreach (InventoryItemElement_NotListView inventoryItemElement in this.localInventory)
            {
                if (inventoryItemElement.gameObject.activeSelf)
                {
                    if (inventoryItemElement.buttonElement != null){ inventoryItemElement.buttonElement.ForceRadioSetSelection(); }
                    return inventoryItemElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Titles and values are paired by index, so optionValues needs at least as many entries as
        /// optionTitles. The values become the data strings that SetSorting matches against.
        /// </summary>
        public void SetSortOptions(List<string> optionTitles, List<string> optionValues)
        {
            this.filterDropdown.ClearOptions();

            List<ZENVORIA_Dropdown.OptionData> options = new List<ZENVORIA_Dropdown.OptionData>();
            for (int i = 0; i < optionTitles.Count; i++)
            {
                ZENVORIA_Dropdown.OptionData option = new ZENVORIA_Dropdown.OptionData(optionTitles[i], optionValues[i]);
                options.Add(option);
            }

            this.filterDropdown.AddOptions(options);
            // The value is set before SetSorting runs, because SetSorting reads the dropdown's
            // selected value and ignores its own argument.
            this.filterDropdown.value = 0;
            this.SetSorting(0);
            // Called so that the dropdown's label shows the option that was just selected.
            this.filterDropdown.RefreshShownValue();
        }

        /// <summary>
        /// Only ever hides jump jets that fall outside the stored tonnage range; it never shows one
        /// again. ApplyFiltering calls it last, after it has restored visibility. A positive
        /// argument replaces mechTonnage, while zero or a negative value keeps the previous one.
        /// Example: with mechTonnage 50, a jump jet with MinTonnage 20 and MaxTonnage 35 fails 50
        /// &lt;= 35 and is hidden, while one with MaxTonnage 55 keeps its state.
        /// </summary>
        public void RefreshJumpJetOptions(float tonnage = -1)
        {
            if (tonnage > 0) { this.mechTonnage = tonnage; }
            for (int i = 0; i < this.localInventory.Count; i++)
            {
                InventoryItemElement_NotListView element = this.localInventory[i];

                // Controller-backed elements take their definition from the controller, and plain
                // elements take it from their ComponentRef.
                if (element.controller != null)
                {
                    if (element.controller.componentDef != null && element.controller.componentDef.ComponentType == ComponentType.JumpJet)
                    {
                        JumpJetDef jumpjetDef = element.controller.componentDef as JumpJetDef;
                        bool visible = this.mechTonnage < 0 || (this.mechTonnage >= jumpjetDef.MinTonnage && this.mechTonnage <= jumpjetDef.MaxTonnage);
                        if (visible == false) { element.gameObject.SetActive(visible); }
                    }
                }
                else if (element.ComponentRef != null)
                {
                    if (element.ComponentRef.ComponentDefType == ComponentType.JumpJet)
                    {
                        JumpJetDef jumpjetDef = element.ComponentRef.Def as JumpJetDef;
                        bool visible = this.mechTonnage < 0 || (this.mechTonnage >= jumpjetDef.MinTonnage && this.mechTonnage <= jumpjetDef.MaxTonnage);
			            if (visible == false) { element.gameObject.SetActive(visible); }
                    }
                }
            }
        }

        /// <summary>
        /// Hides or shows the whole list container without changing any element's own active state.
        /// </summary>
        public void ToggleListVisible(bool shouldShow)
		{
		    listParent.gameObject.SetActive(shouldShow);
		}

		/// <summary>
		/// Only controller-backed elements are repriced; plain elements are skipped.
		/// </summary>
		public void UpdatePricesInShop(bool isSelling)
		{
		    foreach (InventoryItemElement_NotListView itemElement in localInventory)
		    {
		        if (itemElement.controller != null) { itemElement.controller.RefreshPrice(isSelling); }
		    }
		}

		/// <summary>
		/// Detaches every element from the list parent and returns it to a pool. Controller-backed
		/// elements go through their controller, and plain elements go to the data manager under
		/// the prefab key. The list is emptied only after the loop, so nothing is removed while it
		/// is being iterated.
		/// </summary>
		public void ClearInventory()
		{
            if (this.localInventory == null) { return; }

            for (int i = this.localInventory.Count - 1; i >= 0; i--)
            {
                InventoryItemElement_NotListView inventoryItemElement = this.localInventory[i];
                // Passing false keeps the local transform values rather than the world position
                // while detaching.
                inventoryItemElement.gameObject.transform.SetParent(null, false);

                if (inventoryItemElement.controller != null)
                {
                    inventoryItemElement.controller.Pool();
                }
                else
                {
                    dataManager.PoolGameObject(INVENTORY_ITEM_PREFAB, inventoryItemElement.gameObject);
                }
            }

            this.localInventory.Clear();
        }

        /// <summary>
        /// Empties the radio group without touching localInventory or the element objects.
        /// </summary>
        public void PurgeRadioSet()
		{
		    if (this.inventoryRadioSet != null) { this.inventoryRadioSet.ClearRadioButtons(); }
		}

	    /// <summary>
	    /// Checks the elements in list order and returns the first one whose SimGameUID matches or
	    /// whose definition ID and damage level both match. An earlier element that matches on ID
	    /// and damage therefore wins over a later one with the exact UID. Every element is assumed
	    /// to have a ComponentRef.
	    /// </summary>
	    public IMechLabDraggableItem FindEquipmentItem(string simGameUID, string componentID, ComponentDamageLevel damageLevel)
	    {
	        for (int i = 0; i < this.localInventory.Count; i++)
	        {
	            if (this.localInventory[i].ComponentRef.SimGameUID == simGameUID) { return this.localInventory[i]; }
	            else if (this.localInventory[i].ComponentRef.ComponentDefID == componentID && this.localInventory[i].ComponentRef.DamageLevel == damageLevel) { return this.localInventory[i]; }
	        }
	        return null;
	    }

	    /// <summary>
	    /// Builds a controller that creates the element widget and registers this widget as its
	    /// drop parent. Weapons get a weapon controller; ammunition boxes, heat sinks, jump jets
	    /// and upgrades get a gear controller. Any other component type returns null. With
	    /// copyComponentRef set, the element wraps a new MechComponentRef built from the original
	    /// instead of the original itself.
	    /// </summary>
	    public InventoryItemElement_NotListView CreateInventoryItem(MechComponentRef componentRef, bool copyComponentRef, int quantity)
	    {
	        MechComponentRef containedComponentRef = componentRef;
	        if (copyComponentRef) { containedComponentRef = new MechComponentRef(componentRef, null); }

	        switch (containedComponentRef.ComponentDefType)
	        {
	            case (ComponentType.Weapon):
	                ListElementController_InventoryWeapon_NotListView weaponController = new ListElementController_InventoryWeapon_NotListView();
	                weaponController.InitAndCreate(containedComponentRef, this.dataManager, this, quantity, false);
	                return weaponController.ItemWidget;
	            case (ComponentType.AmmunitionBox):
	            case (ComponentType.HeatSink):
	            case (ComponentType.JumpJet):
	            case (ComponentType.Upgrade):
	                ListElementController_InventoryGear_NotListView gearController = new ListElementController_InventoryGear_NotListView();
	                gearController.InitAndCreate(containedComponentRef, this.dataManager, this, quantity, false);
	                return gearController.ItemWidget;
	            default: break;
	        }

	        return null;
	    }
        
		/// <summary>
		/// Returns true on every path. A mech slot item is first turned into a new one-quantity
		/// element built from the slot's own ComponentRef. The new element is then either merged
		/// into a matching element or appended to the list and parented under listParent.
		/// </summary>
		public bool OnAddItem(IMechLabDraggableItem item, bool validate)
		{
            InventoryItemElement_NotListView inventoryUIElement = item as InventoryItemElement_NotListView;

		    bool shouldPool = false;
		    if (item.ItemType == MechLabDraggableItemType.MechComponentItem)
		    {
                MechLabItemSlotElement slotElement = item as MechLabItemSlotElement;
                inventoryUIElement = this.CreateInventoryItem(slotElement.ComponentRef, false, 1);
		        // Marks the element just created here for pooling if it turns out to be a
		        // duplicate, since it would never be shown.
		        shouldPool = true;
		    }

		    // Holds the existing element that matched, despite the name.
		    InventoryItemElement_NotListView isDuplicate = null;
		    foreach (InventoryItemElement_NotListView element in this.localInventory)
		    {
                // Controller-backed pairs match only when they have the same item type,
                // IsDuplicateContent agrees and the parent allows stacking. Any other pair with
                // two ComponentRefs matches on definition ID and damage level whether or not
                // stacking is allowed.
                if (element.controller != null && inventoryUIElement.controller != null)
		        {
		            if (element.ItemType != inventoryUIElement.ItemType) { continue; }
		            if (inventoryUIElement.controller.IsDuplicateContent(element.controller) && this.ParentDropTarget != null && this.StackQuantities == true)
		            {
                        isDuplicate = element;
		                break;
		            }
                }
                else if (element.ComponentRef != null && inventoryUIElement.ComponentRef != null)
		        {
		            if (element.ComponentRef.ComponentDefID == inventoryUIElement.ComponentRef.ComponentDefID && element.ComponentRef.DamageLevel == inventoryUIElement.ComponentRef.DamageLevel)
		            {
                        isDuplicate = element;
		                break;
		            }
		        }
		    }

		    // Each merge adds exactly 1, whatever quantity the incoming element carried.
		    if (isDuplicate != null)
		    {
		        // we found a duplicate, don't display it!
                if (isDuplicate.controller != null) { isDuplicate.controller.ModifyQuantity(1); }
                else { isDuplicate.ModifyQuantity(1); }

                // Only the temporary element built from a slot is pooled. An inventory element
                // dropped onto its duplicate is left as it is.
                if (shouldPool)
		        {
                    if (inventoryUIElement.controller != null) { inventoryUIElement.controller.Pool(); }
                    else { dataManager.PoolGameObject(INVENTORY_ITEM_PREFAB, inventoryUIElement.gameObject); }
                }
		        return true;
            }

		    // The new element is neither filtered nor sorted here. It keeps its current active
		    // state and sibling position until ApplyFiltering or ApplySorting runs.
		    this.localInventory.Add(inventoryUIElement);
            inventoryUIElement.DropParent = this;
		    inventoryUIElement.SetRadioParent(this.inventoryRadioSet);
			inventoryUIElement.gameObject.transform.SetParent(this.listParent, false);
			// Resets scale after reparenting so that elements coming from differently scaled
			// parents match the list.
			inventoryUIElement.gameObject.transform.localScale = Vector3.one;
			return true;
		}
        
		/// <summary>
		/// Works only in the sim game and only for inventory elements; anything else is logged and
		/// rejected. A stack above 1 loses one unit and stays listed. A single item leaves the list
		/// and the radio group, but its GameObject is neither pooled nor reparented here.
		/// </summary>
		public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
		{
		    if (this.IsSimGame == false) { 
                return false; 
            }
		    InventoryItemElement_NotListView inventoryUIElement = item as InventoryItemElement_NotListView;
		    if (inventoryUIElement == null)
		    {
		        logger.LogError("trying to remove a non-inventoryitem from the inventory! item type: " + item.ItemType.ToString());
		        return false;
		    }

            if (inventoryUIElement.controller != null)
		    {
                if (inventoryUIElement.controller.quantity > 1)
                {
                    inventoryUIElement.controller.ModifyQuantity(-1);
                }
                else
                {
                    this.localInventory.Remove(inventoryUIElement);
                    inventoryUIElement.SetRadioParent(null);
                }
            } else if (inventoryUIElement.Quantity > 1)
            {
                inventoryUIElement.ModifyQuantity(-1);
            }
            else
            {
                this.localInventory.Remove(inventoryUIElement);
                inventoryUIElement.SetRadioParent(null);
            }

			// if we have no other place to hide it, then hide it
		    if (this.parentDropTarget == null || (this.parentDropTarget.dropTargetType == MechLabDropTargetType.MechLab && !this.localInventory.Contains(inventoryUIElement)))
		    {
                inventoryUIElement.ElementVisible = false;
            }

		    bool shouldApplySorting = true;

		    // The salvage screen keeps its existing order. Everywhere else the list is re-sorted
		    // with false, so the scroll position is not reset to the top.
		    if (parentDropTarget != null && parentDropTarget.dropTargetType == MechLabDropTargetType.SalvageScreen) { shouldApplySorting = false; }

		    if (shouldApplySorting)
            { 
                this.ApplySorting(false);
            }

			return true;
		}
	    
		/// <summary>
		/// Looks for a controller-backed element whose definition ID matches itemData, and only
		/// while the parent allows stacking. A match loses one unit, or it is removed, hidden and
		/// pooled when it was the last unit. Returns true whenever a match is found, and false
		/// outside the sim game or when nothing matches.
		/// </summary>
		public bool RemoveItemData(ListElementController_BASE_NotListView itemData)
		{
		    if (this.IsSimGame == false) { return false; }
		    
            InventoryItemElement_NotListView isDuplicate = null;
		    foreach (InventoryItemElement_NotListView element in this.localInventory)
		    {
		        if (element.controller != null
		            && itemData != null
                    && itemData.componentDef.Description.Id == element.controller.componentDef.Description.Id
                    && this.ParentDropTarget != null && this.StackQuantities == true)
		        {
		            isDuplicate = element;
		            break;
		        }
		    }

		    if (isDuplicate != null)
		    { 
                if(isDuplicate.controller != null)
                {
                    if (isDuplicate.controller.quantity > 1)
                    {
                        isDuplicate.controller.ModifyQuantity(-1);
                    }
                    else
                    {
                        this.localInventory.Remove(isDuplicate);
                        isDuplicate.SetRadioParent(null);
                        isDuplicate.ElementVisible = false;
                        isDuplicate.controller.Pool();
                    }
                }
		        return true;
		    }

		    return false;
		}
        
		/// <summary>
		/// Without a parent, grabs are refused by returning false.
		/// </summary>
		public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
		{
            if (this.parentDropTarget != null)
            {
                return this.parentDropTarget.OnItemGrab(item, eventData);
            }

            return false;
        }

        /// <summary>
        /// This method and the hover, drag, repair and click handlers below pass the event to the
        /// parent when there is one and otherwise do nothing.
        /// </summary>
        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (parentDropTarget != null)
            {
                parentDropTarget.OnItemHoverEnter(item, eventData);
            }
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (parentDropTarget != null)
            {
                parentDropTarget.OnItemHoverExit(item, eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
		{
            if (parentDropTarget != null)
            {
                parentDropTarget.OnDrag(eventData);
            }
        }

	    public void OrderItemRepair(IMechLabDraggableItem item)
	    {
	        if (parentDropTarget != null) { parentDropTarget.OrderItemRepair(item); }
	    }

	    public void OnButtonClicked(IMechLabDraggableItem item)
	    {
            if (parentDropTarget != null) { parentDropTarget.OnButtonClicked(item); }
        }

	    public void OnButtonDoubleClicked(IMechLabDraggableItem item)
	    {
            if (parentDropTarget != null) { parentDropTarget.OnButtonDoubleClicked(item); }
        }

	    /// <summary>
	    /// Switches the highlight object on or off directly; nothing else in this class changes it.
	    /// </summary>
	    public void ShowHighlightFrame(bool shouldShow)
		{
		    HighlightFrame.SetActive(shouldShow);
		}

		public void OnPointerDown(PointerEventData eventData) {}//we don't need this!

		public void OnPointerEnter(PointerEventData eventData) {}//we don't need this!

		public void OnPointerExit(PointerEventData eventData) {	}//we don't need this!

		public void OnPointerUp(PointerEventData eventData) {}//we don't need this!

        /// <summary>
        /// Pointer drop event. The target type passed on is ignored, because OnMechLabDrop always
        /// reports this list as the target.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
        }

        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            // Drops are ignored until a parent exists and reports itself initialized.
            if (this.parentDropTarget == null || this.parentDropTarget.Initialized == false) { return; }
            this.parentDropTarget.OnMechLabDrop(eventData, MechLabDropTargetType.InventoryList);
        }

		public void SetRaycastBlockerActive(bool isActive)
		{
		    this.RaycastBlocker.gameObject.SetActive(isActive);
		}

		/// <summary>
		/// Message sent when the application gains or loses focus; it is handled the same way in
		/// both directions.
		/// </summary>
		public void OnApplicationFocus(bool focus)
		{
		    ApplicationFocusChange(focus);
		}

		public void ApplicationFocusChange(bool isFocus)
		{
		    // Ends a drag in progress, with null event data, when the dragged item's drop parent
		    // is an inventory list. This keeps the drag from being left hanging after a focus
		    // change. The cast assumes the drag item implements IEndDragHandler.
		    if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType)
		    {
		        (this.DragItem as UnityEngine.EventSystems.IEndDragHandler).OnEndDrag(null);
            }
		}

		public void SetMechPartFilterActive(bool isActive)
		{
		    this.tabMechPartToggleObj.gameObject.SetActive(isActive);
        }

		/// <summary>
		/// Shows every category at once: all subtype and category flags are set, and the subtype
		/// buttons and sort dropdown are hidden. The sort switches to shop type then name. Sorting
		/// runs before the flags change, which is harmless because no comparer reads them.
		/// </summary>
		public void SetFiltersAll()
		{
			this.filterEnabledWeaponBallistic = true;
			this.filterEnabledWeaponEnergy = true;
			this.filterEnabledWeaponMissile = true;
			this.filterEnabledWeaponSmall = true;
			this.filterEnabledJumpjet = true;
			this.filterEnabledHeatsink = true;
			this.filterEnabledUpgrade = true;

			this.HideFilterButtons();
			this.filterDropdown.gameObject.SetActive(false);
			this.SetSortByShopDefType();
			this.filteringWeapons = true;
			this.filteringEquipment = true;
			this.filteringMechParts = true;

			this.ApplyFiltering();
		}

		/// <summary>
		/// Shows the weapon subtype buttons and hides the equipment ones, then resets the button
		/// group. FilterAll enables every subtype and applies the filter. Ammunition boxes also
		/// appear under this tab, because ApplyFiltering checks them by ammo category.
		/// </summary>
		public void SetFiltersWeapons()
		{
			this.filterBtnAll.SetActive(true);
			this.filterBtnWeaponBallistic.SetActive(true);
			this.filterBtnWeaponEnergy.SetActive(true);
			this.filterBtnWeaponMissile.SetActive(true);
			this.filterBtnWeaponSmall.SetActive(true);
			this.filterBtnEquipmentJumpjet.SetActive(false);
			this.filterBtnEquipmentHeatsink.SetActive(false);
			this.filterBtnEquipmentUpgrade.SetActive(false);
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;

		    this.filterRadioSet.Reset();
			this.FilterAll();
		    
		}

        /// <summary>
        /// Same pattern as the weapons tab, but with the equipment subtype buttons shown and only
        /// the equipment category active.
        /// </summary>
        public void SetFiltersEquipment()
        {
            this.filterBtnAll.SetActive(true);
			this.filterBtnWeaponBallistic.SetActive(false);
			this.filterBtnWeaponEnergy.SetActive(false);
			this.filterBtnWeaponMissile.SetActive(false);
			this.filterBtnWeaponSmall.SetActive(false);
			this.filterBtnEquipmentJumpjet.SetActive(true);
			this.filterBtnEquipmentHeatsink.SetActive(true);
			this.filterBtnEquipmentUpgrade.SetActive(true);
			this.filteringWeapons = false;
			this.filteringEquipment = true;
			this.filteringMechParts = false;

            this.filterRadioSet.Reset();
			this.FilterAll();
        }

		/// <summary>
		/// Hides every subtype button. The subtype flags and the button group are left unchanged,
		/// because the mech-part checks in ApplyControllerFiltering do not read them.
		/// </summary>
		public void SetFiltersMechParts()
		{
            this.filterBtnAll.SetActive(false);
            this.filterBtnWeaponBallistic.SetActive(false);
            this.filterBtnWeaponEnergy.SetActive(false);
            this.filterBtnWeaponMissile.SetActive(false);
            this.filterBtnWeaponSmall.SetActive(false);
            this.filterBtnEquipmentJumpjet.SetActive(false);
            this.filterBtnEquipmentHeatsink.SetActive(false);
            this.filterBtnEquipmentUpgrade.SetActive(false);
            this.filteringWeapons = false;
            this.filteringEquipment = false;
			this.filteringMechParts = true;

			this.ApplyFiltering();
		}

		/// <summary>
		/// Returns to the weapons category with every subtype enabled. It does not apply the
		/// filter; SetData calls ApplyFiltering afterwards.
		/// </summary>
		public void ResetFilters()
		{
			this.filterEnabledWeaponBallistic = true;
			this.filterEnabledWeaponEnergy = true;
			this.filterEnabledWeaponMissile = true;
			this.filterEnabledWeaponSmall = true;
			this.filterEnabledJumpjet = true;
			this.filterEnabledHeatsink = true;
			this.filterEnabledUpgrade = true;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
		    this.filteringMechParts = false;

			this.filterRadioSet.Reset();
		}

		/// <summary>
		/// With every subtype flag off, weapon, ammunition and equipment elements fail their checks
		/// in ApplyFiltering, and only the mech-part checks can still pass. The filter is not
		/// applied here.
		/// </summary>
		public void DisableAllFilterButtons()
		{
			this.filterEnabledWeaponBallistic = false;
			this.filterEnabledWeaponEnergy = false;
			this.filterEnabledWeaponMissile = false;
			this.filterEnabledWeaponSmall = false;
			this.filterEnabledJumpjet = false;
			this.filterEnabledHeatsink = false;
			this.filterEnabledUpgrade = false;
			this.HideFilterButtons();
		}

		public void HideFilterButtons()
		{
			this.filterBtnAll.SetActive(false);
			this.filterBtnWeaponBallistic.SetActive(false);
			this.filterBtnWeaponEnergy.SetActive(false);
			this.filterBtnWeaponMissile.SetActive(false);
			this.filterBtnWeaponSmall.SetActive(false);
			this.filterBtnEquipmentJumpjet.SetActive(false);
			this.filterBtnEquipmentHeatsink.SetActive(false);
			this.filterBtnEquipmentUpgrade.SetActive(false);
		}

        /// <summary>
        /// Also hides the sort dropdown, so the list keeps its current order.
        /// </summary>
        public void DisableAndHideAllFilters()
        {
            this.DisableAllFilterButtons();
            this.filterDropdown.gameObject.SetActive(false);
        }

        /// <summary>
        /// Enables every subtype in both groups; the category flags decide what actually shows.
        /// </summary>
        public void FilterAll()
		{
			this.filterEnabledWeaponBallistic = true;
			this.filterEnabledWeaponEnergy = true;
			this.filterEnabledWeaponMissile = true;
			this.filterEnabledWeaponSmall = true;
			this.filterEnabledJumpjet = true;
			this.filterEnabledHeatsink = true;
			this.filterEnabledUpgrade = true;

			this.ApplyFiltering();
		}

		/// <summary>
		/// Weapon subtype filters are exclusive within their group and leave the equipment flags
		/// alone. Example: after FilterWeaponEnergy, only energy weapons and energy ammunition pass
		/// while the weapons tab is active.
		/// </summary>
		public void FilterWeaponBallistic()
		{
			this.filterEnabledWeaponBallistic = true;
			this.filterEnabledWeaponEnergy = false;
			this.filterEnabledWeaponMissile = false;
			this.filterEnabledWeaponSmall = false;

			this.ApplyFiltering();
		}

		public void FilterWeaponEnergy()
		{
			this.filterEnabledWeaponBallistic = false;
			this.filterEnabledWeaponEnergy = true;
			this.filterEnabledWeaponMissile = false;
			this.filterEnabledWeaponSmall = false;

			this.ApplyFiltering();
		}

		public void FilterWeaponMissile()
		{
			this.filterEnabledWeaponBallistic = false;
			this.filterEnabledWeaponEnergy = false;
			this.filterEnabledWeaponMissile = true;
			this.filterEnabledWeaponSmall = false;

			this.ApplyFiltering();
		}

		public void FilterWeaponSmall()
		{
			this.filterEnabledWeaponBallistic = false;
			this.filterEnabledWeaponEnergy = false;
			this.filterEnabledWeaponMissile = false;
			this.filterEnabledWeaponSmall = true;

			this.ApplyFiltering();
		}

		/// <summary>
		/// Equipment subtype filters are likewise exclusive within their group and leave the weapon
		/// flags alone.
		/// </summary>
		public void FilterEquipmentJumpjet()
		{
			this.filterEnabledJumpjet = true;
			this.filterEnabledHeatsink = false;
			this.filterEnabledUpgrade = false;

			this.ApplyFiltering();
		}

		public void FilterEquipmentHeatsink()
		{
			this.filterEnabledJumpjet = false;
			this.filterEnabledHeatsink = true;
			this.filterEnabledUpgrade = false;

			this.ApplyFiltering();
		}

		public void FilterEquipmentUpgrade()
		{
			this.filterEnabledJumpjet = false;
			this.filterEnabledHeatsink = false;
			this.filterEnabledUpgrade = true;

			this.ApplyFiltering();
		}

		/// <summary>
		/// Decides visibility for every element. Controller-backed elements go to
		/// ApplyControllerFiltering. Plain elements are tested in order by weaponDef, then
		/// ammoBoxDef, then the ComponentRef type, and any element that matches no enabled check is
		/// hidden.
		/// </summary>
		public void ApplyFiltering(bool refreshPositioning = true)
		{
			for (int i = 0; i < this.localInventory.Count; i++)
			{
				InventoryItemElement_NotListView item = this.localInventory[i];

                if (item.controller != null)
                {
                    this.ApplyControllerFiltering(item);
                }
                else
                {
                    bool isVisible = false;
                    if (item.weaponDef != null)
                    {
                        WeaponCategoryValue val = item.weaponDef.WeaponCategoryValue;
                        // A weapon passes when the weapons tab is active and the subtype flag for
                        // any category it belongs to is set.
                        if (this.filteringWeapons && this.filterEnabledWeaponBallistic && val.IsBallistic) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponEnergy && val.IsEnergy) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponMissile && val.IsMissile) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponSmall && val.IsSupport) { isVisible = true; }
                    }

                    else if (item.ammoBoxDef != null)
                    {
                        AmmoCategoryValue val = item.ammoBoxDef.Ammo.AmmoCategoryValue;
                        if (this.filteringWeapons && this.filterEnabledWeaponBallistic && val.IsBallistic) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponEnergy && val.IsEnergy) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponMissile && val.IsMissile) { isVisible = true; }
                        else if (this.filteringWeapons && this.filterEnabledWeaponSmall && val.IsSupport) { isVisible = true; }
                        if (!this.filteringWeapons) { isVisible = false; }
                    }

                    else
                    {
                        // Jump jets, heat sinks and upgrades each need the equipment category plus
                        // their own subtype flag.
                        if (item.ComponentRef.ComponentDefType == ComponentType.JumpJet && this.filteringEquipment && this.filterEnabledJumpjet) { isVisible = true; }
                        if (item.ComponentRef.ComponentDefType == ComponentType.HeatSink && this.filteringEquipment && this.filterEnabledHeatsink) { isVisible = true; }
                        if (item.ComponentRef.ComponentDefType == ComponentType.Upgrade && this.filteringEquipment && this.filterEnabledUpgrade) { isVisible = true; }
                        if (this.filteringWeapons && !this.filteringEquipment) { isVisible = false; }
                    }

                    item.gameObject.SetActive(isVisible);
                }
            }
            // Runs after visibility has been set, because it can only hide jump jets outside the
            // tonnage range, never show them.
            this.RefreshJumpJetOptions();

            // Coroutines cannot be started on an inactive object, so the scroll reset is skipped
            // while the widget is hidden.
            if (this.gameObject.activeInHierarchy && refreshPositioning) { base.StartCoroutine(this.EndOfFrameScrollBarMovement()); }
        }

        /// <summary>
        /// The first non-null definition on the controller decides the result, tested in the order
        /// weapon, ammunition, salvage, component, shop item. A controller with none of them is
        /// hidden.
        /// </summary>
        public void ApplyControllerFiltering(InventoryItemElement_NotListView item)
        {
            bool isVisible = false;
            ListElementController_BASE_NotListView controller = item.controller;

            if (controller.weaponDef != null)
            {
                WeaponCategoryValue val = controller.weaponDef.WeaponCategoryValue;
                if (this.filteringWeapons && this.filterEnabledWeaponBallistic && val.IsBallistic) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponEnergy && val.IsEnergy) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponMissile && val.IsMissile) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponSmall && val.IsSupport) { isVisible = true; }
            }
            else if (controller.ammoBoxDef != null)
            {
                AmmoCategoryValue val = controller.ammoBoxDef.Ammo.AmmoCategoryValue;
                if (this.filteringWeapons && this.filterEnabledWeaponBallistic && val.IsBallistic) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponEnergy && val.IsEnergy) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponMissile && val.IsMissile) { isVisible = true; }
                else if (this.filteringWeapons && this.filterEnabledWeaponSmall && val.IsSupport) { isVisible = true; }
            }

            else if (controller.salvageDef != null)
            {
                if (controller.salvageDef.ComponentType == ComponentType.JumpJet && this.filteringEquipment && this.filterEnabledJumpjet) { isVisible = true; }
                if (controller.salvageDef.ComponentType == ComponentType.HeatSink && this.filteringEquipment && this.filterEnabledHeatsink) { isVisible = true; }
                if (controller.salvageDef.ComponentType == ComponentType.Upgrade && this.filteringEquipment && this.filterEnabledUpgrade) { isVisible = true; }
                if (controller.salvageDef.ComponentType == ComponentType.MechPart && this.filteringMechParts) { isVisible = true; }
                if (this.filteringWeapons && !this.filteringEquipment) { isVisible = false; }
            }
            else if (controller.componentDef != null)
            {
                // Component entries are forced hidden when weapons are shown without mech parts.
                // In the all-categories view every flag is set, so they stay visible.
                if (controller.componentDef.ComponentType == ComponentType.JumpJet && this.filteringEquipment && this.filterEnabledJumpjet) { isVisible = true; }
                if (controller.componentDef.ComponentType == ComponentType.HeatSink && this.filteringEquipment && this.filterEnabledHeatsink) { isVisible = true; }
                if (controller.componentDef.ComponentType == ComponentType.Upgrade && this.filteringEquipment && this.filterEnabledUpgrade) { isVisible = true; }
                if (controller.componentDef.ComponentType == ComponentType.MechPart && this.filteringMechParts) { isVisible = true; }
                if (this.filteringWeapons && !this.filteringMechParts) { isVisible = false; }
            }
            else if (controller.shopDefItem != null)
            {
                // A shop mech shows only under the mech-part category. Other shop items are mapped
                // to a component type and checked like equipment.
                if (controller.shopDefItem.Type == ShopItemType.Mech)
                {
                    if (this.filteringMechParts) { isVisible = true; }
                }
                else
                {
                    ComponentType type = Shop.ShopItemTypeToComponentType(controller.shopDefItem.Type);
                    if (type == ComponentType.JumpJet && this.filteringEquipment && this.filterEnabledJumpjet) { isVisible = true; }
                    if (type == ComponentType.HeatSink && this.filteringEquipment && this.filterEnabledHeatsink) { isVisible = true; }
                    if (type == ComponentType.Upgrade && this.filteringEquipment && this.filterEnabledUpgrade) { isVisible = true; }
                    if (type == ComponentType.MechPart && this.filteringMechParts) { isVisible = true; }
                }
                // Shop items are hidden whenever weapons are shown without both equipment and mech
                // parts. Example: on the weapons tab, equipment is false, so every shop item is
                // hidden. Under SetFiltersAll all three flags are true, so they pass.
                if ((this.filteringWeapons && !this.filteringEquipment) || (this.filteringWeapons && !this.filteringMechParts)) { isVisible = false; }
            }

            item.gameObject.SetActive(isVisible);
        }

		/* Sorting!
		*/
		private int SortBy_Name(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
            // Controller-backed pairs compare names, with null treated as empty, and break ties by
            // controller ID. Every other pair compares definition names, then details when both
            // are non-empty. Mixed pairs take the second branch and need a ComponentRef on both
            // sides.
            int compareResult = 0;
		    if (a.controller != null && b.controller != null)
		    {
		        var aname = a.controller.GetName();
		        var bname = b.controller.GetName();
                if (aname == null) { aname = ""; }
                if (bname == null) { bname = ""; }
                compareResult = aname.CompareTo(bname);
                if (compareResult == 0)
                {
                    var aId = a.controller.GetId();
                    var bId = b.controller.GetId();
                    compareResult = aId.CompareTo(bId);
                }
            }
            else
            {
                compareResult = a.ComponentRef.Def.Description.Name.CompareTo(b.ComponentRef.Def.Description.Name);
                if (compareResult == 0 && !String.IsNullOrEmpty(a.ComponentRef.Def.Description.Details) && !String.IsNullOrEmpty(b.ComponentRef.Def.Description.Details))
                {
                    compareResult = a.ComponentRef.Def.Description.Details.CompareTo(b.ComponentRef.Def.Description.Details);
                }
            }

            return compareResult;
		}

		/// <summary>
		/// Controller-backed pairs compare chassis tonnage for mechs or component tonnage for
		/// components, lighter first. ComponentRef pairs compare b against a, heavier first. Any
		/// other combination counts as equal.
		/// </summary>
		private int SortBy_Tonnage(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
            int compareResult = 0;
            if (a.controller != null && b.controller != null)
            {
                if (a.controller.mechDef != null && b.controller.mechDef != null)
                {
                    compareResult = a.controller.mechDef.Chassis.Tonnage.CompareTo(b.controller.mechDef.Chassis.Tonnage);
                }
                else if (a.controller.componentDef != null && b.controller.componentDef != null)
                {
                    compareResult = a.controller.componentDef.Tonnage.CompareTo(b.controller.componentDef.Tonnage);
                }
            }
            else if (a.ComponentRef != null && b.ComponentRef != null)
            {
                compareResult = b.ComponentRef.Def.Tonnage.CompareTo(a.ComponentRef.Def.Tonnage);
            }


            return compareResult;
		}

		/// <summary>
		/// More inventory slots come earlier in the list.
		/// </summary>
		private int SortBy_Slots(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
			return b.ComponentRef.Def.InventorySize.CompareTo(a.ComponentRef.Def.InventorySize);
		}

		/// <summary>
		/// Weapons come before non-weapons, and two non-weapons are ordered by name. Weapons are
		/// ordered by total damage per firing, highest first. Example: 5 damage times 6 shots gives
		/// 30, which precedes 25 damage times 1 shot.
		/// </summary>
		private int SortBy_Damage(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
		    WeaponDef aWepDef = a.weaponDef;
		    WeaponDef bWepDef = b.weaponDef;
            if (aWepDef == null || bWepDef == null)
		    {
                if (aWepDef != null) { return -1; }
                if (bWepDef != null) { return 1; }
		        return a.ComponentRef.Def.Description.Name.CompareTo(b.ComponentRef.Def.Description.Name);
            }
			var aDamage = (aWepDef.Damage * aWepDef.ShotsWhenFired);
			var bDamage = (bWepDef.Damage * bWepDef.ShotsWhenFired);
			return bDamage.CompareTo(aDamage);
		}

		/// <summary>
		/// Weapons first, longest maximum range first; two non-weapons are ordered by name.
		/// </summary>
		private int SortBy_Range(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
            WeaponDef aWepDef = a.weaponDef;
            WeaponDef bWepDef = b.weaponDef;
            if (aWepDef == null || bWepDef == null)
            {
                if (aWepDef != null) { return -1; }
                if (bWepDef != null) { return 1; }
                return a.ComponentRef.Def.Description.Name.CompareTo(b.ComponentRef.Def.Description.Name);
            }
            return bWepDef.MaxRange.CompareTo(aWepDef.MaxRange);
		}

		/// <summary>
		/// Weapons first, most heat generated first; two non-weapons are ordered by name.
		/// </summary>
		private int SortBy_HeatGenerated(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
            WeaponDef aWepDef = a.weaponDef;
            WeaponDef bWepDef = b.weaponDef;
            if (aWepDef == null || bWepDef == null)
            {
                if (aWepDef != null) { return -1; }
                if (bWepDef != null) { return 1; }
                return a.ComponentRef.Def.Description.Name.CompareTo(b.ComponentRef.Def.Description.Name);
            }
            return bWepDef.HeatGenerated.CompareTo(aWepDef.HeatGenerated);
		}

		/// <summary>
		/// Higher cost comes earlier in the list.
		/// </summary>
		private int SortBy_Cost(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
            return b.ComponentRef.Def.Description.Cost.CompareTo(a.ComponentRef.Def.Description.Cost);
		}

		/// <summary>
		/// Weapons first, ordered by weapon category value. Two non-weapons are ordered by the
		/// order of the component type enum.
		/// </summary>
		private int SortBy_Type(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
		{
		    WeaponDef aWepDef = a.weaponDef;
		    WeaponDef bWepDef = b.weaponDef;
            if (aWepDef == null || bWepDef == null)
            {
                if (aWepDef != null) { return -1; }
                if (bWepDef != null) { return 1; }
			    return a.ComponentRef.ComponentDefType.CompareTo(b.ComponentRef.ComponentDefType);
            }
            return aWepDef.WeaponCategoryValue.CompareTo(bWepDef.WeaponCategoryValue);
		}

	    private int SortBy_InventoryTypeThenName(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
	    {
	        // Only controller-backed pairs are ordered here. Any other pair, or any pair where
	        // either side has an item type outside the four inventory types, compares as equal.
	        int valueToReturn = 0;
            if (a.controller != null && b.controller != null)
            {
                // don't sort the magdefs
                MechLabDraggableItemType aType = a.controller.GetItemType();
                MechLabDraggableItemType bType = b.controller.GetItemType();
                if (aType != MechLabDraggableItemType.InventoryGear && aType != MechLabDraggableItemType.InventoryPart && aType != MechLabDraggableItemType.InventoryWeapon && aType != MechLabDraggableItemType.InventoryItem) { return valueToReturn; }
                if (bType != MechLabDraggableItemType.InventoryGear && bType != MechLabDraggableItemType.InventoryPart && bType != MechLabDraggableItemType.InventoryWeapon && bType != MechLabDraggableItemType.InventoryItem) { return valueToReturn; }

                // Groups by bucket first (mech parts, weapons, gear, then ammunition) and orders
                // by natural name within a bucket.
                int aTypeCompare = ConvertDraggableTypeToSortValue(a.controller);
                int bTypeCompare = ConvertDraggableTypeToSortValue(b.controller);

                if (aTypeCompare != bTypeCompare)
                {
                    valueToReturn = aTypeCompare.CompareTo(bTypeCompare);
                    if (valueToReturn == 0) { return NaturalStringCompare(a.controller.GetName(), b.controller.GetName()); }
                    else { return valueToReturn; }
                }
                else
                {
                    return NaturalStringCompare(a.controller.GetName(), b.controller.GetName());
                }
            }

            return valueToReturn;
	    }

        /// <summary>
        /// Lower values sort earlier. Ammunition boxes share the weapon item type and are split off
        /// by definition type: 4 for ammunition, 2 for weapons. Anything unrecognised gets 10 and
        /// sorts last.
        /// </summary>
        public int ConvertDraggableTypeToSortValue(ListElementController_BASE_NotListView data)
        {
            MechLabDraggableItemType val = data.GetItemType();
            switch (val)
            {
                // inventory parts (mechs)
                case MechLabDraggableItemType.InventoryGear:
                    return 3;
                case MechLabDraggableItemType.InventoryPart:
                    return 1;
                case MechLabDraggableItemType.InventoryWeapon:
                    MechComponentDef def = data.componentDef;
                    if (def != null)
                    {
                        if (def is AmmunitionBoxDef) { return 4; }
                        if (def is WeaponDef) { return 2; }
                    }

                    return 10;
                default:
                    return 10;
            }
        }

        /// <summary>
        /// Compares case-insensitively, treating null as empty. Example: for "ac" and "ac10", the
        /// first two characters are equal, so the shorter string comes first. Otherwise both
        /// strings are split into runs of digits and non-digits, and the runs are compared
        /// pairwise. For "lrm5" and "lrm10", the runs "lrm" tie, then 5 is less than 10, so "lrm5"
        /// comes first. If all paired runs tie, the string with fewer runs comes first, and an
        /// ordinal comparison is the final tiebreak.
        /// </summary>
        public int NaturalStringCompare(string x, string y)
        {
            if (x == null) { x = ""; }
            if (y == null) { y = ""; }

            x = x.ToLower();
            y = y.ToLower();

            // Compares only the shared-length prefix; this comparison is culture-sensitive.
            var alah = string.Compare(x, 0, y, 0, Math.Min(x.Length, y.Length));
            if (alah == 0)
            {
                if (x.Length == y.Length) { return 0; }
                return x.Length < y.Length ? -1 : 1;
            }

            var partsOfX = _re.Split(x);
            var partsOfY = _re.Split(y);

            var partIndex = 0;
            while (partIndex < partsOfX.Length && partIndex < partsOfY.Length)
            {
                var partResult = PartCompare(partsOfX[partIndex], partsOfY[partIndex]);
                if (partResult != 0) { return partResult; }
                partIndex++;
            }
            if (partsOfX.Length != partsOfY.Length) { return partsOfX.Length.CompareTo(partsOfY.Length); }
            return string.CompareOrdinal(x, y);
        }

        /// <summary>
        /// Two runs that both parse as int compare by value. Otherwise they compare as strings,
        /// which includes digit runs too long to fit in an int.
        /// </summary>
        private static int PartCompare(string x, string y)
        {
            int a;
            int b;
            return (int.TryParse(x, out a) && int.TryParse(y, out b)) ? a.CompareTo(b) : x.CompareTo(y);
        }

        /// <summary>
        /// Only pairs that both have salvage definitions are ordered; all other pairs compare as
        /// equal. Lower salvage sort values come first in the list. Ties call SortBy_Name with the
        /// arguments swapped, so names run Z to A in the list. SetSortBySalvageType sets invertSort
        /// to false, which reverses the display, so names read A to Z and higher sort values sit on
        /// top.
        /// </summary>
        private int SortBy_SalvageTypeThenName(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
        {
            int compareResult = 0;
            if (a.controller != null && b.controller != null && a.controller.salvageDef != null && b.controller.salvageDef != null)
            {
                int aIsMech = a.controller.salvageDef.GetSalvageSortVal();
                int bIsMech = b.controller.salvageDef.GetSalvageSortVal();
                compareResult = aIsMech.CompareTo(bIsMech);
                if (compareResult == 0)
                {
                    return this.SortBy_Name(b, a); // sort A-Z and weapons vs equipment
                }
                else
                {
                    return compareResult;
                }
            }

            return compareResult;
        }

        /// <summary>
        /// Only pairs that both have shop items are ordered. Higher shop sort values come first,
        /// then names A to Z. SetSortByShopDefType sets invertSort to true, so the list order is
        /// also the on-screen order.
        /// </summary>
        private int SortBy_ShopTypeThenName(InventoryItemElement_NotListView a, InventoryItemElement_NotListView b)
        {
            int compareResult = 0;
            if (a.controller != null && b.controller != null && a.controller.shopDefItem != null && b.controller.shopDefItem != null)
            {
                int aType = a.controller.shopDefItem.GetShopDefSortVal();
                int bType = b.controller.shopDefItem.GetShopDefSortVal();
                compareResult = bType.CompareTo(aType);

                if (compareResult == 0)
                {
                    return this.SortBy_Name(a, b); // sort A-Z
                }
                else
                {
                    return compareResult;
                }
            }

            return compareResult;
        }

        /// <summary>
        /// Uses the selected dropdown entry's data string and ignores val. An unrecognised string
        /// keeps the previous comparer but still re-sorts. "Name" uses type-then-name, not
        /// SortBy_Name. Every option except Name and Type sets invertSort to false, which flips its
        /// comparer on screen. For example, Damage sorts highest first in the list, so the lowest
        /// damage is shown at the top.
        /// </summary>
        public void SetSorting(int val)
		{
		    string optionString = this.filterDropdown.options[this.filterDropdown.value].data.ToString();

		    if (optionString == "Name") { this.currentSort = this.SortBy_InventoryTypeThenName; this.invertSort = true; }
            else if (optionString == "Type") { this.currentSort = this.SortBy_Type; this.invertSort = true; }
			else if (optionString == "Damage") { this.currentSort = this.SortBy_Damage; this.invertSort = false; }
			else if (optionString == "Tonnage") { this.currentSort = this.SortBy_Tonnage; this.invertSort = false; }
			else if (optionString == "Slots") { this.currentSort = this.SortBy_Slots; this.invertSort = false; }
			else if (optionString == "Range") { this.currentSort = this.SortBy_Range; this.invertSort = false; }
			else if (optionString == "Heat") { this.currentSort = this.SortBy_HeatGenerated; this.invertSort = false; }
			else if (optionString == "Cost") { this.currentSort = this.SortBy_Cost; this.invertSort = false; }
            this.ApplySorting();
		}

        /// <summary>
        /// Sets the comparer and direction for salvage lists and sorts immediately.
        /// </summary>
        public void SetSortBySalvageType()
        {
            this.currentSort = this.SortBy_SalvageTypeThenName;
            this.invertSort = false;
            this.ApplySorting();
        }

        /// <summary>
        /// Sets the comparer and direction for shop lists and sorts immediately. SetFiltersAll
        /// calls this.
        /// </summary>
        public void SetSortByShopDefType()
        {
            this.currentSort = this.SortBy_ShopTypeThenName;
            this.invertSort = true;
            this.ApplySorting();
        }

        /// <summary>
        /// Sorts the list with the stored comparer, then walks it in order moving each element to
        /// one end of the sibling list. List.Sort is not stable, so elements that compare as equal
        /// may change places between calls.
        /// </summary>
        public void ApplySorting(bool refreshPositioning = true)
        {
            if (this.currentSort == null) { return; }

            this.localInventory.Sort(this.currentSort);

            for (int i = 0; i < this.localInventory.Count; i++)
            {
                // Example: for a sorted list A, B, C, moving each to the end gives the on-screen
                // order A, B, C. Moving each to the front gives C, B, A.
                if (this.invertSort) { this.localInventory[i].gameObject.transform.SetAsLastSibling(); }
                else { this.localInventory[i].gameObject.transform.SetAsFirstSibling(); }
            }

            if (this.gameObject.activeInHierarchy && refreshPositioning) { base.StartCoroutine(this.EndOfFrameScrollBarMovement()); }
        }

        /// <summary>
        /// Flips the on-screen direction only and sorts again; the comparer stays the same.
        /// </summary>
        public void InvertSort()
        {
            this.invertSort = !this.invertSort;
            this.ApplySorting();
        }

		/// <summary>
		/// Waits until the end of the current frame, after this frame's reorder and visibility
		/// changes, then scrolls the list to its top. A vertical normalized position of 1 is the
		/// top of a ScrollRect.
		/// </summary>
		private IEnumerator EndOfFrameScrollBarMovement()
		{
			yield return new WaitForEndOfFrame();
			scrollbarArea.verticalNormalizedPosition = 1;
		}
	}
}
