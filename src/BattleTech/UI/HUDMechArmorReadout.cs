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
	public class HUDMechArmorReadout : HUDArmorReadout
	{
		public bool flipFrontDisplay;

		public bool flipRearDisplay;

		public SVGImage[] Structure;

		public SVGImage[] Armor;

		public SVGImage[] ArmorOutline;

		public SVGImage[] StructureRear;

		public SVGImage[] ArmorRear;

		public SVGImage[] ArmorOutlineRear;

		private ChassisDef displayedChassisDef;

		private MechDef displayedMechDef;

		private Mech displayedMech;

		public LocalizableText HoverInfoTextArmor;

		public LocalizableText HoverInfoTextStructure;

		public ZENVORIAButton directionalIndicatorLeftFront;

		public ZENVORIAButton directionalIndicatorRightFront;

		public ZENVORIAButton directionalIndicatorLeftRear;

		public ZENVORIAButton directionalIndicatorRightRear;

		public float hiddenColorLerp = 0.8f;

		public CombatHUD HUD { get; private set; }

		private Color[] structureCached { get; set; }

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
			// Only a change of reference resets bars and flash timers. Assigning the same object
			// again just refreshes colours and hover text. Assigning one display source clears the
			// other two, so at most one is set; readers check Mech, then MechDef, then ChassisDef.
			set
			{
				if ((object)displayedChassisDef != (object)value)
				{
					displayedChassisDef = value;
					displayedMech = null;
					displayedMechDef = null;
					// Bars are reset before the timers and refresh. Setting null still resets the
					// bars, to 0 of 1.
					ResetArmorStructureBars();
					ResetDamageTimes();
				}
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
				if ((object)displayedMechDef != (object)value)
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
				if ((object)displayedMech != (object)value)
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

		public ArmorLocation HoveredArmor { get; private set; }

		/// <summary>
		/// Must run before any Displayed* setter or update, since it allocates the 8-slot colour
		/// and timer arrays those use.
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
			// Without a HUD, a two-colour gradient with 5 stair steps stands in for the look
			// constants.
			if ((UnityEngine.Object)HUD != (UnityEngine.Object)null)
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
			List<CombatHUDMechTrayArmorHover> componentsInChildren = new List<CombatHUDMechTrayArmorHover>();
			// Passing true includes inactive hover children, so they are wired up as well.
			GetComponentsInChildren<CombatHUDMechTrayArmorHover>(true, componentsInChildren);
			for (int i = 0; i < componentsInChildren.Count; i++)
			{
				componentsInChildren[i].Init(HUD, this, useHoversForCalledShots);
			}
		}

		public void SetHoveredArmor(ArmorLocation location)
		{
			HoveredArmor = location;
			RefreshHoverInfo();
		}

		/// <summary>
		/// Clears only if this location is still the hovered one, so a late exit from an old
		/// section does not wipe a newer hover.
		/// </summary>
		public void ClearHoveredArmor(ArmorLocation location)
		{
			if (HoveredArmor == location)
			{
				HoveredArmor = ArmorLocation.None;
				RefreshHoverInfo();
			}
		}

		private void RefreshHoverInfo()
		{
			// Does nothing unless both texts and both bars are assigned.
			if (!((UnityEngine.Object)HoverInfoTextArmor == (UnityEngine.Object)null) && !((UnityEngine.Object)HoverInfoTextStructure == (UnityEngine.Object)null) && !((UnityEngine.Object)base.ArmorBar == (UnityEngine.Object)null) && !((UnityEngine.Object)base.StructureBar == (UnityEngine.Object)null))
			{
				float num;
				float num2;
				float num3;
				float num4;
				// With no section hovered, totals are shown: "current / max" for a live mech, and
				// current only for a MechDef or ChassisDef. A chassis shows 0 armor.
				if (HoveredArmor == ArmorLocation.None)
				{
					num = 0f;
					num2 = 0f;
					if (DisplayedMech != null)
					{
						num = displayedMech.GetCurrentArmor(ArmorLocation.Head) + displayedMech.GetCurrentArmor(ArmorLocation.CenterTorso) + displayedMech.GetCurrentArmor(ArmorLocation.CenterTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.LeftTorso) + displayedMech.GetCurrentArmor(ArmorLocation.LeftTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.RightTorso) + displayedMech.GetCurrentArmor(ArmorLocation.RightTorsoRear) + displayedMech.GetCurrentArmor(ArmorLocation.LeftArm) + displayedMech.GetCurrentArmor(ArmorLocation.RightArm) + displayedMech.GetCurrentArmor(ArmorLocation.LeftLeg) + displayedMech.GetCurrentArmor(ArmorLocation.RightLeg);
						num2 = displayedMech.GetCurrentStructure(ChassisLocations.Head) + displayedMech.GetCurrentStructure(ChassisLocations.CenterTorso) + displayedMech.GetCurrentStructure(ChassisLocations.LeftTorso) + displayedMech.GetCurrentStructure(ChassisLocations.RightTorso) + displayedMech.GetCurrentStructure(ChassisLocations.LeftArm) + displayedMech.GetCurrentStructure(ChassisLocations.RightArm) + displayedMech.GetCurrentStructure(ChassisLocations.LeftLeg) + displayedMech.GetCurrentStructure(ChassisLocations.RightLeg);
						num3 = GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.Head) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.CenterTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.CenterTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightTorso) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightTorsoRear) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftArm) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightArm) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.LeftLeg) + GetInitialArmorForLocation(displayedMech.MechDef, ArmorLocation.RightLeg);
						num4 = GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.Head) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.CenterTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightTorso) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftArm) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightArm) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.LeftLeg) + GetInitialStructureForLocation(displayedMech.MechDef, ChassisLocations.RightLeg);
						HoverInfoTextArmor.SetText("{0} / {1}", FormatForSummary(num), FormatForSummary(num3));
						HoverInfoTextStructure.SetText("{0} / {1}", FormatForSummary(num2), FormatForSummary(num4));
					}
					else if (DisplayedMechDef != null)
					{
						num = GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.Head) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.CenterTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.CenterTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightTorso) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightTorsoRear) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftArm) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightArm) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.LeftLeg) + GetCurrentArmorForLocation(displayedMechDef, ArmorLocation.RightLeg);
						num2 = GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.Head) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.CenterTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightTorso) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftArm) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightArm) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.LeftLeg) + GetCurrentStructureForLocation(displayedMechDef, ArmorLocation.RightLeg);
						HoverInfoTextArmor.SetText("{0}", FormatForSummary(num));
						HoverInfoTextStructure.SetText("{0}", FormatForSummary(num2));
					}
					else if (DisplayedChassisDef != null)
					{
						num2 = GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.Head) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.CenterTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightTorso) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftArm) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightArm) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.LeftLeg) + GetCurrentStructureForLocation(displayedChassisDef, ArmorLocation.RightLeg);
						HoverInfoTextArmor.SetText("{0}", FormatForSummary(num));
						HoverInfoTextStructure.SetText("{0}", FormatForSummary(num2));
					}
					// Restores the summary bars after a hovered section had replaced them.
					ResetArmorStructureBars();
				}
				else
				{
					// Defaults of 0 out of 1 are shown when nothing is displayed. A chassis shows
					// armor 0/1 and full structure.
					num3 = 1f;
					float num5 = 0f;
					num4 = 1f;
					float num6 = 0f;
					// A rear torso location shows rear armor but the structure of its shared
					// chassis location.
					ChassisLocations chassisLocationFromArmorLocation = MechStructureRules.GetChassisLocationFromArmorLocation(HoveredArmor);
					if (DisplayedMech != null)
					{
						num3 = GetInitialArmorForLocation(displayedMech, HoveredArmor);
						num5 = displayedMech.GetCurrentArmor(HoveredArmor);
						num4 = GetInitialStructureForLocation(displayedMech, chassisLocationFromArmorLocation);
						num6 = displayedMech.GetCurrentStructure(chassisLocationFromArmorLocation);
					}
					else if (DisplayedMechDef != null)
					{
						num3 = GetInitialArmorForLocation(displayedMechDef, HoveredArmor);
						num5 = GetCurrentArmorForLocation(displayedMechDef, HoveredArmor);
						num4 = GetInitialStructureForLocation(displayedMechDef, chassisLocationFromArmorLocation);
						num6 = GetCurrentStructureForLocation(displayedMechDef, HoveredArmor);
					}
					else if (DisplayedChassisDef != null)
					{
						num4 = GetInitialStructureForLocation(displayedChassisDef, chassisLocationFromArmorLocation);
						num6 = num4;
					}
					HoverInfoTextArmor.SetText(string.Format("{0} / {1}", FormatForSummary(num5), FormatForSummary(num3)));
					base.ArmorBar.ShowNewComponent(num5, num3, false);
					HoverInfoTextStructure.SetText(string.Format("{0} / {1}", FormatForSummary(num6), FormatForSummary(num4)));
					// Structure is flagged as exposed once the hovered section has less than 1
					// armor.
					base.StructureBar.ShowNewComponent(num6, num4, (num5 < 1f));
				}
			}
		}

		/// <summary>
		/// Values strictly between 0.01 and 1 round up to 1, so a sliver of armor does not read as
		/// 0. Everything else truncates toward zero. For example, 0.5 gives 1, 0.005 gives 0 and
		/// 12.9 gives 12.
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
		/// Sets both current and max on the bars. With nothing displayed they show 0 of 1; a
		/// chassis shows structure at full.
		/// </summary>
		private void ResetArmorStructureBars()
		{
			float num = 0f;
			float num2 = 1f;
			float num3 = 0f;
			float num4 = 1f;
			bool isAnyStructureExposed = true;
			if (DisplayedMech != null)
			{
				num = displayedMech.SummaryArmorCurrent;
				num2 = displayedMech.SummaryArmorMax;
				num3 = displayedMech.SummaryStructureCurrent;
				num4 = displayedMech.SummaryStructureMax;
				isAnyStructureExposed = displayedMech.IsAnyStructureExposed;
			}
			else if (DisplayedMechDef != null)
			{
				num = displayedMechDef.Head.CurrentArmor + displayedMechDef.LeftArm.CurrentArmor + displayedMechDef.LeftTorso.CurrentArmor + displayedMechDef.LeftTorso.CurrentRearArmor + displayedMechDef.CenterTorso.CurrentArmor + displayedMechDef.CenterTorso.CurrentRearArmor + displayedMechDef.RightTorso.CurrentArmor + displayedMechDef.RightTorso.CurrentRearArmor + displayedMechDef.RightArm.CurrentArmor + displayedMechDef.LeftLeg.CurrentArmor + displayedMechDef.RightLeg.CurrentArmor;
				num2 = displayedMechDef.Head.AssignedArmor + displayedMechDef.LeftArm.AssignedArmor + displayedMechDef.LeftTorso.AssignedArmor + displayedMechDef.LeftTorso.AssignedRearArmor + displayedMechDef.CenterTorso.AssignedArmor + displayedMechDef.CenterTorso.AssignedRearArmor + displayedMechDef.RightTorso.AssignedArmor + displayedMechDef.RightTorso.AssignedRearArmor + displayedMechDef.RightArm.AssignedArmor + displayedMechDef.LeftLeg.AssignedArmor + displayedMechDef.RightLeg.AssignedArmor;
				num3 = displayedMechDef.Head.CurrentInternalStructure + displayedMechDef.LeftArm.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightArm.CurrentInternalStructure + displayedMechDef.LeftLeg.CurrentInternalStructure + displayedMechDef.RightLeg.CurrentInternalStructure;
				num4 = displayedMechDef.Chassis.Head.InternalStructure + displayedMechDef.Chassis.LeftArm.InternalStructure + displayedMechDef.Chassis.LeftTorso.InternalStructure + displayedMechDef.Chassis.LeftTorso.InternalStructure + displayedMechDef.Chassis.CenterTorso.InternalStructure + displayedMechDef.Chassis.CenterTorso.InternalStructure + displayedMechDef.Chassis.RightTorso.InternalStructure + displayedMechDef.Chassis.RightTorso.InternalStructure + displayedMechDef.Chassis.RightArm.InternalStructure + displayedMechDef.Chassis.LeftLeg.InternalStructure + displayedMechDef.Chassis.RightLeg.InternalStructure;
				// Structure counts as exposed if any single armor face is at or below 0.
				isAnyStructureExposed = (displayedMechDef.Head.CurrentArmor <= 0f || displayedMechDef.LeftArm.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentRearArmor <= 0f || displayedMechDef.CenterTorso.CurrentArmor <= 0f || displayedMechDef.CenterTorso.CurrentRearArmor <= 0f || displayedMechDef.RightTorso.CurrentArmor <= 0f || displayedMechDef.RightTorso.CurrentRearArmor <= 0f || displayedMechDef.RightArm.CurrentArmor <= 0f || displayedMechDef.LeftLeg.CurrentArmor <= 0f || displayedMechDef.RightLeg.CurrentArmor <= 0f);
			}
			else if (DisplayedChassisDef != null)
			{
				num4 = (num3 = displayedChassisDef.Head.InternalStructure + displayedChassisDef.LeftArm.InternalStructure + displayedChassisDef.LeftTorso.InternalStructure + displayedChassisDef.LeftTorso.InternalStructure + displayedChassisDef.CenterTorso.InternalStructure + displayedChassisDef.CenterTorso.InternalStructure + displayedChassisDef.RightTorso.InternalStructure + displayedChassisDef.RightTorso.InternalStructure + displayedChassisDef.RightArm.InternalStructure + displayedChassisDef.LeftLeg.InternalStructure + displayedChassisDef.RightLeg.InternalStructure);
				isAnyStructureExposed = true;
			}
			if ((UnityEngine.Object)base.ArmorBar != (UnityEngine.Object)null && (UnityEngine.Object)base.StructureBar != (UnityEngine.Object)null)
			{
				base.ArmorBar.ShowNewSummary(num, num2, false);
				base.StructureBar.ShowNewSummary(num3, num4, isAnyStructureExposed);
			}
		}

		/// <summary>
		/// Pushes only current values; the max values set by the last reset are kept.
		/// </summary>
		private void UpdateArmorStructureBars()
		{
			float value = 0f;
			float value2 = 0f;
			bool exposed = true;
			if (DisplayedMech != null)
			{
				value = displayedMech.SummaryArmorCurrent;
				value2 = displayedMech.SummaryStructureCurrent;
				exposed = displayedMech.IsAnyStructureExposed;
			}
			else if (DisplayedMechDef != null)
			{
				value = displayedMechDef.Head.CurrentArmor + displayedMechDef.LeftArm.CurrentArmor + displayedMechDef.LeftTorso.CurrentArmor + displayedMechDef.LeftTorso.CurrentRearArmor + displayedMechDef.CenterTorso.CurrentArmor + displayedMechDef.CenterTorso.CurrentRearArmor + displayedMechDef.RightTorso.CurrentArmor + displayedMechDef.RightTorso.CurrentRearArmor + displayedMechDef.RightArm.CurrentArmor + displayedMechDef.LeftLeg.CurrentArmor + displayedMechDef.RightLeg.CurrentArmor;
				value2 = displayedMechDef.Head.CurrentInternalStructure + displayedMechDef.LeftArm.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.LeftTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.CenterTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightTorso.CurrentInternalStructure + displayedMechDef.RightArm.CurrentInternalStructure + displayedMechDef.LeftLeg.CurrentInternalStructure + displayedMechDef.RightLeg.CurrentInternalStructure;
				exposed = (displayedMechDef.Head.CurrentArmor <= 0f || displayedMechDef.LeftArm.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentArmor <= 0f || displayedMechDef.LeftTorso.CurrentRearArmor <= 0f || displayedMechDef.CenterTorso.CurrentArmor <= 0f || displayedMechDef.CenterTorso.CurrentRearArmor <= 0f || displayedMechDef.RightTorso.CurrentArmor <= 0f || displayedMechDef.RightTorso.CurrentRearArmor <= 0f || displayedMechDef.RightArm.CurrentArmor <= 0f || displayedMechDef.LeftLeg.CurrentArmor <= 0f || displayedMechDef.RightLeg.CurrentArmor <= 0f);
			}
			else if (DisplayedChassisDef != null)
			{
				exposed = true;
			}
			if ((UnityEngine.Object)base.ArmorBar != (UnityEngine.Object)null && (UnityEngine.Object)base.StructureBar != (UnityEngine.Object)null)
			{
				base.ArmorBar.UpdateSummary(value, false);
				base.StructureBar.UpdateSummary(value2, exposed);
			}
		}

		private void ResetDamageTimes()
		{
			for (int i = 0; i < 8; i++)
			{
				// 99.9 s is far past any flash time, so the clamped flash weight starts at 0 and
				// nothing flashes on a newly shown unit.
				timeSinceArmorDamaged[i] = 99.9f;
				timeSinceRearArmorDamaged[i] = 99.9f;
				timeSinceStructureDamaged[i] = 99.9f;
			}
		}

		/// <summary>
		/// Maps a slot to its mirrored slot when that view is flipped: 1↔5, 2↔4 and 6↔7 swap, while
		/// 0 and 3 stay put. For example, a left-arm hit on a flipped front view lands in slot 5.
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

		public void OnActorTakeDamage(MessageCenterMessage message)
		{
			// Expects a TakeDamageMessage for the displayed unit; the message is not checked
			// against the displayed mech here.
			TakeDamageMessage takeDamageMessage = message as TakeDamageMessage;
			// Hits restart the flash timers of the slot that shows the location. The structure
			// timer is shared by the front and rear structure images, so rear torso hits restart
			// it too. Locations not listed change no timer but still refresh the bars.
			switch (takeDamageMessage.MechLocation)
			{
			case ArmorLocation.Head:
				timeSinceArmorDamaged[0] = 0f;
				timeSinceStructureDamaged[0] = 0f;
				break;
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
		/// Front and rear share one chassis location, so useRearArmor does not change the result.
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
		/// Scaled by the mech's multiplier so the max matches its current values. A null mech logs
		/// and returns 0.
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

		public static float GetInitialArmorForLocation(Mech mech, ArmorLocation location)
		{
			if (mech != null)
			{
				// Rear torso locations use the rear armor assigned to the same loadout location.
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
		/// Unlike the Mech overload, a null def logs and returns 1.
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

		public static float GetCurrentStructureForLocation(MechDef curMech, ArmorLocation location)
		{
			if (curMech != null)
			{
				return curMech.GetLocationLoadoutDef(MechStructureRules.GetChassisLocationFromArmorLocation(location)).CurrentInternalStructure;
			}
			Debug.LogWarning("Error attempting to get current structure for location " + location);
			return 0f;
		}

		/// <summary>
		/// A bare chassis has no damage state, so current structure is its full internal structure.
		/// </summary>
		public static float GetCurrentStructureForLocation(ChassisDef chassis, ArmorLocation location)
		{
			if (chassis != null)
			{
				return chassis.GetLocationDef(MechStructureRules.GetChassisLocationFromArmorLocation(location)).InternalStructure;
			}
			Debug.LogWarning("Error attempting to get current structure for location " + location);
			return 0f;
		}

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
		/// Recomputes the cached colours for all 8 slots, front and rear. Slots are 0 head, 1 left
		/// arm, 2 left torso, 3 center torso, 4 right torso, 5 right arm, 6 left leg, 7 right leg,
		/// mirrored when flipped. The image arrays need at least 8 entries in that order. For a
		/// chassis alone, armor stays 0, so every slot shows full structure.
		/// </summary>
		public void RefreshMechStructureAndArmor()
		{
			for (int i = 0; i < 8; i++)
			{
				ArmorLocation armorLocationFromIndex = GetArmorLocationFromIndex(i, false, flipFrontDisplay);
				ArmorLocation armorLocationFromIndex2 = GetArmorLocationFromIndex(i, true, flipRearDisplay);
				ChassisLocations chassisLocationFromIndex = GetChassisLocationFromIndex(i, false, flipFrontDisplay);
				ChassisLocations chassisLocationFromIndex2 = GetChassisLocationFromIndex(i, true, flipRearDisplay);
				float num = 0f;
				float num2 = 0f;
				float num3 = 0f;
				float num4 = 0f;
				float num5 = 1f;
				float num6 = 1f;
				float num7 = 1f;
				float num8 = 1f;
				if (DisplayedMech != null)
				{
					num = displayedMech.GetCurrentArmor(armorLocationFromIndex);
					num2 = displayedMech.GetCurrentArmor(armorLocationFromIndex2);
					num3 = displayedMech.GetCurrentStructure(chassisLocationFromIndex);
					num4 = displayedMech.GetCurrentStructure(chassisLocationFromIndex2);
					num5 = GetInitialArmorForLocation(displayedMech, armorLocationFromIndex);
					num6 = GetInitialArmorForLocation(displayedMech, armorLocationFromIndex2);
					num7 = GetInitialStructureForLocation(displayedMech, chassisLocationFromIndex);
					num8 = GetInitialStructureForLocation(displayedMech, chassisLocationFromIndex2);
				}
				else if (DisplayedMechDef != null)
				{
					num = GetCurrentArmorForLocation(displayedMechDef, armorLocationFromIndex);
					num2 = GetCurrentArmorForLocation(displayedMechDef, armorLocationFromIndex2);
					num3 = GetCurrentStructureForLocation(displayedMechDef, armorLocationFromIndex);
					num4 = GetCurrentStructureForLocation(displayedMechDef, armorLocationFromIndex2);
					num5 = GetInitialArmorForLocation(displayedMechDef, armorLocationFromIndex);
					num6 = GetInitialArmorForLocation(displayedMechDef, armorLocationFromIndex2);
					num7 = GetInitialStructureForLocation(displayedMechDef, chassisLocationFromIndex);
					num8 = GetInitialStructureForLocation(displayedMechDef, chassisLocationFromIndex2);
				}
				else if (DisplayedChassisDef != null)
				{
					num3 = GetCurrentStructureForLocation(displayedChassisDef, armorLocationFromIndex);
					num4 = GetCurrentStructureForLocation(displayedChassisDef, armorLocationFromIndex2);
					num7 = GetInitialStructureForLocation(displayedChassisDef, chassisLocationFromIndex);
					num8 = GetInitialStructureForLocation(displayedChassisDef, chassisLocationFromIndex2);
				}
				// Armor is drawn only while it is above zero, and, when
				// HideArmorWhenStructureDamage is set, only while structure is still at full.
				// Otherwise the armor fill is cleared, the outline shows the damaged colour and
				// the structure image takes over.
				if (num <= 0f || (HideArmorWhenStructureDamage && num3 < num7))
				{
					armorOutlineCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged;
					armorCached[i] = Color.clear;
					if (num3 <= 0f)
					{
						structureCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed;
					}
					else
					{
						// Structure colour is picked by damage fraction 1 - current/max. For
						// example, 30 of 40 gives 0.25 along the structure gradient.
						float t = num3 / num7;
						Color color = UIHelpers.getLerpedColorFromArray(cachedHUDStructureColors, 1f - t, cachedHUDStructureUseStairSteps, cachedHUDStructureNumStairSteps);
						structureCached[i] = color;
					}
				}
				else
				{
					// In all-or-nothing mode any remaining armor uses the undamaged end of the
					// gradient.
					float t2 = (!ShowArmorAllOrNothing) ? (num / num5) : 1f;
					Color color2 = UIHelpers.getLerpedColorFromArray(cachedHUDArmorColors, 1f - t2, cachedHUDArmorUseStairSteps, cachedHUDArmorNumStairSteps);
					armorOutlineCached[i] = Color.clear;
					armorCached[i] = color2;
					// While armor is shown, the structure image under it is cleared.
					structureCached[i] = Color.clear;
				}
				if (num2 <= 0f || (HideArmorWhenStructureDamage && num4 < num8))
				{
					armorOutlineRearCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged;
					armorRearCached[i] = Color.clear;
					if (num4 <= 0f)
					{
						structureRearCached[i] = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.structureDestroyed;
					}
					else
					{
						float t3 = num4 / num8;
						Color color3 = UIHelpers.getLerpedColorFromArray(cachedHUDStructureColors, 1f - t3, cachedHUDStructureUseStairSteps, cachedHUDStructureNumStairSteps);
						structureRearCached[i] = color3;
					}
				}
				else
				{
					float t4 = (!ShowArmorAllOrNothing) ? (num2 / num6) : 1f;
					Color color4 = UIHelpers.getLerpedColorFromArray(cachedHUDArmorColors, 1f - t4, cachedHUDArmorUseStairSteps, cachedHUDArmorNumStairSteps);
					armorOutlineRearCached[i] = Color.clear;
					armorRearCached[i] = color4;
					structureRearCached[i] = Color.clear;
				}
			}
		}

		/// <summary>
		/// Only slots 2, 3 and 4 have a distinct rear armor location. Other slots return their
		/// front location for the rear view too.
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

		public void UpdateMechStructureAndArmor(AttackDirection shownAttackDirection)
		{
			ShowAttackDirection(shownAttackDirection);
			// Without a HUD, flashes last 1 s and the flash and hover colours are white.
			float num = 1f;
			Color t = Color.white;
			Color b = Color.white;
			if ((UnityEngine.Object)HUD != (UnityEngine.Object)null)
			{
				num = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FlashArmorTime;
				t = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorFlash.color;
				b = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorHovered.color;
			}
			Dictionary<ArmorLocation, int> dictionary = null;
			// Reading the hit table uses HUD.Combat, so a HUD is needed whenever called shots are
			// on and a nonzero direction is shown.
			if (shownAttackDirection != 0 && UseForCalledShots)
			{
				dictionary = HUD.Combat.HitLocation.GetMechHitTable(shownAttackDirection, false);
			}
			for (int i = 0; i < 8; i++)
			{
				// Timers only grow each frame; a hit sets them back to 0.
				timeSinceArmorDamaged[i] += Time.deltaTime;
				timeSinceRearArmorDamaged[i] += Time.deltaTime;
				timeSinceStructureDamaged[i] += Time.deltaTime;
				// Flash weight falls linearly from 1 at the hit to 0 after FlashArmorTime. For
				// example, with 0.5 s and 0.25 s elapsed the section is half flash colour, and it
				// is fully settled from 0.5 s on.
				float t2 = Mathf.Clamp01(1f - timeSinceArmorDamaged[i] / num);
				float t3 = Mathf.Clamp01(1f - timeSinceRearArmorDamaged[i] / num);
				float t4 = Mathf.Clamp01(1f - timeSinceStructureDamaged[i] / num);
				ArmorLocation armorLocationFromIndex = GetArmorLocationFromIndex(i, false, flipFrontDisplay);
				ArmorLocation armorLocationFromIndex2 = GetArmorLocationFromIndex(i, true, flipRearDisplay);
				// A section counts as reachable only if the hit table has its location with a
				// nonzero weight. With called shots on and no table (a zero direction), every
				// section is darkened; with called shots off, every section counts as reachable.
				bool flag = !UseForCalledShots || (dictionary != null && dictionary.ContainsKey(armorLocationFromIndex) && dictionary[armorLocationFromIndex] != 0);
				bool flag2 = !UseForCalledShots || (dictionary != null && dictionary.ContainsKey(armorLocationFromIndex2) && dictionary[armorLocationFromIndex2] != 0);
				bool flag3 = UseForCalledShots && !flag;
				bool flag4 = UseForCalledShots && !flag2;
				// Hovered reachable sections are pulled halfway toward the hover colour before any
				// darkening.
				Color a = (!flag || HoveredArmor != armorLocationFromIndex) ? armorOutlineCached[i] : Color.Lerp(armorOutlineCached[i], b, 0.5f);
				if (flag3)
				{
					// Unreachable sections are pulled hiddenColorLerp of the way toward black; the
					// default 0.8 leaves a fifth of the colour.
					a = Color.Lerp(a, Color.black, hiddenColorLerp);
				}
				// The flash blend is applied last, so a fresh hit still shows on hovered or
				// darkened sections.
				UIHelpers.SetImageColor(ArmorOutline[i], Color.Lerp(a, t, t2));
				Color a2 = (!flag2 || HoveredArmor != armorLocationFromIndex2) ? armorOutlineRearCached[i] : Color.Lerp(armorOutlineRearCached[i], b, 0.5f);
				if (flag4)
				{
					a2 = Color.Lerp(a2, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(ArmorOutlineRear[i], Color.Lerp(a2, t, t3));
				Color a3 = (!flag || HoveredArmor != armorLocationFromIndex) ? armorCached[i] : Color.Lerp(armorCached[i], b, 0.5f);
				if (flag3)
				{
					a3 = Color.Lerp(a3, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(Armor[i], Color.Lerp(a3, t, t2));
				Color a4 = (!flag2 || HoveredArmor != armorLocationFromIndex2) ? armorRearCached[i] : Color.Lerp(armorRearCached[i], b, 0.5f);
				if (flag4)
				{
					a4 = Color.Lerp(a4, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(ArmorRear[i], Color.Lerp(a4, t, t3));
				Color a5 = structureCached[i];
				if (flag3)
				{
					a5 = Color.Lerp(a5, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(Structure[i], Color.Lerp(a5, t, t4));
				Color a6 = structureRearCached[i];
				if (flag3)
				{
					a6 = Color.Lerp(a6, Color.black, hiddenColorLerp);
				}
				UIHelpers.SetImageColor(StructureRear[i], Color.Lerp(a6, t, t4));
			}
		}

		/// <summary>
		/// All four indicators must be assigned or nothing changes. Left and right indicators swap
		/// when that view is flipped. From top lights all four, prone is treated as frontal, and
		/// other directions leave the current states as they are.
		/// </summary>
		protected void ShowAttackDirection(AttackDirection shownAttackDirection)
		{
			if ((UnityEngine.Object)directionalIndicatorLeftFront != (UnityEngine.Object)null && (UnityEngine.Object)directionalIndicatorLeftRear != (UnityEngine.Object)null && (UnityEngine.Object)directionalIndicatorRightFront != (UnityEngine.Object)null && (UnityEngine.Object)directionalIndicatorRightRear != (UnityEngine.Object)null)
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
