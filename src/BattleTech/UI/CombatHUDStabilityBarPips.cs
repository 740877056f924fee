/*
 * Draws a stability bar as pips and animates the current and projected values toward their
 * targets. ShowNewActorStability snaps all values to one number and rebuilds the pips.
 * UpdateStability sets only the targets and the minimum, and Update then moves toward them each
 * frame. With a HUD the motion is lerped and colors come from UI constants; without one, values
 * snap, five pips are used and plain colors apply.
 */
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    public class CombatHUDStabilityBarPips : CombatHUDPipBar
    {
        protected CombatHUD HUD { get; set; }
        protected bool useHUD { get; set; }

        protected float Current { get; set; }
        protected float Projected { get; set; }
        protected float TargetCurrent { get; set; }

        protected float TargetProjected { get; set; }

        //just used for forcing visual refresh
        private float oldMin = 0;
        /// <summary>
        /// These hold last frame's values so Update can tell whether a redraw is needed.
        /// </summary>
        private float oldCurrent = 0;
        private float oldProjected = 0;

        private Color pipColorShown;
        private Color pipColorHidden;
        private Color pipColorLocked;
        private Color pipColorProjectedLow;
        private Color pipColorProjectedHigh;

        public virtual void Init(CombatHUD HUD)
        {
            this.HUD = HUD;
            // The HUD path; calling Init(false) directly gives the standalone mode, which uses
            // five pips and fixed colors.
            Init(true);
        }

        public void Init(bool usingHUD)
        {
            useHUD = usingHUD;
            Init();
        }

        protected void Update()
        {
            oldCurrent = Current;
            oldProjected = Projected;

            if (useHUD)
            {
                // Lerps until within 0.1 of the target, then snaps. With a factor of 0.2, going
                // from 0 to 10 passes through 2, 3.6, 4.88 and so on.
                if (Mathf.Abs(Current - TargetCurrent) > 0.1f)
                {
                    Current = Mathf.Lerp(Current, TargetCurrent, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
                }
                else
                {
                    Current = TargetCurrent;
                }

                if (Mathf.Abs(Projected - TargetProjected) > 0.1f)
                {
                    Projected = Mathf.Lerp(Projected, TargetProjected, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
                }
                else
                {
                    Projected = TargetProjected;
                }
            }
            else
            {
                Current = TargetCurrent;
                Projected = TargetProjected;
            }

            // Redraws when a value moved by more than 0.01 or the minimum changed. It also redraws
            // every frame while projected differs from current.
            if (Mathf.Abs(Current - oldCurrent) > 0.01f || Mathf.Abs(Projected - oldProjected) > 0.01f || Mathf.Abs(Projected - Current) > 0.01f
                || Mathf.Abs(MinValue - oldMin) > 0.01f) //just used for forcing visual refresh
            {
                ShowCurrent();
            }

            // Stored after the comparison so the next frame compares against this frame's minimum.
            oldMin = MinValue;
        }

        public void ShowNewActorStability(float min, float current, float max)
        {
            // All four values are set equal, so a new actor appears at once with no animation from
            // the previous one.
            Current = current;
            TargetCurrent = current;
            Projected = current;
            TargetProjected = current;

            if (useHUD)
            {
                // With a HUD the pip count comes from StabilityLevels.
                CalcAndActivatePips(min, max, HUD.Combat.Constants.ResolutionConstants.StabilityLevels);
            }
            else
            {
                CalcAndActivatePips(min, max, 5);
            }

            ShowCurrent();
        }

        public void UpdateStability(float min, float current, float projected)
        {
            // Nothing is drawn here; the next Update moves toward these targets.
            MinValue = min;
            TargetCurrent = current;
            TargetProjected = projected;
        }

        private void CalcAndActivatePips(float min, float max, int targetMinPips)
        {
            // Integer truncation: a max of 100 with 5 pips gives a step of 20, and a max of 7
            // gives 1.
            var stepSize = (int)(max / targetMinPips);
            CalcPipsAndActivate(min, max, stepSize, targetMinPips);

            ShowCurrent();
        }

        private void ShowCurrent()
        {
            // Colors are read again on every draw, so RefreshUIColors picks up changed constants.
            pipColorShown = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityPipsShown.color : Color.white;
            pipColorHidden = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityPipsHidden.color : Color.gray;
            pipColorLocked = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityPipsLocked.color : Color.black;
            pipColorProjectedLow = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityPipsProjectedLow.color : Color.white;
            pipColorProjectedHigh = useHUD ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StabilityPipsProjectedHigh.color : Color.white;

            // The final argument is true only in standalone mode.
            ShowValue(Current, Projected, pipColorShown, pipColorHidden, pipColorLocked, pipColorProjectedLow, pipColorProjectedHigh, !useHUD);
        }

        public override void RefreshUIColors()
        {
            ShowCurrent();
        }
    }
}
