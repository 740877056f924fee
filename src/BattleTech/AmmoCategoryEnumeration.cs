/*
 * Holds the ammo-category enum values read from the metadata database and serves them by name or
 * by numeric category ID. Three static collections are filled together by RefreshStaticData: a
 * list, a name map and an ID map. Each lazy getter calls that refresh when its own field is still
 * null, so the first read of any of them builds all three. Each row becomes a value through
 * CreateEnumValueFromDatabase, which looks up the ammo-category row again by ID and passes it with
 * the generic enum row to the AmmoCategoryValue constructor. UpdateDatabaseFromEnumValue runs the
 * base update, then inserts or updates the ammo-category row.
 */
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Data;
using Harmony;

namespace BattleTech
{
    public class AmmoCategoryEnumeration : Enumeration<AmmoCategoryValue>, IJsonTemplated
    {
        /// <summary>
        /// The JsonIgnore attributes on these three members tell the JSON serializer to skip them.
        /// </summary>
        [JsonIgnore]
        public const string TypeName = "AmmoCategory";
        [JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger("Generic", LogLevel.Log);
        [JsonIgnore]
        public static readonly string INVALID_DEFAULT_ID = string.Empty;

        public override string GetEnumType()
        {
            return AmmoCategoryEnumeration.TypeName;
        }

        public override string GetEnumFilePath()
        {
            return AmmoCategoryEnumeration.StaticGetEnumFilePath();
        }

        public static string StaticGetEnumFilePath()
        {
            return AmmoCategoryEnumeration.BuildEnumFilePath("AmmoCategory.json");
        }

        public override Enumeration<AmmoCategoryValue> CreateEmptyEnumeration()
        {
            return new AmmoCategoryEnumeration();
        }

        public override AmmoCategoryValue CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValueRow)
        {
            // EnumValueID is cast to int for the lookup. The ammo-category row supplies the
            // category-specific flags and UI references that the new value copies.
            AmmoCategory_MDD AmmoCategoryRow = Enums_MDDExtensions.SelectAmmoCategoryByID(mdd, (int)enumValueRow.EnumValueID);
            return new AmmoCategoryValue(enumValueRow, AmmoCategoryRow);
        }

        protected override void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, AmmoCategoryValue enumValue)
        {
            base.UpdateDatabaseFromEnumValue(mdd, enumValue);
            Enums_MDDExtensions.InsertOrUpdateAmmoCategoryValue(mdd, enumValue);
        }

