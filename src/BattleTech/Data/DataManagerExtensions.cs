/*
 * Extension methods on DataManager that turn game enums and stats into description definition IDs,
 * check that the ID exists, and fetch the definition. When an ID is unknown or has no loaded
 * definition, they log an error and return null. Each lookup map is rebuilt on every call, so no
 * state is shared between calls. GetTooltipString builds on GetStatDescDef, joining the def's ID
 * to a fixed context prefix to produce a tooltip string.
 */
using ZENVORIA;
using UnityEngine;
using BattleTech.Rendering.UrbanWarfare;
using System.Collections.Generic;
using BattleTech.Assetbundles;
using Microsoft.Win32.SafeHandles;
using BattleTech.Data;
using static BattleTech.Data.MetadataDatabase;
using Harmony;
using BattleTech.UI;
using Localize;
using BattleTech.UI.Tooltips;
using BattleTech.Rendering;

namespace BattleTech.Data
{
   public static class DataManagerExtensions
   {
      /// <summary>
      /// Resolved once when the class is first used; it forms the first segment of every tooltip
      /// context path built in GetTooltipString.
      /// </summary>
      private static readonly string DataManagerContextString = GameContextEnumTagToDesignerTag.enumToDesignerMap[GameContextObjectTagEnum.DataManager];

      /// <summary>
      /// Middle segment of the tooltip context path, between the context string and the bracketed
      /// def ID.
      /// </summary>
      private const string SimGameStatDescDefsFieldName = "SimGameStatDescDefs";
      /// <summary>
      /// Prefix for the BaseDescriptionDef IDs of stats; unlike the desc prefix it has no trailing
      /// underscore, so a stat named Morale maps to "SimGameStatMorale".
      /// </summary>
      private const string SimGameStatIDPrefix = "SimGameStat";
      /// <summary>
      /// Prefix for SimGameStatDescDef IDs, so the same stat maps to "SimGameStatDesc_Morale".
      /// </summary>
      public const string SimGameStatDescIDPrefix = "SimGameStatDesc_";
      public const string SimGameStatActionDescIDPrefix = "SimGameStatDesc_SimGameResultAction_";

      /// <summary>
      /// Exists is checked before Get, so a missing definition is logged with the stat name and
      /// null is returned; callers must handle null.
      /// </summary>
      public static BaseDescriptionDef GetBaseDescriptionDef(this DataManager dataManager, SimGameStat simGameStat)
      {
         string descDefID = SimGameStatIDPrefix + simGameStat.name;

         if (!dataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descDefID))
         {
            Debug.LogError(string.Format("Definition for SimGameStat {0} not found in DataManager using ResourceType {1}.", simGameStat.name, BattleTechResourceType.BaseDescriptionDef));
            return null;
         }

         return dataManager.BaseDescriptionDefs.Get(descDefID);
      }

      public static BaseDescriptionDef GetBaseDescriptionDef(this DataManager dataManager, Biome.BIOMESKIN biome)
      {
         // The map is rebuilt on every call, and several skins share one ID: highlandsSpring and
         // highlandsFall both resolve to "BiomeHighlands", and three lowlands skins resolve to
         // "BiomeLowlands".
         Dictionary<Biome.BIOMESKIN, string > biomeDescriptionIDMap = new Dictionary<Biome.BIOMESKIN, string>();

         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.highlandsSpring,  "BiomeHighlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.highlandsFall,    "BiomeHighlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.lowlandsSpring,   "BiomeLowlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.lowlandsCoastal,  "BiomeLowlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.lowlandsFall,     "BiomeLowlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.desertParched,    "BiomeDesert");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.badlandsParched,  "BiomeBadlands");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.lunarVacuum,      "BiomeLunar");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.martianVacuum,    "BiomeMartian");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.polarFrozen,      "BiomePolar");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.tundraFrozen,     "BiomeTundra");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.jungleTropical,   "BiomeJungleTropical");
         biomeDescriptionIDMap.Add(Biome.BIOMESKIN.urbanHighTech,    "BiomeUrban");

         string descDefID = null;
         // A skin absent from the map, such as UNDEFINED, fails TryGetValue and is logged the same
         // way as a mapped ID with no loaded definition; the || short-circuits, so Exists never
         // sees a null ID.
         if (!biomeDescriptionIDMap.TryGetValue(biome, out descDefID) || !dataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descDefID))
         {
            Debug.LogError(string.Format("BaseDescriptionDef for BIOMESKIN '{0}' not found.", biome));
            return null;
         }

