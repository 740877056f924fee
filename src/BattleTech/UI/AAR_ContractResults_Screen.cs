/*
 * Drives the after-action contract results screen. InitializeData stores the MissionResults owner,
 * the sim state and the contract, hides the module and passes references to each child widget.
 * FillInData then asks every widget to fill itself and writes the payout. It also maps the
 * contract's final state and good-faith flag to an outcome label, a tooltip description and an
 * optional voice bark. Pressing Continue, or Enter through the accept button, notifies the owner
 * and returns this screen to the pool.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_AA_AfterActionReport-Screen_v2")]
    public class AAR_ContractResults_Screen : UIModule
    {
        private Contract theContract;
        private SimGameState simState;
        /// <summary>
        /// Read-only access to the sim state set by InitializeData; it is null before then.
        /// </summary>
        public SimGameState Sim
        {
            get { return simState;  }
        }

        [SerializeField]
        private HBSDOTweenButton AcceptButton;

        [SerializeField]
        private AAR_ContractTermsWidget ContractTerms;
        [SerializeField]
        private AAR_ContractObjectivesWidget ContractObjectives;
        [SerializeField]
        private AAR_MercBoardReputationWidget MercBoardResults;
        [SerializeField]
        private AAR_FactionReputationResultWidget FactionResults;
        [SerializeField]
        private SGMoraleBar MoraleBar;
        [SerializeField]
        private AAR_OtherResultsWidget OtherResults;

        [SerializeField]
        private LocalizableText GoodFaithText;
        [SerializeField]
        private LocalizableText PayoutText;

        [SerializeField]
        private ZENVORIATooltip FaithTooltip;

        /// <summary>
        /// Owner that OnCompleted notifies; it is set by InitializeData and must be present before
        /// Continue is pressed.
        /// </summary>
        private MissionResults missionResultParent;

        public void InitializeData(MissionResults mission, SimGameState sim, Contract contract)
        {
            this.simState = sim;
            this.missionResultParent = mission;
            this.theContract = contract;


            // The screen is hidden while its widgets are wired up; nothing in this class shows it
            // again.
            Visible = false;
            // Widgets only receive references here and are filled later by FillInData, so
            // InitializeData has to run first.
            InitializeWidgets();
        }

        public void InitializeWidgets()
        {
            // The terms widget gets the sim's faction statement buckets so it can choose the
            // employer's debrief line.
            ContractTerms.Init(theContract, Sim.factionMissionResultStatements);
            ContractObjectives.Init(theContract, simState);
            MercBoardResults.InitData(theContract, simState);
            FactionResults.InitializeData(simState, theContract);
            MoraleBar.Init(simState);

            // The other-results panel is switched off and not filled by this screen.
            OtherResults.gameObject.SetActive(false);
        }

        public void FillInData()
        {
            // summary

            faith outcome = faith.MissionComplete;

            // None of these widget calls receives the outcome chosen below, so their order
            // relative to the switch does not matter.
            ContractTerms.FillInData();
            ContractObjectives.FillInObjectives();
            MercBoardResults.FillInData();
            FactionResults.FillInData();
            MoraleBar.ShowCurrentMorale();

            // Payout text is the contract's MoneyResults formatted by SimGameState.GetCBillString.
            PayoutText.SetText(SimGameState.GetCBillString(theContract.MoneyResults));

            String voString = "";
            String outcomeText = "";
            // Any other state leaves outcome at MissionComplete and voString empty. The tooltip
            // then shows the completion text and no bark plays.
            switch (theContract.State)
            {
                // Failed and Retreated play the same failure bark and differ only in label and
                // tooltip. Each splits on IsGoodFaithEffort, so for example a good-faith retreat
                // gives RetreatGood.
                case Contract.ContractState.Failed:
                    if (theContract.IsGoodFaithEffort)
                    {
                        outcomeText = Localize.Strings.T("Failed: Good Faith Effort");

                        outcome = faith.FailedGood;
                    }
                    else
                    {
                        outcomeText = Localize.Strings.T("Failed: Bad Faith Effort");
                        outcome = faith.FailedBad;
                    }
                    voString = "contract_missionfailed";
                    break;
                case Contract.ContractState.Retreated:
                    if (theContract.IsGoodFaithEffort)
                    {
                        outcomeText = Localize.Strings.T("Withdraw: Good Faith Effort");
                        outcome = faith.RetreatGood;
                    }
                    else
                    {
                        outcomeText = Localize.Strings.T("Withdraw: Bad Faith Effort");
                        outcome = faith.RetreatBad;
                    }
                    voString = "contract_missionfailed";
                    break;
                case Contract.ContractState.Complete:
                    outcomeText = Localize.Strings.T("Mission Complete");
                    outcome = faith.MissionComplete;
                    voString = "contract_missionsuccess";
                    break;
                default:
                    outcomeText = Localize.Strings.T(" IN ODD STATE ");
                    break;
            }
            SetTooltipData(outcome);
            GoodFaithText.SetText(outcomeText);

            if (!String.IsNullOrEmpty(voString))
            {
                AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", voString, WwiseManager.GlobalAudioObject, null);
            }
        }

        /// <summary>
        /// Private outcome keys used only to choose the tooltip description def, with one value per
        /// labelled outcome.
        /// </summary>
        private enum faith
        {
            FailedGood,
            FailedBad,
            RetreatGood,
            RetreatBad,
            MissionComplete
        }
        /// <summary>
        /// Looks up the BaseDescriptionDef for the outcome in the game-wide DataManager, not the
        /// sim's, and applies it as the tooltip's default state. A missing tooltip component, an id
        /// with no def, or a null def each leaves the tooltip with the data it already had.
        /// </summary>
        private void SetTooltipData(faith faithResult)
        {
            if (FaithTooltip == null)
            {
                return;
            }

            BaseDescriptionDef objectToTip = null;

            string descriptionString = null;
            switch(faithResult)
            {
                case faith.FailedGood:
                    descriptionString = "ConceptContractOutcomeGoodFaithFailure";
                    break;
                case faith.FailedBad:
                    descriptionString = "ConceptContractOutcomeBadFaithFailure";
                    break;
                case faith.RetreatGood:
                    descriptionString = "ConceptContractOutcomeGoodFaithRetreat";
                    break;
                case faith.RetreatBad:
                    descriptionString = "ConceptContractOutcomeBadFaithRetreat";
                    break;
                case faith.MissionComplete:
                    descriptionString = "ConceptContractOutcomeComplete";
                    break;
            }

            // Exists is checked before Get, so an id that has no def in the DataManager is skipped
            // rather than fetched.
            if (!String.IsNullOrEmpty(descriptionString) && UnityGameInstance.BattleTechGame.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descriptionString))
            {
                objectToTip = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(descriptionString);
                if (objectToTip == null)
                {
                    return;
                }

                FaithTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(objectToTip));
            }
        }

        /// <summary>
        /// Only the "Continue" button id acts; any other id is ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Continue")
            {
                OnCompleted();
            }
        }

        /// <summary>
        /// The owner is told first and Pool(false) is called on this screen afterwards, so the
        /// owner reacts while the screen is still in place.
        /// </summary>
        public void OnCompleted()
        {
           missionResultParent.ScreenContinueClicked();
           this.Pool(false);
        }

        /// <summary>
        /// Enter is routed through AcceptButton, so it only acts when that button is visible, and
        /// the result is whatever ClickButtonIfVisible reports.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            return ClickButtonIfVisible(AcceptButton);
        }
    }
}