        /// <summary>
        /// Created on the first read of Instance and reused after that; RefreshStaticData goes
        /// through it to build each value.
        /// </summary>
        protected static AmmoCategoryEnumeration instance = null;
        public static AmmoCategoryEnumeration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AmmoCategoryEnumeration();
                }
                return instance;
            }
        }

        /// <summary>
        /// Null until the first RefreshStaticData. Each of the three getters runs a full refresh
        /// when its own backing field is null, and that refresh fills all three.
        /// </summary>
        protected static List<AmmoCategoryValue> ammoCategoryList = null;
        public static List<AmmoCategoryValue> AmmoCategoryList
        {
            get
            {
                if (AmmoCategoryEnumeration.ammoCategoryList == null)
                {
                    AmmoCategoryEnumeration.Instance.RefreshStaticData();
                }
                return AmmoCategoryEnumeration.ammoCategoryList;
            }
        }

        protected static Dictionary<int, AmmoCategoryValue> intAmmoCategoryDict = null;
        protected static Dictionary<int, AmmoCategoryValue> IntAmmoCategoryDict
        {
            get
            {
                if (AmmoCategoryEnumeration.intAmmoCategoryDict == null)
                {
                    AmmoCategoryEnumeration.Instance.RefreshStaticData();
                }
                return AmmoCategoryEnumeration.intAmmoCategoryDict;
            }
        }

        protected static Dictionary<string, AmmoCategoryValue> stringAmmoCategoryDict = null;
        protected static Dictionary<string, AmmoCategoryValue> StringAmmoCategoryDict
        {
            get
            {
                if (AmmoCategoryEnumeration.stringAmmoCategoryDict == null)
                {
                    AmmoCategoryEnumeration.Instance.RefreshStaticData();
                }
                return AmmoCategoryEnumeration.stringAmmoCategoryDict;
            }
        }

        /// <summary>
        /// Assigns new collections instead of clearing the old ones, so a caller still holding an
        /// earlier list or map keeps its old contents. Rows are walked in the order
        /// SelectAllAmmoCategories returns them. The list keeps every row, but the maps use indexer
        /// assignment, so when two rows share a Name or ID only the later one stays in that map.
        /// </summary>
        public override void RefreshStaticData()
        {
            AmmoCategoryEnumeration.ammoCategoryList = new List<AmmoCategoryValue>();
            AmmoCategoryEnumeration.stringAmmoCategoryDict = new Dictionary<string, AmmoCategoryValue>();
            AmmoCategoryEnumeration.intAmmoCategoryDict = new Dictionary<int, AmmoCategoryValue>();

            MetadataDatabase mdd = MetadataDatabase.Instance;
            AmmoCategoryEnumeration.stringAmmoCategoryDict = new Dictionary<string, AmmoCategoryValue>();
            List<AmmoCategory_MDD> AmmoCategoryRows = Enums_MDDExtensions.SelectAllAmmoCategories(mdd);
            for (int i = 0; i < AmmoCategoryRows.Count; i++)
            {
                AmmoCategory_MDD AmmoCategoryRow = AmmoCategoryRows[i];

                // Goes back through CreateEnumValueFromDatabase with the row's enum row, which
                // queries the ammo-category table again by ID.
                AmmoCategoryValue ammoCategoryValue = AmmoCategoryEnumeration.Instance.CreateEnumValueFromDatabase(mdd, AmmoCategoryRow.EnumValueRow);
                AmmoCategoryEnumeration.ammoCategoryList.Add(ammoCategoryValue);
                AmmoCategoryEnumeration.stringAmmoCategoryDict[ammoCategoryValue.Name] = ammoCategoryValue;
                // Keyed by AmmoCategoryID (a long) cast to int, and that is the key
                // GetAmmoCategoryByID searches.
                AmmoCategoryEnumeration.intAmmoCategoryDict[(int)ammoCategoryValue.AmmoCategoryID] = ammoCategoryValue;
            }
        }

        /// <summary>
        /// Names are matched as exact dictionary keys with the default string comparer, so case
        /// matters. A miss logs an error and returns null, and a null name makes ContainsKey throw.
        /// </summary>
        public static AmmoCategoryValue GetAmmoCategoryByName(string name)
        {
            if (AmmoCategoryEnumeration.StringAmmoCategoryDict.ContainsKey(name))
            {
                return AmmoCategoryEnumeration.StringAmmoCategoryDict[name];
            }
            AmmoCategoryEnumeration.logger.LogError($"AmmoCategoryEnumeration - Invalid AmmoCategory Name: [{name}]");
            return null;
        }

        /// <summary>
        /// Reading IntAmmoCategoryDict may trigger the first refresh. An unknown ID logs an error
        /// and returns null instead of throwing.
        /// </summary>
        public static AmmoCategoryValue GetAmmoCategoryByID(int ammoCategoryID)
        {
            if (IntAmmoCategoryDict.ContainsKey(ammoCategoryID))
            {
                return IntAmmoCategoryDict[ammoCategoryID];
            }
            AmmoCategoryEnumeration.logger.LogError($"AmmoCategoryEnumeration - Invalid AmmoCategory ID: [{ammoCategoryID}]");
            return null;
        }

        public override string ToJSON()
        {
            // ShowReadOnlyProperties makes the serializer also write properties that have no
            // public setter.
            JSONParameters Params = new JSONParameters();
            Params.ShowReadOnlyProperties = true;
            return JSONSerializationUtility.ToJSON<AmmoCategoryEnumeration>(this, Params);
        }

        public override void FromJSON(string json)
        {
            // Passes this instance to the utility as the object to fill from the JSON text.
            JSONSerializationUtility.FromJSON<AmmoCategoryEnumeration>(this, json);
        }
    }
}
