/*
 * Colours a turret's single armor and structure image by how much of each is left and fades them
 * from a flash colour after a hit, while also driving the inherited summary bars and the hover
 * texts. Assigning DisplayedTurret computes the cached colours and the bars; OnActorTakeDamage
 * restarts both flash timers and refreshes the same values; UpdateTurretStructureAndArmor, called
 * every frame, advances the timers and paints the images from the cached colours. Armor and
 * structure flashes share one timing constant from the look constants.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Armor and structure readout of a turret: one armor and one structure image, coloured by
	/// damage and flashing on hits, plus the summary bars and texts.
	/// </summary>
	public class HUDTurretArmorReadout : HUDArmorReadout
	{
		public SVGImage TurretArmor;

		public SVGImage TurretStructure;

		public LocalizableText HoverInfoTextArmor;

		public LocalizableText HoverInfoTextStructure;

		private Turret displayedTurret;

		private Color armorCached;

		private Color structureCached;

		/// <summary>
		/// Seconds since the last hit; 99.9 stands for long ago and keeps the flash factor at zero
		/// for any flash time shorter than that.
		/// </summary>
		private float timeSinceArmorDamaged = 99.9f;

		private float timeSinceStructureDamaged = 99.9f;

		public CombatHUD HUD { get; private set; }

		public Turret DisplayedTurret
		{
			get
			{
				return displayedTurret;
			}
			// A new turret clears any running flash; colours and bars are refreshed on every
			// assignment.
			set
			{
				if (displayedTurret != value)
				{
					displayedTurret = value;
					timeSinceArmorDamaged = 99.9f;
					timeSinceStructureDamaged = 99.9f;
				}
				if (displayedTurret != null)
				{
					RefreshTurretStructureAndArmor();
					ResetArmorStructureBars();
				}
			}
		}

		public void Init(CombatHUD HUD)
		{
			this.HUD = HUD;
		}

		/// <summary>
		/// Needs a non-null displayed turret; only the setter calls it, after checking.
		/// </summary>
		private void ResetArmorStructureBars()
		{
			if (ArmorBar != null)
			{
				ArmorBar.ShowNewSummary(displayedTurret.SummaryArmorCurrent, displayedTurret.SummaryArmorMax, false);
			}
			if (StructureBar != null)
			{
				StructureBar.ShowNewSummary(displayedTurret.SummaryStructureCurrent, displayedTurret.SummaryStructureMax, displayedTurret.IsAnyStructureExposed);
			}
			RefreshHoverInfo();
		}

		private void RefreshHoverInfo()
		{
			if (HoverInfoTextArmor != null && HoverInfoTextStructure != null)
			{
				HoverInfoTextArmor.SetText("{0} / {1}", HUDMechArmorReadout.FormatForSummary(displayedTurret.SummaryArmorCurrent), HUDMechArmorReadout.FormatForSummary(displayedTurret.SummaryArmorMax));
				HoverInfoTextStructure.SetText("{0} / {1}", HUDMechArmorReadout.FormatForSummary(displayedTurret.SummaryStructureCurrent), HUDMechArmorReadout.FormatForSummary(displayedTurret.SummaryStructureMax));
			}
		}

		/// <summary>
		/// Colours by damage fraction along the look constants' gradients; none left takes the
		/// damaged / destroyed colour.
		/// </summary>
		private void RefreshTurretStructureAndArmor()
		{
			UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
			UILookAndColorConstants constants = uiManager.UILookAndColorConstants;
			// A zero maximum counts as nothing left. Example: 30 of 120 armor gives 0.25, so the
			// gradient is sampled at 1 - 0.25 = 0.75.
			float armorFraction = displayedTurret.SummaryArmorMax > 0f ? displayedTurret.SummaryArmorCurrent / displayedTurret.SummaryArmorMax : 0f;
			float structureFraction = displayedTurret.SummaryStructureMax > 0f ? displayedTurret.SummaryStructureCurrent / displayedTurret.SummaryStructureMax : 0f;
			armorCached = armorFraction <= 0f ? uiManager.UIColorRefs.armorDamaged : UIHelpers.getLerpedColorFromArray(constants.ArmorColors, 1f - armorFraction, constants.ArmorUseStairSteps, constants.ArmorNumStairSteps);
			structureCached = structureFraction <= 0f ? uiManager.UIColorRefs.structureDestroyed : UIHelpers.getLerpedColorFromArray(constants.StructureColors, 1f - structureFraction, constants.StructureUseStairSteps, constants.StructureNumStairSteps);
		}

		public void UpdateTurretStructureAndArmor()
		{
			timeSinceArmorDamaged += Time.deltaTime;
			timeSinceStructureDamaged += Time.deltaTime;
			UILookAndColorConstants constants = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants;
			Color flash = constants.ArmorFlash.color;
			if (TurretArmor != null)
			{
				// The flash weight is 1 at the moment of a hit and falls linearly to 0 after
				// FlashArmorTime seconds; with a 0.5 s flash time, 0.25 s after a hit the image
				// sits halfway between the cached colour and the flash colour.
				UIHelpers.SetImageColor(TurretArmor, Color.Lerp(armorCached, flash, Mathf.Clamp01(1f - timeSinceArmorDamaged / constants.FlashArmorTime)));
			}
			if (TurretStructure != null)
			{
				UIHelpers.SetImageColor(TurretStructure, Color.Lerp(structureCached, flash, Mathf.Clamp01(1f - timeSinceStructureDamaged / constants.FlashArmorTime)));
			}
		}

		public void OnActorTakeDamage(MessageCenterMessage message)
		{
			// Every hit lands on the single turret location, so both flashes restart.
			timeSinceArmorDamaged = 0f;
			timeSinceStructureDamaged = 0f;
			if (displayedTurret != null)
			{
				RefreshTurretStructureAndArmor();
				// UpdateSummary takes only the current value, so the maximum shown when the turret
				// was assigned stays in use.
				ArmorBar?.UpdateSummary(displayedTurret.SummaryArmorCurrent, false);
				StructureBar?.UpdateSummary(displayedTurret.SummaryStructureCurrent, displayedTurret.IsAnyStructureExposed);
				RefreshHoverInfo();
			}
		}
	}
}
