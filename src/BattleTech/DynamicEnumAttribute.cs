/*
 * A Unity property attribute that is built for one enum type name. On construction it reads that
 * type's rows from the metadata database. It keeps them as parallel name and ID arrays, plus maps
 * in both directions.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.Data;

namespace BattleTech
{
    public class DynamicEnumAttribute : PropertyAttribute
    {
        public DynamicEnumAttribute(string enumType)
        {
            MetadataDatabase mdd = MetadataDatabase.Instance;
            this.NameToIntDict = new Dictionary<string, int>();
            this.IntToNameDict = new Dictionary<int, string>();

            List<string> nameList = new List<string>();
            List<int> intList = new List<int>();
            // The arrays keep every row in query order, so a duplicated name or ID appears twice
            // there; the maps keep only the last row for each key.
            foreach (EnumValue_MDD enumValue in Enums_MDDExtensions.SelectEnumValueListByEnumType(mdd, enumType))
            {
                nameList.Add(enumValue.Name);
                intList.Add((int)enumValue.EnumValueID);
                this.NameToIntDict[enumValue.Name] = (int)enumValue.EnumValueID;
                this.IntToNameDict[(int)enumValue.EnumValueID] = enumValue.Name;
            }
            this.NameList = nameList.ToArray();
            this.IntList = intList.ToArray();
        }

        public Dictionary<string, int> NameToIntDict { get; private set; }
        public Dictionary<int, string> IntToNameDict { get; private set; }

        public string[] NameList { get; private set; }
        public int[] IntList { get; private set; }
    }
}
