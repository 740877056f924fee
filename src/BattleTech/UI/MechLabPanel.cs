/*
 * Runs the mech loadout editor: it loads every component definition, fills the storage list,
 * spreads the chosen mech over eight location widgets, and rebuilds a MechDef from those widgets
 * on each validation. Two modes share the code, chosen by whether a SimGameState was passed to
 * SetData. With one, installs, removals and repairs requested here become sub-entries of a single
 * base work order, which is replayed on open and handed to a confirm callback. Without one,
 * storage is built from tag-filtered definitions and confirm runs a plain callback. Drags go
 * through OnItemGrab, OnDrag and OnMechLabDrop, and the shared dragItem and modifiedDialogShowing
 * fields gate most buttons and key presses. Initialized stays false until resource loading
 * completes and LoadMech finishes, so SetData must run first.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Localize;
using System;
using System.Collections.Generic;
using System.Collections;
using ZENVORIA.Logging;
using TMPro;

namespace BattleTech.UI {

    /// <summary>
    /// The panel is both the screen and a drop target in its own right. In the sim, dropping onto
    /// the panel's area sends a dragged item to the dismount bin or back to storage rather than to
    /// a mech location. Outside the sim, the panel refuses drops, and the dragged element is
    /// returned to the pool.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_ML_main-Widget")]
    public class MechLabPanel : UIModule, IMechLabDropTarget, IDropHandler {
        /// <summary>
        /// Set from SetData's isDebug argument, and only in skirmish. It lets ComponentDefTagsValid
        /// accept any definition that lacks the debug tag, skipping the stock, lostech and
        /// blacklist checks.
        /// </summary>
        private bool isDebugLab;

        /// <summary>
        /// EquipMech shows the loadout editor. ViewMech hides the bay background and mech object,
        /// covers the storage list with an overlay, and makes OnItemGrab refuse every drag.
        /// </summary>
        public enum BayMode {
            EquipMech,
            ViewMech
        }

        /// <summary>
        /// Shared by every panel instance; it reports a null mech in LoadMech, work order replay
        /// details, and the failed uid searches logged just before GetEquipmentItemForUID throws.
        /// </summary>
        private static ILog logger = ZENVORIA.Logging.Logger.GetLogger("MechLab");

        /// <summary>
        /// ToggleLayout sets the visibility of these objects from IsSimGame on every SetData. The
        /// MP-prefixed background and confirm buttons appear only outside the sim, while MPCostObj
        /// is switched on in both modes.
        /// </summary>
        [Header("=== PLACEMENT ELEMENTS ===")]
        [SerializeField] private GameObject MPBackground;
        [SerializeField] private GameObject simConfirmBtns;
        [SerializeField] private GameObject MPConfirmBtns;
        [SerializeField] private GameObject MPCostObj;

        [SerializeField] private GameObject repairAllBtnObj;
        [SerializeField] private GameObject stripDestroyedBtnObj;

        /// <summary>
        /// Camera toggles shown only in the sim. The sim overload of SetData resets the
        /// 'cameraToggles' radio set found under this object, and OnUpdateBayMode hides that set on
        /// the Leopard dropship.
        /// </summary>
        [SerializeField] private GameObject mechViewerControls;
        [SerializeField] private HBSDOTweenToggle btn_mechViewerButton;

        /// <summary>
        /// Child widgets bound to this panel by InitWidgets and reset by ClearData. The dismount
        /// widget only appears in the sim and receives items taken off the mech that are dropped on
        /// the panel.
        /// </summary>
        [Header("=== WIDGETS ===")]
        [SerializeField] MechLabMechInfoWidget mechInfoWidget;
        [SerializeField] MechLabStatBlockWidget statsWidget;
        [SerializeField] MechLabDismountWidget dismountWidget;
        [SerializeField] MechLabInventoryWidget inventoryWidget;

        /// <summary>
        /// Mirrors the Modified flag. FlagAsModified and LoadMech set it from the flag,
        /// ExportMechDef turns it off after saving, and ClearData hides it.
        /// </summary>
        [SerializeField] private GameObject modifiedIcon;

        /// <summary>
        /// Played by id: "showWarning" in ShowDropErrorMessage, and "hideWarning" from the delayed
        /// HideWarningMessage coroutine and from OnPooled.
        /// </summary>
        [SerializeField] private DOTweenAnimation warningMessageAnim;
        [SerializeField] private TMProWrapper.LocalizableText warningMessageTitle;
        [SerializeField] private TMProWrapper.LocalizableText warningMessageText;

        /// <summary>
        /// Pulses until the tutorial is seen. InitWidgets stops it when there is no sim or the
        /// company stat is already set, and DisplayTutorial stops it when the tutorial opens.
        /// </summary>
        [SerializeField] private DOTweenAnimation helpButtonAnim;
        [SerializeField] private MechPaintPatternSelectorWidget paintSelector;
        /// <summary>
        /// Set only by the sim overload of SetData and null in skirmish. Camera clicks and the
        /// initial paint selection go through it.
        /// </summary>
        private MechBayPanel mechBay;
        /// <summary>
        /// Created on the first DisplayTutorial call and reused afterwards; its close handler is
        /// reassigned on each showing.
        /// </summary>
        private PagedModal TutorialModal;

        /// <summary>
        /// The ECM button is shown only when the company holds ECMFLASHPOINTTAG, and its pulse
        /// stops once the review has been seen.
        /// </summary>
        [SerializeField] private DOTweenAnimation ECMButtonAnim;
        [SerializeField] private GameObject ECMTutorialButton;

        /// <summary>
        /// One widget per chassis location. Batch actions such as strip, repair, armor assignment
        /// and item search visit them in head, torsos, arms, legs order, and CreateMechDef reads
        /// their loadouts in that same order.
        /// </summary>
        [Header("=== MECH COMPONENTS ===")]
        [SerializeField] public MechLabLocationWidget headWidget;
        [SerializeField] public MechLabLocationWidget centerTorsoWidget;
        [SerializeField] public MechLabLocationWidget leftTorsoWidget;
        [SerializeField] public MechLabLocationWidget rightTorsoWidget;
        [SerializeField] public MechLabLocationWidget leftArmWidget;
        [SerializeField] public MechLabLocationWidget rightArmWidget;
        [SerializeField] public MechLabLocationWidget leftLegWidget;
        [SerializeField] public MechLabLocationWidget rightLegWidget;

        /// <summary>
        /// Null in skirmish. IsSimGame, the work order paths and the shop all depend on whether it
        /// is set.
        /// </summary>
        public SimGameState sim;
        public BattleTech.Data.DataManager dataManager;
        /// <summary>
        /// Assigned only by the sim overload of SetData, from the sim's constants.
        /// </summary>
        public MechLabConstantsDef mechLabConstants;

        /// <summary>
        /// activeMechDef is rebuilt from the widgets on every ValidateLoadout call. originalMechDef
        /// keeps the mech as it was loaded and supplies the id, chassis, tags and description
        /// fields that CreateMechDef carries into each rebuild.
        /// </summary>
        public MechDef activeMechDef;
        public MechDef originalMechDef;

        /// <summary>
        /// Collects this session's sub-entries. CreateBaseWorkOrder sets it in the sim, OnAddItem
        /// and OnRemoveItem append install orders to it, and ClearData resets it to null.
        /// </summary>
        public WorkOrderEntry_MechLab baseWorkOrder;
        /// <summary>
        /// A caller-supplied order for a refit already under way. It is reused as the base order,
        /// and DoConfirmRefit reads the C-Bill cost of its incomplete tasks from it.
        /// </summary>
        private WorkOrderEntry_MechLab existingBaseWorkOrder;
        /// <summary>
        /// Exactly one confirm callback is set per SetData overload: the sim overload stores the
        /// sim callback, and the skirmish overload stores the skirmish one. The close callback runs
        /// in ExitMechLab.
        /// </summary>
        private UnityAction<List<WorkOrderEntry>, string, int> simGameConfirmCallback;
        private UnityAction skirmishConfirmCallback;
        private UnityAction onCloseCallback;

        /// <summary>
        /// True while any popup opened by this panel is up. Each path sets it before rendering, and
        /// the popup's close handler or cancel callback clears it. While it is true, Enter, drags,
        /// confirm, cancel and the tutorial or review dialogs all return early.
        /// </summary>
        public bool modifiedDialogShowing = false;
        /// <summary>
        /// While true, OnAddItem skips its per-item ValidateLoadout. OnStripEquipment raises it
        /// around the eight strips, and ClearData resets it.
        /// </summary>
        private bool batchActionInProgress = false;

        /// <summary>
        /// Ids of every definition of each type seen during RequestResources. An id is recorded
        /// whether or not the tag filter admits the definition, and each list is recreated at the
        /// start of a load.
        /// </summary>
        [HideInInspector]
        public List<string> allWeaponDefIDs = new List<string>();
        [HideInInspector]
        public List<string> allAmmoBoxDefIDs = new List<string>();
        [HideInInspector]
        public List<string> allHeatsinkDefIDs = new List<string>();
        [HideInInspector]
        public List<string> allJumpjetDefIDs = new List<string>();
        [HideInInspector]
        public List<string> allUpgradeDefIDs = new List<string>();
        /// <summary>
        /// Orders handed to the sim confirm callback. CreateBaseWorkOrder adds the base order
        /// first, which ShowWorkOrderReceipt and CalculateSimGameWorkOrderCost read as element 0;
        /// repairs of unmounted items are appended after it.
        /// </summary>
        public List<WorkOrderEntry> pendingWorkOrders = new List<WorkOrderEntry>();

        /// <summary>
        /// Filled from the loaded mech's inventory in LoadMech. CreateMechDef passes it as the
        /// inventory of every rebuilt MechDef.
        /// </summary>
        public List<MechComponentRef> activeMechInventory = new List<MechComponentRef>();
        /// <summary>
        /// Components offered in the storage list. In skirmish it holds one unmounted, functional
        /// ref per admitted definition. In the sim it starts as the caller's list until
        /// PopulateInventory replaces it with a compacted copy.
        /// </summary>
        public List<MechComponentRef> storageInventory = new List<MechComponentRef>();
        /// <summary>
        /// The sim storage as first populated, plus definitions bought in the shop that were not
        /// already present. ConfirmRevertMech rebuilds the storage list from it.
        /// </summary>
        private List<MechComponentRef> originalStorageInventory = new List<MechComponentRef>();

        /// <summary>
        /// Filled by ValidateLoadout and reset by ClearData. The two error-string builders read it,
        /// so they reflect the most recent validation.
        /// </summary>
        [HideInInspector]
        public Dictionary<MechValidationType, List<Text>> validationErrorMessages = new Dictionary<MechValidationType, List<Text>>();

        /// <summary>
        /// Pool key used both to instantiate drag elements in CreateMechComponentItem and to return
        /// discarded ones in OnMechLabDrop, so the two must stay the same.
        /// </summary>
        public static string MECHCOMPONENT_ITEM_PREFAB = "uixPrfPanl_ML_component-Element";

        #region SIM GAME RELATED MEMBERS
        /// <summary>
        /// The store button is shown only in the sim. ManageShopButtonState disables it and shows
        /// the low-reputation overlay when the system owner loathes the company.
        /// </summary>
        [SerializeField] private HBSDOTweenButton storeButton;
            [SerializeField] private GameObject LowRepStoreOverlay;
    [SerializeField] private GameObject NothingToBuyStoreOverlay;

        /// <summary>
        /// Filled by ProcessSimGamePurchase while the shop is open, cleared by OpenShop, and
        /// applied to storage and the mech by CloseShop.
        /// </summary>
        private List<MechComponentRef> PurchasedItemsFromStore;
        private List<MechComponentRef> SoldItemsFromStore;

        /// <summary>
        /// Created by InitWidgets on every SetData, even in skirmish, and kept hidden until
        /// OpenShop.
        /// </summary>
        private SG_Shop_Screen Shop;
        /// <summary>
        /// Set by OpenShop and cleared by CloseShop and SetData. IsShopOpen also requires Shop to
        /// exist.
        /// </summary>
        private bool ShopOpen;

        /// <summary>
        /// A company tag whose presence makes the sensor warfare review button visible.
        /// </summary>
        private const string ECMFLASHPOINTTAG = "flashpoint_uw1_complete";

        #endregion

        #region Interface Implementation
        public MechLabDropTargetType dropTargetType {
            get { return MechLabDropTargetType.MechLab; }
        }
        /// <summary>
        /// The panel has no enclosing target, so it returns itself.
        /// </summary>
        public IMechLabDropTarget ParentDropTarget {
            get { return this; }
        }
        /// <summary>
        /// Every sim-versus-skirmish branch in this class goes through this check of the sim
        /// reference.
        /// </summary>
        public bool IsSimGame {
            get { return sim != null; }
        }
        public SimGameState Sim {
            get => sim;
        }
        /// <summary>
        /// Rear armor locations map to the same torso widget as their front, which is how
        /// CalculateLocationArmorDifferences reaches a widget's rear values. Any other value
        /// returns null, unlike the ChassisLocations overload, which throws.
        /// </summary>
        public MechLabLocationWidget GetLocationWidget(ArmorLocation armorLoc) {
            switch (armorLoc) {
                case ArmorLocation.Head:
                    return headWidget;
                case ArmorLocation.CenterTorso:
                case ArmorLocation.CenterTorsoRear:
                    return centerTorsoWidget;
                case ArmorLocation.LeftTorso:
                case ArmorLocation.LeftTorsoRear:
                    return leftTorsoWidget;
                case ArmorLocation.RightTorso:
                case ArmorLocation.RightTorsoRear:
                    return rightTorsoWidget;
                case ArmorLocation.LeftArm:
                    return leftArmWidget;
                case ArmorLocation.RightArm:
                    return rightArmWidget;
                case ArmorLocation.LeftLeg:
                    return leftLegWidget;
                case ArmorLocation.RightLeg:
                    return rightLegWidget;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Modified drives the discard prompt in OnCancelClicked and the guard in OnRevertMech.
        /// Initialized gates nearly every action until the mech is loaded.
        /// </summary>
        public bool Modified { get; private set; }
        public bool Initialized { get; private set; }
        /// <summary>
        /// Always true, so the storage list groups identical components into one element with a
        /// count.
        /// </summary>
        public bool StackQuantities {
            get { return true; }
        }
        public IMechLabDraggableItem DragItem {
            get { return dragItem; }
        }

        /// <summary>
        /// The element following the pointer. It is non-null while a drag is in progress, and
        /// tutorials, repairs, strips, confirm and cancel all return early while it is set.
        /// </summary>
        [HideInInspector]
        private MechLabItemSlotElement dragItem;
        /// <summary>
        /// The element the user actually grabbed. It differs from dragItem when a copy is spawned
        /// from a storage entry.
        /// </summary>
        private IMechLabDraggableItem originalDragEventItem;
        /// <summary>
        /// Ends a drag: it optionally marks the grabbed element as handled, clears dragItem, and
        /// switches every drop highlight off.
        /// </summary>
        public void ClearDragItem(bool clearOriginalItem) {
            if (originalDragEventItem != null && clearOriginalItem) {
                // Let the original drop parent know that we intentionally discarded the item
                originalDragEventItem.HandledDrop = true;
            }
            dragItem = null;

            RefreshDropHighlights(null);
            originalDragEventItem = null;
        }

        // Sets the Modified flag, which updates the modified icon on the HUD
        public void FlagAsModified() {
            Modified = true;
            modifiedIcon.SetActive(Modified);
        }

        /// <summary>
        /// Compared with OriginalNickname to detect a rename. The receipt popup and
        /// CalculateSimGameWorkOrderCost both use that comparison.
        /// </summary>
        public string CurrentNickname {
            get { return mechInfoWidget.nickName; }
        }

        public string OriginalNickname {
            get { return originalMechDef.Description.Name; }
        }

        /// <summary>
        /// Returns true in every case. Once loading is done, Escape follows the same path as the
        /// cancel button.
        /// </summary>
        public override bool HandleEscapeKeypress() {
            if (Initialized) {
                OnCancelClicked();
            }
            return true;
        }

        /// <summary>
        /// Ignored while a popup is up, so Enter cannot re-run confirm underneath that popup.
        /// </summary>
        public override bool HandleEnterKeypress() {
            if (Initialized) {
                if (modifiedDialogShowing) {
                    return true;
                }

                OnConfirmClicked();
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Opens the lab without a sim. It clears the bay and sim references, starts from an empty
        /// storage list that RequestResources fills from tag-filtered definitions, and stores the
        /// skirmish confirm and close callbacks. The order matters: ToggleLayout needs sim already
        /// cleared, and InitWidgets must run before RequestResources because loading ends by
        /// populating and loading into those widgets.
        /// </summary>
        public void SetData(MechDef newMechDef, BattleTech.Data.DataManager dataManager, UnityAction onConfirmCB = null, UnityAction onClosedCB = null, bool isDebug = false) {
            this.mechBay = null;
            this.sim = null;
            this.dataManager = dataManager;

            this.originalMechDef = newMechDef;
            this.skirmishConfirmCallback = onConfirmCB;
            this.onCloseCallback = onClosedCB;

            this.storageInventory = new List<MechComponentRef>();

            this.isDebugLab = isDebug;
            // Keeps input handlers idle until OnRequestResourcesComplete has loaded the mech.
            this.Initialized = false;
            this.ToggleLayout();
            this.InitWidgets();
            this.RequestResources();
            if (this.sim != null) {
                this.storeButton.gameObject.SetActive(true);
                StarSystem toCheck = sim.CurSystem;
                this.ManageShopButtonState(toCheck);
                this.ECMTutorialButton.SetActive(ECMWarfareUnlocked());
            } else {
                this.storeButton.gameObject.SetActive(false);
            }

            ShopOpen = false;

            // currentBayMode is not reset here, so the lab reopens in whichever bay mode was last
            // used, and this call reapplies that mode's visuals.
            this.OnUpdateBayMode();
        }

        /// <summary>
        /// Opens the lab for a sim mech. It takes constants and the data manager from the sim, uses
        /// the caller's storage list, and may resume an in-progress base order. The confirm
        /// callback stored here later receives the pending orders, the nickname and a C-Bill
        /// figure. mechBay must be non-null, because the paint selection is read from it.
        /// </summary>
        public void SetData(MechDef newMechDef, MechBayPanel mechBay, SimGameState sim, List<MechComponentRef> startingInventory, WorkOrderEntry_MechLab existingBaseWorkOrder = null, UnityAction<List<WorkOrderEntry>, string, int> simGameConfirmCB = null, UnityAction onClosedCB = null) {
            this.mechBay = mechBay;
            this.sim = sim;
            this.mechLabConstants = sim.Constants.MechLab;
            this.dataManager = sim.DataManager;
            this.originalMechDef = newMechDef;

            this.storageInventory = startingInventory;

            this.existingBaseWorkOrder = existingBaseWorkOrder;
            this.simGameConfirmCallback = simGameConfirmCB;
            this.onCloseCallback = onClosedCB;

            // A null starting inventory is treated as an empty storage.
            if (this.storageInventory == null) {
                this.storageInventory = new List<MechComponentRef>();
            }

            // The paint selector opens on the pattern currently selected in the mech bay.
            string currentPaintString = this.mechBay.GetPaintSelectorSelection();
            this.paintSelector.SetSelection(currentPaintString);

            this.Initialized = false;
            this.ToggleLayout();
            this.InitWidgets();
            this.RequestResources();
            if (this.sim != null) {
                this.storeButton.gameObject.SetActive(true);
                StarSystem toCheck = sim.CurSystem;
                this.ManageShopButtonState(toCheck);
                this.ECMTutorialButton.SetActive(ECMWarfareUnlocked());
            } else {
                this.storeButton.gameObject.SetActive(false);
            }

            // Resets the camera radio set so each opening starts from its default camera choice.
            this.mechViewerControls.transform.Find("cameraToggles").GetComponent<ZENVORIARadioSet>().Reset();

            this.OnUpdateBayMode();
        }

        /// <summary>
        /// Binds every child widget to this panel and creates a fresh shop module. It must run
        /// before loading completes, because PopulateInventory and LoadMech both write into these
        /// widgets.
        /// </summary>
        private void InitWidgets() {
            mechInfoWidget.Init(this);
            statsWidget.Init(this);
            dismountWidget.Init(this);
            inventoryWidget.SetData(this, this.dataManager, true, null);
            headWidget.Init(this);
            centerTorsoWidget.Init(this);
            leftTorsoWidget.Init(this);
            rightTorsoWidget.Init(this);
            leftArmWidget.Init(this);
            rightArmWidget.Init(this);
            leftLegWidget.Init(this);
            rightLegWidget.Init(this);

            if(this.paintSelector != null) {
                this.paintSelector.Init(this);
            }

            // In the sim the shop is fed the sim's data before being hidden. In skirmish it is
            // created but never initialized, and it stays hidden.
            this.Shop = UIManager.Instance.CreateUIModule<SG_Shop_Screen>("", true);
            if(this.sim != null) {
                this.Shop.InitData(this.sim);
                this.Shop.Visible = false;
            }
           this.Shop.Visible = false;
            PurchasedItemsFromStore = new List<MechComponentRef>();
            SoldItemsFromStore = new List<MechComponentRef>();


            // The help and ECM buttons pulse until the matching company stat is set. With no sim
            // there is no stat, so both pulses stop immediately.
            if(this.sim == null || this.sim.CompanyStats.GetValue<bool>("COMPANY_HasSeenTutorial_MechLab")) {
                this.helpButtonAnim.DOKill();
            }
            if(this.sim == null || this.sim.CompanyStats.GetValue<bool>("COMPANY_HasSeenECMReview_MechLab")) {
                this.ECMButtonAnim.DOKill();
            }

            RefreshPaintSelector();
        }

        /// <summary>
        /// Acts only in the sim with a mech model loaded in the bay room. It enables selector
        /// input, shows the selector for that model's representation, and applies the player's unit
        /// heraldry to the model.
        /// </summary>
        public void RefreshPaintSelector() {
            if (this.Sim == null || this.Sim.RoomManager.MechBayRoom.LoadedMechObject == null) {
                return;
            }

            this.paintSelector.SetAllowInput(true);
            MechRepresentationSimGame mechRep = this.Sim.RoomManager.MechBayRoom.LoadedMechObject.GetComponent<MechRepresentationSimGame>();
            this.paintSelector.TryShow(mechRep);
            mechRep.LoadCustomization(this.Sim.Player1sMercUnitHeraldryDef);
        }

        /// <summary>
        /// Defers loading until the loading curtain is visible, then queues one all-of-type request
        /// for each of the five component categories. Each per-definition callback records the id
        /// and, outside the sim, adds a storage entry when the tags allow. When all requests
        /// finish, OnRequestResourcesComplete builds the UI and hides the curtain.
        /// </summary>
        private void RequestResources() {
            LoadingCurtain.ExecuteWhenVisible(delegate ()
            {
                // Recreated on each load so a reopened lab does not accumulate ids from earlier
                // sessions.
                this.allWeaponDefIDs = new List<string>();
                this.allAmmoBoxDefIDs = new List<string>();
                this.allHeatsinkDefIDs = new List<string>();
                this.allJumpjetDefIDs = new List<string>();
                this.allUpgradeDefIDs = new List<string>();

                // The completion handler passed here runs only after every all-of-type request
                // below has delivered its definitions.
                LoadRequest request = this.dataManager.CreateLoadRequest(new Action<LoadRequest>(this.OnRequestResourcesComplete), false);
                request.AddAllOfTypeLoadRequest<WeaponDef>(BattleTechResourceType.WeaponDef, delegate (string id, WeaponDef def)
                {
                    this.allWeaponDefIDs.Add(id);
                    if (ComponentDefTagsValid(def))
                    {
                        AddResourceToInventory(id, ComponentType.Weapon);
                    }
                }, new bool?(false));
                request.AddAllOfTypeLoadRequest<AmmunitionBoxDef>(BattleTechResourceType.AmmunitionBoxDef, delegate (string id, AmmunitionBoxDef def)
                {
                    this.allAmmoBoxDefIDs.Add(id);

                    // Ammo boxes refresh their ammunition data through the data manager before
                    // being filtered and listed.
                    def.refreshAmmo(dataManager);

                    if (ComponentDefTagsValid(def))
                    {
                        AddResourceToInventory(id, ComponentType.AmmunitionBox);
                    }
                }, new bool?(false));
                request.AddAllOfTypeLoadRequest<JumpJetDef>(BattleTechResourceType.JumpJetDef, delegate (string id, JumpJetDef def)
                {
                    this.allJumpjetDefIDs.Add(id);
                    if (ComponentDefTagsValid(def))
                    {
                        AddResourceToInventory(id, ComponentType.JumpJet);
                    }
                }, new bool?(false));
                request.AddAllOfTypeLoadRequest<HeatSinkDef>(BattleTechResourceType.HeatSinkDef, delegate (string id, HeatSinkDef def)
                {
                    this.allHeatsinkDefIDs.Add(id);
                    if (ComponentDefTagsValid(def))
                    {
                        AddResourceToInventory(id, ComponentType.HeatSink);
                    }
                }, new bool?(false));
                request.AddAllOfTypeLoadRequest<UpgradeDef>(BattleTechResourceType.UpgradeDef, delegate (string id, UpgradeDef def)
                {
                    this.allUpgradeDefIDs.Add(id);
                    if (ComponentDefTagsValid(def))
                    {
                        AddResourceToInventory(id, ComponentType.Upgrade);
                    }
                }, new bool?(false));
                // Nothing loads until the request is processed; the argument is passed through
                // unchanged.
                request.ProcessRequests(10U);
            });
            // Showing the curtain is what eventually runs the deferred delegate above.
            LoadingCurtain.Show();
        }

        /// <summary>
        /// The four camera buttons pass indices 0 to 3 to the mech bay. They live under the viewer
        /// controls, which ToggleLayout hides in skirmish, where mechBay is null.
        /// </summary>
        public void OncCamera1Clicked() {
            this.EnterMechView(0);
        }

        public void OncCamera2Clicked() {
            this.EnterMechView(1);
        }

        public void OncCamera3Clicked() {
            this.EnterMechView(2);
        }

        public void OncCamera4Clicked() {
            this.EnterMechView(3);
        }

        public void EnterMechView(int cameraIndex) {
            this.mechBay.EnterMechView(cameraIndex);
        }

        /// <summary>
        /// Decides which definitions reach the skirmish storage list; in the sim, storage comes
        /// from the caller, so every definition passes.
        /// </summary>
        private bool ComponentDefTagsValid(MechComponentDef def) {
            // In a SimGameState, everything in the inventory from the loaded folders is available.
            if (this.IsSimGame) {
                return true;
            }

            // We check to see if the component is valid in the normal mechlab, which implies:
            //      stock (explicitly labelled stock)
            //      but not lostech (unless labelled stock)
            //      not blacklisted (for reverse engineered weapons)

            if (def.ComponentTags.Contains("component_type_debug")) {
                return false;
            }

            // if debug is enabled, then exit out here
            if (isDebugLab) {
                return true;
            }

            // The stock tag is required outside the debug lab. A definition tagged both stock and
            // lostech still fails the lostech test that follows.
            if (!def.ComponentTags.Contains("component_type_stock")) {
                return false;
            }
            if (def.ComponentTags.Contains("component_type_lostech")) {
                return false;
            }
            if (def.ComponentTags.Contains("BLACKLISTED")) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Outside the sim, adds one unmounted, functional ref with an empty sim uid and slot index
        /// -1 for each admitted definition. Storage is therefore built from the load results rather
        /// than from any saved list.
        /// </summary>
        private void AddResourceToInventory(string id, ComponentType componentType) {
            // The sim inventory is not built from loaded resources
            if (this.IsSimGame) {
                return;
            }

            MechComponentRef mechComponentRef = new MechComponentRef(id, "", componentType, ChassisLocations.None, -1, ComponentDamageLevel.Functional);
            this.storageInventory.Add(mechComponentRef);
        }

        /// <summary>
        /// The order matters. PopulateInventory needs the loaded definitions. ClearData resets
        /// Initialized and the widgets, and LoadMech then sets Initialized back to true, so the
        /// flag ends true only when LoadMech receives a mech.
        /// </summary>
        private void OnRequestResourcesComplete(LoadRequest request) {
            this.PopulateInventory();

            this.Initialized = true;
            this.ClearData();
            this.LoadMech(this.originalMechDef);
            this.DoAutoRepair();
            LoadingCurtain.Hide(true);
        }

        /// <summary>
        /// Turns storageInventory into list elements: weapons get weapon controllers, the four gear
        /// types get gear controllers, and any other component type is skipped without a UI
        /// element.
        /// </summary>
        private void PopulateInventory() {
            // If we are in MechBay, we're interacting with an instance of SimGameState and we simply create a draggable item
            // with the existing storage widget which will resolve all equipping and unequipping tasks with SimGameState TaskManagement
            for (int i = 0; i < this.storageInventory.Count; i++) {
                // Binds the ref to the current data manager so RefreshComponentDef can resolve its
                // definition.
                this.storageInventory[i].DataManager = this.dataManager;

                // We only refresh the ComponentDef instance as we need up to date statistical values
                this.storageInventory[i].RefreshComponentDef();

                // Create a UI control for the inventory
                SimGameState.ItemCountType damageFilter = SimGameState.ItemCountType.UNDAMAGED_ONLY;
                if (this.IsSimGame) {
                    damageFilter = this.sim.GetItemCountDamageType(this.storageInventory[i]);
                }

                // Outside the sim, stockCount stays int.MinValue and the sim count lookups are
                // skipped; that value is what the list controllers receive as the count.
                int stockCount = int.MinValue;
                if (this.IsSimGame) {
                    stockCount = this.sim.GetItemCount(this.storageInventory[i].Def.Description, this.storageInventory[i].Def.GetType(), damageFilter);
                }
                int damagedCount = 0;
                if (this.IsSimGame && damageFilter == SimGameState.ItemCountType.DAMAGED_ONLY) {
                    stockCount -= damagedCount;
                }

                // In the sim, an entry with no stock is set to null rather than removed, so the
                // loop index stays valid; the compaction below drops it.
                if (this.IsSimGame && stockCount <= 0) {
                    this.storageInventory[i] = null;
                } else {
                    switch (this.storageInventory[i].ComponentDefType) {
                        case ComponentType.Weapon:
                            ListElementController_InventoryWeapon_NotListView weaponController = new ListElementController_InventoryWeapon_NotListView();
                            weaponController.InitAndCreate(this.storageInventory[i], this.dataManager, this.inventoryWidget, stockCount, false);
                            this.inventoryWidget.OnAddItem(weaponController.ItemWidget, false);
                            break;
                        case ComponentType.AmmunitionBox:
                        case ComponentType.HeatSink:
                        case ComponentType.JumpJet:
                        case ComponentType.Upgrade:
                            ListElementController_InventoryGear_NotListView gearController = new ListElementController_InventoryGear_NotListView();
                            gearController.InitAndCreate(this.storageInventory[i], this.dataManager, this.inventoryWidget, stockCount, false);
                            this.inventoryWidget.OnAddItem(gearController.ItemWidget, false);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Compacts the sim storage. For example, refs [A, null, B] give
            // originalStorageInventory [A, B], and storageInventory becomes a separate list
            // holding the same two refs. Later list edits to storage therefore leave the revert
            // snapshot's list unchanged.
            if (this.IsSimGame) {
                this.originalStorageInventory = new List<MechComponentRef>();
                for (int i = 0; i < this.storageInventory.Count; i++) {
                    if (this.storageInventory[i] != null) {
                        this.originalStorageInventory.Add(this.storageInventory[i]);
                    }
                }
                this.storageInventory = new List<MechComponentRef>(this.originalStorageInventory);
            }

            // Filtering and sorting run once, after every element has been added.
            inventoryWidget.ApplyFiltering(true);
            inventoryWidget.ApplySorting(true);

            this.RefreshInventorySelectability();
        }

        /// <summary>
        /// Resets every widget and the validation map and drops activeMechDef. In the sim it also
        /// empties pendingWorkOrders and clears the base order, so LoadMech must call
        /// CreateBaseWorkOrder again afterward. Initialized is cleared first, and the storage list
        /// is hidden to match.
        /// </summary>
        public void ClearData() {
            this.Initialized = false;
            this.batchActionInProgress = false;

            this.mechInfoWidget.ClearData();
            this.statsWidget.ClearData();
            this.dismountWidget.ClearData();
            this.inventoryWidget.ClearData();
            this.headWidget.ClearData();
            this.centerTorsoWidget.ClearData();
            this.leftTorsoWidget.ClearData();
            this.rightTorsoWidget.ClearData();
            this.leftArmWidget.ClearData();
            this.rightArmWidget.ClearData();
            this.leftLegWidget.ClearData();
            this.rightLegWidget.ClearData();
            this.inventoryWidget.ToggleListVisible(this.Initialized);
            this.modifiedIcon.SetActive(false);

            // A new map replaces the old one, so error strings built before the next validation
            // come out empty.
            this.validationErrorMessages = new Dictionary<MechValidationType, List<Text>>();

            this.activeMechDef = null;

            if (this.IsSimGame) {
                this.pendingWorkOrders.Clear();
                this.baseWorkOrder = null;
            }
        }

        public string GetPaintSelectorText() {
            return this.paintSelector.GetSelection();
        }

        /// <summary>
        /// Shows sim-only parts (confirm buttons, repair all, dismount bin, viewer controls) or the
        /// skirmish background and buttons. The strip-destroyed button is hidden in both modes and
        /// the cost display is shown in both.
        /// </summary>
        private void ToggleLayout() {
            this.MPBackground.SetActive(!this.IsSimGame);

            this.simConfirmBtns.SetActive(this.IsSimGame);
            this.MPConfirmBtns.SetActive(!this.IsSimGame);

            this.MPCostObj.SetActive(true);

            this.repairAllBtnObj.SetActive(this.IsSimGame);
            this.stripDestroyedBtnObj.SetActive(false);

            this.dismountWidget.gameObject.SetActive(this.IsSimGame);

            this.mechViewerControls.gameObject.SetActive(this.IsSimGame);
            this.btn_mechViewerButton.gameObject.SetActive(this.IsSimGame);
        }

        /// <summary>
        /// Opens the paged tutorial. The sim version is chosen when a sim exists, and in that case
        /// the company is marked as having seen it.
        /// </summary>
        public void DisplayTutorial() {
            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // We are already showing one of these dialogs
            if (modifiedDialogShowing) {
                return;
            }

            this.modifiedDialogShowing = true;

            if (this.TutorialModal == null) {
                // The modal is created once and reused, and its close handler is reassigned on
                // each showing so the dialog flag is always cleared when it closes.
                this.TutorialModal = this.uiManager.CreatePopupModule<PagedModal>("", true);
                this.TutorialModal.Init();
            }

            this.TutorialModal.SetOnClose(() => {
                this.modifiedDialogShowing = false;
            });

            // Addendum names select which set of tutorial pages the modal loads.
            string addendumToFetch = "MechLabSkirmishTutorial";

            if (this.sim != null) {
                this.sim.CompanyStats.Set("COMPANY_HasSeenTutorial_MechLab", true);
                addendumToFetch = "MechLabTutorial";
            }
            this.helpButtonAnim.DOKill();

            TutorialModal.LoadPagesByAddendum(this.dataManager.ResourceLocator.GetAddendumByName(addendumToFetch));
        }

        /// <summary>
        /// Shows the sensor warfare review popup. Its close callback, OnCloseSensorWarfareReview,
        /// is what clears modifiedDialogShowing again.
        /// </summary>
        public void DisplaySensorWarfareReview() {
            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // We are already showing one of these dialogs
            if (modifiedDialogShowing) {
                return;
            }

            this.modifiedDialogShowing = true;

            if (this.sim != null) {
                this.sim.CompanyStats.Set("COMPANY_HasSeenECMReview_MechLab", true);
            }

            // GetOrCreate reuses an existing popup module of this type if one is present.
            UIManager.Instance.GetOrCreatePopupModule<SensorWarfareReviewPopup>("", true).Initialize(new UnityAction(this.OnCloseSensorWarfareReview));

            this.ECMButtonAnim.DOKill();
        }

        /// <summary>
        /// Requires a sim; both SetData overloads reach this only after checking that sim is set.
        /// </summary>
        private bool ECMWarfareUnlocked() {
            return this.sim.CompanyTags.Contains(ECMFLASHPOINTTAG);
        }

        public void OnCloseSensorWarfareReview() {
            this.modifiedDialogShowing = false;
        }

        /// <summary>
        /// ChassisLocations has no rear entries, so this maps one to one and throws
        /// ArgumentOutOfRangeException for anything else, including None. ApplyWorkOrder checks for
        /// None before calling it on installs.
        /// </summary>
        private MechLabLocationWidget GetLocationWidget(ChassisLocations location) {
            switch (location) {
                case ChassisLocations.Head:
                    return this.headWidget;
                case ChassisLocations.CenterTorso:
                    return this.centerTorsoWidget;
                case ChassisLocations.LeftTorso:
                    return this.leftTorsoWidget;
                case ChassisLocations.RightTorso:
                    return this.rightTorsoWidget;
                case ChassisLocations.LeftArm:
                    return this.leftArmWidget;
                case ChassisLocations.RightArm:
                    return this.rightArmWidget;
                case ChassisLocations.LeftLeg:
                    return this.leftLegWidget;
                case ChassisLocations.RightLeg:
                    return this.rightLegWidget;
                default:
                    throw new ArgumentOutOfRangeException("GetLocationWidget received invalid location: " + location);
            }
        }

        /// <summary>
        /// Rebuilds activeMechDef from the widgets, refreshes the info and stats widgets, runs
        /// mech-lab-level validation, and toggles one alert per error group. It returns false
        /// before initialization, or when any manifest, overweight, missing-weapon, slot,
        /// hardpoint, jump-jet or destroyed-structure error exists. Underweight, ammo and
        /// damaged-structure errors only raise alerts.
        /// </summary>
        public bool ValidateLoadout(bool fullValidation) {
            if (!this.Initialized) {
                return false;
            }

            // With no overrides, the nickname comes from the info widget and the id from
            // originalMechDef.
            this.activeMechDef = this.CreateMechDef("", "");
            this.mechInfoWidget.RefreshInfo(false);
            this.statsWidget.SetData(this.activeMechDef);

            this.validationErrorMessages = MechValidationRules.ValidateMechDef(MechValidationLevel.MechLab, this.dataManager, this.activeMechDef, this.baseWorkOrder);
            List<Text> manifestErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.ValidManifest });
            List<Text> overweightErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.Overweight });
            List<Text> underweightErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.Underweight });
            List<Text> missingWeaponErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.WeaponsMissing });
            List<Text> missingAmmoErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.AmmoMissing });
            List<Text> unneededAmmoErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.AmmoUnneeded });
            List<Text> inventoryErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.InvalidInventorySlots, MechValidationType.InvalidHardpoints, MechValidationType.InvalidJumpjets });
            List<Text> damagedStructureErrors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.StructureDamaged });
            List<Text> destroyedStructures = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.StructureDestroyed });

            this.mechInfoWidget.ToggleGenericAlert(manifestErrors);
            this.mechInfoWidget.ToggleOverweightAlert(overweightErrors);
            this.mechInfoWidget.ToggleUnderweightAlert(underweightErrors);
            this.mechInfoWidget.ToggleMissingWeaponAlert(missingWeaponErrors);
            this.mechInfoWidget.ToggleNoAmmoAlert(missingAmmoErrors);
            this.mechInfoWidget.ToggleUnneededAmmoAlert(unneededAmmoErrors);
            this.mechInfoWidget.ToggleInventoryAlert(inventoryErrors);
            this.mechInfoWidget.ToggleDamagedAlert(damagedStructureErrors);
            this.mechInfoWidget.ToggleDestroyedAlert(destroyedStructures);

            // Example: a mech that is only underweight and missing ammo returns true but shows
            // both alerts; adding one overweight error makes it return false.
            return (!(manifestErrors.Count > 0 || overweightErrors.Count > 0 || missingWeaponErrors.Count > 0 || inventoryErrors.Count > 0 || destroyedStructures.Count > 0));
        }

        /// <summary>
        /// Lists the errors that block confirming, read from the last validation. The sim and
        /// skirmish sets differ only in that skirmish also blocks on missing weapons. When nothing
        /// blocks, it returns empty text with no header, which OnConfirmClicked tests with
        /// IsNullOrEmpty.
        /// </summary>
        public Text GetCantSaveErrorString() {
            Text resultsText = new Text();

            List<Text> errors = new List<Text>();
            // first, in the sim we have a different set
            if (this.IsSimGame) {
                errors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.ValidManifest, MechValidationType.Overweight, MechValidationType.InvalidInventorySlots, MechValidationType.InvalidHardpoints, MechValidationType.InvalidJumpjets });
            } else {
                errors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.ValidManifest, MechValidationType.Overweight, MechValidationType.WeaponsMissing, MechValidationType.InvalidInventorySlots, MechValidationType.InvalidHardpoints, MechValidationType.InvalidJumpjets });
            }
            if (errors.Count > 0) {
                resultsText.Append( "The following issues must be fixed before your 'Mech loadout can be saved:\n\n" );
            }
            foreach (Text error in errors) {
                resultsText.AppendLine( error );
            }

            return resultsText;
        }

        /// <summary>
        /// Lists issues that still allow confirming. In the sim, missing weapons and destroyed
        /// structure are warnings here, because those do not block saving there. Skirmish warns on
        /// underweight, ammo and structure damage. As with the blocking list, the text is empty
        /// when nothing applies.
        /// </summary>
        public Text GetNonFieldableErrorString() {
            Text resultsText = new Text();

            List<Text> fieldableErrors = new List<Text>();
            // first, in the sim we have a different set
            if (this.IsSimGame) {
                List<Text> errors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.WeaponsMissing, MechValidationType.StructureDestroyed });
                if (errors.Count > 0) {
                    resultsText.Append( "You may confirm your changes, however the following issues must be fixed before this 'Mech can be fielded in battle:\n\n" );
                }
                foreach (Text error in errors) {
                    resultsText.AppendLine( error );
                }
            } else {
                List<Text> errors = MechValidationRules.GetValidationErrors(this.validationErrorMessages, new List<MechValidationType> { MechValidationType.Underweight, MechValidationType.AmmoMissing, MechValidationType.AmmoUnneeded, MechValidationType.StructureDamaged, MechValidationType.StructureDestroyed });
                if (errors.Count > 0) {
                    resultsText.Append( "The following issues may affect the performance of this 'Mech in battle:\n\n" );
                }
                foreach (Text error in errors) {
                    resultsText.AppendLine( error );
                }
            }

            return resultsText;
        }

        /// <summary>
        /// Loads a mech into the editor. ClearData runs first, so a null def leaves the lab cleared
        /// and uninitialized. Otherwise each location widget gets its loadout from a separate
        /// editable MechDef built from the input, and the info, jump-jet and stats widgets are
        /// filled. Modified is reset, and in the sim the base work order is created and replayed
        /// before validation.
        /// </summary>
        public void LoadMech(MechDef newMechDef) {
            this.ClearData();

            if (newMechDef == null) {
                logger.Log("MechLab LoadMech received null data!");
                return;
            }

            this.originalMechDef = newMechDef;
            // The original def is bound to the data manager and refreshed before the editable def
            // is built from it.
            this.originalMechDef.DataManager = this.dataManager;
            this.originalMechDef.Refresh();

            newMechDef.DataManager = this.dataManager;
            // The widgets edit the loadouts of this separate instance, leaving originalMechDef as
            // loaded.
            this.activeMechDef = new MechDef(newMechDef, null, true);
            this.activeMechDef.Refresh();

            // A new list, so adding or removing entries here does not change the def's own
            // inventory array.
            this.activeMechInventory = new List<MechComponentRef>(this.activeMechDef.Inventory);

            headWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.Head));
            centerTorsoWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.CenterTorso));
            leftTorsoWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.LeftTorso));
            rightTorsoWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.RightTorso));
            leftArmWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.LeftArm));
            rightArmWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.RightArm));
            leftLegWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.LeftLeg));
            rightLegWidget.SetData(this.activeMechDef.GetLocationLoadoutDef(ChassisLocations.RightLeg));

            this.mechInfoWidget.SetData(this.activeMechDef);
            this.inventoryWidget.RefreshJumpJetOptions(this.activeMechDef.Chassis.Tonnage);

            // Stats start from the original def; the ValidateLoadout call below replaces them with
            // the rebuilt active def.
            this.statsWidget.SetData(this.originalMechDef);

            this.Modified = false;
            this.modifiedIcon.SetActive(this.Modified);

            // Initialized must be true before CreateBaseWorkOrder, because replaying its
            // sub-entries goes through OnAddItem and ValidateLoadout, which return early while it
            // is false.
            this.Initialized = true;
            this.inventoryWidget.ToggleListVisible(this.Initialized);

            if (this.IsSimGame) {
                this.CreateBaseWorkOrder();
            }
            this.ValidateLoadout(true);
            this.RefreshInventorySelectability();
        }

        /// <summary>
        /// Builds a new MechDef from the current widget loadouts and activeMechInventory, taking
        /// the chassis, tags and most description fields from originalMechDef. Overrides replace
        /// the nickname or id only when non-empty. Returns null before initialization.
        /// </summary>
        public MechDef CreateMechDef(string overrideNickname = "", string overrideMechId = "") {
            if (!this.Initialized) {
                return null;
            }

            string name = mechInfoWidget.nickName;
            if (!string.IsNullOrEmpty(overrideNickname)) {
                name = overrideNickname;
            }
            string mechDefId = originalMechDef.Description.Id;
            if (!string.IsNullOrEmpty(overrideMechId)) {
                mechDefId = overrideMechId;
            }
            // The description's cost is the info widget's current C-Bill value truncated to int;
            // for example, 1234567.9 becomes 1234567.
            DescriptionDef description = new DescriptionDef(mechDefId, name, originalMechDef.Description.Details, originalMechDef.Description.Icon,
                (int)mechInfoWidget.currentCBillValue, originalMechDef.Description.Rarity, false, originalMechDef.Description.Manufacturer, originalMechDef.Description.Model, originalMechDef.Description.UIName);

            LocationLoadoutDef[] locations = {
                this.headWidget.loadout,
                this.centerTorsoWidget.loadout,
                this.leftTorsoWidget.loadout,
                this.rightTorsoWidget.loadout,
                this.leftArmWidget.loadout,
                this.rightArmWidget.loadout,
                this.leftLegWidget.loadout,
                this.rightLegWidget.loadout
            };

            // The location array above must stay in the same order as the widgets are listed.
            MechDef userMechDef = new MechDef(description, originalMechDef.ChassisID, this.activeMechInventory.ToArray(), originalMechDef.MechTags, locations, this.dataManager);
            userMechDef.Version = 1;
            // In the sim, the active mech's GUID is carried over so the rebuilt def still refers
            // to the same unit.
            if (this.IsSimGame) {
                userMechDef.SetGuid( this.activeMechDef.GUID );
            }

            return userMechDef;
        }

        /// <summary>
        /// Saves a def to the user's custom units. It refuses while uninitialized or while a popup
        /// is up, and asks for a name when the nickname is blank. Otherwise it adds or updates the
        /// def in cloud settings, saves user settings, and clears Modified. Returns true only when
        /// saved.
        /// </summary>
        public bool ExportMechDef(MechDef mechDef) {
            if (!Initialized) { return false; }
            if (this.modifiedDialogShowing) {
                return false;
            }

            if (string.IsNullOrEmpty(this.mechInfoWidget.nickName)) {
                this.modifiedDialogShowing = true;
                GenericPopupBuilder.Create("Name Your BattleMech", "You must name your 'Mech before it can be exported.")
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {
                        this.modifiedDialogShowing = false;
                    }).Render();
                return false;
            }

            // AddOrUpdate keys on the def, so exporting an existing mech again replaces its saved
            // entry instead of duplicating it.
            Save.ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.AddOrUpdateMechDef(mechDef);
            Save.ActiveOrDefaultSettings.SaveUserSettings();

            this.Modified = false;
            modifiedIcon.SetActive(Modified);

            return true;
        }

        /// <summary>
        /// Sim only: repairs every location, then validates once.
        /// </summary>
        public void OnRepairAll() {
            if (!Initialized || !IsSimGame) { return; }
            if (this.dragItem != null) {
                return;
            }

            headWidget.RepairAll(true, true);
            centerTorsoWidget.RepairAll(true, true);
            leftTorsoWidget.RepairAll(true, true);
            rightTorsoWidget.RepairAll(true, true);
            leftArmWidget.RepairAll(true, true);
            rightArmWidget.RepairAll(true, true);
            leftLegWidget.RepairAll(true, true);
            rightLegWidget.RepairAll(true, true);

            this.ValidateLoadout(false);
        }

        private void DoAutoRepair() {
        }

        /// <summary>
        /// Empties every location, then flags the mech modified and validates once.
        /// </summary>
        public void OnStripEquipment() {
            if (!Initialized) { return; }
            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // Raised so each OnAddItem call skips its own ValidateLoadout while the eight strips
            // run.
            this.batchActionInProgress = true;

            headWidget.StripEquipment();
            centerTorsoWidget.StripEquipment();
            leftTorsoWidget.StripEquipment();
            rightTorsoWidget.StripEquipment();
            leftArmWidget.StripEquipment();
            rightArmWidget.StripEquipment();
            leftLegWidget.StripEquipment();
            rightLegWidget.StripEquipment();

            this.FlagAsModified();
            this.ValidateLoadout(false);

            this.batchActionInProgress = false;
        }

        /// <summary>
        /// Refuses with a popup if any location is destroyed; otherwise strips armor from every
        /// location and revalidates. Unlike OnStripEquipment, it raises no batch flag.
        /// </summary>
        public void OnStripArmor() {
            if (!Initialized) { return; }
            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // A single destroyed location blocks the action for the whole mech.
            if (this.headWidget.IsDestroyed || this.centerTorsoWidget.IsDestroyed || this.leftTorsoWidget.IsDestroyed || this.rightTorsoWidget.IsDestroyed || this.leftArmWidget.IsDestroyed || this.rightArmWidget.IsDestroyed || this.leftLegWidget.IsDestroyed || this.rightLegWidget.IsDestroyed) {
                modifiedDialogShowing = true;
                GenericPopupBuilder.Create("'Mech Location Destroyed", "You cannot auto-assign armor while a 'Mech location is Destroyed.")
                    .AddButton( "Okay", null, true, null )
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {

                        modifiedDialogShowing = false;
                    }).Render();
                return;
            }

            headWidget.StripArmor();
            centerTorsoWidget.StripArmor();
            leftTorsoWidget.StripArmor();
            rightTorsoWidget.StripArmor();
            leftArmWidget.StripArmor();
            rightArmWidget.StripArmor();
            leftLegWidget.StripArmor();
            rightLegWidget.StripArmor();

            this.FlagAsModified();
            this.ValidateLoadout(false);
        }

        /// <summary>
        /// Auto-assigns armor. It strips all armor, converts the spare tonnage to points, and
        /// splits them by the per-location ratio constants using floors. Any share above a
        /// location's capacity goes back to the pool, and locations with room are topped up one
        /// point at a time in a fixed priority. The clamped amounts are then applied and the mech
        /// is validated once.
        /// </summary>
        public void OnMaxArmor() {
            if (!Initialized) { return; }
            
            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            if (this.headWidget.IsDestroyed || this.centerTorsoWidget.IsDestroyed || this.leftTorsoWidget.IsDestroyed || this.rightTorsoWidget.IsDestroyed || this.leftArmWidget.IsDestroyed || this.rightArmWidget.IsDestroyed || this.leftLegWidget.IsDestroyed || this.rightLegWidget.IsDestroyed) {
                modifiedDialogShowing = true;
                GenericPopupBuilder.Create("'Mech Location Destroyed", "You cannot auto-assign armor while a 'Mech location is Destroyed.")
                    .AddButton( "Okay", null, true, null )
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {
                        modifiedDialogShowing = false;
                    }).Render();
                return;
            }

            // Clear out all armor, start fresh
            this.headWidget.StripArmor();
            this.centerTorsoWidget.StripArmor();
            this.leftTorsoWidget.StripArmor();
            this.rightTorsoWidget.StripArmor();
            this.leftArmWidget.StripArmor();
            this.rightArmWidget.StripArmor();
            this.leftLegWidget.StripArmor();
            this.rightLegWidget.StripArmor();

            // Refreshed so currentTonnage no longer counts the armor just stripped.
            this.mechInfoWidget.RefreshInfo(false);
            float totalMechTonnage = this.activeMechDef.Chassis.Tonnage;
            float currentMechTonnage = this.mechInfoWidget.currentTonnage;
            float tonnageRemaining = (totalMechTonnage - currentMechTonnage);
            
            // If we have no tonnage left, we can't do any armor automatic allocation
            if (tonnageRemaining <= 0f) {
                this.FlagAsModified();
                // update armor labels
                this.ValidateLoadout(false);
                return;
            }

            // determine how many points we can spend
            MechStatisticsConstantsDef statsConstants = UnityGameInstance.BattleTechGame.MechStatisticsConstants; 
            // Example: 5 spare tons at a per-point tonnage of 0.0625 gives 80 points. The result
            // is a float and may be fractional.
            float armorPointsAvailable = (tonnageRemaining / statsConstants.TONNAGE_PER_ARMOR_POINT);

            // We maintain a dictionary of the armor that we add to each location. This is so we keep things
            // consistent potentially in the case where we need to get fancy with the remainder calculations
            Dictionary<ArmorLocation, float> armorToAdjust = new Dictionary<ArmorLocation, float>();
            Dictionary<ArmorLocation, float> remainderArmorTargets = new Dictionary<ArmorLocation, float>();

            // set a starting point for each location
            armorToAdjust[ArmorLocation.Head] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioHead);
            // Example: 80 points with a center torso ratio of 0.17 gives floor(13.6) = 13. The
            // fractions dropped from all eleven shares make up remainderPoints below.
            armorToAdjust[ArmorLocation.CenterTorso] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioCenterTorso);
            armorToAdjust[ArmorLocation.CenterTorsoRear] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioCenterTorsoRear);
            armorToAdjust[ArmorLocation.LeftTorso] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioLeftTorso);
            armorToAdjust[ArmorLocation.LeftTorsoRear] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioLeftTorsoRear);
            armorToAdjust[ArmorLocation.RightTorso] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioRightTorso);
            armorToAdjust[ArmorLocation.RightTorsoRear] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioRightTorsoRear);
            armorToAdjust[ArmorLocation.LeftArm] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioLeftArm);
            armorToAdjust[ArmorLocation.RightArm] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioRightArm);
            armorToAdjust[ArmorLocation.LeftLeg] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioLeftLeg);
            armorToAdjust[ArmorLocation.RightLeg] = Mathf.Floor(armorPointsAvailable * statsConstants.ArmorAllocationRatioRightLeg);


            // Determine how many armor points remain
            float remainderPoints = armorPointsAvailable - (armorToAdjust[ArmorLocation.Head] + armorToAdjust[ArmorLocation.CenterTorso] +
                armorToAdjust[ArmorLocation.CenterTorsoRear] + armorToAdjust[ArmorLocation.LeftTorso] + armorToAdjust[ArmorLocation.LeftTorsoRear] +
                armorToAdjust[ArmorLocation.RightTorso] + armorToAdjust[ArmorLocation.RightTorsoRear] + armorToAdjust[ArmorLocation.LeftArm] +
                armorToAdjust[ArmorLocation.RightArm] + armorToAdjust[ArmorLocation.LeftLeg] + armorToAdjust[ArmorLocation.RightLeg]);

            // Calculate the amount "left over" for any location that ends up with armor remaining to add.
            // These are then "topped off" in the order specified by the list originalLocations
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.Head);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.CenterTorso);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.CenterTorsoRear);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.LeftTorso);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.LeftTorsoRear);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.RightTorso);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.RightTorsoRear);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.LeftArm);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.RightArm);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.LeftLeg);
            CalculateLocationArmorDifferences(ref armorToAdjust, ref remainderArmorTargets, ref remainderPoints, ArmorLocation.RightLeg);

            if (remainderPoints > 0f) {
                // The top-up order runs front torsos, arms and legs, then rear torsos, and finally
                // the head, so leftover points go to the front first.
                List<ArmorLocation> originalLocations = new List<ArmorLocation> { ArmorLocation.CenterTorso, ArmorLocation.LeftTorso, ArmorLocation.RightTorso, ArmorLocation.LeftArm, ArmorLocation.RightArm, ArmorLocation.LeftLeg, ArmorLocation.RightLeg, ArmorLocation.CenterTorsoRear, ArmorLocation.LeftTorsoRear, ArmorLocation.RightTorsoRear, ArmorLocation.Head };
                float armorAmountCurrent = 0f;

                // Each pass gives one point to every location that still has room, in the order
                // above. A location leaves the target map when its room reaches zero, and the
                // loops stop when points or targets run out. Example: with 3 points and room CT 1,
                // LT 5, pass one gives CT and LT a point each and CT drops out; pass two gives LT
                // another point, leaving 0 points. Any remainder above zero buys a whole point, so
                // 0.4 leaves -0.6.
                while (remainderArmorTargets.Count > 0 && remainderPoints > 0f) {
                    foreach (ArmorLocation loc in originalLocations) {
                        if (remainderArmorTargets.ContainsKey(loc)) {
                            remainderPoints -= 1f;

                            // increment to the number of items in this armor location
                            armorAmountCurrent = armorToAdjust[loc] + 1;
                            armorToAdjust[loc] = armorAmountCurrent;

                            // Determine if this location still needs armor
                            armorAmountCurrent = remainderArmorTargets[loc] - 1;
                            remainderArmorTargets[loc] = armorAmountCurrent;
                            if (remainderArmorTargets[loc] <= 0f) {
                                // we remove armor locations as we need - this allows us to just add points to the remainder portion before we break out of
                                // execution cycle
                                remainderArmorTargets.Remove(loc);
                            }

                            // Break execution on zero or result
                            if (remainderArmorTargets.Count <= 0) {
                                break;
                            }
                            if (remainderPoints <= 0f) {
                                break;
                            }
                        }
                        
                    }
                }
            }

            // Apply the new armor settings to each of the components
            headWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.Head], -headWidget.maxArmor, headWidget.maxArmor), suppressValidation: true);

            // Front and rear of each torso are applied separately, each clamped to plus or minus
            // its own maximum. Validation is suppressed on each call so that only the final
            // ValidateLoadout runs.
            centerTorsoWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.CenterTorso], -centerTorsoWidget.maxArmor, centerTorsoWidget.maxArmor), suppressValidation: true);
            centerTorsoWidget.ModifyArmor(true, Mathf.Clamp(armorToAdjust[ArmorLocation.CenterTorsoRear], -centerTorsoWidget.maxRearArmor, centerTorsoWidget.maxRearArmor), suppressValidation: true);

            leftTorsoWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.LeftTorso], -leftTorsoWidget.maxArmor, leftTorsoWidget.maxArmor), suppressValidation: true);
            leftTorsoWidget.ModifyArmor(true, Mathf.Clamp(armorToAdjust[ArmorLocation.LeftTorsoRear], -leftTorsoWidget.maxRearArmor, leftTorsoWidget.maxRearArmor), suppressValidation: true);

            rightTorsoWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.RightTorso], -rightTorsoWidget.maxArmor, rightTorsoWidget.maxArmor), suppressValidation: true);
            rightTorsoWidget.ModifyArmor(true, Mathf.Clamp(armorToAdjust[ArmorLocation.RightTorsoRear], -rightTorsoWidget.maxRearArmor, rightTorsoWidget.maxRearArmor), suppressValidation: true);

            leftArmWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.LeftArm], -leftArmWidget.maxArmor, leftArmWidget.maxArmor), suppressValidation: true);
            rightArmWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.RightArm], -rightArmWidget.maxArmor, rightArmWidget.maxArmor), suppressValidation: true);

            leftLegWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.LeftLeg], -leftLegWidget.maxArmor, leftLegWidget.maxArmor), suppressValidation: true);
            rightLegWidget.ModifyArmor(false, Mathf.Clamp(armorToAdjust[ArmorLocation.RightLeg], -rightLegWidget.maxArmor, rightLegWidget.maxArmor), suppressValidation: true);
            
            // Refresh UI info after armor is set
            this.mechInfoWidget.RefreshInfo(false);
            currentMechTonnage = this.mechInfoWidget.currentTonnage;
            tonnageRemaining = (totalMechTonnage - currentMechTonnage);

            this.FlagAsModified();
            this.ValidateLoadout(false);
        }

        /// <summary>
        /// Computes a location's room as max minus (current plus share), using rear values for the
        /// three rear locations. Positive room makes the location a top-up target. Zero or negative
        /// room is subtracted from remainderPoints, so an overshoot returns to the pool. Example:
        /// max 45, current 0 and share 50 give room -5; the pool grows by 5, and the apply step
        /// later clamps the 50 down to 45.
        /// </summary>
        private void CalculateLocationArmorDifferences(ref Dictionary<ArmorLocation, float> armorAdjustments, ref Dictionary<ArmorLocation, float> armorRemainderTargets, ref float remainderPoints, ArmorLocation loc) {
            bool isRear = (loc == ArmorLocation.CenterTorsoRear || loc == ArmorLocation.LeftTorsoRear || loc == ArmorLocation.RightTorsoRear);
            float armorRemainder = 0f;
            if (isRear) {
                armorRemainder = (this.GetLocationWidget(loc).maxRearArmor - (this.GetLocationWidget(loc).currentRearArmor + armorAdjustments[loc]));
            } else {
                armorRemainder = (this.GetLocationWidget(loc).maxArmor - (this.GetLocationWidget(loc).currentArmor + armorAdjustments[loc]));
            }
            // A location with exactly zero room is neither a target nor changes the pool.
            if (armorRemainder > 0f) {
                armorRemainderTargets[loc] = armorRemainder;
            } else {
                remainderPoints = remainderPoints - armorRemainder;
            }
        }

        public void OnSetToStock() {
            logger.LogError("Not Implemented");
        }

        /// <summary>
        /// Only acts once the mech is loaded, modified and not being dragged.
        /// </summary>
        public void OnRevertMech() {
            if (!Initialized || !Modified) { return; }

            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            ConfirmRevertMech();
        }

        /// <summary>
        /// Strips armor and equipment, then in the sim rebuilds storage from the snapshot,
        /// repopulates the list and empties the dismount bin before reloading originalMechDef.
        /// LoadMech's ClearData empties pendingWorkOrders, and CreateBaseWorkOrder then rebuilds
        /// them from existingBaseWorkOrder or a new order.
        /// </summary>
        public void ConfirmRevertMech() {
            OnStripArmor();
            OnStripEquipment();

            // We need to refresh this here in sim
            if (this.IsSimGame) {
                this.inventoryWidget.ClearInventory();
                this.storageInventory = new List<MechComponentRef>(this.originalStorageInventory);
                this.PopulateInventory();
                this.dismountWidget.ClearInventory();
            }
            LoadMech(originalMechDef);
            DoAutoRepair();
        }

        /// <summary>
        /// Counts destroyed, non-fixed components in activeMechDef as of the last validation, but
        /// only to decide whether to flag the mech modified. The strip itself runs on every
        /// location either way.
        /// </summary>
        public void OnStripDestroyedComponents() {
            if (!Initialized) { return; }

            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // We don't want to return value because the batch action should apply even if
            // there aren't destroyed components. 
            int destroyedCount = 0;
            for (int i = 0; i < activeMechDef.Inventory.Length; i++) {
                MechComponentRef mechComponentRef = activeMechDef.Inventory[i];
                if (mechComponentRef.DamageLevel == ComponentDamageLevel.Destroyed && !mechComponentRef.IsFixed) {
                    destroyedCount++;
                }
            }

            headWidget.StripDestroyedComponents();
            centerTorsoWidget.StripDestroyedComponents();
            leftTorsoWidget.StripDestroyedComponents();
            rightTorsoWidget.StripDestroyedComponents();
            leftArmWidget.StripDestroyedComponents();
            rightArmWidget.StripDestroyedComponents();
            leftLegWidget.StripDestroyedComponents();
            rightLegWidget.StripDestroyedComponents();

            if (destroyedCount > 0) {
                FlagAsModified();
            }

            this.ValidateLoadout(false);
        }

        /// <summary>
        /// Skirmish only. Strips the current mech and loads a def rebuilt from the stripped
        /// widgets, named after the chassis variant and keeping the prefab override. LoadMech then
        /// resets Modified.
        /// </summary>
        public void OnNewMech() {
            if (!Initialized || activeMechDef == null) { return; }
            if (this.IsSimGame) {
                return;
            }
            OnStripArmor();
            OnStripEquipment();

            // Example: a variant named "HBK-4G" yields the nickname "Unnamed HBK-4G".
            MechDef newMechDef = CreateMechDef(string.Format("Unnamed {0}", activeMechDef.Chassis.VariantName), "");
            newMechDef.prefabOverride = activeMechDef.prefabOverride;
            LoadMech(newMechDef);
        }

        /// <summary>
        /// Validates, then takes one of four paths: a blank-name popup, a blocking error popup with
        /// no confirm button, a warning popup whose Confirm continues to the receipt in the sim or
        /// DoConfirmRefit in skirmish, or, when there are no issues, the same continuation
        /// directly.
        /// </summary>
        public void OnConfirmClicked() {
            if (!Initialized) { return; }

            // catch instances when we're dragging stuff
            if (this.dragItem != null) {
                return;
            }

            // We are already showing one of these dialogs
            if (modifiedDialogShowing) {
                return;
            }

            // Set before validating so a repeated click while this method or its popups run
            // returns early.
            modifiedDialogShowing = true;
            ValidateLoadout(true);

            // The name check comes before the loadout errors, so a blank name is reported even
            // when the loadout also has problems.
            if (!mechInfoWidget.IsNameValid()) {
                modifiedDialogShowing = true;
                GenericPopupBuilder.Create("Invalid 'Mech Nickname", "Your 'Mech name cannot be blank.")
                    .AddButton( "Okay", null, true, null )
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {

                        modifiedDialogShowing = false;
                    }).Render();
                return;
            }

            string cantSaveError = GetCantSaveErrorString().ToString(true);
            string nonFieldableError = GetNonFieldableErrorString().ToString(true);
            // The blocking popup offers no confirm button, so the user can only close it and fix
            // the loadout.
            if (!string.IsNullOrEmpty(cantSaveError)) {
                modifiedDialogShowing = true;
                GenericPopupBuilder.Create("Invalid 'Mech", cantSaveError)
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {

                        modifiedDialogShowing = false;
                    }).Render();
            } else {
                // Warnings allow continuing: Go Back closes the popup, while Confirm proceeds the
                // same way as a clean confirm.
                if (!string.IsNullOrEmpty(nonFieldableError)) {
                    if (this.IsSimGame) {
                        modifiedDialogShowing = true;
                        GenericPopupBuilder.Create("'Mech not ready for Battle", nonFieldableError)
                            .AddButton( "Go Back", null, true, null )
                            .AddButton( "Confirm", ShowWorkOrderReceipt, true, null )
                            .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                            .SetAlwaysOnTop().SetOnClose(() =>
                            {

                                modifiedDialogShowing = false;
                            }).Render();
                    } else {
                        modifiedDialogShowing = true;
                        GenericPopupBuilder.Create("'Mech not ready for Battle", nonFieldableError)
                            .AddButton( "Go Back", null, true, null )
                            .AddButton( "Confirm", this.DoConfirmRefit, true, null )
                            .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                            .SetAlwaysOnTop().SetOnClose(() =>
                            {

                                modifiedDialogShowing = false;
                            }).Render();
                    }
                } else {
                    // Cleared before ShowWorkOrderReceipt, which returns immediately while the
                    // flag is set.
                    modifiedDialogShowing = false;
                    if (this.IsSimGame) {
                        ShowWorkOrderReceipt();
                        return;
                    } else {
                        DoConfirmRefit();
                    }
                }
            }

        }

        /// <summary>
        /// Opens the receipt popup for the first pending order, passing whether the nickname
        /// changed. The popup's confirm runs DoConfirmRefit, and its cancel clears the dialog flag.
        /// </summary>
        private void ShowWorkOrderReceipt() {
            if (this.modifiedDialogShowing) {
                return;
            }

            this.modifiedDialogShowing = true;
            // The sim prunes the base order in place before it is shown, so the receipt reflects
            // the pruned sub-entries.
            this.sim.PruneWorkOrder(ref this.baseWorkOrder);
            UIManager.Instance.GetOrCreatePopupModule<MechLabWorkReceiptWidget>("", true).SetData(this.sim, this.activeMechDef, this.pendingWorkOrders[0], this.CurrentNickname != this.OriginalNickname, new UnityAction(this.DoConfirmRefit), new UnityAction(this.CancelWorkOrderReceipt));
        }

        /// <summary>
        /// Returns zeros unless the lab is initialized in the sim with a mech and a base order.
        /// Days are the summed sub-entry costs divided by MechTechSkill and rounded up; for
        /// example, 30 + 20 = 50 at skill 15 gives ceil(3.33) = 4 days. C-Bills are summed only
        /// over mech lab sub-entries.
        /// </summary>
        public void CalculateSimGameWorkOrderCost(out int cBillCost, out int daysCost) {
            cBillCost = 0;
            daysCost = 0;
            if (!this.Initialized || !this.IsSimGame || this.activeMechDef == null || this.baseWorkOrder == null) {
                return;
            }

            this.sim.PruneWorkOrder(ref this.baseWorkOrder);
            //calc the cost of the work order materials
            WorkOrderEntry mechLabOrder = this.pendingWorkOrders[0];
            int MechTechSkill = sim.MechTechSkill;
            for (int i = 0; i < mechLabOrder.SubEntryCount; i++) {
                WorkOrderEntry orderEntry = mechLabOrder.SubEntries[i];
                daysCost += orderEntry.GetCost();
                WorkOrderEntry_MechLab mechLabEntry = orderEntry as WorkOrderEntry_MechLab;
                if (mechLabEntry != null) {
                    cBillCost += mechLabEntry.GetCBillCost();
                }
            }
            daysCost = Mathf.Max(0, Mathf.CeilToInt(daysCost / (float)MechTechSkill));

            //if changing the model but not making any changes - no charge
            if (this.baseWorkOrder.SubEntryCount < 1 && this.CurrentNickname != this.OriginalNickname) {
                daysCost = 0;
            }
        }

        public void CancelWorkOrderReceipt() {
            this.modifiedDialogShowing = false;
        }

        /// <summary>
        /// Hands the results to whichever callback SetData stored. The sim callback gets
        /// pendingWorkOrders, the nickname, and the C-Bill cost of incomplete tasks on a resumed
        /// order (0 for a new one), followed by an Iron Man save request when a simulation exists.
        /// Otherwise the skirmish callback runs. The lab is exited in every case.
        /// </summary>
        public void DoConfirmRefit() {
            if (this.simGameConfirmCallback != null) {
                int cBillCost = 0;
                if (this.existingBaseWorkOrder != null) {
                    cBillCost = this.existingBaseWorkOrder.GetCBillCostForIncompleteTasks();
                }
                this.simGameConfirmCallback(this.pendingWorkOrders, this.CurrentNickname, cBillCost);
                SimGameState simulation = UnityGameInstance.BattleTechGame.Simulation;
                if (simulation != null) {
                    simulation.TriggerIronManSave();
                }
            } else if (this.skirmishConfirmCallback != null) {
                this.skirmishConfirmCallback();
            }
            ExitMechLab();
        }

        /// <summary>
        /// Exits at once when nothing has changed; otherwise asks before discarding, and its
        /// Confirm button exits.
        /// </summary>
        public void OnCancelClicked() {
            if (this.dragItem != null) {
                return;
            }

            if (modifiedDialogShowing) {
                return;
            }
            if (Modified) {
                modifiedDialogShowing = true;
                GenericPopupBuilder.Create("Modified BattleMech Loadout", "Do you want to exit and discard all unsaved changes?")
                    .AddButton( "Cancel", null, true, null ).AddButton( "Confirm", ExitMechLab, true, null )
                    .CancelOnEscape().AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill)
                    .SetAlwaysOnTop().SetOnClose(() =>
                    {

                        modifiedDialogShowing = false;
                    }).Render();
            } else {
                ExitMechLab();
            }
        }

        /// <summary>
        /// Runs the close callback and clears the dialog flag. In the sim only, it also closes any
        /// open shop, which applies its purchases and sales, and returns this module to the pool.
        /// </summary>
        public void ExitMechLab() {
            if (this.onCloseCallback != null) {
                this.onCloseCallback();
            }
            this.modifiedDialogShowing = false;

            if (this.IsSimGame) {
                this.CloseShop();
                this.Pool(false);
            }
        }

        /// <summary>
        /// Finds the element for a sim uid. Mounted locations are searched first, then components
        /// held by a sim work order, which are wrapped in a new slot element parented to this panel
        /// without copying the ref. The storage list is searched last, by uid, definition id and
        /// damage level. If nothing matches, every work order component is logged and
        /// ArgumentException is thrown, which aborts the replay.
        /// </summary>
        private IMechLabDraggableItem GetEquipmentItemForUID(string simGameUID, string componentID, ComponentDamageLevel damageLevel) {
            IMechLabDraggableItem resultItem = null;
            resultItem = headWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = centerTorsoWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = leftTorsoWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = rightTorsoWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = leftArmWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = rightArmWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = leftLegWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            resultItem = rightLegWidget.FindEquipmentItem(simGameUID);
            if (resultItem != null) {
                return resultItem;
            }
            MechComponentRef compRef = this.Sim.GetWorkOrderComponent(simGameUID);
            if (compRef != null) {
                resultItem = CreateMechComponentItem(compRef, false, compRef.MountedLocation, this);
                return resultItem;
            }
            resultItem = this.inventoryWidget.FindEquipmentItem(simGameUID, componentID, damageLevel); //We search using the unused params after these other methods fail, for weapons we want to get one that ISNT mounted if there's two in the store.
            if (resultItem != null) {
                return resultItem;
            }
            List<MechComponentRef> invWOComp = this.Sim.WorkOrderComponents;
            for (int i = 0; i < invWOComp.Count; i++) {
                MechComponentRef invWO = invWOComp[i];
                logger.LogError("WorkOrderComponent: " + invWO.ComponentDefID + ", simid: " + invWO.SimGameUID);
            }
            throw new ArgumentException("GetEquipmentItemForUID could not find item for uid " + simGameUID);
        }

        /// <summary>
        /// Resumes the caller's base order or creates a generic one titled with the mech's name. It
        /// binds the order to activeMechDef, adds it to pendingWorkOrders, and replays its existing
        /// sub-entries so the widgets show an in-progress refit. Replays pass validate as false, so
        /// they add no new sub-entries.
        /// </summary>
        public void CreateBaseWorkOrder() {
            if (!this.IsSimGame) {
                return;
            }

            WorkOrderEntry_MechLab mechLabOrder = this.existingBaseWorkOrder;
            if (mechLabOrder == null) {
                logger.LogDebug("No existing base work order, creating a new one");
                string baseDesc = Strings.T("Modify 'Mech - {0}", this.activeMechDef.Description.Name);
                mechLabOrder = new WorkOrderEntry_MechLab(WorkOrderType.MechLabGeneric, "MechLab-BaseWorkOrder", baseDesc,
                    this.activeMechDef.GUID, 0, Strings.T(this.Sim.Constants.Story.GeneralMechWorkOrderCompletedText, this.activeMechDef.Description.Name));
            }
            mechLabOrder.SetMechDef(this.activeMechDef);
            this.pendingWorkOrders.Add(mechLabOrder);

            this.baseWorkOrder = mechLabOrder;

            // Sub-entries are replayed in their stored order, so a later install of the same
            // component overrides an earlier one.
            if (mechLabOrder.SubEntryCount > 0) {
                logger.Log("BaseWorkOrder has " + mechLabOrder.SubEntryCount + " suborders. Applying.");
                for (int i = 0; i < mechLabOrder.SubEntryCount; i++) {
                    this.ApplyWorkOrder(mechLabOrder.SubEntries[i]);
                }
            }
        }

        /// <summary>
        /// Replays one sub-entry onto the widgets. Installs move the element to its desired
        /// location, or back through OnAddItem when the location is None. Repairs fix the component
        /// or structure, and armor orders set front and rear values. Entries already complete in
        /// the mech lab are skipped, and an entry whose runtime type does not match its Type falls
        /// through without effect.
        /// </summary>
        private void ApplyWorkOrder(WorkOrderEntry entry) {
            switch (entry.Type) {
                case WorkOrderType.MechLabComponentInstall: {
                        var installOrder = entry as WorkOrderEntry_InstallComponent;
                        if (installOrder != null) {
                            if (installOrder.IsMechLabComplete) {
                                return;
                            }

                            string compDefID = installOrder.MechComponentID;
                            string uid = installOrder.ComponentSimGameUID; 
                            IMechLabDraggableItem equip = this.GetEquipmentItemForUID(uid, compDefID, installOrder.DamageLevel);
                            // The element is detached from wherever the search found it before
                            // being placed again.
                            equip.RemoveFromParent(false);
                            if (installOrder.DesiredLocation == ChassisLocations.None) {
                                // Dropped in inventory
                                this.OnAddItem(equip, false);
                            } else {
                                MechLabLocationWidget locWidget = this.GetLocationWidget(installOrder.DesiredLocation);
                                locWidget.OnAddItem(equip, false);
                                // MountedLocation is set after the widget accepts the element, and
                                // hardpoints are then refreshed to count it.
                                equip.MountedLocation = installOrder.DesiredLocation;
                                locWidget.RefreshHardpointData();
                            }
                            return;
                        }
                        break;
                    }
                case WorkOrderType.MechLabComponentRepair: {
                        var repairOrder = entry as WorkOrderEntry_RepairComponent;
                        if (repairOrder != null) {
                            if (repairOrder.IsMechLabComplete) {
                                return;
                            }

                            string compDefID = repairOrder.MechComponentID;
                            string uid = repairOrder.ComponentSimGameUID; 
                            IMechLabDraggableItem equip = GetEquipmentItemForUID(uid, compDefID, repairOrder.DamageLevel);

                            equip.RepairComponent(false);
                            return;
                        }
                        break;
                    }
                case WorkOrderType.MechLabModifyArmor: {
                        var armorOrder = entry as WorkOrderEntry_ModifyMechArmor;
                        if (armorOrder != null) {
                            if (armorOrder.IsMechLabComplete) {
                                return;
                            }

                            ChassisLocations loc = armorOrder.Location;
                            int frontArmor = armorOrder.DesiredFrontArmor;
                            int rearArmor = armorOrder.DesiredRearArmor;
                            MechLabLocationWidget locWidget = GetLocationWidget(loc);
                            locWidget.SetArmor(false, frontArmor, false);
                            locWidget.SetArmor(true, rearArmor, false);
                            return;
                        }
                        break;
                    }
                case WorkOrderType.MechLabMechRepair: {
                        var structOrder = entry as WorkOrderEntry_RepairMechStructure;
                        if (structOrder != null) {
                            if (structOrder.IsMechLabComplete) {
                                return;
                            }

                            ChassisLocations loc = structOrder.Location;
                            MechLabLocationWidget locWidget = this.GetLocationWidget(loc);
                            locWidget.RepairStructure(false);
                            return;
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Sim only. A mounted component gets a repair sub-entry on the base order; any other
        /// component becomes its own pending order.
        /// </summary>
        public void OrderItemRepair(IMechLabDraggableItem item) {
            if (!IsSimGame) {
                return;
            }

            bool repairingMounted = item.MountedLocation != ChassisLocations.None;
            WorkOrderEntry_RepairComponent newOrder = this.Sim.CreateComponentRepairWorkOrder(item.ComponentRef, repairingMounted);
            if (repairingMounted) {
                this.baseWorkOrder.AddSubEntry(newOrder);
            } else {
                // This branch executes if we trigger "Repair" from the inventory list
                logger.LogError("MechLab OrderItemRepair is attempting to repair item " + item.ComponentRef.ComponentDefID + ", but it is not on the mech!");
                this.pendingWorkOrders.Add(newOrder);
            }
        }

        public void OnButtonClicked(IMechLabDraggableItem item) {
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item) {
        }
        
        /// <summary>
        /// Opens the shop over the lab; CloseShop later applies whatever was bought or sold.
        /// </summary>
        public void OnStoreClicked() {
            this.OpenShop();
        }

        /// <summary>
        /// Starts a drag and returns whether it began. It refuses before loading, on a repeat grab
        /// of the current element, while a popup is up, in view mode, and for out-of-stock storage
        /// entries. Mech items drag themselves, while storage entries spawn a copied slot element.
        /// The element is reparented to the panel, placed at the pointer, and drop highlights are
        /// shown.
        /// </summary>
        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData) {
            if (!Initialized) {
                return false;
            }

            if (item != null && this.dragItem != null && item.Equals(this.dragItem)) {
                return false;
            }
            // We are already showing one of these dialogs
            if (modifiedDialogShowing) {
                return false;
            }

            // Ignore drags in paint mode
            if (currentBayMode == BayMode.ViewMech) {
                return false;
            }

            InventoryItemElement_NotListView inventoryItem = item as InventoryItemElement_NotListView;
            // Only storage elements are checked for stock; items taken from the mech are always
            // movable.
            if (item.ItemType != MechLabDraggableItemType.MechComponentItem) {
                if (inventoryItem != null) {
                    if (inventoryItem.IsOutOfStock) {
                        return false;
                    }
                }
            }

            // Any drag still in progress is dropped onto the panel first, so at most one drag
            // element exists at a time.
            if (this.dragItem != null) {
                this.OnDrop(null);
            }

            IMechLabDropTarget droppedOn = item.DropParent;

            // Remove item form parent transform and focus
            bool wasRemoved = item.RemoveFromParent(true);

            // Item came from MechLocationWidget and was successfully removed
            bool validate = (droppedOn.dropTargetType == MechLabDropTargetType.MechLocation || droppedOn.dropTargetType == MechLabDropTargetType.Dismount) && wasRemoved;
            // Taking an item off a location or the dismount bin changes the loadout, so validation
            // runs at once; a grab from storage does not.
            if (validate) {
                this.ValidateLoadout(false);
            }

            bool killListElementController = false;
            // This is for things that were dragged from the actual mech
            if (item.ItemType == MechLabDraggableItemType.MechComponentItem) {
                // Items already on the mech are moved as they are; no copy is made.
                this.dragItem = item as MechLabItemSlotElement;
            } else {
                // This is for things that were dragged from the inventory

                // In battletech, you may swap items about on the 'mech, even if you have no additional items no longer
                // present in storage. Which means that we still need to be able to swap it about. If the item WAS
                // removed and also has a count of 0, then we want to allow the replacement spawn state, but then go
                // ahead and let it get cleaned up once we're done.
                if (wasRemoved && inventoryItem.controller != null) {
                    if (inventoryItem.controller.quantity <= 0) {
                        killListElementController = true;
                    }
                }

                // Instance a new draggable component as a child of MechLab - this is to stop the component from scaling with
                // placed items and any other parent transform scaling effects we want to do. Also solves parent culling issues
                this.dragItem = this.CreateMechComponentItem(item.ComponentRef, true, item.MountedLocation, item.DropParent, inventoryItem);
            }
            // Kept so ClearDragItem can mark the grabbed element as handled when the drag ends.
            this.originalDragEventItem = item;

            // Raycasts are turned off so pointer events pass through the dragged element to the
            // drop targets beneath it.
            this.dragItem.thisCanvasGroup.blocksRaycasts = false;
            // Reparenting keeps the world position, and the scale is then reset so location
            // scaling does not carry over.
            this.dragItem.transform.SetParent(this.CachedTransform, true);
            this.dragItem.transform.localScale = Vector3.one;

            // In screen-space-camera mode the mouse position is converted to world space on the
            // parent's depth plane; otherwise the screen position is used directly.
            if (UIManager.Instance.UIRoot.renderMode == RenderMode.ScreenSpaceCamera) {
                // dragItem positioned on initial grab
                Vector3 movePos = LazySingletonBehavior<UIManager>.Instance.UICamera.ScreenToWorldPoint(Input.mousePosition);
                movePos.z = transform.parent.transform.position.z;
                this.dragItem.transform.position = movePos;
            } else {
                // dragItem positioned on initial grab
                this.dragItem.transform.position = Input.mousePosition;
            }

            RefreshDropHighlights(this.dragItem);

            // We killed the list element controller off, it really should have a quantity > 0 right now
            if (killListElementController && inventoryItem != null) {
                inventoryItem.controller.Pool();
            }

            return true;
        }

        /// <summary>
        /// With null, switches every highlight off. Otherwise each location highlights according to
        /// its ValidateAdd result for the item. An in-place swap is flagged when, in the sim, the
        /// dragged element's original drop parent is this panel.
        /// </summary>
        private void RefreshDropHighlights(IMechLabDraggableItem item) {
            if (item == null) {
                this.inventoryWidget.ShowHighlightFrame(false);
                this.headWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.centerTorsoWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.leftTorsoWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.rightTorsoWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.leftArmWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.rightArmWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.leftLegWidget.ShowHighlightFrame(false, UIColor.Gold);
                this.rightLegWidget.ShowHighlightFrame(false, UIColor.Gold);
                return;
            }

            bool isSim = this.IsSimGame;

            // An item without a component ref leaves the current highlights as they are.
            if (item.ComponentRef == null) {
                return;
            }

            MechLabItemSlotElement dragElement = item as MechLabItemSlotElement;
            MechComponentRef compRef = item.ComponentRef;
            
            WeaponDef weaponDef = compRef.Def as WeaponDef;
            bool isInPlaceSwap = false;
            if (dragElement != null) {
                isInPlaceSwap = isSim && dragElement.OriginalDropParent.Equals(this);
            }
            this.headWidget.ShowHighlightFrame(item.ComponentRef, weaponDef, isInPlaceSwap, this.headWidget.ValidateAdd(compRef));
            this.centerTorsoWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.centerTorsoWidget.ValidateAdd(compRef));
            this.leftTorsoWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.leftTorsoWidget.ValidateAdd(compRef));
            this.rightTorsoWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.rightTorsoWidget.ValidateAdd(compRef));
            this.leftArmWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.leftArmWidget.ValidateAdd(compRef));
            this.rightArmWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.rightArmWidget.ValidateAdd(compRef));
            this.leftLegWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.leftLegWidget.ValidateAdd(compRef));
            this.rightLegWidget.ShowHighlightFrame(compRef, weaponDef, isInPlaceSwap, this.rightLegWidget.ValidateAdd(compRef));
        }

        /// <summary>
        /// Greys out each storage element the mech cannot use in any location, using the simple
        /// location checks. It is called after population, loading, drops and shop changes.
        /// </summary>
        private void RefreshInventorySelectability() {
            foreach (InventoryItemElement_NotListView widget in inventoryWidget.localInventory) {
                widget.SetOutOfStockOverlay(!MechCanEquipItem(widget, false));
            }
        }

        /// <summary>
        /// Returns false with no loaded mech, which greys out the whole list. Ammo is judged by
        /// hardpoint type; any other item is allowed if at least one location accepts it, either by
        /// the full or the simple check depending on validDropOnly. The list controller's
        /// definition takes priority over the element's component ref.
        /// </summary>
        private bool MechCanEquipItem(InventoryItemElement_NotListView item, bool validDropOnly) {
            if (this.activeMechDef == null) {
                return false;
            }
            MechComponentDef itemDef;
            if (item.controller != null) {
                if (item.controller.componentDef.ComponentType == ComponentType.AmmunitionBox) {
                    return MechCanUseAmmo(item.controller.ammoBoxDef);
                }
                itemDef = item.controller.componentDef;
            } else {
                MechComponentRef compRef = item.ComponentRef;
                if (compRef.ComponentDefType == ComponentType.AmmunitionBox) {
                    return MechCanUseAmmo(compRef.Def as AmmunitionBoxDef);
                }
                itemDef = compRef.Def;
            }

            if (validDropOnly) {
                return this.headWidget.ValidateAdd(itemDef) ||
                    this.centerTorsoWidget.ValidateAdd(itemDef) ||
                    this.leftTorsoWidget.ValidateAdd(itemDef) ||
                    this.rightTorsoWidget.ValidateAdd(itemDef) ||
                    this.leftArmWidget.ValidateAdd(itemDef) ||
                    this.rightArmWidget.ValidateAdd(itemDef) ||
                    this.leftLegWidget.ValidateAdd(itemDef) ||
                    this.rightLegWidget.ValidateAdd(itemDef);
            } else {
                return this.headWidget.ValidateAddSimple(itemDef) ||
                    this.centerTorsoWidget.ValidateAddSimple(itemDef) ||
                    this.leftTorsoWidget.ValidateAddSimple(itemDef) ||
                    this.rightTorsoWidget.ValidateAddSimple(itemDef) ||
                    this.leftArmWidget.ValidateAddSimple(itemDef) ||
                    this.rightArmWidget.ValidateAddSimple(itemDef) ||
                    this.leftLegWidget.ValidateAddSimple(itemDef) ||
                    this.rightLegWidget.ValidateAddSimple(itemDef);
            }
        }

        /// <summary>
        /// Ammo is usable when the mech has at least one hardpoint of the matching kind, as counted
        /// by the info widget; a category that is none of the four is always allowed. Example:
        /// missile ammo on a mech with zero missile hardpoints returns false.
        /// </summary>
        private bool MechCanUseAmmo(AmmunitionBoxDef ammoBoxDef) {
            AmmoCategoryValue ammoCat = ammoBoxDef.Ammo.AmmoCategoryValue;
            if (ammoCat.IsBallistic) {
                return mechInfoWidget.totalBallisticHardpoints > 0;
            } else if (ammoCat.IsSupport) {
                return mechInfoWidget.totalSmallHardpoints > 0;
            } else if (ammoCat.IsMissile) {
                return mechInfoWidget.totalMissileHardpoints > 0;
            } else if (ammoCat.IsEnergy) {
                return mechInfoWidget.totalEnergyHardpoints > 0;
            }
            return true;
        }

        /// <summary>
        /// Hover highlights are shown only when no drag is in progress, so they do not replace the
        /// dragged item's highlights.
        /// </summary>
        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData) {
            if (this.dragItem != null) {
                return;
            }

            this.RefreshDropHighlights(item);
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData) {
            if (this.dragItem != null) {
                return;
            }

            this.RefreshDropHighlights(null);
        }

        /// <summary>
        /// Moves the dragged element to the pointer, using the same screen-to-world rule as
        /// OnItemGrab.
        /// </summary>
        public void OnDrag(PointerEventData eventData) {
            if (this.dragItem != null) {
                if (UIManager.Instance.UIRoot.renderMode == RenderMode.ScreenSpaceCamera) {
                    Vector3 movePos = LazySingletonBehavior<UIManager>.Instance.UICamera.ScreenToWorldPoint(Input.mousePosition);
                    movePos.z = transform.parent.transform.position.z;

                    dragItem.transform.position = movePos;
                } else {
                    dragItem.transform.position = Input.mousePosition;
                }
            }
        }

        /// <summary>
        /// Lets another component end a drag by making the given element the drag item and dropping
        /// it onto the panel.
        /// </summary>
        public void ForceItemDrop(MechLabItemSlotElement item) {
            this.dragItem = item;
            this.OnDrop(null);
        }

        public void OnDrop(PointerEventData eventData) {
            OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
        }

        /// <summary>
        /// Completes a drop onto the panel. The added element keeps its draggable when OnAddItem
        /// returns true and is pooled otherwise. Selectability is then refreshed, and the drag
        /// state is cleared with the grabbed element marked as handled.
        /// </summary>
        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType) {
            if (!Initialized) {
                return;
            }

            // If dragged item was destroyed (sold or deleted) we will have a null reference
            if (this.dragItem == null) {
                return;
            }

            // Raycasts are restored so the element can be clicked again wherever it ends up.
            dragItem.thisCanvasGroup.blocksRaycasts = true;
            bool keepDraggable = OnAddItem(dragItem, true);
            if (!keepDraggable) {
                // Delete this item - it wasn't added
                this.dataManager.PoolGameObject(MECHCOMPONENT_ITEM_PREFAB, dragItem.gameObject);
            }

            this.RefreshInventorySelectability();

            ClearDragItem(true);
        }

        /// <summary>
        /// Shows a "WARNING" banner with the given text and schedules the hide animation three
        /// seconds later. OnPooled stops the pending coroutine and hides the banner at once.
        /// </summary>
        public void ShowDropErrorMessage(Text msg) {
            warningMessageTitle.SetText("WARNING");
            warningMessageText.SetText(msg);
            warningMessageAnim.DORestartById("showWarning");
            StartCoroutine(HideWarningMessage(3f));
        }

        private IEnumerator HideWarningMessage(float duration) {
            yield return new WaitForSeconds(duration);
            warningMessageAnim.DORestartById("hideWarning");
        }

        #region Widget message handlers

        /// <summary>
        /// Takes a pooled slot element and binds it to a component ref. When copyComponentRef is
        /// set, a new ref is made, and in the sim it also gets a freshly resolved definition and a
        /// new sim uid so it is distinct from the storage stack. Returns null if the pool yields no
        /// object. The source storage element, if given, is recorded on the new slot element.
        /// </summary>
        public MechLabItemSlotElement CreateMechComponentItem(MechComponentRef componentRef, bool copyComponentRef, ChassisLocations mountedLocation, IMechLabDropTarget dropParent, InventoryItemElement_NotListView BuiltFromThisItem = null) {
            MechLabItemSlotElement mechLabItemSlotElement = null;
            GameObject gameObject = dataManager.PooledInstantiate(MECHCOMPONENT_ITEM_PREFAB, BattleTechResourceType.UIModulePrefabs, default(Vector3?), default(Quaternion?), null);
            if (gameObject != null) {
                mechLabItemSlotElement = gameObject.GetComponent<MechLabItemSlotElement>();
                MechComponentRef toTransfer = componentRef;
                if (copyComponentRef) {
                    toTransfer = new MechComponentRef(componentRef, null);
                    if (IsSimGame) {
                        MechComponentDef def = sim.GetComponentDef(componentRef.GetResourceType(), componentRef.ComponentDefID);
                        toTransfer.SetComponentDef(def);
                        toTransfer.SetSimGameUID(sim.GenerateSimGameUID());
                    }
                }
                mechLabItemSlotElement.SetData(toTransfer, mountedLocation, dataManager, dropParent);
                if (BuiltFromThisItem != null) {
                    mechLabItemSlotElement.ItemThatISpawnedFrom = BuiltFromThisItem;
                }
            }
            return mechLabItemSlotElement;
        }

        /// <summary>
        /// Handles an item dropped on the panel; outside the sim it refuses, returning false. In
        /// the sim, items whose original parent is not the storage list go to the dismount bin, and
        /// the rest return to storage, which is then refiltered and resorted. With validate set, an
        /// install order from the mounted location to no location is recorded. The return value
        /// tells OnMechLabDrop whether to keep the drag element.
        /// </summary>
        public bool OnAddItem(IMechLabDraggableItem item, bool validate) {
            if (!Initialized) {
                return false;
            }

            if (!IsSimGame) {
                return false;
            }

            // The item's original parent, not its current one, decides the route; an item grabbed
            // from storage always returns to storage.
            bool isInMech = item.OriginalDropParentType != MechLabDropTargetType.InventoryList;
            bool inventoryDrop = true;
            if (isInMech) {
                this.dismountWidget.OnAddItem(item, validate);
            } else {
                this.inventoryWidget.OnAddItem(item, validate);
                inventoryWidget.ApplyFiltering(false);
                inventoryWidget.ApplySorting(false);
                inventoryDrop = false;
            }

            // Replayed work orders pass false here, so they do not append duplicate sub-entries.
            if (validate) {
                WorkOrderEntry_InstallComponent installComponentWorkOrder = this.Sim.CreateComponentInstallWorkOrder(this.baseWorkOrder.MechID, item.ComponentRef, ChassisLocations.None, item.MountedLocation);
                baseWorkOrder.AddSubEntry(installComponentWorkOrder);

                if (!batchActionInProgress) {
                    this.ValidateLoadout(validate);
                }
                
            }

            // Cleared last, because the install order above needs the location the item came from.
            item.MountedLocation = ChassisLocations.None;
            return inventoryDrop;
        }

        /// <summary>
        /// In the sim, a validated removal from the panel is recorded as an install order to no
        /// location from the item's mounted location. Returns true there, and false before loading
        /// or outside the sim.
        /// </summary>
        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate) {
            if (!Initialized) {
                return false;
            }

            if (!IsSimGame) {
                return false;
            }
            if (validate) {
                WorkOrderEntry_InstallComponent installComponentWorkOrder = this.Sim.CreateComponentInstallWorkOrder(this.baseWorkOrder.MechID, item.ComponentRef, ChassisLocations.None, item.MountedLocation);
                this.baseWorkOrder.AddSubEntry(installComponentWorkOrder);
            }
            return true;
        }

        public void SetRaycastBlockerActive(bool isActive) {
        }

        #endregion

        // Drop any dragged item when the application focus changes, so that we don't orphan hanging DragItem instances
        public void OnApplicationFocus(bool focus) {
            ApplicationFocusChange(focus);
        }

        /// <summary>
        /// Drops only when the dragged element's parent target is of the panel's own MechLab type.
        /// </summary>
        public void ApplicationFocusChange(bool isFocus) {
            if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType) {
                OnDrop(null);
            }
        }

        /// <summary>
        /// Stops any pending hide coroutine, forces the warning banner hidden, and empties every
        /// widget before the module goes back to the pool.
        /// </summary>
        public override void OnPooled() {
            base.OnPooled();
            base.StopAllCoroutines();
            this.warningMessageAnim.DORestartById("hideWarning");
            Cleanup();
        }

        /// <summary>
        /// Clears the eight locations, then the storage list and the dismount bin.
        /// </summary>
        private void Cleanup() {
            headWidget.ClearInventory();
            centerTorsoWidget.ClearInventory();
            leftTorsoWidget.ClearInventory();
            rightTorsoWidget.ClearInventory();
            leftArmWidget.ClearInventory();
            rightArmWidget.ClearInventory();
            leftLegWidget.ClearInventory();
            rightLegWidget.ClearInventory();
            inventoryWidget.ClearInventory();

            dismountWidget.ClearInventory();
        }

        // backgrounds for bay equip mech vs. view mech
        private GameObject background;
        /// <summary>
        /// Looked up by child name on the representation the first time it is needed, then cached;
        /// the two accessors below follow the same pattern.
        /// </summary>
        private GameObject BACKGROUND {
            get {
                if (background == null) {
                    Transform backgroundTransform = representation.transform.Find("BACKGROUND");
                    this.background = backgroundTransform.gameObject;
                }
                return background;
            }
        }
        private GameObject obj_mech;
        private GameObject OBJ_mech {
            get {
                if (this.obj_mech == null) {
                    Transform backgroundTransform = representation.transform.Find("OBJ_mech");
                    this.obj_mech = backgroundTransform.gameObject;
                }
                return this.obj_mech;
            }
        }
        private GameObject obj_mechViewerControls;
        private GameObject OBJ_mechViewerControls {
            get {
                if (this.obj_mechViewerControls == null) {
                    Transform transform = representation.transform.Find("OBJ_mechViewerControls");
                    this.obj_mechViewerControls = transform.gameObject;
                }

                return this.obj_mechViewerControls;
            }
        }

        #region MechLab Non-List View Support
        private MechLabInventoryWidget mechLabInventoryWidget;
        /// <summary>
        /// Found among the panel's children on first use and cached, so the overlay accessor below
        /// can reach its parent.
        /// </summary>
        private MechLabInventoryWidget MechLabInventoryWidget {
            get {
                if (mechLabInventoryWidget == null) {
                    mechLabInventoryWidget = this.GetComponentInChildren<MechLabInventoryWidget>();
                }
                return mechLabInventoryWidget;
            }
        }

        private GameObject mechLabInventoryOverlay;
        /// <summary>
        /// The "DisabledOverlay" sibling of the inventory widget; view mode shows it to cover the
        /// storage list.
        /// </summary>
        private GameObject MechLabInventoryOverlay {
            get {
                if (mechLabInventoryOverlay == null) {
                    Transform inventoryDataRoot = this.MechLabInventoryWidget.transform.parent.Find("DisabledOverlay");
                    mechLabInventoryOverlay = inventoryDataRoot.gameObject;
                }
                return mechLabInventoryOverlay;
            }
        }

        /// <summary>
        /// Not reset by either SetData overload, so the chosen mode persists between openings.
        /// </summary>
        public BayMode currentBayMode = BayMode.EquipMech;
        /// <summary>
        /// Applies the current bay mode. Equip mode shows the background and mech object and hides
        /// the inventory overlay and paint selector. View mode hides those two, shows the overlay,
        /// shows the paint selector only in the sim, and sets the camera toggles' visibility.
        /// </summary>
        public void OnUpdateBayMode() {
            bool isEquip = this.currentBayMode == BayMode.EquipMech;
            this.BACKGROUND.SetActive(isEquip);
            this.OBJ_mech.SetActive(isEquip);
            if (isEquip) {
                // toggle off overlays for main mechlab widget and paintselector widget
                this.MechLabInventoryOverlay.gameObject.SetActive(false);
                this.paintSelector.gameObject.SetActive(false);
            } else {
                this.MechLabInventoryOverlay.gameObject.SetActive(true);
                this.paintSelector.gameObject.SetActive(IsSimGame);
                ZENVORIARadioSet radioSet = this.mechViewerControls.GetComponentInChildren<ZENVORIARadioSet>(true); //true to get inactive objects since this won't get called when the bay is closed.
                // The camera radio set is hidden only when the sim's current dropship is the
                // Leopard.
                if (this.sim != null && this.sim.CurDropship == DropshipType.Leopard) {
                    radioSet.gameObject.SetActive(false);
                } else {
                    radioSet.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Flips between the two modes and reapplies their visuals.
        /// </summary>
        public void OnToggleBayMode() {
            if (this.currentBayMode == BayMode.EquipMech) {
                currentBayMode = BayMode.ViewMech;
            } else {
                currentBayMode = BayMode.EquipMech;
            }

            this.OnUpdateBayMode();
        }
        #endregion

        #region SimGameState Support
        /// <summary>
        /// Disables the store and shows the low-reputation overlay when the company's reputation
        /// with the system owner is at or below LOATHED. The nothing-to-buy overlay is switched off
        /// in both branches.
        /// </summary>
        public void ManageShopButtonState(StarSystem currSystem) {
            FactionValue systemFaction = currSystem.OwnerValue;

            if (this.sim.GetReputation(systemFaction) <= SimGameReputation.LOATHED) {
                this.LowRepStoreOverlay.SetActive(true);
                this.NothingToBuyStoreOverlay.SetActive(false);
                this.storeButton.SetState(ButtonState.Disabled);
            } else {
                this.LowRepStoreOverlay.SetActive(false);
                this.NothingToBuyStoreOverlay.SetActive(false);
                this.storeButton.SetState(ButtonState.Enabled);
            }
        }

        /// <summary>
        /// Subscribes to purchase messages before the shop begins, fades the lab behind it, and
        /// clears the purchase and sale lists so only this session's trades are applied on close.
        /// </summary>
        public void OpenShop() {
            ShopOpen = true;
            this.SubscribeToShopMessages(true);
            Shop.BeginShop();
            LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill, UIManagerFader.FadePosition.FadeInFront, UIManagerRootType.UIRoot, true);
            Shop.SortBehavior = SortingBehavior.LockedTop;
            // Moved to last sibling so the shop draws above the lab.
            this.Shop.transform.SetAsLastSibling();

            PurchasedItemsFromStore.Clear();
            SoldItemsFromStore.Clear();

            Shop.Visible = true;
        }

        /// <summary>
        /// When the shop is hidden, only ShopOpen is cleared. Otherwise it unsubscribes, hides the
        /// shop, resets the fader and completes the session. If anything was traded, purchases join
        /// storage, sales are removed (with revalidation when a mounted copy came off), and the
        /// list is refiltered, resorted and refreshed. The store button is then re-evaluated.
        /// </summary>
        public void CloseShop() {
            if (Shop.Visible) {
                this.SubscribeToShopMessages(false);
                Shop.Visible = false;
                LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.UIRoot);
                Shop.OnCompleted();
                if (PurchasedItemsFromStore.Count > 0 || SoldItemsFromStore.Count > 0) {
                    ProcessPurchasedItemsList();
                    if (ProcessSoldItemsList()) {
                        this.ValidateLoadout(false);
                    }
                    inventoryWidget.ApplyFiltering(true);
                    inventoryWidget.ApplySorting(true);
                    this.RefreshInventorySelectability();
                }
                   
                if(this.sim != null) {
                    StarSystem toCheck = this.sim.CurSystem;
                    ManageShopButtonState(toCheck);
                }
            }

            ShopOpen = false;
        }

        /// <summary>
        /// Requires both a created shop and an open session.
        /// </summary>
        public bool IsShopOpen() {
            return Shop != null && ShopOpen;
        }

        /// <summary>
        /// Matches on ComponentDefID only, so buying another copy of a definition already in the
        /// snapshot adds nothing. A revert then still offers each newly bought definition.
        /// </summary>
        public void AddToOriginalStorageIfUnique(MechComponentRef theRef) {
            for(int i = 0; i < originalStorageInventory.Count; i++) {
                if (originalStorageInventory[i].ComponentDefID == theRef.ComponentDefID) {
                    return;
                }
            }
            originalStorageInventory.Add(theRef);
        }
        /// <summary>
        /// Each purchase becomes its own storage element with a count of 1, even when several
        /// copies of one definition are bought. Component types outside the weapon and gear cases
        /// are ignored.
        /// </summary>
        public void ProcessPurchasedItemsList() {
            foreach (MechComponentRef purchasedComponent in PurchasedItemsFromStore) {
                switch (purchasedComponent.ComponentDefType) {
                    case ComponentType.Weapon:
                        ListElementController_InventoryWeapon_NotListView weaponController = new ListElementController_InventoryWeapon_NotListView();
                        weaponController.InitAndCreate(purchasedComponent, this.dataManager, this.inventoryWidget, 1, false);
                        this.inventoryWidget.OnAddItem(weaponController.ItemWidget, false);
                        this.AddToOriginalStorageIfUnique(purchasedComponent);
                        break;
                    case ComponentType.AmmunitionBox:
                    case ComponentType.HeatSink:
                    case ComponentType.JumpJet:
                    case ComponentType.Upgrade:
                        ListElementController_InventoryGear_NotListView gearController = new ListElementController_InventoryGear_NotListView();
                        gearController.InitAndCreate(purchasedComponent, this.dataManager, this.inventoryWidget, 1, false);
                        this.inventoryWidget.OnAddItem(gearController.ItemWidget, false);
                        this.AddToOriginalStorageIfUnique(purchasedComponent);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// For each sale, a controller describing the item is filled in and removal from storage is
        /// tried first. Only if that fails is a temporary copy removed from the mech, and a removal
        /// there makes the method return true so CloseShop revalidates.
        /// </summary>
        public bool ProcessSoldItemsList() {
            bool needToValidate = false;
            foreach (MechComponentRef soldItem in SoldItemsFromStore) {
                switch (soldItem.ComponentDefType) {
                    case ComponentType.Weapon:
                        ListElementController_InventoryWeapon_NotListView weaponController = new ListElementController_InventoryWeapon_NotListView();
                        weaponController.InitAndFillInSpecificWidget(soldItem, this.sim, this.dataManager, null, 1, false);
                        if (!this.inventoryWidget.RemoveItemData(weaponController) && this.RemoveItemFromMech(soldItem)) {
                            needToValidate = true;
                        }
                        break;
                    case ComponentType.AmmunitionBox:
                    case ComponentType.HeatSink:
                    case ComponentType.JumpJet:
                    case ComponentType.Upgrade:
                        ListElementController_InventoryGear_NotListView gearController = new ListElementController_InventoryGear_NotListView();
                        gearController.InitAndFillInSpecificWidget(soldItem, this.sim, this.dataManager, null, 1, false);
                        if (!this.inventoryWidget.RemoveItemData(gearController) && this.RemoveItemFromMech(soldItem)) {
                            needToValidate = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return needToValidate;
        }

        /// <summary>
        /// Tries each location in head, torsos, arms, legs order and stops at the first one that
        /// removes a matching temporary item, so one sold item takes at most one copy off the mech.
        /// </summary>
        public bool RemoveItemFromMech(MechComponentRef theRef) {
            if (headWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (centerTorsoWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (leftTorsoWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (rightTorsoWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (leftArmWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (rightArmWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (leftLegWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            if (rightLegWidget.RemoveItemIfTemporary(theRef)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records a sold mounted item as an install order to no location, the same shape OnAddItem
        /// and OnRemoveItem use for removals.
        /// </summary>
        public void CreateRemovalWorkOrderFromStoreSale(IMechLabDraggableItem item) {
            WorkOrderEntry_InstallComponent installComponentWorkOrder = this.Sim.CreateComponentInstallWorkOrder(this.baseWorkOrder.MechID, item.ComponentRef, ChassisLocations.None, item.MountedLocation);
            this.baseWorkOrder.AddSubEntry(installComponentWorkOrder);
        }

        /// <summary>
        /// The flag chooses between subscribing and unsubscribing. OpenShop passes true and
        /// CloseShop false, so each visible shop session holds one subscription.
        /// </summary>
        public void SubscribeToShopMessages(bool subscribe) {
            this.dem.Subscribe(MessageCenterMessageType.OnSimGamePurchase, new ReceiveMessageCenterMessage(ProcessSimGamePurchase), subscribe);
        }

        /// <summary>
        /// Acts only while the shop is visible and the message is a purchase message; whole mechs
        /// and mech parts are ignored. Each purchase or sale becomes a functional, unmounted ref
        /// with its definition resolved from the shop item type, queued until CloseShop applies it.
        /// </summary>
        public void ProcessSimGamePurchase(MessageCenterMessage message) {
            SimGamePurchaseMessage purchaseMessage = message as SimGamePurchaseMessage;
            if (Shop.Visible && purchaseMessage != null) {
                ShopDefItem item = purchaseMessage.item;
                if (purchaseMessage.transactionType == SimGamePurchaseMessage.TransactionType.Purchase) {
                    if (item.Type != ShopItemType.Mech && item.Type != ShopItemType.MechPart) {
                        MechComponentRef newRef = new MechComponentRef(item.ID, "", item.GetComponentTypeFromShopItemType(), ChassisLocations.None, -1, ComponentDamageLevel.Functional);
                        MechComponentDef newDef = this.sim.GetMechComponentDefFromShopItemType(item.Type, item.ID);
                        newRef.SetComponentDef(newDef);

                        PurchasedItemsFromStore.Add(newRef);
                    }
                }
                else if (purchaseMessage.transactionType == SimGamePurchaseMessage.TransactionType.Sell) {
                    if (item.Type != ShopItemType.Mech && item.Type != ShopItemType.MechPart) {
                        MechComponentRef newRef = new MechComponentRef(item.ID, "", item.GetComponentTypeFromShopItemType(), ChassisLocations.None, -1, ComponentDamageLevel.Functional);
                        MechComponentDef newDef = this.sim.GetMechComponentDefFromShopItemType(item.Type, item.ID);
                        newRef.SetComponentDef(newDef);

                        SoldItemsFromStore.Add(newRef);
                    }
                }
            }
        }

        #endregion
    }

}
