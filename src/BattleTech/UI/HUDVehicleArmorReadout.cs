/*
 * Draws a vehicle's five sections as armor and structure images, each coloured by what is left in
 * it, flashing after a hit to that section and, when the readout serves called shots, darkened
 * where the current attack direction cannot hit. Colours are cached per section, in the index
 * order of GetVCLocationFromIndex, whenever the vehicle is assigned or damaged;
 * UpdateVehicleStructureAndArmor runs every frame to advance the flash timers, apply hover and
 * reachability, and paint the images. Hover children report the section under the pointer through
 * SetHoveredArmor and ClearHoveredArmor, which switch the inherited bars and texts between vehicle
 * totals and that one section.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Armor and structure readout of a vehicle: five sections (front, left, right, rear, turret)
	/// coloured by damage, flashing on hits, with hover details and called-shot darkening.
	/// </summary>
	public class HUDVehicleArmorReadout : HUDArmorReadout
	{
		private const int SectionCount = 5;

		public SVGImage[] Structure;

		public SVGImage[] Armor;

		public LocalizableText HoverInfoTextArmor;

		public LocalizableText HoverInfoTextStructure;

		public ZENVORIAButton directionalIndicatorFront;

		public ZENVORIAButton directionalIndicatorLeft;

		public ZENVORIAButton directionalIndicatorRight;

		public ZENVORIAButton directionalIndicatorRear;

		/// <summary>
		/// How far an unreachable section is pulled toward black: 0.8 leaves a fifth of its own
		/// colour.
		/// </summary>
		public float hiddenColorLerp = 0.8f;

		private Vehicle displayedVehicle;

		/// <summary>
		/// Per-section arrays indexed like Armor and Structure; all four hold SectionCount entries.
		/// </summary>
		private Color[] armorCached = new Color[SectionCount];

		private Color[] structureCached = new Color[SectionCount];

		private float[] timeSinceArmorDamaged = new float[SectionCount];

		private float[] timeSinceStructureDamaged = new float[SectionCount];

		public CombatHUD HUD { get; private set; }

		public bool UseForCalledShots { get; private set; }

		public VehicleChassisLocations HoveredArmor { get; private set; }

		public Vehicle DisplayedVehicle
		{
			get
			{
				return displayedVehicle;
			}
			// A new vehicle resets the bars and flash timers; colours and hover text are
			// recomputed on every assignment.
			set
			{
				// The timers and bars reset only on a real change; a null vehicle gets empty bars
				// but no colour or text refresh, so the cached colours stay as they were.
				if (displayedVehicle != value)
				{
					displayedVehicle = value;
					ResetDamageTimes();
					ResetArmorStructureBars();
				}
				if (displayedVehicle != null)
				{
					RefreshVehicleStructureAndArmor();
					RefreshHoverInfo();
				}
			}
		}

		/// <summary>
		/// Must run before hovers or called shots are used: it finds every
		/// CombatHUDVehicleArmorHover under this object, inactive ones included, and hands each
		/// this readout and the called-shot flag.
		/// </summary>
		public void Init(CombatHUD HUD, bool useHoversForCalledShots)
		{
			this.HUD = HUD;
			UseForCalledShots = useHoversForCalledShots;
			HoveredArmor = VehicleChassisLocations.None;
			ResetDamageTimes();
			List<CombatHUDVehicleArmorHover> hovers = new List<CombatHUDVehicleArmorHover>();
			GetComponentsInChildren<CombatHUDVehicleArmorHover>(true, hovers);
			for (int i = 0; i < hovers.Count; i++)
			{
				hovers[i].Init(HUD, this, useHoversForCalledShots);
			}
		}

		/// <summary>
		/// Section order of the image arrays and of the called-shot reticles.
		/// </summary>
		public static VehicleChassisLocations GetVCLocationFromIndex(int index)
		{
			switch (index)
			{
			case 0:
				return VehicleChassisLocations.Front;
			case 1:
				return VehicleChassisLocations.Left;
			case 2:
				return VehicleChassisLocations.Right;
			case 3:
				return VehicleChassisLocations.Rear;
			case 4:
				return VehicleChassisLocations.Turret;
			default:
				return VehicleChassisLocations.None;
			}
		}

		/// <summary>
		/// Returns -1 for None or any location outside the five sections.
		/// </summary>
		private static int GetIndexFromVCLocation(VehicleChassisLocations location)
		{
			for (int i = 0; i < SectionCount; i++)
			{
				if (GetVCLocationFromIndex(i) == location)
				{
					return i;
				}
			}
			return -1;
		}

		public void SetHoveredArmor(VehicleChassisLocations location)
		{
			HoveredArmor = location;
			RefreshHoverInfo();
		}

		/// <summary>
		/// Clears only if this location is still the hovered one.
		/// </summary>
		public void ClearHoveredArmor(VehicleChassisLocations location)
		{
			// If the pointer has already entered another section, that section's hover stays in
			// place.
			if (HoveredArmor == location)
			{
				HoveredArmor = VehicleChassisLocations.None;
				RefreshHoverInfo();
			}
		}

		public void OnActorTakeDamage(MessageCenterMessage message)
		{
			TakeDamageMessage takeDamageMessage = message as TakeDamageMessage;
			// A message of another type, or a location outside the five sections, restarts no
			// flash, but colours and bars are still refreshed.
			int index = takeDamageMessage == null ? -1 : GetIndexFromVCLocation(takeDamageMessage.VehicleLocation);
			if (index >= 0)
			{
				timeSinceArmorDamaged[index] = 0f;
				timeSinceStructureDamaged[index] = 0f;
			}
			if (displayedVehicle != null)
			{
				RefreshVehicleStructureAndArmor();
				// UpdateSummary takes only the current value; the maximum stays the one last
				// shown.
				ArmorBar?.UpdateSummary(displayedVehicle.SummaryArmorCurrent, false);
				StructureBar?.UpdateSummary(displayedVehicle.SummaryStructureCurrent, displayedVehicle.IsAnyStructureExposed);
			}
		}

		private void ResetDamageTimes()
		{
			for (int i = 0; i < SectionCount; i++)
			{
				timeSinceArmorDamaged[i] = 99.9f;
				timeSinceStructureDamaged[i] = 99.9f;
			}
		}

		private void ResetArmorStructureBars()
		{
			if (ArmorBar == null || StructureBar == null)
			{
				return;
			}
			if (displayedVehicle == null)
			{
				ArmorBar.ShowNewSummary(0f, 1f, false);
				StructureBar.ShowNewSummary(0f, 1f, false);
				return;
			}
			ArmorBar.ShowNewSummary(displayedVehicle.SummaryArmorCurrent, displayedVehicle.SummaryArmorMax, false);
			StructureBar.ShowNewSummary(displayedVehicle.SummaryStructureCurrent, displayedVehicle.SummaryStructureMax, displayedVehicle.IsAnyStructureExposed);
		}

		private void RefreshHoverInfo()
		{
			if (HoverInfoTextArmor == null || HoverInfoTextStructure == null || displayedVehicle == null)
			{
				return;
			}
			// With nothing hovered the texts and bars show vehicle totals; a hovered section shows
			// its own values through ShowNewComponent instead.
			if (HoveredArmor == VehicleChassisLocations.None)
			{
				HoverInfoTextArmor.SetText("{0} / {1}", HUDMechArmorReadout.FormatForSummary(displayedVehicle.SummaryArmorCurrent), HUDMechArmorReadout.FormatForSummary(displayedVehicle.SummaryArmorMax));
				HoverInfoTextStructure.SetText("{0} / {1}", HUDMechArmorReadout.FormatForSummary(displayedVehicle.SummaryStructureCurrent), HUDMechArmorReadout.FormatForSummary(displayedVehicle.SummaryStructureMax));
				ResetArmorStructureBars();
				return;
			}
			float armor = displayedVehicle.GetCurrentArmor(HoveredArmor);
			float maxArmor = displayedVehicle.GetMaxArmor(HoveredArmor);
			float structure = displayedVehicle.GetCurrentStructure(HoveredArmor);
			float maxStructure = displayedVehicle.GetMaxStructure(HoveredArmor);
			HoverInfoTextArmor.SetText(string.Format("{0} / {1}", HUDMechArmorReadout.FormatForSummary(armor), HUDMechArmorReadout.FormatForSummary(maxArmor)));
			HoverInfoTextStructure.SetText(string.Format("{0} / {1}", HUDMechArmorReadout.FormatForSummary(structure), HUDMechArmorReadout.FormatForSummary(maxStructure)));
			ArmorBar?.ShowNewComponent(armor, maxArmor, false);
			// Structure is marked exposed once the section has less than one point of armor left,
			// for example 0.5.
			StructureBar?.ShowNewComponent(structure, maxStructure, armor < 1f);
		}

		/// <summary>
		/// Section colours by damage fraction along the look constants' gradients; a destroyed
		/// section takes the destroyed colour.
		/// </summary>
		private void RefreshVehicleStructureAndArmor()
		{
			UILookAndColorConstants constants = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants;
			for (int i = 0; i < SectionCount; i++)
			{
				VehicleChassisLocations location = GetVCLocationFromIndex(i);
				float maxArmor = displayedVehicle.GetMaxArmor(location);
				float maxStructure = displayedVehicle.GetMaxStructure(location);
				// A zero maximum counts as nothing left, so such a section takes the damaged or
				// destroyed colour. Example: 10 of 40 structure gives 0.25 and samples the
				// gradient at 0.75.
				float armorFraction = maxArmor > 0f ? displayedVehicle.GetCurrentArmor(location) / maxArmor : 0f;
				float structureFraction = maxStructure > 0f ? displayedVehicle.GetCurrentStructure(location) / maxStructure : 0f;
				armorCached[i] = armorFraction <= 0f ? LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged : UIHelpers.getLerpedColorFromArray(constants.ArmorColors, 1f - armorFraction, constants.ArmorUseStairSteps, constants.ArmorNumStairSteps);
				structureCached[i] = structureFraction <= 0f ? LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed : UIHelpers.getLerpedColorFromArray(constants.StructureColors, 1f - structureFraction, constants.StructureUseStairSteps, constants.StructureNumStairSteps);
			}
		}

		public void UpdateVehicleStructureAndArmor(AttackDirection shownAttackDirection)
		{
			ShowAttackDirection(shownAttackDirection);
			// Without a HUD the flash lasts 1 s and the flash and hover colours fall back to
			// white.
			float flashTime = 1f;
			Color flash = Color.white;
			Color hovered = Color.white;
			if (HUD != null)
			{
				flashTime = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FlashArmorTime;
				flash = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorFlash.color;
				hovered = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorHovered.color;
			}
			Dictionary<VehicleChassisLocations, int> hitTable = null;
			// The hit table is fetched only in called-shot mode with a real direction, and this
			// needs HUD set through Init.
			if (shownAttackDirection != AttackDirection.None && UseForCalledShots)
			{
				hitTable = HUD.Combat.HitLocation.GetVehicleHitTable(shownAttackDirection, false);
			}
			for (int i = 0; i < SectionCount; i++)
			{
				timeSinceArmorDamaged[i] += Time.deltaTime;
				timeSinceStructureDamaged[i] += Time.deltaTime;
				float armorFlash = Mathf.Clamp01(1f - timeSinceArmorDamaged[i] / flashTime);
				float structureFlash = Mathf.Clamp01(1f - timeSinceStructureDamaged[i] / flashTime);
				VehicleChassisLocations location = GetVCLocationFromIndex(i);
				// Outside called-shot mode every section counts as reachable; in it a section
				// needs a nonzero entry in the hit table, and with no direction the table stays
				// null, so every section darkens.
				bool reachable = !UseForCalledShots || (hitTable != null && hitTable.ContainsKey(location) && hitTable[location] != 0);
				// A hovered reachable section is mixed half and half with the hover colour;
				// structure never shows hover.
				Color armor = (reachable && HoveredArmor == location) ? Color.Lerp(armorCached[i], hovered, 0.5f) : armorCached[i];
				Color structure = structureCached[i];
				if (!reachable)
				{
					armor = Color.Lerp(armor, Color.black, hiddenColorLerp);
					structure = Color.Lerp(structure, Color.black, hiddenColorLerp);
				}
				// Flash is applied after darkening, so a fresh hit still shows at full flash;
				// image arrays shorter than five leave the extra sections unpainted.
				if (Armor != null && i < Armor.Length)
				{
					UIHelpers.SetImageColor(Armor[i], Color.Lerp(armor, flash, armorFlash));
				}
				if (Structure != null && i < Structure.Length)
				{
					UIHelpers.SetImageColor(Structure[i], Color.Lerp(structure, flash, structureFlash));
				}
			}
		}

		/// <summary>
		/// Lights the indicator on the side the attack comes from; from the top lights all four.
		/// </summary>
		private void ShowAttackDirection(AttackDirection shownAttackDirection)
		{
			bool all = shownAttackDirection == AttackDirection.FromTop;
			// An attack on a prone target also lights the front indicator.
			SetTweens(directionalIndicatorFront, (all || shownAttackDirection == AttackDirection.FromFront || shownAttackDirection == AttackDirection.ToProne) ? ButtonState.Highlighted : ButtonState.Enabled);
			SetTweens(directionalIndicatorLeft, (all || shownAttackDirection == AttackDirection.FromLeft) ? ButtonState.Highlighted : ButtonState.Enabled);
			SetTweens(directionalIndicatorRight, (all || shownAttackDirection == AttackDirection.FromRight) ? ButtonState.Highlighted : ButtonState.Enabled);
			SetTweens(directionalIndicatorRear, (all || shownAttackDirection == AttackDirection.FromBack) ? ButtonState.Highlighted : ButtonState.Enabled);
		}
	}
}
