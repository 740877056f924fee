/*
 * Describes one item offered in a shop and stored in save games, keyed by ID and ShopItemType.
 * Instances come from explicit values, from a copy of another item, or from an
 * ItemCollectionDef.Entry. ToSalvageDef looks the item's def up in the running game's DataManager
 * and writes the matching salvage fields into a caller-supplied SalvageDef. The sort value and the
 * component type mapping group items the same way SalvageDef.GetSalvageSortVal does.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Util;
using System;
using System.Linq;

namespace BattleTech
{
    [SerializableContract("ShopDefItem")]
    public class ShopDefItem : IJsonTemplated, IGuid
    {
        /// <summary>
        /// The MechDef.GUID to pull the BaseDescriptionDef from.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string ID { get; set; }

        /// <summary>
        /// The ItemType. Useful for pulling from the right DataManager list.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public ShopItemType Type { get; set; }

        /// <summary>
        /// The GUID is the same unique identifier we use for all other defs.
        /// </summary>
        public string GUID
        {
            // GUID has no storage of its own: it reads and writes ID, so SetGuid replaces the
            // item's ID.
            get
            {
                return this.ID;
            }
            private set
            {
                this.ID = value;
            }
        }

        /// <summary>
        /// How much to multiply the costs by when calculating for this item.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float DiscountModifier = 1.0f;

        /// <summary>
        /// The number of times this can be bought. -1 is infinite.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Count;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int Weight;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsInfinite;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool IsDamaged;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int SellCost;

        public ShopDefItem()
        {

        }

        /// <summary>
        /// Weight is not a parameter here, so it stays 0.
        /// </summary>
        public ShopDefItem(string ID, ShopItemType Type, float DiscountModifier, int Count, bool IsInfinite, bool IsDamaged, int SellCost)
        {
            this.ID = ID;
            this.Type = Type;
            this.DiscountModifier = DiscountModifier;
            this.Count = Count;
            this.IsInfinite = IsInfinite;
            this.IsDamaged = IsDamaged;
            this.SellCost = SellCost;
        }

        /// <summary>
        /// Only ID, Type, DiscountModifier, Weight and Count are copied. IsInfinite and IsDamaged
        /// start as false and SellCost as 0, whatever the source holds.
        /// </summary>
        public ShopDefItem(ShopDefItem item)
        {
            this.ID = item.ID;
            this.Type = item.Type;
            this.DiscountModifier = item.DiscountModifier;
            this.Weight = item.Weight;
            this.Count = item.Count;
        }

        public ShopDefItem(ItemCollectionDef.Entry entry)
        {
            this.ID = entry.ID;
            this.Type = entry.Type;

            // A count of zero or less marks the item infinite and leaves Count at 0. For example,
            // an entry count of -1 gives IsInfinite true and Count 0, while a count of 3 gives
            // Count 3 and IsInfinite false. The entry's Weight is not carried over.
            if(entry.Count <= 0)
            {
                this.IsInfinite = true;
            }
            else
            {
                this.Count = entry.Count;
            }
        }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        /// <summary>
        /// Reads the DataManager through the global game instance, so a loaded game is required.
        /// When the id is not found, or the Type has no case below, salvageDef is left untouched,
        /// and the caller cannot tell from the return value.
        /// </summary>
        public void ToSalvageDef(ref SalvageDef salvageDef)
        {
            DataManager dataManager = LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
            switch (this.Type)
            {
                case ShopItemType.Weapon:
                    {
                        string id = this.GUID;
                        WeaponDef weaponDef = null;
                        // Each case checks Exists before Get, so a missing def just leaves
                        // weaponDef null instead of reaching Get.
                        if (dataManager.WeaponDefs.Exists(id))
                        {
                            weaponDef = dataManager.WeaponDefs.Get(id);
                        }
                        if (weaponDef != null)
                        {
                            salvageDef.MechComponentDef = weaponDef;
                            salvageDef.Description = weaponDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.COMPONENT;
                            salvageDef.ComponentType = weaponDef.ComponentType;
                        }
                        break;
                    }
                case ShopItemType.MechPart:
                    {
                        string id = this.GUID;
                        MechDef mechDef = null;
                        if (dataManager.MechDefs.Exists(id))
                        {
                            mechDef = dataManager.MechDefs.Get(id);
                        }
                        if (mechDef != null)
                        {
                            MechDef chassisOnly = new MechDef(mechDef, null, true);
                            chassisOnly.Refresh();
                            // Mechs are not components, so any component def from an earlier fill
                            // is cleared; the description comes from the MechDef itself.
                            salvageDef.MechComponentDef = null;
                            salvageDef.Description = mechDef.Description;
                            // MechPart items become MECH_PART salvage, while whole Mech items
                            // below become CHASSIS; both use ComponentType.MechPart.
                            salvageDef.Type = SalvageDef.SalvageType.MECH_PART;
                            salvageDef.ComponentType = BattleTech.ComponentType.MechPart;
                        }
                        break;
                    }
                case ShopItemType.Mech:
                    {
                        // Mech items may be keyed by a chassis id, so every "chassisdef" substring
                        // is rewritten to find the MechDef. For example, "chassisdef_x" is looked
                        // up as "mechdef_x"; an id without that substring is used unchanged.
                        string id = this.GUID.Replace("chassisdef", "mechdef");
                        MechDef mechDef = null;
                        if (dataManager.MechDefs.Exists(id))
                        {
                            mechDef = dataManager.MechDefs.Get(id);
                        }
                        if (mechDef != null)
                        {
                            MechDef chassisOnly = new MechDef(mechDef, null, true);
                            chassisOnly.Refresh();
                            salvageDef.MechComponentDef = null;
                            salvageDef.Description = mechDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.CHASSIS;
                            salvageDef.ComponentType = BattleTech.ComponentType.MechPart;
                        }
                        break;
                    }
                case ShopItemType.JumpJet:
                    {
                        string id = this.GUID;
                        JumpJetDef jjDef = null;
                        if (dataManager.JumpJetDefs.Exists(id))
                        {
                            jjDef = dataManager.JumpJetDefs.Get(id);
                        }
                        if (jjDef != null)
                        {
                            salvageDef.MechComponentDef = jjDef;
                            salvageDef.Description = jjDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.COMPONENT;
                            salvageDef.ComponentType = jjDef.ComponentType;
                        }
                        break;
                    }
                case ShopItemType.Upgrade:
                    {
                        string id = this.GUID;
                        UpgradeDef upDef = null;
                        if (dataManager.UpgradeDefs.Exists(id))
                        {
                            upDef = dataManager.UpgradeDefs.Get(id);
                        }
                        if (upDef != null)
                        {
                            salvageDef.MechComponentDef = upDef;
                            salvageDef.Description = upDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.COMPONENT;
                            salvageDef.ComponentType = upDef.ComponentType;
                        }
                        break;
                    }
                case ShopItemType.HeatSink:
                    {
                        string id = this.GUID;
                        HeatSinkDef hsDef = null;
                        if (dataManager.HeatSinkDefs.Exists(id))
                        {
                            hsDef = dataManager.HeatSinkDefs.Get(id);
                        }
                        if (hsDef != null)
                        {
                            salvageDef.MechComponentDef = hsDef;
                            salvageDef.Description = hsDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.COMPONENT;
                            salvageDef.ComponentType = hsDef.ComponentType;
                        }
                        break;
                    }
                case ShopItemType.AmmunitionBox:
                    {
                        string id = this.GUID;
                        AmmunitionBoxDef boxDef = null;
                        if (dataManager.AmmoBoxDefs.Exists(id))
                        {
                            boxDef = dataManager.AmmoBoxDefs.Get(id);
                        }
                        if (boxDef != null)
                        {
                            salvageDef.MechComponentDef = boxDef;
                            salvageDef.Description = boxDef.Description;
                            salvageDef.Type = SalvageDef.SalvageType.COMPONENT;
                            salvageDef.ComponentType = boxDef.ComponentType;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Uses the same ranking as SalvageDef.GetSalvageSortVal: Mech and MechPart 4, Weapon 3,
        /// HeatSink, JumpJet and Upgrade 2, AmmunitionBox 1, and any other type 0.
        /// </summary>
        public int GetShopDefSortVal()
        {
            int typeSortValue = 0;
            switch (this.Type)
            {
                case ShopItemType.Weapon:
                    typeSortValue = 3;
                    break;
                case ShopItemType.MechPart:
                case ShopItemType.Mech:
                    typeSortValue = 4;
                    break;
                case ShopItemType.HeatSink:
                case ShopItemType.JumpJet:
                case ShopItemType.Upgrade:
                    typeSortValue = 2;
                    break;
                case ShopItemType.AmmunitionBox:
                    typeSortValue = 1;
                    break;
            }

            return typeSortValue;
        }

        /// <summary>
        /// Both Mech and MechPart map to ComponentType.MechPart; any type not listed returns
        /// NotSet.
        /// </summary>
        public ComponentType GetComponentTypeFromShopItemType()
        {
            switch (this.Type)
            {
                case ShopItemType.Weapon:
                    return ComponentType.Weapon;
                case ShopItemType.MechPart:
                case ShopItemType.Mech:
                    return ComponentType.MechPart;
                case ShopItemType.JumpJet:
                    return ComponentType.JumpJet;
                case ShopItemType.Upgrade:
                    return ComponentType.Upgrade;
                case ShopItemType.HeatSink:
                    return ComponentType.HeatSink;
                case ShopItemType.AmmunitionBox:
                    return ComponentType.AmmunitionBox;
                default:
                    return ComponentType.NotSet;
            }
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ShopDefItem>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // Serializes this instance's current values rather than a default-constructed one, so
            // the output equals ToJSON.
            return JSONSerializationUtility.ToJSON<ShopDefItem>(this);
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ShopDefItem>(this);
        }
    }
}
