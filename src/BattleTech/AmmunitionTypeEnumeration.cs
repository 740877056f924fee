/*
 * Holds the ammunition-type enum values and serves them by name, using a static list, name map and
 * ID map that share one refresh. There is no type-specific table here, unlike ammo categories.
 * RefreshStaticData selects the generic enum rows whose type is TypeName, and each value is built
 * from that row alone. Any lazy getter whose backing field is null triggers RefreshStaticData
 * through the singleton, which refills all three collections together. ToJSON and FromJSON pass
 * the instance through the shared JSON utility.
 */
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Data;
using Harmony;

namespace BattleTech
{
    public class AmmunitionTypeEnumeration : Enumeration<AmmunitionTypeValue>, IJsonTemplated
    {
        /// <summary>
        /// Used as the enum-type filter in RefreshStaticData and returned by GetEnumType here and
        /// in AmmunitionTypeValue.
        /// </summary>
        [JsonIgnore]
        public const string TypeName = "AmmunitionType";
        [JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger("Generic", LogLevel.Log);
        [JsonIgnore]
        public static readonly string INVALID_DEFAULT_ID = string.Empty;

        public override string GetEnumType()
        {
            return AmmunitionTypeEnumeration.TypeName;
        }

        public override string GetEnumFilePath()
        {
            return AmmunitionTypeEnumeration.StaticGetEnumFilePath();
        }

        public static string StaticGetEnumFilePath()
        {
            return AmmunitionTypeEnumeration.BuildEnumFilePath("AmmunitionType.json");
        }

        public override Enumeration<AmmunitionTypeValue> CreateEmptyEnumeration()
        {
            return new AmmunitionTypeEnumeration();
        }

        /// <summary>
        /// Builds the value from the generic enum row alone, with no second table lookup.
        /// </summary>
        public override AmmunitionTypeValue CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValueRow)
        {
            return new AmmunitionTypeValue(enumValueRow);
        }

        /// <summary>
        /// Only the base update runs; no ammunition-specific insert follows, unlike the
        /// ammo-category and contract-type versions.
        /// </summary>
        protected override void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, AmmunitionTypeValue enumValue)
        {
            base.UpdateDatabaseFromEnumValue(mdd, enumValue);
        }

        /// <summary>
        /// Matches the name as an exact, case-sensitive dictionary key. A miss logs an error and
        /// returns null. Unlike the contract-type lookup, there is no numeric fallback. A null name
        /// makes ContainsKey throw.
        /// </summary>
        public static AmmunitionTypeValue GetAmmunitionTypeByName(string name)
        {
            if (AmmunitionTypeEnumeration.StringAmmunitionTypeDict.ContainsKey(name))
            {
                return AmmunitionTypeEnumeration.StringAmmunitionTypeDict[name];
            }
            AmmunitionTypeEnumeration.logger.LogError($"AmmunitionTypeEnumeration - Invalid AmmunitionType Name: [{name}]");
            return null;
        }

        /// <summary>
        /// Replaces the three collections with new ones, so references taken earlier keep the old
        /// contents. The list keeps every row in query order. In the maps, a later row with a
        /// repeated Name or ID overwrites the earlier one.
        /// </summary>
        public override void RefreshStaticData()
        {
            AmmunitionTypeEnumeration.ammunitionTypeList = new List<AmmunitionTypeValue>();
            AmmunitionTypeEnumeration.stringAmmunitionTypeDict = new Dictionary<string, AmmunitionTypeValue>();
            AmmunitionTypeEnumeration.intAmmunitionTypeDict = new Dictionary<int, AmmunitionTypeValue>();

            MetadataDatabase mdd = MetadataDatabase.Instance;
            AmmunitionTypeEnumeration.stringAmmunitionTypeDict = new Dictionary<string, AmmunitionTypeValue>();
            List<EnumValue_MDD> enumValues = Enums_MDDExtensions.SelectEnumValueListByEnumType(mdd, AmmunitionTypeEnumeration.TypeName);
            for (int i = 0; i < enumValues.Count; i++)
            {
                EnumValue_MDD enumValue = enumValues[i];

                AmmunitionTypeValue ammunitionTypeValue = AmmunitionTypeEnumeration.Instance.CreateEnumValueFromDatabase(mdd, enumValue);
                AmmunitionTypeEnumeration.ammunitionTypeList.Add(ammunitionTypeValue);
                AmmunitionTypeEnumeration.stringAmmunitionTypeDict[ammunitionTypeValue.Name] = ammunitionTypeValue;
                // Keyed by the ID from the base enum value, not a separate type-specific ID.
                AmmunitionTypeEnumeration.intAmmunitionTypeDict[ammunitionTypeValue.ID] = ammunitionTypeValue;
            }
        }

        /// <summary>
        /// Created on the first read and kept; RefreshStaticData goes through it to call
        /// CreateEnumValueFromDatabase.
        /// </summary>
        protected static AmmunitionTypeEnumeration instance = null;
        public static AmmunitionTypeEnumeration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AmmunitionTypeEnumeration();
                }
                return instance;
            }
        }

        /// <summary>
        /// Each of the three getters checks only its own field. If that field is null, it runs a
        /// full refresh that fills all three.
        /// </summary>
        protected static List<AmmunitionTypeValue> ammunitionTypeList = null;
        public static List<AmmunitionTypeValue> AmmunitionTypeList
        {
            get
            {
                if (AmmunitionTypeEnumeration.ammunitionTypeList == null)
                {
                    AmmunitionTypeEnumeration.Instance.RefreshStaticData();
                }
                return AmmunitionTypeEnumeration.ammunitionTypeList;
            }
        }

        protected static Dictionary<int, AmmunitionTypeValue> intAmmunitionTypeDict = null;
        protected static Dictionary<int, AmmunitionTypeValue> IntAmmunitionTypeDict
        {
            get
            {
                if (AmmunitionTypeEnumeration.intAmmunitionTypeDict == null)
                {
                    AmmunitionTypeEnumeration.Instance.RefreshStaticData();
                }
                return AmmunitionTypeEnumeration.intAmmunitionTypeDict;
            }
        }

        protected static Dictionary<string, AmmunitionTypeValue> stringAmmunitionTypeDict = null;
        protected static Dictionary<string, AmmunitionTypeValue> StringAmmunitionTypeDict
        {
            get
            {
                if (AmmunitionTypeEnumeration.stringAmmunitionTypeDict == null)
                {
                    AmmunitionTypeEnumeration.Instance.RefreshStaticData();
                }
                return AmmunitionTypeEnumeration.stringAmmunitionTypeDict;
            }
        }

        public override string ToJSON()
        {
            // ShowReadOnlyProperties tells the serializer to include read-only properties too.
            JSONParameters Params = new JSONParameters();
            Params.ShowReadOnlyProperties = true;
            return JSONSerializationUtility.ToJSON<AmmunitionTypeEnumeration>(this, Params);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AmmunitionTypeEnumeration>(this, json);
        }
    }
}