         return dataManager.BaseDescriptionDefs.Get(descDefID);
      }

      public static BaseDescriptionDef GetBaseDescriptionDef(this DataManager dataManager, SimGameState.CareerModeScoreTypes scoreType)
      {
         // The three All* types, MaxedReputation, MaxMRBScore and WeightScore map to the
         // completion tooltip entries; score types not listed here are logged and yield null.
         Dictionary<SimGameState.CareerModeScoreTypes, string> scoreTypeDescriptionDefMap = new Dictionary<SimGameState.CareerModeScoreTypes, string>();

         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.AllArgoUpgrade,    "TooltipScoreItemArgoCompletion");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.AllChassis,        "TooltipScoreItemChassisCompletion");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.AllSystems,        "TooltipScoreItemOrbitsCompletion");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.ArgoUpgrade,       "TooltipScoreItemArgoUpgrades");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.CBillScore,        "TooltipScoreItemCBills");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.ChassisScore,      "TooltipScoreItemChassis");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.ContractScore,     "TooltipScoreItemContracts");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.MaxedReputation,   "TooltipScoreItemRepCompletion");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.MaxMRBScore,       "TooltipScoreItemRepMRBCompletion");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.MoraleScore,       "TooltipScoreItemMorale");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.MRBScore,          "TooltipScoreItemRepMRB");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.NegativeReputation,"TooltipScoreItemRepNegative");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.PilotExperience,   "TooltipScoreItemPilotXP");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.PositiveReputation,"TooltipScoreItemRepPositive");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.SystemsVisited,    "TooltipScoreItemOrbitsVisited");
         scoreTypeDescriptionDefMap.Add(SimGameState.CareerModeScoreTypes.WeightScore,       "TooltipScoreItemWeightCompletion");

         string descDefID = null;
         if (!scoreTypeDescriptionDefMap.TryGetValue(scoreType, out descDefID) || !dataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descDefID))
         {
            Debug.LogError(string.Format("BaseDescriptionDef for CareerModeScoreType '{0}' not found.", scoreType));
            return null;
         }

         return dataManager.BaseDescriptionDefs.Get(descDefID);
      }

      public static BaseDescriptionDef GetBaseDescriptionDef(this DataManager dataManager, SimGameReputation simRep)
      {
         // Each reputation level maps to an ID with the same name except HONORED, which maps to
         // "ReputationAllied".
         Dictionary<SimGameReputation, string> repDescriptionDefMap = new Dictionary<SimGameReputation, string>();

         repDescriptionDefMap.Add(SimGameReputation.HONORED,      "ReputationAllied");
         repDescriptionDefMap.Add(SimGameReputation.DISLIKED,     "ReputationDisliked");
         repDescriptionDefMap.Add(SimGameReputation.FRIENDLY,     "ReputationFriendly");
         repDescriptionDefMap.Add(SimGameReputation.HATED,        "ReputationHated");
         repDescriptionDefMap.Add(SimGameReputation.INDIFFERENT,  "ReputationIndifferent");
         repDescriptionDefMap.Add(SimGameReputation.LIKED,        "ReputationLiked");
         repDescriptionDefMap.Add(SimGameReputation.LOATHED,      "ReputationLoathed");

         string descDefID = null;
         if (!repDescriptionDefMap.TryGetValue(simRep, out descDefID) || !dataManager.Exists(BattleTechResourceType.BaseDescriptionDef, descDefID))
         {
            Debug.LogError(string.Format("BaseDescriptionDef for SimReputation '{0}' not found.", simRep));
            return null;
         }

         return dataManager.BaseDescriptionDefs.Get(descDefID);
      }

      /// <summary>
      /// Uses the desc prefix, so it looks up "SimGameStatDesc_&lt;name&gt;" among
      /// SimGameStatDescDefs, a different resource type and ID from GetBaseDescriptionDef for the
      /// same stat; when absent it logs an error and returns null.
      /// </summary>
      public static SimGameStatDescDef GetStatDescDef(this DataManager dataManager, SimGameStat simGameStat)
      {
         string descDefID = SimGameStatDescIDPrefix + simGameStat.name;

         if (!dataManager.Exists(BattleTechResourceType.SimGameStatDescDef, descDefID))
         {
            Debug.LogError(string.Format("Definition for '{0}' not found in DataManager using ResourceType {1}.", descDefID, BattleTechResourceType.SimGameStatDescDef));
            return null;
         }

         return dataManager.SimGameStatDescDefs.Get(descDefID);
      }

      /// <summary>
      /// Shows textToDisplay when the caller supplies it, otherwise the def's Name, wrapped in a
      /// tooltip keyed by the def's context path.
      /// </summary>
      public static string GetTooltipString(this DataManager dataManager, SimGameStat simGameStat, string textToDisplay = null)
      {
         SimGameStatDescDef descDef = dataManager.GetStatDescDef(simGameStat);

         string descDefID;
         // A missing def overwrites any caller-supplied text: with test tools on, an error label
         // and the placeholder ID "MissingStatDescDef" are used; otherwise both become empty
         // strings.
         if (descDef == null)
         {
            if (DebugBridge.TestToolsEnabled)
            {
               textToDisplay = Strings.T("ERROR: SimGameStat {0}", simGameStat.name);
               descDefID = "MissingStatDescDef";
            }
            else
            {
               textToDisplay = "";
               descDefID = "";
            }
         }
         else
         {
            descDefID = descDef.Description.Id;
         }

         // Example: with def ID "SimGameStatDesc_Morale" this yields
         // "<context>.SimGameStatDescDefs[SimGameStatDesc_Morale]", where <context> is
         // DataManagerContextString.
         string contextString = string.Format("{0}.{1}[{2}]", DataManagerContextString, SimGameStatDescDefsFieldName, descDefID);

         // With a def found and no caller text, the def's Name is shown.
         if (textToDisplay == null)
         {
            textToDisplay = descDef.Description.Name;
         }

         return TooltipUtilities.GetGameContextTooltipString(contextString, textToDisplay).ToString(true);
      }
   }
}
