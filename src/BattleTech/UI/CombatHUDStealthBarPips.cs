/*
 * Draws the stealth-charge pip bar, showing current charges and a projected value and coloring
 * pips that would be lost or gained. UpdateStealth only records target values and tooltip text;
 * Update copies those targets into Current and Projected each frame and redraws when they change
 * or while a projection is shown, so its color keeps pulsing. ShowNewActorStealth sets the values
 * directly and rebuilds the pip count. Colors come from UIManager constants when useHUD is set,
 * otherwise from fixed fallbacks.
 */
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDStealthBarPips : CombatHUDPipBar
    {
		protected CombatHUD HUD { get; set; }
		protected bool useHUD { get; set; }

		protected float Current { get; set; }
		protected float Projected { get; set; }	
        
		protected float TargetCurrent { get; set; }
		protected float TargetProjected { get; set; }

		// Colors
		Color pipColorShown;
		Color pipColorHidden;
		Color pipColorLocked;
		Color pipColorProjectedLow;
		Color pipColorProjectedHigh;

		CombatHUDSidePanelHoverElement sidePanelTip { get; set; }

		/// <summary>
		/// Makes sure a side panel hover element exists, adding one if needed, and marks every
		/// child Graphic as a raycast target so hovering anywhere on the bar reaches it.
		/// </summary>
		public virtual void Init(CombatHUD HUD)
		{
			this.HUD = HUD;

			sidePanelTip = this.GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
			if (sidePanelTip == null)
			{
				sidePanelTip = this.gameObject.AddComponent<CombatHUDSidePanelHoverElement>();
			}
			if (sidePanelTip != null)
			{
				sidePanelTip.Init(HUD);
				foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
				{
					graphic.raycastTarget = true;
				}
			}

			Init(true);
		}

		/// <summary>
		/// With usingHUD false, ShowCurrent uses the fallback colors and shrinks empty pips to
		/// minScale; StaticProjectionColor false turns on the pulsing projection colors.
		/// </summary>
		public void Init(bool usingHUD)
		{			
			useHUD = usingHUD;
			Init();
			StaticProjectionColor = false;
		}

        protected void Update()
        {
			float prevCurrent = this.Current;
			float prevProjected = this.Projected;
			// Targets are applied at once; the previous values are kept only to detect a change.
			this.Current = TargetCurrent;
			this.Projected = TargetProjected;

			// The third test redraws every frame while projection differs from current, which
			// animates the lerped colors; e.g. current 2, projected 1 keeps redrawing.
			if (Mathf.Abs(this.Current - prevCurrent) > 0.01f ||
				Mathf.Abs(this.Projected - prevProjected) > 0.01f ||
				Mathf.Abs(this.Projected - this.Current) > 0.01f)
			{
				ShowCurrent();
			}
		}

		public void ShowNewActorStealth(float current, float max) 
		{
			this.Current = current;
			this.Projected = current;

			// Forced so the targets and tooltip are set even when they match the old targets;
			// Current and Projected are set directly, so the next Update finds no change.
			UpdateStealth(current, current, true);
			this.CalcAndActivatePips(current, max);

			ShowCurrent();
        }

		public void UpdateStealth(float current, float projected, bool force = false)
		{
			// Tooltip text is only written when the values change or the call is forced.
			if (force || !Mathf.Approximately(TargetCurrent, current) || !Mathf.Approximately(TargetProjected, projected))
			{
				this.TargetCurrent = current;
				this.TargetProjected = projected;

				if (sidePanelTip != null)
				{
					sidePanelTip.Title = new Localize.Text("STEALTH CHARGE");
					sidePanelTip.Description = new Localize.Text("Units within an ECM field gain a Stealth Charge and cannot be targeted.\n\nFiring a weapon, using an activated ability, or an enemy penetrating the ECM field removes a Stealth Charge. Being Sensor Locked removes all Stealth Charges.");
				}
			}
		}

		private void CalcAndActivatePips(float current, float max)
		{
			// Ensures at least as many pips as current charges; e.g. current 4 with max 3 gives 4
			// pips.
			max = Mathf.Max(current, max);

			CalcPipsAndActivate(0f, max, 1, 0);
			
			ShowCurrent();
		}

		private void ShowCurrent()
		{			
			// Colors are read again on each call, so RefreshUIColors picks up changed constants.
			pipColorShown = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StealthPipsShown.color : Color.blue;
			pipColorHidden = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StealthPipsHidden.color : Color.clear;
			pipColorLocked = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StealthPipsLocked.color : Color.blue;
			pipColorProjectedLow = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StealthPipsProjectedLow.color : Color.clear;
			pipColorProjectedHigh = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StealthPipsProjectedHigh.color : Color.white;

			// !useHUD is passed as forceQuarterRemainder, shrinking empty pips outside the HUD.
			ShowValue(this.Current, this.Projected, pipColorShown, pipColorHidden, pipColorLocked, pipColorProjectedLow, pipColorProjectedHigh, !useHUD);
		}

		protected override void ShowValue(float current, float projected, Color shownColor, Color hiddenColor, Color lockedColor, Color shownColorProjectedLow, Color shownColorProjectedHigh, bool forceQuarterRemainder = false) 
        {
			// Example: current 2.5 gives floorCurrent 2 and remainder 0.5.
			this.pipsToShowCurrent = current;
			this.floorCurrent = (int)this.pipsToShowCurrent;
			this.remainder = this.pipsToShowCurrent - this.floorCurrent;

			this.pipsToShowProjected = projected;
			this.floorProjected = (int)this.pipsToShowProjected;

			// Locked is always zero here, so the locked branch in the loop never runs.
			this.pipsToShowLocked = 0f;
			this.floorLocked = 0;

			isShowingLowProjection = (projected - current) < -0.01f;
			lowLerpedColor = shownColorProjectedLow;
			if (!this.StaticProjectionColor)
			{
				// The sine is mapped to 0..1, so the color swings between shownColor and the
				// projected color over real time, regardless of time scale.
				lowLerpedColor = Color.Lerp(shownColor, lowLerpedColor, (Mathf.Sin(Time.realtimeSinceStartup * this.TimeSinFactor) * 0.5f + 0.5f));
			}

			isShowingHighProjection = (projected - current) > 0.01f;
			highLerpedColor = shownColorProjectedHigh;
			if (!this.StaticProjectionColor)
			{
				highLerpedColor = Color.Lerp(shownColor, highLerpedColor, (Mathf.Sin(Time.realtimeSinceStartup * this.TimeSinFactor) * 0.5f + 0.5f));
			}

			this.adjustedScale = new Vector3(1f, 1f, 1f);

			for (int i = 0; i < this.Pips.Count; i++)
			{
				if (i < this.floorLocked)
				{
					this.Pips[i].transform.localScale = this.fullScale;
					UIHelpers.SetImageColor(this.Pips[i], lockedColor);
					continue;
				}
				// Full charges; under a low projection, those at or above floorProjected are drawn
				// in the pulsing low color as charges to be lost.
				if (i < this.floorCurrent)
				{
					this.Pips[i].transform.localScale = this.fullScale;
                    if (isShowingLowProjection && i >= floorProjected)
                    {
                        this.Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(this.Pips[i], lowLerpedColor);
                    }
                    else
                    {
                        this.Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(this.Pips[i], shownColor);
                    }
					continue;
				}
				// Empty pips, including the pip at floorCurrent when its remainder is under 0.05;
				// e.g. current 1, projected 3 draws pips 1 and 2 in the high color and hides pip
				// 3.
				if (i > this.floorCurrent || (i == this.floorCurrent && this.remainder < 0.05f))
				{
					if (forceQuarterRemainder)
					{
						this.Pips[i].transform.localScale = this.minScale;
					}
					else
					{
						this.Pips[i].transform.localScale = this.fullScale;
					}

                    if (isShowingHighProjection && i < floorProjected)
                    {
                        this.Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(this.Pips[i], highLerpedColor);
                    }
                    else
                    {
                        this.Pips[i].gameObject.SetActive(false);
                        UIHelpers.SetImageColor(this.Pips[i], hiddenColor);
                    }

					continue;
				}
				else
				{
					// The partial pip at floorCurrent, e.g. pip 2 for current 2.5; adjustedScale
					// is full size, so it looks like a whole charge.
					this.Pips[i].transform.localScale = this.adjustedScale;
                    if (isShowingLowProjection)
                    {
                        this.Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(this.Pips[i], lowLerpedColor);
                    }
                    else
                    {
                        this.Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(this.Pips[i], shownColor);
                    }

					continue;
				}
			}
		}

        public override void RefreshUIColors()
        {
			ShowCurrent();
        }
	}
}
