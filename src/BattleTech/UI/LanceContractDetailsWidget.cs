/*
 * Fills a contract-details panel from one Contract. PopulateContract writes the biome, travel
 * notice, employer faction, contract type, pay, salvage, reputation, difficulty and description
 * into serialized UI fields, and keeps the contract in SelectedContract. Several images arrive
 * through callbacks handed to the simulation, so they may be set after PopulateContract returns.
 * SetTypeTooltip picks the contract-type tooltip from a description def whose id is built from the
 * contract type. Confirm, Escape and Enter all deactivate the panel, and OnPooled drops the
 * sprites it assigned so a pooled instance does not hold them.
 */
using ZENVORIA;
using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Data;
using System;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_LC_contractDetails-Widget")]
    public class LanceContractDetailsWidget : UIModule
    {
        [Header("Illustration Section"), SerializeField]
        private Image SpotIllustration;
        [SerializeField]
        private GameObject ContractLocation;
        [SerializeField]
        private LocalizableText ContractLocationField;

        [Header("Contract Meta Section"), SerializeField]
        private Image MetaEmployerFactionIcon;
        [SerializeField]
        private SGReputationRatingIcon EmployerFactionRepIndicator;
        [SerializeField]
        private LocalizableText MetaEmployerFactionName;
        [SerializeField]
        private SVGImage MetaContractTypeIcon;
        [SerializeField]
        private LocalizableText MetaContractTypeField;
        [SerializeField]
        private SGDifficultyIndicatorWidget DifficultyIndicator;
        [SerializeField]
        private LocalizableText MetaMissionTitleField;
        [SerializeField]
        private LocalizableText MetaMaxPayField;
        [SerializeField]
        private LocalizableText MetaMaxSalvageField;
        [SerializeField]
        private LocalizableText MetaMaxReputationField;
        [SerializeField]
        private GameObject ContractBiome;
        [SerializeField]
        private SVGImage BiomeIcon;
        [SerializeField]
        private LocalizableText BiomeField;

        [Header("Tooltips"), SerializeField]
        private BattleTech.UI.Tooltips.ZENVORIATooltip FactionTooltip;
        [SerializeField]
        private BattleTech.UI.Tooltips.ZENVORIATooltip ContractTypeTooltip;
        [SerializeField]
        private BattleTech.UI.Tooltips.ZENVORIATooltip BiomeTooltip;

        [Header("Contract Description"), SerializeField]
        private LocalizableText ContractDescriptionField;

        [Header("Bottom Section"), SerializeField]
        private GameObject MissionNotification;
        [SerializeField]
        private Image TeamCommentaryPortait;
        [SerializeField]
        private LocalizableText TeamCommentaryField;

        public Contract SelectedContract { get; private set; }

        /// <summary>
        /// Init runs first when uiManager is unset, because the biome lookup reads
        /// uiManager.dataManager. LC supplies the simulation used for lookups, asset requests and
        /// the current system.
        /// </summary>
        public void PopulateContract(LanceConfiguratorPanel LC, Contract contract)
        {
            if (uiManager == null)
                this.Init();
            this.SelectedContract = contract;
            // The biome section shows only for biome values above generic and only when the field is
            // wired. Its visibility follows this flag even if no description def is found.
            bool showBiome = contract.ContractBiome > Biome.BIOMESKIN.generic && (bool)this.BiomeField;
            if (showBiome)
            {
                BaseDescriptionDef baseDef = this.uiManager.dataManager.GetBaseDescriptionDef(contract.ContractBiome);
                if (baseDef != null)
                {
                    this.BiomeField.SetText(baseDef.Name);
                    // The biome icon is requested asynchronously; the callback writes BiomeIcon
                    // whenever the asset arrives.
                    LC.sim.RequestItem<SVGAsset>(baseDef.Icon, asset => this.BiomeIcon.vectorGraphics = asset, BattleTechResourceType.SVGAsset);
                    BattleTech.UI.Tooltips.ZENVORIATooltipStateData stateData = new BattleTech.UI.Tooltips.ZENVORIATooltipStateData();
                    stateData.SetObject(baseDef);
                    this.BiomeTooltip.SetDefaultStateData(stateData);
                }
            }
            this.ContractBiome.SetActive(showBiome);
            StarSystem gameContextObject = contract.GameContext.GetObject(GameContextObjectTagEnum.TargetStarSystem) as StarSystem;
            // This is a reference comparison. The travel notice is shown only when the target
            // system object is not the simulation's current system, but its text is written either
            // way.
            bool needToTravel = gameContextObject != LC.sim.CurSystem;
            this.ContractLocationField.SetText("This contract requires travel to {0}", gameContextObject.Name);
            this.ContractLocation.SetActive(needToTravel);
            // The employer faction is read with a fixed team key. The same value feeds the
            // reputation indicator, the FactionDef lookup and the reputation-gain check below.
            FactionValue teamFaction = contract.GetTeamFaction("ecc8d4f2-74b4-465d-adf6-84445e5dfc230");
            this.EmployerFactionRepIndicator.InitData(teamFaction, LC.sim, true);
            FactionDef factionDef = LC.sim.GetFactionDef(teamFaction.Name);
            // When no FactionDef matches the faction name, the name and icon keep whatever they
            // showed before.
            if (factionDef != null)
            {
                this.MetaEmployerFactionName.SetText(factionDef.Name);
                this.MetaEmployerFactionIcon.sprite = factionDef.GetSprite();
            }
            if ((bool)this.FactionTooltip && factionDef != null)
                this.FactionTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(factionDef));
            string contractTypeString = contract.GetContractTypeString(LC.sim);
            if (this.ContractTypeTooltip != null)
                this.SetTypeTooltip(contract);
            this.MetaContractTypeField.SetText(contractTypeString);
            LC.Sim.GetContractTypeIllustration(contract, sprite => this.SpotIllustration.sprite = sprite);
            LC.Sim.GetContractTypeIcon(contract, asset => this.MetaContractTypeIcon.vectorGraphics = asset);
            this.MetaMissionTitleField.SetText(contract.Override.contractName);
            // Both the base value and the base times PercentageContractValue go to
            // GetScaledCBillValue, and the scaled result is formatted as a C-bill string.
            string cBillString = SimGameState.GetCBillString(LC.Sim.GetScaledCBillValue(contract.InitialContractValue, contract.InitialContractValue * contract.PercentageContractValue));
            this.MetaMaxPayField.SetText(cBillString);
            int salvagePotential = contract.SalvagePotential;
            // When the contract has any salvage potential, the total is floor(override potential ×
            // PercentageContractSalvage) plus the floor salvage bonus constant. For example, 10 ×
            // 0.5 = 5, and a bonus of 2 gives 7. A zero or negative potential skips this step and
            // the bonus.
            if (salvagePotential > 0)
            {
                salvagePotential = Mathf.FloorToInt((float)(contract.Override.salvagePotential * (double)contract.PercentageContractSalvage));
                salvagePotential += LC.Sim.Constants.Finances.ContractFloorSalvageBonus;
            }
            // Priority salvage is a quarter of the total, rounded down. For example, 7 / 4 = 1.75
            // gives 1, so the field reads "1 / 7".
            int prioritySalvage = Mathf.FloorToInt(salvagePotential / 4f);
            this.MetaMaxSalvageField.SetText("{0} / {1}", prioritySalvage, salvagePotential);
            // The reputation maximum uses the constants of the global game simulation, not LC.sim.
            SimGameState simulation = UnityGameInstance.BattleTechGame.Simulation;
            int maxPossibleReputation = contract.GetMaxPossibleReputation(simulation.Constants);
            // Factions that do not gain reputation show "--". Otherwise zero and positive values
            // get a plus sign, so 3 shows "+3", and negatives keep their own minus, so -2 shows
            // "-2".
            if (teamFaction.DoesGainReputation)
                this.MetaMaxReputationField.SetText("{0}{1}", maxPossibleReputation < 0 ? "" : "+", maxPossibleReputation);
            else
                this.MetaMaxReputationField.SetText("--");
            this.DifficultyIndicator.SetDifficulty(contract.Override.GetUIDifficulty());
            this.ContractDescriptionField.SetText(contract.ShortDescription);
            // The mission notification is always hidden here, and nothing in this class shows it
            // again.
            this.MissionNotification.SetActive(false);
            // The commentary portrait always comes from one fixed cast def, while the commentary
            // text is the contract's long description.
            CastDef cast = LC.dataManager.CastDefs.Get("castDef_DariusDefault");
            Sprite commentaryPortrait = cast.defaultEmotePortrait.LoadPortrait(false);
            this.TeamCommentaryPortait.sprite = commentaryPortrait;
            this.TeamCommentaryField.SetText(contract.LongDescription);
        }

        /// <summary>
        /// The def id is "ContractType" followed by "Priority" for priority contracts, or by the
        /// override's type name otherwise; for example, a type named Rescue gives
        /// "ContractTypeRescue". If the simulation's data manager has a BaseDescriptionDef with
        /// that id, it becomes the tooltip's default data. Otherwise the tooltip's objects are
        /// cleared. PopulateContract calls this only when ContractTypeTooltip is wired.
        /// </summary>
        public void SetTypeTooltip(Contract con)
        {
            string result = null;
            if (con.IsPriorityContract)
                result = "Priority";
            else
                result =  con.Override.ContractTypeValue.Name;
            string id = string.Format("ContractType{0}", result);
            id.Replace(" ", null);
            if (!string.IsNullOrEmpty(id) && UnityGameInstance.BattleTechGame.Simulation.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, id))
            {
                BaseDescriptionDef baseDescription = UnityGameInstance.BattleTechGame.Simulation.DataManager.BaseDescriptionDefs.Get(id);
                this.ContractTypeTooltip.SetDefaultStateData(BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(baseDescription));
            }
            else
                this.ContractTypeTooltip.ClearObjects();
        }

        /// <summary>
        /// Hides the panel by deactivating its GameObject. The Escape and Enter handlers below both
        /// route here and return true.
        /// </summary>
        public void OnConfirmClicked()
        {
            this.gameObject.SetActive(false);
        }

        public override bool HandleEscapeKeypress()
        {
            this.OnConfirmClicked();
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            this.OnConfirmClicked();
            return true;
        }

        /// <summary>
        /// Releases the three sprite references when the module goes back to the pool. Text fields
        /// and vector icons are left as they are until the next PopulateContract writes them.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            this.MetaEmployerFactionIcon.sprite = null;
            this.TeamCommentaryPortait.sprite = null;
            this.SpotIllustration.sprite = null;
        }
    }
}
