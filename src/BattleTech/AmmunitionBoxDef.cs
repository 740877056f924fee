/*
 * Describes an ammunition box component that stores its ammunition only as an ID and resolves the
 * AmmunitionDef on demand. The resolved Ammo is kept out of JSON and stays null until refreshAmmo
 * looks it up in a DataManager. refreshAmmo must run again whenever AmmoID changes. Both
 * constructors and FromJSON set the component subtype to Ammunition.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using fastJSON;
using UnityEngine;

namespace BattleTech
{
    public class AmmunitionBoxDef : MechComponentDef, IJsonTemplated
    {
        private string ammoID;

        public string AmmoID { get { return this.ammoID;  } set { this.ammoID = value;  } }

        /// <summary>
        /// Filled only by refreshAmmo.
        /// </summary>
        [JsonIgnore]
        public AmmunitionDef Ammo { get; private set; }

        public int Capacity { get; private set; }

        /// <summary>
        /// Only the ammo's ID is kept from the Ammo argument, and a null Ammo leaves AmmoID null.
        /// Ammo itself is not assigned, so refreshAmmo is still needed before Ammo is read.
        /// </summary>
        public AmmunitionBoxDef(DescriptionDef description, string BonusValueA, string BonusValueB, int inventorySize, float tonnage, ChassisLocations allowedLocations, ChassisLocations disallowedLocations, AmmunitionDef Ammo, int Capacity, EffectData[] effectData, TagSet componentTags) 
            : base(ComponentType.AmmunitionBox, MechComponentType.Ammunition, effectData, componentTags, description, BonusValueA, BonusValueB, "", inventorySize, tonnage, allowedLocations, disallowedLocations, false)
        {
            this.AmmoID = (Ammo == null ? null : Ammo.Description.Id);
            this.Capacity = Capacity;
            this.ComponentSubType = MechComponentType.Ammunition;
        }

        /// <summary>
        /// Default used for the JSON template: no description, inventory size 1, zero tonnage,
        /// allowed in every location and disallowed in none.
        /// </summary>
        public AmmunitionBoxDef() : base(ComponentType.AmmunitionBox, MechComponentType.Ammunition, new EffectData[0], new TagSet(), null, "", "", "", 1, 0f, ChassisLocations.All, ChassisLocations.None, false)
        {
        }

        /// <summary>
        /// With a null manager it logs an error and returns, leaving both dataManager and Ammo as
        /// they were.
        /// </summary>
        public void refreshAmmo(DataManager dataManager)
        {
            if (dataManager == null)
            {
                UnityEngine.Debug.LogError("AmmoBoxDef.RefreshAmmo received a null dataManager!");
                return;
            }
            this.dataManager = dataManager;
            // Needs to be refreshed any time the AmmoID changes.
            this.Ammo = dataManager.AmmoDefs.Get(this.AmmoID);
        }

        public override string ToString()
        {
            // An unresolved Ammo prints as an empty string.
            return base.ToString() + string.Format("\n[AmmunitionBoxDef: Ammo={0},\nCapacity={1}]", (this.Ammo == null ? "" : this.Ammo.ToString()), this.Capacity);
        }

        // Json deserialization
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AmmunitionBoxDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AmmunitionBoxDef>(this, json);
            // Reapplied after reading JSON so the subtype is Ammunition whatever the text held.
            this.ComponentSubType = MechComponentType.Ammunition;
        }

        // JSON Template Generation
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<AmmunitionBoxDef>(new AmmunitionBoxDef());
        }
    }
}
