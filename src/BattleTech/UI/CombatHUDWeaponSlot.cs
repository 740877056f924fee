/*
 * Drives one row of the combat HUD's weapon panel: it shows a weapon's name, ammo, damage, hit
 * chance and colours, and turns pointer input into enabling, disabling or multi-target cycling of
 * that weapon. Init must run first, because every later call reads HUD, Combat and
 * LookAndColorConstants. Assigning DisplayedWeapon or releasing the mouse calls
 * RefreshDisplayedWeapon. That method writes the texts, then goes through SetHitChance to fill the
 * hit chance and rebuild the tooltip modifier lists, and finally RefreshNonHighlighted picks
 * colours. RefreshNonHighlighted treats a HitChanceText of "--" as meaning no shot is possible.
 * Melee and DFA slots reuse the same row with fixed labels and their own to-hit paths.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using Localize;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    /// <summary>
    /// The four pointer interfaces let Unity's EventSystem deliver hover, press and release to this
    /// row. weaponSlotType decides whether the row acts as a toggleable ranged weapon or as a fixed
    /// Melee or DFA entry.
    /// </summary>
    public class CombatHUDWeaponSlot : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {
        /// <summary>
        /// Holds the raw to-hit fraction from the ToHit calls, not the capped percentage shown on
        /// screen. Negative sentinels (-99.9 from Init, -999.9 from ClearHitChance) mark a slot
        /// with no valid shot.
        /// </summary>
        public float HitChance { get; private set; }

        public SVGImporter.SVGImage MainImage;

        public SVGToggleButton ToggleButton;

        public LocalizableText WeaponText;

        public LocalizableText AmmoText;

        public LocalizableText DamageText;

        public LocalizableText HitChanceText;

        /// <summary>
        /// This is a public field, so each slot instance picks its role. Melee and DFA slots skip
        /// ammo handling, pointer toggling and multi-target assignment throughout this class.
        /// </summary>
        public WeaponSlotType weaponSlotType = WeaponSlotType.Normal;

        public CombatHUDTooltipHoverElement ToolTipHoverElement;

        public HBSDOTweenButton MultiTargetTweens;

        public LocalizableText MultiTargetLabel;

        private CombatHUD HUD;

        private CombatGameState Combat;

        private Weapon displayedWeapon;

        /// <summary>
        /// Cached by RefreshDisplayedWeapon for Normal slots only. The heat value is read back by
        /// GenerateToolTipStrings for the "+N heat" tooltip line.
        /// </summary>
        private int displayedDamage;

        private int displayedHeat;

        /// <summary>
        /// Setting a different weapon resets TargetIndex to -1, so a multi-target index from the
        /// old weapon is not carried over. Re-assigning the same weapon keeps the index. Either way
        /// the row is redrawn without an explicit target, so hit chance comes from the
        /// parameterless SetHitChance path.
        /// </summary>
        public Weapon DisplayedWeapon
        {
            get
            {
                return this.displayedWeapon;
            }
            set
            {
                if (value != this.displayedWeapon)
                {
                    this.TargetIndex = -1;
                }
                this.displayedWeapon = value;
                this.RefreshDisplayedWeapon(null, null, false, false);
            }
        }

        /// <summary>
        /// Null-guarded so LateUpdate and GetWeaponCOILStateColor can test it before touching the
        /// weapon's type.
        /// </summary>
        private bool WeaponIsCOIL
        {
            get
            {
                return displayedWeapon != null && displayedWeapon.Type == WeaponType.COIL;
            }
        }

        /// <summary>
        /// -1 means the weapon has no multi-fire target. Any other value is the index returned by
        /// SelectionStateFireMulti, and ShowMultiHex uses it to index MultiFireImages.
        /// </summary>
        public int TargetIndex { get; set; }

        private UILookAndColorConstants LookAndColorConstants { get; set; }

        /// <summary>
        /// Must be called before any refresh or pointer event, since all colour and text logic
        /// dereferences HUD, Combat and the colour constants fetched here from the UIManager
        /// singleton.
        /// </summary>
        public void Init(CombatGameState Combat, CombatHUD HUD, GameObject ToolTipPosition)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            this.LookAndColorConstants = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants;
            this.ToolTipHoverElement.DisplayPosition = ToolTipPosition;
            this.ToolTipHoverElement.Init(HUD);
            this.HitChance = -99.9f;
            this.TargetIndex = -1;
        }

        /// <summary>
        /// Returns without changing anything when there is no weapon or no selected actor, so the
        /// hit chance and tooltips keep their previous contents. evasivePipOverride, jumping and
        /// sprinting are only used for the COIL damage projection, and target only changes how the
        /// hit chance is chosen.
        /// </summary>
        public void RefreshDisplayedWeapon(ICombatant target = null, int? evasivePipOverride = null, bool jumping = false, bool sprinting = false)
        {
            if (this.displayedWeapon == null)
                return;

            if (this.HUD.SelectedActor == null)
                return;

            if (this.weaponSlotType == WeaponSlotType.Melee)
            {
                this.UpdateMeleeWeapon();
            }
            else if (this.weaponSlotType == WeaponSlotType.DFA)
            {
                this.UpdateDFAWeapon();
            }
            else
            {
                // A weapon with no ammo is switched off before the toggle state is read two steps
                // later, so its toggle shows unchecked.
                if (!this.displayedWeapon.HasAmmo)
                    this.displayedWeapon.DisableWeapon();
                this.WeaponText.SetText(this.displayedWeapon.UIName);

                // Ammo is shown in volleys, not rounds. A VolleyDivisor of zero or below falls
                // back to 1, which avoids dividing by zero.
                int burstDivisor = 1;
                if (this.displayedWeapon.weaponDef.VolleyDivisor > 0)
                    burstDivisor = this.displayedWeapon.weaponDef.VolleyDivisor;

                // Integer division truncates: 20 rounds with a VolleyDivisor of 6 shows "3". A
                // weapon whose ammo category is not set shows "--" instead of a count.
                AmmoText.SetText(this.displayedWeapon.AmmoCategoryValue.Is_NotSet ? "--" : (this.displayedWeapon.CurrentAmmo / burstDivisor).ToString(), Array.Empty<object>());

                this.ToggleButton.isChecked = this.displayedWeapon.IsEnabled && !this.displayedWeapon.IsDisabled;

                // Display shifted damage from incoming evasive if possible
                if ((this.HUD.SelectionHandler.ActiveState.ConsumesFiring && this.displayedWeapon.parent.HasMovedThisRound ||
                     this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Move) &&
                    this.HUD.SelectionHandler.ActiveState.SelectionType != SelectionType.Sprint &&
                     this.displayedWeapon.Type == WeaponType.COIL && evasivePipOverride.HasValue)
                {
                    // Reached only for COIL weapons that have a pip override. The active state
                    // must be Move, or one that consumes firing after the unit moved, and not
                    // Sprint. Heat is derived from the projected damage, so it must be computed
                    // after it; both are truncated to int.
                    this.displayedDamage = (int)this.displayedWeapon.GetCOILDamageFromEvasivePips(evasivePipOverride.Value, jumping, sprinting);
                    this.displayedHeat = (int)this.displayedWeapon.GetProjectedCOILHeat(this.displayedDamage);
                }
                else
                {
                    // Display nominal
                    this.displayedDamage = (int)this.displayedWeapon.DamagePerShotAdjusted();
                    this.displayedHeat = (int)this.displayedWeapon.HeatGenerated;
                }

                int damageVariance = this.displayedWeapon.DamageVariance;
                // The variance widens the single value into a range. For example, damage 20 with
                // variance 5 shows "15-25", and variance 0 shows "20".
                string weaponText = damageVariance > 0 ? string.Format("{0}-{1}", this.displayedDamage - damageVariance, this.displayedDamage + damageVariance) : string.Format("{0}", this.displayedDamage);
                // The 0.01 threshold ignores float noise. The WeaponPanel format string wraps the
                // existing damage text together with the rounded heat damage, so 2.6 heat appears
                // as 3.
                if (this.displayedWeapon.HeatDamagePerShot > 0.01f)
                {
                    weaponText = string.Format(this.HUD.WeaponPanel.HeatFormatString, weaponText, Mathf.RoundToInt(this.displayedWeapon.HeatDamagePerShot));
                }

                // Applied after the heat step, so when both are present the structure format wraps
                // the text that already carries the heat value.
                if (this.displayedWeapon.StructureDamagePerShot > 0.01f)
                {
                    weaponText = string.Format(this.HUD.WeaponPanel.StructureFormatString, weaponText, Mathf.RoundToInt(this.displayedWeapon.StructureDamagePerShot));
                }

                // Bonus damage for weapons with innate ROF
                if (this.displayedWeapon.ShotsWhenFired > 1)
                {
                    // Multi-shot weapons keep their per-shot damage and get a smaller rich-text
                    // suffix: 5 damage and 4 shots gives "5 <size=75%>(x4)".
                    weaponText = string.Format("{0} <size=75%>(x{1})", weaponText, this.displayedWeapon.ShotsWhenFired);
                }

                this.DamageText.SetText(weaponText, Array.Empty<object>());
            }

            // Both branches end in SetHitChance(ICombatant). Without an explicit target, the
            // parameterless overload picks one from the multi-fire assignment or the HUD
            // selection.
            if (target != null)
            {
                this.SetHitChance(target);
            }
            else
            {
                this.SetHitChance();
            }

            // Must run after the texts and cached values above are set, because the tooltip copies
            // DamageText.text and displayedHeat.
            this.GenerateToolTipStrings();
        }

        /// <summary>
        /// True only while the active state is a Jump selection and the given target is that
        /// state's potential melee target or its targeted combatant, compared by reference. A null
        /// target or null state gives false.
        /// </summary>
        private bool contemplatingDFA(ICombatant target)
        {
            if (target == null)
            {
                return false;
            }

            SelectionState activeState = HUD.SelectionHandler.ActiveState;
            if (activeState == null || activeState.SelectionType != SelectionType.Jump)
            {
                return false;
            }

            return activeState.PotentialMeleeTarget == target || activeState.TargetedCombatant == target;
        }


        /// <summary>
        /// Same test as contemplatingDFA, but for a Move selection. A melee attack is considered
        /// while the unit's move is being planned.
        /// </summary>
        private bool contemplatingMelee(ICombatant target)
        {
            if (target == null)
            {
                return false;
            }

            SelectionState activeState = HUD.SelectionHandler.ActiveState;
            if (activeState == null || activeState.SelectionType != SelectionType.Move)
            {
                return false;
            }

            return activeState.PotentialMeleeTarget == target || activeState.TargetedCombatant == target;
        }

        /// <summary>
        /// Melee rows have no ammo and are always shown checked. Damage uses the same "low-high"
        /// range formatting as ranged weapons, with no heat, structure or shot-count suffixes.
        /// </summary>
        private void UpdateMeleeWeapon()
        {
            AmmoText.SetText("--", Array.Empty<object>());
            ToggleButton.isChecked = true;
            WeaponText.SetText("MELEE", Array.Empty<object>());
            int damagePerShot = (int)displayedWeapon.DamagePerShotAdjusted();
            int damageVariance = displayedWeapon.DamageVariance;
            string text = damageVariance > 0 ? string.Format("{0}-{1}", damagePerShot - damageVariance, damagePerShot + damageVariance) : string.Format("{0}", damagePerShot);
            DamageText.SetText(text, Array.Empty<object>());
        }

        private void UpdateDFAWeapon()
        {
            AmmoText.SetText("--", Array.Empty<object>());
            ToggleButton.isChecked = true;
            WeaponText.SetText("DFA", Array.Empty<object>());
            // The cast binds before the multiply, so damage is truncated and then doubled: 37.6
            // becomes 37, then 74. The variance is not doubled, so variance 5 shows "69-79".
            int dfaDamage = (int)displayedWeapon.DamagePerShotAdjusted() * 2;
            int dfaVariance = displayedWeapon.DamageVariance;
            string dfaText = dfaVariance > 0 ? string.Format("{0}-{1}", dfaDamage - dfaVariance, dfaDamage + dfaVariance) : string.Format("{0}", dfaDamage);
            // The self-damage stat is truncated, clamped at zero, then doubled. A stat of 10.5
            // shows 20, and a negative stat shows 0.
            int collisionDamage = Mathf.Max(0, (int)displayedWeapon.parent.StatCollection.GetValue<float>("DFASelfDamage")) * 2;
            DamageText.SetText(string.Format(this.HUD.WeaponPanel.SelfDFAFormatString, dfaText, collisionDamage), Array.Empty<object>());
        }

        /// <summary>
        /// In a multi-fire state each weapon is checked against its own assigned target, and Melee
        /// and DFA rows are cleared there. Otherwise the HUD's selected target is used. A null
        /// target from either source ends in ClearHitChance through the other overload.
        /// </summary>
        public void SetHitChance()
        {
            if (this.displayedWeapon == null)
            {
                return;
            }

            SelectionStateFireMulti selectionStateFireMulti = this.HUD.SelectionHandler.ActiveState as SelectionStateFireMulti;
            if (selectionStateFireMulti != null)
            {
                if (this.weaponSlotType == WeaponSlotType.DFA || this.weaponSlotType == WeaponSlotType.Melee)
                {
                    this.ClearHitChance();
                    return;
                }
                this.SetHitChance(selectionStateFireMulti.GetSelectedTarget(this.displayedWeapon));
                return;
            }
            else
            {
                this.SetHitChance(this.HUD.SelectedTarget);
            }
        }

        /// <summary>
        /// Decides whether this slot has a shot and at what chance, in priority order. A DFA slot
        /// needs a contemplated DFA, and a Melee slot needs a contemplated melee attack. A Normal
        /// weapon during either kind of contemplation needs a melee-usable category. Otherwise the
        /// weapon must be able to fire at the target from the active state's preview position. The
        /// morale flag is passed only in that last branch.
        /// </summary>
        public void SetHitChance(ICombatant target)
        {
            if (this.displayedWeapon == null)
            {
                // This early return also skips the tooltip reset and rebuild at the end of the
                // method.
                return;
            }
            if (this.HUD.SelectedActor == null || target == null)
            {
                this.ClearHitChance();
            }
            else
            {
                bool isContemplatingDFA = this.contemplatingDFA(target);
                bool isMoraleAttack = this.HUD.SelectionHandler.ActiveState is SelectionStateMoraleAttack;
                if (this.weaponSlotType == WeaponSlotType.DFA)
                {
                    if (isContemplatingDFA)
                    {
                        // The selected actor is cast with 'as', and the to-hit is computed from
                        // the preview position with a single target and the DFA attack type.
                        Mech attacker = this.HUD.SelectedActor as Mech;
                        this.SetHitChance(this.Combat.ToHit.GetToHitChance(attacker, displayedWeapon, target, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.CurrentPosition, 1, MeleeAttackType.DFA, false));
                    }
                    else
                    {
                        this.ClearHitChance();
                    }
                }
                else if (this.weaponSlotType == WeaponSlotType.Melee)
                {
                    if (this.contemplatingMelee(target))
                    {
                        Mech attacker = this.HUD.SelectedActor as Mech;
                        // Same as the DFA case, but scored as a Punch, which gives the row one hit
                        // chance for the melee attack.
                        this.SetHitChance(this.Combat.ToHit.GetToHitChance(attacker, displayedWeapon, target, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.CurrentPosition, 1, MeleeAttackType.Punch, false));
                    }
                    else
                    {
                        this.ClearHitChance();
                    }
                }
                else if (isContemplatingDFA || this.contemplatingMelee(target))
                {
                    // While a DFA or melee attack is being contemplated, ranged weapons only get a
                    // chance if their category allows use in melee; the rest show "--".
                    if (this.displayedWeapon.WeaponCategoryValue.CanUseInMelee)
                    {
                        float toHit = this.displayedWeapon.GetToHitFromPosition(target, this.HUD.numTargets, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.CurrentPosition, false, false, false);
                        this.SetHitChance(toHit);
                    }
                    else
                    {
                        this.ClearHitChance();
                    }
                }
                else if (this.displayedWeapon.WillFireAtTargetFromPosition(target, this.HUD.SelectionHandler.ActiveState.PreviewPos))
                {
                    float toHit = this.displayedWeapon.GetToHitFromPosition(target, this.HUD.numTargets, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.CurrentPosition, false, false, isMoraleAttack);
                    this.SetHitChance(toHit);
                }
                else
                {
                    this.ClearHitChance();
                }
            }
            // Runs after either outcome, clear or set. The tooltip is reset and its buff and
            // debuff lists are rebuilt for this target, which covers the case where target is
            // null.
            this.ToolTipHoverElement.ResetToolTip();
            this.UpdateTooltipStrings(target);
        }

        /// <summary>
        /// Stores the uncapped fraction, so shot-quality colouring sees the true value while the
        /// text is capped.
        /// </summary>
        public void SetHitChance(float chance)
        {
            this.HitChance = chance;
            // The value is scaled to percent and capped at 95 before rounding. 0.874 shows "87%"
            // and 0.99 shows "95%".
            this.HitChanceText.SetText(string.Format("{0}%", Mathf.RoundToInt(Mathf.Min(95f, this.HitChance * 100f))), Array.Empty<object>());
            this.RefreshNonHighlighted();
        }

        public void ClearHitChance()
        {
            // RefreshNonHighlighted tests the "--" text rather than this sentinel to decide
            // whether a shot is available, so the two must stay in step.
            this.HitChance = -999.9f;
            this.HitChanceText.SetText("--", Array.Empty<object>());
            this.RefreshNonHighlighted();
        }

        /// <summary>
        /// Calling the hover element's exit handler first closes any open tooltip before its buff
        /// and debuff lists are emptied and refilled. A null target falls back to the self-only
        /// modifiers.
        /// </summary>
        private void UpdateTooltipStrings(ICombatant target)
        {
            this.ToolTipHoverElement.OnPointerExit(null);
            this.ToolTipHoverElement.BuffStrings.Clear();
            this.ToolTipHoverElement.DebuffStrings.Clear();
            if (target != null)
            {
                this.UpdateToolTipsTarget(target);
                return;
            }
            this.UpdateToolTipsSelf();
        }

        /// <summary>
        /// A null weapon sets both tooltip lists to null. Narc and TAG weapons get only their two
        /// bonus lines. Other weapons get damage, stability, up to two extras and heat, with null
        /// placeholders where an extra is missing, so each list keeps a fixed length.
        /// </summary>
        private void GenerateToolTipStrings()
        {
            if (this.displayedWeapon != null)
            {
                // Instability is truncated to a whole number for the "stab" line.
                int stability = (int)this.displayedWeapon.Instability();
                // The shot-count suffix is appended to the stability line, for example "12 (x3)
                // stab", and is empty for single-shot weapons.
                string text = (this.displayedWeapon.ShotsWhenFired > 1) ? string.Format(" (x{0})", this.displayedWeapon.ShotsWhenFired) : "";
                List<Text> extraDetails = this.GetExtraDetails();
                if (this.displayedWeapon.WeaponSubType == WeaponSubType.Narc || this.displayedWeapon.WeaponSubType == WeaponSubType.TAG)
                {
                    this.ToolTipHoverElement.ExtraStrings = new List<Text>
                    {
                        extraDetails.Count > 0 ? extraDetails[0] : null,
                        extraDetails.Count > 1 ? extraDetails[1] : null
                    };
                }
                else
                {
                    // The damage line reuses the already formatted DamageText, so it includes any
                    // range, heat or structure wrapping and the shot suffix.
                    this.ToolTipHoverElement.ExtraStrings = new List<Text>
                    {
                        new Text("{0} dmg", new object[]
                        {
                            this.DamageText.text
                        }),
                        new Text("{0}{1} stab", new object[]
                        {
                            stability,
                            text
                        }),
                        extraDetails.Count > 0 ? extraDetails[0] : null,
                        extraDetails.Count > 1 ? extraDetails[1] : null,
                        new Text("+{0} heat", new object[]
                        {
                            this.displayedHeat
                        })
                    };
                }
                // These three lines describe the weapon's model, make and range, independent of
                // any target.
                this.ToolTipHoverElement.WeaponStrings = new List<Text>
                {
                    new Text("{0}", new object[]
                    {
                        this.displayedWeapon.weaponDef.Description.Model
                    }),
                    new Text("MAKE: {0}", new object[]
                    {
                        this.displayedWeapon.weaponDef.Description.Manufacturer
                    }),
                    new Text("RANGE: {0}", new object[]
                    {
                        this.displayedWeapon.RangeDescription
                    })
                };
                return;
            }
            this.ToolTipHoverElement.ExtraStrings = null;
            this.ToolTipHoverElement.WeaponStrings = null;
        }

        /// <summary>
        /// One list is reused on every call and cleared at the start. GenerateToolTipStrings copies
        /// its items into a new list, which keeps the tooltip intact when it is refilled later.
        /// </summary>
        private List<Text> extraDetailsList = new List<Text>();

        /// <summary>
        /// Sign-flipped to match the tooltip convention, where lower to-hit modifiers are better.
        /// An AccuracyModifier of -2 shows as "+2 acc". Each term is truncated before negation.
        /// </summary>
        private int accuracyBoost;

        private List<Text> GetExtraDetails()
        {
            this.extraDetailsList.Clear();
            this.accuracyBoost = 0;
            this.accuracyBoost += (int)displayedWeapon.AccuracyModifier * -1;
            this.accuracyBoost += (int)Combat.ToHit.GetSelfArmMountedModifier(displayedWeapon) * -1;
            if (this.displayedWeapon.WeaponSubType == WeaponSubType.Narc || this.displayedWeapon.WeaponSubType == WeaponSubType.TAG)
            {
                this.extraDetailsList.Add(new Text(this.displayedWeapon.weaponDef.BonusValueA, Array.Empty<object>()));
                this.extraDetailsList.Add(new Text(this.displayedWeapon.weaponDef.BonusValueB, Array.Empty<object>()));
            }
            else
            {
                if (this.accuracyBoost != 0)
                {
                    // The "+0;-#" format shows a leading plus for positive values and a minus for
                    // negative ones. Zero is never formatted here because of the check above.
                    this.extraDetailsList.Add(new Text("{0:+0;-#} acc", new object[]
                    {
                        this.accuracyBoost
                    }));
                }
                // Mathf.Approximately tolerates float error around 1. A multiplier of 1.25 shows
                // "+25 crit%" and 0.8 shows "-20 crit%", after int truncation.
                if (!Mathf.Approximately(this.displayedWeapon.CriticalChanceMultiplier, 1f))
                {
                    this.extraDetailsList.Add(new Text("{0:+0;-#} crit%", new object[]
                    {
                        (int)(this.displayedWeapon.CriticalChanceMultiplier * 100f) - 100
                    }));
                }
            }
            return this.extraDetailsList;
        }

        /// <summary>
        /// Negative modifiers go to the buff list and positive ones to the debuff list. Zero adds
        /// nothing, so callers can pass every modifier without checking it first. For example, -2
        /// with "HEAT" adds "HEAT -2" as a buff.
        /// </summary>
        private void AddToolTipDetail(string description, int modifier)
        {
            if (modifier < 0)
            {
                this.ToolTipHoverElement.BuffStrings.Add(new Text("{0} {1:+0;-#}", new object[]
                {
                    description,
                    modifier
                }));
                return;
            }
            if (modifier > 0)
            {
                this.ToolTipHoverElement.DebuffStrings.Add(new Text("{0} {1:+0;-#}", new object[]
                {
                    description,
                    modifier
                }));
            }
        }

        /// <summary>
        /// Scratch value shared by the tooltip builders. It only means something right after each
        /// assignment, before the matching AddToolTipDetail call.
        /// </summary>
        private int modifier;

        /// <summary>
        /// Lists only attacker-side modifiers, with no target involved. UseModifier is turned off
        /// so the header shows the weapon name without a total. The direct casts to Mech require
        /// the weapon's parent to be a Mech, otherwise they throw.
        /// </summary>
        private void UpdateToolTipsSelf()
        {
            this.ToolTipHoverElement.BasicString = new Text(this.displayedWeapon.Name, Array.Empty<object>());
            this.modifier = (int)this.Combat.ToHit.GetSelfSpeedModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("MOVED SELF", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetSelfSprintedModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("SPRINTED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetStoodUpModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("STOOD UP", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetHeatModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("HEAT", this.modifier);
            this.modifier = (int)MechStructureRules.GetToHitModifierLocationDamage((Mech)(displayedWeapon.parent), this.displayedWeapon);
            this.AddToolTipDetail(Strings.T("{0} DAMAGED", new object[]
            {
                 Mech.GetAbbreviatedChassisLocation((ChassisLocations)this.displayedWeapon.Location)
            }), this.modifier);
            this.modifier = (int)MechStructureRules.GetToHitModifierWeaponDamage((Mech)(displayedWeapon.parent), this.displayedWeapon);
            this.AddToolTipDetail("WEAPON DAMAGED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetRefireModifier(this.displayedWeapon);
            this.AddToolTipDetail("REFIRE", this.modifier);
            this.ToolTipHoverElement.UseModifier = false;
        }

        /// <summary>
        /// Melee-type weapons use the melee breakdown, and weapons that can fire from the preview
        /// position use the firing breakdown. Otherwise UpdateToolTipsSelf runs, which overwrites
        /// the header and UseModifier set just above.
        /// </summary>
        private void UpdateToolTipsTarget(ICombatant target)
        {
            this.ToolTipHoverElement.BasicString = new Text("SHOT MODIFIER ", Array.Empty<object>());
            this.ToolTipHoverElement.UseModifier = true;
            if (this.displayedWeapon.Type == WeaponType.Melee)
            {
                this.UpdateToolTipsMelee(target);
                return;
            }
            if (this.displayedWeapon.WillFireAtTargetFromPosition(target, this.HUD.SelectionHandler.ActiveState.PreviewPos))
            {
                this.UpdateToolTipsFiring(target);
                return;
            }
            this.UpdateToolTipsSelf();
        }

        /// <summary>
        /// The header total comes from GetAllModifiers using the preview position and the
        /// line-of-fire level of the firing preview. The individual lines that follow are each
        /// added only when non-zero, so they explain that total.
        /// </summary>
        private void UpdateToolTipsFiring(ICombatant target)
        {
            AbstractActor abstractActor = target as AbstractActor;
            LineOfFireLevel lofLevel = this.HUD.SelectionHandler.ActiveState.FiringPreview.GetPreviewInfo(abstractActor).LOFLevel;
            bool isMorale = this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMorale;
            this.ToolTipHoverElement.BasicModifierInt = (int)this.Combat.ToHit.GetAllModifiers(this.HUD.SelectedActor, this.displayedWeapon, target, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.TargetPosition, lofLevel, isMorale);
            this.modifier = (int)this.Combat.ToHit.GetRangeModifier(this.displayedWeapon, this.HUD.SelectionHandler.ActiveState.PreviewPos, target.TargetPosition);
            float distance = Vector3.Distance(this.displayedWeapon.parent.TargetPosition, target.TargetPosition);
            // The band label is picked from the distance between the parent's and the target's
            // current positions, while the modifier was computed from the preview position. For
            // example, with ShortRange 270 and MediumRange 450, a distance of 300 is labelled
            // "MEDIUM RANGE".
            if (distance < this.displayedWeapon.MinRange)
            {
                this.AddToolTipDetail("MIN RANGE", this.modifier);
            }
            else if (distance < this.displayedWeapon.ShortRange)
            {
                this.AddToolTipDetail("SHORT RANGE", this.modifier);
            }
            else if (distance < this.displayedWeapon.MediumRange)
            {
                this.AddToolTipDetail("MEDIUM RANGE", this.modifier);
            }
            else if (distance < this.displayedWeapon.LongRange)
            {
                this.AddToolTipDetail("LONG RANGE", this.modifier);
            }
            else if (distance < this.displayedWeapon.MaxRange)
            {
                this.AddToolTipDetail("MAX RANGE", this.modifier);
            }
            else
            {
                this.AddToolTipDetail("OUT OF RANGE", this.modifier);
            }
            // Cover depends on the line-of-fire level read from the preview above, not on
            // distance.
            this.modifier = (int)this.Combat.ToHit.GetCoverModifier(this.HUD.SelectedActor, target, lofLevel);
            this.AddToolTipDetail("OBSTRUCTED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetSelfSpeedModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("MOVED SELF", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetSelfSprintedModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("SPRINTED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetSelfArmMountedModifier(this.displayedWeapon);
            this.AddToolTipDetail("ARM MOUNTED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetStoodUpModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("STOOD UP", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetHeightModifier(this.HUD.SelectionHandler.ActiveState.PreviewPos.y, target.TargetPosition.y);
            this.AddToolTipDetail("HEIGHT DIFF", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetHeatModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("HEAT", this.modifier);
            // Terrain lines appear only when the target is an AbstractActor. Each side, attacker
            // and target, is added only if that unit stands on a design mask, and the mask's
            // description name labels the line.
            if (abstractActor != null)
            {
                if (this.displayedWeapon.parent.occupiedDesignMask != null)
                {
                    this.modifier = (int)this.Combat.ToHit.GetSelfTerrainModifier(this.HUD.SelectionHandler.ActiveState.PreviewPos, false);
                    this.AddToolTipDetail(Strings.T("FROM {0}", new object[]
                    {
                        this.displayedWeapon.parent.occupiedDesignMask.Description.Name
                    }), this.modifier);
                }
                if (abstractActor.occupiedDesignMask != null)
                {
                    this.modifier = (int)this.Combat.ToHit.GetTargetTerrainModifier(target, target.CurrentPosition, false);
                    this.AddToolTipDetail(Strings.T("INTO {0}", new object[]
                    {
                        abstractActor.occupiedDesignMask.Description.Name
                    }), this.modifier);
                }
            }
            this.modifier = (int)this.Combat.ToHit.GetTargetSpeedModifier(target, this.displayedWeapon);
            this.AddToolTipDetail("TARGET MOVED", this.modifier);
            this.modifier = (int)MechStructureRules.GetToHitModifierLocationDamage((Mech)(displayedWeapon.parent), this.displayedWeapon);
            this.AddToolTipDetail(Strings.T("{0} DAMAGED", new object[]
            {
                Mech.GetAbbreviatedChassisLocation((ChassisLocations)this.displayedWeapon.Location)
            }), this.modifier);
            this.modifier = (int)MechStructureRules.GetToHitModifierWeaponDamage((Mech)(displayedWeapon.parent), this.displayedWeapon);
            this.AddToolTipDetail("WEAPON DAMAGED", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetSizeModifier(target);
            this.AddToolTipDetail("TARGET SIZE", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetShutdownModifier(target, false);
            this.AddToolTipDetail("TARGET SHUTDOWN", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetProneModifier(target, false);
            this.AddToolTipDetail("TARGET PRONE", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetWeaponAccuracyModifier(this.HUD.SelectedActor, this.displayedWeapon);
            this.AddToolTipDetail("WEAPON ACCURACY", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetAttackerAccuracyModifier(this.HUD.SelectedActor);
            // The same value is labelled by its sign. A positive value becomes the "SENSORS
            // IMPAIRED" debuff, a negative one the "INSPIRED" buff, and zero is dropped in
            // AddToolTipDetail.
            if (this.modifier > 0)
            {
                this.AddToolTipDetail("SENSORS IMPAIRED", this.modifier);
            }
            else
            {
                this.AddToolTipDetail("INSPIRED", this.modifier);
            }
            this.modifier = (int)this.Combat.ToHit.GetEnemyEffectModifier(target, this.displayedWeapon);
            this.AddToolTipDetail("ENEMY EFFECTS", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetRefireModifier(this.displayedWeapon);
            this.AddToolTipDetail("REFIRE", this.modifier);
            // Indirect fire applies when the line of fire level is below LOFObstructed in enum
            // order and the weapon can fire indirectly. The same flag feeds both the sensor lock
            // and indirect fire lines.
            this.modifier = (int)this.Combat.ToHit.GetTargetDirectFireModifier(target, lofLevel < LineOfFireLevel.LOFObstructed && this.displayedWeapon.IndirectFireCapable);
            this.AddToolTipDetail("SENSOR LOCK", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetIndirectModifier(this.displayedWeapon.parent, lofLevel < LineOfFireLevel.LOFObstructed && this.displayedWeapon.IndirectFireCapable);
            this.AddToolTipDetail("INDIRECT FIRE", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetMoraleAttackModifier(target, isMorale);
            // Unlike the other lines, this label is read from the combat UI constants rather than
            // written here.
            this.AddToolTipDetail(this.Combat.Constants.CombatUIConstants.MoraleAttackDescription.Name, this.modifier);
        }

        /// <summary>
        /// The attack type is chosen as DFA or Melee through DamageType and converted by its
        /// underlying integer value. The header total comes from GetAllMeleeModifiers, and the
        /// lines below break it down.
        /// </summary>
        private void UpdateToolTipsMelee(ICombatant target)
        {
            MeleeAttackType meleeAttackType = (MeleeAttackType)(this.contemplatingDFA(target) ? DamageType.DFA : DamageType.Melee);
            this.ToolTipHoverElement.BasicModifierInt = (int)this.Combat.ToHit.GetAllMeleeModifiers(this.HUD.SelectedActor as Mech, target, target.CurrentPosition, meleeAttackType);
            this.modifier = (int)this.Combat.ToHit.GetDFAModifier(meleeAttackType);
            this.AddToolTipDetail("DEATH FROM ABOVE", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetMeleeChassisToHitModifier(this.displayedWeapon.parent, meleeAttackType);
            // A negative chassis modifier is labelled as a bonus and lands in the buff list, and a
            // positive one as a penalty in the debuff list.
            if (this.modifier < 0)
            {
                this.AddToolTipDetail("CHASSIS BONUS", this.modifier);
            }
            else
            {
                this.AddToolTipDetail("CHASSIS PENALTY", this.modifier);
            }
            this.modifier = (int)this.Combat.ToHit.GetSelfSpeedModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("MOVED SELF", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetStoodUpModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("STOOD UP", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetHeatModifier(this.displayedWeapon.parent);
            this.AddToolTipDetail("HEAT", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetSizeModifier(target);
            this.AddToolTipDetail("TARGET SIZE", this.modifier);
            // The melee variants of the shutdown, prone and terrain modifiers are requested with
            // the true flag, unlike the firing breakdown, which passes false.
            this.modifier = (int)this.Combat.ToHit.GetTargetShutdownModifier(target, true);
            this.AddToolTipDetail("TARGET SHUTDOWN", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetProneModifier(target, true);
            this.AddToolTipDetail("TARGET PRONE", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetTargetTerrainModifier(target, target.CurrentPosition, true);
            this.AddToolTipDetail("TERRAIN", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetWeaponAccuracyModifier(this.HUD.SelectedActor, this.displayedWeapon);
            this.AddToolTipDetail("WEAPON ACCURACY", this.modifier);
            this.modifier = (int)this.Combat.ToHit.GetEnemyEffectModifier(target, this.displayedWeapon);
            this.AddToolTipDetail("ENEMY EFFECTS", this.modifier);
        }

        /// <summary>
        /// Plays the hover sound and applies the highlight. Leaving the row restores the normal
        /// look through RefreshNonHighlighted.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_weapon_hover);
            this.RefreshHighlighted();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            this.RefreshNonHighlighted();
        }

        /// <summary>
        /// Only an enabled Normal weapon that has ammo is highlighted. Melee, DFA, disabled and
        /// empty rows keep their existing colours while hovered.
        /// </summary>
        private void RefreshHighlighted()
        {
            if (!this.displayedWeapon.IsDisabled && this.displayedWeapon.HasAmmo && this.weaponSlotType == WeaponSlotType.Normal)
            {
                this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.HighlightedBGColor;
                this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.HighlightedTextColor, this.LookAndColorConstants.WeaponSlotColors.HighlightedTextColor, this.LookAndColorConstants.WeaponSlotColors.HighlightedTextColor, true);
                this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.HighlightedToggleColor;
            }
        }

        /// <summary>
        /// The thresholds are checked from A down to C and the first match wins, so values below
        /// threshold C, including the negative sentinels unless C is lower, get colour D.
        /// </summary>
        private Color GetShotQualityTextColor(float toHitChance)
        {
            if (toHitChance >= this.LookAndColorConstants.WeaponSlotColors.qualityThresholdA)
            {
                return this.LookAndColorConstants.WeaponSlotColors.qualityColorA;
            }
            if (toHitChance >= this.LookAndColorConstants.WeaponSlotColors.qualityThresholdB)
            {
                return this.LookAndColorConstants.WeaponSlotColors.qualityColorB;
            }
            if (toHitChance >= this.LookAndColorConstants.WeaponSlotColors.qualityThresholdC)
            {
                return this.LookAndColorConstants.WeaponSlotColors.qualityColorC;
            }
            return this.LookAndColorConstants.WeaponSlotColors.qualityColorD;
        }

        /// <summary>
        /// Only during a Move selection, and only for a usable Normal COIL weapon, the damage
        /// colour shows how charged the weapon is. Evasive pips come from the movement reticle
        /// preview when it is visible, otherwise from the unit's current pips. If Med were 3 and
        /// Max 5, 4 pips would give the charged colour and 5 the supercharged one.
        /// </summary>
        private Color GetWeaponCOILStateColor(Color fallbackColor)
        {
            Color outputColor = fallbackColor;

            // Check for weapons being open to damage boosts from COIL movement
            bool foundMove = HUD.SelectionHandler.ActiveState != null && HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.Move;
            if (!displayedWeapon.IsDisabled && displayedWeapon.HasAmmo && weaponSlotType == WeaponSlotType.Normal && this.WeaponIsCOIL && foundMove)
            {
                int evasivePips = CombatMovementReticle.Instance.StatusPreview.Visible ?
                    (int)CombatMovementReticle.Instance.StatusPreview.PreviewStatusPanel.evasiveDisplay.Current :
                    this.displayedWeapon.parent.EvasivePipsCurrent;

                if (evasivePips >= Combat.Constants.CombatUIConstants.COIL_Footstep_Charge_Med)
                {
                    outputColor = (evasivePips >= Combat.Constants.CombatUIConstants.COIL_Footstep_Charge_Max) ?
                        LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsSuperCharged.color :
                        LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.EvasivePipsCharged.color;
                }
            }
            return outputColor;
        }

        /// <summary>
        /// Runs every frame after Update, so the COIL charge colour overrides whatever
        /// RefreshNonHighlighted set. Outside a Move selection the fallback is the current colour,
        /// so DamageText keeps whatever colour it already had.
        /// </summary>
        private void LateUpdate()
        {
            if (displayedWeapon != null)
            {
                if (!displayedWeapon.IsDisabled && displayedWeapon.HasAmmo && weaponSlotType == WeaponSlotType.Normal && this.WeaponIsCOIL)
                {
                    Color modifiedTextColor = GetWeaponCOILStateColor(this.DamageText.color);
                    this.DamageText.color = modifiedTextColor;
                }
            }
        }

        /// <summary>
        /// Colours the row by priority: Melee and DFA rows first, then disabled, then out of ammo,
        /// then enabled or not. In each case the "--" hit-chance text means no shot. The Melee and
        /// DFA branch leaves MainImage untouched.
        /// </summary>
        private void RefreshNonHighlighted()
        {
            if (this.displayedWeapon != null)
            {
                // Melee and DFA are hacked on to the weapon slots, so there's some custom display logic for them
                if (weaponSlotType == WeaponSlotType.Melee || weaponSlotType == WeaponSlotType.DFA)
                {
                    if (this.HitChanceText.text == "--")
                    {
                        this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, false);
                        this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.UnavailableSelToggleColor;
                    }
                    else
                    {
                        this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.SelectedTextColor, this.LookAndColorConstants.WeaponSlotColors.SelectedTextColor, this.GetShotQualityTextColor(this.HitChance), false);
                        this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.SelectedToggleColor;
                    }
                }
                else if (this.displayedWeapon.IsDisabled)
                {
                    this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.DisabledBGColor;
                    this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.DisabledTextColor, this.LookAndColorConstants.WeaponSlotColors.DisabledTextColor, this.LookAndColorConstants.WeaponSlotColors.DisabledTextColor, false);
                    this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.DisabledToggleColor;
                    this.ShowDisabledHex();
                }
                else if (!this.displayedWeapon.HasAmmo)
                {
                    this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoBGColor;
                    this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoTextColor, this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoTextColor, this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoTextColor, false);
                    this.AmmoText.color = this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoTextAmmoColor;
                    this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoToggleColor;
                    this.ShowOutOfAmmoHex();
                }
                else
                {
                    // The default toggle images are restored only when no combatant is targeted,
                    // so multi-fire images stay while targets exist.
                    if (this.HUD.SelectionHandler.ActiveState == null || this.HUD.SelectionHandler.ActiveState.AllTargetedCombatants.Count == 0)
                    {
                        this.ShowDefaultHex();
                    }
                    if (this.displayedWeapon.IsEnabled)
                    {
                        if (this.HitChanceText.text == "--")
                        {
                            this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.UnavailableSelBGColor;
                            this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableSelTextColor, true);
                            this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.UnavailableSelToggleColor;
                        }
                        else
                        {
                            this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.SelectedBGColor;
                            this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.SelectedTextColor, this.LookAndColorConstants.WeaponSlotColors.SelectedTextColor, this.GetShotQualityTextColor(this.HitChance), true);
                            if (this.HUD.SelectionHandler.ActiveState != null)
                            {
                                // The toggle shows the selected colour when nothing is targeted,
                                // or in multi-fire when this slot's TargetIndex matches the index
                                // of the HUD's selected target. The return skips the available
                                // colour below.
                                if (this.HUD.SelectionHandler.ActiveState.AllTargetedCombatants.Count == 0 || (this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMulti && this.HUD.SelectionHandler.ActiveState.GetTargetIndex(this.HUD.SelectedTarget) == this.TargetIndex))
                                {
                                    this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.SelectedToggleColor;
                                    return;
                                }
                            }
                            this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.AvailableToggleColor;
                        }
                    }
                    else if (this.HitChanceText.text == "--")
                    {
                        this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.UnavailableBGColor;
                        this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.UnavailableTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableTextColor, this.LookAndColorConstants.WeaponSlotColors.UnavailableTextColor, true);
                        this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.UnavailableToggleColor;
                    }
                    else
                    {
                        this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.AvailableBGColor;
                        this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.AvailableTextColor, this.LookAndColorConstants.WeaponSlotColors.AvailableTextColor, this.LookAndColorConstants.WeaponSlotColors.AvailableTextColor, true);
                        this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.AvailableToggleColor;
                    }
                }
            }
        }

        /// <summary>
        /// The weapon name and ammo share the main colour. When warnings are allowed and ammo is
        /// tracked, ammo turns orange if fewer than 2.1 alpha strikes remain: 2.0 warns, 2.5 does
        /// not. Damage and hit chance get their own colours.
        /// </summary>
        private void ShowTextColor(Color color, Color damageColor, Color hitChanceColor, bool allowAmmoWarnings = true)
        {
            this.WeaponText.color = color;
            if (allowAmmoWarnings && !displayedWeapon.AmmoCategoryValue.Is_NotSet && displayedWeapon.AlphaStrikesRemaining < 2.1f)
            {
                this.AmmoText.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.orange;
            }
            else
            {
                this.AmmoText.color = color;
            }
            this.DamageText.color = damageColor;
            this.HitChanceText.color = hitChanceColor;
        }

        /// <summary>
        /// Restores the normal checked and unchecked images for the toggle.
        /// </summary>
        private void ShowDefaultHex()
        {
            this.ToggleButton.onImage = this.LookAndColorConstants.WeaponSlotColors.DefaultCheckedHexImage;
            this.ToggleButton.offImage = this.LookAndColorConstants.WeaponSlotColors.DefaultUncheckedHexImage;
        }

        /// <summary>
        /// The index must fall within MultiFireImages. Only the checked image changes per target,
        /// and the unchecked one stays default.
        /// </summary>
        private void ShowMultiHex(int index)
        {
            this.ToggleButton.onImage = this.LookAndColorConstants.WeaponSlotColors.MultiFireImages[index];
            this.ToggleButton.offImage = this.LookAndColorConstants.WeaponSlotColors.DefaultUncheckedHexImage;
        }

        /// <summary>
        /// Disabled and out-of-ammo rows use the same image for both toggle states, so the check
        /// state no longer shows.
        /// </summary>
        private void ShowDisabledHex()
        {
            this.ToggleButton.onImage = this.LookAndColorConstants.WeaponSlotColors.DisabledPipImage;
            this.ToggleButton.offImage = this.LookAndColorConstants.WeaponSlotColors.DisabledPipImage;
        }

        private void ShowOutOfAmmoHex()
        {
            this.ToggleButton.onImage = this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoPipImage;
            this.ToggleButton.offImage = this.LookAndColorConstants.WeaponSlotColors.OutOfAmmoPipImage;
        }

        /// <summary>
        /// Gives pressed feedback for a left click on a usable Normal weapon only. The actual
        /// change happens on release.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && this.weaponSlotType != WeaponSlotType.DFA && this.weaponSlotType != WeaponSlotType.Melee && !this.displayedWeapon.IsDisabled && this.displayedWeapon.HasAmmo)
            {
                this.MainImage.color = this.LookAndColorConstants.WeaponSlotColors.PressedBGColor;
                this.ShowTextColor(this.LookAndColorConstants.WeaponSlotColors.PressedTextColor, this.LookAndColorConstants.WeaponSlotColors.PressedTextColor, this.LookAndColorConstants.WeaponSlotColors.PressedTextColor, true);
                this.ToggleButton.childImage.color = this.LookAndColorConstants.WeaponSlotColors.PressedToggleColor;
            }
        }

        /// <summary>
        /// On left release of a Normal slot, the checks run in order. A disabled weapon or any
        /// running attack sequence only plays a sound. A multi-fire state cycles the target.
        /// Otherwise the weapon's enabled state is flipped and the HUD is told. The row is then
        /// always redrawn.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && this.weaponSlotType != WeaponSlotType.DFA && this.weaponSlotType != WeaponSlotType.Melee)
            {
                if (this.displayedWeapon.IsDisabled || this.Combat.StackManager.GetAnyAttackSequence() != null)
                {
                    this.HUD.GenerateButtonEvent("WeaponSlot", AudioEventList_ui.ui_weapon_destroyed);
                }
                else if (this.HUD.SelectionHandler.ActiveState != null && this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMulti)
                {
                    this.CycleWeapon();
                }
                else if (!this.displayedWeapon.IsEnabled)
                {
                    this.HUD.GenerateButtonEvent("WeaponSlot", AudioEventList_ui.ui_weapon_choose_yes);
                    this.displayedWeapon.EnableWeapon();
                    this.HUD.OnWeaponModified();
                }
                else
                {
                    this.HUD.GenerateButtonEvent("WeaponSlot", AudioEventList_ui.ui_weapon_disabled);
                    this.displayedWeapon.DisableWeapon();
                    this.HUD.OnWeaponModified();
                }
                this.RefreshDisplayedWeapon(null, null, false, false);
            }
        }

        /// <summary>
        /// Must only be called while the active state is SelectionStateFireMulti, since the cast
        /// result is used directly. It assigns the target only to an enabled weapon that has no
        /// target yet and can fire at this one.
        /// </summary>
        public void AutoAssignMultiTarget(ICombatant target)
        {
            if (this.weaponSlotType == WeaponSlotType.DFA || this.weaponSlotType == WeaponSlotType.Melee)
            {
                return;
            }
            if (this.displayedWeapon != null && this.displayedWeapon.IsEnabled)
            {
                SelectionStateFireMulti selectionStateFireMulti = this.HUD.SelectionHandler.ActiveState as SelectionStateFireMulti;
                if (selectionStateFireMulti.GetSelectedTarget(this.displayedWeapon) == null && this.displayedWeapon.WillFireAtTarget(target))
                {
                    int index = selectionStateFireMulti.AssignWeaponToTarget(this.displayedWeapon, target);
                    this.SetTargetIndex(index, false);
                }
            }
        }

        /// <summary>
        /// Only the slot whose TargetIndex equals the cleared index resets. clearedForFiring
        /// suppresses the disabled sound when targets are cleared because the attack is being
        /// fired.
        /// </summary>
        public void ClearMultiTarget(int index, bool clearedForFiring)
        {
            if (this.displayedWeapon != null && this.TargetIndex == index)
            {
                this.SetTargetIndex(-1, clearedForFiring);
            }
        }

        /// <summary>
        /// The multi-fire state picks the next target index for this weapon, and -1 is handled by
        /// SetTargetIndex as no target.
        /// </summary>
        private void CycleWeapon()
        {
            int targetIndex = (this.HUD.SelectionHandler.ActiveState as SelectionStateFireMulti).CycleWeapon(this.displayedWeapon);
            this.SetTargetIndex(targetIndex, false);
        }

        /// <summary>
        /// An index of -1 restores the default images, plays the disabled sound unless clearing for
        /// firing, and notifies the HUD. Any other index shows that target's image, plays the
        /// cycling sound and enables the weapon before notifying the HUD.
        /// </summary>
        private void SetTargetIndex(int targetIndex, bool clearedForFiring)
        {
            this.TargetIndex = targetIndex;
            if (targetIndex == -1)
            {
                this.ShowDefaultHex();
                if (!clearedForFiring)
                {
                    this.HUD.GenerateButtonEvent("WeaponSlot", AudioEventList_ui.ui_weapon_disabled);
                }
                this.HUD.OnWeaponModified();
                return;
            }
            this.ShowMultiHex(targetIndex);
            this.HUD.GenerateButtonEvent("WeaponSlot", AudioEventList_ui.ui_target_cycling);
            this.displayedWeapon.EnableWeapon();
            this.HUD.OnWeaponModified();
        }

        /// <summary>
        /// Selects how a slot behaves. Normal rows are real weapons, while Melee and DFA rows reuse
        /// a weapon only to display attack damage and chance.
        /// </summary>
        public enum WeaponSlotType
        {
            Normal,
            Melee,
            DFA
        }
    }
}
