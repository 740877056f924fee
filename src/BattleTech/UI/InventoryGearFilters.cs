/*
 * Three filters narrow an inventory list to one kind of gear: jump jets that fit a mech's tonnage,
 * heat sinks, or upgrades. Each Execute walks its input lazily with yield return, so nothing is
 * tested until the result is enumerated. An item's type is read from its salvage definition first,
 * then its component definition, then its shop item, and only the first of these that is set is
 * consulted. Shop items of mech type are skipped by every filter, other shop types are mapped to a
 * component type through Shop.ShopItemTypeToComponentType, and items with none of the three
 * sources are dropped.
 */
using System;
using System.Collections.Generic;
using Localize;
using UnityEngine;

namespace BattleTech.UI
{
    public class InventoryGearJumpJetSizeFilter : IFilter<InventoryDataObject_BASE>
    {
        /// <summary>
        /// Tonnage of the mech to match against; any negative value, including the default -1,
        /// turns off the range check so every jump jet passes.
        /// </summary>
        private float mechTonnage;

        public InventoryGearJumpJetSizeFilter(float tonnage = -1.0f)
        {
            this.mechTonnage = tonnage;
        }

        /// <summary>
        /// Yields only jump jets whose MinTonnage to MaxTonnage range, inclusive at both ends,
        /// contains mechTonnage; with a 50-ton mech a jet rated 35 to 55 is kept and one rated 60
        /// to 100 is dropped.
        /// </summary>
        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData)
        {
            foreach (InventoryDataObject_BASE baseData in listData)
            {
                // Despite its name, true here means the item passes the filter and is yielded;
                // non-jump-jets leave it false.
                bool bad = false;

                if (baseData.salvageDef != null)
                {
                    if (baseData.salvageDef.ComponentType == ComponentType.JumpJet)
                    {
                        JumpJetDef jumpjetDef = baseData.salvageDef.MechComponentDef as JumpJetDef;

                        bad = (mechTonnage < 0.0f || (mechTonnage >= jumpjetDef.MinTonnage && mechTonnage <= jumpjetDef.MaxTonnage));
                    }
                }
                else if (baseData.componentDef != null)
                {
                    if (baseData.componentDef.ComponentType == ComponentType.JumpJet)
                    {
                        JumpJetDef jumpjetDef = baseData.componentDef as JumpJetDef;

                        bad = (mechTonnage < 0.0f || (mechTonnage >= jumpjetDef.MinTonnage && mechTonnage <= jumpjetDef.MaxTonnage));
                    }
                }
                else if (baseData.shopDefItem != null)
                {
                    if (baseData.shopDefItem.Type == ShopItemType.Mech)
                    {
                        // Shop mechs are never gear, so they are dropped before their shop type is
                        // mapped to a component type.
                        continue;
                    }
                    else if (Shop.ShopItemTypeToComponentType(baseData.shopDefItem.Type) == ComponentType.JumpJet)
                    {
                        // A shop item carries no component definition of its own, so it is
                        // converted into a SalvageDef to reach the jump jet definition and its
                        // tonnage limits.
                        SalvageDef sdef = new SalvageDef();
                        baseData.shopDefItem.ToSalvageDef(ref sdef);

                        // ToSalvageDef takes sdef by ref and so can reassign it; both it and its
                        // component are checked, and a definition that is not a JumpJetDef leaves
                        // the item out.
                        if (sdef != null && sdef.MechComponentDef != null)
                        {
                            JumpJetDef jumpjetDef = sdef.MechComponentDef as JumpJetDef;

                            if (jumpjetDef != null)
                            {
                                bad = (mechTonnage < 0.0f || (mechTonnage >= jumpjetDef.MinTonnage && mechTonnage <= jumpjetDef.MaxTonnage));
                            }
                        }
                    }
                }

                if (bad)
                {
                    yield return baseData;
                }
            }
        }
    }

    /// <summary>
    /// Keeps only heat sinks, using the same salvage, component, then shop lookup order as the jump
    /// jet filter but with no tonnage check.
    /// </summary>
    public class InventoryGearHeatSinkFilter : IFilter<InventoryDataObject_BASE>
    {
        public InventoryGearHeatSinkFilter() { }

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData)
        {
            foreach (InventoryDataObject_BASE baseData in listData)
            {
                if (baseData.salvageDef != null)
                {
                    if (baseData.salvageDef.ComponentType == ComponentType.HeatSink)
                    {
                        yield return baseData;
                    }
                }
                else if (baseData.componentDef != null)
                {
                    if (baseData.componentDef.ComponentType == ComponentType.HeatSink)
                    {
                        yield return baseData;
                    }
                }
                else if (baseData.shopDefItem != null)
                {
                    if (baseData.shopDefItem.Type != ShopItemType.Mech && Shop.ShopItemTypeToComponentType(baseData.shopDefItem.Type) == ComponentType.HeatSink)
                    {
                        yield return baseData;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps only upgrades, in the same lookup order; shop mechs fail the type test and are
    /// dropped.
    /// </summary>
    public class InventoryGearUpgradeFilter : IFilter<InventoryDataObject_BASE>
    {
        public InventoryGearUpgradeFilter() { }

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData)
        {
            foreach (InventoryDataObject_BASE baseData in listData)
            {
                if (baseData.salvageDef != null)
                {
                    if (baseData.salvageDef.ComponentType == ComponentType.Upgrade)
                    {
                        yield return baseData;
                    }
                }
                else if (baseData.componentDef != null)
                {
                    if (baseData.componentDef.ComponentType == ComponentType.Upgrade)
                    {
                        yield return baseData;
                    }
                }
                else if (baseData.shopDefItem != null)
                {
                    if (baseData.shopDefItem.Type != ShopItemType.Mech && Shop.ShopItemTypeToComponentType(baseData.shopDefItem.Type) == ComponentType.Upgrade)
                    {
                        yield return baseData;
                    }
                }
            }
        }
    }
}
