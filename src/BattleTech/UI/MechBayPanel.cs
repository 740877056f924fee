using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    /// <summary>
    /// The sim game's mech bay: the bay rows of active mechs, the storage list of chassis, the
    /// selected mech's info, the paint and skin selectors, and the mech lab opened from it.
    /// Mech cards dragged onto a bay slot are readied (chassis) or moved (mechs) there.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechBay-Screen")]
    public class MechBayPanel : UIModule, IMechLabParent
    {
        // The storage list's own card (its widget's default), which shows a chassis' parts and count.
        public const string CHASSIS_ELEMENT_PREFAB = "uixPrfPanl_storageMechUnit-Element";

        [SerializeField]
        private MechBayRowGroupWidget bayGroupWidget;
        [SerializeField]
        private MechBayMechStorageWidget storageWidget;
        [SerializeField]
        private MechBayMechInfoWidget mechInfoWidget;
        [SerializeField]
        private MechPaintPatternSelectorWidget paintSelector;
        [SerializeField]
        private MechSkinSelectorWidget skinSelector;

        /// <summary>The mech lab while it is open on a mech of this bay, else null (the bay room reads it so).</summary>
        public MechLabPanel mechLab;
        /// <summary>The open mech's unfinished order when the lab opened, and what had been paid for it.</summary>
        private WorkOrderEntry_MechLab openOrder;
        private List<WorkOrderEntry> openOrderTasks;
        private int openOrderPaid;

        private SimGameState sim;
        private List<MechComponentRef> inventory;
        private MechBayMechUnitElement selectedMech;
        private IMechLabDraggableItem dragItem;
        private bool initialized;

        public MechLabDropTargetType dropTargetType
        {
            get { return MechLabDropTargetType.MechBay; }
        }

        public IMechLabDraggableItem DragItem
        {
            get { return this.dragItem; }
        }

        public IMechLabDropTarget ParentDropTarget
        {
            get { return this; }
        }

        public bool Initialized
        {
            get { return this.initialized; }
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

        public DataManager dataManager
        {
            get { return this.sim != null ? this.sim.DataManager : LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager; }
        }

        /// <summary>
        /// Hooks up the selectors. The mech lab is held only while it is open: the sim game reads a held lab as open.
        /// </summary>
        public void Init(SimGameState sim)
        {
            this.sim = sim;
            if (this.paintSelector != null)
            {
                this.paintSelector.Init(this);
            }
            if (this.skinSelector != null)
            {
                this.skinSelector.Init(this, sim.DataManager);
            }
        }

        /// <summary>
        /// Fills the bays and the chassis storage, keeping the selection when its slot still
        /// holds a mech, else selecting the first occupied bay.
        /// </summary>
        public void SetData(List<MechComponentRef> inventory)
        {
            this.inventory = inventory;
            int selectedSlot = this.selectedMech != null ? this.selectedMech.baySlot : -1;
            this.bayGroupWidget.SetData(this, this.sim);
            if (this.storageWidget != null)
            {
                this.storageWidget.SetData(this, this.sim.DataManager, CHASSIS_ELEMENT_PREFAB, false, false, MechLabDraggableItemType.Chassis);
                // The first fill shows every weight class; later fills keep the player's filter.
                this.storageWidget.InitInventory(this.sim.GetAllInventoryMechDefs(false), !this.initialized);
            }
            MechBayMechUnitElement element = selectedSlot >= 0 ? this.bayGroupWidget.GetMechUnitForSlot(selectedSlot) : null;
            if (element == null || element.MechDef == null)
            {
                element = this.bayGroupWidget.GetFirstOccupiedBaySlot();
            }
            this.SelectMech(element);
            this.initialized = true;
        }

        private void SelectMech(MechBayMechUnitElement element)
        {
            this.selectedMech = element;
            this.ReselectMech(true, null);
        }

        /// <summary>
        /// Shows the selected mech again. A def passed in (a new skin) replaces the selected
        /// card's def first; refreshPrefab reloads the mech model in the bay room.
        /// </summary>
        public void ReselectMech(bool refreshPrefab, MechDef def)
        {
            if (def != null && this.selectedMech != null)
            {
                this.selectedMech.UpdateMechDef(def);
            }
            MechDef mechDef = this.selectedMech != null ? this.selectedMech.MechDef : null;
            if (this.mechInfoWidget != null)
            {
                this.mechInfoWidget.SetData(this.sim, this, this.dataManager, this.selectedMech, true, true);
            }
            if (this.skinSelector != null)
            {
                this.skinSelector.TryShow(mechDef);
            }
            if (mechDef == null)
            {
                this.sim.RoomManager.MechBayRoom.RemoveMech();
                return;
            }
            if (refreshPrefab)
            {
                this.sim.RoomManager.MechBayRoom.LoadMech(mechDef, 0.5f, false, true);
            }
            this.RefreshPaintSelector();
        }

        /// <summary>
        /// The refit and repair buttons: the selected mech in the mech lab, with the stored parts to fit and its
        /// unfinished work order (if any) to go on with.
        /// </summary>
        public void OnMechLabClicked()
        {
            MechDef mech = this.selectedMech != null ? this.selectedMech.MechDef : null;
            if (mech == null || this.mechLab != null)
            {
                return;
            }
            this.openOrder = this.sim.GetWorkOrderEntryForMech(mech);
            this.openOrderTasks = this.openOrder != null ? new List<WorkOrderEntry>(this.openOrder.SubEntries) : new List<WorkOrderEntry>();
            this.openOrderPaid = this.openOrder != null ? this.openOrder.GetCBillCostForIncompleteTasks() : 0;
            this.mechLab = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MechLabPanel>("", true);
            this.mechLab.SetData(mech, this, this.sim, this.sim.GetAllInventoryItemDefs(), this.openOrder, this.OnMechLabConfirmed, this.OnMechLabClosed);
        }

        /// <summary>
        /// The lab's confirmed orders: the parts they fit from storage leave it, their unfinished tasks are paid for
        /// (less what the mech's open order had paid), and they join the mech lab queue, where the techs' days
        /// complete them. The nickname names the mech.
        /// </summary>
        private void OnMechLabConfirmed(List<WorkOrderEntry> orders, string nickname, int openOrderUnfinishedCost)
        {
            MechDef mech = this.mechLab.originalMechDef;
            int cost = -this.openOrderPaid;
            foreach (WorkOrderEntry_MechLab order in orders.OfType<WorkOrderEntry_MechLab>())
            {
                cost += order.GetCBillCostForIncompleteTasks();
                foreach (WorkOrderEntry_InstallComponent install in order.SubEntries.OfType<WorkOrderEntry_InstallComponent>().Where(t => !this.openOrderTasks.Contains(t)))
                {
                    if (install.PreviousLocation == ChassisLocations.None)
                    {
                        this.sim.RemoveItemStat(install.MechComponentID, SimGameState.GetTypeFromComponent(install.ComponentType), install.DamageLevel != ComponentDamageLevel.Functional);
                    }
                }
                if ((order.Type != WorkOrderType.MechLabGeneric || order.SubEntryCount > 0) && !this.sim.MechLabQueue.Contains(order))
                {
                    this.sim.MechLabQueue.Add(order);
                    this.sim.RoomManager.AddWorkQueueEntry(order);
                }
            }
            if (this.openOrder != null && this.openOrder.SubEntryCount == 0)
            {
                this.sim.MechLabQueue.Remove(this.openOrder);
                this.sim.RoomManager.RefreshTimeline();
            }
            this.sim.AddFunds(-cost, "MechLab", true);
            if (!string.IsNullOrEmpty(nickname) && nickname != mech.Description.Name)
            {
                mech.RenameMech(nickname);
            }
        }

        private void OnMechLabClosed()
        {
            this.mechLab = null;
            this.openOrder = null;
            this.SetData(this.sim.GetAllInventoryItemDefs());
        }

        public void EnterMechView(int cameraIndex)
        {
            this.sim.CameraController.EnterMechView(cameraIndex);
        }

        public string GetPaintSelectorSelection()
        {
            return this.paintSelector != null ? this.paintSelector.GetSelection() : string.Empty;
        }

        /// <summary>
        /// Paint applies only once a mech model is loaded in the bay.
        /// </summary>
        public void RefreshPaintSelector()
        {
            if (this.paintSelector == null || this.sim == null || this.sim.RoomManager.MechBayRoom.LoadedMechObject == null)
            {
                return;
            }
            this.paintSelector.SetAllowInput(true);
            MechRepresentationSimGame mechRep = this.sim.RoomManager.MechBayRoom.LoadedMechObject.GetComponent<MechRepresentationSimGame>();
            this.paintSelector.TryShow(mechRep);
        }

        /// <summary>
        /// A card dropped on a free bay slot: a chassis card is readied there, an active mech is
        /// moved there. Returns whether anything changed.
        /// </summary>
        public bool DropOnBaySlot(int baySlot)
        {
            IMechLabDraggableItem item = this.dragItem;
            this.dragItem = null;
            if (item == null || this.sim == null || baySlot < 0 || baySlot >= this.sim.GetMaxActiveMechs() || this.sim.ActiveMechs.ContainsKey(baySlot) || this.sim.ReadyingMechs.ContainsKey(baySlot))
            {
                return false;
            }
            if (item is MechBayChassisUnitElement && item.ChassisDef != null)
            {
                this.sim.ReadyMech(baySlot, item.ChassisDef.Description.Id);
            }
            else if (item is MechBayMechUnitElement element && element.MechDef != null && this.sim.ActiveMechs.ContainsKey(element.baySlot))
            {
                this.sim.ActiveMechs.Remove(element.baySlot);
                this.sim.ActiveMechs[baySlot] = element.MechDef;
            }
            else
            {
                return false;
            }
            item.HandledDrop = true;
            this.SetData(this.inventory);
            return true;
        }

        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            return false;
        }

        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            return false;
        }

        /// <summary>
        /// Cards in the bays and storage report grabs here, so the bay slot they are dropped on
        /// knows what was dragged.
        /// </summary>
        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            this.dragItem = item;
            return true;
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        /// <summary>
        /// A drop outside any bay slot cancels the drag.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            this.dragItem = null;
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            MechBayMechUnitElement element = item as MechBayMechUnitElement;
            if (element != null && element.MechDef != null)
            {
                this.SelectMech(element);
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
            if (!hasFocus)
            {
                this.dragItem = null;
            }
        }

        public override void OnPooled()
        {
            this.selectedMech = null;
            this.dragItem = null;
            this.initialized = false;
            base.OnPooled();
        }
    }
}
