/*
 * Lists stored mechs or chassis as pooled, draggable tiles under itemListParent, tracks them in
 * the inventory list, and lets the player narrow the list by weight class and stock status.
 * SetData must run first: it stores the parent drop target, data manager and prefab name that
 * later calls use, and it empties any earlier list. InitInventory then builds one tile per MechDef
 * or ChassisDef, filters and sorts them, while OnAddItem and OnRemoveItem keep the list in step as
 * tiles are dragged in and out. Drag, hover, click and drop events are passed on to the parent
 * target.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechStorage-Widget")]
    public class MechBayMechStorageWidget : UIModule, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
    {
        /// <summary>
        /// Receives the forwarded drag, hover and click events; DragItem, IsSimGame and Sim are all
        /// read through it, so none of them work before SetData.
        /// </summary>
        private IMechLabDropTarget parentDropTarget;

        [SerializeField]
        private Transform itemListParent;

        /// <summary>
        /// The same name is used both to take tiles from the data manager's pool and to return them
        /// to it.
        /// </summary>
        private string itemPrefabName = "uixPrfPanl_storageMechUnit-Element";

        /// <summary>
        /// Kept in the order SetSorting produces; ApplySort derives the on-screen order of the
        /// tiles from it.
        /// </summary>
        public List<IMechLabDraggableItem> inventory = new List<IMechLabDraggableItem>();

        [SerializeField]
        public ZENVORIARadioSet filtersRatioSet;
        [SerializeField]
        public ZENVORIARadioSet listRadioSet;
        [SerializeField]
        private ZENVORIA_Dropdown filterDropdown;
        /// <summary>
        /// When false, the stock toggle is hidden and ApplyFiltering ignores filterEnabledStock.
        /// </summary>
        private bool useStockFilter;

        /// <summary>
        /// Set together by the Filter_Weight methods: either all four are on or exactly one is.
        /// </summary>
        private bool filterEnabledLight;
        private bool filterEnabledMedium;
        private bool filterEnabledHeavy;
        private bool filterEnabledAssault;
        /// <summary>
        /// When false, stock mechs (those without the "unit_custom" tag) are hidden; custom mechs
        /// and chassis tiles are not affected.
        /// </summary>
        private bool filterEnabledStock;

        [SerializeField]
        private HBSDOTweenToggle WeightAllToggleObj;

        [SerializeField]
        private HBSDOTweenToggle WeightLightToggleObj;

        [SerializeField]
        private HBSDOTweenToggle WeightMediumToggleObj;

        [SerializeField]
        private HBSDOTweenToggle WeightHeavyToggleObj;

        [SerializeField]
        private HBSDOTweenToggle WeightAssaultToggleObj;

        [SerializeField]
        private HBSDOTweenToggle StockToggleObj;

        private BattleTech.Data.DataManager dataManager;

        /// <summary>
        /// Set in SetData; when false, OnRemoveItem keeps tiles in the list.
        /// </summary>
        private bool allowRemovingItems;

        private bool initialized;

        public IMechLabDraggableItem DragItem => ParentDropTarget.DragItem;

        public IMechLabDropTarget ParentDropTarget => this.parentDropTarget;

        /// <summary>
        /// Must be called before either InitInventory overload, because both use the data manager,
        /// prefab name and parent stored here.
        /// </summary>
        public void SetData(IMechLabDropTarget dropTarget, BattleTech.Data.DataManager dataManager, string itemPrefabName, bool allowRemovingItems, bool useStockFilter, MechLabDraggableItemType inventoryType)
        {
            this.parentDropTarget = dropTarget;
            this.dataManager = dataManager;
            this.itemPrefabName = itemPrefabName;
            this.allowRemovingItems = allowRemovingItems;

            this.useStockFilter = useStockFilter;
            // The stock toggle is shown only when stock filtering is in use.
            StockToggleObj.gameObject.SetActive(useStockFilter);

            // Tiles left from an earlier use are pooled here, under the prefab name just assigned.
            ClearInventory();
        }

        /// <summary>
        /// Returns every tile to the pool and leaves both the inventory and the list radio set
        /// empty.
        /// </summary>
        public void ClearInventory()
        {
            // The radio set is reset before its tiles are pooled, and its button list is cleared
            // only afterwards.
            listRadioSet.Reset();

            // Always takes index 0 until the list is empty; each tile goes back to the pool under
            // the current itemPrefabName.
            while (inventory.Count > 0)
            {
                var item = inventory[0];
                inventory.RemoveAt(0);

                dataManager.PoolGameObject(itemPrefabName, item.GameObject);
            }

            // Drops the pooled tiles' toggles from the set; InitInventory adds toggles for the new
            // tiles.
            listRadioSet.RadioButtons.Clear();
        }

        /// <summary>
        /// Rebuilds the list from mechDefs. The prefab decides the tile kind: a
        /// LanceLoadoutMechItem is used when the prefab has one, otherwise a MechBayMechUnitElement
        /// is expected.
        /// </summary>
        public void InitInventory(List<MechDef> mechDefs, bool resetFilters )
        {
            ClearInventory();

            foreach (MechDef mechDef in mechDefs)
            {
                GameObject gameObject = dataManager.PooledInstantiate(itemPrefabName, BattleTechResourceType.UIModulePrefabs);

                LanceLoadoutMechItem component = gameObject.GetComponent<LanceLoadoutMechItem>();
                if (component != null)
                {
                    component.SetData(this, dataManager, mechDef, true, true);
                    gameObject.transform.SetParent(itemListParent, false);

                    inventory.Add(component);
                    // Each tile's toggle joins listRadioSet, which ClearInventory later resets and
                    // empties.
                    component.toggleObj.SetParent(listRadioSet);
                }
                else
                {
                    MechBayMechUnitElement baymech = gameObject.GetComponent<MechBayMechUnitElement>();
                    // In MechBayMechUnitElement.SetData parameter order this is bay slot 0, not in
                    // maintenance, fieldable, no warnings, interactive, blocking raycasts, button
                    // enabled.
                    baymech.SetData(this, dataManager, 0, mechDef, false, true, false, true, true, true);
                    gameObject.transform.SetParent(itemListParent, false);

                    inventory.Add(baymech);

                    baymech.toggleObj.SetParent(listRadioSet);
                }
            }

            // A reset turns on all four weight flags and the stock flag, so every tile is shown
            // (Filter_WeightAll applies the filter). Otherwise the flags already set are applied
            // to the new tiles.
            if (resetFilters)
            {
                filtersRatioSet.Reset();
                filterEnabledStock = true;
                Filter_WeightAll();
            }
            else 
            {
                ApplyFiltering();
            }

            // Sorting runs after filtering; it only reorders siblings and does not change which
            // tiles are active.
            SetSorting();
        }

        /// <summary>
        /// Same flow as the MechDef overload, but the prefab must carry a
        /// MechBayChassisUnitElement, which receives the chassis's part count and part maximum plus
        /// how many of its mechs are already owned.
        /// </summary>
        public void InitInventory(List<ChassisDef> chassisDefs, bool resetFilters)
        {
            ClearInventory();

            foreach (ChassisDef chassisDef in chassisDefs)
            {
                GameObject gameObject = dataManager.PooledInstantiate(itemPrefabName, BattleTechResourceType.UIModulePrefabs);
                MechBayChassisUnitElement component = gameObject.GetComponent<MechBayChassisUnitElement>();
                int mechCount = 0;

                // Sim is read through the parent drop target; without a sim game state the owned
                // count stays 0. The count uses the UNDAMAGED_ONLY count type.
                if (Sim != null)
                {
                    mechCount = Sim.GetItemCount(chassisDef.Description.Id, typeof(MechDef), SimGameState.ItemCountType.UNDAMAGED_ONLY);
                }

                component.SetData(this, chassisDef, dataManager, chassisDef.MechPartCount, chassisDef.MechPartMax, mechCount);
                gameObject.transform.SetParent(itemListParent, false);

                component.toggleObj.SetParent(listRadioSet);

                inventory.Add(component);
            }

            if (resetFilters)
            {
                filtersRatioSet.Reset();
                filterEnabledStock = true;
                Filter_WeightAll();
            }
            else
            {
                ApplyFiltering();
            }

            SetSorting();
        }

        /// <summary>
        /// Adds a single mech tile without re-sorting or re-filtering. Returns null when the pooled
        /// prefab has no LanceLoadoutMechItem, and in that case nothing is added to inventory.
        /// </summary>
        public LanceLoadoutMechItem CreateLanceItem(MechDef def )
        {
            GameObject gameObject = this.dataManager.PooledInstantiate(this.itemPrefabName, BattleTechResourceType.UIModulePrefabs);
            LanceLoadoutMechItem component = gameObject.GetComponent<LanceLoadoutMechItem>();
            if (component != null)
            {
                component.SetData(this, this.dataManager, def, true, true);
                gameObject.transform.SetParent(this.itemListParent, false);
                this.inventory.Add(component);
                component.toggleObj.SetParent(this.listRadioSet);
            }

            return component;
        }

        /// <summary>
        /// Returns the first tile, in current list order, whose MechDef id or ChassisDef id equals
        /// id, checking the MechDef id first on each tile. Returns null when no tile matches.
        /// </summary>
        public IMechLabDraggableItem GetInventoryItem(string id)
        {
            foreach (IMechLabDraggableItem item in this.inventory)
            {
                if(item.MechDef != null)
                {
                    if (item.MechDef.Description.Id == id)
                    {
                        return item;
                    }
                }
                if(item.ChassisDef.Description.Id == id)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// A null or empty GUID returns null at once; tiles without a MechDef never match.
        /// </summary>
        public IMechLabDraggableItem GetMechDefByGUID(string GUID)
        {

            if (string.IsNullOrEmpty(GUID)) { return null; }

            foreach (IMechLabDraggableItem item in this.inventory)
            {
                if (item.MechDef != null)
                {
                    if (item.MechDef.GUID == GUID)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public bool Initialized => initialized;
        public bool StackQuantities => false;
        public bool IsSimGame => ParentDropTarget.IsSimGame;
        public SimGameState Sim => ParentDropTarget.Sim;
        public MechLabDropTargetType dropTargetType
        {
            get
            {
                return MechLabDropTargetType.MechList;
            }
        }
        /// <summary>
        /// Accepts only Mech and Chassis items. A LanceLoadoutMechItem whose MechDef GUID already
        /// has a tile here is not added a second time: the existing tile is marked available again
        /// and false is returned. Any other accepted item is reparented to this list, given this
        /// widget as DropParent, and the list is re-sorted.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            if (item.ItemType != MechLabDraggableItemType.Mech && item.ItemType != MechLabDraggableItemType.Chassis)
            {
                return false;
            }

            LanceLoadoutMechItem component = item as LanceLoadoutMechItem;

            foreach (IMechLabDraggableItem inventoryItem in inventory)
            {
                LanceLoadoutMechItem invmech = inventoryItem as LanceLoadoutMechItem;
                if (component != null && invmech != null && component.MechDef.GUID == invmech.MechDef.GUID)
                {
                    invmech.SetAvailable(true);
                    return false;
                }
            }

            if (component != null)
            {
                component.ShowFullData(false);
            
            }

            inventory.Add(item);
            item.DropParent = this;
            item.GameObject.transform.SetParent(this.itemListParent, false);
            // SetParent with worldPositionStays false keeps the local scale the tile had under its
            // previous parent, so the scale is reset to one.
            item.GameObject.transform.localScale = Vector3.one;
            SetSorting();

            return true;
        }

        /// <summary>
        /// When removal is not allowed, the tile stays in the list and false is returned. A
        /// LanceLoadoutMechItem is marked unavailable only when the parent is a
        /// LanceConfiguratorPanel with allowDuplicateMechs off; OnAddItem marks it available again
        /// when the same GUID is dropped back. Any other parent leaves adm true, so the tile is
        /// left as it is.
        /// </summary>
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            if (!allowRemovingItems)
            {
                LanceLoadoutMechItem component = item as LanceLoadoutMechItem;
                if( component != null )
                {
                    bool adm = true;
                    LanceConfiguratorPanel lancep = ParentDropTarget as LanceConfiguratorPanel;
                    
                    if (lancep != null)
                    {
                        adm = lancep.allowDuplicateMechs;
                    }
                    if (!adm)
                    {
                        component.SetAvailable(false);
                    }
                }

                return false;
            }

            // When removal is allowed, the tile leaves the list and the rest are re-sorted; its
            // GameObject is not pooled here.
            inventory.Remove(item);
            SetSorting();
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
            ParentDropTarget.OnDrag(eventData);
        }

        /// <summary>
        /// A drop is passed on only after the parent reports Initialized; until then it is ignored.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (parentDropTarget.Initialized)
            {
                parentDropTarget.OnMechLabDrop(eventData, addToType);
            }
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
            parentDropTarget.OrderItemRepair(item);
        }

        /// <summary>
        /// Unlike the grab and hover methods, the two click methods check for a missing parent, so
        /// clicks before SetData are ignored.
        /// </summary>
        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            if (this.parentDropTarget != null)
            {
                this.parentDropTarget.OnButtonClicked(item);
            }
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            if (ParentDropTarget != null)
            {
                ParentDropTarget.OnButtonDoubleClicked(item);
            }
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
        }

        /// <summary>
        /// Unity calls this when the application gains or loses focus.
        /// </summary>
        public void OnApplicationFocus(bool focus)
        {
                this.ApplicationFocusChange(focus);
        }
        /// <summary>
        /// If the parent's current drag item came from a MechList target, a focus change ends the
        /// drag as a drop on this list, with null event data, through OnDrop and OnMechLabDrop.
        /// </summary>
        public void ApplicationFocusChange(bool isFocus)
        {
            if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType)
            {
                this.OnDrop(null);
            }
        }

        /// <summary>
        /// Unity's drop entry point; the drop is always reported with the MechList target type.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            OnMechLabDrop(eventData, MechLabDropTargetType.MechList);
        }
        /// <summary>
        /// Pointer down, enter, exit and up are received through the implemented interfaces but do
        /// nothing.
        /// </summary>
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
        /// Each Filter_Weight method sets all four weight flags and reapplies filtering at once;
        /// the stock flag keeps its value.
        /// </summary>
        public void Filter_WeightAll()
        {
            filterEnabledLight = true;
            filterEnabledMedium = true;
            filterEnabledHeavy = true;
            filterEnabledAssault = true;
            ApplyFiltering();
        }

        public void Filter_WeightLight()
        {
            filterEnabledLight = true;
            filterEnabledMedium = false;
            filterEnabledHeavy = false;
            filterEnabledAssault = false;
            ApplyFiltering();
        }

        public void Filter_WeightMedium()
        {
            filterEnabledLight = false;
            filterEnabledMedium = true;
            filterEnabledHeavy = false;
            filterEnabledAssault = false;
            ApplyFiltering();
        }

        public void Filter_WeightHeavy()
        {
            filterEnabledLight = false;
            filterEnabledMedium = false;
            filterEnabledHeavy = true;
            filterEnabledAssault = false;
            ApplyFiltering();
        }

        public void Filter_WeightAssault()
        {
            filterEnabledLight = false;
            filterEnabledMedium = false;
            filterEnabledHeavy = false;
            filterEnabledAssault = true;
            ApplyFiltering();
        }

        /// <summary>
        /// Flips the stock flag, shows the new value on the toggle's state, and refilters.
        /// </summary>
        public void Filter_Stock()
        {
            filterEnabledStock = !filterEnabledStock;
            StockToggleObj.SetState(filterEnabledStock ? ButtonState.Enabled : ButtonState.Disabled, false);
            ApplyFiltering();
        }

        /// <summary>
        /// Only sets tiles active or inactive; no tile is removed, so the inventory and its order
        /// stay the same. A tile is shown when the flag for its chassis weight class is on. Then,
        /// if stock filtering is in use, a shown stock mech (a MechDef without the "unit_custom"
        /// tag) follows filterEnabledStock. Example: with Heavy selected and stock off, a stock
        /// heavy is hidden, a custom heavy is shown, and any medium is hidden.
        /// </summary>
        private void ApplyFiltering()
        {
            for (int i = 0; i < inventory.Count; i++)
            {
                IMechLabDraggableItem item = inventory[i];
                bool shouldShow = false;
                // Reads ChassisDef on every tile; a tile whose class matches none of the enabled
                // flags stays hidden.
                if (item.ChassisDef.weightClass == WeightClass.LIGHT && filterEnabledLight)
                {
                    shouldShow = true;
                }
                if (item.ChassisDef.weightClass == WeightClass.MEDIUM && filterEnabledMedium)
                {
                    shouldShow = true;
                }
                if (item.ChassisDef.weightClass == WeightClass.HEAVY && filterEnabledHeavy)
                {
                    shouldShow = true;
                }
                if (item.ChassisDef.weightClass == WeightClass.ASSAULT && filterEnabledAssault)
                {
                    shouldShow = true;
                }
                if (useStockFilter && item.MechDef != null && shouldShow && !item.MechDef.MechTags.Contains("unit_custom"))
                {
                    shouldShow = filterEnabledStock;
                }
                item.GameObject.SetActive(shouldShow);
            }
        }

        /// <summary>
        /// Sorts by tonnage and then by name, then updates the sibling order to match.
        /// </summary>
        public void SetSorting()
        {
            inventory.Sort(new Comparison<IMechLabDraggableItem>(this.SortBy_TonnageThenName));
            ApplySort();
        }

        /// <summary>
        /// Chassis names are compared b to a, giving descending order, with the mech name as
        /// tie-break when both tiles have a MechDef. A tile without a ChassisDef sorts after one
        /// that has it.
        /// </summary>
        private int SortBy_Name(IMechLabDraggableItem a, IMechLabDraggableItem b)
        {
            if(a.ChassisDef == null)
            {
                return 1;
            }
            if (b.ChassisDef == null)
            {
                return -1;
            }
            int result = b.ChassisDef.Description.Name.CompareTo(a.ChassisDef.Description.Name);
            if (result == 0 && a.MechDef != null && b.MechDef != null )
            {
                result = b.MechDef.Description.Name.CompareTo(a.MechDef.Description.Name);
            }
            return result;
        }

        /// <summary>
        /// Ascending by chassis cost; a tile without a ChassisDef sorts after one that has it.
        /// </summary>
        private int SortBy_Cost(IMechLabDraggableItem a, IMechLabDraggableItem b)
        {
            if (a.ChassisDef == null)
            {
                return 1;
            }
            if (b.ChassisDef == null)
            {
                return -1;
            }
            int result = a.ChassisDef.Description.Cost.CompareTo(b.ChassisDef.Description.Cost);

            return result;
        }
        /// <summary>
        /// Ascending by chassis tonnage; a tile without a ChassisDef sorts after one that has it.
        /// </summary>
        private int SortBy_Tonnage(IMechLabDraggableItem a, IMechLabDraggableItem b)
        {
            if (a.ChassisDef == null)
            {
                return 1;
            }
            if (b.ChassisDef == null)
            {
                return -1;
            }
            int result = a.ChassisDef.Tonnage.CompareTo(b.ChassisDef.Tonnage);

            return result;
        }
        /// <summary>
        /// Tonnage ascending, then chassis name descending, then mech name descending. Example: 50t
        /// "Bravo", 50t "Alpha" and 20t "Zulu" sort as Zulu, Bravo, Alpha, and ApplySort then shows
        /// them as Alpha, Bravo, Zulu.
        /// </summary>
        private int SortBy_TonnageThenName(IMechLabDraggableItem a, IMechLabDraggableItem b)
        {
            if (a.ChassisDef == null)
            {
                return 1;
            }
            if (b.ChassisDef == null)
            {
                return -1;
            }
            int result = a.ChassisDef.Tonnage.CompareTo(b.ChassisDef.Tonnage);
            if (result != 0)
            {
                return result;
            }

            int nameOrder = b.ChassisDef.Description.Name.CompareTo(a.ChassisDef.Description.Name);
            if (nameOrder == 0 && a.MechDef != null && b.MechDef != null)
            {
                nameOrder = b.MechDef.Description.Name.CompareTo(a.MechDef.Description.Name);
            }

            return nameOrder;
        }

        /// <summary>
        /// Walks the sorted list and moves each tile to the first sibling slot, so the last list
        /// entry ends up on top and the display is the list reversed: heaviest first, names
        /// ascending within a tonnage. Any other children of itemListParent end up after the tiles.
        /// </summary>
        private void ApplySort()
        {
            bool sortReverse = false;
            for (int i = 0; i < inventory.Count; i++)
            {
                if (sortReverse)
                {
                    inventory[i].GameObject.transform.SetAsLastSibling();
                }
                else
                {
                    inventory[i].GameObject.transform.SetAsFirstSibling();
                }
            }
        }
    }
}
