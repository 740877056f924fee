/*
 * Runs the command center room: the contract list screen, character conversations, the lance
 * configuration background and a debug contract injector. EnterRoom either opens a queued menu
 * through CharacterClickedOn, or plays the entry bark and records the first Argo visit. Opening
 * contracts sets a half-black fader and lists the system's contracts, generating them first if
 * needed. A hold flag set through AddHoldForContract delays that listing until the flag is
 * cleared. Accepting a negotiation either prepares a breadcrumb for a travel-only contract or
 * starts lance configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI {
    public class SGRoomController_CmdCenter : SGRoomControllerBase {

        private DebugContractInjector debugContractInjector;

        private SGContractsWidget contractsWidget;
        public SGCmdCenterLanceConfigBG lanceConfigBG;

        private bool isInitialized = false;
        private bool holdForNewContract = false;
        /// <summary>
        /// While this is true, contract listing after a fetch waits. LeaveRoom clears it.
        /// </summary>
        public bool HoldForNewContract { get { return holdForNewContract; } }
        public bool lanceConfigOpen { get { return lanceConfigBG.Visible; } }

        /// <summary>
        /// Passed unchanged to each ListContracts call, and reset to null in LeaveRoom.
        /// </summary>
        private Framework.ContractDisplayStyle? contractDisplayAutoSelect = null;

        public override void InitWidgets() {
            contractsWidget = UIManager.Instance.GetOrCreateUIModule<SGContractsWidget>("");
            // The widget receives OnNegotiationAccepted as a callback.
            contractsWidget.Init(this.simState, OnNegotiationAccepted);

            if (contractsWidget.debugInjectButton != null) {
                // Removing the listeners first keeps repeated InitWidgets calls from stacking
                // InjectContract handlers.
                contractsWidget.debugInjectButton.OnClicked.RemoveAllListeners();
                contractsWidget.debugInjectButton.OnClicked.AddListener(InjectContract);
            }

            lanceConfigBG = UIManager.Instance.GetOrCreateUIModule<SGCmdCenterLanceConfigBG>("");
            lanceConfigBG.Init(simState, roomManager);

            contractsWidget.Visible = false;

            // Gates CanUseDiageticElements, which reads both widgets.
            isInitialized = true;
        }

        public override void NullWidgets() {
            isInitialized = false;
            lanceConfigBG.Pool(false);
            contractsWidget.Pool(false);
            lanceConfigBG = null;
            contractsWidget = null;
            roomActive = false;
        }

        public override void RefreshData() {
        }

        private List<Contract> GetAllContracts() {
            return simState.GetAllCurrentlySelectableContracts(true);
        }

        public override bool EnterRoom() {
            if (!simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_CmdCenter")) {
                simState.CompanyStats.AddStatistic("COMPANY_HasVisitedRoom_CmdCenter", false);
            }

            // Each queued menu goes through CharacterClickedOn and returns true. A queued Kamea
            // menu only clears the tooltip, because that click has no action. Anything else falls
            // through to the entry bark.
            switch (roomManager.QueuedUIActivationID) {
                case DropshipMenuType.Contract:
                CharacterClickedOn(SimGameState.SimGameCharacterType.CONTRACTS);
                roomActive = true;
                return true;
                case DropshipMenuType.Darius:
                CharacterClickedOn(SimGameState.SimGameCharacterType.DARIUS);
                roomActive = true;
                return true;
                case DropshipMenuType.Kamea:
                CharacterClickedOn(SimGameState.SimGameCharacterType.KAMEA);
                roomActive = true;
                return true;
                case DropshipMenuType.Alexander:
                CharacterClickedOn(SimGameState.SimGameCharacterType.ALEXANDER);
                roomActive = true;
                return true;
            }

            // The bark plays before the visited flag is set, so the first visit still gets the
            // first-visit line.
            PlayEnterVO();
            if (simState.CurDropship == DropshipType.Argo && !simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_CmdCenter")) {
                simState.CompanyStats.Set("COMPANY_HasVisitedRoom_CmdCenter", true);
            }
            roomActive = true;
            return false;
        }

        public override void PlayEnterVO() {
            // Skips the bark if the room is already active. EnterRoom sets roomActive only after
            // calling this.
            if (roomActive) {
                return;
            }

            string barkSpeakerName = "darius";
            // A first visit needs a non-career game, the Argo as the current dropship, and the
            // visited flag still false.
            bool isFirstVisit = (!simState.IsCareerMode() && simState.CurDropship == DropshipType.Argo && !(simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_CmdCenter")));
            bool isNewContracts = false;

            // isNewContracts is fixed to false, so the event is "enterroom_darius_first" on a
            // first visit and "enterroom_darius" otherwise.
            string barkStatus = isFirstVisit ? "_first" : (isNewContracts ? "_news" : "");
            string vo_Event_ToPlay = string.Format("enterroom_{0}{1}", barkSpeakerName, barkStatus);
            AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", vo_Event_ToPlay, WwiseManager.GlobalAudioObject, null);
        }

        public override void LeaveRoom(bool ignoreFader = false) {
            curMenuType = DropshipMenuType.INVALID_UNSET;
            contractsWidget.Visible = false;

            if (!ignoreFader) {
                UIManager.Instance.ResetFader(UIManagerRootType.UIRoot);
            }

            ClearHoldForContract();
            contractDisplayAutoSelect = null;
            roomActive = false;
        }

        public override bool CanUseDiageticElements() {
            // Checking isInitialized first keeps the widget reads from running after NullWidgets
            // has set both widgets to null.
            return isInitialized && !contractsWidget.Visible && !lanceConfigBG.Visible;
        }

        public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked) {
            // Clicks are ignored unless the sim state's current room is the command center.
            if (simState.CurRoomState == DropshipLocation.CMD_CENTER) {
                if (characterClicked == SimGameState.SimGameCharacterType.DARIUS) {
                    simState.ConversationManager.BeginCharacterConversation(SimGameState.SimGameCharacterType.DARIUS);
                } else if (characterClicked == SimGameState.SimGameCharacterType.ALEXANDER) {
                    simState.ConversationManager.BeginCharacterConversation(SimGameState.SimGameCharacterType.ALEXANDER);
                } else if (characterClicked == SimGameState.SimGameCharacterType.KAMEA) {
                } else if (characterClicked == SimGameState.SimGameCharacterType.CONTRACTS) {
                    curMenuType = DropshipMenuType.Contract;
                    UIManager instance = UIManager.Instance;
                    instance.SetFaderColor(instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);
                    StartContractScreen();
                }

                // Every click handled in this room clears the current tooltip, including a Kamea
                // click that does nothing else.
                TooltipManager.Instance.ClearTooltip();
            }
        }

        public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic) {
            switch (diegetic) {
                case SimGameState.SimGameCharacterType.DARIUS:
                return true;
                case SimGameState.SimGameCharacterType.ALEXANDER:
                return true;
                case SimGameState.SimGameCharacterType.CONTRACTS:
                return true;
            }
            return false;
        }

        public override DropshipMenuType GetCurrentMenu() {
            return curMenuType;
        }

        public void StartContractScreen() {
            // Contracts that were already fetched are listed at once. Otherwise the widget shows
            // its loading state, and OnContractsFetched runs when generation completes.
            if (simState.CurSystem.InitialContractsFetched) {
                contractsWidget.Visible = true;
                OnContractsFetched();
            } else {
                contractsWidget.SetLoadingVisible();
                simState.CurSystem.GenerateInitialContracts(OnContractsFetched);
            }
        }

        private void OnContractsFetched() {
            if (HoldForNewContract) {
                // The wait runs on the game instance's coroutine host and checks the hold once per
                // frame until it is cleared.
                UnityGameInstance.Instance.StartCoroutine(OnContractsFetchedRoutine());
            } else {
                contractsWidget.ListContracts(GetAllContracts(), contractDisplayAutoSelect);
            }
        }

        private IEnumerator OnContractsFetchedRoutine() {
            while (HoldForNewContract) {
                yield return null;
            }
            contractsWidget.ListContracts(GetAllContracts(), contractDisplayAutoSelect);
        }
        
        public void NegotiateContract(Contract contract, Action callback = null) {
            // Lists only this contract before starting its negotiation.
            contractsWidget.ListContracts(new List<Contract>(){contract}, contractDisplayAutoSelect);
            contractsWidget.NegotiateContract(contract, callback);
            contractsWidget.Visible = true;
        }

        public Contract GetSelectedContract() {
            return contractsWidget.SelectedContract;
        }

        public void StartNegotiation(bool sim) {
            simState.SetSelectedContractSimulated(sim);
            // A selected contract that IsContractOurArrivedAtTravelContract reports true for is
            // populated instead of negotiated.
            if (!simState.IsContractOurArrivedAtTravelContract(GetSelectedContract())) {
                contractsWidget.NegotiateContract(GetSelectedContract());
            } else {
                contractsWidget.PopulateContract(GetSelectedContract());
            }
        }
        
        private void OnNegotiationAccepted(bool skipCombat) {
            Contract contract = contractsWidget.SelectedContract;
            // Travel-only contracts prepare a breadcrumb. Others record whether combat is skipped
            // and then start lance configuration.
            if (contract.Override.travelOnly) {
                simState.PrepareBreadcrumb(contract);
            } else {
                simState.SetSelectedContractSimulated(skipCombat);
                simState.StartLanceConfiguration();
            }
        }

        public void AddHoldForContract() {
            holdForNewContract = true;
        }

        public void ClearHoldForContract() {
            holdForNewContract = false;
        }

        public void SetContractDisplayAutoSelect(Framework.ContractDisplayStyle? style) {
            contractDisplayAutoSelect = style;
        }

        private void InjectContract() {
            // CRITICAL CRITICAL CRITICAL
            // We should only show the contract injector if the debug DLL has been properly injected; otherwise
            // it's not going to do anything (and it won't even appear) but you'll still be able to see the button.
            if(DebugBridge.TestToolsEnabled == false) return;

            debugContractInjector = UIManager.Instance.GetOrCreateDebugModule<DebugContractInjector>("");
            // The injector calls back to add a contract, to clean itself up, or to generate units.
            debugContractInjector.Init(OnContractInjectComplete, CleanupContractInjector, OnGenerateUnits);
        }
        
        private void OnGenerateUnits() {
            debugContractInjector.GenerateUnits(simState, simState.Context, simState.BattleTechGame, simState.BattleTechGame.DataManager);
        }

        private void OnContractInjectComplete() {
            Contract contract = debugContractInjector.GetContract(simState, simState.Context, simState.BattleTechGame, simState.BattleTechGame.DataManager);
            // The injected contract joins the current system's list, so the refreshed listing
            // includes it.
            simState.CurSystem.SystemContracts.Add(contract);
            contractsWidget.ListContracts(GetAllContracts(), contractDisplayAutoSelect);
            CleanupContractInjector();
        }

        private void CleanupContractInjector() {
            // Pools the injector and drops the reference, so a later injection fetches a new
            // module.
            debugContractInjector.Pool(false);
            debugContractInjector = null;
        }
    }
}
