/*
 * Faction_MDD holds one faction row with its def ID and flags, and looks up its enum value row on
 * demand; FactionEnumeration_MDD holds one row of three IDs.
 */
namespace BattleTech.Data {
    public class Faction_MDD {
        /// <summary>
        /// Cache for EnumValueRow, kept while its EnumValueID still equals FactionID.
        /// </summary>
        private EnumValue_MDD enumValueRow = null;

        public long FactionID { get; private set; }
        public string FactionDefID { get; private set; }
        public bool IsRealFaction { get; private set; }
        public bool IsGreatHouse { get; private set; }
        public bool IsClan { get; private set; }
        public bool IsMercenary { get; private set; }
        public bool IsPirate { get; private set; }
        public bool DoesGainReputation { get; private set; }
        public bool CanAlly { get; private set; }
        public bool IsProceduralContractFaction { get; private set; }
        public bool IsPossibleNeutralToAllFaction { get; private set; }
        public bool IsPossibleHostileToAllFaction { get; private set; }
        public bool IsPossibleAllyFallbackFaction { get; private set; }
        public bool IsCareerScoringFaction { get; private set; }
        public bool IsCareerIgnoredContractTarget { get; private set; }
        public bool IsCareerStartingDisplayFaction { get; private set; }
        public bool IsStoryStartingDisplayFaction { get; private set; }
        public bool HasAIBehaviorVariableScope { get; private set; }

        public EnumValue_MDD EnumValueRow {
            get {
                // Fetches the "Faction" enum value row from MetadataDatabase.Instance when nothing
                // is cached or the cached row has another ID, so repeated reads reuse one row
                // while FactionID is unchanged; FactionID is cast to int for the lookup.
                if (this.enumValueRow == null || this.enumValueRow.EnumValueID != this.FactionID) {
                    this.enumValueRow = Enums_MDDExtensions.SelectEnumValueByEnumValueID(MetadataDatabase.Instance, "Faction", (int)this.FactionID);
                }
                return this.enumValueRow;
            }
        }
    }

    public class FactionEnumeration_MDD {
        public long FactionEnumerationID { get; private set;}
        public string TravelContractFactionID { get; private set; }
        public string BlackMarketFactionID { get; private set; }
    }
}
