/*
 * Unity component whose fields hold editor-side settings for a custom contract: descriptions,
 * display style, negotiation and lance-configuration switches, unit and tonnage limits, rewards,
 * expiration, per-team factions, requirements and the results applied on success or failure. It
 * holds only data; the shown code reads none of the values itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Framework
{
    /// <summary>
    /// This is here to store editor only data regarding a custom contract
    /// </summary>
    public class ExtraContractData : MonoBehaviour
    {
        public int difficultyUIModifier = 0;
        public string representativeCastDefIDOverride = null;

        public string missionSuccessStatementOverride = null;
        public string goodFaithStatementOverride = null;
        public string badFaithStatementOverride = null;

        [TextArea]
        public string shortDescription = null;

        [TextArea]
        public string longDescription = null;

        public string mapMood = null;

        public bool disableNegotations = false;
        public bool disableLanceConfiguration = false;
        public bool disableCancelButton = false;

        public ContractDisplayStyle contractDisplayStyle = ContractDisplayStyle.BaseCampaignStory;

        public bool disabledAfterAction = false;

        [Range(1, 4)]
        public int maxNumberOfPlayerUnits = 4;

        public int diffiuclty = 3;

        public int salvagePotential = -1;

        public float lanceMinTonnage = -1.0F;
        public float lanceMaxTonnage = -1.0F;

        /// <summary>
        /// Four entries each, one per slot up to the maxNumberOfPlayerUnits upper bound of 4, all
        /// starting at -1 like the other numeric limits and overrides here.
        /// </summary>
        public float[] mechMinTonnages = new float[] { -1.0F, -1.0F, -1.0F, -1.0F };

        public float[] mechMaxTonnages = new float[] { -1.0F, -1.0F, -1.0F, -1.0F };

        public FogOfWarState startingFogOfWarVisibility = FogOfWarState.Surveyed;

        public int contractRewardOverride = -1;

        public int expirationTimeOverride = -1;

        public bool travelOnly = false;

        public bool useTravelCostPenalty = false;
        public bool usesExpiration = false;

        /// <summary>
        /// Initializers call FactionEnumeration when the component is created: the two player teams
        /// start as the player merc unit factions, every other team as the invalid unset faction
        /// value.
        /// </summary>
        [DynamicEnum("Faction")]
        public string player1TeamFaction = FactionEnumeration.GetPlayer1sMercUnitFactionValue().Name;
        [DynamicEnum("Faction")]
        public string player2TeamFaction = FactionEnumeration.GetPlayer2sMercUnitFactionValue().Name;
        [DynamicEnum("Faction")]
        public string employerTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;
        [DynamicEnum("Faction")]
        public string employersAllyTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;
        [DynamicEnum("Faction")]
        public string targetTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;
        [DynamicEnum("Faction")]
        public string targetsAllyTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;
        [DynamicEnum("Faction")]
        public string neutralToAllTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;
        [DynamicEnum("Faction")]
        public string hostileToAllTeamFaction = FactionEnumeration.GetInvalidUnsetFactionValue().Name;

        public List<RequirementDef> requirementList = new List<RequirementDef>();

        /// <summary>
        /// Separate result lists for success and failure, both empty by default.
        /// </summary>
        public List<SimGameEventResult> OnContractSuccessResults = new List<SimGameEventResult>();
        public List<SimGameEventResult> OnContractFailureResults = new List<SimGameEventResult>();

        // This is the salary multiplier for contracts
        [Range(0.0F, 1.0F)]
        public float negotiatedSalary = 1.0F;

        /// <summary>
        /// Both negotiated values are limited to 0 through 1 by Range; salvage starts at 0.0 while
        /// salary starts at 1.0.
        /// </summary>
        [Range(0.0F, 1.0F)]
        public float negotiatedSalvage = 0.0F;

        public ExtraContractData()
        {
        }
    }
}
