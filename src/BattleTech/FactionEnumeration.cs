/*
 * Manages the faction enumeration as a lazily created singleton plus static caches: a full faction
 * list, filtered sublists, and dictionaries keyed by ID and by name, all built from the metadata
 * database. RefreshStaticData rebuilds the full list and both dictionaries from every faction row.
 * It also reloads the travel-contract and black-market faction names from the enumeration row with
 * ID 1. Each filtered list is computed from FactionList on its first read and is not rebuilt by
 * RefreshStaticData. Lookups by name or ID fall back to the ID 0 value and log an error.
 * LoadDataAddendum merges extra faction JSON into the database.
 */
using BattleTech.Data;
using BattleTech.ModSupport;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System.Collections.Generic;
using System.IO;

namespace BattleTech
{
    public class FactionEnumeration : Enumeration<FactionValue>, IJsonTemplated, IDataAddendum
    {
        [JsonIgnore]
        public const string TypeName = "Faction";

        [JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger("Generic");

        [JsonIgnore]
        public static readonly string INVALID_DEFAULT_ID = string.Empty;

        /// <summary>
        /// Singleton storage used by Instance; the static caches below are shared by all instances,
        /// including those made by CreateEmptyEnumeration or GenerateJSONTemplate.
        /// </summary>
        protected static FactionEnumeration instance = null;
        protected static List<FactionValue> factionList = null;
        protected static List<FactionValue> proceduralContractFactionList = null;
        protected static List<FactionValue> possibleNeutralToAllList = null;
        protected static List<FactionValue> possibleHostileToAllList = null;
        protected static List<FactionValue> possibleAllyFallbackList = null;
        protected static List<FactionValue> aiBehaviorVariableScopeList = null;
        /// <summary>
        /// Keyed by FactionID cast to int, and built only in RefreshStaticData.
        /// </summary>
        protected static Dictionary<int, FactionValue> intFactionDict = null;
        /// <summary>
        /// Keyed by Name; a later faction with the same Name replaces an earlier one.
        /// </summary>
        protected static Dictionary<string, FactionValue> stringFactionDict = null;

        /// <summary>
        /// Holds a faction Name rather than a numeric ID, since GetTravelContractFactionValue
        /// resolves it through the name dictionary; it is serialized with the enumeration and
        /// stored by InsertOrUpdateFactionEnumeration.
        /// </summary>
        public string travelContractFactionID = string.Empty;

        public string blackMarketFactionID = string.Empty;


        public override string GetEnumType()
        {
            return TypeName;
        }

        public override string GetEnumFilePath()
        {
            return StaticGetEnumFilePath();
        }

        public static string StaticGetEnumFilePath()
        {
            return BuildEnumFilePath("Faction.json");
        }

        #region MetadataDatabase

        public override Enumeration<FactionValue> CreateEmptyEnumeration()
        {
            return new FactionEnumeration();
        }

        public override FactionValue CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValueRow)
        {
            // The faction row is fetched by the same ID as the enum row, so each faction needs
            // rows in both tables.
            Faction_MDD factionRow = mdd.SelectFactionByID((int)enumValueRow.EnumValueID);
            return new FactionValue(enumValueRow, factionRow);
        }

        public override List<FactionValue> UpdateEnumValueListFromDatabase()
        {
            // Reloads the two faction name fields before the value list is rebuilt.
            UpdateFactionEnumerationFromDatabase();

            return base.UpdateEnumValueListFromDatabase();
        }

        public void UpdateFactionEnumerationFromDatabase()
        {
            // Reads the single enumeration row with ID 1 and copies its two names onto the
            // singleton, not onto this object, so another instance, such as one made by
            // CreateEmptyEnumeration, keeps its own fields.
            FactionEnumeration_MDD factionEnumRow = MetadataDatabase.Instance.SelectFactionEnumerationByID(1);
            Instance.travelContractFactionID = factionEnumRow.TravelContractFactionID;
            Instance.blackMarketFactionID = factionEnumRow.BlackMarketFactionID;
        }

        public override void UpdateDatabaseFromFile()
        {
            // The file is parsed here so that this object's two name fields are set before
            // InsertOrUpdateFactionEnumeration stores them; the base call then reads and parses
            // the file again to fill the value list.
            string json = File.ReadAllText(GetEnumFilePath());
            FromJSON(json);

            MetadataDatabase.Instance.InsertOrUpdateFactionEnumeration(this);

            base.UpdateDatabaseFromFile();
        }

