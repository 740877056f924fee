/*
 * Shows a mech's armor and internal structure on eight body slots, front and rear, as coloured SVG
 * images, along with armor and structure summary bars and hover text. The data comes from exactly
 * one of three sources: a live Mech, a MechDef, or a ChassisDef. Assigning a different source
 * clears the other two, resets the summary bars and damage-flash timers, then recomputes the
 * cached slot colours and the hover text. RefreshMechStructureAndArmor stores per-slot colours in
 * the cached arrays. UpdateMechStructureAndArmor, which advances its timers by Time.deltaTime,
 * paints those colours with hover highlight, called-shot dimming and a damage flash that
 * OnActorTakeDamage starts. Init must run before any of this, because it allocates the arrays
 * every other method indexes.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	/// <summary>
	/// Slot indices 0 to 7 mean head, left arm, left torso, centre torso, right torso, right arm,
	/// left leg and right leg when not flipped. Only slots 2, 3 and 4 have a distinct rear armor
	/// location.
	/// </summary>
	public class HUDMechArmorReadout : HUDArmorReadout
	{
		/// <summary>
		/// When true, front slots mirror left and right. For example, slot 1 then shows the right
		/// arm and slot 4 the left torso.
		/// </summary>
		public bool flipFrontDisplay;

		/// <summary>
		/// Same mirroring as flipFrontDisplay, applied independently to the rear view and its
		/// direction indicators.
		/// </summary>
		public bool flipRearDisplay;

		/// <summary>
		/// Indexed by slot 0 to 7. UpdateMechStructureAndArmor writes indices 0 to 7 of this and
		/// the other five image arrays, so each needs at least eight entries.
		/// </summary>
		public SVGImage[] Structure;

		public SVGImage[] Armor;

		public SVGImage[] ArmorOutline;

		public SVGImage[] StructureRear;

		public SVGImage[] ArmorRear;

		public SVGImage[] ArmorOutlineRear;

		/// <summary>
		/// At most one of these three backing fields is non-null after a setter assigns a new
		/// value, since each setter nulls the other two.
		/// </summary>
		private ChassisDef displayedChassisDef;

		private MechDef displayedMechDef;

		private Mech displayedMech;

		public LocalizableText HoverInfoTextArmor;

		public LocalizableText HoverInfoTextStructure;

		public ZENVORIAButton directionalIndicatorLeftFront;

		public ZENVORIAButton directionalIndicatorRightFront;

		public ZENVORIAButton directionalIndicatorLeftRear;

		public ZENVORIAButton directionalIndicatorRightRear;

		/// <summary>
		/// Fraction of the way toward black that unreachable locations are dimmed in called-shot
		/// mode. At 0.8 a colour keeps only a fifth of its brightness.
		/// </summary>
		public float hiddenColorLerp = 0.8f;

		public CombatHUD HUD { get; private set; }

		/// <summary>
		/// Per-slot colours computed by RefreshMechStructureAndArmor and only read by
		/// UpdateMechStructureAndArmor, so they go stale until the next refresh.
		/// </summary>
		private Color[] structureCached { get; set; }

		/// <summary>
		/// Seconds since each slot's structure was last hit. A value of 0 starts the flash, and
		/// 99.9 after a reset means no flash.
		/// </summary>
		private float[] timeSinceStructureDamaged { get; set; }

		private Color[] armorCached { get; set; }

		private float[] timeSinceArmorDamaged { get; set; }

		private Color[] armorOutlineCached { get; set; }

		private Color[] structureRearCached { get; set; }

		private Color[] armorRearCached { get; set; }

		private float[] timeSinceRearArmorDamaged { get; set; }

		private Color[] armorOutlineRearCached { get; set; }

		public bool UseForCalledShots { get; private set; }

		public bool HideArmorWhenStructureDamage { get; private set; }

		public bool ShowArmorAllOrNothing { get; private set; }

		/// <summary>
		/// Colour ramp and stair-step settings fixed in Init, taken from the UI constants when a
		/// HUD is given and from a two-colour fallback otherwise.
		/// </summary>
		private Color[] cachedHUDStructureColors { get; set; }

		private Color[] cachedHUDArmorColors { get; set; }

		private bool cachedHUDStructureUseStairSteps { get; set; }

		private bool cachedHUDArmorUseStairSteps { get; set; }

		private int cachedHUDStructureNumStairSteps { get; set; }

		private int cachedHUDArmorNumStairSteps { get; set; }

		public ChassisDef DisplayedChassisDef
		{
			get
			{
				return displayedChassisDef;
			}
			set
			{
				// Reference comparison. Reassigning the same object skips the reset but still
				// refreshes the colours and the hover text below, so reassigning forces a redraw.
				if (displayedChassisDef != value)
				{
					displayedChassisDef = value;
					displayedMech = null;
					displayedMechDef = null;
					ResetArmorStructureBars();
					ResetDamageTimes();
				}
				// Setting null after a real value leaves cleared state behind. The bars reset to
				// empty summaries and the cached colours are left as they were.
				if (displayedChassisDef != null)
				{
					RefreshMechStructureAndArmor();
					RefreshHoverInfo();
				}
			}
		}

		public MechDef DisplayedMechDef
		{
			get
			{
				return displayedMechDef;
			}
			set
			{
				// Same pattern as DisplayedChassisDef: a new MechDef drops the Mech and ChassisDef
				// sources and restarts the bars and flash timers.
				if (displayedMechDef != value)
				{
					displayedMechDef = value;
					displayedMech = null;
					displayedChassisDef = null;
					ResetArmorStructureBars();
					ResetDamageTimes();
				}
				if (displayedMechDef != null)
				{
					RefreshMechStructureAndArmor();
					RefreshHoverInfo();
				}
			}
		}

		public Mech DisplayedMech
		{
			get
			{
				return displayedMech;
			}
			set
			{
				// Same pattern again for a live Mech. Switching to a different mech clears any
				// flash still running from the previous one.
				if (displayedMech != value)
				{
					displayedMech = value;
					displayedMechDef = null;
					displayedChassisDef = null;
					ResetArmorStructureBars();
					ResetDamageTimes();
				}
				if (displayedMech != null)
				{
					RefreshMechStructureAndArmor();
					RefreshHoverInfo();
				}
			}
		}

		/// <summary>
		/// ArmorLocation.None means nothing is hovered, and the hover text then shows whole-mech
		/// totals.
		/// </summary>
		public ArmorLocation HoveredArmor { get; private set; }

		/// <summary>
		/// Allocates the eight-slot caches and timers, so it must precede any use of the Displayed
		/// setters, which write the timer arrays through ResetDamageTimes. It then initialises
		/// every child armor hover, inactive ones included, with this readout.
		/// </summary>
		public void Init(CombatHUD HUD, bool useHoversForCalledShots, bool hideArmorWhenStructureDamage, bool showArmorAllOrNothing)
		{
			this.HUD = HUD;
			UseForCalledShots = useHoversForCalledShots;
			HideArmorWhenStructureDamage = hideArmorWhenStructureDamage;
			ShowArmorAllOrNothing = showArmorAllOrNothing;
			armorCached = new Color[8];
			armorOutlineCached = new Color[8];
			armorOutlineRearCached = new Color[8];
			armorRearCached = new Color[8];
			structureCached = new Color[8];
			structureRearCached = new Color[8];
			timeSinceArmorDamaged = new float[8];
			timeSinceRearArmorDamaged = new float[8];
			timeSinceStructureDamaged = new float[8];
			// With a HUD, the colour ramps come from the look-and-colour constants. Without one, a
			// two-colour undamaged-to-damaged ramp with 5 stair steps is used.
			if (HUD != null)
			{
				cachedHUDStructureColors = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureColors;
				cachedHUDArmorColors = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorColors;
				cachedHUDStructureUseStairSteps = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureUseStairSteps;
				cachedHUDArmorUseStairSteps = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorUseStairSteps;
				cachedHUDStructureNumStairSteps = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureNumStairSteps;
				cachedHUDArmorNumStairSteps = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorNumStairSteps;
			}
			else
			{
				cachedHUDStructureColors = new Color[2]
				{
					LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureUndamaged,
					LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDamaged
				};
				cachedHUDArmorColors = new Color[2]
				{
					LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorUndamaged,
					LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged
				};
				cachedHUDStructureUseStairSteps = true;
				cachedHUDArmorUseStairSteps = true;
				cachedHUDStructureNumStairSteps = 5;
				cachedHUDArmorNumStairSteps = 5;
			}
			List<CombatHUDMechTrayArmorHover> armorHovers = new List<CombatHUDMechTrayArmorHover>();
			GetComponentsInChildren<CombatHUDMechTrayArmorHover>(true, armorHovers);
			for (int i = 0; i < armorHovers.Count; i++)
			{
				armorHovers[i].Init(HUD, this, useHoversForCalledShots);
			}
		}

		/// <summary>
		/// Each hover change rewrites the text and, for a real location, switches the bars to that
		/// location's values.
		/// </summary>
		public void SetHoveredArmor(ArmorLocation location)
		{
			HoveredArmor = location;
			RefreshHoverInfo();
		}

		/// <summary>
		/// Clears only if the location being left is the one currently hovered. This way a late
		/// exit from an old location cannot wipe a hover that has already moved on.
		/// </summary>
		public void ClearHoveredArmor(ArmorLocation location)
		{
			if (HoveredArmor == location)
			{
				HoveredArmor = ArmorLocation.None;
				RefreshHoverInfo();
			}
		}

		/// <summary>
		/// Does nothing unless both text fields and both bars are assigned. With no hover it shows
		/// whole-mech totals; with a hover it shows that location's current and maximum values on
		/// text and bars.
		/// </summary>
		private void RefreshHoverInfo()
		{
			if (!(HoverInfoTextArmor == null) && !(HoverInfoTextStructure == null) && !(base.ArmorBar == null) && !(base.StructureBar == null))
			{
				float currentArmor;
				float currentStructure;
				float maxArmor;
				float maxStructure;
				if (HoveredArmor == ArmorLocation.None)
				{
					currentArmor = 0f;
					currentStructure = 0f;
					if (DisplayedMech != null)
					{
						// Totals add eleven armor values, the three rear torso ones included, but
						// only eight structure values, since rear and front torso share structure.
						currentArmor = displayedMech.GetCurrentArmor(ArmorLocation.Head) + displayedMech.GetCurrentArmor(ArmorLocation.CenterTorso) + displayedMech.GetCurrentArmor(ArmorLocation.CenterTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.LeftTorso) + displayedMech.GetCurrentArmor(ArmorLocation.LeftTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.RightTorso) + displayedMech.GetCurrentArmor(ArmorLocation.RightTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.LeftArm) + displayedMech.GetCurrentArmor(ArmorLocation.RightArm) + displayedMech.GetCurrentArmor(ArmorLocation.LeftLeg) + displayedMech.GetCurrentArmor(ArmorLocation.RightLeg);
						currentStructure = displayedMech.GetCurrentStructure(ChassisLocations.Head) + displayedMech.GetCurrentStructure(ChassisLocations.CenterTorso) + displayedMech.GetCurrentStructure(ChassisLocations.LeftTorso) + displayedMech.GetCurrentStructure(ChassisLocations.RightTorso) + displayedMech.GetCurrentStructure(ChassisLocations.LeftArm) + displayedMech.GetCurrentStructure(ChassisLocations.RightArm) + displayedMech.GetCurrentStructure(ChassisLocations.LeftLeg) + displayedMech.GetCurrentStructure(ChassisLocations.RightLeg);
						// Maxima here go through the MechDef overloads with the mech's MechDef,
						// which return assigned armor and chassis structure without the Mech's
						// multipliers.
						maxArmor = GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.Head) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.CenterTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.CenterTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftArm) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightArm) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftLeg) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightLeg);
						maxStructure = GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.Head) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.CenterTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftArm) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightArm) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftLeg) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightLeg);
						HoverInfoTextArmor.SetText("{0} / {1}", FormatForSummary(currentArmor), FormatForSummary(maxArmor));
						HoverInfoTextStructure.SetText("{0} / {1}", FormatForSummary(currentStructure), FormatForSummary(maxStructure));
					}
					else if (DisplayedMechDef != null)
					{
						// A MechDef source shows only current totals, with no maximum.
						currentArmor = GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.Head) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.CenterTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.CenterTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftArm) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightArm) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftLeg) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightLeg);
						currentStructure = GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.Head) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.CenterTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftArm) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightArm) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftLeg) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightLeg);
						HoverInfoTextArmor.SetText("{0}", FormatForSummary(currentArmor));
						HoverInfoTextStructure.SetText("{0}", FormatForSummary(currentStructure));
					}
					else if (DisplayedChassisDef != null)
					{
						// A chassis carries no armor, so currentArmor stays at 0 and the armor
						// text reads 0.
						currentStructure = GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.Head) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.CenterTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftArm) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightArm) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftLeg) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightLeg);
						HoverInfoTextArmor.SetText("{0}", FormatForSummary(currentArmor));
						HoverInfoTextStructure.SetText("{0}", FormatForSummary(currentStructure));
					}
					// Puts both bars back to whole-mech summaries, undoing the per-location values
					// a previous hover showed on them.
					ResetArmorStructureBars();
				}
				else
				{
					// Defaults of 0 over 1 are what a hover shows when no source is set. A chassis
					// source shows 0 over 1 armor and full structure.
					maxArmor = 1f;
					float locationArmor = 0f;
					maxStructure = 1f;
					float locationStructure = 0f;
					// Turns the hovered armor location into a chassis location for the structure
					// lookups, so a rear torso hover reads the structure of the chassis location
					// it maps to.
					ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(HoveredArmor);
					if (DisplayedMech != null)
					{
						maxArmor = GetInitialArmorForLocation(displayedMech, HoveredArmor);
						locationArmor = displayedMech.GetCurrentArmor(HoveredArmor);
						maxStructure = GetInitialStructureForLocation(displayedMech, chassisLocationFromArmorLocation);
						locationStructure = displayedMech.GetCurrentStructure(chassisLocationFromArmorLocation);
					}
					else if (DisplayedMechDef != null)
					{
						maxArmor = GetInitialArmorForLocation(displayedMechDef, HoveredArmor);
						locationArmor = GetCurrentArmorForLocation(displayedMechDef, HoveredArmor);
						maxStructure = GetInitialStructureForLocation(displayedMechDef, chassisLocationFromArmorLocation);
						locationStructure = GetCurrentStructureForLocation(displayedMechDef, HoveredArmor);
					}
					else if (DisplayedChassisDef != null)
					{
						maxStructure = GetInitialStructureForLocation(displayedChassisDef, chassisLocationFromArmorLocation);
						locationStructure = maxStructure;
					}
					HoverInfoTextArmor.SetText(string.Format("{0} / {1}", FormatForSummary(locationArmor), FormatForSummary(maxArmor)));
					base.ArmorBar.ShowNewComponent(locationArmor, maxArmor, false);
					HoverInfoTextStructure.SetText(string.Format("{0} / {1}", FormatForSummary(locationStructure), FormatForSummary(maxStructure)));
					// The last argument is true when less than one point of armor is left at this
					// location, marking its structure as exposed.
					base.StructureBar.ShowNewComponent(locationStructure, maxStructure, (locationArmor < 1f));
				}
			}
		}

		/// <summary>
		/// Rounds any value strictly between 0.01 and 1 up to 1, so a sliver of remaining armor
		/// does not read as zero; everything else is truncated toward zero. For example, 0.5 gives
		/// 1, 0.005 gives 0, 12.9 gives 12 and -0.5 gives 0.
		/// </summary>
		public static int FormatForSummary(float input)
		{
			if ((double)input > 0.01 && (double)input < 1.0)
			{
				input = 1f;
			}
			return (int)input;
		}

		/// <summary>
		/// Starts fresh summaries on both bars with current and maximum totals. When no source is
		/// set it shows 0 over 1 with structure flagged exposed.
		/// </summary>
		private void ResetArmorStructureBars()
		{
			float currentArmor = 0f;
			float maxArmor = 1f;
			float currentStructure = 0f;
			float maxStructure = 1f;
			bool isAnyStructureExposed = true;
			if (DisplayedMech != null)
			{
				// A live mech supplies its own summary totals and exposure flag.
				currentArmor = displayedMech.SummaryArmorCurrent;
				maxArmor = displayedMech.SummaryArmorMax;
				currentStructure = displayedMech.SummaryStructureCurrent;
				maxStructure = displayedMech.SummaryStructureMax;
				isAnyStructureExposed = displayedMech.IsAnyStructureExposed;
			}
			else if (DisplayedMechDef != null)
			{
				currentArmor = displayedMechDef.Head.CurrentArmor + displayedMechDef.LeftArm.CurrentArmor + displayedMechDef.LeftTorso.CurrentArmor + displayedMechDef.LeftTorso.CurrentRearArmor + displayedMechDef.CenterTorso.CurrentArmor + displayedMechDef.CenterTorso.CurrentRearArmor + displayedMechDef.RightTorso.CurrentArmor + displayedMechDef.RightTorso.CurrentRearArmor + displayedMechDef.RightArm.CurrentArmor + displayedMechDef.LeftLeg.CurrentArmor + displayedMechDef.RightLeg.CurrentArmor;
				maxArmor = displayedMechDef.Head.AssignedArmor + displayedMechDef.LeftArm.AssignedArmor + displayedMechDef.LeftTorso.AssignedArmor + displayedMechDef.LeftTorso.AssignedRearArmor + displayedMechDef.CenterTorso.AssignedArmor + displayedMechDef.CenterTorso.AssignedRearArmor + displayedMechDef.RightTorso.AssignedArmor + displayedMechDef.RightTorso.AssignedRearArmor + displayedMechDef.RightArm.AssignedArmor + displayedMechDef.LeftLeg.AssignedArmor + displayedMechDef.RightLeg.AssignedArmor;
				currentStructure = displayedMechDef.Head.CurrentInternalStructure + displayedMechDef.LeftArm.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightArm.CurrentInternalStructure + displayedMechDef.LeftLeg.CurrentInternalStructure + displayedMechDef.RightLeg.CurrentInternalStructure;
				maxStructure = displayedMechDef.Chassis.Head.InternalStructure + displayedMechDef.Chassis.LeftArm.InternalStructure + displayedMechDef.Chassis.LeftTorso.InternalStructure + displayedMechDef.Chassis.LeftTorso.InternalStructure + displayedMechDef.Chassis.CenterTorso.InternalStructure + displayedMechDef.Chassis.CenterTorso.InternalStructure + displayedMechDef.Chassis.RightTorso.InternalStructure + displayedMechDef.Chassis.RightTorso.InternalStructure + displayedMechDef.Chassis.RightArm.InternalStructure + displayedMechDef.Chassis.LeftLeg.InternalStructure + displayedMechDef.Chassis.RightLeg.InternalStructure;
				// Structure counts as exposed when any one of the eleven armor values, front or
				// rear, is zero or below.
				isAnyStructureExposed = (displayedMechDef.Head.CurrentArmor <= 0f || displayedMechDef.LeftArm.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentRearArmor <= 0f || displayedMechDef.CenterTorso.CurrentArmor <= 0f || displayedMechDef.CenterTorso.CurrentRearArmor <= 0f || displayedMechDef.RightTorso.CurrentArmor <= 0f || displayedMechDef.RightTorso.CurrentRearArmor <= 0f || displayedMechDef.RightArm.CurrentArmor <= 0f || displayedMechDef.LeftLeg.CurrentArmor <= 0f || displayedMechDef.RightLeg.CurrentArmor <= 0f);
			}
			else if (DisplayedChassisDef != null)
			{
				// A chassis is shown undamaged: current structure equals maximum, and armor stays
				// at 0 over 1.
				maxStructure = (currentStructure = displayedChassisDef.Head.InternalStructure + displayedChassisDef.LeftArm.InternalStructure + displayedChassisDef.LeftTorso.InternalStructure + displayedChassisDef.LeftTorso.InternalStructure + displayedChassisDef.CenterTorso.InternalStructure + displayedChassisDef.CenterTorso.InternalStructure + displayedChassisDef.RightTorso.InternalStructure + displayedChassisDef.RightTorso.InternalStructure + displayedChassisDef.RightArm.InternalStructure + displayedChassisDef.LeftLeg.InternalStructure + displayedChassisDef.RightLeg.InternalStructure);
				isAnyStructureExposed = true;
			}
			if (base.ArmorBar != null && base.StructureBar != null)
			{
				base.ArmorBar.ShowNewSummary(currentArmor, maxArmor, false);
				base.StructureBar.ShowNewSummary(currentStructure, maxStructure, isAnyStructureExposed);
			}
		}

		/// <summary>
		/// Updates only the current values on bars that ResetArmorStructureBars has already
		/// started, so the maxima given there still apply. It is used after damage, when the source
		/// has not changed.
		/// </summary>
		private void UpdateArmorStructureBars()
		{
			float currentArmor = 0f;
			float currentStructure = 0f;
			bool exposed = true;
			if (DisplayedMech != null)
			{
				currentArmor = displayedMech.SummaryArmorCurrent;
				currentStructure = displayedMech.SummaryStructureCurrent;
				exposed = displayedMech.IsAnyStructureExposed;
			}
			else if (DisplayedMechDef != null)
			{
				currentArmor = displayedMechDef.Head.CurrentArmor + displayedMechDef.LeftArm.CurrentArmor + displayedMechDef.LeftTorso.CurrentArmor + displayedMechDef.LeftTorso.CurrentRearArmor + displayedMechDef.CenterTorso.CurrentArmor + displayedMechDef.CenterTorso.CurrentRearArmor + displayedMechDef.RightTorso.CurrentArmor + displayedMechDef.RightTorso.CurrentRearArmor + displayedMechDef.RightArm.CurrentArmor + displayedMechDef.LeftLeg.CurrentArmor + displayedMechDef.RightLeg.CurrentArmor;
				currentStructure = displayedMechDef.Head.CurrentInternalStructure + displayedMechDef.LeftArm.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightArm.CurrentInternalStructure + displayedMechDef.LeftLeg.CurrentInternalStructure + displayedMechDef.RightLeg.CurrentInternalStructure;
				exposed = (displayedMechDef.Head.CurrentArmor <= 0f || displayedMechDef.LeftArm.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentRearArmor <= 0f || displayedMechDef.CenterTorso.CurrentArmor <= 0f || displayedMechDef.CenterTorso.CurrentRearArmor <= 0f || displayedMechDef.RightTorso.CurrentArmor <= 0f || displayedMechDef.RightTorso.CurrentRearArmor <= 0f || displayedMechDef.RightArm.CurrentArmor <= 0f || displayedMechDef.LeftLeg.CurrentArmor <= 0f || displayedMechDef.RightLeg.CurrentArmor <= 0f);
			}
			else if (DisplayedChassisDef != null)
			{
				// The chassis branch leaves current values at 0, and only the exposure flag is
				// set.
				exposed = true;
			}
			if (base.ArmorBar != null && base.StructureBar != null)
			{
				base.ArmorBar.UpdateSummary(currentArmor, false);
				base.StructureBar.UpdateSummary(currentStructure, exposed);
			}
		}

		/// <summary>
		/// Sets every timer far past any flash duration. With flashTime 1, the flash factor in
		/// UpdateMechStructureAndArmor is clamp01(1 - 99.9) = 0, so nothing flashes. Requires Init
		/// to have allocated the arrays.
		/// </summary>
		private void ResetDamageTimes()
		{
			for (int i = 0; i < 8; i++)
			{
				timeSinceArmorDamaged[i] = 99.9f;
				timeSinceRearArmorDamaged[i] = 99.9f;
				timeSinceStructureDamaged[i] = 99.9f;
			}
		}

		/// <summary>
		/// Mirrors a slot when the flip flag for that side is set: 1 and 5, 2 and 4, 6 and 7 swap,
		/// while 0 (head) and 3 (centre torso) stay put. Indices outside 0 to 7 come back
		/// unchanged.
		/// </summary>
		private int GetFlippedIndex(int index, bool isRear)
		{
			if ((!isRear && !flipFrontDisplay) || (isRear && !flipRearDisplay))
			{
				return index;
			}
			switch (index)
			{
			case 0:
				return 0;
			case 1:
				return 5;
			case 2:
				return 4;
			case 3:
				return 3;
			case 4:
				return 2;
			case 5:
				return 1;
			case 6:
				return 7;
			case 7:
				return 6;
			default:
				return index;
			}
		}

		/// <summary>
		/// Restarts the flash for the slot showing the damaged location by zeroing its timers, then
		/// refreshes the summary bars. It does not recompute the cached slot colours; only
		/// RefreshMechStructureAndArmor does that. The message is read through an as-cast to
		/// TakeDamageMessage.
		/// </summary>
		public void OnActorTakeDamage(MessageCenterMessage message)
		{
			TakeDamageMessage takeDamageMessage = message as TakeDamageMessage;
			switch (takeDamageMessage.MechLocation)
			{
			// Head and centre torso sit on fixed slots 0 and 3, so they need no flip lookup.
			case ArmorLocation.Head:
				timeSinceArmorDamaged[0] = 0f;
				timeSinceStructureDamaged[0] = 0f;
				break;
			// Side locations go through GetFlippedIndex. For example, a left arm hit with
			// flipFrontDisplay set flashes slot 5.
			case ArmorLocation.LeftArm:
				timeSinceArmorDamaged[GetFlippedIndex(1, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(1, false)] = 0f;
				break;
			case ArmorLocation.LeftTorso:
				timeSinceArmorDamaged[GetFlippedIndex(2, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(2, false)] = 0f;
				break;
			case ArmorLocation.CenterTorso:
				timeSinceArmorDamaged[3] = 0f;
				timeSinceStructureDamaged[3] = 0f;
				break;
			case ArmorLocation.RightTorso:
				timeSinceArmorDamaged[GetFlippedIndex(4, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(4, false)] = 0f;
				break;
			case ArmorLocation.RightArm:
				timeSinceArmorDamaged[GetFlippedIndex(5, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(5, false)] = 0f;
				break;
			case ArmorLocation.LeftLeg:
				timeSinceArmorDamaged[GetFlippedIndex(6, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(6, false)] = 0f;
				break;
			case ArmorLocation.RightLeg:
				timeSinceArmorDamaged[GetFlippedIndex(7, false)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(7, false)] = 0f;
				break;
			// Rear torso hits flash the rear armor timer and the shared structure timer, both at
			// the index found with the rear flip flag.
			case ArmorLocation.LeftTorsoRear:
				timeSinceRearArmorDamaged[GetFlippedIndex(2, true)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(2, true)] = 0f;
				break;
			case ArmorLocation.CenterTorsoRear:
				timeSinceRearArmorDamaged[3] = 0f;
				timeSinceStructureDamaged[3] = 0f;
				break;
			case ArmorLocation.RightTorsoRear:
				timeSinceRearArmorDamaged[GetFlippedIndex(4, true)] = 0f;
				timeSinceStructureDamaged[GetFlippedIndex(4, true)] = 0f;
				break;
			}
			UpdateArmorStructureBars();
		}

		/// <summary>
		/// Maps a slot and flip flag to the chassis location it displays. The flip swaps left and
		/// right for slots 1, 2, 4, 5, 6 and 7. Structure is not split front and rear, so the
		/// result depends only on index and isFlipped; any index outside 0 to 7 gives None.
		/// </summary>
		public static ChassisLocations GetChassisLocationFromIndex(int index, bool useRearArmor, bool isFlipped)
		{
			switch (index)
			{
			case 0:
				return ChassisLocations.Head;
			case 1:
				if (isFlipped)
				{
					return ChassisLocations.RightArm;
				}
				return ChassisLocations.LeftArm;
			case 2:
				if (isFlipped)
				{
					return ChassisLocations.RightTorso;
				}
				return ChassisLocations.LeftTorso;
			case 3:
				return ChassisLocations.CenterTorso;
			case 4:
				if (isFlipped)
				{
					return ChassisLocations.LeftTorso;
				}
				return ChassisLocations.RightTorso;
			case 5:
				if (isFlipped)
				{
					return ChassisLocations.LeftArm;
				}
				return ChassisLocations.RightArm;
			case 6:
				if (isFlipped)
				{
					return ChassisLocations.RightLeg;
				}
				return ChassisLocations.LeftLeg;
			case 7:
				if (isFlipped)
				{
					return ChassisLocations.LeftLeg;
				}
				return ChassisLocations.RightLeg;
			default:
				return ChassisLocations.None;
			}
		}

		/// <summary>
		/// Live-mech maximum structure: the chassis location's internal structure times the mech's
		/// StructureMultiplier. A null mech logs a warning and gives 0.
		/// </summary>
		public static float GetInitialStructureForLocation(Mech mech, ChassisLocations location)
		{
			if (mech != null)
			{
				return mech.MechDef.GetChassisLocationDef(location).InternalStructure * mech.StructureMultiplier;
			}
			Debug.LogWarning("Error attempting to get initial structure for location " + location);
			return 0f;
		}

		/// <summary>
		/// Live-mech maximum armor from the loadout of the matching chassis location. The three
		/// rear torso locations read AssignedRearArmor. Either value is scaled by ArmorMultiplier;
		/// for example, 40 assigned with a multiplier of 1.5 gives 60.
		/// </summary>
		public static float GetInitialArmorForLocation(Mech mech, ArmorLocation location)
		{
			if (mech != null)
			{
				LocationLoadoutDef locationLoadoutDef = mech.MechDef.GetLocationLoadoutDef(MechStructureRules.GetChassisLocationFromArmorLocation(location));
				if (location == ArmorLocation.CenterTorsoRear || location == ArmorLocation.LeftTorsoRear || location == ArmorLocation.RightTorsoRear)
				{
					return locationLoadoutDef.AssignedRearArmor * mech.ArmorMultiplier;
				}
				return locationLoadoutDef.AssignedArmor * mech.ArmorMultiplier;
			}
			Debug.LogWarning("Error attempting to get initial armor for location " + location);
			return 0f;
		}

		/// <summary>
		/// Unlike the Mech overloads, this one applies no multiplier and returns 1 on null. That
		/// keeps any ratio that uses it as a divisor finite.
		/// </summary>
		public static float GetInitialStructureForLocation(MechDef curMech, ChassisLocations location)
		{
			if (curMech != null)
			{
				return curMech.GetChassisLocationDef(location).InternalStructure;
			}
			Debug.LogWarning("Error attempting to get initial structure for location " + location);
			return 1f;
		}

		/// <summary>
		/// A chassis has no damage state, so this base internal structure serves both as the
		/// maximum and, through GetCurrentStructureForLocation, as the current value.
		/// </summary>
		public static float GetInitialStructureForLocation(ChassisDef chassis, ChassisLocations location)
		{
			if (chassis != null)
			{
				return chassis.GetLocationDef(location).InternalStructure;
			}
			Debug.LogWarning("Error attempting to get initial structure for location " + location);
			return 1f;
		}

		public static float GetInitialArmorForLocation(MechDef curMech, ArmorLocation location)
		{
			if (curMech != null)
			{
				LocationLoadoutDef locationLoadoutDef = curMech.GetLocationLoadoutDef(MechStructureRules.GetChassisLocationFromArmorLocation(location));
				if (location == ArmorLocation.CenterTorsoRear || location == ArmorLocation.LeftTorsoRear || location == ArmorLocation.RightTorsoRear)
				{
					return locationLoadoutDef.AssignedRearArmor;
				}
				return locationLoadoutDef.AssignedArmor;
			}
			Debug.LogWarning("Error attempting to get initial armor for location " + location);
			return 1f;
		}

		/// <summary>
		/// Current structure of a MechDef, taken from the loadout of the chassis location mapped
		/// from the armor location. Front and rear torso therefore give the same value.
		/// </summary>
		public static float GetCurrentStructureForLocation(MechDef curMech, ArmorLocation location)
		{
			if (curMech != null)
			{
				return curMech.GetLocationLoadoutDef(MechStructureRules.GetChassisLocationFromArmorLocation(location)).CurrentInternalStructure;
			}
			Debug.LogWarning("Error attempting to get current structure for location " + location);
			return 0f;
		}

		public static float GetCurrentStructureForLocation(ChassisDef chassis, ArmorLocation location)
		{
			if (chassis != null)
			{
				return chassis.GetLocationDef(MechStructureRules.GetChassisLocationFromArmorLocation(location)).InternalStructure;
			}
			Debug.LogWarning("Error attempting to get current structure for location " + location);
			return 0f;
		}

		/// <summary>
		/// The three rear torso locations read CurrentRearArmor and every other location reads
		/// CurrentArmor. Null logs a warning and gives 0.
		/// </summary>
		public static float GetCurrentArmorForLocation(MechDef curMech, ArmorLocation location)
		{
			if (curMech != null)
			{
				LocationLoadoutDef locationLoadoutDef = curMech.GetLocationLoadoutDef(MechStructureRules.GetChassisLocationFromArmorLocation(location));
				if (location == ArmorLocation.CenterTorsoRear || location == ArmorLocation.LeftTorsoRear || location == ArmorLocation.RightTorsoRear)
				{
					return locationLoadoutDef.CurrentRearArmor;
				}
				return locationLoadoutDef.CurrentArmor;
			}
			Debug.LogWarning("Error attempting to get current armor for location " + location);
			return 0f;
		}

		/// <summary>
		/// For each of the eight slots, resolves the front and rear locations through the flip
		/// flags, reads current and maximum values from whichever source is set, and stores
		/// outline, armor and structure colours in the caches. Nothing is drawn here;
		/// UpdateMechStructureAndArmor paints the caches. Defaults of 0 current over 1 maximum
		/// apply when no source is set.
		/// </summary>
		public void RefreshMechStructureAndArmor()
		{
			for (int i = 0; i < 8; i++)
			{
				ArmorLocation frontArmorLocation = GetArmorLocationFromIndex(i, false, flipFrontDisplay);
				// For slots other than 2, 3 and 4, the rear lookup returns the same armor location
				// as the front. Head, arm and leg slots therefore show matching front and rear
				// colours.
				ArmorLocation rearArmorLocation = GetArmorLocationFromIndex(i, true, flipRearDisplay);
				ChassisLocations frontChassisLocation = GetChassisLocationFromIndex(i, false, flipFrontDisplay);
				ChassisLocations rearChassisLocation = GetChassisLocationFromIndex(i, true, flipRearDisplay);
				float frontArmor = 0f;
				float rearArmor = 0f;
				float frontStructure = 0f;
				float rearStructure = 0f;
				float frontArmorMax = 1f;
				float rearArmorMax = 1f;
				float frontStructureMax = 1f;
				float rearStructureMax = 1f;
				if (DisplayedMech != null)
				{
					frontArmor = displayedMech.GetCurrentArmor(frontArmorLocation);
					rearArmor = displayedMech.GetCurrentArmor(rearArmorLocation);
					frontStructure = displayedMech.GetCurrentStructure(frontChassisLocation);
					rearStructure = displayedMech.GetCurrentStructure(rearChassisLocation);
					frontArmorMax = GetInitialArmorForLocation(displayedMech, frontArmorLocation);
					rearArmorMax = GetInitialArmorForLocation(displayedMech, rearArmorLocation);
					frontStructureMax = GetInitialStructureForLocation(displayedMech, frontChassisLocation);
					rearStructureMax = GetInitialStructureForLocation(displayedMech, rearChassisLocation);
				}
				else if (DisplayedMechDef != null)
				{
					frontArmor = GetCurrentArmorForLocation(displayedMechDef, frontArmorLocation);
					rearArmor = GetCurrentArmorForLocation(displayedMechDef, rearArmorLocation);
					frontStructure = GetCurrentStructureForLocation(displayedMechDef, frontArmorLocation);
					rearStructure = GetCurrentStructureForLocation(displayedMechDef, rearArmorLocation);
					frontArmorMax = GetInitialArmorForLocation(displayedMechDef, frontArmorLocation);
					rearArmorMax = GetInitialArmorForLocation(displayedMechDef, rearArmorLocation);
					frontStructureMax = GetInitialStructureForLocation(displayedMechDef, frontChassisLocation);
					rearStructureMax = GetInitialStructureForLocation(displayedMechDef, rearChassisLocation);
				}
				else if (DisplayedChassisDef != null)
				{
					// A chassis leaves armor at 0, so every slot takes the structure branch below
					// and shows structure at full health.
					frontStructure = GetCurrentStructureForLocation(displayedChassisDef, frontArmorLocation);
					rearStructure = GetCurrentStructureForLocation(displayedChassisDef, rearArmorLocation);
					frontStructureMax = GetInitialStructureForLocation(displayedChassisDef, frontChassisLocation);
					rearStructureMax = GetInitialStructureForLocation(displayedChassisDef, rearChassisLocation);
				}
				// Armor is drawn as gone when none is left, or, with HideArmorWhenStructureDamage,
				// when structure is below its maximum. The slot then shows a damaged-armor outline
				// and coloured structure instead of the armor fill.
				if (frontArmor <= 0f || (HideArmorWhenStructureDamage && frontStructure < frontStructureMax))
				{
					armorOutlineCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged;
					armorCached[i] = Color.clear;
					if (frontStructure <= 0f)
					{
						structureCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed;
					}
					else
					{
						// The lerp parameter is the fraction of structure lost. For example, 12
						// left of 16 gives ratio 0.75 and parameter 0.25 along the structure ramp,
						// snapped to stair steps when they are enabled.
						float frontStructureRatio = frontStructure / frontStructureMax;
						Color frontStructureColor = UIHelpers.getLerpedColorFromArray(cachedHUDStructureColors, 1f - frontStructureRatio, cachedHUDStructureUseStairSteps, cachedHUDStructureNumStairSteps);
						structureCached[i] = frontStructureColor;
					}
				}
				else
				{
					// With ShowArmorAllOrNothing, any remaining armor uses ratio 1, giving
					// parameter 0, the first ramp colour. Otherwise, 30 of 40 gives parameter
					// 0.25.
					float frontArmorRatio = (!ShowArmorAllOrNothing) ? (frontArmor / frontArmorMax) : 1f;
					Color frontArmorColor = UIHelpers.getLerpedColorFromArray(cachedHUDArmorColors, 1f - frontArmorRatio, cachedHUDArmorUseStairSteps, cachedHUDArmorNumStairSteps);
					armorOutlineCached[i] = Color.clear;
					armorCached[i] = frontArmorColor;
					// While armor remains, structure is cleared, so only one of the armor fill and
					// the structure image is visible per slot.
					structureCached[i] = Color.clear;
				}
				// Rear side follows the same rules as the front, using the rear caches.
				if (rearArmor <= 0f || (HideArmorWhenStructureDamage && rearStructure < rearStructureMax))
				{
					armorOutlineRearCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged;
					armorRearCached[i] = Color.clear;
					if (rearStructure <= 0f)
					{
						structureRearCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed;
					}
					else
					{
						float rearStructureRatio = rearStructure / rearStructureMax;
						Color rearStructureColor = UIHelpers.getLerpedColorFromArray(cachedHUDStructureColors, 1f - rearStructureRatio, cachedHUDStructureUseStairSteps, cachedHUDStructureNumStairSteps);
						structureRearCached[i] = rearStructureColor;
					}
				}
				else
				{
					float rearArmorRatio = (!ShowArmorAllOrNothing) ? (rearArmor / rearArmorMax) : 1f;
					Color rearArmorColor = UIHelpers.getLerpedColorFromArray(cachedHUDArmorColors, 1f - rearArmorRatio, cachedHUDArmorUseStairSteps, cachedHUDArmorNumStairSteps);
					armorOutlineRearCached[i] = Color.clear;
					armorRearCached[i] = rearArmorColor;
					structureRearCached[i] = Color.clear;
				}
			}
		}

		/// <summary>
		/// Maps a slot to the armor location it displays. Only slots 2, 3 and 4 honour
		/// useRearArmor, and the flip swaps sides; for example, index 2 flipped with rear gives
		/// RightTorsoRear. Indices outside 0 to 7 give None.
		/// </summary>
		public static ArmorLocation GetArmorLocationFromIndex(int index, bool useRearArmor, bool isFlipped)
		{
			switch (index)
			{
			case 0:
				return ArmorLocation.Head;
			case 1:
				if (isFlipped)
				{
					return ArmorLocation.RightArm;
				}
				return ArmorLocation.LeftArm;
			case 2:
				if (isFlipped)
				{
					if (useRearArmor)
					{
						return ArmorLocation.RightTorsoRear;
					}
					return ArmorLocation.RightTorso;
				}
				if (useRearArmor)
				{
					return ArmorLocation.LeftTorsoRear;
				}
				return ArmorLocation.LeftTorso;
			case 3:
				if (useRearArmor)
				{
					return ArmorLocation.CenterTorsoRear;
				}
				return ArmorLocation.CenterTorso;
			case 4:
				if (isFlipped)
				{
					if (useRearArmor)
					{
						return ArmorLocation.LeftTorsoRear;
					}
					return ArmorLocation.LeftTorso;
				}
				if (useRearArmor)
				{
					return ArmorLocation.RightTorsoRear;
				}
				return ArmorLocation.RightTorso;
			case 5:
				if (isFlipped)
				{
					return ArmorLocation.LeftArm;
				}
				return ArmorLocation.RightArm;
			case 6:
				if (isFlipped)
				{
					return ArmorLocation.RightLeg;
				}
				return ArmorLocation.LeftLeg;
			case 7:
				if (isFlipped)
				{
					return ArmorLocation.LeftLeg;
				}
				return ArmorLocation.RightLeg;
			default:
				return ArmorLocation.None;
			}
		}

		/// <summary>
		/// Per-frame paint of the cached colours. It sets the direction indicators, advances the
		/// three flash timers by Time.deltaTime, then lays the hover highlight, unreachable dimming
		/// and flash over each cached colour. Without a HUD the flash lasts 1 second and flash and
		/// hover are white.
		/// </summary>
		public void UpdateMechStructureAndArmor(AttackDirection shownAttackDirection)
		{
			ShowAttackDirection(shownAttackDirection);
			float flashTime = 1f;
			Color flashColor = Color.white;
			Color hoverColor = Color.white;
			if (HUD != null)
			{
				flashTime = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FlashArmorTime;
				flashColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorFlash.color;
				hoverColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorHovered.color;
			}
			Dictionary<ArmorLocation, int> hitTable = null;
			// The hit table is only fetched in called-shot mode with a real attack direction. In
			// called-shot mode with no direction the table stays null, so every location counts as
			// unreachable and is dimmed.
			if (shownAttackDirection != AttackDirection.None && UseForCalledShots)
			{
				hitTable = HUD.Combat.HitLocation.GetMechHitTable(shownAttackDirection, false);
			}
			for (int i = 0; i < 8; i++)
			{
				timeSinceArmorDamaged[i] += Time.deltaTime;
				timeSinceRearArmorDamaged[i] += Time.deltaTime;
				timeSinceStructureDamaged[i] += Time.deltaTime;
				// The flash factor falls linearly from 1 at the hit to 0 after flashTime. For
				// example, flashTime 1 and 0.25 seconds elapsed gives 0.75, three quarters of the
				// way to the flash colour.
				float armorFlash = Mathf.Clamp01(1f - timeSinceArmorDamaged[i] / flashTime);
				float rearArmorFlash = Mathf.Clamp01(1f - timeSinceRearArmorDamaged[i] / flashTime);
				float structureFlash = Mathf.Clamp01(1f - timeSinceStructureDamaged[i] / flashTime);
				ArmorLocation frontLocation = GetArmorLocationFromIndex(i, false, flipFrontDisplay);
				ArmorLocation rearLocation = GetArmorLocationFromIndex(i, true, flipRearDisplay);
				// A location is reachable when called-shot mode is off, or when the hit table
				// lists it with a non-zero entry.
				bool frontReachable = !UseForCalledShots || (hitTable != null && hitTable.ContainsKey(frontLocation) && hitTable[frontLocation] != 0);
				bool rearReachable = !UseForCalledShots || (hitTable != null && hitTable.ContainsKey(rearLocation) && hitTable[rearLocation] != 0);
				bool frontUnreachable = UseForCalledShots && !frontReachable;
				bool rearUnreachable = UseForCalledShots && !rearReachable;
				// A hovered location is blended halfway toward the hover colour, but only if it is
				// reachable.
				Color outlineColor = (!frontReachable || HoveredArmor != frontLocation) ? armorOutlineCached[i] : Color.Lerp(armorOutlineCached[i], hoverColor, 0.5f);
				if (frontUnreachable)
				{
					outlineColor = Color.Lerp(outlineColor, Color.black, hiddenColorLerp);
				}
				// The flash is applied last, over any dimming, so right after a hit the image is
				// pure flashColor whatever its reachability.
				UIHelpers.SetImageColor(ArmorOutline[i], Color.Lerp(outlineColor, flashColor, armorFlash));
				Color rearOutlineColor = (!rearReachable || HoveredArmor != rearLocation) ? armorOutlineRearCached[i] : Color.Lerp(armorOutlineRearCached[i], hoverColor, 0.5f);
				if (rearUnreachable)
				{
					rearOutlineColor = Color.Lerp(rearOutlineColor, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(ArmorOutlineRear[i], Color.Lerp(rearOutlineColor, flashColor, rearArmorFlash));
				Color armorColor = (!frontReachable || HoveredArmor != frontLocation) ? armorCached[i] : Color.Lerp(armorCached[i], hoverColor, 0.5f);
				if (frontUnreachable)
				{
					armorColor = Color.Lerp(armorColor, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(Armor[i], Color.Lerp(armorColor, flashColor, armorFlash));
				Color rearArmorColor = (!rearReachable || HoveredArmor != rearLocation) ? armorRearCached[i] : Color.Lerp(armorRearCached[i], hoverColor, 0.5f);
				if (rearUnreachable)
				{
					rearArmorColor = Color.Lerp(rearArmorColor, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(ArmorRear[i], Color.Lerp(rearArmorColor, flashColor, rearArmorFlash));
				// Structure images get dimming and flash but no hover highlight. Front and rear
				// structure share the structure flash timer.
				Color structureColor = structureCached[i];
				if (frontUnreachable)
				{
					structureColor = Color.Lerp(structureColor, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(Structure[i], Color.Lerp(structureColor, flashColor, structureFlash));
				Color rearStructureColor = structureRearCached[i];
				if (frontUnreachable)
				{
					rearStructureColor = Color.Lerp(rearStructureColor, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(StructureRear[i], Color.Lerp(rearStructureColor, flashColor, structureFlash));
			}
		}

		/// <summary>
		/// Sets the four corner indicators to Enabled or Highlighted for the attack direction.
		/// FromTop highlights all four, FromFront and ToProne the front pair, FromBack the rear
		/// pair, and None enables all four. Nothing happens unless all four indicators are
		/// assigned, and directions not listed leave them as they were.
		/// </summary>
		protected void ShowAttackDirection(AttackDirection shownAttackDirection)
		{
			if (directionalIndicatorLeftFront != null && directionalIndicatorLeftRear != null && directionalIndicatorRightFront != null && directionalIndicatorRightRear != null)
			{
				switch (shownAttackDirection)
				{
				case AttackDirection.None:
					SetTweens(directionalIndicatorLeftRear, ButtonState.Enabled);
					SetTweens(directionalIndicatorRightRear, ButtonState.Enabled);
					SetTweens(directionalIndicatorLeftFront, ButtonState.Enabled);
					SetTweens(directionalIndicatorRightFront, ButtonState.Enabled);
					break;
				case AttackDirection.FromTop:
					SetTweens(directionalIndicatorLeftRear, ButtonState.Highlighted);
					SetTweens(directionalIndicatorRightRear, ButtonState.Highlighted);
					SetTweens(directionalIndicatorLeftFront, ButtonState.Highlighted);
					SetTweens(directionalIndicatorRightFront, ButtonState.Highlighted);
					break;
				// From the left, the left-side indicator of each view is highlighted. A flip flag
				// moves the highlight to the right-side indicator of that view, because the
				// picture is mirrored.
				case AttackDirection.FromLeft:
					if (flipFrontDisplay)
					{
						SetTweens(directionalIndicatorLeftFront, ButtonState.Enabled);
						SetTweens(directionalIndicatorRightFront, ButtonState.Highlighted);
					}
					else
					{
						SetTweens(directionalIndicatorRightFront, ButtonState.Enabled);
						SetTweens(directionalIndicatorLeftFront, ButtonState.Highlighted);
					}
					if (flipRearDisplay)
					{
						SetTweens(directionalIndicatorLeftRear, ButtonState.Enabled);
						SetTweens(directionalIndicatorRightRear, ButtonState.Highlighted);
					}
					else
					{
						SetTweens(directionalIndicatorRightRear, ButtonState.Enabled);
						SetTweens(directionalIndicatorLeftRear, ButtonState.Highlighted);
					}
					break;
				// Mirror of the FromLeft case: the right-side indicators are highlighted unless
				// that view is flipped.
				case AttackDirection.FromRight:
					if (flipFrontDisplay)
					{
						SetTweens(directionalIndicatorRightFront, ButtonState.Enabled);
						SetTweens(directionalIndicatorLeftFront, ButtonState.Highlighted);
					}
					else
					{
						SetTweens(directionalIndicatorLeftFront, ButtonState.Enabled);
						SetTweens(directionalIndicatorRightFront, ButtonState.Highlighted);
					}
					if (flipRearDisplay)
					{
						SetTweens(directionalIndicatorRightRear, ButtonState.Enabled);
						SetTweens(directionalIndicatorLeftRear, ButtonState.Highlighted);
					}
					else
					{
						SetTweens(directionalIndicatorLeftRear, ButtonState.Enabled);
						SetTweens(directionalIndicatorRightRear, ButtonState.Highlighted);
					}
					break;
				case AttackDirection.FromFront:
				case AttackDirection.ToProne:
					SetTweens(directionalIndicatorLeftRear, ButtonState.Enabled);
					SetTweens(directionalIndicatorRightRear, ButtonState.Enabled);
					SetTweens(directionalIndicatorLeftFront, ButtonState.Highlighted);
					SetTweens(directionalIndicatorRightFront, ButtonState.Highlighted);
					break;
				case AttackDirection.FromBack:
					SetTweens(directionalIndicatorLeftFront, ButtonState.Enabled);
					SetTweens(directionalIndicatorRightFront, ButtonState.Enabled);
					SetTweens(directionalIndicatorLeftRear, ButtonState.Highlighted);
					SetTweens(directionalIndicatorRightRear, ButtonState.Highlighted);
					break;
				}
			}
		}
	}
}
