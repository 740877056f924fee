/*
 * Shows the final contract summary once salvage is settled: name, C-bills, a zero bonus,
 * experience, reputation changes and each salvage result. Init stores the data manager and
 * contract, returns rows from any earlier fill to the pool, then builds two reputation rows and
 * one row per salvage result from pooled prefabs. Continue pools the panel, completes the contract
 * with the sim state, clears combat if one exists and reattaches the sim-game UI.
 */
namespace BattleTech.UI
{
    using System.Collections.Generic;
    using Localize;
    using TMProWrapper;
    using UnityEngine;

    [UIModule.PrefabNameAttr("uixPrfPanl_AAR_Salvage")]
    public class MissionResultsSalvage : UIModule
    {
        private Data.DataManager dataManager;
        private Contract contract;

        /// <summary>
        /// Rows taken from the data manager's pool, kept so the next Init can hand them back.
        /// </summary>
        private List<MissionResultEntry> salvageEntries = new List<MissionResultEntry>();
        private List<MissionResultsReputationEntry> reputationEntries = new List<MissionResultsReputationEntry>();

        [SerializeField] private LocalizableText ContractName;
        [SerializeField] private LocalizableText cBillValue;
        [SerializeField] private LocalizableText bonusCBillValue;
        [SerializeField] private LocalizableText xpValue;

        [SerializeField] private Transform salvageScrollRectParent;
        [SerializeField] private Transform reputationScrollRectParent;

        [SerializeField] private GameObject salvageItemPrefab;
        [SerializeField] private GameObject reputationItemPrefab;

        public void Init(Data.DataManager dataManager, Contract contract, CombatGameState combat,
            SimGameState simGame)
        {
            this.dataManager = dataManager;
            this.contract = contract;

            this.ContractName.SetText(contract.Name);
            // The .NET pattern groups thousands and drops trailing zero decimals, so 1234567 shows
            // as 1,234,567.
            this.cBillValue.SetText("{0:#,##0.##}", contract.MoneyResults);
            this.bonusCBillValue.SetText("0");
            this.xpValue.SetText("{0:#,##0.##}", contract.ExperienceEarned);

            // Old rows are returned before new ones are built; otherwise a second Init would stack
            // both sets.
            this.ClearSalvageEntries();
            this.ClearReputationEntries();
            this.ParseReputationChanges();
            this.ParseSalvage();
        }

        private void ParseSalvage()
        {
            for (int i = 0; i < this.contract.SalvageResults.Count; i++)
            {
                SalvageDef def = this.contract.SalvageResults[i];

                var entry = GetSalvageEntry();

                // Mech parts get a localized label; other items show the name of their component
                // type.
                string itemType = def.Type == SalvageDef.SalvageType.MECH_PART
                    ? Strings.T("Mech Part")
                    : def.ComponentType.ToString();
                entry.Init(null, def.Description.Name, itemType,
                    $"x{def.Count}{(def.Damaged ? "(DAMAGED)" : "")}");
                entry.gameObject.transform.SetParent(this.salvageScrollRectParent);
                this.salvageEntries.Add(entry);
            }
        }

        private MissionResultEntry GetSalvageEntry()
        {
            // Pulled from the pool by prefab name, and Clear returns it under that same name.
            GameObject gameObject = this.dataManager.PooledInstantiate(this.salvageItemPrefab.name, BattleTechResourceType.UIModulePrefabs);
            return gameObject.GetComponent<MissionResultEntry>();
        }

        private void ParseReputationChanges()
        {
            // parse employer result
            var employerRepEntry = GetReputationEntry();
            // The faction comes from the team with this fixed id and is shown through its ToString
            // form.
            string employerName = this.contract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230").ToString();
            employerRepEntry.Init(employerName, this.contract.EmployerReputationResults);
            employerRepEntry.gameObject.transform.SetParent(this.reputationScrollRectParent);
            this.reputationEntries.Add(employerRepEntry);

            // parse target result
            var targetRepEntry = GetReputationEntry();
            // Same lookup as the employer's, using the target team's fixed id and the target
            // reputation result.
            string targetName = contract.GetTeamFaction("be77cadd-e245-4240-a93e-b99cc98902a5").ToString();
            targetRepEntry.Init(targetName, this.contract.TargetReputationResults);
            targetRepEntry.gameObject.transform.SetParent(this.reputationScrollRectParent);
            this.reputationEntries.Add(targetRepEntry);
        }

        private MissionResultsReputationEntry GetReputationEntry()
        {
            GameObject gameObject = this.dataManager.PooledInstantiate(this.reputationItemPrefab.name, BattleTechResourceType.UIModulePrefabs);
            return gameObject.GetComponent<MissionResultsReputationEntry>();
        }

        private void ClearSalvageEntries()
        {
            // Each row goes back to the pool under its prefab name before the list is emptied.
            for (int i = this.salvageEntries.Count - 1; i >= 0; i--)
            {
                var entry = this.salvageEntries[i];
                this.dataManager.PoolGameObject(this.salvageItemPrefab.name, entry.gameObject);
            }

            this.salvageEntries.Clear();
        }

        private void ClearReputationEntries()
        {
            for (int i = this.reputationEntries.Count - 1; i >= 0; i--)
            {
                var entry = this.reputationEntries[i];
                this.dataManager.PoolGameObject(this.reputationItemPrefab.name, entry.gameObject);
            }

            this.reputationEntries.Clear();
        }

        public override void ReceiveButtonPress(string button)
        {
            if (button == "Continue")
            {
                this.OnContinueClicked();
            }
        }

        /// <summary>
        /// Pools the panel first, then lets the sim state complete the contract, clears combat only
        /// when one exists and reattaches the sim-game UI.
        /// </summary>
        public void OnContinueClicked()
        {
            this.Pool(false);
            GameInstance gameInstance = UnityGameInstance.BattleTechGame;
            gameInstance.Simulation.OnCompleteContract(this.contract);
            if (gameInstance.Combat != null)
            {
                UnityGameInstance.BattleTechGame.ClearCombat();
            }

            gameInstance.Simulation.AttachUX();
        }

        /// <summary>
        /// Rows stay in their lists while pooled; the next Init returns them.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
        }
    }
}
