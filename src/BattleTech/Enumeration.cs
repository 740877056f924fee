/*
 * Holds the list of values for one enumeration type, which can be filled from a JSON file in the
 * streaming assets enum folder or from the metadata database. CachedEnumerationValueList loads
 * from the database on first read, and both enumerators walk that cached list.
 * UpdateDatabaseFromFile reads the file into the list and writes each value through the
 * overridable UpdateDatabaseFromEnumValue. It then calls RefreshStaticData before saving the
 * in-memory database to disk. Subclasses supply the type string, file path, empty instance,
 * per-row construction and static data refresh.
 */
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BattleTech
{
    public abstract class Enumeration<EnumValueType>
        : IJsonTemplated, IEnumerable<EnumValueType>, IEnumerable
                                                        where EnumValueType : EnumValue, new()
    {
        /// <summary>
        /// Filled by JSON deserialization in UpdateEnumValueListFromFile or by database reads; it
        /// stays null until one of those runs.
        /// </summary>
        [JsonSerialized]
        List<EnumValueType> enumerationValueList;
        [JsonIgnore]
        public List<EnumValueType> CachedEnumerationValueList
        {
            get
            {
                // A null list triggers a database load, so the first read needs
                // MetadataDatabase.Instance to be usable; an empty list is returned as is and
                // never reloads.
                if (enumerationValueList == null)
                {
                    UpdateEnumValueListFromDatabase();
                }

                return enumerationValueList;
            }
        }


        public static string BuildEnumFilePath(string enumFileName)
        {
            // Joins the streaming assets root with a relative path; for example, "Faction.json"
            // becomes the streaming assets folder followed by data/enums/Faction.json.
            return Path.Combine(Application.streamingAssetsPath, "data/enums/" + enumFileName);
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return CachedEnumerationValueList.GetEnumerator();
        }

        public IEnumerator<EnumValueType> GetEnumerator()
        {
            return CachedEnumerationValueList.GetEnumerator();
        }


        #region MetadataDatabase

        public abstract string GetEnumType();
        public abstract string GetEnumFilePath();

        public abstract Enumeration<EnumValueType> CreateEmptyEnumeration();

        public abstract EnumValueType CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValue_MDD);

        public abstract void RefreshStaticData();

        public virtual List<EnumValueType> UpdateEnumValueListFromFile()
        {
            // The list is reset before parsing, so the result holds only the file's entries, which
            // FromJSON fills through the JsonSerialized field.
            enumerationValueList = new List<EnumValueType>();
            String json = File.ReadAllText(GetEnumFilePath());
            FromJSON(json);

            return enumerationValueList;
        }

        public void SaveEnumerationToFile()
        {
            string json = ToJSON();
            // Overwrites the enumeration file with the current serialized state of this object.
            File.WriteAllText(GetEnumFilePath(), json);
        }

        public virtual List<EnumValueType> UpdateEnumValueListFromDatabase()
        {
            String enumType = GetEnumType();
            MetadataDatabase mdd = MetadataDatabase.Instance;
            // Replaces the list, so each call rebuilds it from this type's rows in the order the
            // database returns them.
            enumerationValueList = new List<EnumValueType>();

            List<EnumValue_MDD> enumValue_MDDs = mdd.SelectEnumValueListByEnumType(enumType);
            for (int i = 0; i < enumValue_MDDs.Count; i++)
            {
                EnumValue_MDD enumValue_MDD = enumValue_MDDs[i];
                EnumValueType enumValue = CreateEnumValueFromDatabase(mdd, enumValue_MDD);
                enumerationValueList.Add(enumValue);
            }

            return enumerationValueList;
        }

        public virtual void UpdateDatabaseFromFile()
        {
            UpdateEnumValueListFromFile();

            // Tracks the first value seen for each ID so that duplicate IDs in the file are
            // logged; a duplicate is still written to the database after the log.
            Dictionary<int, EnumValueType> idToEnumValueDict = new Dictionary<int, EnumValueType>();
            MetadataDatabase mdd = MetadataDatabase.Instance;
            for (int i = 0; i < enumerationValueList.Count; i++)
            {
                EnumValueType enumValue = enumerationValueList[i];
                // Errors are caught per value, so one bad entry is logged and the loop moves on to
                // the next.
                try
                {
                    if (idToEnumValueDict.ContainsKey(enumValue.ID))
                    {
                        Debug.LogError(string.Format("File [{0}] contains multiple entries for EnumVal1 [{1}] - EnumVal2 [{2}]", GetEnumFilePath(), idToEnumValueDict[enumValue.ID].ToString(), enumValue.ToString()));
                    }
                    else
                    {
                        idToEnumValueDict[enumValue.ID] = enumValue;
                    }

                    UpdateDatabaseFromEnumValue(mdd, enumValue);
                }
                catch (Exception e)
                {
                    Debug.LogError(string.Format("Error processing enumValue[{0}]\r\n{1}", enumValue.Name, e.ToString()));
                }
            }

            // Static caches are rebuilt only after every value is written, and then the database
            // is persisted.
            RefreshStaticData();
            mdd.WriteInMemoryDBToDisk();
        }

        protected virtual void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, EnumValueType enumValue)
        {
            // The overrides in FactionEnumeration and WeaponCategoryEnumeration call this first
            // and then write their own type-specific rows.
            mdd.InsertOrUpdateEnumValue(enumValue);
        }

        #endregion


        #region Serialization

        public virtual string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public virtual void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public virtual string GenerateJSONTemplate()
        {
            // Serializes a fresh empty instance from the subclass, giving the default shape of the
            // file.
            return JSONSerializationUtility.ToJSON(CreateEmptyEnumeration());
        }

        #endregion
    }
}