        protected override void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, FactionValue enumValue)
        {
            base.UpdateDatabaseFromEnumValue(mdd, enumValue);
            // Passes false here, whereas LoadDataAddendum passes true for the same call.
            mdd.InsertOrUpdateFactionValue(enumValue, false);
            // Reloads the singleton's name fields from the database after each value is written.
            UpdateFactionEnumerationFromDatabase();
        }

        #endregion

        #region Static Data

        public static FactionEnumeration Instance
        {
            get
            {
                // Created on first use without loading any data; the other properties fill the
                // caches lazily.
                if (FactionEnumeration.instance == null)
                {
                    FactionEnumeration.instance = new FactionEnumeration();
                }

                return FactionEnumeration.instance;
            }
        }

        public static List<FactionValue> FactionList
        {
            get
            {
                // A null cache triggers RefreshStaticData, which also fills both dictionaries.
                if (factionList == null)
                {
                    Instance.RefreshStaticData();
                }

                return factionList;
            }
        }

        public static List<FactionValue> ProceduralContractFactionList
        {
            get
            {
                if (proceduralContractFactionList == null)
                {
                    // Computed once from FactionList and then kept, even if RefreshStaticData
                    // later replaces FactionList; the sublists below follow the same pattern with
                    // other flags.
                    proceduralContractFactionList = FactionList.FindAll(faction => faction.IsProceduralContractFaction);
                }

                return proceduralContractFactionList;
            }
        }

        public static List<FactionValue> PossibleNeutralToAllList
        {
            get
            {
                if (FactionEnumeration.possibleNeutralToAllList == null)
                {
                    FactionEnumeration.possibleNeutralToAllList = FactionEnumeration.FactionList.FindAll(faction => faction.IsPossibleNeutralToAllFaction);
                }

                return FactionEnumeration.possibleNeutralToAllList;
            }
        }

        public static List<FactionValue> PossibleHostileToAllList
        {
            get
            {
                if (FactionEnumeration.possibleHostileToAllList == null)
                {
                    FactionEnumeration.possibleHostileToAllList = FactionEnumeration.FactionList.FindAll(faction => faction.IsPossibleHostileToAllFaction);
                }

                return FactionEnumeration.possibleHostileToAllList;
            }
        }

        public static List<FactionValue> PossibleAllyFallbackList
        {
            get
            {
                if (FactionEnumeration.possibleAllyFallbackList == null)
                {
                    FactionEnumeration.possibleAllyFallbackList = FactionEnumeration.FactionList.FindAll(faction => faction.IsPossibleAllyFallbackFaction);
                }

                return FactionEnumeration.possibleAllyFallbackList;
            }
        }

        public static List<FactionValue> AIBehaviorVariableScopeList
        {
            get
            {
                if (FactionEnumeration.aiBehaviorVariableScopeList == null)
                {
                    FactionEnumeration.aiBehaviorVariableScopeList = FactionEnumeration.FactionList.FindAll(faction => faction.HasAIBehaviorVariableScope);
                }

                return FactionEnumeration.aiBehaviorVariableScopeList;
            }
        }

        protected static Dictionary<int, FactionValue> IntFactionDict
        {
            get
            {
                if (FactionEnumeration.intFactionDict == null)
                {
                    Instance.RefreshStaticData();
                }

                return FactionEnumeration.intFactionDict;
            }
        }

        protected static Dictionary<string, FactionValue> StringFactionDict
        {
            get
            {
                if (FactionEnumeration.stringFactionDict == null)
                {
                    Instance.RefreshStaticData();
                }

                return FactionEnumeration.stringFactionDict;
            }
        }

        #endregion

        #region Static Functions

        public override void RefreshStaticData()
        {
            UpdateFactionEnumerationFromDatabase();

            // New containers are built on each call, so callers holding earlier lists or
            // dictionaries keep the old objects.
            factionList = new List<FactionValue>();
            stringFactionDict = new Dictionary<string, FactionValue>();
            intFactionDict = new Dictionary<int, FactionValue>();

            MetadataDatabase mdd = MetadataDatabase.Instance;
            FactionEnumeration.stringFactionDict = new Dictionary<string, FactionValue>();
            // Every faction row is included, rather than only the rows from the enum-type query,
            // and each value is built through the singleton.
            List<Faction_MDD> factionRowList = mdd.SelectAllFactions();
            for (int i = 0; i < factionRowList.Count; ++i)
            {
                Faction_MDD factionRow = factionRowList[i];
                FactionValue enumValue = Instance.CreateEnumValueFromDatabase(mdd, factionRow.EnumValueRow);
                FactionEnumeration.factionList.Add(enumValue);
                stringFactionDict[enumValue.Name] = enumValue;
                // A repeated FactionID overwrites the earlier dictionary entry, while the list
                // keeps both values.
                intFactionDict[(int)enumValue.FactionID] = enumValue;
            }
        }

