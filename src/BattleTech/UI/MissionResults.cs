/*
 * Runs the after-action report once a mission ends, for both sim-game contracts and skirmishes.
 * Init picks the active contract and caches the sim state and data manager. OnAddedToHierarchy
 * then builds the sub-screens through InitWidgets and calls AdvanceAARState. That state machine
 * steps a sim contract through contract outcome, lance results and salvage, and a skirmish through
 * a single results screen. Leaving goes through SkipToSimGame or ConfirmResults, which complete
 * the contract and reattach the sim-game UI, or return to the main menu. A separate
 * priority-salvage picker moves single units between the potential and priority lists, then
 * finalizes salvage and opens MissionResultsSalvage.
 */
namespace BattleTech.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using Localize;
    using Rendering.UI;
    using UnityEngine;

    [UIModule.PrefabNameAttr("uixPrfPanl_AAR_Base-Screen")]
    public class MissionResults : UIModule
    {
        [SerializeField] private ScreenSizeImage screenSizeImage;

        [SerializeField] private AAR_MissionResultsHeader missionResultsHeader;
        [SerializeField] private SGCurrencyDisplay currencyDisplay;

        /// <summary>
        /// Sub-screens created by InitWidgets. For sim contracts the first three are set and
        /// skirmishResultsScreen is null; for skirmishes it is the reverse.
        /// </summary>
        private AAR_ContractResults_Screen contractScreen;
        private AAR_UnitsResult_Screen unitsScreen;
        private AAR_SalvageScreen salvageScreen;
        private AAR_SkirmishResult_Screen skirmishResultsScreen;

        private Data.DataManager dm;
        private SimGameState simState;

        private Contract contract;

        /// <summary>
        /// Current step of the report. AdvanceAARState reads it to decide what to show next and
        /// moves it forward.
        /// </summary>
        private AARState currState;
        /// <summary>
        /// Picker and its two backing lists. Row i of the picker's left list matches
        /// potentialSalvage[i], and the right list matches prioritySalvage in the same way.
        /// </summary>
        private DoubleListPicker prioritySalvagePicker;
        private List<SalvageDef> potentialSalvage;
        private List<SalvageDef> prioritySalvage;

        public override void Init()
        {
            base.Init();

            // Reset here so the first AdvanceAARState call starts the report from its first step.
            this.currState = AARState.STARTUP;

            // GetActiveContract prefers the combat contract and falls back to the simulated one.
            this.contract = this.GetActiveContract();

            AudioEventManager.LoadAudioEventDef("audioeventdef_uiinteractions");

            if (this.contract.SimGameContract)
            {
                this.simState = UnityGameInstance.BattleTechGame.Simulation;
                if (UICameraRenderer.HasInstance)
                {
                    UICameraRenderer.Instance.DisableRenderTexture();
                }

                this.dm = UnityGameInstance.BattleTechGame.DataManager;

                // A contract override can switch the report off. Salvage is then finalized with no
                // priority picks and control jumps straight back to the sim game.
                if (this.contract != null && this.contract.Override != null && this.contract.Override.disableAfterAction)
                {
                    this.contract.FinalizeSalvage(null);
                    this.SkipToSimGame();
                    return;
                }
            }
            else
            {
                // Skirmishes cache the same simulation and data manager, which InitWidgets passes
                // on to the skirmish screen.
                this.simState = UnityGameInstance.BattleTechGame.Simulation;
                if (UICameraRenderer.HasInstance)
                {
                    UICameraRenderer.Instance.DisableRenderTexture();
                }

                this.dm = UnityGameInstance.BattleTechGame.DataManager;
            }
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            AudioEventManager.SetMusicState(AudioState_Music_State.menu_stats, AudioSwitch_Mission_Status.in_menus, AudioState_Player_State.None, false);

            if (contract.SimGameContract)
            {
                // InitWidgets hides the currency display and header for sim contracts. The display
                // is switched back on here before its money value is refreshed, while the header
                // stays hidden until ShowAARContract.
                this.InitWidgets(this.contract);
                
                currencyDisplay.gameObject.SetActive(true);
                this.currencyDisplay.UpdateMoney();

                this.missionResultsHeader.FillInData();

                // This first advance moves out of STARTUP and prepares the opening screen.
                this.AdvanceAARState();

                // AAR screens should always sit at the bottom 
                this.transform.SetAsFirstSibling();
            }
            else
            {
                this.InitWidgets(this.contract);

                // Skirmishes have no money to show, so the currency display stays off.
                this.currencyDisplay.gameObject.SetActive(false);
                this.missionResultsHeader.FillInData();

                this.AdvanceAARState();

                // AAR screens should always sit at the bottom 
                this.transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// Sets up the currency display and header, then creates each sub-screen through the UI
        /// manager, fills it with this module and the contract, and hides it. AdvanceAARState
        /// decides which one becomes visible. Screens the current mode does not use are set to
        /// null, which OnPooled relies on to skip them.
        /// </summary>
        private void InitWidgets(Contract contract)
        {
            this.currencyDisplay.Init(this.simState);
            this.missionResultsHeader.Init(contract, this.simState);

            if (contract.SimGameContract)
            {
                this.currencyDisplay.gameObject.SetActive(false);
                this.missionResultsHeader.gameObject.SetActive(false);

                this.contractScreen =
                    UIManager.Instance.GetOrCreateUIModule<AAR_ContractResults_Screen>("", true);
                this.contractScreen.InitializeData(this, this.simState, contract);
                this.contractScreen.Visible = false;

                this.salvageScreen = UIManager.Instance.GetOrCreateUIModule<AAR_SalvageScreen>("", true);
                this.salvageScreen.InitializeData(this);
                this.salvageScreen.Visible = false;

                this.unitsScreen =
                    UIManager.Instance.GetOrCreateUIModule<AAR_UnitsResult_Screen>("", true);
                this.unitsScreen.InitializeData(this, this.simState, contract);
                this.unitsScreen.Visible = false;

                this.skirmishResultsScreen = null;
            }
            else
            {
                this.skirmishResultsScreen =
                    UIManager.Instance.GetOrCreateUIModule<AAR_SkirmishResult_Screen>("", true);
                this.skirmishResultsScreen.InitializeSkirmishData(this, this.simState, this.dm, contract);
                this.skirmishResultsScreen.Visible = false;

                this.contractScreen = null;
                this.salvageScreen = null;
                this.unitsScreen = null;
            }
        }

        /// <summary>
        /// Each call shows the next screen and hides the rest. Sim contracts go from STARTUP to
        /// MISSIONOUTCOME, then LANCERESULTS, then SALVAGE and back to STARTUP; skirmishes go from
        /// STARTUP to SKIRMISH and back. Each case handles the state being left, and the new state
        /// is set before any screen changes. The sim-only cases use contractScreen, unitsScreen and
        /// salvageScreen, which are null for skirmishes.
        /// </summary>
        public void AdvanceAARState()
        {
            switch (this.currState)
            {
                case AARState.STARTUP:
                {
                    if (this.contract.SimGameContract)
                    {
                        this.currState = AARState.MISSIONOUTCOME;

                        // The data is filled now, but the screen is only shown by the coroutine
                        // after the current frame ends.
                        contractScreen.FillInData();
                        StartCoroutine(SillyWaitToShowContractScreen());
                    }
                    else
                    {
                        this.currState = AARState.SKIRMISH;

                        this.skirmishResultsScreen.Visible = true;
                        this.skirmishResultsScreen.FillInData();
                    }

                    break;
                }
                case AARState.MISSIONOUTCOME:
                {
                    this.currState = AARState.LANCERESULTS;

                    this.contractScreen.Visible = false;
                    this.unitsScreen.Visible = true;
                    this.salvageScreen.Visible = false;

                    this.unitsScreen.FillInData();
                    break;
                }
                case AARState.LANCERESULTS:
                {
                    this.currState = AARState.SALVAGE;

                    this.contractScreen.Visible = false;
                    this.unitsScreen.Visible = false;
                    this.salvageScreen.Visible = true;

                    // no salvage potential, skip
                    if (this.contract.SalvagePotential == 0)
                    {
                        // With nothing to salvage, salvage is finalized with no priority picks and
                        // the report exits to the sim game. The salvage screen was already made
                        // visible just above.
                        this.contract.FinalizeSalvage(null);
                        this.SkipToSimGame();
                    }
                    else
                    {
                        this.salvageScreen.BeginSalvageScreen();
                        this.salvageScreen.FillInData();
                    }

                    break;
                }
                case AARState.SALVAGE:
                {
                    // Finishing salvage hides every screen and returns to STARTUP.
                    this.currState = AARState.STARTUP;

                    this.contractScreen.Visible = false;
                    this.unitsScreen.Visible = false;
                    this.salvageScreen.Visible = false;

                    break;
                }
                case AARState.SKIRMISH:
                {
                    this.currState = AARState.STARTUP;

                    this.skirmishResultsScreen.Visible = false;
                    break;
                }
            }
        }

        private enum GameType
        {
            MISSION,
            SKIRMISH,
            MULTIPLAYER
        }

        private enum UnitFilter
        {
            FRIENDLY,
            ENEMY,
            NEUTRAL
        }

        private enum ResultStatus
        {
            COMBAT,
            SIM,
        }

        /// <summary>
        /// Steps of the report in the order sim contracts visit them. SKIRMISH is the only step for
        /// other contracts.
        /// </summary>
        private enum AARState
        {
            STARTUP,
            MISSIONOUTCOME,
            LANCERESULTS,
            SALVAGE,
            SKIRMISH,
        }

        /// <summary>
        /// Shows the loading curtain and, once it is visible, starts WaitForLoader, which confirms
        /// results with salvage skipped. The curtain stays up until the simulation exists, has its
        /// UX attached and has its ship set.
        /// </summary>
        private void SkipToSimGame()
        {
            LoadingCurtain.ExecuteWhenVisible(() =>
            {
                this.StartCoroutine(this.WaitForLoader());
            });
            LoadingCurtain.ShowUntil(() =>
            {
                return UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.UXAttached &&
                       UnityGameInstance.BattleTechGame.Simulation.HasSimShipBeenSet;
            }, false);
        }

        /// <summary>
        /// Polls once per frame until the level loader can load a scene, then runs
        /// ConfirmResults(true) and waits for it to finish.
        /// </summary>
        private IEnumerator WaitForLoader()
        {
            while (!LevelLoader.CanLoadScene())
            {
                yield return null;
            }

            yield return this.StartCoroutine(this.ConfirmResults(true));
        }

        /// <summary>
        /// The combat's active contract wins while a combat exists. With no combat, the sim state's
        /// simulated contract is used.
        /// </summary>
        private Contract GetActiveContract()
        {
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            if (gameInstance.Combat != null)
            {
                return gameInstance.Combat.ActiveContract;
            }
            else
            {
                // this is a simulation based mission
                return gameInstance.Simulation.SimulatedContract;
            }
        }

        /// <summary>
        /// Sums BattleValue over the actors, and an empty list gives 0. For example, values 300,
        /// 250 and 450 give 1000.
        /// </summary>
        private int GetTeamLanceValue(List<AbstractActor> actors)
        {
            int lanceBV = 0;
            for (int i = 0; i < actors.Count; i++)
            {
                AbstractActor aa = actors[i];
                lanceBV += aa.BattleValue;
            }
            return lanceBV;
        }

        /// <summary>
        /// Only the exact string "Continue" is handled; any other button name is ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Continue")
            {
                OnContinueClicked();
            }
        }

        /// <summary>
        /// Moves the report forward one step. This module's own Continue button confirms results
        /// instead of advancing.
        /// </summary>
        public void ScreenContinueClicked()
        {
            this.AdvanceAARState();
        }

        private void OnContinueClicked()
        {
            this.ConfirmResults();
        }

        private MechDetails GetMechDetails()
        {
            return null;
        }

        /// <summary>
        /// Starts the confirming coroutine without skipping salvage.
        /// </summary>
        private void ConfirmResults()
        {
            this.StartCoroutine(this.ConfirmResults(false));
        }

        /// <summary>
        /// Waits until the level loader reports the level loaded. For a sim contract it completes
        /// the contract only when there is no potential salvage or skipSalvage is set, and
        /// otherwise ends doing nothing. For any other contract it pools this module, shuts down
        /// combat, hides the curtain and loads the main menu scene.
        /// </summary>
        private IEnumerator ConfirmResults(bool skipSalvage)
        {
            while (!LevelLoader.IsLoaded)
            {
                yield return null;    
            }
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            Contract activeContract = this.GetActiveContract();
            if (activeContract.SimGameContract)
            {
                if ((activeContract.GetPotentialSalvage().Count == 0) || skipSalvage)
                {
                    // The contract is recorded with the sim state before combat is cleared. One
                    // frame then passes after hiding this module, before combat shutdown and the
                    // UX reattach.
                    gameInstance.Simulation.OnCompleteContract(activeContract);
                    if (gameInstance.Combat != null)
                    {
                        UnityGameInstance.BattleTechGame.ClearCombat();
                    }

                    this.Visible = false;
                    yield return null;
                    CombatGameState.ShutdownCombatState();
                    gameInstance.Simulation.AttachUX();
                }
                
            }
            else
            {
                this.Pool(false);
                CombatGameState.ShutdownCombatState();
                LoadingCurtain.Hide();
                LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");

            }
        }

        /// <summary>
        /// Opens a two-list picker. The left list shows each potential salvage stack, and the right
        /// list starts empty and collects priority picks. Selection, add, remove and completion are
        /// wired to the handlers below, and UpdateSalvageCount sets the counter and button states.
        /// </summary>
        private void InitializePrioritySalvagePopup()
        {
            Contract activeContract = this.GetActiveContract();

            this.prioritySalvagePicker = this.uiManager.GetOrCreateUIModule<DoubleListPicker>(string.Empty, true);
            this.potentialSalvage = activeContract.GetPotentialSalvage();
            this.prioritySalvage = new List<SalvageDef>();

            var availableString = new List<string>();
            foreach (SalvageDef salvageDef in this.potentialSalvage)
            {
                availableString.Add(SalvageToString(salvageDef));
            }

            this.prioritySalvagePicker.SetDescription("Select Priority Items.");
            
            this.prioritySalvagePicker.Initialize("Select Priority Salvage", availableString, null,
                this.OnLeftSelected, null, this.OnPrioritySalvageComplete, null);
            this.prioritySalvagePicker.SetAdditionalInfo(true, string.Empty, string.Empty);

            this.UpdateSalvageCount();
        }

        private void UpdateSalvageCount()
        {
            Contract activeContract = this.GetActiveContract();
            // Shows picks against the contract's allowance; 2 picks with an allowance of 3 read
            // "2/3". Add stays enabled while picks are below the allowance and Remove while at
            // least one pick exists. At 3/3 only Remove works, and at 0/3 only Add.
            this.prioritySalvagePicker.SetAdditionalInfo(false, "Priority Items: ",
                string.Format("{0}/{1}", this.prioritySalvage.Count, activeContract.FinalPrioritySalvageCount));
            this.prioritySalvagePicker.SetListButton(
                DoubleListPicker.ButtonType.LEFT, this.prioritySalvage.Count < activeContract.FinalPrioritySalvageCount,
                "Add Item", this.OnPrioritySalvageAdded);
            this.prioritySalvagePicker.SetListButton(DoubleListPicker.ButtonType.RIGHT,
                this.prioritySalvage.Count > 0, "Remove Item", this.OnPrioritySalvageRemoved);
        }

        /// <summary>
        /// Builds a row label from the name, an optional " (DAMAGED)" marker and " x " with the
        /// count. A damaged stack of 2 therefore ends in " (DAMAGED) x 2".
        /// </summary>
        private static string SalvageToString(SalvageDef def)
        {
            return Strings.T("{0}{1} x {2}", def.Description.Name, def.Damaged ? " (DAMAGED)" : "",
                def.Count);
        }

        /// <summary>
        /// Selecting a left-list row only resets the description text.
        /// </summary>
        private void OnLeftSelected(int i)
        {
            this.prioritySalvagePicker.SetDescription("Select Priority Items.");
        }

        /// <summary>
        /// Moves one unit from stack i to the priority list, and ignores out-of-range indexes. The
        /// pick is a copy with Count 1, and the stack loses one. A stack of 3 drops to 2 and its
        /// row is relabelled; a stack of 1 reaches 0 and is removed from both list and picker so
        /// their indexes stay aligned. Each pick gets its own right-list row, even for the same
        /// item.
        /// </summary>
        private void OnPrioritySalvageAdded(int i)
        {
            if (i < 0 || i >= this.potentialSalvage.Count)
            {
                return;
            }

            SalvageDef salvageDef = this.potentialSalvage[i];
            SalvageDef pickedUnit = new SalvageDef(salvageDef);
            pickedUnit.Count = 1;
            salvageDef.Count--;
            this.prioritySalvage.Add(pickedUnit);
            if (salvageDef.Count <= 0)
            {
                this.potentialSalvage.RemoveAt(i);
                this.prioritySalvagePicker.RemoveListItem(true, i);
            }
            else
            {
                this.prioritySalvagePicker.ReplaceListItem(true, i, SalvageToString(salvageDef));
            }

            this.prioritySalvagePicker.AddListItem(false, SalvageToString(pickedUnit), false);
            this.UpdateSalvageCount();
        }

        /// <summary>
        /// Returns priority pick i to the potential stacks, and ignores out-of-range indexes.
        /// </summary>
        private void OnPrioritySalvageRemoved(int i)
        {
            if (i < 0 || i >= this.prioritySalvage.Count)
            {
                return;
            }

            SalvageDef salvageDef = this.prioritySalvage[i];
            this.prioritySalvagePicker.RemoveListItem(false, i);
            this.prioritySalvage.Remove(salvageDef);
            // Stacks match on description id and damaged flag, so damaged and undamaged copies of
            // one item stay separate.
            SalvageDef matchingStack = this.potentialSalvage.Find((SalvageDef x) =>
                x.Description.Id == salvageDef.Description.Id && x.Damaged == salvageDef.Damaged);
            if (matchingStack != null)
            {
                // A pick holds one unit, so the matching stack grows by one and its row is
                // relabelled in place.
                matchingStack.Count++;
                this.prioritySalvagePicker.ReplaceListItem(true, this.potentialSalvage.IndexOf(matchingStack),
                    SalvageToString(matchingStack));
            }
            else
            {
                // If the stack was removed when it emptied, a copy is appended to both the list
                // and the picker, keeping their indexes aligned.
                this.potentialSalvage.Add(new SalvageDef(salvageDef));
                this.prioritySalvagePicker.AddListItem(true, SalvageToString(salvageDef), false);
            }

            this.UpdateSalvageCount();
        }

        /// <summary>
        /// Releases the picker and this module, finalizes salvage with the chosen priority items,
        /// then opens the MissionResultsSalvage summary with the data manager, contract, combat and
        /// simulation.
        /// </summary>
        private void OnPrioritySalvageComplete()
        {
            if (this.prioritySalvagePicker != null)
            {
                this.prioritySalvagePicker.Pool(false);
                this.prioritySalvagePicker = null;
            }

            this.Pool(false);
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            Contract contract = this.GetActiveContract();
            contract.FinalizeSalvage(this.prioritySalvage);
            var salvageScreen =
                this.uiManager.GetOrCreateUIModule<MissionResultsSalvage>(string.Empty, true);
            salvageScreen.Init(this.dm, contract, gameInstance.Combat, gameInstance.Simulation);
        }

        /// <summary>
        /// Animates the currency display by the contract's money result.
        /// </summary>
        public void PerformCurrencyAnimForCurrentPayout()
        {
            int moneyResults = this.contract.MoneyResults;
            this.currencyDisplay.FireMoneyAnim(moneyResults);
        }

        /// <summary>
        /// Returns the contract and salvage screens to the pool and nulls them, so a later OnPooled
        /// skips them.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();

            if (this.contractScreen != null)
            {
                this.contractScreen.Pool(false);
                this.contractScreen = null;
            }

            if (this.salvageScreen != null)
            {
                this.salvageScreen.Pool(false);
                this.salvageScreen = null;
            }
        }

        /// <summary>
        /// Shows the header, currency display and contract screen and hides the other two. It
        /// relies on the sim-contract screens, which InitWidgets leaves null for skirmishes.
        /// </summary>
        public void ShowAARContract()
        {
            this.currencyDisplay.gameObject.SetActive(true);
            this.missionResultsHeader.gameObject.SetActive(true);
            this.contractScreen.Visible = true;
            this.salvageScreen.Visible = false;
            this.unitsScreen.Visible = false;
        }

        /// <summary>
        /// Waits for the end of the current frame before showing the contract screen that
        /// AdvanceAARState has just filled.
        /// </summary>
        IEnumerator SillyWaitToShowContractScreen()
        {
            yield return new WaitForEndOfFrame();
            ShowAARContract();
            yield break;
        }
    }
}
