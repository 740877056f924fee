/*
 * Describes ammunition with heat and damage figures and two classifications, ammunition type and
 * ammo category. Each classification is held as a string ID and resolved lazily to a value object
 * from a data-driven enumeration. Older data carry the legacy enums Type and Category instead.
 * UpgradeToDataDrivenEnums copies their names into the IDs while the IDs are unset, and Size,
 * Save, Load, ToJSON and FromJSON each call it before using the IDs. The binary stream carries the
 * two IDs and six numbers, but not the description.
 */
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
    public class AmmunitionDef : ISaveable, IJsonTemplated
    {       
        // For serialization
        public AmmunitionDef() : base() { }

        [JsonSerialized]
        protected string ammunitionTypeID = AmmunitionTypeEnumeration.INVALID_DEFAULT_ID;
        /// <summary>
        /// Cache of the value last resolved from ammunitionTypeID.
        /// </summary>
        private AmmunitionTypeValue ammunitionTypeValue;

        public DescriptionDef Description { get; private set; }  

        [JsonSerialized]
        protected AmmunitionType Type { get; private set; }

        /// <summary>
        /// Fills an empty ID from the legacy Type first. It then re-resolves the cached value
        /// whenever the cache is missing or its Name differs from the ID, so changing the ID alone
        /// changes what this returns.
        /// </summary>
        public AmmunitionTypeValue AmmunitionTypeValue
        {
            get
            {
                if (string.IsNullOrEmpty(ammunitionTypeID))
                {
                    UpgradeToDataDrivenEnums();
                }

                if (ammunitionTypeValue == null || ammunitionTypeValue.Name != ammunitionTypeID)
                {
                    ammunitionTypeValue = AmmunitionTypeEnumeration.GetAmmunitionTypeByName(ammunitionTypeID);
                }
                return ammunitionTypeValue;
            }
            
            // Keeps the ID in step with the value by taking its Name, so the value must not be
            // null.
            private set 
            {
                this.ammunitionTypeValue = value;
                this.ammunitionTypeID = this.ammunitionTypeValue.Name;    
            }
        }

        [JsonSerialized]
        protected string ammoCategoryID = AmmoCategoryEnumeration.INVALID_DEFAULT_ID;
        private AmmoCategoryValue ammoCategoryValue;

        /// <summary>
        /// The legacy category is read only by UpgradeToDataDrivenEnums, while ammoCategoryID still
        /// holds the invalid marker.
        /// </summary>
        [System.Obsolete("Use AmmoCategoryValue instead")]
        [JsonSerialized]
        protected AmmoCategory Category { get; private set; }

        /// <summary>
        /// Follows the same lazy pattern as AmmunitionTypeValue, except the upgrade is triggered by
        /// the INVALID_DEFAULT_ID marker instead of an empty string.
        /// </summary>
        public AmmoCategoryValue AmmoCategoryValue
        {
            get
            {
                if (ammoCategoryID == AmmoCategoryEnumeration.INVALID_DEFAULT_ID)
                {
                    UpgradeToDataDrivenEnums();
                }

                if (this.ammoCategoryValue == null || this.ammoCategoryValue.Name != this.ammoCategoryID)
                {
                    this.ammoCategoryValue = AmmoCategoryEnumeration.GetAmmoCategoryByName(this.ammoCategoryID);
                }

                return this.ammoCategoryValue;
            }

            private set
            {
                this.ammoCategoryValue = value;
                this.ammoCategoryID = this.ammoCategoryValue.Name;
            }
        }

        public int HeatGenerated { get; private set; }

        public float HeatGeneratedModifier { get; private set; }

        public int BaseDamage { get; private set; }

        public float ArmorDamageModifier { get; private set; }

        public float ISDamageModifier { get; private set; }

        public float CriticalDamageModifier { get; private set; }


        /// <summary>
        /// The category goes through its property setter, so ammoCategoryID takes the value's Name.
        /// The type ID is stored exactly as given.
        /// </summary>
        public AmmunitionDef(DescriptionDef description, string ammunitionTypeID, AmmoCategoryValue ammoCategoryType, int heat, float heatMod, int damage, float armorMod, float isMod, float critMod)
        {
            Description = description;
            this.ammunitionTypeID = ammunitionTypeID;
            this.AmmoCategoryValue = ammoCategoryType;
            HeatGenerated = heat;
            HeatGeneratedModifier = heatMod;
            BaseDamage = damage;
            ArmorDamageModifier = armorMod;
            ISDamageModifier = isMod;
            CriticalDamageModifier = critMod;
        }

        /// <summary>
        /// Counts the two ID strings, two INTs and four FLOATs (one FLOAT is added in the return),
        /// matching the eight fields Save writes. Upgrading first makes the ID lengths match what
        /// Save will write.
        /// </summary>
        public int Size()
       {
            UpgradeToDataDrivenEnums();

            int size = 0;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(ammunitionTypeID);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(ammoCategoryID);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            return ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // Upgrades first so data holding only the legacy enums are written as IDs.
            this.UpgradeToDataDrivenEnums();

            stream.PutString(this.ammunitionTypeID);
            stream.PutString(this.ammoCategoryID);
            stream.PutInt(this.HeatGenerated);
            stream.PutFloat(this.HeatGeneratedModifier);
            stream.PutInt(this.BaseDamage);
            stream.PutFloat(this.ArmorDamageModifier);
            stream.PutFloat(this.ISDamageModifier);
            stream.PutFloat(this.CriticalDamageModifier);
                    
        }

        /// <summary>
        /// Reads in Save's order. The trailing upgrade changes only an ID that came back in its
        /// unset state.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            this.ammunitionTypeID = stream.GetString();
            this.ammoCategoryID = stream.GetString();
            this.HeatGenerated = stream.GetInt();
            this.HeatGeneratedModifier = stream.GetFloat();
            this.BaseDamage = stream.GetInt();
            this.ArmorDamageModifier = stream.GetFloat();
            this.ISDamageModifier = stream.GetFloat();
            this.CriticalDamageModifier = stream.GetFloat();

            this.UpgradeToDataDrivenEnums();
        }

        public void LoadComplete()
        {
        }

        // JSON loading
        public string ToJSON()
        {
            UpgradeToDataDrivenEnums();

            return JSONSerializationUtility.ToJSON<AmmunitionDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AmmunitionDef>(this, json);

            UpgradeToDataDrivenEnums();
        }

        /// <summary>
        /// Each ID is overwritten only in its unset state: empty for the type, the
        /// INVALID_DEFAULT_ID marker for the category. IDs that are already filled are left alone,
        /// so repeated calls change nothing further.
        /// </summary>
        private void UpgradeToDataDrivenEnums()
        {
            if (string.IsNullOrEmpty(this.ammunitionTypeID))
            {
                this.ammunitionTypeID = this.Type.ToString();
            }

            if (this.ammoCategoryID == AmmoCategoryEnumeration.INVALID_DEFAULT_ID)
            {
                this.ammoCategoryID = this.Category.ToString();
            }
        }

        // JSON Template Generation
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<AmmunitionDef>(new AmmunitionDef());
        }

        public override string ToString()
        {
            // Reading AmmoCategoryValue here may run the upgrade and resolve the category.
            return string.Format("[AmmunitionDef: Description={0},\nAmmunitionType={1}, Weapon={2}, HeatGenerated={3}, HeatGeneratedModifier={4}, BaseDamage={5}, ArmorDamageModifier={6}, ISDamageModifier={7}, CriticalDamageModifier={8}]", Description, ammunitionTypeID, AmmoCategoryValue.Name,HeatGenerated, HeatGeneratedModifier, BaseDamage, ArmorDamageModifier, ISDamageModifier, CriticalDamageModifier);
        }
    }
}
