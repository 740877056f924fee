/*
 * Draws a row of evasive pips for a combat actor, easing toward target values and colouring each
 * pip by COIL charge or by ignored-pip effects. Init(CombatHUD) must run first: it wires the hover
 * tooltip and builds PipButtons in step with the base Pips list. CacheActorData sets the COIL and
 * ignore-count flags from the actor, the active selection state and its effects. UpdateEvasive or
 * ShowNewActorEvasive set the target values and tooltip text. Each frame Update moves Current and
 * Projected toward those targets and calls ShowCurrent, which hands them to ShowValue to size,
 * colour and show every pip.
 */
using System;
using System.Collections.Generic;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
    public class CombatHUDEvasiveBarPips : CombatHUDPipBar {
        /// <summary>
        /// Set only by Init(CombatHUD); UpdateEvasive, CacheActorData and ShowValue all read combat
        /// constants through it.
        /// </summary>
        protected CombatHUD HUD { get; set; }
        /// <summary>
        /// When false, Update snaps to the targets instead of easing, and ShowCurrent passes true
        /// as forceQuarterRemainder.
        /// </summary>
        protected bool useHUD { get; set; }
        public float Current { get; set; }

        public float Projected { get; set; }
        protected float TargetCurrent { get; set; }

        protected float TargetProjected { get; set; }
        /// <summary>
        /// ShowValue uses the charge colours only when both this flag and ShouldShowCOILPips are
        /// true.
        /// </summary>
        private bool ActorHasCOIL;
        private bool ShouldShowCOILPips;
        private List<Weapon> COILWeapons = new List<Weapon>();
        /// <summary>
        /// Number of leading pips drawn in the ignored colour, e.g. 2 means pips 0 and 1.
        /// </summary>
        private int AssassinPipIgnoreCount;

        private List<HBSDOTweenButton> PipButtons { get; set; }
        private CombatHUDSidePanelHoverElement sidePanelTip { get; set; }

        public virtual void Init(CombatHUD HUD) {
            this.HUD = HUD;
            // Inactive children are searched too, so a hidden hover element is still found before
            // one is added.
            this.sidePanelTip = this.GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
            if (sidePanelTip == null)
                sidePanelTip = this.gameObject.AddComponent<CombatHUDSidePanelHoverElement>();
            if (sidePanelTip != null) {
                sidePanelTip.Init(HUD);
                // Enable raycast on all children of this if they disabled it
                Graphic[] children = this.GetComponentsInChildren<Graphic>(true);
                foreach (Graphic child in children) {
                    child.raycastTarget = true;
                }
            }

            // Init(true) runs the base Init, which must fill Pips before the loop below pairs each
            // pip with its button by index; an entry stays null where a pip has no
            // HBSDOTweenButton, and TrySetButton skips those.
            this.Init(true);

            PipButtons = new List<HBSDOTweenButton>();
            for (int i = 0; i < this.Pips.Count; i++) {
                PipButtons.Add(Pips[i].gameObject.GetComponent<HBSDOTweenButton>());
            }
        }

        /// <summary>
        /// Entry point that sets useHUD before running the base Init.
        /// </summary>
        public void Init(bool usingHUD) {
            this.useHUD = usingHUD;
            this.Init();
        }

        protected void Update() {
            float oldCurrent = Current;
            float oldProjected = Projected;

            if (useHUD) {
                // Eases by the UI lerp factor, then snaps once the gap is at most 0.1 so the value
                // settles exactly; with a factor of 0.5, Current 0 and target 4 go 2, 3, 3.5,
                // 3.75, 3.875, 3.9375, then 4.
                if (Mathf.Abs(Current - TargetCurrent) > 0.1f) {
                    Current = Mathf.Lerp(Current, TargetCurrent, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
                } else {
                    Current = TargetCurrent;
                }

                if (Mathf.Abs(Projected - TargetProjected) > 0.1f) {
                    Projected = Mathf.Lerp(Projected, TargetProjected, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
                } else {
                    Projected = TargetProjected;
                }
            } else {
                Current = TargetCurrent;
                Projected = TargetProjected;
            }

            // Redraws when either value moved by more than 0.01 this frame, and also on every
            // frame that Projected and Current still differ, so a projection stays drawn.
            if (Mathf.Abs(Current - oldCurrent) > 0.01f || Mathf.Abs(Projected - oldProjected) > 0.01f ||
                Mathf.Abs(Projected - Current) > 0.01f) {
                ShowCurrent();
            }
        }

        public void CacheActorData(AbstractActor actor, bool actorTargeted, bool actorSelected) {
            // A fresh list on each call, so weapons from the previous actor never carry over.
            COILWeapons = new List<Weapon>();

            if (actor == null) {
                ActorHasCOIL = false;
                ShouldShowCOILPips = false;
                return;
            }

            ActorHasCOIL = false;
            // The loop stops at the first COIL weapon; ActorHasCOIL only records whether one
            // exists.
            foreach (Weapon weapon in actor.Weapons) {
                if (weapon.Type == WeaponType.COIL) {
                    COILWeapons.Add(weapon);
                    ActorHasCOIL = true;
                    break;
                }
            }

            // Without a HUD, selection handler or active state, COIL pips are turned off and the
            // method ends here.
            if (HUD == null || HUD.SelectionHandler == null || HUD.SelectionHandler.ActiveState == null) {
                ShouldShowCOILPips = false;
                return;
            }
            else if (HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Jump ||
                     (actor.HasMovedThisRound && actor.JumpedLastRound)) {
                // During a jump selection, or when the actor has moved this round after jumping
                // last round, COIL pips depend only on the actor being selected and on the
                // COILUsesJumping constant.
                ShouldShowCOILPips = actorSelected && HUD.Combat.Constants.ResolutionConstants.COILUsesJumping;
            }
            else {
                // Because && binds tighter than ||, pips show when the actor is selected, the
                // state is not Sprint, and either a firing-consuming state follows a move this
                // round or last round, or the state is Move itself.
                ShouldShowCOILPips =
                    actorSelected &&
                    (HUD.SelectionHandler.ActiveState.ConsumesFiring &&
                     (actor.HasMovedThisRound || actor.MovedLastRound) ||
                     HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Move) &&
                    HUD.SelectionHandler.ActiveState.SelectionType != SelectionType.Sprint;
            }

            AssassinPipIgnoreCount = 0;
            // The ignore count is only looked up when the actor is targeted or a multi-target fire
            // is in progress, and then only in the Fire, FireMulti, Melee or DFA states.
            if (actorTargeted || HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMulti) {
                if (HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Fire ||
                    HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMulti ||
                    HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Melee ||
                    HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.DFA) {
                    // Effects are gathered for HUD.SelectedActor, not the actor argument; the
                    // first StatisticEffect on "EvasivePipsIgnored" supplies the count.
                    List<Effect> effects = HUD.Combat.EffectManager.GetAllEffectsTargeting(HUD.SelectedActor);
                    for (int i = 0; i < effects.Count; i++) {
                        EffectData effectData = effects[i].EffectData;
                        if (effectData.effectType == EffectType.StatisticEffect &&
                            effectData.statisticData.statName == "EvasivePipsIgnored") {
                            // If modValue is not an integer, TryParse leaves the count at 0.
                            int.TryParse(effectData.statisticData.modValue, out AssassinPipIgnoreCount);
                            break;
                        }
                    }
                }
            }
        }

        public void ShowNewActorEvasive(float current, float max) {
            // Setting Current and Projected directly skips easing from the previous actor's
            // values; force refreshes the targets and tooltip even when they are equal.
            Current = current;
            Projected = current;
            UpdateEvasive(current, current, true);

            // Truncates toward zero, so a max of 4.7 gives 4.
            int targetMinPips = (int) max;

            CalcAndActivatePips(current, max, targetMinPips);
        }

        public void UpdateEvasive(float current, float projected, bool force = false) {
            if (force || !Mathf.Approximately(TargetCurrent, current) || !Mathf.Approximately(TargetProjected, projected)) {
                TargetCurrent = current;
                TargetProjected = projected;

                if (sidePanelTip != null) {
                    sidePanelTip.Title = new Localize.Text("EVASIVE");
                    // Tooltip text is picked by pip count minus one: current 3 uses
                    // ToHitMovingTargetStrings[2], formatted with the modifier for 3 pips; a
                    // current below 1 or past the array leaves the description unchanged.
                    int index = ((int) current) - 1;
                    string[] array = HUD.Combat.Constants.ToHit.ToHitMovingTargetStrings;
                    if (index >= 0 && index < array.Length) {
                        sidePanelTip.Description = new Localize.Text(array[index],
                            HUD.Combat.ToHit.GetEvasivePipsModifier((int) current));
                    }

                }
            }
        }

        private void CalcAndActivatePips(float current, float max, int targetMinPips) {
            // With max 4, targetMinPips is 4 and lastActivatedIndex is 1.
            int lastActivatedIndex = (int) (max / targetMinPips);

            CalcPipsAndActivate(0f, max, lastActivatedIndex, targetMinPips);
            ShowCurrent();
        }

        private void ShowCurrent() {
            // Easing bars pass false and instant bars pass true for forceQuarterRemainder.
            ShowValue(Current, Projected, !useHUD);
        }

        bool TrySetButton(int button, ButtonState state, Color color) {
            // Returns false for an index past PipButtons or a pip without a button; that pip's
            // colour is then not set here.
            if (button >= PipButtons.Count || PipButtons[button] == null)
                return false;

            if (state == ButtonState.Disabled) {
                // An already disabled pip is recoloured and its first disabled tween restarted so
                // it replays; otherwise the colour is set before switching state.
                if (PipButtons[button].State == state) {
                    UIHelpers.SetImageColor(Pips[button], color);

                    if (PipButtons[button].OnDisabledTweens.Count > 0)
                        PipButtons[button].OnDisabledTweens[0].DORestart();
                }
                else {
                    UIHelpers.SetImageColor(Pips[button], color);
                    PipButtons[button].SetState(state, true);
                }
            }
            else if (state == ButtonState.Enabled) {
                // An already enabled pip only gets its new colour; otherwise SetState runs after
                // the colour is set.
                if (PipButtons[button].State == state) {
                    if (PipButtons[button].OnEnabledTweens.Count > 0) {
                        PipButtons[button].OnEnabledTweens[0].DOKill(); // stop highlight tween for a moment
                    }

                    UIHelpers.SetImageColor(Pips[button], color);
                }
                else {
                    if (PipButtons[button].OnEnabledTweens.Count > 0) {
                        PipButtons[button].OnEnabledTweens[0].DOKill(); // stop highlight tween for a moment
                    }

                    UIHelpers.SetImageColor(Pips[button], color);
                    PipButtons[button].SetState(state, true);
                }
            }

            return true;
        }

        protected void ShowValue(float current, float projected, bool forceQuarterRemainder) {
            // With 1 point per pip and current 2.5: floorCurrent 2 and remainder 0.5, so pips 0
            // and 1 are full, pip 2 is drawn at half height through adjustedScale, and pips 3
            // onward are hidden.
            pipsToShowCurrent = current / PointsPerPip;
            floorCurrent = (int) Mathf.Floor(pipsToShowCurrent);
            remainder = pipsToShowCurrent - floorCurrent;

            pipsToShowProjected = projected / PointsPerPip;
            floorProjected = (int) Mathf.Floor(pipsToShowProjected);

            pipsToShowLocked = MinValue / PointsPerPip;
            floorLocked = (int) Mathf.Floor(pipsToShowLocked);

            adjustedScale = new Vector3(1f, remainder, 1f);

            Color c;
            ButtonState state = ButtonState.Disabled;

            for (int i = 0; i < Pips.Count; i++) {
                // Every pip starts inactive; the visibility branches below decide whether it is
                // shown again.
                Pips[i].gameObject.SetActive(false);

                // The charge colour depends on floorCurrent, the whole pip count, not on i, so
                // every pip in the row shares it: at or above the Med charge it is charged, at or
                // above Max it is supercharged.
                if (ActorHasCOIL && ShouldShowCOILPips) {
                    c = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsNormal.color;
                    if (floorCurrent >= HUD.Combat.Constants.CombatUIConstants.COIL_Footstep_Charge_Med) {
                        if (floorCurrent >= HUD.Combat.Constants.CombatUIConstants.COIL_Footstep_Charge_Max)
                            c = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsSuperCharged.color;
                        else
                            c = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsCharged.color;
                    }
                }
                else if (i < AssassinPipIgnoreCount) {
                    c = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsIgnored.color;
                }
                else {
                    c = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsNormal.color;
                    state = ButtonState.Enabled;
                }

                // Colour and button state are applied before visibility is decided.
                TrySetButton(i, state, c);

                if (i < floorCurrent) {
                    Pips[i].gameObject.SetActive(true);
                    Pips[i].transform.localScale = fullScale;
                }
                else if (i > floorCurrent || (i == floorCurrent && remainder < 0.05f)) {
                    // A pip past the whole count, or the partial pip whose fraction is under 0.05,
                    // ends inactive and in the hidden colour; forceQuarterRemainder only chooses
                    // whether its scale is minScale or fullScale.
                    if (forceQuarterRemainder)
                    {
                        Pips[i].gameObject.SetActive(false);
                        Pips[i].transform.localScale = minScale;
                    }
                    else
                    {
                        Pips[i].gameObject.SetActive(true);
                        Pips[i].transform.localScale = fullScale;
                    }
                    
                    Pips[i].gameObject.SetActive(false);
                    UIHelpers.SetImageColor(Pips[i], LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsHidden.color);
                }
                else {
                    // The partial pip, with a fraction of at least 0.05, is shown squashed
                    // vertically to that fraction.
                    Pips[i].gameObject.SetActive(true);
                    Pips[i].transform.localScale = adjustedScale;
                }
            }
        }

        /// <summary>
        /// Redraws with the current values so the colours are looked up again from the UI
        /// constants.
        /// </summary>
        public override void RefreshUIColors() {
            ShowCurrent();
        }
    }
}
