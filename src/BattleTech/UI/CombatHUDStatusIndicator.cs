/*
 * Drives a single status icon slot. A caller fills its graphic, colours, scale and hover text
 * through one of the ShowIcon overloads, and that marks the slot in use. Free clears the in-use
 * flag, and UpdateVisibility then turns the GameObject on or off to match, so visibility follows
 * only after that call. Init decides where hover text goes: a side-panel element if one exists or
 * can be added, otherwise a tooltip element. If neither is used, raycasting is switched off.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SVGImporter;
using Text = Localize.Text;

namespace BattleTech.UI
{
	public class CombatHUDStatusIndicator : MonoBehaviour
	{

		public SVGImage Icon;
		public SVGImage Frame;
		public Graphic Background;
		public bool IsInUse {get; private set; }

		const float TIME_ANIM_MULT = 7.5f;
		const float SIZE_ANIM_MULT = 1f;

		private CombatHUDTooltipHoverElement toolTip { get; set; }
		private CombatHUDSidePanelHoverElement sidePanelTip { get; set; }

		/// <summary>
		/// A side-panel element is looked up in children and added to this object when missing.
		/// When one is present, it is initialized and the tooltip element is destroyed, so hover
		/// text then goes through the side panel.
		/// </summary>
		public void Init(CombatHUD HUD, CombatHUDTooltipHoverElement.ToolTipOrientation toolTipOrientation, Vector3 ToolTipOffset)
		{
			sidePanelTip = this.GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
			if(sidePanelTip == null)
				sidePanelTip = this.gameObject.AddComponent<CombatHUDSidePanelHoverElement>();
			if(sidePanelTip != null)
			{
				sidePanelTip.Init(HUD);

				toolTip = this.GetComponentInChildren<CombatHUDTooltipHoverElement>(true);
				GameObject.Destroy(toolTip);
			}
			else if(toolTipOrientation != CombatHUDTooltipHoverElement.ToolTipOrientation.None)
			{
				toolTip = this.GetComponentInChildren<CombatHUDTooltipHoverElement>(true);

				if (toolTip != null)
				{
					toolTip.Orientation = toolTipOrientation;
					toolTip.DisplayOffset = ToolTipOffset;
					toolTip.Init(HUD);
				}
				else
				{
					Debug.LogError($"ERROR: no tooltip hover element found for status indicator", this);
				}
			}
			else
			{
				// No hover element is wanted here, so the graphics stop catching pointer raycasts.
				Icon.raycastTarget = false;
				Frame.raycastTarget = false;
				Background.raycastTarget = false;
			}

		}

		/// <summary>
		/// Sets the scale once per call. The sine is remapped to 0..1 and squared, which gives a
		/// scale between 1.25 and 2.25; a sine of 0 gives 0.5, squared to 0.25, for a scale of 1.5.
		/// The cycle lasts about 0.84 s (2π/7.5), so the pulse only animates if ShowIcon is called
		/// repeatedly.
		/// </summary>
		void ShowAnim(bool pulse)
		{
			if(pulse)
			{
				float sinVal = (Mathf.Sin(Time.realtimeSinceStartup * TIME_ANIM_MULT) * 0.5f) + 0.5f;
				sinVal *= sinVal;

				this.transform.localScale = Vector3.one * (1.25f + (sinVal * SIZE_ANIM_MULT));
			}
			else
			{
				this.transform.localScale = Vector3.one;
			}
		}

		// static icon, no tooltip
		public void ShowIcon(SVGAsset gfx, Color iconColor, Color frameColor, Color bgColor, Vector3 scale, bool pulse = false)
		{
			this.Icon.vectorGraphics = gfx;
			this.Icon.color = iconColor;
			this.Icon.rectTransform.localScale = scale;
			this.Frame.color = frameColor;
			this.Background.color = bgColor;
			IsInUse = true;
			ShowAnim(pulse);
		}

		/// <summary>
		/// Clears any earlier buff and debuff lines before setting the basic text, so the tooltip
		/// shows only this description.
		/// </summary>
		public void ShowIcon(SVGAsset gfx, Color iconColor, Color frameColor, Color bgColor, Text description, Vector3 scale, bool pulse = false)
		{
			ShowIcon(gfx, iconColor, frameColor, bgColor, scale, pulse);

			if(toolTip != null)
			{
				toolTip.DebuffStrings.Clear();
				toolTip.BuffStrings.Clear();
				toolTip.BasicString = description;
			}
		}

		/// <summary>
		/// Runs the description overload first, which clears the lists, and then assigns the
		/// caller's buff and debuff lists to the tooltip.
		/// </summary>
		public void ShowIcon(SVGAsset gfx, Color iconColor, Color frameColor, Color bgColor, Text description, List<Text> buffs, List<Text> debuffs, Vector3 scale, bool pulse = false)
		{
			ShowIcon(gfx, iconColor, frameColor, bgColor, description, scale, pulse);
			
			if (toolTip != null)
			{
				toolTip.BuffStrings = buffs;
				toolTip.DebuffStrings = debuffs;
			}
		}

		/// <summary>
		/// Writes only to the side panel; the tooltip is left untouched.
		/// </summary>
		public void ShowIcon(SVGAsset gfx, Color iconColor, Color frameColor, Color bgColor, Text title, Text description, Vector3 scale, bool pulse = false)
		{
			ShowIcon(gfx, iconColor, frameColor, bgColor, scale, pulse);

			if (sidePanelTip != null)
			{
				sidePanelTip.Title = title;
				sidePanelTip.Description = description;
			}
		}

		/// <summary>
		/// Does not disable the status, meaning to disable the status you need to set all animations and other things manually.
		/// Convenience star reset for external use, not used for internal functionality.
		/// </summary>
		public void Free()
		{
			IsInUse = false;
		}

		/// <summary>
		/// Call after ShowIcon or Free. It applies IsInUse to the GameObject, and only when the two
		/// differ.
		/// </summary>
		public void UpdateVisibility()
		{
			if (this.gameObject.activeSelf != IsInUse)
			{
				this.gameObject.SetActive(IsInUse);
			}
		}

		/// <summary>
		/// Debuff entries go to the debuff list, and every other nature goes to the buff list.
		/// Without a tooltip the call does nothing.
		/// </summary>
		public void AddTooltipString(Text desc, EffectNature nature)
		{
			if(toolTip != null)
			{
				if(nature == EffectNature.Debuff)
				{
					toolTip.DebuffStrings.Add(desc);
				}
				else
				{
					toolTip.BuffStrings.Add(desc);
				}
			}
		}
	}
}
