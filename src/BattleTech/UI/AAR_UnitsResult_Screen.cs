/*
 * Shows the after-mission status report for up to four player units. InitializeData copies the
 * contract's unit results into four slots, filling empty ones with null, hides the screen and
 * binds each filled slot to its widget. FillInData must run after it, since it reads those slots
 * to fill each widget or show its no-unit overlay. A "Continue" press hands control back to the
 * parent mission results.
 */
using System.Collections.Generic;
using Harmony;
using ZENVORIA;
using TMPro;
using UnityEngine;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfScrn_AA_unitStatusReport-Screen")]
    public class AAR_UnitsResult_Screen : UIModule {
        private SimGameState simState;
        private Contract theContract;
        private MissionResults missionResultParent;

        [SerializeField]
        private HBSDOTweenButton AcceptButton;
        [SerializeField]
        private List<AAR_UnitStatusWidget> UnitWidgets;

        private List<UnitResult> UnitResults;
        private int numUnits;
        public void InitializeData(MissionResults mission, SimGameState sim, Contract contract) {
            simState = sim;
            missionResultParent = mission;
            theContract = contract;
            UnitResults = new List<UnitResult>();
            numUnits = contract.PlayerUnitResults.Count;
            // Always yields exactly four slots: with two results, slots 2 and 3 hold null, and any
            // results past the fourth are dropped.
            for(int index = 0; index < 4; index++) {
                if(index < numUnits) {
                    UnitResults.Add(theContract.PlayerUnitResults[index]);
                }
                else {
                    UnitResults.Add(null);
                }
            }
            Visible = false;
            InitializeWidgets();
        }
        public void InitializeWidgets() {
            // Loops over UnitResults, so results beyond the fourth are never indexed.
            for (int index = 0; index < UnitResults.Count; index++) {
                if (UnitResults[index] != null) {
                    UnitWidgets[index].InitData(UnitResults[index], simState, simState.DataManager, theContract);
                }
            }
        }
        public void FillInData() {
            int xp = theContract.ExperienceEarned;
            // Needs at least four widgets, and InitializeData must have run first or UnitResults
            // is null.
            for (int index = 0; index < 4; index++) {
                UnitWidgets[index].SetMechIconValueTextActive(false);
                if (UnitResults[index] != null) {
                    UnitWidgets[index].SetNoUnitDeployedOverlayActive(false);
                    // Every deployed unit receives the same contract-wide experience total.
                    UnitWidgets[index].FillInData(xp);
                }
                else {
                    UnitWidgets[index].SetNoUnitDeployedOverlayActive(true);
                }
            }
        }
        public override bool HandleEnterKeypress() => 
            ClickButtonIfVisible(AcceptButton);
        public override void ReceiveButtonPress(string button) {
            // Any other button name is ignored.
            if (button != "Continue") return;
            OnCompleted();
        }
        public void OnCompleted() {
            // The parent is notified before this screen is pooled.
            missionResultParent.ScreenContinueClicked();
            Pool(false);
        }
    }
}