        public static FactionValue GetFactionByName(string name)
        {
            // A null name throws from ContainsKey; any unknown name is logged and answered with
            // the ID 0 value.
            if (FactionEnumeration.StringFactionDict.ContainsKey(name))
            {
                return StringFactionDict[name];
            }

            FactionEnumeration.logger.LogError(string.Format("FactionEnumeration - Invalid Faction Name: [{0}]", name));
            return GetInvalidUnsetFactionValue();
        }

        public static FactionValue GetFactionByID(int factionID)
        {
            if (FactionEnumeration.IntFactionDict.ContainsKey(factionID))
            {
                return IntFactionDict[factionID];
            }

            FactionEnumeration.logger.LogError(string.Format("FactionEnumeration - Invalid Faction ID: [{0}]", factionID));
            return GetInvalidUnsetFactionValue();
        }

        public static List<FactionValue> GetStartingDisplayFactionList(bool isCareerMode)
        {
            // Returns a new list on each call, filtered on either the career or the story display
            // flag.
            List<FactionValue> factionValueList = null;
            if (isCareerMode)
            {
                factionValueList = FactionList.FindAll(faction => faction.IsCareerStartingDisplayFaction);
            }
            else 
            {
                factionValueList = FactionList.FindAll(faction => faction.IsStoryStartingDisplayFaction);
            }
            return factionValueList;
        }

        public static FactionValue GetInvalidUnsetFactionValue()
        {
            // This getter and the fixed-value getters below look up a hard-coded ID through
            // GetFactionByID, so a missing ID is logged.
            return GetFactionByID(0);
        }

        public static FactionValue GetOwnerFactionValue()
        {
            return GetFactionByID(1000);
        }

        public static FactionValue GetNoFactionValue()
        {
            return GetFactionByID(1);
        }

        public static FactionValue GetPlayer1sMercUnitFactionValue()
        {
            return GetFactionByID(15);
        }

        public static FactionValue GetPlayer2sMercUnitFactionValue()
        {
            return GetFactionByID(16);
        }

        public static FactionValue GetMercenaryReviewBoardFactionValue()
        {
            return GetFactionByID(12);
        }

        public static FactionValue GetAuriganPiratesFactionValue()
        {
            return GetFactionByID(13);
        }

        public static FactionValue GetHostileMercenariesFactionValue()
        {
            return GetFactionByID(61);
        }

        public static FactionValue GetAuriganDirectorateFactionValue()
        {
            return GetFactionByID(9);
        }

        public static FactionValue GetAuriganRestorationFactionValue()
        {
            return GetFactionByID(10);
        }

        public static FactionValue GetTravelContractFactionValue()
        {
            // Resolved by Name from the stored field, so the result follows whatever the database
            // row with ID 1 held at the last reload.
            return FactionEnumeration.GetFactionByName(FactionEnumeration.Instance.travelContractFactionID);
        }

        public static FactionValue GetBlackMarketFactionValue()
        {
            return FactionEnumeration.GetFactionByName(FactionEnumeration.Instance.blackMarketFactionID);
        }

        #endregion

        #region Serialization

        public override string ToJSON()
        {
            JSONParameters jSONParameters = new JSONParameters();

            // Default JSONParameters are passed, unlike WeaponCategoryEnumeration, which also
            // writes read-only properties.
            return JSONSerializationUtility.ToJSON<FactionEnumeration>(this, jSONParameters);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<FactionEnumeration>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Serializes a new FactionEnumeration directly instead of calling
            // CreateEmptyEnumeration; both produce the same kind of empty object.
            return JSONSerializationUtility.ToJSON<FactionEnumeration>(new FactionEnumeration());
        }

        #endregion

        #region ModSupport

        public void LoadDataAddendum(string fileData, ILog logger)
        {
            // Parsing fills this object's value list; if that leaves the list null,
            // CachedEnumerationValueList loads from the database instead.
            FromJSON(fileData);

            for (int i = 0; i < CachedEnumerationValueList.Count; i++)
            {
                FactionValue factionValue = CachedEnumerationValueList[i];
                // Each value is written with the true flag, and the database is saved once after
                // the loop; RefreshStaticData is not called, so the static caches keep older data
                // until they are rebuilt.
                MetadataDatabase.Instance.InsertOrUpdateFactionValue(factionValue, true);
            }

            MetadataDatabase.Instance.WriteInMemoryDBToDisk();
        }

        #endregion
    }
}
