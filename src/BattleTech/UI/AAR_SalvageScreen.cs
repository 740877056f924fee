/*
 * Runs the after-action salvage step. InitializeData binds the screen to the contract, taken from
 * combat when a combat exists and from the simulation otherwise, and initializes the selection
 * list, the chosen box and the agreement widget. BeginSalvageScreen then builds one item per
 * salvage unit and either confirms at once or waits for the player. While the player picks, this
 * screen holds the single item being dragged and routes every drop through OnMechLabDrop and
 * AddItemToLocation. SalvageConfirmed hands the priority picks to the contract, moves the
 * contract's results into leftovers and locks the boxes. OnCompleted finishes the contract,
 * returns to the simulation and pools every controller recorded in AllSalvageControllers.
 */
using BattleTech.Data;
using BattleTech.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_AA_Salvage-Screen")]
    public class AAR_SalvageScreen : UIModule, IMechLabDropTarget, IDropHandler
    {
        /// <summary>
        /// The same prefab name is used to instantiate component slot elements and to return a
        /// dropped-but-unplaced item's object to the DataManager pool, so both uses must stay in
        /// step.
        /// </summary>
        public static string MECHCOMPONENT_ITEM_PREFAB = "uixPrfPanl_ML_component-Element";
        /// <summary>
        /// Set in InitializeData and read again in OnCompleted, so it must still refer to the same
        /// contract when the screen finishes.
        /// </summary>
        private Contract contract = null;
        /// <summary>
        /// Null until InitializeData runs; IsSimGame, OnAddItem and OnRemoveItem test it, and the
        /// item factories dereference its DataManager.
        /// </summary>
        private SimGameState simState = null;
       
        [SerializeField]
        private AAR_SalvageSelection salvageSelection = null;
        [SerializeField]
        private AAR_SalvageChosen salvageChosen = null;
        [SerializeField]
        private AAR_SalvageAgreementWidget salvageAgreement;
        [SerializeField]
        private HBSDOTweenButton CompleteButton = null;
        [SerializeField]
        private TMProWrapper.LocalizableText SalvageValueText = null;

        // -- other --
        private MissionResults missionResultParent = null;

        // -- everything available --
        private List<ListElementController_BASE_NotListView> AllSalvageControllers = null;

        // -- dragging and dropping things
        private InventoryItemElement_NotListView dragItem = null;
        /// <summary>
        /// The item the grab started on; when a stack is split this differs from dragItem, and
        /// ClearDragItem flags it HandledDrop.
        /// </summary>
        private IMechLabDraggableItem originalDragEventItem;

        public MechLabDropTargetType dropTargetType => MechLabDropTargetType.SalvageScreen;
        public IMechLabDropTarget ParentDropTarget => this;
        public IMechLabDraggableItem DragItem => dragItem;

        /// <summary>
        /// Ends the current drag by dropping both references; with clearOriginalItem true the
        /// grabbed item is first flagged HandledDrop. OnMechLabDrop always passes true.
        /// </summary>
        public void ClearDragItem(bool clearOriginalItem)
        {
            if (originalDragEventItem != null && clearOriginalItem)
            {
                originalDragEventItem.HandledDrop = true;
            }
            dragItem = null;
            originalDragEventItem = null;
        }

        public bool IsSimGame
        {
            get
            {
                return simState != null;
            }
        }

        public SimGameState Sim
        {
            get
            {
                return simState;
            }
        }

        /// <summary>
        /// True only from BeginSalvageScreen until OnCompleted; grab, drop, add and remove all
        /// refuse while it is false.
        /// </summary>
        public bool Initialized { get; private set; }
        public bool Modified { get; private set; }

        /// <summary>
        /// This screen never splits stacks itself; OnItemGrab reads this flag from the grabbed
        /// item's parent, not from the screen.
        /// </summary>
        public bool StackQuantities => false;

        /// <summary>
        /// One per salvage unit created by CalculateAndAddAvailableSalvage; for example, defs with
        /// Count 3 and Count 2 give 5.
        /// </summary>
        private int totalSalvageMadeAvailable = 0;
        public int TotalSalvageMadeAvailable => totalSalvageMadeAvailable;

        /// <summary>
        /// Must run before BeginSalvageScreen. A fresh controller list is made here, so counts
        /// taken later start from zero.
        /// </summary>
        public void InitializeData(MissionResults mission)
        {
            simState = UnityGameInstance.BattleTechGame.Simulation;
            missionResultParent = mission;

            GameInstance gi = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game;

            if (gi.Combat != null)
            {
                contract = gi.Combat.ActiveContract;
            }
            else
            {
                contract = gi.Simulation.SimulatedContract;
            }

            // Get our lists together
            AllSalvageControllers = new List<ListElementController_BASE_NotListView>();

            // Hide, don't use SetVisible so we are able to accept drag drop events
            Visible = false;

            // Init the two boxes
            salvageSelection.Init(this, simState);
            // Only the chosen box receives the contract; the selection list gets just the screen
            // and sim state.
            salvageChosen.Init(this, simState, contract);
            salvageAgreement.Init(contract);
        }

        /// <summary>
        /// Items are built before Initialized is set, so drags cannot start on a half-filled list.
        /// When there is no salvage or no priority pick, it confirms at once and returns.
        /// </summary>
        public void BeginSalvageScreen()
        {
            // Show, don't use SetVisible so we are able to accept drag drop events
            Visible = true;

            FillInData();

            CalculateAndAddAvailableSalvage();

            Initialized = true;

            // Stays disabled until SalvageConfirmed enables it, so the player cannot finish before
            // salvage is settled.
            CompleteButton.SetState(ButtonState.Disabled);

            // check if no salvage
            if (salvageChosen.TestNoSalvage())
            {
                SalvageConfirmed();
                UpdateSalvageValue();
                return;
            }

            // check and see if the priority items are none. Auto confirm.
            if (salvageChosen.TestNoPriority())
            {
                SalvageConfirmed(); //don't auto present, it could get confusmng.
                UpdateSalvageValue();
                return;
            }

            // In the interactive case, the chosen elements, the selection raycast blocker and the
            // overlay are put into the opposite state to the one SalvageConfirmed sets.
            salvageChosen.TestHaveAllPriority();
            salvageChosen.SetSalvageChosenElementsInteractable(false, false);
            salvageSelection.SetRaycastBlockerActive(false);
            salvageSelection.SetSalvageSelectedOverlayActive(false);
            UpdateSalvageValue();
        }

        public void FillInData()
        {
            salvageAgreement.FillInData();
            salvageChosen.SetInitialText();
        }

        /// <summary>
        /// Only the "Continue" button is handled; any other name is ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Continue")
            {
                OnCompleted();
            }
        }

        /// <summary>
        /// Initialized is cleared first so drag handlers refuse during teardown. The contract is
        /// completed before combat is cleared. The curtain is raised before AttachUX, and
        /// controllers are pooled last, after the parent results screen.
        /// </summary>
        public void OnCompleted()
        {
            Initialized = false;

            Pool(false);
            GameInstance gameInstance = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game;
            
            gameInstance.Simulation.OnCompleteContract(contract);

            if (gameInstance.Combat != null)
            {
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.ClearCombat();
            }

            // Move to Sim or Transitional Loader
            LoadingCurtainForSimGameRestart();

            // Handle attaching UX
            gameInstance.Simulation.AttachUX();
            missionResultParent.Pool(false);

            // kill the widgets
            PoolSalvageControllers();
        }

        /// <summary>
        /// The curtain stays up until the simulation exists, has its UX attached and has its ship
        /// set.
        /// </summary>
        private void LoadingCurtainForSimGameRestart()
        {
            //Do nothing, this is just stop it from throwing scene not loaded exceptions.
            LoadingCurtain.ExecuteWhenVisible(() =>
            {
                return;
            });

            LoadingCurtain.ShowUntil(() => UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.UXAttached && UnityGameInstance.BattleTechGame.Simulation.HasSimShipBeenSet);
        }

        IEnumerator WaitForLoader()
        {
            while (!LevelLoader.CanLoadScene())
                yield return null;
        }

        /// <summary>
        /// Each potential SalvageDef is expanded into the selection inventory, one widget per unit.
        /// StartCoroutine only works on an active object, so sorting is skipped here when the
        /// screen is inactive in the hierarchy.
        /// </summary>
        public void CalculateAndAddAvailableSalvage()
        {
            List<SalvageDef> availableSalvage = contract.GetPotentialSalvage();
                      
            foreach (SalvageDef salvageDef in availableSalvage)
            {
                AddNewSalvageEntryToWidget(salvageDef, salvageSelection.GetInventoryWidget());
            }
          
            //Sort at the end of the frame
            if (gameObject.activeInHierarchy)
                StartCoroutine(EndOfFrameSorting());

            totalSalvageMadeAvailable = AllSalvageControllers.Count;
        }

        /// <summary>
        /// Collects the salvageDef of each priority element, skipping elements that have no
        /// controller or def. FinalizeSalvage then fills contract.SalvageResults. Each result
        /// becomes a leftover in the chosen box and removes one matching element from the selection
        /// list.
        /// </summary>
        public void SalvageConfirmed()
        {
            //Build our potential salvage list for the contract/Finalize salvage
            List<SalvageDef> chosenSalvage = new List<SalvageDef>();

            foreach (InventoryItemElement_NotListView inItemElement in salvageChosen.PriorityInventory)
            {
                ListElementController_BASE_NotListView controller = inItemElement.controller;
                if (controller?.salvageDef != null)
                {
                    chosenSalvage.Add(controller.salvageDef);
                }
            }

            contract.FinalizeSalvage(chosenSalvage);
            
            //Add the left over salvage to the leftover slots
            for (int i = 0; i < contract.SalvageResults.Count; i++)
            {
                SalvageDef salvageDef = contract.SalvageResults[i];
                AddNewSalvageLeftover(salvageDef);
                RemoveFromSalvageSelection(salvageDef);
            }

            //Sort
            salvageSelection.ApplySalvageSorting();
            salvageChosen.ApplySorting();

            // Enabling Complete here is the only way out of the disabled state set in
            // BeginSalvageScreen.
            CompleteButton.SetState(ButtonState.Enabled);

            // Disable salvageChosen dragging (drag out)
            salvageChosen.SetConfirmButtonState(ButtonState.Disabled);
            salvageChosen.SetSalvageChosenElementsInteractable(false, true);
            salvageSelection.SetRaycastBlockerActive(true);
            salvageSelection.SetSalvageSelectedOverlayActive(true);

            UpdateSalvageValue();

            // The chosen box is sorted again after conversion, because the conversion comes after
            // the earlier sort.
            salvageChosen.ConvertToFinalState();
            salvageChosen.ApplySorting();
        }


        public void SetupTextHeaders()
        {
        }

        /// <summary>
        /// A def with Count n yields n controllers of quantity 1; for example, a weapon with Count
        /// 3 becomes three separate widgets. Component types outside the listed sets create
        /// nothing. Every controller is recorded so that PoolSalvageControllers can release it.
        /// </summary>
        public void AddNewSalvageEntryToWidget(SalvageDef salvageDef, IMechLabDropTarget targetWidget)
        {

            DataManager dataManager = simState.DataManager;


            //Make each individual salvage item, then targetWidget Add
            if (salvageDef.ComponentType == ComponentType.Weapon)
            {
                for (int i = 0; i < salvageDef.Count; i++)
                {
                    ListElementController_SalvageWeapon_NotListView com_weapon = new ListElementController_SalvageWeapon_NotListView();
                    com_weapon.InitAndCreate(salvageDef, simState, dataManager, targetWidget, 1);
                    targetWidget.OnAddItem(com_weapon.ItemWidget, false);
                    AllSalvageControllers.Add(com_weapon);
                }
            }
            else if (salvageDef.ComponentType == ComponentType.MechPart)
            {
                for (int i = 0; i < salvageDef.Count; i++)
                {
                    ListElementController_SalvageMechPart_NotListView com_MechPart = new ListElementController_SalvageMechPart_NotListView();
                    com_MechPart.InitAndCreate(salvageDef, simState, dataManager, targetWidget, 1);
                    targetWidget.OnAddItem(com_MechPart.ItemWidget, false);
                    AllSalvageControllers.Add(com_MechPart);
                }
            }
            else if (salvageDef.ComponentType == ComponentType.AmmunitionBox ||
                salvageDef.ComponentType == ComponentType.HeatSink ||
                salvageDef.ComponentType == ComponentType.JumpJet ||
                salvageDef.ComponentType == ComponentType.Upgrade)
            {
                for (int i = 0; i < salvageDef.Count; i++)
                {
                    ListElementController_SalvageGear_NotListView itemController = new ListElementController_SalvageGear_NotListView();
                    itemController.InitAndCreate(salvageDef, simState, dataManager, targetWidget, 1);
                    targetWidget.OnAddItem(itemController.ItemWidget, false);
                    AllSalvageControllers.Add(itemController);
                }
            }
        }

        /// <summary>
        /// Unlike AddNewSalvageEntryToWidget, this creates a single quantity-1 controller whatever
        /// the def's Count is. It has no drop target and goes straight into the chosen box's
        /// leftovers.
        /// </summary>
        public void AddNewSalvageLeftover(SalvageDef salvageDef)
        {
            DataManager dataManager = simState.DataManager;

            //Make each individual salvage item, then targetWidget Add
            if (salvageDef.ComponentType == ComponentType.Weapon)
            {
                ListElementController_SalvageWeapon_NotListView com_weapon = new ListElementController_SalvageWeapon_NotListView();
                com_weapon.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                salvageChosen.AddLeftovers(com_weapon.ItemWidget);
                AllSalvageControllers.Add(com_weapon);
            }
            else if (salvageDef.ComponentType == ComponentType.MechPart)
            {
                ListElementController_SalvageMechPart_NotListView com_MechPart = new ListElementController_SalvageMechPart_NotListView();
                com_MechPart.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                salvageChosen.AddLeftovers(com_MechPart.ItemWidget);
                AllSalvageControllers.Add(com_MechPart);
            }
            else if (salvageDef.ComponentType == ComponentType.AmmunitionBox ||
                salvageDef.ComponentType == ComponentType.HeatSink ||
                salvageDef.ComponentType == ComponentType.JumpJet ||
                salvageDef.ComponentType == ComponentType.Upgrade)
            {
                ListElementController_SalvageGear_NotListView itemController = new ListElementController_SalvageGear_NotListView();
                itemController.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                salvageChosen.AddLeftovers(itemController.ItemWidget);
                AllSalvageControllers.Add(itemController);
            }
        }

        /// <summary>
        /// Matches on Description.Id and removes only the first match, hiding its object. Returning
        /// at once also means the enumeration never continues after the inventory has changed. If
        /// nothing matches, nothing happens.
        /// </summary>
        public void RemoveFromSalvageSelection(SalvageDef salvageDef)
        {
            List<InventoryItemElement_NotListView> salvageInventory = salvageSelection.GetSalvageInventory();
            foreach (InventoryItemElement_NotListView item in salvageInventory)
            {
                if (item.controller != null && item.controller.salvageDef != null && item.controller.salvageDef.Description.Id == salvageDef.Description.Id)
                {
                    salvageSelection.RemoveItemFromInventory(item);
                    item.gameObject.SetActive(false);
                    return;
                }
            }
        }

        //We know how to make a salvage, but the default widget for a singly smart, this method will make a inventoryitemelement for that singular salvagedef of count 1.
        public InventoryItemElement_NotListView GetNewSalvageUnitFromStackForDrag(SalvageDef salvageDef)
        {
            // Every unit made here is recorded in AllSalvageControllers, so a split-off dragged
            // unit is pooled with the rest.
            DataManager dataManager = simState.DataManager;
            if (salvageDef.ComponentType == ComponentType.Weapon)
            {
                ListElementController_SalvageWeapon_NotListView com_weapon = new ListElementController_SalvageWeapon_NotListView();
                com_weapon.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                AllSalvageControllers.Add(com_weapon);
                return com_weapon.ItemWidget;
            }
            else if (salvageDef.ComponentType == ComponentType.MechPart)
            {
                ListElementController_SalvageMechPart_NotListView com_MechPart = new ListElementController_SalvageMechPart_NotListView();
                com_MechPart.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                AllSalvageControllers.Add(com_MechPart);
                return com_MechPart.ItemWidget;
            }
            else if (salvageDef.ComponentType == ComponentType.AmmunitionBox ||
                salvageDef.ComponentType == ComponentType.HeatSink ||
                salvageDef.ComponentType == ComponentType.JumpJet ||
                salvageDef.ComponentType == ComponentType.Upgrade)
            {
                ListElementController_SalvageGear_NotListView itemController = new ListElementController_SalvageGear_NotListView();
                itemController.InitAndCreate(salvageDef, simState, dataManager, null, 1);
                AllSalvageControllers.Add(itemController);
                return itemController.ItemWidget;
            }
            // Null for component types outside the handled sets.
            return null;
        }

        //Another funtion for direct Salvage selection class calling
        public void RemoveFromInventoryList(InventoryItemElement_NotListView item)
        {
            salvageSelection.RemoveItemFromInventory(item);
        }

        /// <summary>
        /// Reads the chosen box's current value and shows it as a C-Bill string.
        /// </summary>
        public void UpdateSalvageValue()
        {
            int salvageValue = salvageChosen.CalculateCurrentSalvageValue();
            SalvageValueText.SetText(SimGameState.GetCBillString(salvageValue));
        }

        /// <summary>
        /// Refuses when the screen is not initialized or when the same item is grabbed again, and
        /// drops any other item already in flight. If the parent stacks and the stack holds more
        /// than one, the stack shrinks by one and a new unit is dragged; for example, a stack of 4
        /// leaves 3 while a quantity-1 copy moves. Otherwise the item leaves its parent and is
        /// dragged itself.
        /// </summary>
        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (!Initialized)
            {
                return false;
            }
            //if we have another item, drop the current one      
            if (item != null && dragItem != null && item.Equals(dragItem))
            {
                return false;
            }
            if (dragItem != null)
            {
                OnDrop(null);
            }
            IMechLabDropTarget originalItemParent = item.DropParent;

            WwiseManager.PostEvent(AudioEventList_ui.ui_sim_object_select);
            InventoryItemElement_NotListView element = item as InventoryItemElement_NotListView;
            if (originalItemParent.StackQuantities && element != null && element.controller != null && element.controller.salvageDef.Count > 1)
            {
                // if quantities are stacked and the item is a stack > 1, create a new salvage that's equal to the one in the stack (stack quantity = count)
                SalvageDef originalSalvage = element.controller.salvageDef;

                //remove one - this now equals the rest of the stack
                element.controller.ModifyQuantity(-1);

                //Setups a totally new item to drag around while the rest sit in the stack
                dragItem = GetNewSalvageUnitFromStackForDrag(originalSalvage);
            }
            else
            {
                // we aren't stacking, set it normally including in inventory widget (and remove from parent, which handles removing it from inventory)
                item.RemoveFromParent();
                dragItem = item as InventoryItemElement_NotListView;
            }

            originalDragEventItem = item;
            // Raycasts are turned off so that pointer events reach the drop targets under the
            // dragged item.
            dragItem.thisCanvasGroup.blocksRaycasts = false;
            // The item is reparented under the screen while keeping its world position, and its
            // scale is reset to one.
            dragItem.transform.SetParent(CachedTransform, true);
            dragItem.transform.localScale = Vector3.one;

            // With a camera-space canvas, the mouse position is converted through the UI camera
            // and z is kept on the parent's plane; otherwise raw screen coordinates are used.
            if (ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIRoot.renderMode == RenderMode.ScreenSpaceCamera)
            {
                var mousePos = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UICamera.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = dragItem.GameObject.transform.parent.transform.position.z;
                dragItem.GameObject.transform.position = mousePos;
            }
            else
            {
                dragItem.GameObject.transform.position = Input.mousePosition;
            }

            RefreshDropHighlights(dragItem);

            return true;
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
        }
        
        /// <summary>
        /// Moves only while a drag is active, using the UIManager's conversion to screen space.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (dragItem != null)
            {
                dragItem.GameObject.transform.position = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetUIScreenSpaceCoordinates(Input.mousePosition);
            }
        }

        /// <summary>
        /// Ignores its argument and drops whatever item is currently being dragged.
        /// </summary>
        public void ForceItemDrop(MechLabItemSlotElement item)
        {
            OnDrop(null);
        }

        /// <summary>
        /// NOT_SET makes AddItemToLocation fall through to OnAddItem, which returns the item to the
        /// selection list.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
        }
        
        /// <summary>
        /// Raycasts are restored before placement. If placement fails, the controller and its game
        /// object go back to their pools. Either way the drag is cleared.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (!Initialized)
                return;

            if (dragItem == null)
                return;

            dragItem.thisCanvasGroup.blocksRaycasts = true;

            if (!AddItemToLocation(dragItem, addToType))
            {
                dragItem.controller.Pool();
                simState.DataManager.PoolGameObject(MECHCOMPONENT_ITEM_PREFAB, dragItem.gameObject);
            }

            ClearDragItem(true);

            RefreshDropHighlights(null);
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
        }

        /// <summary>
        /// Only a SalvageChose target tries the chosen box. Any other target, or a rejection by the
        /// chosen box, sends the item to the selection list.
        /// </summary>
        public bool AddItemToLocation(IMechLabDraggableItem item, MechLabDropTargetType addToType)
        {
            if (addToType == MechLabDropTargetType.SalvageChose)
                if (salvageChosen.OnAddItem(item, true))
                    return true;

            return OnAddItem(item, true);
        }
        
        /// <summary>
        /// Returns true whenever the screen is initialized and has a sim state; the selection
        /// list's own result is not checked. MountedLocation is reset to None.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            if (!Initialized)
            {
                return false;
            }
            if (simState == null)
            {
                return false;
            }
            bool ok = true;
            
            salvageSelection.OnSalvageAddItem(item, validate);
            salvageSelection.ApplySalvageSorting();

            item.MountedLocation = ChassisLocations.None;
            return ok;
        }

        /// <summary>
        /// Only checks the same gates as OnAddItem and returns true when both pass.
        /// </summary>
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            if (!Initialized)
            {
                return false;
            }
            if (simState == null)
            {
                return false;
            }

            return true;
        }

        //called by drag events
        private void RefreshDropHighlights(InventoryItemElement_NotListView item)
        {
            if (item == null)
            {
                return;
            }
        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {
        }

        /// <summary>
        /// A double-click simulates a grab and drop. From the chosen box it returns the item to the
        /// selection list. From the inventory list it moves the item to the chosen box, but only
        /// while not all priority slots are filled.
        /// </summary>
        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            if(item.DropParent.dropTargetType == MechLabDropTargetType.SalvageChose)
            {
                OnItemGrab(item, null);
                OnMechLabDrop(null, MechLabDropTargetType.SalvageList); 
                return;
            }
            
            if(item.DropParent.dropTargetType == MechLabDropTargetType.InventoryList && !salvageChosen.HasAllPriority())
            {
                OnItemGrab(item, null);
                OnMechLabDrop(null, MechLabDropTargetType.SalvageChose);
            }
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
        }

        public void OnApplicationFocus(bool focus)
        {
            ApplicationFocusChange(focus);
        }

        /// <summary>
        /// When focus changes in either direction, an item dragged from a parent of this screen's
        /// drop type is dropped.
        /// </summary>
        public void ApplicationFocusChange(bool isFocus)
        {
            if (DragItem != null && DragItem.DropParent != null && DragItem.DropParent.dropTargetType == dropTargetType)
                OnDrop(null);
        }

        /// <summary>
        /// Takes the object from the DataManager pool and returns null when none is produced.
        /// </summary>
        public MechLabItemSlotElement CreateMechComponentItem(MechComponentRef componentRef, bool copyComponentRef, ChassisLocations mountedLocation, IMechLabDropTarget dropParent)
        {
            MechLabItemSlotElement result = null;
            GameObject itemObject = simState.DataManager.PooledInstantiate(MECHCOMPONENT_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs, null, null, null);
            if (itemObject != null)
            {
                result = itemObject.GetComponent<MechLabItemSlotElement>();
                result.SetData(componentRef, mountedLocation, simState.DataManager, dropParent);
            }
            return result;
        }

        /// <summary>
        /// Pools every recorded controller, including leftovers and split drag units, then clears
        /// the list, so a second call does nothing.
        /// </summary>
        public void PoolSalvageControllers()
        {
            for (int i = 0; i < AllSalvageControllers.Count; i++)
                AllSalvageControllers[i].Pool();
            AllSalvageControllers.Clear();
        }

        /// <summary>
        /// Waits until the end of the frame, so sorting sees all the widgets added earlier in that
        /// frame.
        /// </summary>
        IEnumerator EndOfFrameSorting()
        {
            yield return new WaitForEndOfFrame();
            salvageSelection.ApplySalvageSorting();
        }
        
        /// <summary>
        /// The chosen box handles Enter first; only when it declines does the key fall back to
        /// clicking CompleteButton.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            return (salvageChosen.HandleEnterKeypress() || ClickButtonIfVisible(CompleteButton));
        }
    }
}
