/*
 * Concrete UnityEvent type that carries a ShipModuleUpgrade, such as the one the pip selects.
 */
using BattleTech;
using UnityEngine.Events;

namespace BattleTech.UI {
    public class ShipModuleUpgradeEvent : UnityEvent<ShipModuleUpgrade> {
        
    }
}
