/*
 * Handles pointer events on one armor section of a mech armor readout. Each handler turns
 * chassisIndex and isRearArmor, with the readout's flip flag for that side, into an ArmorLocation
 * through HUDMechArmorReadout.GetArmorLocationFromIndex. Hovering fills the optional tooltip with
 * the components at that location, split into working and failed lists, and highlights the
 * section; leaving clears the highlight. A click acts only when Init was given usedForCalledShots,
 * and then asks the fire selection state for a called shot at that location.
 */
using System.Collections.Generic;
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI;

public class CombatHUDMechTrayArmorHover : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
{
	/// <summary>
	/// Set per section; with the flip flag from the readout it picks the armor location.
	/// </summary>
	public int chassisIndex;

	public bool isRearArmor;

	private bool usedForCalledShots;

	private HUDMechArmorReadout Readout { get; set; }

	private CombatHUDTooltipHoverElement ToolTip { get; set; }

	/// <summary>
	/// Readout must be set before any pointer event, since every handler reads it; the tooltip
	/// component is optional.
	/// </summary>
	public void Init(CombatHUD HUD, HUDMechArmorReadout Readout, bool usedForCalledShots)
	{
		this.Readout = Readout;
		this.usedForCalledShots = usedForCalledShots;
		ToolTip = GetComponent<CombatHUDTooltipHoverElement>();
		if (ToolTip != null)
		{
			ToolTip.Init(HUD);
		}
	}

	/// <summary>
	/// A live mech's component counts as working when its damage is below NonFunctional and it is
	/// either not a weapon or a weapon with ammo. An undamaged weapon with no ammo therefore goes
	/// in the debuff list.
	/// </summary>
	private void setToolTipInfo(Mech mech, ArmorLocation location)
	{
		ToolTip.BuffStrings.Clear();
		ToolTip.DebuffStrings.Clear();
		ToolTip.BasicString = Mech.GetLongArmorLocation(location);
		ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(location);
		for (int i = 0; i < mech.allComponents.Count; i++)
		{
			MechComponent mechComponent = mech.allComponents[i];
			// The component's location is stored as an int and is compared with the chassis
			// location's enum value.
			if (mechComponent.Location != (int)chassisLocationFromArmorLocation)
			{
				continue;
			}
			Weapon weapon = mechComponent as Weapon;
			if (mechComponent.DamageLevel < ComponentDamageLevel.NonFunctional)
			{
				if (weapon == null || weapon.HasAmmo)
				{
					ToolTip.BuffStrings.Add(mechComponent.UIName);
					continue;
				}
			}
			ToolTip.DebuffStrings.Add(mechComponent.UIName);
		}
	}

	/// <summary>
	/// For a mech definition only damage decides the list; ammo is not checked.
	/// </summary>
	private void setToolTipInfo(MechDef mech, ArmorLocation location)
	{
		ToolTip.BuffStrings.Clear();
		ToolTip.DebuffStrings.Clear();
		ToolTip.BasicString = Mech.GetLongArmorLocation(location);
		ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(location);
		for (int i = 0; i < mech.Inventory.Length; i++)
		{
			MechComponentRef mechComponentRef = mech.Inventory[i];
			if (mechComponentRef.MountedLocation != chassisLocationFromArmorLocation)
			{
				continue;
			}
			if (mechComponentRef.DamageLevel < ComponentDamageLevel.NonFunctional)
			{
				ToolTip.BuffStrings.Add(new Localize.Text(mechComponentRef.Def.Description.UIName));
			}
			else
			{
				ToolTip.DebuffStrings.Add(new Localize.Text(mechComponentRef.Def.Description.UIName));
			}
		}
	}

	public void OnPointerEnter(PointerEventData data)
	{
		// A live mech is used before a mech definition; if the readout has neither, hovering does
		// nothing.
		if (Readout.DisplayedMech != null)
		{
			ArmorLocation armorLocation = HUDMechArmorReadout.GetArmorLocationFromIndex(chassisIndex, isRearArmor, isRearArmor ? Readout.flipRearDisplay : Readout.flipFrontDisplay);
			if (ToolTip != null)
			{
				setToolTipInfo(Readout.DisplayedMech, armorLocation);
			}
			Readout.SetHoveredArmor(armorLocation);
		}
		else if (Readout.DisplayedMechDef != null)
		{
			ArmorLocation armorLocation = HUDMechArmorReadout.GetArmorLocationFromIndex(chassisIndex, isRearArmor, isRearArmor ? Readout.flipRearDisplay : Readout.flipFrontDisplay);
			if (ToolTip != null)
			{
				setToolTipInfo(Readout.DisplayedMechDef, armorLocation);
			}
			Readout.SetHoveredArmor(armorLocation);
		}
	}

	public void OnPointerExit(PointerEventData data)
	{
		// Clears the hover whichever of the two the readout showed.
		ArmorLocation location = HUDMechArmorReadout.GetArmorLocationFromIndex(chassisIndex, isRearArmor, isRearArmor ? Readout.flipRearDisplay : Readout.flipFrontDisplay);
		Readout.ClearHoveredArmor(location);
	}

	public void OnPointerClick(PointerEventData data)
	{
		if (!usedForCalledShots)
		{
			return;
		}
		ArmorLocation armorLocationFromIndex = HUDMechArmorReadout.GetArmorLocationFromIndex(chassisIndex, isRearArmor, isRearArmor ? Readout.flipRearDisplay : Readout.flipFrontDisplay);
		// The click counts only when the fire state needs a called shot and the readout is
		// visible.
		if (Readout.HUD.SelectionHandler.ActiveState is SelectionStateFire selectionStateFire && selectionStateFire.NeedsCalledShot && Readout.gameObject.activeSelf)
		{
			if (armorLocationFromIndex == ArmorLocation.None)
			{
				return;
			}
			if (!(selectionStateFire.TargetedCombatant is Mech mech))
			{
				return;
			}
			// Destroyed locations cannot be chosen as a called shot.
			if (mech.IsLocationDestroyed(MechStructureRules.GetChassisLocationFromArmorLocation(armorLocationFromIndex)))
			{
				return;
			}
			AttackDirection attackDirection = Readout.HUD.Combat.HitLocation.GetAttackDirection(Readout.HUD.SelectedActor, Readout.DisplayedMech);
			Dictionary<ArmorLocation, int> mechHitTable = Readout.HUD.Combat.HitLocation.GetMechHitTable(attackDirection);
			// The hit table for the direction from the selected actor to the mech must list the
			// location with a non-zero weight, so a location that cannot be hit from this side is
			// refused.
			if (mechHitTable.ContainsKey(armorLocationFromIndex) && mechHitTable[armorLocationFromIndex] != 0)
			{
				selectionStateFire.SetCalledShot(armorLocationFromIndex);
			}
		}
	}
}
