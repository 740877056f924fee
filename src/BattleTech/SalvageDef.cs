using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Salvage offered after combat. Members marked SaveGame are persisted in save games.
    /// </summary>
    [SerializableContract("SalvageDef")]
    public class SalvageDef : IJsonTemplated, IGuid
    {
        public enum SalvageType
        {
            COMPONENT = 1,
            MECH_PART = 2,
            CHASSIS = 3
        }

        /// <summary>
        /// The GUID is the same unique identifier we use for all other defs.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        /// <summary>
        /// The type of salvage that you expect this to give
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public SalvageDef.SalvageType Type;

        /// <summary>
        /// The type of salvage that you expect this to give, based on the ComponentType rather than 
        /// the MechComponentDef.ComponentType. This allows us to give ammo boxes back which
        /// pull ammo from everywhere, not just the localized mech def
        /// Use this type if you need to determine whether the salvage is an ammo box, or weapon, or ...
        /// It is a duplicate of the type on MechComponentDef.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public ComponentType ComponentType;

        /// <summary>
        /// Force this salvage piece to have one of these chassis locations. Screen will override
        /// the display of the widget to show this location as highlighted or destroyed.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<ChassisLocations> ChassisLocations = new List<ChassisLocations>();

        /// <summary>
        /// Allows a chassis to show up on the inventory with custom structure values registered.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<float> ChassisStructure = new List<float>();

        /// <summary>
        /// The description which is tied to a single salvage option.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public DescriptionDef Description;

        /// <summary>
        /// The number of units you would get if this is a component.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Count;

        /// <summary>
        /// If a guaranteed salvage is being rolled, it will always be added, ignoring the
        /// wonkiness of the potentialsalvage system.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool Guaranteed;

        /// <summary>
        /// True if the salvage being recovered is damaged (uses mech def modification at the end of combat).
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool Damaged;

        /// <summary>
        /// The reward ID set by the encounter contract. This allows us to reuse targets of indirections in
        /// order to get indicators of damages and missing pieces from encounters, but to use the reward ID
        /// for any tracking or display purposes.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RewardID;

        /// <summary>
        /// A static reference set by the encounter that guarantees screen of a salvage window uses the correct
        /// mech.
        /// </summary>
        public MechComponentDef MechComponentDef;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int Weight;

        public SalvageDef()
        {
        }

        /// <summary>
        /// The chassis location and structure lists are copied, so edits to them do not reach the
        /// original. GUID is not copied; the copy needs SetGuid.
        /// </summary>
        public SalvageDef(SalvageDef original)
        {
            this.Type = original.Type;
            this.ComponentType = original.ComponentType;
            this.Description = original.Description;
            this.Count = original.Count;
            this.Guaranteed = original.Guaranteed;
            this.Damaged = original.Damaged;
            this.ChassisLocations = new List<BattleTech.ChassisLocations>(original.ChassisLocations);
            this.ChassisStructure = new List<float>(original.ChassisStructure);
            this.Weight = original.Weight;
            this.RewardID = original.RewardID;
            this.MechComponentDef = original.MechComponentDef;
        }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        [System.Obsolete("For the purposes of AAR we're going to be creating an inventory widget that uses the SalvageDef not MechComponentRef. Once made, delete this")]
        public MechComponentRef ToMechComponentRef()
        {
            // Only salvage backed by a component def can become a ref. The ref always takes
            // RewardID as its ID, with MechPart type and All locations, whatever the actual
            // component is.
            if (this.MechComponentDef == null)
            {
                return null;
            }

            MechComponentRef temp = new MechComponentRef(this.RewardID, "", BattleTech.ComponentType.MechPart, BattleTech.ChassisLocations.All, -1, ComponentDamageLevel.Functional, false);
            temp.SetComponentDef(this.MechComponentDef);
            return temp;
        }

        /// <summary>
        /// Higher values mean more significant salvage: mech parts 4, weapons 3, heat sinks, jump
        /// jets and upgrades 2, ammo 1, anything else 0. The ranking uses ComponentType, not Type,
        /// so CHASSIS salvage built by ShopDefItem (ComponentType MechPart) also ranks 4.
        /// </summary>
        public int GetSalvageSortVal()
        {
            int typeSortValue = 0;
            switch (this.ComponentType)
            {
                case BattleTech.ComponentType.Weapon:
                    typeSortValue = 3;
                    break;
                case BattleTech.ComponentType.MechPart:
                    typeSortValue = 4;
                    break;
                case BattleTech.ComponentType.HeatSink:
                case BattleTech.ComponentType.JumpJet:
                case BattleTech.ComponentType.Upgrade:
                    typeSortValue = 2;
                    break;
                case BattleTech.ComponentType.AmmunitionBox:
                    typeSortValue = 1;
                    break;
            }

            return typeSortValue;
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SalvageDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            throw new System.NotImplementedException();
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SalvageDef>(this);
        }
    }
}
