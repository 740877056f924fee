using System.Collections.Generic;
using System.Linq;

namespace BattleTech.UI
{
    /// <summary>
    /// The mech lab inventory's tab and category filter in one: a row passes when its tab
    /// (weapons, gear, mech parts) is on and its category within that tab is on. Jump jets must
    /// also fit the mech's tonnage, when one is known (a negative tonnage means none). With "all"
    /// on every row passes.
    /// </summary>
    public class InventoryFilter : IFilter<InventoryDataObject_BASE>
    {
        private readonly bool allAllowed;
        private readonly List<IFilter<InventoryDataObject_BASE>> passes = new List<IFilter<InventoryDataObject_BASE>>();

        public InventoryFilter(bool allAllowed, bool weaponsAllowed, bool weaponsBallisticAllowed, bool weaponsEnergyAllowed, bool weaponsMissileAllowed, bool weaponsPersonnelAllowed, bool gearAllowed, bool gearHeatSinksAllowed, bool gearJumpJetsAllowed, float mechTonnage, bool gearUpgradesAllowed, bool mechsAllowed)
        {
            this.allAllowed = allAllowed;
            if (weaponsAllowed)
            {
                if (weaponsBallisticAllowed) passes.Add(new InventoryWeaponBallisticsFilter());
                if (weaponsEnergyAllowed) passes.Add(new InventoryWeaponEnergyFilter());
                if (weaponsMissileAllowed) passes.Add(new InventoryWeaponMissileFilter());
                if (weaponsPersonnelAllowed) passes.Add(new InventoryWeaponPersonnelFilter());
            }
            if (gearAllowed)
            {
                if (gearHeatSinksAllowed) passes.Add(new InventoryGearHeatSinkFilter());
                if (gearJumpJetsAllowed) passes.Add(new InventoryGearJumpJetSizeFilter(mechTonnage));
                if (gearUpgradesAllowed) passes.Add(new InventoryGearUpgradeFilter());
            }
            if (mechsAllowed)
            {
                passes.Add(new InventoryMechFilter());
            }
        }

        public IEnumerable<InventoryDataObject_BASE> Execute(IEnumerable<InventoryDataObject_BASE> listData)
        {
            foreach (InventoryDataObject_BASE data in listData)
            {
                if (allAllowed)
                {
                    yield return data;
                    continue;
                }
                InventoryDataObject_BASE[] one = { data };
                if (passes.Any(filter => filter.Execute(one).Any()))
                {
                    yield return data;
                }
            }
        }
    }
}
