/*
 * Lets the player plan skill purchases for one pilot across Piloting, Gunnery, Tactics and Guts,
 * each drawn as ten pips. Initialize must run first: it builds the per-skill lookups and wires
 * every pip's click to OnValueClick. SetPilot then fixes a base pilot and draws values, pips and
 * trait text. Each click builds a new temporary Pilot through SetTempPilotSkill, and the panel is
 * redrawn against that base so changed values show in the modified color. Purchases are kept in
 * upgradedSkills, so removing one rebuilds the pilot from the base and replays the rest in the
 * order they were made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Localize;
using System.Linq;
using UnityEngine;
using BattleTech;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class SGBarracksAdvancementPanel : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText experienceText;

        [SerializeField]
        private UIColorRef standardValueColor;

        [SerializeField]
        private UIColorRef modifiedValueColor;

        [SerializeField]
        private LocalizableText pilotValue;

        [SerializeField]
        private List<SGBarracksSkillPip> pilotPips;

        [SerializeField]
        private LocalizableText pilotAbilities;

        [SerializeField]
        private LocalizableText gunValue;

        [SerializeField]
        private List<SGBarracksSkillPip> gunPips;

        [SerializeField]
        private LocalizableText gunAbilities;

        [SerializeField]
        private LocalizableText tacValue;

        [SerializeField]
        private List<SGBarracksSkillPip> tacPips;

        [SerializeField]
        private LocalizableText tacAbilities;

        [SerializeField]
        private LocalizableText gutValue;

        [SerializeField]
        private List<SGBarracksSkillPip> gutPips;

        [SerializeField]
        private LocalizableText gutAbilities;

        /// <summary>
        /// Traits visible at the base pilot's level for each skill, rebuilt on every SetPilot call;
        /// they become the standard-colored lines of each skill's hover text.
        /// </summary>
        private Dictionary<SkillType, Dictionary<string, AbilityDef>> visibleTraits = new Dictionary<SkillType, Dictionary<string, AbilityDef>>();

        /// <summary>
        /// Unspent XP of the pilot currently shown, reset from that pilot on each SetPilot call.
        /// </summary>
        private int valRemaining;

        /// <summary>
        /// Pending purchases keyed "Type|index" (see GetSkillKey), each holding a KeyValuePair of
        /// skill name and pip index; OrderedDictionary keeps insertion order so ForceResetCharacter
        /// can replay purchases in the order they were made.
        /// </summary>
        private OrderedDictionary upgradedSkills = new OrderedDictionary();

        /// <summary>
        /// Primary abilities granted by pending purchases; emptied whenever a new base pilot is set
        /// and refilled as purchases are replayed.
        /// </summary>
        private List<AbilityDef> upgradedPrimarySkills = new List<AbilityDef>();

        private Pilot original;

        private SimGameState simState;

        /// <summary>
        /// Pilot as it was when SetPilot last ran with setBasePilot true; all values, colors and
        /// pip states are compared against it.
        /// </summary>
        private Pilot basePilot;

        /// <summary>
        /// Pilot with pending purchases applied; it is the same object as basePilot until the first
        /// purchase.
        /// </summary>
        private Pilot curPilot;

        private UnityEngine.Events.UnityAction<Pilot> OnValueChangeCB;

        private Dictionary<string, int> curHoverValue;

        /// <summary>
        /// Text field for each skill name, paired with the default tooltip stored in
        /// defaultHoverText; both are filled in Initialize.
        /// </summary>
        private Dictionary<string, LocalizableText> hoverText;

        private Dictionary<string, string> defaultHoverText;

        /// <summary>
        /// Must run before SetPilot or any pip click, because the lookups and pip callbacks are
        /// created here. Each pip list needs at least ten entries, one per level index 0 to 9, and
        /// each pip receives the level cost for its own index.
        /// </summary>
        public void Initialize(SimGameState state, UnityEngine.Events.UnityAction<Pilot> valueChangeCB)
        {
            this.simState = state;
            this.curHoverValue = new Dictionary<string, int>();
            this.hoverText = new Dictionary<string, LocalizableText>();
            this.defaultHoverText = new Dictionary<string, string>();
            this.curHoverValue["Piloting"] = -1;
            this.hoverText["Piloting"] = this.pilotAbilities;
            this.defaultHoverText["Piloting"] = state.Constants.Progression.PilotingDefaultTooltip;
            this.curHoverValue["Gunnery"] = -1;
            this.hoverText["Gunnery"] = this.gunAbilities;
            this.defaultHoverText["Gunnery"] = state.Constants.Progression.GunneryDefaultTooltip;
            this.curHoverValue["Tactics"] = -1;
            this.hoverText["Tactics"] = this.tacAbilities;
            this.defaultHoverText["Tactics"] = state.Constants.Progression.TacticsDefaultTooltip;
            this.curHoverValue["Guts"] = -1;
            this.hoverText["Guts"] = this.gutAbilities;
            this.defaultHoverText["Guts"] = state.Constants.Progression.GutsDefaultTooltip;

            // One flag per skill, in Piloting, Gunnery, Tactics, Guts order. Each pip receives the
            // flag's value from before it is updated, so the flag is false up to and including the
            // first pip with a primary ability and true afterwards: with primary abilities at
            // indexes 4 and 7, pip 4 gets false and pip 7 gets true.
            bool[] isFirstOfClass = new bool[4];

            for (int i = 0; i < 10; i++)
            {
                AbilityDef visibleAbility = null;
                bool hasAbility = this.PilotingHasAbility(i, out visibleAbility);
                this.pilotPips[i].Initialize("Piloting", i, state.GetLevelCost(i), hasAbility, new UnityEngine.Events.UnityAction<string, int>(this.OnValueClick), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverEnter), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverExit), visibleAbility, new bool?(isFirstOfClass[0]));
                isFirstOfClass[0] = (isFirstOfClass[0] || visibleAbility != null);

                hasAbility = this.GunneryHasAbility(i, out visibleAbility);
                this.gunPips[i].Initialize("Gunnery", i, state.GetLevelCost(i), hasAbility, new UnityEngine.Events.UnityAction<string, int>(this.OnValueClick), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverEnter), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverExit), visibleAbility, new bool?(isFirstOfClass[1]));
                isFirstOfClass[1] = (isFirstOfClass[1] || visibleAbility != null);

                hasAbility = this.TacticsHasAbility(i, out visibleAbility);
                this.tacPips[i].Initialize("Tactics", i, state.GetLevelCost(i), hasAbility, new UnityEngine.Events.UnityAction<string, int>(this.OnValueClick), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverEnter), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverExit), visibleAbility, new bool?(isFirstOfClass[2]));
                isFirstOfClass[2] = (isFirstOfClass[2] || visibleAbility != null);

                hasAbility = this.GutsHasAbility(i, out visibleAbility);
                this.gutPips[i].Initialize("Guts", i, state.GetLevelCost(i), hasAbility, new UnityEngine.Events.UnityAction<string, int>(this.OnValueClick), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverEnter), new UnityEngine.Events.UnityAction<string, int>(this.OnPipHoverExit), visibleAbility, new bool?(isFirstOfClass[3]));
                isFirstOfClass[3] = (isFirstOfClass[3] || visibleAbility != null);
            }

            this.OnValueChangeCB = valueChangeCB;
        }

        /// <summary>
        /// Returns true when the ability tree has any ability for this skill at this index, and
        /// hands back the first primary one among them; coreAbility stays null even on a true
        /// result when none of that level's abilities is primary.
        /// </summary>
        private bool BaseHasAbility(string val, int idx, out AbilityDef coreAbility)
        {
            List<AbilityDef> list = this.simState.GetAbilityDefFromTree(val, idx);
            bool result = list != null && list.Count > 0;
            coreAbility = null;
            if (result)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].IsPrimaryAbility)
                    {
                        coreAbility = list[i];
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This and the next three methods only fix the skill name passed to BaseHasAbility.
        /// </summary>
        private bool PilotingHasAbility(int i, out AbilityDef coreAbility)
        {
            return this.BaseHasAbility("Piloting", i, out coreAbility);
        }

        private bool GunneryHasAbility(int i, out AbilityDef coreAbility)
        {
            return this.BaseHasAbility("Gunnery", i, out coreAbility);
        }

        private bool TacticsHasAbility(int i, out AbilityDef coreAbility)
        {
            return this.BaseHasAbility("Tactics", i, out coreAbility);
        }

        private bool GutsHasAbility(int i, out AbilityDef coreAbility)
        {
            return this.BaseHasAbility("Guts", i, out coreAbility);
        }


        /// <summary>
        /// Writes the number and switches to the modified color whenever it differs from the base
        /// value, for example Gunnery 5 against a base of 4.
        /// </summary>
        private void SetValueAndColor(LocalizableText txt, int newVal, int oldVal)
        {
            bool isModified = newVal != oldVal;
            txt.SetText(newVal.ToString(), Array.Empty<object>());
            txt.color = isModified ? this.modifiedValueColor.color : this.standardValueColor.color;
        }

        /// <summary>
        /// Compares references, not stats. Any purchase replaces curPilot with a new Pilot, so this
        /// is true while a purchase is pending. It is false again once a reset leaves curPilot as
        /// the base pilot with nothing to replay.
        /// </summary>
        public bool IsCurPilotModified()
        {
            return this.basePilot != this.curPilot;
        }

        /// <summary>
        /// With setBasePilot true the pilot becomes the new base and pending purchases are dropped.
        /// SetTempPilotSkill passes false so the base, and with it the modified-color comparison,
        /// survives while a planned pilot is shown.
        /// </summary>
        public void SetPilot(Pilot p, bool setBasePilot = true)
        {
            if (setBasePilot)
            {
                this.upgradedSkills = new OrderedDictionary();
                this.upgradedPrimarySkills.Clear();
                this.basePilot = p;
            }
            this.curPilot = p;
            this.valRemaining = p.UnspentXP;
            // basePilot is read from here on, so the first call after Initialize or Close must
            // pass setBasePilot true.
            this.SetValueAndColor(this.experienceText, this.valRemaining, this.basePilot.UnspentXP);
            bool exp_locked = p.pilotDef.IsExperienceLocked;
            this.SetValueAndColor(this.pilotValue, p.Piloting, this.basePilot.Piloting);
            this.SetValueAndColor(this.gunValue, p.Gunnery, this.basePilot.Gunnery);
            this.SetValueAndColor(this.gutValue, p.Guts, this.basePilot.Guts);
            this.SetValueAndColor(this.tacValue, p.Tactics, this.basePilot.Tactics);

            for (int i = 0; i < 10; i++)
            {
                // A pip above the current level is marked as needing XP when unspent XP is below
                // its level cost; pips at or below the current level never are. Example: Gunnery 4
                // with 500 XP and a cost of 600 at index 6 marks Gunnery pip 6 and leaves pips 0
                // to 3 unmarked.
                bool disabled = p.UnspentXP < this.simState.GetLevelCost(i);
                this.SetPips(this.pilotPips, this.basePilot.Piloting, p.Piloting, i, disabled && p.Piloting - 1 < i, exp_locked);
                this.SetPips(this.gunPips, this.basePilot.Gunnery, p.Gunnery, i, disabled && p.Gunnery - 1 < i, exp_locked);
                this.SetPips(this.tacPips, this.basePilot.Tactics, p.Tactics, i, disabled && p.Tactics - 1 < i, exp_locked);
                this.SetPips(this.gutPips, this.basePilot.Guts, p.Guts, i, disabled && p.Guts - 1 < i, exp_locked);
            }

            // Base traits are gathered from level 1 up to each skill's base value.
            this.visibleTraits.Clear();
            this.visibleTraits.Add(SkillType.Gunnery, this.simState.GetAllVisibleTraitsByLevel(SkillType.Gunnery, this.basePilot.Gunnery, 1));
            this.visibleTraits.Add(SkillType.Guts, this.simState.GetAllVisibleTraitsByLevel(SkillType.Guts, this.basePilot.Guts, 1));
            this.visibleTraits.Add(SkillType.Piloting, this.simState.GetAllVisibleTraitsByLevel(SkillType.Piloting, this.basePilot.Piloting, 1));
            this.visibleTraits.Add(SkillType.Tactics, this.simState.GetAllVisibleTraitsByLevel(SkillType.Tactics, this.basePilot.Tactics, 1));

            // For each skill, traits from level base+1 through the planned value are passed as
            // overrides, so upgraded versions replace base traits of the same Type in the hover
            // text; the one list is cleared and reused between skills.
            List<AbilityDef> list = new List<AbilityDef>();
            if (p.Gunnery > this.basePilot.Gunnery)
            {
                list.AddRange(this.simState.GetAllVisibleTraitsByLevel(SkillType.Gunnery, p.Gunnery, this.basePilot.Gunnery + 1).Values);
            }
            this.hoverText["Gunnery"].SetText(GetAbilityTraitDescription("Gunnery", this.visibleTraits[SkillType.Gunnery], list));

            list.Clear();
            if (p.Guts > this.basePilot.Guts)
            {
                list.AddRange(this.simState.GetAllVisibleTraitsByLevel(SkillType.Guts, p.Guts, this.basePilot.Guts + 1).Values);
            }
            this.hoverText["Guts"].SetText(GetAbilityTraitDescription("Guts", this.visibleTraits[SkillType.Guts], list));

            list.Clear();
            if (p.Piloting > this.basePilot.Piloting)
            {
                list.AddRange(this.simState.GetAllVisibleTraitsByLevel(SkillType.Piloting, p.Piloting, this.basePilot.Piloting + 1).Values);
            }
            this.hoverText["Piloting"].SetText(GetAbilityTraitDescription("Piloting", this.visibleTraits[SkillType.Piloting], list));


            list.Clear();
            if (p.Tactics > this.basePilot.Tactics)
            {
                list.AddRange(this.simState.GetAllVisibleTraitsByLevel(SkillType.Tactics, p.Tactics, this.basePilot.Tactics + 1).Values);
            }
            this.hoverText["Tactics"].SetText(GetAbilityTraitDescription("Tactics", this.visibleTraits[SkillType.Tactics], list));

            // Layout is rebuilt only when a new base pilot is shown on an active panel; planned
            // changes keep the existing layout.
            if (setBasePilot && base.isActiveAndEnabled)
            {
                this.RefreshPanel();
            }
        }

        /// <summary>
        /// Pip state per index: below the base skill it is Purchased, from the base up to the
        /// planned skill it is Selected, otherwise Unselected. With base 3 and planned 5, pips 0 to
        /// 2 are Purchased, pips 3 and 4 Selected, and pips 5 to 9 Unselected.
        /// </summary>
        private void SetPips(List<SGBarracksSkillPip> pips, int originalSkill, int curSkill, int idx, bool needsXP, bool isLocked)
        {
            SGBarracksSkillPip.PurchaseState state = SGBarracksSkillPip.PurchaseState.Unselected;
            if (originalSkill > idx)
            {
                state = SGBarracksSkillPip.PurchaseState.Purchased;
            }
            else if (curSkill > idx)
            {
                state = SGBarracksSkillPip.PurchaseState.Selected;
            }

            // Only two pips react to clicks: the one at the planned skill, which is the next level
            // to buy, and the one just below it, which is the last level and can be removed. No
            // pip reacts when experience is locked.
            bool enabled = (curSkill == idx || curSkill == idx + 1) && !isLocked;

            bool is_next_purchase = false;

            // For a locked pilot the last pip and the pip just below the planned level are
            // flagged; the flag reaches Set only in the locked case.
            if (isLocked)
            {
                if (idx + 1 == pips.Count || curSkill == idx + 1)
                {
                    is_next_purchase = true;
                }
            }

            // Pips that carry a primary ability also show their ability overlay when the pilot
            // could take that ability or already has it by id.
            if (pips[idx].Ability != null)
            {
                bool alt_ability_pursued = this.simState.CanPilotTakeAbility(this.curPilot.pilotDef, pips[idx].Ability, pips[idx].SecondTierAbility);
                bool has_selected_ability = this.curPilot.pilotDef.abilityDefNames.Contains(pips[idx].Ability.Description.Id);
                pips[idx].Set(state, enabled, curSkill == idx, needsXP, isLocked && is_next_purchase);
                pips[idx].SetActiveAbilityVisible(alt_ability_pursued | has_selected_ability);
            }

            pips[idx].Set(state, enabled, curSkill == idx, needsXP, isLocked && is_next_purchase);
        }

        /// <summary>
        /// Clicking a pip whose index is at or above the current stat buys that level at its cost.
        /// Clicking one below it drops that purchase from upgradedSkills, which a negative amount
        /// does without touching the pilot, and then rebuilds the pilot from the base.
        /// </summary>
        private void OnValueClick(string type, int value)
        {
            // If we are removing a level (clicking an already level up)
            if (this.curPilot.StatCollection.GetValue<int>(type) > value)
            {
                this.SetTempPilotSkill(type, value, -this.simState.GetLevelCost(value), true);
                this.ForceResetCharacter();
                return;
            }
            this.SetTempPilotSkill(type, value, this.simState.GetLevelCost(value), true);
        }

        /// <summary>
        /// The current dictionary is held in a local first because SetPilot with setBasePilot true
        /// swaps in a new empty one. The held purchases are then replayed in their original order
        /// with updateScreen false, each re-adding its own key, and the callback fires once at the
        /// end with the rebuilt pilot.
        /// </summary>
        private void ForceResetCharacter()
        {
            OrderedDictionary val = this.upgradedSkills;
            this.SetPilot(this.basePilot, true);
            foreach (KeyValuePair<string, int> keyValuePair in val.Values)
            {
                this.SetTempPilotSkill(keyValuePair.Key, keyValuePair.Value, this.simState.GetLevelCost(keyValuePair.Value), false);
            }
            if (this.OnValueChangeCB != null)
            {
                this.OnValueChangeCB(this.curPilot);
            }
        }

        /// <summary>
        /// Builds upgradedSkills keys such as "Gunnery|4" for pip index 4 of Gunnery.
        /// </summary>
        private string GetSkillKey(string value, int count)
        {
            return string.Format("{0}|{1}", value, count);
        }

        /// <summary>
        /// Builds a new pilot from curPilot plus one level. A positive expAmount grants every
        /// ability at that tree level the pilot can take, notes the primary ones and records the
        /// purchase once. A negative one only removes the record and returns, leaving the pilot
        /// unchanged. Zero skips both and still applies the stat change.
        /// </summary>
        private void SetTempPilotSkill(string type, int skill, int expAmount, bool updateScreen = true)
        {
            List<AbilityDef> list = this.simState.AbilityTree[type][skill];
            PilotDef pilotDef = this.curPilot.ToPilotDef(true);
            pilotDef.DataManager = this.simState.DataManager;
            pilotDef.ForceRefreshAbilityDefs();
            if (expAmount > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (this.simState.CanPilotTakeAbility(pilotDef, list[i], false))
                    {
                        pilotDef.abilityDefNames.Add(list[i].Description.Id);
                        if (list[i].IsPrimaryAbility)
                        {
                            this.upgradedPrimarySkills.Add(list[i]);
                        }
                    }
                }
                string skillKey = GetSkillKey(type, skill);
                if (!this.upgradedSkills.Contains(skillKey))
                {
                    this.upgradedSkills.Add(skillKey, new KeyValuePair<string, int>(type, skill));
                }
            }
            else if (expAmount < 0)
            {
                string skillKey = GetSkillKey(type, skill);
                if (this.upgradedSkills.Contains(skillKey))
                {
                    this.upgradedSkills.Remove(skillKey);
                }
                return;
            }
            // Refreshed again so the new Pilot is built with the abilities added above.
            pilotDef.ForceRefreshAbilityDefs();
            // The new pilot keeps curPilot's GUID. XP is spent, then skill + 1 is passed to
            // ModifyPilotStat_Barracks, because pip index i stands for skill value i + 1.
            Pilot pilot = new Pilot(pilotDef, this.curPilot.GUID, true);
            pilot.pilotDef.DataManager = this.curPilot.pilotDef.DataManager;
            if (expAmount > 0)
            {
                pilot.SpendExperience(0, "Advancement", (uint)expAmount);
            }
            pilot.ModifyPilotStat_Barracks(0, "Advancement", type, (uint)(skill + 1));
            // setBasePilot false keeps the base, so the redraw shows these changes in the modified
            // color.
            this.SetPilot(pilot, false);
            if (updateScreen && this.OnValueChangeCB != null)
            {
                this.OnValueChangeCB(pilot);
            }
        }

        /// <summary>
        /// Lists effect details for every tree level below curLevel in the standard color, then for
        /// levels curLevel through curTempLevel − 1 in the modified color. With curLevel 3 and
        /// curTempLevel 5, indexes 0 to 2 are standard and 3 to 4 are modified.
        /// </summary>
        private Localize.Text GetAbilityValueString(string valueStat, int curLevel, int curTempLevel)
        {
            Localize.Text text = new Localize.Text();
            for (int i = 0; i < curLevel; i++)
            {
                foreach (AbilityDef abilityDef in this.simState.AbilityTree[valueStat][i])
                {
                    foreach (EffectData effectData in abilityDef.EffectData) {
                        text.AppendLine(AbilityDefToString_OLD(effectData, this.standardValueColor.color));
                    }
                }
            }
            for (int i = curLevel; i < curTempLevel; i++)
            {
                foreach (AbilityDef abilityDef in this.simState.AbilityTree[valueStat][i])
                {
                    foreach (EffectData effectData in abilityDef.EffectData) {
                        text.AppendLine(AbilityDefToString_OLD(effectData, this.modifiedValueColor.color));
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Effect details for a single tree level, all in the modified color.
        /// </summary>
        private Localize.Text GetAbilityDefStringForLevel(string stat, int level)
        {
            Localize.Text text = new Localize.Text();
            foreach (AbilityDef abilityDef in this.simState.AbilityTree[stat][level])
            {
                foreach (EffectData effectData in abilityDef.EffectData) {
                    text.AppendLine(AbilityDefToString_OLD(effectData, this.modifiedValueColor.color));
                }
            }
            return text;
        }

        /// <summary>
        /// Merges overrides and base traits by ability Type. Overrides with a Type are rendered
        /// first in the modified color, base traits only fill Types not already taken and use the
        /// standard color, and lines come out in sorted Type order. If one Type appears both as a
        /// base trait and as an upgrade, only the upgrade's line is shown.
        /// </summary>
        private Localize.Text GetAbilityTraitDescription(string stat, Dictionary<string, AbilityDef> baseStats, List<AbilityDef> statOverrides)
        {
            Dictionary<string, Localize.Text> renderedAbilities = new Dictionary<string, Localize.Text>();

            foreach (AbilityDef ability in statOverrides)
            {
                if (ability.Type != null)
                {
                    renderedAbilities.Add(ability.Type, AbilityDefToString(ability, this.modifiedValueColor.color));
                }
            }

            foreach (AbilityDef ability in baseStats.Values)
            {
                if (!renderedAbilities.ContainsKey(ability.Type))
                {
                    renderedAbilities.Add(ability.Type, AbilityDefToString(ability, this.standardValueColor.color));
                }
            }

            List<string> sortedAbilityTypes = new List<string>(renderedAbilities.Keys);
            sortedAbilityTypes.Sort();

            Localize.Text text = new Localize.Text();

            foreach (string abilityType in sortedAbilityTypes)
            {
                text.AppendLine(renderedAbilities[abilityType]);
            }
            return text;
        }

        /// <summary>
        /// Prefixes the effect details with a dash and wraps them in a color tag built from the
        /// color's RGBA hex.
        /// </summary>
        private Localize.Text AbilityDefToString_OLD(EffectData data, Color c)
        {
            return new Localize.Text("<color=#{0}>- {1}</color>", new object[]
            {
                ColorUtility.ToHtmlStringRGBA(c),
                data.Description.Details
            });
        }

        /// <summary>
        /// Wraps the ability's short description in a color tag carrying the RGBA hex of the given
        /// color.
        /// </summary>
        private Localize.Text AbilityDefToString(AbilityDef data, Color c)
        {
            return new Localize.Text("<color=#{0}>{1}</color>", new object[]
            {
                ColorUtility.ToHtmlStringRGBA(c),
                data.ShortDesc
            });
        }

        /// <summary>
        /// Drops both pilot references; SetPilot has to run again before pips or clicks use the
        /// pilots.
        /// </summary>
        public void Close()
        {
            this.basePilot = null;
            this.curPilot = null;
        }

        private void OnPipHoverEnter(string type, int value)
        {
        }

        private void OnPipHoverExit(string type, int value)
        {
        }

        /// <summary>
        /// Starts the delayed refresh only when the object is active in the hierarchy, since Unity
        /// cannot start a coroutine on an inactive object.
        /// </summary>
        public void RefeshDelayed()
        {
            if (base.gameObject.activeInHierarchy)
            {
                StartCoroutine(this.RefreshPanelDelayed());
            }
        }

        private IEnumerator RefreshPanelDelayed()
        {
            // Waits for the end of the frame so the rebuild runs after this frame's content
            // changes.
            yield return new WaitForEndOfFrame();
            this.RefreshPanel();
            yield break;
        }

        private void RefreshPanel()
        {
            // Forces an immediate layout rebuild on each active RectTransform under this object,
            // including its own.
            foreach (RectTransform rectTransform in base.gameObject.GetComponentsInChildren<RectTransform>())
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            }
        }

        /// <summary>
        /// True while any pending purchase grants a primary ability.
        /// </summary>
        public bool PendingPrimarySkillUpgrades()
        {
            return this.upgradedPrimarySkills.Count > 0;
        }

        /// <summary>
        /// Compares only the four skill values; XP and abilities are not checked.
        /// </summary>
        public bool DoPilotSkillsMatch(Pilot a, Pilot b)
        {
            return a.Gunnery == b.Gunnery && a.Piloting == b.Piloting && a.Tactics == b.Tactics && a.Guts == b.Guts;
        }
    }
}
