/*
 * Drives a radial heat gauge for one mech. An inner ring fills from zero up to the overheat level,
 * and an outer ring fills from the overheat level up to 1.75 times that level. Each ring has a
 * pulsing prediction layer, and the gauge also has a needle, a rotating glow and blinking warning
 * text. Message handlers and the actor setter set heat targets in heat units, and each UpdateHeat
 * call eases the displayed values toward those targets, turns them into 0..1 ratios and pushes
 * them to the images. Init must run before an actor is assigned, because the projection reads the
 * HUD's selection handler.
 */
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class CombatHUDHeatMeter : MonoBehaviour
    {
        public Image HeatFillRadial;
        public Image HeatFillRadialPrediction;
        public GameObject HeatPredictionNeedle;
        public LocalizableText HeatText;
        public Image OverheatFillRadial;
        public Image OverheatFillRadialPrediction;
        public HBSDOTweenButton glowButton;
        /// <summary>
        /// Ratios in 0..1 on the outer ring for the eased current and predicted heat; the predicted
        /// one also sets the glow angle.
        /// </summary>
        private float displayedOuterHeatLevel;
        private float displayedOuterHeatLevelPredicted;
        /// <summary>
        /// Heat values in heat units: each Displayed value trails its Target value, and the rings
        /// draw the Displayed ones.
        /// </summary>
        private float underlyingHeatDisplayed;
        private float underlyingHeatTarget;
        private float underlyingPredictionDisplayed;
        private float underlyingPredictionTarget;

        /// <summary>
        /// Glow rotation in degrees at outer ratio 0 and at ratio 1; UpdateGlow interpolates
        /// between them, so with these defaults ratio 0.5 gives -90.
        /// </summary>
        public float minGlowAngle = -7f;
        public float maxGlowAngle = -173f;

        private CombatHUD HUD
        {
            get;
            set;
        }

        private int GetMaxOuterHeatLevel(Mech mech)
        {
            // Top of the outer ring scale, truncated to int; an overheat level of 80 gives 140.
            return (int)(mech.OverheatLevel * 1.75f);
        }
        public Mech DisplayedActor
        {
            get
            {
                return displayedActor;
            }
            set
            {
                displayedActor = value;
                // Snaps the gauge straight to the new actor instead of easing from the previous
                // one.
                RefreshHeatInfo();
            }
        }

        public void Init(MessageCenter messageCenter, CombatHUD HUD)
        {
            this.HUD = HUD;
            messageCenter.AddSubscriber(MessageCenterMessageType.OnHeatChanged, OnHeatChanged);
            // Both ability messages share one handler, which snaps the gauge, while heat changes
            // only move the targets and ease in.
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityActivated, OnAbilityChanged);
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityDeactivated, OnAbilityChanged);
            // Both marks start hidden; UpdateOverheatMark shows the second one only once heat
            // passes the overheat level.
            HeatMark1Holder.SetActive(false);
            HeatMark2Holder.SetActive(false);
        }

        public void OnCombatGameDestroyed()
        {
            // Removes the three subscriptions added in Init, reaching the message center through
            // the HUD's combat.
            this.HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnHeatChanged, new ReceiveMessageCenterMessage(OnHeatChanged));
            this.HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityActivated, new ReceiveMessageCenterMessage(OnAbilityChanged));
            this.HUD.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityDeactivated, new ReceiveMessageCenterMessage(OnAbilityChanged));
        }

        private float GetAngleForHeatRatio(float heatRatio)
        {
            // Maps ratio 0 to 90 degrees, 0.5 to 0 and 1 to -90, so the needle sweeps half a turn
            // across the inner ring.
            return heatRatio * -180.0f + 90.0f;
        }

        private void UpdateGlow()
        {
            Vector3 angles = Vector3.zero;

            // With the defaults, a predicted outer ratio of 0 gives -7 degrees and a ratio of 1
            // gives -173.
            angles.z = Mathf.Lerp(minGlowAngle, maxGlowAngle, displayedOuterHeatLevelPredicted);

            Quaternion glowQuat = Quaternion.identity;
            glowQuat.eulerAngles = angles;
            glowButton.transform.localRotation = glowQuat;
            // The glow is highlighted only while a pending action would change the outer ring;
            // below the overheat level both outer ratios are 0, so it stays unavailable.
            if (!Mathf.Approximately(displayedOuterHeatLevel, displayedOuterHeatLevelPredicted))
            {
                glowButton.SetState(ButtonState.Enabled, true);
            }
            else
            {
                glowButton.SetState(ButtonState.Unavailable, false);
            }
        }

        private float GetRatioForHeat(int heatLevel, Mech mech)
        {
            // The cast makes the division floating point, so 30 of 120 gives 0.25 instead of 0.
            return Mathf.Clamp01((heatLevel / (float)mech.MaxHeat));
        }

        private float GetInnerRatioForHeat(float heatLevel, Mech mech)
        {
            // Inner ring ratio: 40 of 80 gives 0.5, and anything at or above the overheat level
            // gives 1.
            float heatRatio = Mathf.Clamp01(((float)heatLevel / mech.OverheatLevel));
            return heatRatio;
        }

        private float GetOuterRatioForHeat(float heatLevel, Mech mech)
        {
            // Outer ring ratio: with an overheat level of 80 and an outer maximum of 140, heat 110
            // gives (110-80)/60 = 0.5, and heat at or below 80 gives 0.
            return Mathf.Clamp01((heatLevel - mech.OverheatLevel) / (GetMaxOuterHeatLevel(mech) - mech.OverheatLevel));
        }

        private void RefreshHeatInfo()
        {
            this.underlyingHeatTarget = DisplayedActor.CurrentHeat;
            // Each displayed value is set equal to its target, so UpdateHeat draws the new state
            // with no easing.
            this.underlyingHeatDisplayed = this.underlyingHeatTarget;
            this.underlyingPredictionTarget = GetProjectedHeat(this.displayedActor);
            this.underlyingPredictionDisplayed = this.underlyingPredictionTarget;
            UpdateHeat(this.displayedActor);
        }

        public void OnHeatChanged(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterObjectMessage = message as EncounterObjectMessage;
            if (this.DisplayedActor != null && encounterObjectMessage.affectedObjectGuid == this.DisplayedActor.GUID)
            {
                // Only the targets change here, and heat messages for other units are ignored; the
                // displayed values catch up over later UpdateHeat calls.
                this.underlyingHeatTarget = this.DisplayedActor.CurrentHeat;
                this.underlyingPredictionTarget = GetProjectedHeat(this.displayedActor);
            }
        }
        public void OnAbilityChanged(MessageCenterMessage message)
        {
            AbilityMessage abilityMessage = message as AbilityMessage;
            if (this.DisplayedActor != null && abilityMessage.affectedObjectGuid == this.DisplayedActor.GUID)
            {
                this.RefreshHeatInfo();
            }
        }

        private int GetProjectedHeat(Mech mech)
        {
            // Projected heat is current heat, plus pending heat, plus what the selected action
            // adds, minus sink capacity if sinks are not yet applied: 30 + 10 + 20 - 15 = 45. The
            // result can be lower than current heat.
            int projectedHeat = mech.CurrentHeat + mech.TempHeat;
            projectedHeat += this.HUD.SelectionHandler.ProjectedHeatForState;
            if (!mech.HasAppliedHeatSinks)
            {
                projectedHeat -= mech.AdjustedHeatsinkCapacity;
            }
            return projectedHeat;
        }

        private float GetProjectedHeatRatio(Mech mech, bool useOuter)
        {
            // After firing with no pending heat, both ring ratios come from the eased current heat
            // rather than from a projection.
            if (mech.HasFiredThisRound && mech.TempHeat == 0f)
            {
                if (useOuter)
                {
                    return this.GetOuterRatioForHeat(this.underlyingHeatDisplayed, mech);
                }
                else
                {
                    return GetInnerRatioForHeat(this.underlyingHeatDisplayed, mech);
                }
            }
            else
            {
                int projectedHeat = GetProjectedHeat(mech);
                if (useOuter)
                {
                    return GetOuterRatioForHeat(projectedHeat, mech);
                }
                else
                {
                    return GetInnerRatioForHeat(projectedHeat, mech);
                }
            }
        }

        private void UpdateOverheatMark(Mech mech)
        {
            // Compares targets rather than eased values, so the mark appears as soon as current or
            // projected heat passes the overheat level.
            if (this.underlyingHeatTarget > mech.OverheatLevel || this.underlyingPredictionTarget > mech.OverheatLevel)
            {
                Vector3 angles = Vector3.zero;
                // Places the mark where MaxHeat falls on the outer ring: overheat 80, outer
                // maximum 140 and MaxHeat 110 give ratio 0.5, which is -90 degrees.
                angles.z = GetOuterRatioForHeat(mech.MaxHeat, mech) * -180.0f;

                Quaternion overheatQuat = Quaternion.identity;
                overheatQuat.eulerAngles = angles;
                this.HeatMark2Holder.transform.localRotation = overheatQuat;
                if (this.HeatMark2Holder.activeSelf == false)
                {
                    this.HeatMark2Holder.SetActive(true);
                }
            }
            else
            {
                if (this.HeatMark2Holder.activeSelf == true)
                {
                    this.HeatMark2Holder.SetActive(false);
                }
            }
        }

        public void UpdateHeat(Mech mech)
        {
            if (mech != null)
            {
                // The projection is recomputed on every call, so a change in the selected action
                // reaches the gauge without any message.
                underlyingPredictionTarget = GetProjectedHeat(mech);

                const float SPEED = 0.2f;
                const float SLOW_SPEED = 0.1f;

                // Each call covers 20% of the remaining gap, or 10% when ShowPeakHeat is off:
                // displayed 10 moving toward target 20 becomes 12 at 20%.
                float speed = mech.Combat.Constants.Heat.ShowPeakHeat ? SPEED : SLOW_SPEED;

                underlyingHeatDisplayed = Mathf.Lerp(underlyingHeatDisplayed, underlyingHeatTarget, speed);
                underlyingPredictionDisplayed = Mathf.Lerp(underlyingPredictionDisplayed, underlyingPredictionTarget, speed);

                // Inner and outer ratios come from the same eased heat, so below the overheat
                // level the outer ring stays empty, and above it the inner ring stays full.
                displayedHeatLevel = GetInnerRatioForHeat(underlyingHeatDisplayed, mech);
                displayedHeatLevelPredicted = GetInnerRatioForHeat(underlyingPredictionDisplayed, mech);

                displayedOuterHeatLevel = GetOuterRatioForHeat(underlyingHeatDisplayed, mech);
                displayedOuterHeatLevelPredicted = GetOuterRatioForHeat(underlyingPredictionDisplayed, mech);

                UpdateHeatFill(HeatFillRadial, HeatFillRadialPrediction, displayedHeatLevel, displayedHeatLevelPredicted);
                UpdateHeatFill(OverheatFillRadial, OverheatFillRadialPrediction, displayedOuterHeatLevel, displayedOuterHeatLevelPredicted);

                UpdateGlow();

                UpdateWarningText(mech);
                UpdateOverheatMark(mech);

                // The needle shows only when the projection target differs from the current heat
                // target, and it points at the eased predicted inner ratio.
                if (!Mathf.Approximately(underlyingPredictionTarget, underlyingHeatTarget))
                {
                    UpdateNeedle(GetAngleForHeatRatio(displayedHeatLevelPredicted));
                }
                else
                {
                    if (HeatPredictionNeedle.activeSelf)
                    {
                        HeatPredictionNeedle.SetActive(false);
                    }
                }
            }
        }

        private void UpdateNeedle(float angle)
        {
            Quaternion quat = Quaternion.identity;
            quat.eulerAngles = new Vector3(0f, 0f, angle);
            this.HeatPredictionNeedle.transform.localRotation = quat;
            if (this.HeatPredictionNeedle.activeSelf == false)
            {
                this.HeatPredictionNeedle.SetActive(true);
            }
        }

        private void UpdateHeatFill(Image heatFill, Image heatFillPrediction, float currentRatio, float predictedRatio)
        {
            Color color = heatFillPrediction.color;

            // The prediction layer shows only when the prediction leads by more than 0.005; a
            // lower prediction hides it and leaves only the current fill.
            if (currentRatio < (predictedRatio - 0.005f))
            {
                heatFill.fillAmount = currentRatio;
                heatFillPrediction.fillAmount = predictedRatio;
                // Alpha pulses between 0 and 0.5; with multiplier 4, one cycle lasts about 1.57
                // seconds.
                color.a = Mathf.Sin(Time.time * HeatFlashMultiplier) * 0.25f + 0.25f;
            }
            else
            {
                heatFill.fillAmount = currentRatio;
                // The prediction fill amount keeps its old value and is hidden by zero alpha.
                color.a = 0f;
            }

            heatFillPrediction.color = color;
        }

        private void UpdateWarningText(Mech mech)
        {
            Color textColor;

            int actualHeat = mech.CurrentHeat;
            int heatProjection = GetProjectedHeat(mech);

            // Thresholds are checked from the highest down, so a projection above MaxHeat shows
            // the shutdown text even though it is also above the overheat level.
            if (heatProjection > mech.MaxHeat)
            {
                this.HeatText.SetText(this.ShutDownWarning, new object[0]);
                textColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(ShutDownColor);
            }
            else if (heatProjection > mech.OverheatLevel)
            {
                this.HeatText.SetText(this.CriticalWarning, new object[0]);
                textColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(CriticalColor);
            }
            else
            {
                this.HeatText.SetText(this.NominalWarning, new object[0]);
                textColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(NominalColor);
            }

            float multiplier = this.HeatFlashMultiplier;

            // The text blinks faster, 12 against 4 by default, while the projection is above
            // current heat.
            if (heatProjection > actualHeat)
            {
                multiplier = this.HeatFlashMultiplierPredict;
            }

            // The text is fully opaque while the sine is positive and invisible otherwise, so it
            // is on for half of each cycle; the nominal text blinks too, though it defaults to
            // empty.
            if (Mathf.Sin(Time.time * multiplier) * 0.5f + 0.5f > 0.5f)
            {
                textColor.a = 1f;
            }
            else
            {
                textColor.a = 0f;
            }

            this.HeatText.color = textColor;
        }

        public UIColor NominalColor = UIColor.White;
        public UIColor CriticalColor = UIColor.Orange;
        public UIColor ShutDownColor = UIColor.Red;
        public string NominalWarning = "";
        public string CriticalWarning = "[HEAT CRITICAL]";
        public string ShutDownWarning = "[SHUTDOWN]";
        /// <summary>
        /// Angular speeds in radians per second for the sine pulses of the prediction fill and the
        /// warning text.
        /// </summary>
        public float HeatFlashMultiplier = 4f;
        public float HeatFlashMultiplierPredict = 12f;
        public GameObject HeatMark1Holder;
        public GameObject HeatMark2Holder;
        private float displayedHeatLevel;
        private float displayedHeatLevelPredicted;
        private Mech displayedActor;
    }
}
