/*
 * Draws a numeric value as a row of pip graphics: whole pips for the integer part, one pip scaled
 * in height for the fraction, and separate colors for a locked minimum and for a projected value
 * above or below the current one. Init must run first to gather the child pips and the layout
 * group. CalcPipsAndActivate then sizes the bar and sets PointsPerPip, which ShowValue divides by,
 * so it must run before ShowValue. Projection colors pulse over real time unless
 * StaticProjectionColor is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class CombatHUDPipBar : MonoBehaviour, IUIRefreshable
    {
        #region Layout Data
        public GameObject PipsLayoutGroup;
        protected HorizontalOrVerticalLayoutGroup pipsGroup;

        // pip group params
        public float PipSpacingCollapsed;
        public float PipSpacingExpanded = 1f;
        #endregion

        #region Data
        protected List<Graphic> Pips { get; set; }
        public int TotalPips { get; protected set; }
        public int PipCount { get { return Pips.Count; } }

        public float MinValue { get; set; }
        protected float PointsPerPip { get; set; }
        protected bool StaticProjectionColor { get; set; }

        /// <summary>
        /// Scratch values that each ShowValue call recomputes; they are fields only so they can be
        /// reused between calls.
        /// </summary>
        protected float pipsToShowCurrent;
        protected int floorCurrent;
        protected float remainder;
        protected float pipsToShowProjected;
        protected int floorProjected;
        protected float pipsToShowLocked;
        protected int floorLocked;

        protected bool isShowingLowProjection;
        protected Color lowLerpedColor;
        protected bool isShowingHighProjection;
        protected Color highLerpedColor;

        public float TimeSinFactor = 1f;

        protected Vector3 fullScale = Vector3.one;
        /// <summary>
        /// Empty pips shown with forceQuarterRemainder keep only 20% of their height.
        /// </summary>
        protected Vector3 minScale = new Vector3(1, 0.2f, 1);
        protected Vector3 adjustedScale;
        #endregion


        /// <summary>
        /// Pips close up to the collapsed spacing while a target or preview is shown, and use the
        /// expanded spacing in every other state.
        /// </summary>
        public void SetPipState(ButtonState state)
        {
            var targetSpacing = PipSpacingExpanded;
            if (state == ButtonState.HasTarget || state == ButtonState.HasPreview)
            {
                targetSpacing = PipSpacingCollapsed;
            }

            // bail out if we're set correctly
            if (Mathf.Approximately(pipsGroup.spacing, targetSpacing))
            {
                return;
            }

            pipsGroup.spacing = targetSpacing;
        }


        public void Init()
        {
            Pips = new List<UnityEngine.UI.Graphic>();
            // Passing true includes inactive children, so pips hidden by an earlier ActivatePips
            // are still collected.
            PipsLayoutGroup.GetComponentsInChildren(true, Pips);
            pipsGroup = PipsLayoutGroup.GetComponent<UnityEngine.UI.HorizontalOrVerticalLayoutGroup>();
        }

        protected void CalcPipsAndActivate(float min, float max, int targetPointsPerPip, int targetMinPips)
        {
            MinValue = min;
            // For example, max 100 with 20 points per pip gives 5 pips. The first branch can only
            // apply when max is below one, since the count is at least one. The branches are
            // exclusive, so a count raised to targetMinPips is not compared with Pips.Count again.
            TotalPips = (int)(max / targetPointsPerPip);
            TotalPips = Mathf.Max(TotalPips, 1);
            if (max / TotalPips < 1f)
            {
                TotalPips = (int)max;
            }
            else if (TotalPips < targetMinPips)
            {
                TotalPips = targetMinPips;
            }
            else if (TotalPips > Pips.Count)
            {
                TotalPips = Pips.Count;
            }

            ActivatePips(TotalPips);

            // This uses the final pip count. For example, max 100 capped to 4 pips gives 25 points
            // per pip.
            PointsPerPip = max / TotalPips;
        }

        public void ActivatePips(int totalPips)
        {
            // Enables the first totalPips pips and disables the rest. SetActive is called only
            // when the state actually changes.
            for (int i = 0; i < Pips.Count; i++)
            {
                if (i < totalPips)
                {
                    if (!Pips[i].gameObject.activeSelf)
                    {
                        Pips[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (Pips[i].gameObject.activeSelf)
                    {
                        Pips[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        protected virtual void ShowValue(float current, float projected, Color shownColor, Color hiddenColor, Color lockedColor,
            Color shownColorProjectedLow, Color shownColorProjectedHigh, bool forceQuarterRemainder)
        {
            // For example, current 45 with 20 points per pip gives 2.25, so floorCurrent is 2 and
            // remainder is 0.25.
            pipsToShowCurrent = current / PointsPerPip;
            floorCurrent = (int)Mathf.Floor(pipsToShowCurrent);
            remainder = pipsToShowCurrent - floorCurrent;

            pipsToShowProjected = projected / PointsPerPip;
            floorProjected = (int)Mathf.Floor(pipsToShowProjected);

            pipsToShowLocked = MinValue / PointsPerPip;
            floorLocked = (int)Mathf.Floor(pipsToShowLocked);

            // The 0.01 margin keeps tiny float differences from showing as a projection.
            isShowingLowProjection = (projected - current) < -0.01f;
            lowLerpedColor = shownColorProjectedLow;
            if (!StaticProjectionColor)
            {
                // The sine is mapped from [-1,1] to [0,1], so the color swings between shownColor
                // and the projected color. Real time keeps the pulse running regardless of the
                // time scale.
                lowLerpedColor = Color.Lerp(shownColor, lowLerpedColor, Mathf.Sin(Time.realtimeSinceStartup * TimeSinFactor) * 0.5f + 0.5f);
            }

            isShowingHighProjection = (projected - current) > 0.01f;
            highLerpedColor = shownColorProjectedHigh;
            if (!StaticProjectionColor)
            {
                highLerpedColor = Color.Lerp(shownColor, highLerpedColor, Mathf.Sin(Time.realtimeSinceStartup * TimeSinFactor) * 0.5f + 0.5f);
            }

            adjustedScale = new Vector3(1, remainder, 1);

            for (int i = 0; i < Pips.Count; i++)
            {
                // Locked pips take priority over every other state.
                if (i < floorLocked)
                {
                    Pips[i].transform.localScale = fullScale;
                    UIHelpers.SetImageColor(Pips[i], lockedColor);
                }
                else if (i < floorCurrent)
                {
                    Pips[i].transform.localScale = fullScale;
                    // Under a lower projection, the filled pips at or above floorProjected are the
                    // ones the projection would take away.
                    if (isShowingLowProjection && i >= floorProjected)
                    {
                        UIHelpers.SetImageColor(Pips[i], lowLerpedColor);
                    }
                    else
                    {
                        Pips[i].gameObject.SetActive(true);
                        UIHelpers.SetImageColor(Pips[i], shownColor);
                    }
                }
                else if (i > floorCurrent || (i == floorCurrent && remainder < 0.05f))
                {
                    if (forceQuarterRemainder)
                    {
                        Pips[i].transform.localScale = minScale;
                    }
                    else
                    {
                        Pips[i].transform.localScale = fullScale;
                    }

                    // Under a higher projection, the empty pips below floorProjected are the ones
                    // the projection would fill.
                    if (isShowingHighProjection && i < floorProjected)
                    {
                        UIHelpers.SetImageColor(Pips[i], highLerpedColor);
                    }
                    else
                    {
                        UIHelpers.SetImageColor(Pips[i], hiddenColor);
                    }
                }
                else
                {
                    // This is the single partial pip at floorCurrent, scaled to the remainder
                    // (0.25 tall in the earlier example). It takes the low color whenever any
                    // lower projection exists.
                    Pips[i].transform.localScale = adjustedScale;
                    if (isShowingLowProjection)
                    {
                        UIHelpers.SetImageColor(Pips[i], lowLerpedColor);
                    }
                    else
                    {
                        UIHelpers.SetImageColor(Pips[i], shownColor);
                    }
                }
            }
        }

        /// <summary>
        /// Empty implementation of the IUIRefreshable hook; it does nothing here.
        /// </summary>
        public virtual void RefreshUIColors()
        {
        }
    }
}
