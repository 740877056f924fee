/*
 * Manages the weapon category enumeration as a lazily created singleton with a static list and
 * dictionaries keyed by ID and by name. RefreshStaticData rebuilds all three together from every
 * weapon category row the first time any of them is read. The fixed getters look up hard-coded IDs
 * through GetWeaponCategoryByID. Unlike the faction lookups, an unknown name or ID is logged and
 * answered with null, so callers must check the result. Loading from file goes through the base
 * UpdateDatabaseFromFile, which calls the override here to store each value's category row.
 */
using System.Collections.Generic;
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
    public class WeaponCategoryEnumeration : Enumeration<WeaponCategoryValue>, IJsonTemplated
    {
        [JsonIgnore]
        public const string TypeName = "WeaponCategory";

        [JsonIgnore] 
        public static readonly ILog logger = Logger.GetLogger("Generic");

        [JsonIgnore]
        public static readonly string INVALID_DEFAULT_ID = string.Empty;

        /// <summary>
        /// Static caches shared by every instance; each stays null until its first read.
        /// </summary>
        protected static WeaponCategoryEnumeration instance = null;
        protected static List<WeaponCategoryValue> weaponCategoryList = null;
        protected static Dictionary<int, WeaponCategoryValue> intWeaponCategoryDict = null;
        /// <summary>
        /// Keyed by Name; a later category with the same Name replaces an earlier one.
        /// </summary>
        protected static Dictionary<string, WeaponCategoryValue> stringWeaponCategoryDict = null;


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
            return BuildEnumFilePath("WeaponCategory.json");
        }


        #region Static WeaponCategory Values

        /// <summary>
        /// This getter and those below return null, after a logged error, when their ID has no row.
        /// </summary>
        public static WeaponCategoryValue GetNotSetValue()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(0);
        }

        public static WeaponCategoryValue GetBallistic()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(1);
        }

        public static WeaponCategoryValue GetEnergy()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(2);
        }

        public static WeaponCategoryValue GetMissile()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(3);
        }

        public static WeaponCategoryValue GetSupport()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(4);
        }

        public static WeaponCategoryValue GetAMS()
        {
            return WeaponCategoryEnumeration.GetWeaponCategoryByID(5);
        }

        #endregion


        #region MetadataDatabase

        /// <summary>
        /// The base GenerateJSONTemplate serializes this empty instance, since this class does not
        /// override it.
        /// </summary>
        public override Enumeration<WeaponCategoryValue> CreateEmptyEnumeration()
        {
            return new WeaponCategoryEnumeration();
        }

        public override WeaponCategoryValue CreateEnumValueFromDatabase(MetadataDatabase mdd, EnumValue_MDD enumValueRow)
        {
            // Needs a weapon category row under the same ID as the enum row.
            WeaponCategory_MDD weaponCategoryRow = mdd.SelectWeaponCategoryByID((int)enumValueRow.EnumValueID);
            return new WeaponCategoryValue(enumValueRow, weaponCategoryRow);
        }

        protected override void UpdateDatabaseFromEnumValue(MetadataDatabase mdd, WeaponCategoryValue enumValue)
        {
            base.UpdateDatabaseFromEnumValue(mdd, enumValue);
            // The generic enum row is written first, then the category-specific row.
            mdd.InsertOrUpdateWeaponCategoryValue(enumValue);
        }

        #endregion


        #region Static Data

        public static WeaponCategoryEnumeration Instance 
        {
            get
            { 
                // Created empty on first use; no data loads until a static property or
                // RefreshStaticData is used.
                if (WeaponCategoryEnumeration.instance == null)
                {
                    WeaponCategoryEnumeration.instance = new WeaponCategoryEnumeration();
                }

                return WeaponCategoryEnumeration.instance;
            }
        }

        public static List<WeaponCategoryValue> WeaponCategoryList
        {
            get 
            { 
                if (weaponCategoryList == null)
                {
                    // If any of the three caches is null, all three are rebuilt together.
                    Instance.RefreshStaticData();
                }

                return weaponCategoryList; 
            }
        }

        protected static Dictionary<int, WeaponCategoryValue> IntWeaponCategoryDict
        {
            get 
            { 
                if (WeaponCategoryEnumeration.intWeaponCategoryDict == null)
                {
                    Instance.RefreshStaticData();
                }

                return WeaponCategoryEnumeration.intWeaponCategoryDict; 
            }
        }

        protected static Dictionary<string, WeaponCategoryValue> StringWeaponCategoryDict
        {
            get 
            { 
                if (WeaponCategoryEnumeration.stringWeaponCategoryDict == null)
                {
                    Instance.RefreshStaticData();
                }

                return WeaponCategoryEnumeration.stringWeaponCategoryDict; 
            }
        }

        #endregion


        #region Static Functions

        public override void RefreshStaticData()
        {
            // New containers are built on each call, so earlier references keep the old data.
            weaponCategoryList = new List<WeaponCategoryValue>();
            stringWeaponCategoryDict = new Dictionary<string, WeaponCategoryValue>();
            intWeaponCategoryDict = new Dictionary<int, WeaponCategoryValue>();

            MetadataDatabase mdd = MetadataDatabase.Instance;
            WeaponCategoryEnumeration.stringWeaponCategoryDict = new Dictionary<string, WeaponCategoryValue>();
            // Rows come from the category table rather than from the enum-type query, and each
            // value is built through the singleton; for example, a row with ID 3 ends up under key
            // 3 in the ID dictionary and under its Name in the name dictionary.
            List<WeaponCategory_MDD> weaponCategoryRowList = mdd.SelectAllWeaponCategories();
            for (int i = 0; i < weaponCategoryRowList.Count; ++i)
            {
                WeaponCategory_MDD weaponCategoryRow = weaponCategoryRowList[i];
                WeaponCategoryValue enumValue = Instance.CreateEnumValueFromDatabase(mdd, weaponCategoryRow.EnumValueRow);
                WeaponCategoryEnumeration.weaponCategoryList.Add(enumValue);
                stringWeaponCategoryDict[enumValue.Name] = enumValue;
                // A repeated ID overwrites the earlier dictionary entry, while the list keeps both
                // values.
                intWeaponCategoryDict[(int)enumValue.WeaponCategoryID] = enumValue;
            }
        }

        public static WeaponCategoryValue GetWeaponCategoryByName(string name)
        {
            // A null name throws from ContainsKey; an unknown name is logged and answered with
            // null.
            if (WeaponCategoryEnumeration.StringWeaponCategoryDict.ContainsKey(name))
            {
                return StringWeaponCategoryDict[name];
            }

            WeaponCategoryEnumeration.logger.LogError(string.Format("WeaponCategoryEnumeration - Invalid WeaponCategory Name: [{0}]", name));
            return null;
        }

        public static WeaponCategoryValue GetWeaponCategoryByID(int weaponCategoryID)
        {
            // An unknown ID is logged and answered with null; for example, GetAMS yields null when
            // no row has ID 5.
            if (WeaponCategoryEnumeration.IntWeaponCategoryDict.ContainsKey(weaponCategoryID))
            {
                return IntWeaponCategoryDict[weaponCategoryID];
            }

            WeaponCategoryEnumeration.logger.LogError(string.Format("WeaponCategoryEnumeration - Invalid WeaponCategory ID: [{0}]", weaponCategoryID));
            return null;
        }

        #endregion


        #region Serialization

        public override string ToJSON()
        {
            JSONParameters jSONParameters = new JSONParameters();
            // ShowReadOnlyProperties makes fastJSON also write get-only properties, which the
            // default parameters leave out.
            jSONParameters.ShowReadOnlyProperties = true;

            return JSONSerializationUtility.ToJSON<WeaponCategoryEnumeration>(this, jSONParameters);
        }

        public override void FromJSON(string json)
        {
            // Typed as WeaponCategoryEnumeration so that the serializer maps the fields of this
            // class.
            JSONSerializationUtility.FromJSON<WeaponCategoryEnumeration>(this, json);
        }

        #endregion
    }
}
