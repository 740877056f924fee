/*
 * Makes one armor location of a vehicle armor readout respond to the pointer. Hovering fills an
 * optional tooltip with the components mounted at that location and tells the readout which
 * location is highlighted; leaving clears that highlight. When the element is set up for called
 * shots, clicking asks the active fire selection to aim at this location. Init must run first,
 * since every handler reads the readout it stores.
 */
using BattleTech.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class CombatHUDVehicleArmorHover : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
    {
        public VehicleChassisLocations ArmorLocation;

        /// <summary>
        /// Set by Init. Clicks try to set a called shot only when this is true.
        /// </summary>
        private bool usedForCalledShots;

        private HUDVehicleArmorReadout Readout { get; set; }

        private CombatHUDTooltipHoverElement ToolTip { get; set; }

        public void Init(CombatHUD HUD, HUDVehicleArmorReadout Readout, bool usedForCalledShots)
        {
            this.Readout = Readout;
            this.usedForCalledShots = usedForCalledShots;
            this.ToolTip = base.GetComponent<CombatHUDTooltipHoverElement>();
            if (this.ToolTip != null)
            {
                this.ToolTip.Init(HUD);
            }
        }

        /// <summary>
        /// Rebuilds the tooltip from scratch: the location's long name becomes the header, working
        /// components go into BuffStrings and the rest into DebuffStrings.
        /// </summary>
        private void setToolTipInfo(Vehicle vehicle, VehicleChassisLocations location)
        {
            this.ToolTip.BuffStrings.Clear();
            this.ToolTip.DebuffStrings.Clear();
            this.ToolTip.BasicString = new Localize.Text(Vehicle.GetLongChassisLocation(location), new object[0]);
            for (int i = 0; i < vehicle.allComponents.Count; i++)
            {
                MechComponent mechComponent = vehicle.allComponents[i];
                if (mechComponent.Location == (int)location)
                {
                    Weapon weapon = mechComponent as Weapon;
                    // A component counts as working if it is not destroyed and is either not a
                    // weapon or a weapon with ammo. For example, an intact weapon with no ammo is
                    // listed as a debuff.
                    if (mechComponent.DamageLevel < ComponentDamageLevel.Destroyed && (weapon == null || weapon.HasAmmo == true))
                    {
                        this.ToolTip.BuffStrings.Add(mechComponent.UIName);
                    }
                    else
                    {
                        this.ToolTip.DebuffStrings.Add(mechComponent.UIName);
                    }
                }
            }
        }

        public void OnPointerEnter(PointerEventData data)
        {
            if (this.Readout.DisplayedVehicle != null)
            {
                if (this.ToolTip != null)
                {
                    this.setToolTipInfo(this.Readout.DisplayedVehicle, this.ArmorLocation);
                }
                this.Readout.SetHoveredArmor(this.ArmorLocation);
            }
        }

        public void OnPointerExit(PointerEventData data)
        {
            // Passes this location so the readout can clear the highlight that OnPointerEnter set.
            this.Readout.ClearHoveredArmor(this.ArmorLocation);
        }

        public void OnPointerClick(PointerEventData data)
        {
            if (this.usedForCalledShots == true)
            {
                SelectionStateFire selectionStateFire = this.Readout.HUD.SelectionHandler.ActiveState as SelectionStateFire;
                // The click is ignored unless the fire state wants a called shot, the readout
                // object is active and this is a real location.
                if (selectionStateFire != null && selectionStateFire.NeedsCalledShot == true && this.Readout.gameObject.activeSelf == true && this.ArmorLocation != VehicleChassisLocations.None)
                {
                    Vehicle vehicle = selectionStateFire.TargetedCombatant as Vehicle;
                    if (vehicle != null && !vehicle.IsLocationDestroyed(this.ArmorLocation))
                    {
                        // Only a location with a nonzero entry in the hit table for the current
                        // attack direction can be called, so a location that cannot be hit from
                        // this angle is refused.
                        AttackDirection vehicleHitTable = this.Readout.HUD.Combat.HitLocation.GetAttackDirection(this.Readout.HUD.SelectedActor, this.Readout.DisplayedVehicle);
                        Dictionary<VehicleChassisLocations, int> vehicleHitChances = this.Readout.HUD.Combat.HitLocation.GetVehicleHitTable(vehicleHitTable, false);

                        if (vehicleHitChances.ContainsKey(this.ArmorLocation) && vehicleHitChances[this.ArmorLocation] != 0)
                        {
                            selectionStateFire.SetCalledShot(this.ArmorLocation);
                        }
                    }
                }
            }
        }
    }
}
