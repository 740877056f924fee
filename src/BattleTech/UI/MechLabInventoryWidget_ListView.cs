/*
 * Drives a mech lab inventory panel: a looping list view holds InventoryDataObject_BASE rows, and
 * this widget decides which rows show and in what order, while relaying drag, hover, click and
 * drop events to a parent drop target. SetData must run first; it stores the parent and data
 * manager, builds an empty filter pipeline, clears the list, resets the filters to the weapons
 * category and applies filtering and sorting. The tab and sub-filter methods set shared category
 * and per-type flags, and ApplyFiltering turns them into one InventoryFilter in the pipeline
 * before refreshing the list. Sort choices are read from the dropdown's option data and install a
 * comparer on the list view. Several properties read through the parent, so they depend on SetData
 * having supplied one.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using ZENVORIA;
using ZENVORIA.Logging;

namespace BattleTech.UI
{
	/// <summary>
	/// Implements IMechLabDropTarget itself so that list elements can name this widget as their
	/// drop parent. Many of its drop-target members only relay to parentDropTarget, while the add
	/// and remove members keep the list contents.
	/// </summary>
	[UIModule.PrefabNameAttr("uixPrfPanl_inventory-Widget")]
	public class MechLabInventoryWidget_ListView : UIModule, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
	{
		/// <summary>
		/// Shared log channel, written to only when a removal gets an item it cannot handle.
		/// </summary>
		private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("MechLab");

		/// <summary>
		/// Owner set by SetData. Initialized, StackQuantities, IsSimGame and Sim read straight
		/// through it and throw NullReferenceException when it is null; DragItem is the one that
		/// checks for null first.
		/// </summary>
		private IMechLabDropTarget parentDropTarget;

		[SerializeField]
		public HBSDOTweenToggle tabAllToggleObj;

		[SerializeField]
		public HBSDOTweenToggle tabWeaponsToggleObj;

		[SerializeField]
		public HBSDOTweenToggle tabEquipmentToggleObj;

		[SerializeField]
		public HBSDOTweenToggle tabMechPartToggleObj;

		[SerializeField]
		private ZENVORIA_Dropdown filterDropdown;

		[SerializeField]
		private Transform listParent;

		[SerializeField]
		private ZENVORIARadioSet inventoryRadioSet;

		[SerializeField]
		private GameObject HighlightFrame;

		public static string INVENTORY_ITEM_PREFAB = "uixPrfPanl_ITEM_weapon-Element";

		public MechLabDropTargetType dropTargetType => MechLabDropTargetType.InventoryList;

		/// <summary>
		/// Gives null when no parent is set, where the properties below would throw.
		/// </summary>
		public IMechLabDraggableItem DragItem
		{
			get
			{
				if (ParentDropTarget == null)
				{
					return null;
				}
				return ParentDropTarget.DragItem;
			}
		}

		public IMechLabDropTarget ParentDropTarget => parentDropTarget;

		public bool Initialized => ParentDropTarget.Initialized;

		public bool StackQuantities => ParentDropTarget.StackQuantities;

		public bool IsSimGame => ParentDropTarget.IsSimGame;

		public SimGameState Sim => ParentDropTarget.Sim;

		private DataManager dataManager;

		/// <summary>
		/// A value of -1 means no mech tonnage is known. SetData resets it, RefreshJumpJetOptions
		/// stores only positive values, and ApplyFiltering passes it to InventoryFilter only when
		/// it is above zero.
		/// </summary>
		private float mechTonnage;

		/// <summary>
		/// Owns the row data (inventoryData is its DataSource), the drawn elements, filtering
		/// through ListViewItemFilter and sorting through ListViewItemSorter.
		/// </summary>
		[SerializeField]
		private ZENVORIAInventoryLoopingListView ListView;

		/// <summary>
		/// Element objects used by OnAddItem, OnRemoveItem and RemoveItemData for stacking and
		/// removal. It is a separate collection from the list view's DataSource, which
		/// AddItemToInventory and RemoveDataItem change.
		/// </summary>
		public List<InventoryItemElement> localInventory;

		/// <summary>
		/// The comparer that ApplySorting hands to the list view; currentSort is set alongside it,
		/// and ApplySorting checks only currentSort for null.
		/// </summary>
		private IComparer<InventoryDataObject_BASE> currentListItemSorter;
		private Comparison<InventoryDataObject_BASE> currentSort;

		[SerializeField]
		private SVGImage RaycastBlocker;

		[SerializeField]
		private ZENVORIARadioSet filterRadioSet;

		[SerializeField]
		private GameObject filterBtnAll;

		[SerializeField]
		private GameObject filterBtnWeaponBallistic;

		[SerializeField]
		private GameObject filterBtnWeaponEnergy;

		[SerializeField]
		private GameObject filterBtnWeaponMissile;

		[SerializeField]
		private GameObject filterBtnWeaponSmall;

		[SerializeField]
		private GameObject filterBtnEquipmentJumpjet;

		[SerializeField]
		private GameObject filterBtnEquipmentHeatsink;

		[SerializeField]
		private GameObject filterBtnEquipmentUpgrade;

		/// <summary>
		/// Per-type sub-filter flags within the current category. All seven true means no
		/// sub-filter is applied; each single-type Filter method leaves exactly one of them true.
		/// </summary>
		private bool filterEnabledWeaponBallistic;
		private bool filterEnabledWeaponEnergy;
		private bool filterEnabledWeaponMissile;
		private bool filterEnabledWeaponSmall;
		private bool filterEnabledJumpjet;
		private bool filterEnabledHeatsink;
		private bool filterEnabledUpgrade;

		/// <summary>
		/// Category flags passed into InventoryFilter. FilterAll and the SetFilters methods keep
		/// them in step with currentInventoryCategory: ALL sets all four true, and each other
		/// category sets only its own.
		/// </summary>
		private bool filteringAll;
		private bool filteringWeapons;
		private bool filteringEquipment;
		private bool filteringMechParts;

		/// <summary>
		/// The current tab is remembered here so that FilterAll can restore the category flags
		/// after a single sub-filter was chosen.
		/// </summary>
		public enum InventoryCategoryDisplayed
		{
			ALL,
			WEAPONS,
			EQUIPMENT,
			MECHS
		}

		private InventoryCategoryDisplayed currentInventoryCategory;

		/// <summary>
		/// Replaced on every ApplyFiltering through ReplaceOrAddFilter. Each change to it is
		/// followed by assigning ListViewItemFilter from ToPipeline, so the list view works with
		/// the new pipeline.
		/// </summary>
		private FilterPipelineBuilder<InventoryDataObject_BASE> inventoryFilterBuilder;

		private IFilterPipeline<InventoryDataObject_BASE> inventoryFilter;

		public List<InventoryDataObject_BASE> inventoryData => ListView.DataSource;

		/// <summary>
		/// Called after every OnFilterButtonClicked, including names that match no case. SetData
		/// overwrites it, so passing no FilteringCB clears an earlier callback.
		/// </summary>
		public Action FilteringAppliedCB;

		public void SetData(IMechLabDropTarget parentDropTarget, DataManager dataManager, bool beginWithWeaponsFiltered = true, Action FilteringCB = null)
		{
			this.parentDropTarget = parentDropTarget;
			this.dataManager = dataManager;
			ListView.SetDropTarget(parentDropTarget);
			// A fresh builder drops any filters left by an earlier SetData call, and the list view
			// gets its empty pipeline before ClearInventory runs.
			this.inventoryFilterBuilder = FilterPipelineBuilder<InventoryDataObject_BASE>.Create();
			this.ListView.ListViewItemFilter = this.inventoryFilterBuilder.ToPipeline();
			ClearInventory();
			// Gives ApplySorting a non-null comparison so that it runs. On a first call
			// currentListItemSorter is still unset here unless the weapons path below reaches
			// SetSortByInventoryType.
			currentSort = SortBy_Name;
			// Clears any tonnage kept from an earlier mech.
			mechTonnage = -1f;
			// ResetFilters only sets state (weapons category, every sub-filter on, radio set
			// reset); it changes no buttons, sort or pipeline.
			ResetFilters();
			// The weapons path shows the weapon buttons and installs the inventory-type sort and
			// its filter. The other path only hides every sub-filter button and leaves the weapons
			// category flags from ResetFilters in force.
			if (beginWithWeaponsFiltered)
			{
				SetFiltersWeapons();
			}
			else
			{
				HideFilterButtons();
			}
			FilteringAppliedCB = FilteringCB;
			// Filtering and sorting run here on both paths, so each starts from the same applied
			// state, even though the weapons path has already filtered once.
			ApplyFiltering();
			ApplySorting();
			// The raycast blocker always starts hidden.
			SetRaycastBlockerActive(isActive: false);
		}

		/// <summary>
		/// The callback, including a null one, goes to the list view as given.
		/// </summary>
		public void SetListViewSelectedCallback(UnityAction<InventoryItemElement> callback = null)
		{
			ListView.SetSelectionCallback(callback);
		}

		public void ClearData()
		{
		}

		/// <summary>
		/// Button names are the strings the panel's buttons send. Weapons and Equipment switch the
		/// tab together with its sort, FilterAll clears the sub-filter within the current tab, and
		/// the remaining names pick one sub-type. A name that matches no case changes nothing but
		/// still fires the callback.
		/// </summary>
		public void OnFilterButtonClicked(string button)
		{
			switch (button)
			{
				case "Weapons":
					SetFiltersWeapons();
					break;
				case "Equipment":
					SetFiltersEquipment();
					break;
				case "FilterAll":
					FilterAll();
					break;
				case "Ballistic":
					FilterWeaponBallistic();
					break;
				case "Energy":
					FilterWeaponEnergy();
					break;
				case "Missile":
					FilterWeaponMissile();
					break;
				case "Small":
					FilterWeaponSmall();
					break;
				case "Jumpjets":
					FilterEquipmentJumpjet();
					break;
				case "Heatsinks":
					FilterEquipmentHeatsink();
					break;
				case "Upgrades":
					FilterEquipmentUpgrade();
					break;
			}
			if(FilteringAppliedCB != null)
			{
				FilteringAppliedCB();
			}
		}

		/// <summary>
		/// Holds the same strings that SetSorting compares against the dropdown's option data.
		/// </summary>
		protected List<string> weaponSortOptions = new List<string>
		{
			"Name",
			"Type",
			"Tonnage",
			"Slots",
			"Cost",
			"Damage",
			"Range",
			"Heat"
		};

		/// <summary>
		/// Index 0 is the first visible row under the current filter and sort. The element returned
		/// is the one the list view reports as selected after that call.
		/// </summary>
		public InventoryItemElement SelectFirstItem()
		{
			ListView.SelectVisibleItem(0);
			return ListView.GetSelectedView();
		}

		/// <summary>
		/// optionValues needs at least as many entries as optionTitles. The titles label the
		/// entries, and the values become each option's data, which SetSorting reads. For example,
		/// values "Cost","Name" put the cost sort in force at once, because entry 0 is selected and
		/// applied.
		/// </summary>
		public void SetSortOptions(List<string> optionTitles, List<string> optionValues)
		{
			filterDropdown.ClearOptions();
			List<ZENVORIA_Dropdown.OptionData> list = new List<ZENVORIA_Dropdown.OptionData>();
			for (int i = 0; i < optionTitles.Count; i++)
			{
				ZENVORIA_Dropdown.OptionData item = new ZENVORIA_Dropdown.OptionData(optionTitles[i], optionValues[i]);
				list.Add(item);
			}
			filterDropdown.AddOptions(list);
			// Set before SetSorting because SetSorting reads filterDropdown.value, not its
			// argument.
			filterDropdown.value = 0;
			SetSorting(0);
			filterDropdown.RefreshShownValue();
		}

		/// <summary>
		/// A positive tonnage is stored for ApplyFiltering to use on its next run. Zero or a
		/// negative value keeps the earlier one, so the default -1 leaves mechTonnage unchanged.
		/// </summary>
		public void RefreshJumpJetOptions(float tonnage = -1f)
		{
			if (tonnage > 0f)
			{
				mechTonnage = tonnage;
			}
			for (int i = 0; i < inventoryData.Count; i++)
			{
				if (inventoryData[i].componentDef != null && inventoryData[i].componentDef.ComponentType == ComponentType.JumpJet)
				{
					JumpJetDef jumpJetDef = inventoryData[i].componentDef as JumpJetDef;
					bool addedJump = mechTonnage < 0f || (mechTonnage >= jumpJetDef.MinTonnage && mechTonnage <= jumpJetDef.MaxTonnage);
				}
			}
		}

		public void ToggleListVisible(bool shouldShow)
		{
			listParent.gameObject.SetActive(shouldShow);
		}

		/// <summary>
		/// Each row refreshes its own price for the given buy or sell direction.
		/// </summary>
		public void UpdatePricesInShop(bool isSelling)
		{
			foreach (InventoryDataObject_BASE inventoryDataObject_BASE in inventoryData)
			{
				inventoryDataObject_BASE.RefreshPrice(isSelling);
			}
		}

		public void ClearInventory()
		{
			ListView.Clear();
		}

		/// <summary>
		/// The radio set field may be unassigned, so a null one is skipped.
		/// </summary>
		public void PurgeRadioSet()
		{
			if (inventoryRadioSet != null)
			{
				inventoryRadioSet.ClearRadioButtons();
			}
		}

		/// <summary>
		/// A matching row is returned as the element that the list view draws it with; a row
		/// outside the drawn window has none, and gives null as no match does.
		/// </summary>
		public IMechLabDraggableItem FindEquipmentItem(string simGameUID, string componentID, ComponentDamageLevel damageLevel)
		{
			// A row matches on its instance id (SimGameUID), or on its definition id together with
			// its damage level. The first match in data order wins, so with several stacks of the
			// same part the earliest is used. Rows that are neither weapon nor gear never match.
			for (int i = 0; i < inventoryData.Count; i++)
			{
				MechLabDraggableItemType itemType = inventoryData[i].GetItemType();
				if (itemType == MechLabDraggableItemType.InventoryWeapon)
				{
					InventoryDataObject_InventoryWeapon inventoryDataObject_InventoryWeapon = inventoryData[i] as InventoryDataObject_InventoryWeapon;
					if (inventoryDataObject_InventoryWeapon != null && (inventoryDataObject_InventoryWeapon.componentRef.SimGameUID == simGameUID || (inventoryDataObject_InventoryWeapon.componentRef.ComponentDefID == componentID && inventoryDataObject_InventoryWeapon.componentRef.DamageLevel == damageLevel)))
					{
						return ListView.GetViewFromData(inventoryDataObject_InventoryWeapon);
					}
				}
				else if (itemType == MechLabDraggableItemType.InventoryGear)
				{
					InventoryDataObject_InventoryGear inventoryDataObject_InventoryGear = inventoryData[i] as InventoryDataObject_InventoryGear;
					if (inventoryDataObject_InventoryGear != null && (inventoryDataObject_InventoryGear.componentRef.SimGameUID == simGameUID || (inventoryDataObject_InventoryGear.componentRef.ComponentDefID == componentID && inventoryDataObject_InventoryGear.componentRef.DamageLevel == damageLevel)))
					{
						return ListView.GetViewFromData(inventoryDataObject_InventoryGear);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// With copyComponentRef set, the data object gets a new MechComponentRef built from the
		/// given one instead of the given object. Weapons get a weapon data object; ammunition
		/// boxes, upgrades, jump jets and heat sinks get a gear object; any other type creates
		/// nothing. Init_ListView receives this widget, quantity and false.
		/// </summary>
		public InventoryItemElement CreateInventoryItem(MechComponentRef componentRef, bool copyComponentRef, int quantity)
		{
			MechComponentRef mechComponentRef = componentRef;
			if (copyComponentRef)
			{
				mechComponentRef = new MechComponentRef(componentRef);
			}
			switch (mechComponentRef.ComponentDefType)
			{
				case ComponentType.Weapon:
					new InventoryDataObject_InventoryWeapon().Init_ListView(mechComponentRef, dataManager, this, quantity, false);
					break;
				case ComponentType.AmmunitionBox:
				case ComponentType.Upgrade:
				case ComponentType.JumpJet:
				case ComponentType.HeatSink:
					new InventoryDataObject_InventoryGear().Init_ListView(mechComponentRef, dataManager, this, quantity, false);
					break;
			}
			return null;
		}

		/// <summary>
		/// Stacking needs a parent that stacks quantities: a row of the same item type whose
		/// content IsDuplicateContent of ItemData is raised by one, and no new row is added. For
		/// example, with stacking on, a second identical heat sink leaves one row whose quantity
		/// has grown by 1; with stacking off, or with no parent, it adds a second row. The increase
		/// is 1 whatever ItemData's own quantity is, and the method returns true in every case.
		/// </summary>
		public bool AddItemToInventory(InventoryDataObject_BASE ItemData, bool bulkAdd = false)
		{
			ListView.PrepareForBulkAdd();
			InventoryDataObject_BASE inventoryDataObject_BASE = null;
			foreach (InventoryDataObject_BASE inventoryDataObject_BASE2 in inventoryData)
			{
				if (inventoryDataObject_BASE2.GetItemType() == ItemData.GetItemType() && inventoryDataObject_BASE2.IsDuplicateContent(ItemData) && ParentDropTarget != null && StackQuantities)
				{
					inventoryDataObject_BASE = inventoryDataObject_BASE2;
					break;
				}
			}
			if (inventoryDataObject_BASE != null)
			{
				inventoryDataObject_BASE.ModifyQuantity(1);
			}
			else
			{
				ListView.Add(ItemData);
			}
			return true;
		}

		/// <summary>
		/// There are two routes. An item dragged out of a mech slot becomes a new data object
		/// through CreateInventoryItem. Any other item is taken as an InventoryItemElement and is
		/// either stacked onto an element in localInventory or parented into listParent.
		/// </summary>
		public bool OnAddItem(IMechLabDraggableItem item, bool validate)
		{
			InventoryItemElement inventoryItemElement = item as InventoryItemElement;
			if (item.ItemType == MechLabDraggableItemType.MechComponentItem)
			{
				MechLabItemSlotElement mechLabItemSlotElement = item as MechLabItemSlotElement;
				// The component's new data object adds itself to the list view, onto a matching row
				// where the list stacks; no element comes back to place here.
				CreateInventoryItem(mechLabItemSlotElement.ComponentRef, copyComponentRef: false, quantity: 1);
				return true;
			}
			InventoryItemElement existingStack = null;
			// When both elements have controllers, they match on item type and IsDuplicateContent,
			// and only if the parent stacks quantities. Otherwise they match on definition id and
			// damage level, with no stacking check, which needs a ComponentRef on both.
			foreach (InventoryItemElement stackCandidate in localInventory)
			{
				if (stackCandidate.controller != null && inventoryItemElement.controller != null)
				{
					if (stackCandidate.ItemType == inventoryItemElement.ItemType && inventoryItemElement.controller.IsDuplicateContent(stackCandidate.controller) && ParentDropTarget != null && StackQuantities)
					{
						existingStack = stackCandidate;
						break;
					}
				}
				else if (stackCandidate.ComponentRef != null && inventoryItemElement.ComponentRef != null && stackCandidate.ComponentRef.ComponentDefID == inventoryItemElement.ComponentRef.ComponentDefID && stackCandidate.ComponentRef.DamageLevel == inventoryItemElement.ComponentRef.DamageLevel)
				{
					existingStack = stackCandidate;
					break;
				}
			}
			// A matched stack is raised by one through its controller when it has one, and on the
			// element itself when it does not.
			if (existingStack != null)
			{
				if (existingStack.controller != null)
				{
					existingStack.controller.ModifyQuantity(1);
				}
				else
				{
					existingStack.ModifyQuantity(1);
				}
			}
			else
			{
				// A new element joins localInventory, takes this widget as its drop parent and the
				// radio set for selection, and moves under listParent. Passing worldPositionStays
				// false and resetting the scale to one keep the old parent's transform from
				// changing its layout.
				localInventory.Add(inventoryItemElement);
				inventoryItemElement.DropParent = this;
				inventoryItemElement.SetRadioParent(inventoryRadioSet);
				inventoryItemElement.gameObject.transform.SetParent(listParent, worldPositionStays: false);
				inventoryItemElement.gameObject.transform.localScale = Vector3.one;
			}
			return true;
		}

		/// <summary>
		/// With a parent set, only a sim game allows removal; with no parent that check is skipped.
		/// A quantity above 1 is lowered by one and the row stays, while a quantity of 1 or less
		/// removes the row: 3 becomes 2, and 1 removes the row. Salvage-screen parents skip the
		/// re-sort and every other case re-sorts.
		/// </summary>
		public bool RemoveDataItem(InventoryDataObject_BASE ItemData)
		{
			if (parentDropTarget != null)
			{
				if (!IsSimGame)
				{
					return false;
				}
			}
			if (ItemData == null)
			{
				logger.LogError("trying to remove a non-inventoryitem from the inventory! item data is null");
				return false;
			}
			if (ItemData.quantity > 1)
			{
				ItemData.ModifyQuantity(-1);
			}
			else
			{
				ListView.Remove(ItemData);
			}
			bool shouldResort = true;
			if (parentDropTarget != null && parentDropTarget.dropTargetType == MechLabDropTargetType.SalvageScreen)
			{
				shouldResort = false;
			}
			if (shouldResort)
			{
				ApplySorting();
			}
			return true;
		}

		/// <summary>
		/// IsSimGame reads through the parent, so this needs one set. An element with a controller
		/// is counted by the controller's quantity, and one without by its own Quantity; the last
		/// copy leaves localInventory and its radio set.
		/// </summary>
		public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
		{
			if (!IsSimGame)
			{
				return false;
			}
			InventoryItemElement inventoryItemElement = item as InventoryItemElement;
			if (inventoryItemElement == null)
			{
				logger.LogError("trying to remove a non-inventoryitem from the inventory! item type: " + item.ItemType);
				return false;
			}
			if (inventoryItemElement.controller != null)
			{
				if (inventoryItemElement.controller.quantity > 1)
				{
					inventoryItemElement.controller.ModifyQuantity(-1);
				}
				else
				{
					localInventory.Remove(inventoryItemElement);
					inventoryItemElement.SetRadioParent(null);
				}
			}
			else if (inventoryItemElement.Quantity > 1)
			{
				inventoryItemElement.ModifyQuantity(-1);
			}
			else
			{
				localInventory.Remove(inventoryItemElement);
				inventoryItemElement.SetRadioParent(null);
			}
			// Only when the parent is itself an inventory list is an element that has left
			// localInventory hidden.
			if (parentDropTarget != null && parentDropTarget.dropTargetType == MechLabDropTargetType.InventoryList && !localInventory.Contains(inventoryItemElement))
			{
				inventoryItemElement.ElementVisible = false;
			}
			bool shouldResort = true;
			_ = parentDropTarget.dropTargetType;
			if (parentDropTarget != null && parentDropTarget.dropTargetType == MechLabDropTargetType.SalvageScreen)
			{
				shouldResort = false;
			}
			if (shouldResort)
			{
				ApplySorting();
			}
			return true;
		}

		public void RefreshInventoryList()
		{
			if (ListView != null)
			{
				ListView.Refresh();
			}
		}

		public InventoryItemElement GetSelectedViewItem()
		{
			if (ListView != null)
			{
				return ListView.GetSelectedView();
			}
			return null;
		}

		/// <summary>
		/// Matches on component definition id, only among elements that have a controller and only
		/// when the parent stacks quantities. It returns false when no element matches, including
		/// whenever stacking is off. The last copy is removed from localInventory, hidden and its
		/// controller pooled; a larger stack only drops by one. itemData needs a componentDef.
		/// </summary>
		public bool RemoveItemData(InventoryDataObject_BASE itemData)
		{
			if (!IsSimGame)
			{
				return false;
			}
			InventoryItemElement inventoryItemElement = null;
			foreach (InventoryItemElement candidate in localInventory)
			{
				if (candidate.controller != null && itemData != null && itemData.componentDef.Description.Id == candidate.controller.componentDef.Description.Id && ParentDropTarget != null && StackQuantities)
				{
					inventoryItemElement = candidate;
					break;
				}
			}
			if (inventoryItemElement != null)
			{
				if (inventoryItemElement.controller != null)
				{
					if (inventoryItemElement.controller.quantity > 1)
					{
						inventoryItemElement.controller.ModifyQuantity(-1);
					}
					else
					{
						localInventory.Remove(inventoryItemElement);
						inventoryItemElement.SetRadioParent(null);
						inventoryItemElement.ElementVisible = false;
						inventoryItemElement.controller.Pool();
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// With no parent a grab is refused and returns false.
		/// </summary>
		public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
		{
			return parentDropTarget != null && parentDropTarget.OnItemGrab(item, eventData);
		}

		/// <summary>
		/// This and the hover, drag, repair and click members below pass their calls to the parent
		/// unchanged, and do nothing when no parent is set.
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
			if (parentDropTarget != null)
			{
				parentDropTarget.OrderItemRepair(item);
			}
		}

		public void OnButtonClicked(IMechLabDraggableItem item)
		{
			if (parentDropTarget != null)
			{
				parentDropTarget.OnButtonClicked(item);
			}
		}

		public void OnButtonDoubleClicked(IMechLabDraggableItem item)
		{
			if (parentDropTarget != null)
			{
				parentDropTarget.OnButtonDoubleClicked(item);
			}
		}

		/// <summary>
		/// Used to show this panel as a drop target while an item is dragged over it.
		/// </summary>
		public void ShowHighlightFrame(bool shouldShow)
		{
			HighlightFrame.SetActive(shouldShow);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
		}

		public void OnPointerExit(PointerEventData eventData)
		{
		}

		public void OnPointerUp(PointerEventData eventData)
		{
		}

		/// <summary>
		/// A drop event is passed on with NOT_SET as its type.
		/// </summary>
		public void OnDrop(PointerEventData eventData)
		{
			OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
		}

		/// <summary>
		/// The type argument is not passed on: the parent is always told InventoryList. A drop is
		/// ignored when there is no parent or the parent is not yet initialized.
		/// </summary>
		public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
		{
			if (parentDropTarget != null && parentDropTarget.Initialized)
			{
				parentDropTarget.OnMechLabDrop(eventData, MechLabDropTargetType.InventoryList);
			}
		}

		/// <summary>
		/// Shows or hides the overlay that catches pointer input over the panel.
		/// </summary>
		public void SetRaycastBlockerActive(bool isActive)
		{
			RaycastBlocker.gameObject.SetActive(isActive);
		}

		/// <summary>
		/// Unity calls this when the application gains or loses focus, and it passes the state on
		/// to ApplicationFocusChange.
		/// </summary>
		public void OnApplicationFocus(bool focus)
		{
			ApplicationFocusChange(focus);
		}

		public void ApplicationFocusChange(bool isFocus)
		{
		}

		/// <summary>
		/// Shows or hides the mech parts tab; it changes no filter state.
		/// </summary>
		public void SetMechPartFilterActive(bool isActive)
		{
			tabMechPartToggleObj.gameObject.SetActive(isActive);
		}

		/// <summary>
		/// The All tab shows and enables every sub-filter button, hides the sort dropdown and
		/// switches to the shop-type-then-name sort, then sets all four category flags before
		/// filtering.
		/// </summary>
		public void SetFiltersAll()
		{
			filterEnabledWeaponBallistic = true;
			filterEnabledWeaponEnergy = true;
			filterEnabledWeaponMissile = true;
			filterEnabledWeaponSmall = true;
			filterEnabledJumpjet = true;
			filterEnabledHeatsink = true;
			filterEnabledUpgrade = true;
			currentInventoryCategory = InventoryCategoryDisplayed.ALL;
			ShowAllFilterButtons();
			filterDropdown.gameObject.SetActive(false);
			SetSortByShopDefType();
			this.filteringAll = true;
			this.filteringWeapons = true;
			this.filteringEquipment = true;
			this.filteringMechParts = true;
			ApplyFiltering();
		}

		/// <summary>
		/// Only the weapon sub-filter buttons and All are shown. The radio set is reset before
		/// FilterAll so that no sub-filter button stays selected from earlier, and FilterAll then
		/// turns every sub-type on and applies the filter.
		/// </summary>
		public void SetFiltersWeapons()
		{
			filterBtnAll.SetActive(true);
			filterBtnWeaponBallistic.SetActive(true);
			filterBtnWeaponEnergy.SetActive(true);
			filterBtnWeaponMissile.SetActive(true);
			filterBtnWeaponSmall.SetActive(true);
			filterBtnEquipmentJumpjet.SetActive(false);
			filterBtnEquipmentHeatsink.SetActive(false);
			filterBtnEquipmentUpgrade.SetActive(false);
			currentInventoryCategory = InventoryCategoryDisplayed.WEAPONS;
			SetSortByInventoryType();
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterRadioSet.Reset();
			FilterAll();
		}

		/// <summary>
		/// Mirrors SetFiltersWeapons for the equipment tab, showing only the jump jet, heat sink
		/// and upgrade buttons along with All.
		/// </summary>
		public void SetFiltersEquipment()
		{
			filterBtnAll.SetActive(true);
			filterBtnWeaponBallistic.SetActive(false);
			filterBtnWeaponEnergy.SetActive(false);
			filterBtnWeaponMissile.SetActive(false);
			filterBtnWeaponSmall.SetActive(false);
			filterBtnEquipmentJumpjet.SetActive(true);
			filterBtnEquipmentHeatsink.SetActive(true);
			filterBtnEquipmentUpgrade.SetActive(true);
			currentInventoryCategory = InventoryCategoryDisplayed.EQUIPMENT;
			SetSortByInventoryType();
			this.filteringAll = false;
			this.filteringWeapons = false;
			this.filteringEquipment = true;
			this.filteringMechParts = false;
			filterRadioSet.Reset();
			FilterAll();
		}

		/// <summary>
		/// Hides every sub-filter button and filters directly. It resets neither the radio set nor
		/// the sub-filter flags, and InventoryFilter still receives those flags.
		/// </summary>
		public void SetFiltersMechParts()
		{
			filterBtnAll.SetActive(false);
			filterBtnWeaponBallistic.SetActive(false);
			filterBtnWeaponEnergy.SetActive(false);
			filterBtnWeaponMissile.SetActive(false);
			filterBtnWeaponSmall.SetActive(false);
			filterBtnEquipmentJumpjet.SetActive(false);
			filterBtnEquipmentHeatsink.SetActive(false);
			filterBtnEquipmentUpgrade.SetActive(false);
			currentInventoryCategory = InventoryCategoryDisplayed.MECHS;
			SetSortByInventoryType();
			this.filteringAll = false;
			this.filteringWeapons = false;
			this.filteringEquipment = false;
			this.filteringMechParts = true;
			ApplyFiltering();
		}

		/// <summary>
		/// SetData follows this with ApplyFiltering; on its own it leaves the pipeline unchanged.
		/// </summary>
		public void ResetFilters()
		{
			filterEnabledWeaponBallistic = true;
			filterEnabledWeaponEnergy = true;
			filterEnabledWeaponMissile = true;
			filterEnabledWeaponSmall = true;
			filterEnabledJumpjet = true;
			filterEnabledHeatsink = true;
			filterEnabledUpgrade = true;
			currentInventoryCategory = InventoryCategoryDisplayed.WEAPONS;
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterRadioSet.Reset();
		}

		/// <summary>
		/// The tab toggles may be unassigned, so each Force method skips a null one.
		/// </summary>
		public void ForceAllFilterButtonHighlight()
		{
			if (tabAllToggleObj != null)
			{
				tabAllToggleObj.ForceRadioSetSelection();
			}
		}

		public void ForceWeaponFilterButtonHighlight()
		{
			if (tabWeaponsToggleObj != null)
			{
				tabWeaponsToggleObj.ForceRadioSetSelection();
			}
		}

		public void ForceEquipmentFilterButtonHighlight()
		{
			if (tabEquipmentToggleObj != null)
			{
				tabEquipmentToggleObj.ForceRadioSetSelection();
			}
		}

		public void ForceMechPartFilterButtonHighlight()
		{
			if (tabMechPartToggleObj != null)
			{
				tabMechPartToggleObj.ForceRadioSetSelection();
			}
		}

		/// <summary>
		/// Turns every sub-filter flag off and hides the buttons without filtering again, so the
		/// list keeps its old filter until the next ApplyFiltering.
		/// </summary>
		public void DisableAllFilterButtons()
		{
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			HideFilterButtons();
		}

		public void HideFilterButtons()
		{
			filterBtnAll.SetActive(false);
			filterBtnWeaponBallistic.SetActive(false);
			filterBtnWeaponEnergy.SetActive(false);
			filterBtnWeaponMissile.SetActive(false);
			filterBtnWeaponSmall.SetActive(false);
			filterBtnEquipmentJumpjet.SetActive(false);
			filterBtnEquipmentHeatsink.SetActive(false);
			filterBtnEquipmentUpgrade.SetActive(false);
		}

		public void ShowAllFilterButtons()
		{
			filterBtnAll.SetActive(true);
			filterBtnWeaponBallistic.SetActive(true);
			filterBtnWeaponEnergy.SetActive(true);
			filterBtnWeaponMissile.SetActive(true);
			filterBtnWeaponSmall.SetActive(true);
			filterBtnEquipmentJumpjet.SetActive(true);
			filterBtnEquipmentHeatsink.SetActive(true);
			filterBtnEquipmentUpgrade.SetActive(true);
		}

		/// <summary>
		/// Also hides the sort dropdown, which DisableAllFilterButtons leaves alone.
		/// </summary>
		public void DisableAndHideAllFilters()
		{
			DisableAllFilterButtons();
			filterDropdown.gameObject.SetActive(false);
		}

		/// <summary>
		/// Removes only the InventoryFilter entries from the builder, so filters of other types
		/// stay in the pipeline given to the list view.
		/// </summary>
		public void ClearListViewFilters()
		{
			inventoryFilterBuilder.RemoveFilters(typeof(InventoryFilter));
			ListView.ListViewItemFilter = inventoryFilterBuilder.ToPipeline();
		}

		/// <summary>
		/// Turns every sub-type on and restores the category flags from currentInventoryCategory,
		/// undoing a single-type choice. For example, after FilterWeaponEnergy on the weapons tab
		/// it sets all seven sub-flags true and, of the category flags, only filteringWeapons.
		/// </summary>
		public void FilterAll()
		{
			filterEnabledWeaponBallistic = true;
			filterEnabledWeaponEnergy = true;
			filterEnabledWeaponMissile = true;
			filterEnabledWeaponSmall = true;
			filterEnabledJumpjet = true;
			filterEnabledHeatsink = true;
			filterEnabledUpgrade = true;
			switch (currentInventoryCategory)
			{
				case InventoryCategoryDisplayed.ALL:
					this.filteringAll = true;
					this.filteringWeapons = true;
					this.filteringEquipment = true;
					this.filteringMechParts = true;
					break;
				case InventoryCategoryDisplayed.EQUIPMENT:
					this.filteringAll = false;
					this.filteringWeapons = false;
					this.filteringEquipment = true;
					this.filteringMechParts = false;
					break;
				case InventoryCategoryDisplayed.WEAPONS:
					this.filteringAll = false;
					this.filteringWeapons = true;
					this.filteringEquipment = false;
					this.filteringMechParts = false;
					break;
				case InventoryCategoryDisplayed.MECHS:
					this.filteringAll = false;
					this.filteringWeapons = false;
					this.filteringEquipment = false;
					this.filteringMechParts = true;
					break;
			}
			ApplyFiltering();
		}

		/// <summary>
		/// Each single-type filter sets its category flag and exactly one of the seven sub-flags.
		/// It leaves currentInventoryCategory unchanged, so FilterAll still knows the tab.
		/// </summary>
		public void FilterWeaponBallistic()
		{
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterEnabledWeaponBallistic = true;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			ApplyFiltering();
		}

		public void FilterWeaponEnergy()
		{
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = true;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			ApplyFiltering();
		}

		public void FilterWeaponMissile()
		{
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = true;
			filterEnabledWeaponSmall = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			ApplyFiltering();
		}

		public void FilterWeaponSmall()
		{
			this.filteringAll = false;
			this.filteringWeapons = true;
			this.filteringEquipment = false;
			this.filteringMechParts = false;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = true;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			ApplyFiltering();
		}

		/// <summary>
		/// Equipment counterpart of the weapon sub-filters: the equipment category with jump jets
		/// alone.
		/// </summary>
		public void FilterEquipmentJumpjet()
		{
			this.filteringAll = false;
			this.filteringWeapons = false;
			this.filteringEquipment = true;
			this.filteringMechParts = false;
			filterEnabledJumpjet = true;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = false;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			ApplyFiltering();
		}

		public void FilterEquipmentHeatsink()
		{
			this.filteringAll = false;
			this.filteringWeapons = false;
			this.filteringEquipment = true;
			this.filteringMechParts = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = true;
			filterEnabledUpgrade = false;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			ApplyFiltering();
		}

		public void FilterEquipmentUpgrade()
		{
			this.filteringAll = false;
			this.filteringWeapons = false;
			this.filteringEquipment = true;
			this.filteringMechParts = false;
			filterEnabledJumpjet = false;
			filterEnabledHeatsink = false;
			filterEnabledUpgrade = true;
			filterEnabledWeaponBallistic = false;
			filterEnabledWeaponEnergy = false;
			filterEnabledWeaponMissile = false;
			filterEnabledWeaponSmall = false;
			ApplyFiltering();
		}

		/// <summary>
		/// Rebuilds the filter from current state: the old InventoryFilter is removed, a new one
		/// built from the flags and tonnage is added, the pipeline is reassigned, and the list is
		/// refreshed and scrolled to the top. Tonnage is passed as -1 unless a positive mechTonnage
		/// is stored: 55 passes 55, while 0 or -1 passes -1.
		/// </summary>
		public void ApplyFiltering()
		{
			ClearListViewFilters();
			float tonnage = -1f;
			if (mechTonnage > 0f)
			{
				tonnage = mechTonnage;
			}
			// The argument order interleaves category and sub-type flags, with heat sink before
			// jump jet and tonnage before upgrade, and must stay in step with the InventoryFilter
			// constructor.
			this.inventoryFilterBuilder = this.inventoryFilterBuilder.ReplaceOrAddFilter<InventoryFilter>(new InventoryFilter(this.filteringAll, this.filteringWeapons, filterEnabledWeaponBallistic, filterEnabledWeaponEnergy, filterEnabledWeaponMissile, filterEnabledWeaponSmall, this.filteringEquipment, filterEnabledHeatsink, filterEnabledJumpjet, tonnage, filterEnabledUpgrade, this.filteringMechParts));
			this.ListView.ListViewItemFilter = this.inventoryFilterBuilder.ToPipeline();
			this.ListView.Refresh();
			this.ListView.ScrollToTop();
		}

		/// <summary>
		/// Null names compare as empty strings. Equal names fall back to comparing ids, so rows
		/// with the same name keep a fixed order; the ids themselves are not null-checked.
		/// </summary>
		private int SortBy_Name(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int order = 0;
			string nameA = a.GetName();
			string nameB = b.GetName();
			if (nameA == null)
			{
				nameA = "";
			}
			if (nameB == null)
			{
				nameB = "";
			}
			order = nameA.CompareTo(nameB);
			if (order == 0)
			{
				string idA = a.GetId();
				string idB = b.GetId();
				order = idA.CompareTo(idB);
			}
			return order;
		}

		/// <summary>
		/// Ascending order. Two mechs compare by chassis tonnage and two components by their own
		/// tonnage; a mixed pair, or a pair missing both definitions, counts as equal.
		/// </summary>
		private int SortBy_Tonnage(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int result = 0;
			if (a.mechDef != null && b.mechDef != null)
			{
				result = a.mechDef.Chassis.Tonnage.CompareTo(b.mechDef.Chassis.Tonnage);
			}
			else if (a.componentDef != null && b.componentDef != null)
			{
				result = a.componentDef.Tonnage.CompareTo(b.componentDef.Tonnage);
			}
			return result;
		}

		/// <summary>
		/// Descending order, comparing b to a: a three-slot item sorts ahead of a one-slot item. A
		/// pair without component definitions counts as equal.
		/// </summary>
		private int SortBy_Slots(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int result = 0;
			if (a.componentDef != null && b.componentDef != null)
			{
				result = b.componentDef.InventorySize.CompareTo(a.componentDef.InventorySize);
			}
			return result;
		}

		/// <summary>
		/// Weapons come before non-weapons, and two non-weapons are ordered by name. Among weapons,
		/// damage per firing is Damage times ShotsWhenFired, highest first: 5 damage with 4 shots
		/// gives 20 and comes ahead of 15 damage with 1 shot.
		/// </summary>
		private int SortBy_Damage(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			WeaponDef weaponA = a.weaponDef;
			WeaponDef weaponB = b.weaponDef;
			if (weaponA == null || weaponB == null)
			{
				if (weaponA != null)
				{
					return -1;
				}
				if (weaponB != null)
				{
					return 1;
				}
				return a.GetName().CompareTo(b.GetName());
			}
			float damageA = weaponA.Damage * weaponA.ShotsWhenFired;
			float damageB = weaponB.Damage * weaponB.ShotsWhenFired;
			return damageB.CompareTo(damageA);
		}

		/// <summary>
		/// Same weapon-first rule as the damage sort, with longer MaxRange first among weapons.
		/// </summary>
		private int SortBy_Range(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			WeaponDef weaponA = a.weaponDef;
			WeaponDef weaponB = b.weaponDef;
			if (weaponA == null || weaponB == null)
			{
				if (weaponA != null)
				{
					return -1;
				}
				if (weaponB != null)
				{
					return 1;
				}
				return a.GetName().CompareTo(b.GetName());
			}
			return weaponB.MaxRange.CompareTo(weaponA.MaxRange);
		}

		/// <summary>
		/// Same weapon-first rule, with higher HeatGenerated first among weapons.
		/// </summary>
		private int SortBy_HeatGenerated(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			WeaponDef weaponA = a.weaponDef;
			WeaponDef weaponB = b.weaponDef;
			if (weaponA == null || weaponB == null)
			{
				if (weaponA != null)
				{
					return -1;
				}
				if (weaponB != null)
				{
					return 1;
				}
				return a.GetName().CompareTo(b.GetName());
			}
			return weaponB.HeatGenerated.CompareTo(weaponA.HeatGenerated);
		}

		/// <summary>
		/// Descending order, with the higher value from GetCBillValue first, for every kind of row.
		/// </summary>
		private int SortBy_Cost(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int valueA = a.GetCBillValue();
			int valueB = b.GetCBillValue();
			return valueB.CompareTo(valueA);
		}

		/// <summary>
		/// Weapons come first, ordered by ascending WeaponCategoryValue; a pair of non-weapons is
		/// ordered by its item type enum value.
		/// </summary>
		private int SortBy_Type(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			WeaponDef weaponA = a.weaponDef;
			WeaponDef weaponB = b.weaponDef;
			if (weaponA == null || weaponB == null)
			{
				if (weaponA != null)
				{
					return -1;
				}
				if (weaponB != null)
				{
					return 1;
				}
				return a.GetItemType().CompareTo(b.GetItemType());
			}
			return weaponA.WeaponCategoryValue.CompareTo(weaponB.WeaponCategoryValue);
		}

		/// <summary>
		/// Ascending salvage sort value. Ties go to SortBy_Name with the arguments swapped, so tied
		/// names run in reverse: B comes before A. A pair where either side lacks a salvageDef
		/// counts as equal.
		/// </summary>
		private int SortBy_SalvageTypeThenName(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int result = 0;
			if (a.salvageDef != null && b.salvageDef != null)
			{
				int sortValA = a.salvageDef.GetSalvageSortVal();
				int sortValB = b.salvageDef.GetSalvageSortVal();
				result = sortValA.CompareTo(sortValB);
				if (result == 0)
				{
					return SortBy_Name(b, a);
				}
				return result;
			}
			return result;
		}

		/// <summary>
		/// Descending shop sort value, because b is compared to a; ties are broken by ascending
		/// name. A pair where either side lacks a shopDefItem counts as equal.
		/// </summary>
		private int SortBy_ShopTypeThenName(InventoryDataObject_BASE a, InventoryDataObject_BASE b)
		{
			int result = 0;
			if (a.shopDefItem != null && b.shopDefItem != null)
			{
				int shopDefSortVal = a.shopDefItem.GetShopDefSortVal();
				result = b.shopDefItem.GetShopDefSortVal().CompareTo(shopDefSortVal);
				if (result == 0)
				{
					return SortBy_Name(a, b);
				}
				return result;
			}
			return result;
		}

		/// <summary>
		/// The choice comes from the data of the option selected in the dropdown, not from val.
		/// Each branch sets the comparer given to the list view, the matching comparison and the
		/// invertSort flag. A string that matches no branch keeps the previous sort and applies it
		/// again.
		/// </summary>
		public void SetSorting(int val)
		{
			string text = filterDropdown.options[filterDropdown.value].data.ToString();
			if (text == "Name")
			{
				NaturalStringComparer naturalStringComparer = new NaturalStringComparer();
				currentListItemSorter = naturalStringComparer;
				currentSort = SortBy_Name;
				invertSort = true;
			}
			else if (text == "Type")
			{
				TypeComparer typeComparer = new TypeComparer();
				currentListItemSorter = typeComparer;
				currentSort = SortBy_Type;
				invertSort = true;
			}
			else if (text == "Damage")
			{
				DamageComparer damageComparer = new DamageComparer();
				currentListItemSorter = damageComparer;
				currentSort = SortBy_Damage;
				invertSort = false;
			}
			else if (text == "Tonnage")
			{
				TonnageComparer tonnageComparer = new TonnageComparer();
				currentListItemSorter = tonnageComparer;
				currentSort = SortBy_Tonnage;
				invertSort = false;
			}
			else if (text == "Slots")
			{
				currentListItemSorter = new SlotsCompare();
				currentSort = SortBy_Slots;
				invertSort = false;
			}
			else if (text == "Range")
			{
				currentListItemSorter = new RangeComparer();
				currentSort = SortBy_Range;
				invertSort = false;
			}
			else if (text == "Heat")
			{
				currentListItemSorter = new HeatGeneratedComparer();
				currentSort = SortBy_HeatGenerated;
				invertSort = false;
			}
			else if (text == "Cost")
			{
				currentListItemSorter = new CostComparer();
				currentSort = SortBy_Cost;
				invertSort = false;
			}
			ApplySorting();
		}

		/// <summary>
		/// Salvage sort: the list view gets the salvage-type-then-name comparer, and the order is
		/// applied at once.
		/// </summary>
		public void SetSortBySalvageType()
		{
			SalvageTypeThenNameComparer salvageTypeThenNameComparer = new SalvageTypeThenNameComparer();
			currentListItemSorter = salvageTypeThenNameComparer;
			currentSort = SortBy_SalvageTypeThenName;
			invertSort = false;
			ApplySorting();
		}

		public void SetSortByShopDefType()
		{
			ShopTypeThenNameComparer shopTypeThenNameComparer = new ShopTypeThenNameComparer();
			currentListItemSorter = shopTypeThenNameComparer;
			currentSort = SortBy_ShopTypeThenName;
			invertSort = true;
			ApplySorting();
		}

		/// <summary>
		/// The list view gets InventoryTypeThenNameComparer, while currentSort holds the salvage
		/// comparison.
		/// </summary>
		public void SetSortByInventoryType()
		{
			InventoryTypeThenNameComparer inventoryTypeThenNameComparer = new InventoryTypeThenNameComparer();
			currentListItemSorter = inventoryTypeThenNameComparer;
			currentSort = SortBy_SalvageTypeThenName;
			invertSort = false;
			ApplySorting();
		}

		/// <summary>
		/// currentSort only decides whether sorting runs; the list view sorts with
		/// currentListItemSorter.
		/// </summary>
		public void ApplySorting()
		{
			if (currentSort == null)
			{
				return;
			}
			ListView.ListViewItemSorter = currentListItemSorter;
			ListView.Sort();
		}

		/// <summary>
		/// Set with each sort choice by SetSorting and the SetSortBy methods, and flipped by
		/// InvertSort.
		/// </summary>
		private bool invertSort = true;

		/// <summary>
		/// Flips invertSort and sorts the list again.
		/// </summary>
		public void InvertSort()
		{
			invertSort = !invertSort;
			ApplySorting();
		}
	}
}
