/*
 * Holds the contract-type enum values read from the metadata database and serves them as a list,
 * by name, or by int or long ID. The lazy static getters share one RefreshStaticData, which builds
 * each ContractTypeValue directly from the contract-type row and its attached enum row. A name
 * lookup that misses falls back to parsing the name as a number and looking it up by ID, so
 * callers can pass either form. UpdateDatabaseFromEnumValue runs the base update and then inserts
 * or updates the contract-type row.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using BattleTech.Data;
using Harmony;

namespace BattleTech
{
    public class ContractTypeEnumeration : Enumeration<ContractTypeValue>, IJsonTemplated
    {
        [JsonIgnore]
        public const string TypeName = "ContractType";
        [JsonIgnore]
        public static readonly ILog logger = Logger.GetLogger("Generic", LogLevel.Log);
        [JsonIgnore]
        public static readonly string INVALID_DEFAULT_STRING_ID = string.Empty;
        [JsonIgnore]
        public const int INVALID_DEFAULT_INT_ID = -1;
        /// <summary>
        /// ContractTypeValue.IsInvalidUnsetRow compares its ID against this, so an ID of 0 marks
        /// the unset row.
        /// </summary>
        [JsonIgnore]
        public const int INVALID_UNSET = 0;

        [JsonIgnore]
        public const Int32 SimpleBattle = 3;

        public override string GetEnumType()
        {
            return ContractTypeEnumeration.TypeName;
        }

        public override string GetEnumFilePath()
        {
            return ContractTypeEnumeration.StaticGetEnumFilePath();
        }

        public static string StaticGetEnumFilePath()
        {
            return ContractTypeEnumeration.BuildEnumFilePath("ContractType.json");
        }

        public override Enumeration<ContractTypeValue> CreateEmptyEnumeration()
        {
            return new ContractTypeEnumeration();
        }

        public override ContractTypeValue CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValueRow)
        {
            // Looks up the contract-type row by EnumValueID cast to int and pairs it with the
            // given enum row.
            ContractType_MDD contractTypeRow = Enums_MDDExtensions.SelectContractTypeByID(mdd, (int)enumValueRow.EnumValueID);
            return new ContractTypeValue(enumValueRow, contractTypeRow);
        }

        protected override void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, ContractTypeValue enumValue)
        {
            base.UpdateDatabaseFromEnumValue(mdd, enumValue);
            Enums_MDDExtensions.InsertOrUpdateContractTypeValue(mdd, enumValue);
        }

        /// <summary>
        /// Created on the first read and reused; the getters below call RefreshStaticData through
        /// it.
        /// </summary>
        protected static ContractTypeEnumeration instance = null;
        public static ContractTypeEnumeration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ContractTypeEnumeration();
                }
                return instance;
            }
        }

        /// <summary>
        /// Null until the first refresh. Any of the three getters that finds its own field null
        /// rebuilds all three.
        /// </summary>
        protected static List<ContractTypeValue> contractTypeValueList = null;
        public static List<ContractTypeValue> ContractTypeValueList
        {
            get
            {
                if (ContractTypeEnumeration.contractTypeValueList == null)
                {
                    ContractTypeEnumeration.Instance.RefreshStaticData();
                }
                return ContractTypeEnumeration.contractTypeValueList;
            }
        }

        protected static Dictionary<int, ContractTypeValue> intContractTypeDict = null;
        protected static Dictionary<int, ContractTypeValue> IntContractTypeDict
        {
            get
            {
                if (ContractTypeEnumeration.intContractTypeDict == null)
                {
                    ContractTypeEnumeration.Instance.RefreshStaticData();
                }
                return ContractTypeEnumeration.intContractTypeDict;
            }
        }

        protected static Dictionary<string, ContractTypeValue> stringContractTypeDict = null;
        protected static Dictionary<string, ContractTypeValue> StringContractTypeDict
        {
            get
            {
                if (ContractTypeEnumeration.stringContractTypeDict == null)
                {
                    ContractTypeEnumeration.Instance.RefreshStaticData();
                }
                return ContractTypeEnumeration.stringContractTypeDict;
            }
        }

        /// <summary>
        /// Assigns new collections before filling them, so a list or map returned earlier keeps its
        /// old contents. When names or IDs repeat, the list keeps every entry, but the later row
        /// wins in each map.
        /// </summary>
        public override void RefreshStaticData()
        {
            ContractTypeEnumeration.contractTypeValueList = new List<ContractTypeValue>();
            ContractTypeEnumeration.stringContractTypeDict = new Dictionary<string, ContractTypeValue>();
            ContractTypeEnumeration.intContractTypeDict = new Dictionary<int, ContractTypeValue>();

            MetadataDatabase mdd = MetadataDatabase.Instance;
            List<ContractType_MDD> contractTypeRows = Enums_MDDExtensions.SelectAllContractTypes(mdd);
            for (int i = 0; i < contractTypeRows.Count; i++)
            {
                ContractType_MDD contractTypeRow = contractTypeRows[i];

                // Builds the value straight from the row already in hand, so no extra per-row
                // query is made, unlike the ammo-category refresh.
                ContractTypeValue contractTypeValue = new ContractTypeValue(contractTypeRow.EnumValueRow, contractTypeRow);
                ContractTypeEnumeration.contractTypeValueList.Add(contractTypeValue);
                ContractTypeEnumeration.stringContractTypeDict[contractTypeValue.Name] = contractTypeValue;
                ContractTypeEnumeration.intContractTypeDict[contractTypeValue.ID] = contractTypeValue;
            }
        }

        /// <summary>
        /// Tries an exact, case-sensitive name match first. On a miss, a numeric string is retried
        /// as an ID. For example, "3" that is not itself a name parses to 3 and returns
        /// GetContractTypeByInt(3); if 3 is unknown, that logs the ID error rather than the name
        /// error. A non-numeric miss logs and returns null. A null name makes ContainsKey throw.
        /// </summary>
        public static ContractTypeValue GetContractTypeByName(string name)
        {
            if (ContractTypeEnumeration.StringContractTypeDict.ContainsKey(name))
            {
                return ContractTypeEnumeration.StringContractTypeDict[name];
            }
            Int32 convertedID = 0;
            if (int.TryParse(name, out convertedID))
            {
                return GetContractTypeByInt(convertedID);
            }

            ContractTypeEnumeration.logger.LogError($"ContractTypeEnumeration - Invalid ContractType Name: [{name}]");
            return null;
        }

        /// <summary>
        /// An unknown ID logs an error and returns null; reading IntContractTypeDict may trigger
        /// the first refresh.
        /// </summary>
        public static ContractTypeValue GetContractTypeByInt(int id)
        {
            if (ContractTypeEnumeration.IntContractTypeDict.ContainsKey(id))
            {
                return ContractTypeEnumeration.IntContractTypeDict[id];
            }
            ContractTypeEnumeration.logger.LogError($"ContractTypeEnumeration - Invalid ContractType ID: [{id}]");
            return null;
        }

        /// <summary>
        /// Narrows the long with an int cast and hands it to the int overload, so callers can pass
        /// long IDs directly.
        /// </summary>
        public static ContractTypeValue GetContractTypeByInt(long id)
        {
            return ContractTypeEnumeration.GetContractTypeByInt((int)id);
        }

        /// <summary>
        /// Appends "_Template" to the value's name, so a value named Foo yields Foo_Template; a
        /// null argument throws.
        /// </summary>
        public static string GetDefaultTemplateFilename(ContractTypeValue contractTypeValue)
        {
            return $"{contractTypeValue.Name}_Template";
        }

        public override string ToJSON()
        {
            // ShowReadOnlyProperties makes read-only properties part of the output.
            JSONParameters Params = new JSONParameters();
            Params.ShowReadOnlyProperties = true;
            return JSONSerializationUtility.ToJSON<ContractTypeEnumeration>(this, Params);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ContractTypeEnumeration>(this, json);
        }
    }
}
