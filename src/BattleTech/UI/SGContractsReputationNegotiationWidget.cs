/*
 * Shows how a contract would change reputation with its employer and its target faction, using two
 * simple reputation widgets and two change labels. Init must supply the game state first, because
 * widget setup and the target change ratio both read it. SetData stores the factions and rebuilds
 * both widgets, and ReputationAdjustment then updates them for a given employer change.
 */
using UnityEngine;
using UnityEngine.UI;
using Localize;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI {
    public class SGContractsReputationNegotiationWidget : MonoBehaviour {
        [Header("====== Widget References ======")]
        [SerializeField]
        SGReputationWidget_Simple EmployerRep;
        [SerializeField]
        SGReputationWidget_Simple TargetRep;

        [Header("====== Fields ======")]
        [SerializeField]
        LocalizableText employerRepText;
        [SerializeField]
        LocalizableText targetRepText;

        SimGameState simState;
        public void Init(SimGameState sim) {
            simState = sim;
        }

        private FactionValue EmployerFaction;
        private FactionValue TargetFaction;

        public void SetData(FactionValue employFaction, FactionValue targetFaction) {
            EmployerFaction = employFaction;
            TargetFaction = targetFaction;
            RefreshWidget();
        }

        public void ReputationAdjustment(int employerRepChange) {
            // The target change is the employer change times TargetRepSuccessMod, rounded with
            // Mathf.Round, which rounds halves to the even number: with a ratio of -0.5, a change
            // of 5 gives -2.5, which rounds to -2.
            int targetRepChange = (int)Mathf.Round(employerRepChange * simState.Constants.Story.TargetRepSuccessMod);
            AdjustRepChange(employerRepChange, targetRepChange);
        }
        private void AdjustRepChange(int employRepChange, int targetRepChange) {
            // A faction that does not gain reputation keeps its widget unchanged and shows an
            // empty label.
            if (EmployerFaction.DoesGainReputation) {
                EmployerRep.AdjustRepChange(employRepChange);
                employerRepText.SetText(employRepChange.ToString());
            } else {
                employerRepText.SetText("");
            }

            if (TargetFaction.DoesGainReputation) {
                TargetRep.AdjustRepChange(targetRepChange);
                targetRepText.SetText(targetRepChange.ToString());
            } else {
                targetRepText.SetText("");
            }
        }

        public void InitFactions(FactionValue employFaction, FactionValue targetFaction) {
            EmployerRep.Init(simState, employFaction, 0, false);
            TargetRep.Init(simState, targetFaction, 0, false);
        }

        public void RefreshWidget() {
            InitFactions(EmployerFaction, TargetFaction);
            EmployerRep.RefreshWidget();
            TargetRep.RefreshWidget();
        }
    }
}
