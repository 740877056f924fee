/*
 * Lazy inventory filters that each pass through only the items matching one category, chosen by
 * which definition the item carries. Each Execute is an iterator: nothing is checked until the
 * caller enumerates, and items keep their input order. Weapon filters test weaponDef first and
 * fall back to ammoBoxDef. Gear and mech filters test salvageDef, then componentDef, then
 * shopDefItem, so the first non-null definition alone decides the item. Items with none of the
 * checked definitions are dropped.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.UI {
    /// <summary>
    /// Accepts weapons of any of the four categories and ammo whose category is set. Because
    /// weaponDef is tested first, an item carrying both a weapon and an ammo definition is judged
    /// by the weapon alone.
    /// </summary>
    public class InventoryWeaponsFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {
            foreach (var data in listData) {   

                if(data.weaponDef != null) {
                    var category = data.weaponDef.WeaponCategoryValue;
                    if (category.IsBallistic || category.IsEnergy || category.IsMissile || category.IsSupport) {
                        yield return data;
                    }
                } else if (data.ammoBoxDef != null) {

                    //Some ammo is notset (A Max, B Max, etc) those should NOT be in the ammo category
                    if (!data.ammoBoxDef.Ammo.AmmoCategoryValue.Is_NotSet) {
                        yield return data;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gear means heat sinks, jump jets and upgrades, looked up in the same definition order as the
    /// mech filter.
    /// </summary>
    public class InventoryGearFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {

            foreach (var data in listData) {

                if (data.salvageDef != null) {
                    if (data.salvageDef.ComponentType == ComponentType.HeatSink || 
                        data.salvageDef.ComponentType == ComponentType.JumpJet || 
                        data.salvageDef.ComponentType == ComponentType.Upgrade) {

                        yield return data;
                    }
                } else if (data.componentDef != null) {
                    if (data.componentDef.ComponentType == ComponentType.HeatSink ||
                        data.componentDef.ComponentType == ComponentType.JumpJet ||
                        data.componentDef.ComponentType == ComponentType.Upgrade) {

                        yield return data;
                    }
                } else if (data.shopDefItem != null && data.shopDefItem.Type != ShopItemType.Mech) {
                    // Mech shop items are excluded before this conversion, so they never count as
                    // gear. Other shop types are mapped to a component type and tested against the
                    // same three types as salvage and components.
                    ComponentType componentType = Shop.ShopItemTypeToComponentType(data.shopDefItem.Type);
                    if (componentType == ComponentType.HeatSink || 
                        componentType == ComponentType.JumpJet || 
                        componentType == ComponentType.Upgrade) {

                        yield return data;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Keeps mech parts from salvage or components, plus shop items of type Mech, which pass with
    /// no further check.
    /// </summary>
    public class InventoryMechFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {

            foreach (var data in listData) {

                if (data.salvageDef != null) {
                    if (data.salvageDef.ComponentType == ComponentType.MechPart) {
                        yield return data;
                    }
                } else if (data.componentDef != null) {
                    if (data.componentDef.ComponentType == ComponentType.MechPart) {
                        yield return data;
                    }
                } else if (data.shopDefItem != null && data.shopDefItem.Type == ShopItemType.Mech) {
                    yield return data;
                }
            }
        }

    }

    /// <summary>
    /// Keeps ballistic weapons and ballistic ammo. A weapon definition that is not ballistic
    /// rejects the item even if it also has ballistic ammo, since the ammo branch is then never
    /// reached.
    /// </summary>
    public class InventoryWeaponBallisticsFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {
            foreach (var data in listData) {

                if (data.weaponDef != null) {
                    if (data.weaponDef.WeaponCategoryValue.IsBallistic) {
                        yield return data;
                    }
                } else if (data.ammoBoxDef != null && data.ammoBoxDef.Ammo.AmmoCategoryValue.IsBallistic) {
                    yield return data;
                }

            }
        }

    }

    /// <summary>
    /// Same shape as the ballistic filter, for the energy category.
    /// </summary>
    public class InventoryWeaponEnergyFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {
            foreach (var data in listData) {

                if (data.weaponDef != null) {
                    if (data.weaponDef.WeaponCategoryValue.IsEnergy) {
                        yield return data;
                    }
                } else if (data.ammoBoxDef != null && data.ammoBoxDef.Ammo.AmmoCategoryValue.IsEnergy) {
                    yield return data;
                }
            }
        }
    }

    /// <summary>
    /// Same shape as the ballistic filter, for the missile category.
    /// </summary>
    public class InventoryWeaponMissileFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {
            foreach (var data in listData) {

                if (data.weaponDef != null) {
                    if (data.weaponDef.WeaponCategoryValue.IsMissile) {
                        yield return data;
                    }
                } else if (data.ammoBoxDef != null && data.ammoBoxDef.Ammo.AmmoCategoryValue.IsMissile) {
                    yield return data;
                }

            }
        }
    }


    /// <summary>
    /// Matches the support category of weapons and ammo.
    /// </summary>
    public class InventoryWeaponPersonnelFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {

            foreach (var data in listData) {

                if(data.weaponDef != null) {

                    if (data.weaponDef.WeaponCategoryValue.IsSupport) {
                        yield return data;
                    }

                } else if (data.ammoBoxDef != null && data.ammoBoxDef.Ammo.AmmoCategoryValue.IsSupport) {
                    yield return data;
                }

            }

        }
    }

    /// <summary>
    /// Narrower form of the gear filter that keeps only jump jets from salvage, components or
    /// non-mech shop items.
    /// </summary>
    public class InventoryGearJumpJetFilter : IFilter<InventoryDataObject_BASE> {

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData) {

            foreach (var data in listData) {

                if (data.salvageDef != null) {

                    if (data.salvageDef.ComponentType == ComponentType.JumpJet) {
                        yield return data;
                    }
                } else if (data.componentDef != null) {

                    if (data.componentDef.ComponentType == ComponentType.JumpJet) {
                        yield return data;
                    }

                } else if(data.shopDefItem != null && data.shopDefItem.Type != ShopItemType.Mech) {

                    // The shop type is mapped to a component type so it compares against the same
                    // enum as salvage and components.
                    ComponentType componentType = Shop.ShopItemTypeToComponentType(data.shopDefItem.Type);
                    if (componentType == ComponentType.JumpJet) {
                        yield return data;
                    }
                }

            }

        }

    }
}
