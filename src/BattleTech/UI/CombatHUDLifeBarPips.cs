/*
 * Pip life bar for armor, structure or pilot health, built on CombatHUDPipBar. The ShowNew methods
 * set values immediately and rebuild the pip layout, while UpdateSummary and UpdateComponent only
 * set targets that Update eases toward each frame and redraws once they move more than 0.05.
 * useHUD chooses between UI look constants with eased animation and plain color refs with 20
 * points per pip and instant snapping. Pilot-health mode uses one point per pip and a one-pip
 * minimum and can draw a projected range in a bonus color.
 */
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI {
    public class CombatHUDLifeBarPips : CombatHUDPipBar {
        public enum PipMode {
            None,
            Armor,
            Structure,
            PilotHealth
        }

        /// <summary>
        /// Recolored only in Structure mode, by UpdateOutline.
        /// </summary>
        public SVGImporter.SVGImage LifeBarOutline;

        public PipMode Mode;

        /// <summary>
        /// Set by Init(bool); Init(CombatHUD) always passes true.
        /// </summary>
        private bool useHUD;

        /// <summary>
        /// Values from before this frame's easing, compared in Update to decide whether to redraw.
        /// </summary>
        private float oldCurrent = 0f;
        private float oldProjected = 0f;

        protected CombatHUD HUD { get; set; }

        protected float Current { get; set; }

        protected float Projected { get; set; }

        protected float TargetCurrent { get; set; }

        protected float TargetProjected { get; set; }

        private bool Exposed { get; set; }

        /// <summary>
        /// Pilot health returns 1 so each health point gets its own pip; other modes read the
        /// shared look constant.
        /// </summary>
        private int LifeBarPointsPerPipSummary {
            get {
                if (Mode == PipMode.PilotHealth) {
                    return 1;
                }

                return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPointsPerPipSummary;
            }
        }

        private int LifeBarPipsMinSummary {
            get {
                if (Mode == PipMode.PilotHealth) {
                    return 1;
                }

                return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsMinSummary;
            }
        }

        /// <summary>
        /// StaticProjectionColor is set for pilot health before the base setup runs.
        /// </summary>
        public virtual void Init(CombatHUD HUD) {
            this.HUD = HUD;
            if (Mode == PipMode.PilotHealth) {
                StaticProjectionColor = true;
            }
            Init(true);
        }

        public void Init(bool usingHUD) {
            useHUD = usingHUD;
            Init();
        }


        /// <summary>
        /// In HUD mode each value moves a fixed fraction of the gap per frame until it is within
        /// 0.1, then snaps. For example, with a factor of 0.2, going from 10 toward 20 gives 12,
        /// then 13.6. Outside HUD mode values snap at once.
        /// </summary>
        protected void Update() {
            oldCurrent = Current;
            oldProjected = Projected;
            if (useHUD && Mathf.Abs(Current - TargetCurrent) > 0.1f) {
                Current = Mathf.Lerp(Current, TargetCurrent, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
            } else {
                Current = TargetCurrent;
            }

            if (useHUD && Mathf.Abs(Projected - TargetProjected) > 0.1f) {
                Projected = Mathf.Lerp(Projected, TargetProjected, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsLerpFactor);
            } else {
                Projected = TargetProjected;
            }

            if (Mathf.Abs(Current - oldCurrent) > 0.05f || Mathf.Abs(Projected - oldProjected) > 0.05f) {
                ShowCurrent();
            }
        }

        public void ShowNewSummary(float current, float max, bool exposed) {
            ShowNewSummary(current, current, max, exposed);
        }

        /// <summary>
        /// Sets both value and target, so Update has nothing to animate. Pips are rebuilt with
        /// summary constants in HUD mode, or with 20 points per pip and a one-pip minimum
        /// otherwise.
        /// </summary>
        public void ShowNewSummary(float current, float projected, float max, bool exposed) {
            Current = current;
            TargetCurrent = current;
            Projected = projected;
            TargetProjected = projected;
            if (useHUD) {
                CalcAndActivatePips(max, LifeBarPointsPerPipSummary, LifeBarPipsMinSummary, exposed);
            } else {
                CalcAndActivatePips(max, 20, 1, exposed);
            }
            ShowCurrent();
        }

        // If UpdateHUD<Structure/Armor> calls refresh combat hud on an actor that doesn't
        // own the combat hud, it can cause two events that both try to update the lifebars
        // async, which will lead to a state where the lifebar isin't filled at all.
        public void UpdateSummary(float current, bool exposed) {
            UpdateSummary(current, current, exposed);
        }

        /// <summary>
        /// Only targets change here, so Update animates the bar toward them; the outline color is
        /// applied at once.
        /// </summary>
        public void UpdateSummary(float current, float projected, bool exposed) {
            Exposed = exposed;
            TargetCurrent = current;
            TargetProjected = projected;
            UpdateOutline();
        }

        /// <summary>
        /// Uses the per-component point and minimum constants and leaves Projected unchanged.
        /// </summary>
        public void ShowNewComponent(float current, float max, bool exposed) {
            Current = current;
            TargetCurrent = current;
            if (useHUD) {
                CalcAndActivatePips(max, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPointsPerPipIndividual, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsMinIndividual, exposed);
            } else {
                CalcAndActivatePips(max, 20, 1, exposed);
            }
        }

        /// <summary>
        /// Exposed is stored first because UpdateOutline and ShowCurrent both read it. The pip
        /// range always starts at 0.
        /// </summary>
        private void CalcAndActivatePips(float max, int targetPointsPerPip, int targetMinPips, bool exposed) {
            Exposed = exposed;
            CalcPipsAndActivate(0f, max, targetPointsPerPip, targetMinPips);
            UpdateOutline();
            ShowCurrent();
        }

        private void UpdateOutline() {
            if (Mode == PipMode.Structure) {
                if (Exposed) {
                    if (useHUD) {
                        UIHelpers.SetImageColor(LifeBarOutline, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsStructureOutlineExposed.color);
                    } else {
                        UIHelpers.SetImageColor(LifeBarOutline, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.StructureDamaged));
                    }
                } else {
                    if (useHUD) {
                        UIHelpers.SetImageColor(LifeBarOutline, LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsStructureOutlineSafe.color);
                    } else {
                        UIHelpers.SetImageColor(LifeBarOutline, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.StructureUndamaged));
                    }
                }
            }
        }

        /// <summary>
        /// Sets only the target; Update eases the bar to it.
        /// </summary>
        public void UpdateComponent(int current) {
            TargetCurrent = current;
        }


        /// <summary>
        /// Reassigned on every ShowCurrent; each starts white, so bonusPips stays white outside HUD
        /// mode.
        /// </summary>
        Color armorShownColor;
        Color armorHiddenColor;
        Color structureShownColor;
        Color structureHiddenColor;
        Color structureSafeColor;
        Color bonusPips;
        /// <summary>
        /// Branch order matters: Armor mode always uses armor colors, and any other exposed bar
        /// uses the structure shown colors before the pilot-health check is reached. Only pilot
        /// health in HUD mode draws Current and Projected separately with the bonus color.
        /// </summary>
        private void ShowCurrent() {
            armorShownColor = Color.white;
            armorHiddenColor = Color.white;
            structureShownColor = Color.white;
            structureHiddenColor = Color.white;
            structureSafeColor = Color.white;
            bonusPips = Color.white;

            if (useHUD) {
                armorShownColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsArmorShown.color;
                armorHiddenColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsArmorHidden.color;
                structureShownColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsStructureShown.color;
                structureHiddenColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsStructureHidden.color;
                structureSafeColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.LifeBarPipsStructureSafe.color;
                bonusPips = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.Green);
            } else {
                armorShownColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.ArmorUndamaged);
                armorHiddenColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.ArmorUndamaged);
                structureShownColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.StructureUndamaged);
                structureHiddenColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.StructureUndamaged);
                structureSafeColor = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(UIColor.StructureUndamaged);
            }

            if (Mode == PipMode.Armor) {
                ShowValue(Current, Current, armorShownColor, armorHiddenColor, armorShownColor, armorShownColor, armorHiddenColor, !useHUD);
            } else if (Exposed) {
                ShowValue(Current, Current, structureShownColor, structureHiddenColor, structureShownColor, structureShownColor, structureHiddenColor, !useHUD);
            } else if (Mode == PipMode.PilotHealth && useHUD) {
                ShowValue(Current, Projected, structureSafeColor, structureHiddenColor, structureSafeColor, bonusPips, bonusPips, false);
            } else {
                ShowValue(Current, Current, structureSafeColor, structureHiddenColor, structureSafeColor, structureSafeColor, structureHiddenColor, !useHUD);
            }
        }

        /// <summary>
        /// Rereads every color source by redrawing the current values.
        /// </summary>
        public override void RefreshUIColors() {
            ShowCurrent();
        }
    }
}
