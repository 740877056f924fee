/*
 * Shows the after-action screen for a skirmish. InitializeSkirmishData copies the contract's
 * player and opponent unit results into two four-slot lists and primes the four unit widgets. The
 * YourUnits and Opponent buttons then switch which list those same widgets display. The Continue
 * button stays disabled until the level loader can load a scene, which a coroutine checks each
 * frame. Continuing notifies the parent mission results, flags a return to multiplayer when
 * needed, loads the main menu and pools this screen and its parent.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using DG.Tweening;
using ZENVORIA;
using Localize;
using UnityEngine;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfScrn_AA_SkirmishAAR-Screen")]
    public class AAR_SkirmishResult_Screen : UIModule {
        private SimGameState simState;
        private DataManager dm;
        private Contract theContract;
        private MissionResults missionResultParent;

        [SerializeField]
        private AAR_SkirmishPlayerVsPlayer_Widget NamesAndIconsWidget;

        [SerializeField]
        private HBSDOTweenButton AcceptButton;

        [SerializeField]
        private HBSDOTweenButton RematchButton;

        [SerializeField]
        private List<AAR_UnitStatusWidget> UnitWidgets;

        /// <summary>
        /// After InitializeSkirmishData, both lists hold exactly four entries, one per unit widget,
        /// and an empty slot is null.
        /// </summary>
        private List<UnitResult> PlayerUnitResults;
        private List<UnitResult> OpponentUnitResults;

        private int numUnits;
        private int numOpponentUnits;
        private bool isMultiplayer;

        /// <summary>
        /// True while the widgets show the player's units; ReceiveButtonPress uses it to skip
        /// redrawing when the chosen side is already shown.
        /// </summary>
        private bool bViewingMyUnits;

        public void InitializeSkirmishData(MissionResults mission, SimGameState sim, DataManager dataMan, Contract contract) {
            this.simState = sim;
            this.dm = dataMan;
            this.missionResultParent = mission;
            this.theContract = contract;

            this.PlayerUnitResults = new List<UnitResult>();
            this.OpponentUnitResults = new List<UnitResult>();

            this.bViewingMyUnits = true;

            this.isMultiplayer = UnityGameInstance.BattleTechGame.IsMultiplayer;

            // Each list is padded or cut to four slots to match the four widgets, so entries past
            // the fourth are not copied. Example: 2 player units give [r0, r1, null, null].
            this.numUnits = contract.PlayerUnitResults.Count;
            this.numOpponentUnits = contract.OpponentUnitResults.Count;

            for (int i = 0; i < 4; i++) {
                if (i < this.numUnits) {
                    this.PlayerUnitResults.Add(this.theContract.PlayerUnitResults[i]);
                } else {
                    this.PlayerUnitResults.Add(null);
                }
            }

            for (int i = 0; i < 4; i++) {
                if (i < this.numOpponentUnits) {
                    this.OpponentUnitResults.Add(this.theContract.OpponentUnitResults[i]);
                } else {
                    this.OpponentUnitResults.Add(null);
                }
            }

            // OnCompleted calls LevelLoader.LoadScene at once, so Continue stays disabled while
            // the loader is not ready; the coroutine enables it later.
            if (!LevelLoader.CanLoadScene()) {
                this.AcceptButton.SetState(ButtonState.Disabled);
                this.StartCoroutine(this.CheckLoaderReady());
            } else {
                this.AcceptButton.SetState(ButtonState.Enabled);
            }

            this.Visible = false;

            // Gives each widget the shared context that ShowMyResults and ShowOpponentResults rely
            // on, so this must run before FillInData.
            this.InitializeWidgets();

            AchievementSkirmishCompleteMessage message = new AchievementSkirmishCompleteMessage(this.theContract, this.isMultiplayer);
            this.dem.PublishMessage(message);
        }

        /// <summary>
        /// Checks the loader once per frame until it is ready and then enables the Accept button;
        /// there is no timeout.
        /// </summary>
        public IEnumerator CheckLoaderReady() {
            Debug.Log("Running CheckLoaderReady Coroutine");
            while (!LevelLoader.CanLoadScene()) {
                Debug.Log("Loader not ready");
                yield return null;
            }

            Debug.Log("LevelLoader is ready, activating Continue Button");
            this.AcceptButton.SetState(ButtonState.Enabled);
            yield break;
        }

        /// <summary>
        /// Hands each of the four widgets its player result, or null for an empty slot. It also
        /// passes the sim state, data manager and contract that the widget's fill methods read
        /// later. UnitWidgets must hold at least four entries.
        /// </summary>
        public void InitializeWidgets() {
            for (int i = 0; i < 4; i++) {
                if (i < this.numUnits && this.PlayerUnitResults[i] != null) {
                    this.UnitWidgets[i].InitData(this.PlayerUnitResults[i], this.simState, this.dm, this.theContract);
                } else {
                    this.UnitWidgets[i].InitData(null, this.simState, this.dm, this.theContract);
                }
            }

            this.NamesAndIconsWidget.Init(this.theContract, this.dm, this.dem);
        }

        public void FillInData() {
            if (this.bViewingMyUnits) {
                this.ShowMyResults();
            } else {
                this.ShowOpponentResults();
            }
            this.NamesAndIconsWidget.FillInData();
        }

        /// <summary>
        /// Fills the four widgets with the player's side. A null slot shows the no-unit overlay
        /// instead of unit data, and every slot hides the value text on its mech portrait.
        /// </summary>
        public void ShowMyResults() {
            for (int i = 0; i < 4; i++) {
                this.UnitWidgets[i].SetMechIconValueTextActive(false);

                if (this.PlayerUnitResults[i] != null) {
                    this.UnitWidgets[i].SetNoUnitDeployedOverlayActive(false);
                    this.UnitWidgets[i].SetUnitData(this.PlayerUnitResults[i]);
                    this.UnitWidgets[i].FillInSkirmishData();
                } else {
                    this.UnitWidgets[i].SetNoUnitDeployedOverlayActive(true);
                }
            }
        }

        /// <summary>
        /// Uses the same slot logic as ShowMyResults but reads the opponent list, so switching
        /// sides overwrites what the widgets already show.
        /// </summary>
        public void ShowOpponentResults() {
            for (int i = 0; i < 4; i++) {
                this.UnitWidgets[i].SetMechIconValueTextActive(false);

                if (this.OpponentUnitResults[i] != null) {
                    this.UnitWidgets[i].SetNoUnitDeployedOverlayActive(false);
                    this.UnitWidgets[i].SetUnitData(this.OpponentUnitResults[i]);
                    this.UnitWidgets[i].FillInSkirmishData();
                } else {
                    this.UnitWidgets[i].SetNoUnitDeployedOverlayActive(true);
                }
            }
        }

        // ReceiveButtonPress handles all button presses on the screen.

        public override void ReceiveButtonPress(string button) {
            // Continue leaves the screen; a button name not listed here falls through and does
            // nothing.
            if (button == "Continue") {
                this.OnCompleted();
                return;
            } else if (button == "YourUnits") {
                // The flag check avoids rebuilding the widgets when the requested side is already
                // on screen.
                if (!this.bViewingMyUnits) {
                    this.bViewingMyUnits = true;
                    this.ShowMyResults();
                }
            } else if (button == "Opponent") {
                if (this.bViewingMyUnits) {
                    this.bViewingMyUnits = false;
                    this.ShowOpponentResults();
                }
            }
        }

        public override bool HandleEnterKeypress() {
            // The Enter key is routed to the Accept button through ClickButtonIfVisible.
            return ClickButtonIfVisible(AcceptButton);
        }

        public void OnCompleted() {
            // The parent is notified before the scene load starts.
            missionResultParent.ScreenContinueClicked();

            if (this.isMultiplayer) {
                Debug.Log("Transitioning back to Multiplayer");
                // Set before the main menu loads so that it can reopen the multiplayer flow.
                MainMenu.SetAutoLaunchMultiplayer();
            }

            Debug.Log("Loading Main Menu from Skirmish AAR");
            LevelLoader.LoadScene("MainMenu", "Insterstitial_Cleanup");
            // This screen and the parent results module are both pooled after the load request.
            this.Pool(false);
            this.missionResultParent.Pool(false);
        }
    }
}
