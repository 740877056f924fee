/*
 * Drives the simulation-game contract screen: it lists available contracts, shows the selected
 * one's details, runs the payment, salvage and reputation negotiation, and hands the final terms
 * to an acceptance callback. Init wires the buttons and sliders once. ListContracts sorts and
 * pools the list items, then picks one contract to show, and PopulateContract fills every panel
 * from it. SetMode toggles panel visibility for the loading, unselected, view and negotiate
 * states. The selected contract is held by the SimGameState rather than by this widget. Acceptance
 * reads the slider positions, or the override's fixed percentages, and writes them onto that
 * contract before invoking the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.StringInterpolation;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Localize;

namespace BattleTech.UI
{
    /// <summary>
    /// UI module for the contracts screen. It keeps one pooled list item per listed contract and
    /// shows panels for one selected contract at a time. Slider callbacks and the end-of-frame
    /// reset share the HandlingSliderUpdates guard, so that setting one slider from code does not
    /// re-enter the handlers.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_contracts-Screen_v2")]
    public class SGContractsWidget : UIModule
    {
        /// <summary>
        /// Prefab names double as data-manager pool keys, so an item must go back under the same
        /// key it was instantiated with.
        /// </summary>
        private const string LIST_ITEM_DEFAULT = "uixPrfPanl_SIM_contract-Element";
        /// <summary>
        /// Restoration and story contracts use the same prefab name, so both resolve to one pool.
        /// </summary>
        private const string LIST_ITEM_RESTORATION = "uixPrfPanl_SIM_contractStory-Element";
        private const string LIST_ITEM_STORY = "uixPrfPanl_SIM_contractStory-Element";
        private const string LIST_ITEM_FLASHPOINT = "uixPrfPanl_SIM_contractFlashpoint-Element";
        private const string LIST_ITEM_FLASHPOINTCAMPAIGN = "uixPrfPanl_SIM_contractMiniCampaign-Element";
        /// <summary>
        /// Shared budget for payment, salvage and reputation. The negotiation handlers keep their
        /// sum at or below this value.
        /// </summary>
        private const float MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE = 100f;

        #region Unity Inspector Fields

        [Header("Debug")]
        public ZENVORIAButton debugInjectButton;

        //---Loading Section---
        [Header("===== Loading Section =====")]
        [SerializeField] private GameObject LoadingNotificationObject;

        //---Screen Header Section---
        [Header("===== Screen Header Section =====")]
        [SerializeField] private ZENVORIAButton DescriptionBackButton;
        [SerializeField] private GameObject DescriptionTitle;
        [SerializeField] private ZENVORIAButton NegotiateTitleBackButton;
        [SerializeField] private GameObject NegotiateTitle;


        //---Contract List---
        [Header("===== Contract List =====")]
        [SerializeField] private GameObject ContractList;
        [SerializeField] private RectTransform ContractListParent;
        [SerializeField] private ZENVORIARadioSet ContractListRadioSet;


        //---Contract Illustration Section---
        [Header("===== Contract Illustration Section =====")]
        [SerializeField] private GameObject ContractIllustration;
        [SerializeField] private Image SpotIllustration;
        [SerializeField] private GameObject ContractLocation;
        [SerializeField] private GameObject ContractLocationArrow;
        [SerializeField] private GameObject TravelContractBGFill;
        [SerializeField] private GameObject TravelIcon;
        [SerializeField] private GameObject FlashpointContractBGFill;
        [SerializeField] private GameObject FPCampaignBGFIll;
        [SerializeField] private LocalizableText ContractLocationField;
        [SerializeField] private SGMechTonnageIconsWidget mechTonnageIconsWidget;

        //---Contract Meta Section---
        [Header("===== Contract Meta Section =====")]
        [SerializeField] private GameObject ContractMetaInfo;
        [SerializeField] private GameObject ContractMetaStatsContainer;
        [SerializeField] private GameObject ContractStoryStatsContainer;
        [SerializeField] private GameObject PriorityMissionStoryObject;
        [SerializeField] private Image MetaEmployerFactionIcon;
        [SerializeField] private SGFactionReputationBarAndIcons employerReputationBar;
        [SerializeField] private LocalizableText MetaContractEmployerNameField;
        [SerializeField] private SVGImage MetaContractTypeIcon;
        [SerializeField] private LocalizableText MetaContractTypeField;
        [SerializeField] private GameObject MetaContractBiome;
        [SerializeField] private SVGImage MetaContractBiomeIcon;
        [SerializeField] private LocalizableText MetaContractBiomeField;
        [SerializeField] private ZENVORIATooltip MetaContractBiomeTooltip;
        [SerializeField] private SGDifficultyIndicatorWidget DifficultyIndicator;
        [SerializeField] private LocalizableText MetaMissionTitleField;
        [SerializeField] private LocalizableText MetaMaxPayField;
        [SerializeField] private LocalizableText MetaStoryPayField;
        [SerializeField] private LocalizableText MetaMaxSalvageField;
        [SerializeField] private LocalizableText MetaStorySalvageField;
        [SerializeField] private LocalizableText MetaMaxReputationField;
        [SerializeField] private ZENVORIATooltip FactionTooltip;
        [SerializeField] private ZENVORIATooltip ContractTypeTooltip;

        //---Contract Overview Section---
        [Header("===== Contract Overview Section =====")]
        [SerializeField] private GameObject DescriptionDetails;
        [SerializeField] private LocalizableText ContractDescriptionField;
        [SerializeField] private GameObject MissionNotification;
        [SerializeField] private ZENVORIAButton NegotiateButton;
        [SerializeField] private ZENVORIAButton LaunchButton;
        [SerializeField] private ZENVORIAButton NavigateButton;


        //---Negotiation Section---
        [Header("===== Negotiation Section =====")]
        [SerializeField] private GameObject NegotiateList;
        [SerializeField] private Image EmployerPortrait;
        [SerializeField] private LocalizableText EmployerTitle;
        [SerializeField] private LocalizableText EmployerText;
        [SerializeField] private GameObject NoFactionRepOverlay;
        [SerializeField] private GameObject NegotiateDetails;
        [SerializeField] private ZENVORIASliderInput NegPaymentSlider;
        [SerializeField] private LocalizableText NegPaymentMin;
        [SerializeField] private LocalizableText NegPaymentMax;
        [SerializeField] private LocalizableText NegPaymentCurrent;
        [SerializeField] private ZENVORIASliderInput NegSalvageSlider;
        [SerializeField] private LocalizableText NegSalvageMin;
        [SerializeField] private LocalizableText NegSalvageMax;
        [SerializeField] private LocalizableText NegSalvageCurrent;
        [SerializeField] private SGContractsReputationNegotiationWidget reputationNegotiationWidget;
        [SerializeField] private Image TeamCommentaryPortait;
        [SerializeField] private LocalizableText TeamCommentaryField;
        [SerializeField] private ZENVORIAButton AcceptButton;
        [SerializeField] private ZENVORIAButton AcceptAndSimulateButton;
        [SerializeField] private List<GameObject> OutOfOrbitWarnings;

        //-------------------------------------------------------------------------------------------
        [Header("=======Tooltips======")]
        [SerializeField] private ZENVORIATooltip EmployerTooltip;

        //--------------------------------------------------------------------------------------------

        private List<SGContractsListItem> listedContracts = new List<SGContractsListItem>();
        private DataManager dm;
        /// <summary>
        /// Set at the end of SetMode. OnBackClicked reads it to decide between leaving the screen
        /// and stepping back from negotiation to view.
        /// </summary>
        private ScreenMode currentScreenMode;
        #endregion //Unity Fields
        private SimGameState Sim { get; set; }
        /// <summary>
        /// Reads straight through to the simulation state. It is null after ClearContracts until
        /// PopulateContract selects something.
        /// </summary>
        public Contract SelectedContract
        {
            get { return this.Sim.SelectedContract; }
        }
        /// <summary>
        /// Reputation share of the negotiation budget. It has no slider of its own:
        /// AdjustReputation recomputes it from the other two sliders, and the end-of-frame reset
        /// sets it to zero.
        /// </summary>
        private float NegReputationValue;
        /// <summary>
        /// Re-entrancy guard: while true, both slider handlers return at once.
        /// </summary>
        private bool HandlingSliderUpdates;
        /// <summary>
        /// Invoked with the skip-combat flag once terms are written. Init only replaces it when a
        /// callback is passed, so a later Init without one keeps the earlier callback.
        /// </summary>
        private Action<bool> contractAccepted;

        /// <summary>
        /// Call before any listing. Listeners are cleared before being added, so calling Init again
        /// does not stack duplicate handlers on the same buttons.
        /// </summary>
        public void Init(SimGameState sim, Action<bool> onContractAccepted = null)
        {
            base.Init();
            Sim = sim;
            this.dm = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;

            if (onContractAccepted != null)
                this.contractAccepted = onContractAccepted;

            // Clears the radio set's initial-button flag so no stale default is applied before
            // ListContracts chooses one.
            this.ContractListRadioSet.HaveInitialButtonSet = false;
            SetMode(ScreenMode.LOADING);

            this.NegotiateButton.OnClicked.RemoveAllListeners();
            this.NegotiateButton.OnClicked.AddListener(new UnityAction(this.OnNegotiateClicked));

            this.LaunchButton.OnClicked.RemoveAllListeners();
            this.LaunchButton.OnClicked.AddListener(new UnityAction(this.OnLaunchClicked));

            this.NavigateButton.OnClicked.RemoveAllListeners();
            this.NavigateButton.OnClicked.AddListener(new UnityAction(this.OnNavigateClicked));

            this.AcceptButton.OnClicked.RemoveAllListeners();
            this.AcceptButton.OnClicked.AddListener(new UnityAction(this.OnContractAccepted));

            // The accept-and-simulate button exists only in debug mode. It accepts like the normal
            // button but passes true as the skip-combat flag.
            this.AcceptAndSimulateButton.gameObject.SetActive(Sim.DebugMode);
            this.AcceptAndSimulateButton.OnClicked.RemoveAllListeners();
            this.AcceptAndSimulateButton.OnClicked.AddListener(new UnityAction(this.OnContractAcceptedForSim));

            this.DescriptionBackButton.OnClicked.RemoveAllListeners();
            this.DescriptionBackButton.OnClicked.AddListener(new UnityAction(this.OnBackClicked));

            this.NegotiateTitleBackButton.OnClicked.RemoveAllListeners();
            this.NegotiateTitleBackButton.OnClicked.AddListener(new UnityAction(this.OnBackClicked));

            // Payment and salvage sliders each rebalance the other, so both handlers are
            // registered here together.
            this.NegPaymentSlider.OnValueChanged.RemoveAllListeners();
            this.NegPaymentSlider.OnValueChanged.AddListener(new UnityAction<float>(this.OnNegPaymentChange));
            this.NegSalvageSlider.OnValueChanged.RemoveAllListeners();
            this.NegSalvageSlider.OnValueChanged.AddListener(new UnityAction<float>(this.OnNegSalvageChange));

            // The reputation negotiation widget needs the simulation state before PopulateContract
            // calls SetData on it.
            this.reputationNegotiationWidget.Init(sim);

            if (this.Sim.DebugMode)
            {
                DebugBridge.DisableContractMap = false;
            }
        }

        /// <summary>
        /// Shows the screen in its loading state with an empty list, ready for a later
        /// ListContracts call.
        /// </summary>
        public void SetLoadingVisible()
        {
            Visible = true;
            ClearContracts();
            SetMode(ScreenMode.LOADING);
        }

        /// <summary>
        /// Returns every list item to its pool, empties the radio set and clears the simulation's
        /// selected contract. SetMode runs first while the selection still exists, but the
        /// UNSELECTED branch uses none of the selection flags.
        /// </summary>
        public void ClearContracts()
        {
            SetMode(ScreenMode.UNSELECTED);

            for (int i = 0; i < listedContracts.Count; i++)
            {
                SGContractsListItem go = listedContracts[i];

                string pooledElement = "";

                // Picks the same pool key the item was created with, so the object returns to the
                // matching pool.
                if (go.Contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignStory)
                    pooledElement = LIST_ITEM_STORY;
                else if (go.Contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignRestoration)
                    pooledElement = LIST_ITEM_RESTORATION;
                else if (go.Contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseFlashpoint)
                    pooledElement = LIST_ITEM_FLASHPOINT;
                else if (go.Contract.IsFlashpointCampaignContract)
                    pooledElement = LIST_ITEM_FLASHPOINTCAMPAIGN;
                else
                    pooledElement = LIST_ITEM_DEFAULT;

                // Detaches the button before pooling so the radio set never keeps a reference to a
                // pooled object.
                go.RemoveFromRadioSet(ContractListRadioSet);
                dm.PoolGameObject(pooledElement, go.gameObject);
            }
            listedContracts.Clear();

            ContractListRadioSet.defaultButton = null;
            ContractListRadioSet.HaveInitialButtonSet = false;
            ContractListRadioSet.Reset();
            // After this, SelectedContract returns null, which SetMode and PopulateContract's
            // callers rely on.
            Sim.SetSelectedContract(null);
        }

        /// <summary>
        /// Rebuilds the list and chooses the contract to show, in this order. First, a
        /// reputation-eligible item whose display style equals initialSelection. Then the
        /// arrived-at travel contract. Then the potential travel contract, if it is in the list.
        /// Finally, the first reputation-eligible item. For example, with no initialSelection and
        /// no travel state, the first item the user meets reputation for is shown. If none
        /// qualifies, nothing is populated and the screen stays UNSELECTED.
        /// </summary>
        public void ListContracts(List<Contract> contracts, ContractDisplayStyle? initialSelection = null)
        {
            ClearContracts();
            // Sorts the caller's list in place, so the caller sees the new order afterwards.
            contracts.Sort(this.ContractCompare);
            contracts.ForEach(AddContract);
            this.ContractListRadioSet.HaveInitialButtonSet = false;
            bool wasSet = false;

            if (initialSelection.HasValue)
            {
                // An INVALID_UNSET request is ignored, and the fallbacks below apply.
                if (initialSelection.Value != ContractDisplayStyle.INVALID_UNSET)
                {
                    if (this.listedContracts.Count > 0)
                    {
                        foreach (var item in listedContracts)
                        {
                            if (Sim.ContractUserMeetsReputation(item.Contract))
                            {
                                if (item.Contract.Override.contractDisplayStyle == initialSelection.Value)
                                {
                                    ContractListRadioSet.defaultButton = item.Button;
                                    ContractListRadioSet.HaveInitialButtonSet = true;
                                    PopulateContract(item.Contract);
                                    wasSet = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (!wasSet)
            {
                foreach (Contract contract in contracts)
                {
                    // Searches the sorted contracts themselves, not the list items.
                    // SelectDesiredContract then finds the matching item by reference.
                    if (Sim.IsContractOurArrivedAtTravelContract(contract))
                    {
                        this.SelectDesiredContract(contract);
                        wasSet = true;
                        break;
                    }
                }
            }

            if (!wasSet)
            {
                if (Sim.potentialTravelContract != null)
                {
                    // A potential travel contract that is not in this list is skipped, and the
                    // first reputation-eligible item is used instead.
                    if (contracts.Contains(Sim.potentialTravelContract))
                    {
                        this.SelectDesiredContract(Sim.potentialTravelContract);
                    }
                    else
                    {
                        if (this.listedContracts.Count > 0)
                        {
                            foreach (var item in listedContracts)
                            {
                                if (Sim.ContractUserMeetsReputation(item.Contract))
                                {
                                    ContractListRadioSet.defaultButton = item.Button;
                                    ContractListRadioSet.HaveInitialButtonSet = true;
                                    PopulateContract(item.Contract);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (this.listedContracts.Count > 0)
                    {
                        foreach (var item in listedContracts)
                        {
                            if (Sim.ContractUserMeetsReputation(item.Contract))
                            {
                                ContractListRadioSet.defaultButton = item.Button;
                                ContractListRadioSet.HaveInitialButtonSet = true;
                                PopulateContract(item.Contract);
                                break;
                            }
                        }
                    }
                }
            }

            // Reset applies whichever defaultButton was chosen above, or none if nothing
            // qualified.
            ContractListRadioSet.Reset();
        }

        /// <summary>
        /// Re-lists everything currently selectable with no initial selection, so the fallback
        /// order in ListContracts decides what is shown.
        /// </summary>
        private void RefreshContractListWithAvailableContractsAfterTravelContractBreak()
        {
            this.ListContracts(Sim.GetAllCurrentlySelectableContracts());
        }

        /// <summary>
        /// Matches by reference equality. If no listed item holds the contract, nothing is selected
        /// or populated.
        /// </summary>
        private void SelectDesiredContract(Contract desiredContract)
        {
            SGContractsListItem foundDesired = this.listedContracts.Find((listItem => listItem.Contract == desiredContract));
            if (foundDesired != null)
            {
                ContractListRadioSet.defaultButton = foundDesired.Button;
                ContractListRadioSet.HaveInitialButtonSet = true;
                PopulateContract(foundDesired.Contract);
            }
        }

        /// <summary>
        /// Orders contracts by ascending priority number. List.Sort is not stable, so contracts of
        /// equal priority may change relative order between listings.
        /// </summary>
        private int ContractCompare(Contract one, Contract two)
        {
            int priorityOne = GetContractComparePriority(one);
            int priorityTwo = GetContractComparePriority(two);

            if (priorityOne > priorityTwo)
                return 1;
            if (priorityOne < priorityTwo)
                return -1;
            return 0;

        }

        /// <summary>
        /// Ranks the contracts the user meets reputation for: restoration 0, story 1, flashpoint
        /// campaign 2, flashpoint 3, everything else 4. A contract failing the reputation check
        /// gets 4 whatever its type, so it sorts among ordinary contracts below the special ones.
        /// For example, a story contract the user lacks reputation for ranks after a qualifying
        /// flashpoint.
        /// </summary>
        private int GetContractComparePriority(Contract contract)
        {

            int comparePriority = 4;
            if (this.Sim.ContractUserMeetsReputation(contract))
            {
                if (contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignRestoration)
                    comparePriority = 0;
                else if (contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignStory)
                    comparePriority = 1;
                else if (contract.IsFlashpointCampaignContract)
                    comparePriority = 2;
                else if (contract.IsFlashpointContract)
                    comparePriority = 3;
                else
                    comparePriority = 4;
            }
            return comparePriority;
        }

        /// <summary>
        /// Fetches a pooled list item of the matching prefab, initialises it for the contract,
        /// wires selection and adds it to the radio set and listedContracts. The pool key is chosen
        /// by story style, then restoration style, then the flashpoint flag, then the flashpoint
        /// campaign flag, with the default prefab otherwise.
        /// </summary>
        private void AddContract(Contract contract)
        {
            string poolElement = LIST_ITEM_DEFAULT;

            var isBaseCampStory = contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignStory;
            var isBaseCampResto = contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseCampaignRestoration;
            var isFlashpointCampaignContract = contract.IsFlashpointContract;
            var isFlashpointMiniCampaignContract = contract.IsFlashpointCampaignContract;

            if (isBaseCampStory)
                poolElement = LIST_ITEM_STORY;
            else if (isBaseCampResto)
                poolElement = LIST_ITEM_RESTORATION;
            else if (isFlashpointCampaignContract)
                poolElement = LIST_ITEM_FLASHPOINT;
            else if (isFlashpointMiniCampaignContract)
                poolElement = LIST_ITEM_FLASHPOINTCAMPAIGN;

            // Instantiated straight under the list container, so the list's order follows the
            // order in which AddContract is called.
            GameObject go = this.dm.PooledInstantiate(poolElement, BattleTechResourceType.UIModulePrefabs, null, null, ContractListParent);

            SGContractsListItem b;
            if ((b = go.GetComponent<SGContractsListItem>()) != null)
            {
                // Scale is forced to one for every fetched item, new or reused.
                go.transform.localScale = Vector3.one;
                b.Init(contract, this.Sim);
                b.OnContractSelected.RemoveAllListeners();
                // Listeners are cleared first because a reused item may still carry a handler from
                // an earlier listing.
                b.OnContractSelected.AddListener(onContractSelected);
                b.AddToRadioSet(ContractListRadioSet);
                listedContracts.Add(b);
            }
            else Debug.LogError("Did not retrive SGContractsListItem from go");
        }

        /// <summary>
        /// Clicking a list item repopulates the detail panels for that contract.
        /// </summary>
        private void onContractSelected(Contract contract)
        {
            PopulateContract(contract);
        }

        /// <summary>
        /// Selects the contract in the simulation state and fills every detail and negotiation
        /// field from it. It then schedules the slider reset and switches to VIEW mode. The
        /// selection must come first, because SelectedContract, read later here and in SetMode,
        /// comes from the simulation state. Several images and the travel-day text arrive through
        /// callbacks and may be filled in after this method returns.
        /// </summary>
        public void PopulateContract(Contract contract, Action onNegotiated = null)
        {
            Sim.SetSelectedContract(contract, contract.Override.travelOnly);

            // The biome row is shown only for a biome other than UNDEFINED and when the field
            // exists. If no description def is found, it falls back to the enum name.
            var isNeutralToAll = contract.ContractBiome > Biome.BIOMESKIN.UNDEFINED && MetaContractBiomeField != null;
            if (isNeutralToAll)
            {
                // The biome icon loads asynchronously through RequestItem. The name and tooltip
                // are set at once.
                BaseDescriptionDef biomeDef = uiManager.dataManager.GetBaseDescriptionDef(contract.ContractBiome);
                if (biomeDef != null)
                {
                    MetaContractBiomeField.SetText(biomeDef.Name);
                    this.Sim.RequestItem<SVGAsset>(biomeDef.Icon, delegate (SVGAsset asset)
                    {
                        this.MetaContractBiomeIcon.vectorGraphics = asset;
                    }, BattleTechResourceType.SVGAsset);
                    var data = new ZENVORIATooltipStateData();
                    data.SetObject(biomeDef);
                    this.MetaContractBiomeTooltip.SetDefaultStateData(data);
                }
                else
                {
                    this.MetaContractBiomeField.SetText(contract.ContractBiome.ToString());
                }
            }
            this.MetaContractBiome.SetActive(isNeutralToAll);

            StarSystem targetSystem = contract.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem;
            // Travel is required whenever the contract's target system differs from the current
            // system.
            bool requiredTravel = targetSystem != this.Sim.CurSystem;
            bool isFlashpointSingleContract = contract.Override.contractDisplayStyle == ContractDisplayStyle.BaseFlashpoint;
            bool isOurArrivedTravelContract = Sim.IsContractOurArrivedAtTravelContract(contract);
            bool isFlashpointMiniCampaignContract = contract.IsFlashpointCampaignContract;

            // Location banner precedence: arrived-at travel contract, then contracts needing
            // travel, then single flashpoint, then flashpoint campaign, then a plain local
            // contract with the banner hidden. The priority-mission marker shows only in the
            // travel-style branches, and only for contracts that cannot be negotiated.
            if (isOurArrivedTravelContract == true)
            {
                ContractLocationField.SetText("Arrived");
                ContractLocation.SetActive(isOurArrivedTravelContract);
                FPCampaignBGFIll.SetActive(false);
                ContractLocationArrow.SetActive(false);
                FlashpointContractBGFill.SetActive(false);
                TravelContractBGFill.SetActive(true);
                TravelIcon.SetActive(true);
                PriorityMissionStoryObject.SetActive(contract.CanNegotiate == false);
            }
            else if (requiredTravel == true)
            {
                ContractLocationField.SetText("This contract requires travel to {0}", targetSystem.Name);
                ContractLocation.SetActive(requiredTravel);
                ContractLocationArrow.SetActive(true);
                FPCampaignBGFIll.SetActive(false);
                FlashpointContractBGFill.SetActive(false);
                TravelContractBGFill.SetActive(true);
                TravelIcon.SetActive(true);
                PriorityMissionStoryObject.SetActive(contract.CanNegotiate == false);
            }
            else if (isFlashpointSingleContract == true)
            {
                ContractLocationField.SetText("This contract is part of a Flashpoint");
                ContractLocation.SetActive(true);
                ContractLocationArrow.SetActive(true);
                FPCampaignBGFIll.SetActive(false);
                FlashpointContractBGFill.SetActive(true);
                TravelContractBGFill.SetActive(false);
                TravelIcon.SetActive(false);
                PriorityMissionStoryObject.SetActive(false);
            }
            else if (isFlashpointMiniCampaignContract == true)
            {
                ContractLocationField.SetText("FLASHPOINT CAMPAIGN");
                ContractLocation.SetActive(true);
                ContractLocationArrow.SetActive(true);
                FPCampaignBGFIll.SetActive(true);
                FlashpointContractBGFill.SetActive(false);
                TravelContractBGFill.SetActive(false);
                TravelIcon.SetActive(false);
                PriorityMissionStoryObject.SetActive(false);
            }
            else
            {
                ContractLocation.SetActive(false);
                ContractLocationArrow.SetActive(true);
                FPCampaignBGFIll.SetActive(false);
                FlashpointContractBGFill.SetActive(false);
                TravelContractBGFill.SetActive(true);
                TravelIcon.SetActive(true);
                PriorityMissionStoryObject.SetActive(contract.CanNegotiate == false);
            }

            if (requiredTravel)
            {
                // Replaces the plain travel text with a day count once the route is found. Days
                // are the distance to the jumpship, plus the cost of every path node except the
                // last, plus the last node's jump distance. For example, with distance 3, node
                // costs 5 and 4, and a final jump distance of 7, the total is 3 + 5 + 4 + 7 = 19
                // days.
                Sim.Starmap.FindRouteTo(targetSystem, delegate (AStar.AStarResult result)
                {
                    int pathCount = result.path.Count;
                    int lastIndex = pathCount - 1;
                    int travelDays = Sim.Starmap.DistanceToJumpship();
                    for (int index = 0; index < pathCount; index++)
                    {
                        StarSystemNode starSystemNode = (StarSystemNode)result.path[index];
                        if (index < lastIndex)
                        {
                            travelDays += starSystemNode.Cost;
                        }
                        else
                        {
                            travelDays += starSystemNode.System.JumpDistance;
                        }
                    }

                    this.ContractLocationField.SetText("This contract includes travel to {0} ({1} Days)", targetSystem.Name, travelDays);
                });
            }

            // The same button reads Travel or Deploy; SetMode decides whether it is shown.
            this.NavigateButton.SetText(requiredTravel ? Strings.T("Travel") : Strings.T("Deploy"));

            // The faction returned for this team identifier is treated as the employer for
            // reputation, name, icon, tooltips and representative.
            FactionValue employer = contract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230");

            this.employerReputationBar.Init(this.Sim, employer, contract.GetNegotiableReputationBaseValue(Sim.Constants));

            var faction = Sim.GetFactionDef(employer.Name);
            if (faction != null)
            {
                MetaContractEmployerNameField.SetText(faction.Name);
                MetaEmployerFactionIcon.sprite = faction.GetSprite();
                if (FactionTooltip != null)
                    FactionTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(faction));
            }

            if (EmployerTooltip != null)
            {
                // Lore tooltip key is "LoreRep" followed by the faction name, for example
                // LoreRepAlpha for a faction named Alpha. Without a matching definition the
                // tooltip is cleared, so no previous contract's data stays on it.
                var loreDef = $"LoreRep{employer.Name}";
                Debug.Log(loreDef); 
                if(Sim.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, loreDef))
                {
                    var data = Sim.DataManager.BaseDescriptionDefs.Get(loreDef);
                    EmployerTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(data));
                }else EmployerTooltip.ClearObjects();
            }

            string typeString = contract.GetContractTypeString(this.Sim);

            if (ContractTypeTooltip != null)
            {
                // Priority contracts share one tooltip key. Others use their contract type name,
                // with spaces removed below, so "Some Type" becomes ContractTypeSomeType.
                string key = null;
                if(contract.IsPriorityContract)
                    key = "Priority";
                else key = contract.Override.ContractTypeValue.Name;
                var loreDef = $"ContractType{key}";
                loreDef = loreDef.Replace(" ", "");
                if (!string.IsNullOrEmpty(loreDef) && Sim.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, loreDef))
                {
                    var data = Sim.DataManager.BaseDescriptionDefs.Get(loreDef);
                    ContractTypeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(data));
                }
                else ContractTypeTooltip.ClearObjects();
            }

            MetaContractTypeField.SetText(typeString);

            // Illustration and type icon are delivered through callbacks and may appear after the
            // rest of the panel.
            Sim.GetContractTypeIllustration(contract, delegate (Sprite sprite)
            {
                SpotIllustration.sprite = sprite;
            });
            Sim.GetContractTypeIcon(contract, delegate (SVGAsset asset)
            {
                MetaContractTypeIcon.vectorGraphics = asset;
            });

            MetaMissionTitleField.SetText(contract.Override.contractName);

            if (contract.Override != null)
            {
                // Passes lance limits and four per-slot tonnage ranges, so the override's min and
                // max tonnage arrays must hold at least four entries.
                mechTonnageIconsWidget.DisplayIconsForWeightValues_Contract(Sim, contract.Override.maxNumberOfPlayerUnits, contract.Override.lanceMinTonnage, contract.Override.lanceMaxTonnage, contract.Override.mechMinTonnages[0], contract.Override.mechMaxTonnages[0], contract.Override.mechMinTonnages[1], contract.Override.mechMaxTonnages[1], contract.Override.mechMinTonnages[2], contract.Override.mechMaxTonnages[2], contract.Override.mechMinTonnages[3], contract.Override.mechMaxTonnages[3]);
            }
            else
            {
                mechTonnageIconsWidget.DisplayIcons(DropTonnageTypes.None, DropTonnageTypes.None, 4);
                mechTonnageIconsWidget.SetTooltips(Sim, false);
            }



            // Full pay is the initial contract value passed through the simulation's scaling.
            // Story pay scales the same base by the override's negotiatedSalary fraction.
            string maxPay = SimGameState.GetCBillString(Sim.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue));
            MetaMaxPayField.SetText(maxPay);
            string minPay = SimGameState.GetCBillString(Sim.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue * contract.Override.negotiatedSalary));
            MetaStoryPayField.SetText(minPay);

            bool canNegotiate = contract.CanNegotiate;
            // Salvage total: when potential is positive and the contract is fixed-term, it is the
            // override potential times negotiatedSalvage, floored, and the floor bonus is then
            // added in both cases. For example, potential 12 at 0.5 gives 6, plus a bonus of 2
            // gives 8. A potential of zero or below skips the bonus.
            int maxPotential = contract.SalvagePotential;
            if (maxPotential > 0)
            {

                if (!canNegotiate)
                {
                    maxPotential = Mathf.FloorToInt(contract.Override.salvagePotential * contract.Override.negotiatedSalvage);
                }
                maxPotential += Sim.Constants.Finances.ContractFloorSalvageBonus;
            }

            // The first figure is a quarter of the total, floored, so a total of 8 displays as "2
            // / 8".
            int missionSalvageCount = Mathf.FloorToInt(maxPotential / 4f);

            MetaMaxSalvageField.SetText("{0} / {1}", missionSalvageCount, maxPotential);

            int storySalvageMax = maxPotential;
            int storySalvageCount = Mathf.FloorToInt(storySalvageMax / 4f);
            MetaStorySalvageField.SetText("{0} / {1}", storySalvageCount, storySalvageMax);
            int maxReputation = contract.GetMaxPossibleReputation(Sim.Constants);

            // Shows an explicit sign for non-negative values, such as "+5", while negatives carry
            // their own minus. Employers that gain no reputation show "--".
            if (employer.DoesGainReputation)
            {
                MetaMaxReputationField.SetText("{0}{1}", (maxReputation >= 0 ? "+" : ""), maxReputation);
            }
            else
            {
                MetaMaxReputationField.SetText("--");
            }

            DifficultyIndicator.SetDifficulty(contract.Override.GetUIDifficulty());
            ContractDescriptionField.SetText(contract.ShortDescription);

            // Kept so a language change can re-read the localised descriptions.
            cachedContract = contract;
            dem.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(OnLanguageChanged));

            var style = contract.Override.contractDisplayStyle;
            var isStoryReturnContract = style == ContractDisplayStyle.BaseCampaignRestoration || style == ContractDisplayStyle.BaseCampaignStory;
            // Overridden to false, so MissionNotification is hidden for every contract shown here.
            isStoryReturnContract = false;

            MissionNotification.SetActive(isStoryReturnContract);

            // A fixed cast definition supplies the team commentary portrait, whatever the
            // contract.
            CastDef darius = this.dm.CastDefs.Get("castDef_DariusDefault");
            TeamCommentaryPortait.sprite = darius.defaultEmotePortrait.LoadPortrait(false);

            TeamCommentaryField.SetText(contract.LongDescription);

            CastDef castDef;
            // The contract's own representative takes precedence over the employer faction's
            // default representative. With neither, the employer panel keeps its previous content
            // and only a warning is logged.
            if (contract.Override.RepresentativeCastDef != null)
            {
                castDef = contract.Override.RepresentativeCastDef;
            }
            else
            {
                castDef = faction != null ? faction.DefaultFactionRepresentative : null;
            }

            if (castDef != null)
            {
                EmployerPortrait.sprite = castDef.defaultEmotePortrait.LoadPortrait(false);
                var name = castDef.Name();
                // A line break separates the representative's name from the faction name only when
                // the name is non-empty.
                var separator = String.IsNullOrEmpty(name) ? "" : Environment.NewLine;
                var factionName = faction.Name;
                EmployerTitle.SetText("{0}{1}{2}", name, separator, factionName);
                var reputationStatement = "";
                if (faction.ReputationStatements.Length > 0)
                {
                    // Shifts the reputation value by 3 to index the statements array. For example,
                    // a value of -3 reads index 0, 0 reads index 3, and +3 reads index 6, so the
                    // array must cover that span.
                    int middleReputationLevel = 3;
                    int reputationIndex = (int)Sim.GetReputation(employer) + middleReputationLevel;
                    reputationStatement = faction.ReputationStatements[reputationIndex];
                }
                // The statement is localised first, then its placeholders are filled from the
                // simulation context.
                var text = Interpolator.Interpolate(Strings.T(reputationStatement), Sim.Context);
                EmployerText.SetText("{0}", text);
            }
            else
            {
                Debug.LogWarningFormat("Missing Employer Faction representative for faction {0} and contract {1}", employer, contract.Override.contractName);
            }

            // The minimum label is the unscaled floor pay, while the maximum label uses the scaled
            // full value. These match the bounds UpdateCurrentValues works within.
            float cash = SelectedContract.InitialContractValue * Sim.Constants.Finances.ContractFloorSalaryMultiplier;
            NegPaymentMin.SetText("{0:n0}", cash);
            NegPaymentMax.SetText("{0:n0}", Sim.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue));

            // The salvage labels run from the floor bonus alone up to the full potential plus that
            // bonus.
            int salvageMax = contract.SalvagePotential + Sim.Constants.Finances.ContractFloorSalvageBonus;
            NegSalvageMin.SetText("{0}", Sim.Constants.Finances.ContractFloorSalvageBonus);
            NegSalvageMax.SetText("{0}", salvageMax);
            FactionValue target = contract.GetTeamFaction("be77cadd-e245-4240-a93e-b99cc98902a5");

            // Gives the reputation widget both the employer and the opposing team faction, looked
            // up by its own identifier.
            reputationNegotiationWidget.SetData(employer, target);

            // Slider reset is deferred to the end of the frame. A reset applied immediately would
            // be overwritten by the stale values of the previously shown contract.
            StartCoroutine(EndOfFrameSliderReset());

            // Warnings show whenever the company is not in system. Null entries in the list are
            // skipped.
            OutOfOrbitWarnings.ForEach((go) => 
            {
                if(go != null)
                    go.SetActive(Sim.TravelState != SimGameTravelStatus.IN_SYSTEM);
            });

            SetMode(ScreenMode.VIEW);
            // Forces layout to rebuild now, so the panels sized for the new text appear on this
            // frame.
            ForceRefreshImmediate();
        }
        Contract cachedContract;
        private void OnLanguageChanged(MessageCenterMessage msg)
        {
            // Short and long descriptions are re-read from the cached contract so they appear in
            // the new language.
            ContractDescriptionField.SetText(cachedContract.ShortDescription);
            TeamCommentaryField.SetText(cachedContract.LongDescription);
        }

        /// <summary>
        /// Navigate and Launch both go through the same acceptance path, with skip-combat false.
        /// </summary>
        private void OnNavigateClicked()
        {
            this.OnContractAccepted();
        }

        private void OnNegotiateClicked()
        {
            NegotiateContract(this.SelectedContract);
        }

        private void OnLaunchClicked()
        {
            this.OnContractAccepted();
        }

        /// <summary>
        /// Negotiable contracts are repopulated and moved to NEGOTIATE mode. Any other contract is
        /// accepted directly through Accept, which bypasses the widget's own acceptance callback
        /// and its terms.
        /// </summary>
        public void NegotiateContract(Contract contract, Action onNegotitated = null)
        {
            if (contract.CanNegotiate)
            {
                PopulateContract(contract);
                SetMode(ScreenMode.NEGOTIATE);
            }
            else
            {
                contract.Accept();
            }
        }

        /// <summary>
        /// Sum of the three shares that the handlers compare against the 100-point budget.
        /// </summary>
        private float SliderTotalValues()
        {
            return this.NegPaymentSlider.Value + this.NegSalvageSlider.Value + this.NegReputationValue;
        }



        /// <summary>
        /// When the employer gains reputation, reputation absorbs whatever payment and salvage
        /// leave unused. Otherwise salvage mirrors payment as 100 minus payment. If the total still
        /// exceeds 100, salvage is cut. For example, with salvage 30 and payment raised to 80,
        /// reputation becomes max(0, 100 - 110) = 0, and salvage drops to 100 - 80 = 20.
        /// </summary>
        private void OnNegPaymentChange(float value)
        {
            // Setting the other slider's value below would fire its handler. The guard stops that
            // call from rebalancing again.
            if (HandlingSliderUpdates) return;
            HandlingSliderUpdates = true;

            if (ShouldAdjustReputation())
            {
                this.AdjustReputation();
            }
            else
            {
                this.NegSalvageSlider.Value = MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE - value;
            }

            if ((this.SliderTotalValues() > MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE))
            {
                float newValue = (Mathf.Max(0, MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE - (this.NegPaymentSlider.Value + this.NegReputationValue)));
                this.NegSalvageSlider.Value = newValue;
            }

            this.UpdateCurrentValues();

            HandlingSliderUpdates = false;
        }

        /// <summary>
        /// Mirror of the payment handler with the two sliders swapped. For example, with no
        /// reputation gain, salvage 70 sets payment to 30.
        /// </summary>
        private void OnNegSalvageChange(float value)
        {
            if (HandlingSliderUpdates) return;
            HandlingSliderUpdates = true;

            if (ShouldAdjustReputation())
            {
                this.AdjustReputation();
            }
            else
            {
                this.NegPaymentSlider.Value = MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE - value;
            }

            if ((this.SliderTotalValues() > MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE))
            {
                float newValue = (Mathf.Max(0, MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE - (this.NegSalvageSlider.Value + this.NegReputationValue)));
                this.NegPaymentSlider.Value = newValue;
            }

            this.UpdateCurrentValues();


            HandlingSliderUpdates = false;
        }

        /// <summary>
        /// Reputation takes the unused part of the budget, clamped at zero and floored. With
        /// payment 45.5 and salvage 30, for example, it becomes 24.
        /// </summary>
        private void AdjustReputation()
        {
            float adjustedVal = (Mathf.Max(0, MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE - (this.NegPaymentSlider.Value + this.NegSalvageSlider.Value)));
            this.NegReputationValue = Mathf.FloorToInt(adjustedVal);
        }

        /// <summary>
        /// False with no selection. Otherwise it depends on whether the employer faction gains
        /// reputation, which decides if the sliders trade with reputation or with each other.
        /// </summary>
        private bool ShouldAdjustReputation()
        {
            return this.SelectedContract == null ? false : this.SelectedContract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230").DoesGainReputation;
        }

        /// <summary>
        /// Refreshes the three current-value readouts from the slider positions. Payment adds the
        /// slider fraction of the initial value to the floor pay. For example, slider 50 of 100 on
        /// a value of 100,000 with a floor multiplier of 0.25 gives 50,000 + 25,000 = 75,000.
        /// </summary>
        private void UpdateCurrentValues()
        {
            // Payment
            float cashFactor = this.NegPaymentSlider.Value / this.NegPaymentSlider.ValueMax;
            float floorPay = SelectedContract.InitialContractValue * Sim.Constants.Finances.ContractFloorSalaryMultiplier; // this is how much the MINIMUM pay is (not more than, not less than...)
            int cashValue = Mathf.FloorToInt((cashFactor * SelectedContract.InitialContractValue) + floorPay);
            this.NegPaymentCurrent.SetText(String.Format("{0:n0}", cashValue));

            // Salvage
            int maxPotential = Sim.Constants.Salvage.DefaultSalvagePotential;
            if (SelectedContract.Override.salvagePotential > -1)
            {
                maxPotential = SelectedContract.Override.salvagePotential;
            }
            else if (SelectedContract.SalvagePotential > -1)
            {
                maxPotential = SelectedContract.SalvagePotential;
            }

            // Scales the potential by the salvage slider fraction, floors it and adds the floor
            // bonus. For example, potential 10 at 50 of 100 gives 5, plus a bonus of 2 gives 7,
            // shown as "1 / 7".
            if (maxPotential > 0)
            {
                float salvageFactor = this.NegSalvageSlider.Value / this.NegSalvageSlider.ValueMax;
                maxPotential = Mathf.FloorToInt(maxPotential * salvageFactor);
                maxPotential += Sim.Constants.Finances.ContractFloorSalvageBonus;
            }
            // The count before the slash is a quarter of the total, capped at 8.
            var maxSalvage = Mathf.Min(Mathf.FloorToInt(maxPotential / 4f), 8);
            this.NegSalvageCurrent.SetText(String.Format("{0} / {1}", maxSalvage, maxPotential));

            // Reputation
            float reputationFactor = this.NegReputationValue / MAX_NEGOTIABLE_REPUTATION_SLIDER_VALUE;
            int reputationDelta = this.SelectedContract.GetCurrentReputationValue(Sim.Constants, reputationFactor);
            this.reputationNegotiationWidget.ReputationAdjustment(reputationDelta);
        }

        private void OnContractAcceptedForSim()
        {
            this.OnContractAccepted(true);
        }

        private void OnContractAccepted()
        {
            this.OnContractAccepted(false);
        }

        /// <summary>
        /// Runs after the player confirms breaking the current travel contract. Terms are read
        /// before the list refresh, which reselects and repopulates. The accepted contract is
        /// captured, the breadcrumb cancelled and the list rebuilt. The captured contract is then
        /// reselected, so the terms and callback apply to it rather than to whatever the refresh
        /// chose.
        /// </summary>
        private void OnTravelContractWarningAccepted(bool skipCombat)
        {
            this.uiManager.ResetFader(UIManagerRootType.PopupRoot);

            float newSalaryPercent = 0f;
            float newSalvagePercent = 0f;
            // Fixed-term contracts use the override's negotiated percentages. Negotiable ones use
            // each slider's fraction of its maximum.
            if (this.SelectedContract.Override != null && !SelectedContract.CanNegotiate)
            {
                newSalaryPercent = SelectedContract.Override.negotiatedSalary;
                newSalvagePercent = SelectedContract.Override.negotiatedSalvage;
            }
            else
            {
                newSalaryPercent = (float)this.NegPaymentSlider.Value / (float)this.NegPaymentSlider.ValueMax;
                newSalvagePercent = (float)this.NegSalvageSlider.Value / (float)this.NegSalvageSlider.ValueMax;
            }

            Contract acceptedContract = this.SelectedContract;
            Sim.OnBreadcrumbCancelledByUser();
            RefreshContractListWithAvailableContractsAfterTravelContractBreak();
            Sim.SetSelectedContract(acceptedContract, acceptedContract.Override.travelOnly);

            this.SelectedContract.SetNegotiatedValues(newSalaryPercent, newSalvagePercent);
            this.contractAccepted(skipCombat);
        }

        private void OnTravelContractWarningCancelled()
        {
            // Cancelling only removes the popup fade, leaving the current selection and travel
            // contract untouched.
            this.uiManager.ResetFader(UIManagerRootType.PopupRoot);
        }


        /// <summary>
        /// While a travel contract is active, accepting the arrived-at one prepares its breadcrumb.
        /// Accepting any other contract first raises a break-contract warning over a faded
        /// backdrop, and the terms are applied only if the player confirms. With no travel
        /// contract, terms are written and the callback runs at once.
        /// </summary>
        private void OnContractAccepted(bool skipCombat)
        {
            if (Sim.HasTravelContract)
            {
                if (Sim.IsContractOurArrivedAtTravelContract(SelectedContract))
                {
                    Sim.PrepareBreadcrumb(Sim.ActiveTravelContract);
                }
                else
                {
                    this.Sim.CreateBreakContractWarning(() => this.OnTravelContractWarningAccepted(skipCombat), this.OnTravelContractWarningCancelled);
                    this.uiManager.SetFaderColor(this.uiManager.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
                }
            }
            else
            {
                float newSalaryPercent = 0f;
                float newSalvagePercent = 0f;
                if (this.SelectedContract.Override != null && !SelectedContract.CanNegotiate)
                {
                    newSalaryPercent = SelectedContract.Override.negotiatedSalary;
                    newSalvagePercent = SelectedContract.Override.negotiatedSalvage;
                }
                else
                {
                    newSalaryPercent = (float)this.NegPaymentSlider.Value / (float)this.NegPaymentSlider.ValueMax;
                    newSalvagePercent = (float)this.NegSalvageSlider.Value / (float)this.NegSalvageSlider.ValueMax;
                }

                this.SelectedContract.SetNegotiatedValues(newSalaryPercent, newSalvagePercent);
                this.contractAccepted(skipCombat);
            }
        }

        /// <summary>
        /// Shows and hides panels for the requested state. Negotiability, travel and arrival are
        /// read from the current selection, and all three stay false when nothing is selected.
        /// </summary>
        public void SetMode(ScreenMode mode)
        {
            bool isNeturalToAll = false;
            bool canNegotiate = false;
            bool requiresTravel = false;
            if (SelectedContract != null)
            {
                canNegotiate = SelectedContract.CanNegotiate;
                requiresTravel = ((SelectedContract.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem) != Sim.CurSystem);
                // Holds whether the selection is the arrived-at travel contract, which overrides
                // the usual button choice in VIEW.
                isNeturalToAll = Sim.IsContractOurArrivedAtTravelContract(SelectedContract);
            }


            switch (mode)
            {
                // LOADING and UNSELECTED hide the same detail panels and differ only in the
                // loading notification.
                case ScreenMode.LOADING:
                    this.ContractIllustration.SetActive(false);
                    this.ContractLocation.SetActive(false);
                    this.ContractMetaInfo.SetActive(false);
                    this.DescriptionDetails.SetActive(false);
                    this.MissionNotification.SetActive(false);
                    this.NegotiateTitle.SetActive(false);
                    this.NegotiateList.SetActive(false);
                    this.NegotiateDetails.SetActive(false);
                    this.DescriptionTitle.SetActive(true);
                    this.ContractList.SetActive(true);
                    this.LoadingNotificationObject.SetActive(true);
                    break;
                case ScreenMode.UNSELECTED:
                    this.ContractIllustration.SetActive(false);
                    this.ContractLocation.SetActive(false);
                    this.ContractMetaInfo.SetActive(false);
                    this.DescriptionDetails.SetActive(false);
                    this.MissionNotification.SetActive(false);
                    this.NegotiateTitle.SetActive(false);
                    this.NegotiateList.SetActive(false);
                    this.NegotiateDetails.SetActive(false);
                    this.DescriptionTitle.SetActive(true);
                    this.ContractList.SetActive(true);
                    this.LoadingNotificationObject.SetActive(false);
                    break;
                case ScreenMode.VIEW:
                    this.NegotiateTitle.SetActive(false);
                    this.NegotiateDetails.SetActive(false);
                    this.DescriptionTitle.SetActive(true);
                    this.ContractList.SetActive(true);
                    this.ContractIllustration.SetActive(true);
                    this.DescriptionDetails.SetActive(true);
                    this.ContractMetaInfo.SetActive(true);
                    this.NegotiateList.SetActive(false);
                    // Button choice: a negotiable, not-arrived contract shows Negotiate. A
                    // fixed-term contract needing travel shows Navigate. An arrived contract, or a
                    // fixed-term local one, shows Launch. For example, a fixed-term contract in
                    // the current system shows only Launch.
                    bool showNegotiateButton = canNegotiate && !isNeturalToAll;
                    bool showNavigateButton = showNegotiateButton == false && requiresTravel;
                    bool showAcceptButton = isNeturalToAll || (canNegotiate == false && requiresTravel == false);
                    this.ContractMetaStatsContainer.SetActive(canNegotiate);
                    this.ContractStoryStatsContainer.SetActive(canNegotiate == false);
                    this.NavigateButton.gameObject.SetActive(showNavigateButton);
                    this.NegotiateButton.gameObject.SetActive(showNegotiateButton);
                    this.LaunchButton.gameObject.SetActive(showAcceptButton);
                    this.LoadingNotificationObject.SetActive(false);
                    break;
                case ScreenMode.NEGOTIATE:
                    this.DescriptionTitle.SetActive(false);
                    this.ContractList.SetActive(false);
                    this.DescriptionDetails.SetActive(false);

                    // NEGOTIATE needs a selected contract, since the employer is read from it
                    // without a null check.
                    FactionValue employer = SelectedContract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230");
                    FactionDef faction = Sim.GetFactionDef(employer.Name);
                    var hasFactionRep = (faction != null && faction.DefaultFactionRepresentative != null);
                    // The representative list is shown only when the employer faction has a
                    // default representative.
                    this.NegotiateList.SetActive(hasFactionRep);

                    this.ContractIllustration.SetActive(true);
                    this.ContractMetaInfo.SetActive(true);
                    this.NegotiateTitle.SetActive(true);
                    this.NegotiateDetails.SetActive(true);
                    this.LoadingNotificationObject.SetActive(false);
                    break;
            }

            // Recorded after the panels change, so OnBackClicked sees the mode actually displayed.
            this.currentScreenMode = mode;
        }

        /// <summary>
        /// From VIEW or UNSELECTED, back closes the screen: it resets to UNSELECTED, notifies the
        /// command centre room, hides the module and clears the fade. From NEGOTIATE it returns to
        /// VIEW. In LOADING it does nothing.
        /// </summary>
        private void OnBackClicked()
        {
            switch (currentScreenMode)
            {
                case ScreenMode.UNSELECTED:
                case ScreenMode.VIEW:
                    this.SetMode(ScreenMode.UNSELECTED);
                    this.Sim.RoomManager.CmdCenterRoom.OnMenuClosed();
                    this.Visible = false;
                    this.uiManager.ResetFader(UIManagerRootType.UIRoot);
                    break;
                case ScreenMode.NEGOTIATE:
                    this.SetMode(ScreenMode.VIEW);
                    break;
            }
        }

        /// <summary>
        /// Escape acts as the back button and is consumed only while the screen is visible.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            if (this.Visible == true)
            {
                this.OnBackClicked();
                return true;
            }

            return false;
        }

        /// <summary>
        /// While visible, Enter is always consumed. Outside the system it does nothing. Otherwise
        /// it tries Navigate, Negotiate, Accept and Launch in that order and stops at the first one
        /// the helper handles.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            if (Visible == false)
            {
                return false;
            }

            if (Sim.TravelState != SimGameTravelStatus.IN_SYSTEM)
            {
                return true;
            }

            if (ClickButtonIfVisible(NavigateButton))
            {
                return true;
            }

            if (ClickButtonIfVisible(NegotiateButton))
            {
                return true;
            }

            if (ClickButtonIfVisible(AcceptButton))
            {
                return true;
            }

            if (ClickButtonIfVisible(LaunchButton))
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Unsubscribes from language changes and drops sprite references, so a pooled screen holds
        /// no images from the last contract.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            dem.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(OnLanguageChanged));

            this.MetaEmployerFactionIcon.sprite = null;
            this.SpotIllustration.sprite = null;
            this.TeamCommentaryPortait.sprite = null;
            this.EmployerPortrait.sprite = null;
        }

        /// <summary>
        /// Waits for the end of the frame, then sets both sliders to half their maximum, floored,
        /// with the guard raised so their handlers do not rebalance. For example, a maximum of 100
        /// gives 50 and 50. Reputation goes to zero, and the readouts are refreshed once.
        /// </summary>
        private IEnumerator EndOfFrameSliderReset()
        {
            yield return new WaitForEndOfFrame();
            HandlingSliderUpdates = true;
            NegPaymentSlider.Value = Mathf.FloorToInt(NegPaymentSlider.ValueMax / 2f);
            NegSalvageSlider.Value = Mathf.FloorToInt(NegSalvageSlider.ValueMax / 2f);
            NegReputationValue = 0f;
            UpdateCurrentValues();
            HandlingSliderUpdates = false;
        }
        /// <summary>
        /// Screen states handled by SetMode. Back-button behaviour depends on which one is current.
        /// </summary>
        public enum ScreenMode
        {
            LOADING = 0,
            UNSELECTED = 1,
            VIEW = 2,
            NEGOTIATE = 3,
        }
    }
}
