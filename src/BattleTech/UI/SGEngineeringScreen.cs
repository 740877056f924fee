/*
 * Builds the engineering screen. Every ship module upgrade is sorted into a purchased, available
 * or unavailable group, and each gets a pip in the list for its category. Init stores the sim
 * state and calls PopulateUpgradeDictionary, which also runs again after each purchase. The three
 * group lists do double duty: they also decide which pool prefab name a pip is returned under, so
 * old pips must be pooled before the lists are cleared. Clicking a pip records SelectedUpgrade and
 * opens a purchased or upgrade popup. Confirming the popup queues the upgrade if funds allow, then
 * rebuilds the screen.
 */
using BattleTech;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Harmony;
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using UnityEngine.UI;
using SVGImporter;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_Engineering_modules_Start")]
    public class SGEngineeringScreen : UIModule
    {
        /// <summary>
        /// The three pip prefab names match the purchased, available and unavailable groups. A pip
        /// must be pooled under the same name it was instantiated with.
        /// </summary>
        private const string PREFAB_NAME_PIP = "uixPrfIndc_SIM_argoUpgradePip-element";
        private const string PREFAB_NAME_PIP_AVAILABLE = "uixPrfIndc_SIM_argoUpgradePipAvailable-element";
        private const string PREFAB_NAME_PIP_UNAVAILABLE = "uixPrfIndc_SIM_argoUpgradePipUnavailable-element";
        private const string PREFAB_NAME_BENEFIT_STAT = "uixPrfPanl_SIM_upgradeBenefit-element";

        /// <summary>
        /// OnUpgradeSelected picks between these two modal prefabs by whether the upgrade is owned
        /// or in progress.
        /// </summary>
        private const string PREFAB_NAME_MODAL_PURCHASED = "uixPrfWidget_Engineering_purchased_Modal";
        private const string PREFAB_NAME_MODAL_UPGRADE = "uixPrfWidget_Engineering_upgrade_Modal";
        
        [Header("===== Upgrade Category Game Objects =====")]
        [SerializeField]
        private GameObject PowerSystemSection;
        
        [SerializeField]
        private GameObject StructureSection;
        
        [SerializeField]
        private GameObject DriveSystemSection;
        
        [SerializeField]
        private GameObject HabitatPodsSection;
        
        [SerializeField]
        private GameObject MedBaySection;
        
        [SerializeField]
        private GameObject RecreationSection;
        
        [SerializeField]
        private GameObject MechBaySection;
        
        [SerializeField]
        private GameObject RepairRefitSection;

        [SerializeField]
        private GameObject TrainingSection;

        [SerializeField]
        private GameObject UpgradeBenefit;

        /// <summary>
        /// The one popup open at a time, or null when none is open. CloseModal pools it and sets it
        /// back to null.
        /// </summary>
        private SGShipModuleUpgradeViewPopulator activeModal;
        private string activeModalPrefabName;

        [Header("===== Upgrade In Progress Messaging =====")]
        [SerializeField]
        private GameObject InProgressDisplayObject;
        
        [Header("===== Upgrade Category List containers =====")]
        [SerializeField]
        private Transform PowerSystemList;
        
        [SerializeField]
        private Transform StructureList;
        
        [SerializeField]
        private Transform DriveSystemList;
        
        [SerializeField]
        private Transform HabitatList;
        
        [SerializeField]
        private Transform MedBaysList;
        
        [SerializeField]
        private Transform RecreationList;
        
        [SerializeField]
        private Transform MechBayList;
        
        [SerializeField]
        private Transform RepairsRefitList;
        
        [SerializeField]
        private Transform TrainingList;
        
        /// <summary>
        /// Holds the benefit rows that ClearUpgradeBenefits returns to the pool.
        /// </summary>
        [SerializeField]
        private Transform UpgradesBenefitsList;

        [Header("===== Buttons =====")]
        [SerializeField]
        private ZENVORIAButton ButtonBack;

        private SimGameState simState { get; set; }

        /// <summary>
        /// Upgrade that currently has its information displayed. Null if none have been selected.
        /// </summary>
        private ShipModuleUpgrade SelectedUpgrade { get; set; }

        //INITIALIZATION
        public void Init(SimGameState sim)
        {
            base.Init();

            this.simState = sim;
            
            PopulateUpgradeDictionary();
        }

        public void PopulateUpgradeDictionary() {
            
            // This runs while the group lists still hold the old contents, so each pip is pooled
            // under the prefab name it was created with. The modal is closed because its upgrade
            // may change group.
            CleanUpAllUpgradePips();
            CloseModal();

            // Clear all pips from our containers
            List<Transform> listsToClear = new List<Transform>() {
                PowerSystemList,
                StructureList,
                DriveSystemList,
                HabitatList,
                MedBaysList,
                RecreationList,
                MechBayList,
                RepairsRefitList,
                TrainingList
            };
            // All nine category containers are swept. CleanUpAllUpgradePips only covers six of
            // them.
            listsToClear.ForEach(ClearUpgradePips);

            // The lists are cleared only after both pooling passes, because those passes read
            // group membership to choose pool names.
            PurchasedUpgrades.Clear();
            AvailableUpgrades.Clear();
            UnavailableUpgrades.Clear();

            // Collects the ids of purchased and available upgrades. The second pass below uses it
            // to skip those modules and passes it to HasShipUpgrade.
            List<string> keysInOrder = new List<string>();

            // Now get our categorized lists of modules, but in order of modules
            this.simState.DataManager.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.ShipModuleUpgrade).ToList().ForEach(versionManifestEntry => {
                ShipModuleUpgrade module = this.simState.DataManager.ShipUpgradeDefs.Get(versionManifestEntry.Id);

                //Purchased upgrade
                if (simState.HasShipUpgrade(module.Description.Id) || simState.UpgradeInProgress(module.Description.Id)) {
                    keysInOrder.Add(module.Description.Id);
                    PurchasedUpgrades.Add(module);
                } else if (!simState.HasShipUpgrade(module.Description.Id) && simState.HasShipUpgrade(module.RequiredModules)) {
                    
                    keysInOrder.Add(module.Description.Id);
                    AvailableUpgrades.Add(module);
                }
            });

            // A second pass over all defs picks up modules not placed above. Only those that pass
            // HasShipUpgrade given keysInOrder become unavailable pips. Any other module gets no
            // pip at all.
            foreach (string key in this.simState.DataManager.ShipUpgradeDefs.Keys) {
                ShipModuleUpgrade module = this.simState.DataManager.ShipUpgradeDefs.Get(key);
                if (!keysInOrder.Contains(module.Description.Id)) {
                    if (simState.HasShipUpgrade(module.RequiredModules, keysInOrder)) {
                        UnavailableUpgrades.Add(module);
                    }
                }
            }

            // Add the pips for the modules in order
            PurchasedUpgrades.ForEach(AddUpgradePip);
            AvailableUpgrades.ForEach(AddUpgradePip);
            UnavailableUpgrades.ForEach(AddUpgradePip);
            
            // Show In Progress Display If Necessary
            InProgressDisplayObject.SetActive(simState.CurrentUpgradeEntry != null);

            // Layout is refreshed by a coroutine, because the new pips need a frame to settle.
            StartCoroutine(ForceLayout());
        }

        /// <summary>
        /// Refreshes immediately, and once more at the end of the frame, so the final layout takes
        /// in pips added this frame.
        /// </summary>
        public IEnumerator ForceLayout() {
            ForceRefreshImmediate();
            yield return new WaitForEndOfFrame();
            ForceRefreshImmediate();
        }
        
        //INITIALIZATION AND CLEANUP

        /// <summary>
        /// Clear all current benefits from the UpgradeBenefit group so that we can set it up for the upgrade we are now showing.
        /// </summary>
        private void ClearUpgradeBenefits() {
            // Benefit rows are collected first and pooled afterwards, since pooling while
            // iterating the container's children could change the set being walked. Only children
            // with an SGKeyValueView are treated as benefit rows.
            List<GameObject> gameObjectsToPreserve = new List<GameObject>();
            foreach (Transform child in this.UpgradesBenefitsList) {
                if (child.GetComponent<SGKeyValueView>() != null) {
                    gameObjectsToPreserve.Add(child.gameObject);
                }
            }
            while (gameObjectsToPreserve.Count > 0) {
                GameObject item = gameObjectsToPreserve[0];
                gameObjectsToPreserve.Remove(item);
                this.simState.DataManager.PoolGameObject(PREFAB_NAME_BENEFIT_STAT, item);
            }


        }

        /// <summary>
        /// Add a pip for the given upgrade to the list of its category.
        /// </summary>
        private void AddUpgradePip(ShipModuleUpgrade upgrade) {

            Transform containerTransform = null;
            // Maps the category to its container. Any other category logs a warning and adds no
            // pip.
            switch (upgrade.Category) {
                case ShipUpgradeCategory.POWER_SYSTEM:
                    containerTransform = PowerSystemList;
                    break;
                case ShipUpgradeCategory.STRUCTURE:
                    containerTransform = StructureList;
                    break;
                case ShipUpgradeCategory.DRIVE_SYSTEM:
                    containerTransform = DriveSystemList;
                    break;
                case ShipUpgradeCategory.HABITAT_POD:
                    containerTransform = HabitatList;
                    break;
                case ShipUpgradeCategory.MED_BAY:
                    containerTransform = MedBaysList;
                    break;
                case ShipUpgradeCategory.RECREATION:
                    containerTransform = RecreationList;
                    break;
                case ShipUpgradeCategory.MECH_BAY:
                    containerTransform = MechBayList;
                    break;
                case ShipUpgradeCategory.REPAIR_REFIT:
                    containerTransform = RepairsRefitList;
                    break;
                case ShipUpgradeCategory.TRAINING:
                    containerTransform = TrainingList;
                    break;
                default:
                    Debug.LogWarning($"Invalid location ({upgrade.Location}) for ship module {upgrade.Description.Id}");
                    return;
            }

            // Available is checked before purchased, and anything in neither group falls back to
            // the unavailable prefab. ClearUpgradePips and CleanUpAllUpgradePips repeat this same
            // rule when pooling.
            string modulePrefabName = PREFAB_NAME_PIP_UNAVAILABLE;
            if (this.AvailableUpgrades.Contains(upgrade)) {
                modulePrefabName = PREFAB_NAME_PIP_AVAILABLE;
            } else if (PurchasedUpgrades.Contains(upgrade)) {
                modulePrefabName = PREFAB_NAME_PIP;
            }


            // Takes an instance from the pool, parented under the category container.
            GameObject moduleGO = this.uiManager.dataManager.PooledInstantiate(modulePrefabName, BattleTechResourceType.UIModulePrefabs,
                null, null, containerTransform);

            SGEngineeringShipUpgradePip modulePip = moduleGO.GetComponent<SGEngineeringShipUpgradePip>();
            // Scale is reset so a pooled or reparented instance shows at normal size.
            modulePip.transform.localScale = Vector3.one;

            //Populate the module pip
            modulePip.SetUpgadeModule(upgrade);
            // The icon loads through RequestItem with SetIcon as the callback, so the pip can
            // appear before its icon does.
            this.simState.RequestItem<SVGAsset>(upgrade.Description.Icon, new Action<SVGAsset>(modulePip.SetIcon), BattleTechResourceType.SVGAsset);

            // The pip may come from the pool with a listener from its last use, so old listeners
            // are removed first to avoid duplicate selection calls.
            modulePip.OnModuleSelected.RemoveAllListeners();
            modulePip.OnModuleSelected.AddListener(OnUpgradeSelected);
        }

        /// <summary>
        /// Returns all upgrade pips within this container to the pool.
        /// </summary>
        private void ClearUpgradePips(Transform container) {
            // Pips are gathered first and pooled afterwards so the container's children are not
            // changed mid-iteration.
            List<GameObject> pipsToDestroy = new List<GameObject>();
            foreach (Transform child in container) {
                if (child.gameObject.GetComponent<SGEngineeringShipUpgradePip>() != null) {
                    pipsToDestroy.Add(child.gameObject);
                }
            }

            pipsToDestroy.ForEach((item) =>
            {
                // The pool name is rebuilt from the group lists, which still hold the old contents
                // while PopulateUpgradeDictionary runs. It must match the name used in
                // AddUpgradePip.
                string modulePrefabName = PREFAB_NAME_PIP_UNAVAILABLE;
                ShipModuleUpgrade upgrade = item.GetComponent<SGEngineeringShipUpgradePip>().UpgradeModule;
                if (this.AvailableUpgrades.Contains(upgrade)) {
                    modulePrefabName = PREFAB_NAME_PIP_AVAILABLE;
                } else if (PurchasedUpgrades.Contains(upgrade)) {
                    modulePrefabName = PREFAB_NAME_PIP;
                }
                this.simState.DataManager.PoolGameObject(modulePrefabName, item);
            });
        }

        #region modalStuff

        /// <summary>
        /// Any open popup is closed before the new one opens, so only one modal is ever tracked in
        /// activeModal.
        /// </summary>
        private void OnUpgradeSelected(ShipModuleUpgrade upgrade) {

            this.SelectedUpgrade = upgrade;
            CloseModal();

            // Same purchased test used when grouping: owned or in progress gets the purchased
            // view.
            if (simState.HasShipUpgrade(upgrade.Description.Id) || simState.UpgradeInProgress(upgrade.Description.Id)) {
                activeModalPrefabName = PREFAB_NAME_MODAL_PURCHASED;
            } else {
                activeModalPrefabName = PREFAB_NAME_MODAL_UPGRADE;
            }

            // The popup may be a reused instance.
            activeModal = this.uiManager.GetOrCreatePopupModule<SGShipModuleUpgradeViewPopulator>(activeModalPrefabName);
            activeModal.Populate(this.simState, upgrade);

            // Listeners are cleared before adding for the same reason, so close and confirm each
            // fire once.
            activeModal.OnClose.RemoveAllListeners();
            activeModal.OnClose.AddListener(CloseModal);


            activeModal.OnConfirmSelected.RemoveAllListeners();
            activeModal.OnConfirmSelected.AddListener(OnPurchaseConfirmed);

            // A popup backfill fader is shown behind the modal. CloseModal resets it.
            this.uiManager.SetFaderColor(this.uiManager.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
            activeModal.ForceRefreshImmediate();

        }

        /// <summary>
        /// The module argument is not used; the purchase works from SelectedUpgrade, which was set
        /// when the popup opened.
        /// </summary>
        private void OnPurchaseConfirmed(ShipModuleUpgrade module) {
            CloseModal();
            PurchaseSelectedUpgrade();
        }

        private void PurchaseSelectedUpgrade() {
            if (this.SelectedUpgrade == null) {
                return;
            }

            CloseModal();
            simState.MeetsRequirements(this.SelectedUpgrade.Requirements);
            // The check is strictly greater, so funds exactly equal to the cost count as
            // insufficient. For example, 100000 funds against a 100000 cost shows the popup below.
            if (simState.Funds > this.SelectedUpgrade.PurchaseCost) {
                simState.QueueArgoUpgrade(this.SelectedUpgrade);
                PauseNotification.Show("Argo Upgrade In Process",
                    Localize.Strings.T("Work on the {0} Upgrade has begun.", new object[] { this.SelectedUpgrade.Description.Name }),
                    simState.GetCrewPortrait(SimGameCrew.Crew_Farah), "workqueue_scheduleargoupgrade", true, null, "Continue", null, null);
                // Rebuilding moves the upgrade into the purchased group, since it is now in
                // progress, and turns on the in-progress display. The message is published after
                // the rebuild, and uses the same SelectedUpgrade.
                PopulateUpgradeDictionary();
                ReportShipUpgradePurchasedMessage message = new ReportShipUpgradePurchasedMessage(this.SelectedUpgrade);
                this.dem.PublishMessage(message);
                return;
            }

            // Reached only when funds do not exceed the cost. Nothing is queued.
            GenericPopupBuilder.Create("Insufficient Funds", "You do not have enough funds to purchase this upgrade")
                .AddFader(new UIColorRef?(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
                .Render();
        }


        /// <summary>
        /// The "Back" button string closes the screen the same way Escape does.
        /// </summary>
        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress(button);
            if (button == "Back") {
                Dismiss();
            }
        }

        /// <summary>
        /// Resets the fader and closes any open modals.
        /// </summary>
        private void CloseModal() {
            // Does nothing when no popup is open, so it is safe to call repeatedly. The popup
            // fader is reset only when a modal actually existed.
            if (this.activeModal != null) {
                this.activeModal.Pool();
                this.activeModal = null;
                this.uiManager.ResetFader(UIManagerRootType.PopupRoot);
            }
        }
        #endregion

        /// <summary>
        /// Sweeps only six containers: power, structure, habitat, med bay, recreation and mech bay.
        /// GetComponentsInChildren also finds pips nested deeper than direct children.
        /// </summary>
        private void CleanUpAllUpgradePips() {
            List<SGEngineeringShipUpgradePip> pips = new List<SGEngineeringShipUpgradePip>();
            pips.AddRange(this.PowerSystemList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            pips.AddRange(this.StructureList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            pips.AddRange(this.HabitatList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            pips.AddRange(this.MedBaysList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            pips.AddRange(this.RecreationList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            pips.AddRange(this.MechBayList.GetComponentsInChildren<SGEngineeringShipUpgradePip>());
            
            foreach (SGEngineeringShipUpgradePip pip in pips) {
                string modulePrefabName = PREFAB_NAME_PIP_UNAVAILABLE;
                if (this.AvailableUpgrades.Contains(pip.UpgradeModule)) {
                    modulePrefabName = PREFAB_NAME_PIP_AVAILABLE;
                } else if (PurchasedUpgrades.Contains(pip.UpgradeModule)) {
                    modulePrefabName = PREFAB_NAME_PIP;
                }
                // The pool name is chosen by the same group test, so this must run before the
                // group lists are cleared.
                this.uiManager.dataManager.PoolGameObject(modulePrefabName, pip.gameObject);
            }
        }
        
        public void OpenEngineeringScreenFade() {
            UIManager.Instance.SetFaderColor(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot);
        }
        
        /// <summary>
        /// Notifies the engineering room first, then resets the popup fader, fades the UI root to
        /// clear and hides the screen.
        /// </summary>
        public void Dismiss() {
            simState.RoomManager.EngineeringRoom.OnMenuClosed();
            this.uiManager.ResetFader(UIManagerRootType.PopupRoot);
            ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, false);
            this.Visible = false;
        }

        /// <summary>
        /// When the screen is hidden it returns false, leaving the Escape key for others to handle.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            if (!Visible) return false;

            Dismiss();

            return true;
        }

        /// <summary>
        /// These three lists are rebuilt by PopulateUpgradeDictionary. They are also read when
        /// pooling pips to pick each one's prefab name.
        /// </summary>
        private List<ShipModuleUpgrade> PurchasedUpgrades = new List<ShipModuleUpgrade>();
        private List<ShipModuleUpgrade> AvailableUpgrades = new List<ShipModuleUpgrade>();
        private List<ShipModuleUpgrade> UnavailableUpgrades = new List<ShipModuleUpgrade>();
    }
}
