/*
 * Drives one reusable status indicator on the combat HUD that shows either an icon or a number,
 * plus a description and tooltip buff and debuff lines. Init finds and sets up the child tooltip
 * hover element. The Show methods fill the item and set IsInUse, Free clears it, and
 * UpdateVisibility applies that flag, and whether the icon graphic or number text is empty, to the
 * GameObjects. Entering the Unavailable, Disabled or Enabled button state resets and hides the
 * tooltip.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDStatusStackItem : HBSDOTweenButton
    {
		public SVGImage Icon;
		public LocalizableText numberText;

		[SerializeField]
		private RectTransform backgroundTransform;
		/// <summary>
		/// Found once in Init and may be null; every use checks it except KillToolTip, whose
		/// callers check it.
		/// </summary>
		CombatHUDTooltipHoverElement toolTip { get; set; }
		/// <summary>
		/// Only takes visible effect when UpdateVisibility runs.
		/// </summary>
		public bool IsInUse { get; private set; }

		public RectTransform rectTransform { get; protected set; }

		public void Init(CombatHUD HUD, CombatHUDTooltipHoverElement.ToolTipOrientation toolTipOrientation, Vector3 ToolTipOffset, bool usingTooltips = true)
		{
			rectTransform = this.transform as RectTransform;
			// Passing true also searches inactive children, so a disabled tooltip is still found.
			toolTip = this.GetComponentInChildren<CombatHUDTooltipHoverElement>(true);

			// Orientation and offset are applied only when tooltips are wanted, but an existing
			// tooltip is initialized either way; the error is logged only when tooltips are wanted
			// and none exists.
			if (usingTooltips && toolTipOrientation != CombatHUDTooltipHoverElement.ToolTipOrientation.None)
			{
				if (toolTip != null)
				{
					toolTip.Orientation = toolTipOrientation;
					toolTip.DisplayOffset = ToolTipOffset;
					toolTip.Init(HUD);
				}
				else
				{
					Debug.LogError("ERROR: no tooltip hover element found for status indicator", this);
				}
			}
			else
			{
				if (toolTip != null)
					toolTip.Init(HUD);
				
			}
		}

		/// <summary>
		/// Set by CalculateSize and applied to the background by ResizeViewport.
		/// </summary>
		private float curTextWidth;

		public void ShowIcon(SVGAsset gfx, Localize.Text description, Color color)
		{
			this.ShowIcon(gfx, description);
			Icon.color = color;
		}

		public void ShowExistingIcon(Localize.Text description, Color? color)
		{
			// Keeps the current graphic; a null color keeps the current tint.
			this.ShowIcon(this.Icon.vectorGraphics, description, color ?? this.Icon.color);
		}

		private void SetDescription(Localize.Text description)
		{
			if (this.Text != null)
			{
				this.Text.SetText(description);
				this.Text.RefreshText(true);
				this.Text.SetAllDirty();
				this.Text.ForceMeshUpdate(true);
			}

			if (toolTip != null)
			{
				// After SetToolTipStrings these fields hold the caller's list objects, so Clear
				// empties those lists too.
				toolTip.DebuffStrings.Clear();
				toolTip.BuffStrings.Clear();
				toolTip.BasicString = description;
			}
		}

		public void ShowIcon(SVGAsset gfx, Localize.Text description)
		{
			this.Icon.vectorGraphics = gfx;

			SetDescription(description);

			IsInUse = true;

			// An empty number string tells UpdateVisibility to hide the number, leaving only the
			// icon.
			if (numberText != null)
				numberText.SetText("");
		}

		public void ShowNumber(int number, Localize.Text description)
		{
            // Unlike ShowIcon, this requires numberText to be assigned.
            numberText.SetText(number.ToString());

			SetDescription(description);

			IsInUse = true;


			// A null graphic makes UpdateVisibility hide the icon, leaving only the number.
			if (Icon != null)
				Icon.vectorGraphics = null;
		}

		private void SetToolTipStrings(List<Localize.Text> buffs, List<Localize.Text> debuffs)
		{
			if (toolTip != null)
			{
				// The lists are assigned, not copied; the overloads call this after ShowIcon or
				// ShowNumber because SetDescription would otherwise clear the lists just passed
				// in.
				toolTip.BuffStrings = buffs;
				toolTip.DebuffStrings = debuffs;
			}
		}

		public void ShowIcon(SVGAsset gfx, Localize.Text description, List<Localize.Text> buffs, List<Localize.Text> debuffs)
		{
			this.ShowIcon(gfx, description);
			this.SetToolTipStrings(buffs, debuffs);
		}

		public void ShowNumber(int number, Localize.Text description, List<Localize.Text> buffs, List<Localize.Text> debuffs)
		{
			this.ShowNumber(number, description);
			this.SetToolTipStrings(buffs, debuffs);
		}

		public void Free()
		{
			IsInUse = false;
		}

		/// <summary>
		/// Example: after ShowNumber(3, ...), the icon graphic is null and the text is "3", so the
		/// icon object is hidden and the number shown.
		/// </summary>
		public void UpdateVisibility()
		{
			if (gameObject.activeSelf != IsInUse)
			{
				gameObject.SetActive(IsInUse);
			}

			if(IsInUse){
				if(this.Icon != null){
					bool displayIcon = this.Icon.vectorGraphics != null;

					if(Icon.gameObject.activeSelf != displayIcon)
						Icon.gameObject.SetActive(displayIcon);
				}

					

				if(this.numberText != null){
					bool displayText = this.numberText.text != "";

					if(numberText.gameObject.activeSelf != displayText)
						numberText.gameObject.SetActive(displayText);
				}
			}
		}

		public void AddTooltipString(Localize.Text desc, EffectNature nature)
		{
			if (toolTip != null)
			{
				// Any nature other than Debuff is listed as a buff.
				if (nature == EffectNature.Debuff)
				{
					toolTip.DebuffStrings.Add(desc);
				}
				else
				{
					toolTip.BuffStrings.Add(desc);
				}
			}
		}

		public void AutoSetUnavailable()
		{
			SetState(ButtonState.Unavailable, false);
		}

		public void AutoSetDisabled()
		{
			SetState(ButtonState.Disabled, false);
		}

		private void KillToolTip()
		{			
			toolTip.ResetToolTip();
			toolTip.OnPointerExit(null);
		}

		/// <summary>
		/// Each overridden state entry resets the tooltip so it does not stay open across a state
		/// change.
		/// </summary>
		protected override void Unavailable_OnEnter()
		{
			base.Unavailable_OnEnter();
			if (toolTip != null)
			{
				KillToolTip();
			}
		}

		protected override void Disabled_OnEnter()
		{
			base.Disabled_OnEnter();
			if (toolTip != null)
			{
				KillToolTip();
			}
		}

		protected override void Enabled_OnEnter()
		{
			base.Enabled_OnEnter();
			if (toolTip != null)
			{
				KillToolTip();
			}
		}

		protected void CalculateSize()
		{			
			// Example: bounds width 100 gives 110; a width of zero or less gives 0, collapsing the
			// background horizontally.
			if (Text.textBounds.size.x > 0) {
				this.curTextWidth = Text.textBounds.size.x * 1.1f;
				return;
			} 

			this.curTextWidth = 0f;
		}

		/// <summary>
		/// having the size set based on the parent doesn't seem to work, so we choose to manually resize the background
		/// everytime the text is updated 
		/// </summary>
		public void ResizeViewport()
		{			
			this.CalculateSize();

			if (backgroundTransform != null) {
				// Only the width changes; the background keeps its height.
				backgroundTransform.sizeDelta = new Vector2 (curTextWidth, backgroundTransform.sizeDelta.y);
			}
		}
	}
}
