/*
 * Holds one team's contract settings (its faction, team leader cast id and lances) and drives
 * those lances through contract generation. RunMadLibs must come first: it stores the contract and
 * DataManager, resolves the team leader cast and runs madlibs on every lance. GenerateTeam then
 * starts each lance's generation with that contract and clears it afterwards. IsRequestingUnits
 * lets a caller wait until every lance has finished loading.
 */
using ZENVORIA.Collections;
using Localize;
using fastJSON;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Serialization;
using BattleTech.Data;
using BattleTech.Common;
using ZENVORIA;

namespace BattleTech.Framework
{
    [System.Serializable]
    public class TeamOverride : BattleTech.Common.ICopyable<TeamOverride>
    {
        public EncounterLayerDataRef encounterLayerData = new EncounterLayerDataRef();
        [ReadOnlyAttribute]
        public string teamGuid;
        public string teamName;
        /// <summary>
        /// Faction name resolved through FactionEnumeration; the unset default makes FactionDef
        /// return null.
        /// </summary>
        public string faction = "INVALID_UNSET";
        [ReadOnlyAttribute]
        public string teamLeaderCastDefId = CastDef.castDef_TeamLeader_Current;

        /// <summary>
        /// Set by RunMadLibs; until then FactionDef returns null.
        /// </summary>
        private DataManager dataManager;
        private Contract contract;

        public List<LanceOverride> lanceOverrideList = new List<LanceOverride>();

        public TeamOverride()
        {
        }


        public TeamOverride(EncounterLayerData encounterLayerData, TeamDefinition teamDefinition) : this()
        {
            this.encounterLayerData = new EncounterLayerDataRef(encounterLayerData);
            this.teamGuid = teamDefinition.GUID;
            this.teamName = teamDefinition.name;
        }

        public TeamOverride(String teamGuid, String teamName) : this()
        {
            this.teamGuid = teamGuid;
            this.teamName = teamName;
        }

        /// <summary>
        /// Null when the faction is unset, no DataManager is stored yet, or the DataManager has no
        /// faction with that id.
        /// </summary>
        public FactionDef FactionDef
        {
            get
            {
                FactionValue factionValue = this.FactionValue;
                String factionDefID = factionValue.FactionDefID;
                if (factionValue.IsInvalidUnset || dataManager == null || !((ZENVORIA.Data.IDataItemStore<string>)dataManager.Factions).Exists(factionDefID))
                {
                    return null;
                }

                return dataManager.Factions.Get(factionDefID);
            }
        }

        public FactionValue FactionValue
        {
            get
            {
                return FactionEnumeration.GetFactionByName(this.faction);
            }
        }

        public void ExportContractFromEditor()
        {
           

        }

        public void UpdateLanceOverrideList()
        {
   
        }

        public void RunMadLibs(Contract contract, DataManager dataManager)
        {
            this.contract = contract;
            this.dataManager = dataManager;

            // Once replaced, the id no longer equals the placeholder, so repeated calls keep the
            // first choice.
            if (this.teamLeaderCastDefId == CastDef.castDef_TeamLeader_Current)
            {
                FactionValue faction = FactionEnumeration.GetFactionByName(this.faction);
                this.teamLeaderCastDefId = CastDef.GetCombatCastDefIdFromFaction(faction, contract.BattleTechGame.DataManager);
            }

            for (int i = 0; i < this.lanceOverrideList.Count; i++)
            {
                LanceOverride lance = lanceOverrideList[i];
                lance.RunMadLibs(contract, this);
            }
        }

        /// <summary>
        /// True while any lance is still waiting for its LanceDef load.
        /// </summary>
        public bool IsRequestingUnits()
        {
            for (int i = 0; i < this.lanceOverrideList.Count; i++)
            {
                LanceOverride lance = lanceOverrideList[i];

                if (lance.IsRequestingUnits())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets this team as CurrentTeam, then generates each lance with the stored contract.
        /// contract is cleared afterwards, so a second call without a new RunMadLibs passes null
        /// and the lances skip madlibs on their LanceDef.
        /// </summary>
        public void GenerateTeam(MetadataDatabase mdd, DataManager dataManager, int contractDifficulty, DateTime? currentDate, TagSet companyTags)
        {
            if (contract != null)
            {
                contract.GameContext.SetObject(GameContextObjectTagEnum.CurrentTeam, this);
            }

            for (int i = 0; i < this.lanceOverrideList.Count; i++)
            {
                LanceOverride lance = lanceOverrideList[i];
                lance.GenerateLance(mdd, dataManager, contractDifficulty, currentDate, companyTags, contract);
            }
            contract = null;   
        }

        /// <summary>
        /// Appends each lance's report and sums the costs they return into the team total.
        /// </summary>
        internal void GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
        {
            ContractOverride.AppendLabeledLine(stringBuilder, "Team", this.teamName, indentLevel);
            indentLevel++;
            int teamCost = 0;

            for (int i = 0; i < this.lanceOverrideList.Count; i++)
            {
                teamCost += lanceOverrideList[i].GetSelectedUnitData(mdd, stringBuilder, indentLevel);

            }

            ContractOverride.AppendLabeledLine(stringBuilder, "Total Team Cost", teamCost.ToString("N"), indentLevel);
        }

        /// <summary>
        /// Copies names, faction, the DataManager reference and a copied lance list; the contract
        /// is not carried over, so the copy needs RunMadLibs again.
        /// </summary>
        public TeamOverride Copy()
        {
            TeamOverride teamOverride = new TeamOverride();

            teamOverride.teamGuid = this.teamGuid;
            teamOverride.teamName = this.teamName;
            teamOverride.faction = this.faction;
            teamOverride.dataManager = this.dataManager;
			teamOverride.lanceOverrideList = Utilities.CopyUtils.CopyList(this.lanceOverrideList);

			return teamOverride;
        }
    }
}
