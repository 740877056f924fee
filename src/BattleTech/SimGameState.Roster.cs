/*
 * Manages the company's pilots in the simulation state: it builds a skill-to-ability lookup from
 * the progression constants, seeds the commander, the starting pilots and the starting mechs, and
 * moves pilots between the hiring pool, the roster and the graveyard. Hiring goes through
 * HirePilot, which checks barracks capacity before AddPilotToRoster charges funds, copies the def
 * and publishes a hired message. KillPilot removes the pilot and his med-bay heal order, then
 * records the death once. The remaining helpers derive ranks, specialties, colors, icons and
 * healing times from pilot defs and constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using SVGImporter;
using UnityEngine;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// The people of the company: the commander, the MechWarrior roster, the fallen, hiring and
    /// dismissing, and pilot progression (skill costs, ability tree, ranks).
    /// </summary>
    public partial class SimGameState
    {
        public const string PILOT_STAT_GUNNERY = "Gunnery";
        public const string PILOT_STAT_PILOTING = "Piloting";
        public const string PILOT_STAT_GUTS = "Guts";
        public const string PILOT_STAT_TACTICS = "Tactics";
        public const string TEMP_TAG_STAT_PREFIX = "TempTag.";

        public Pilot Commander { get; private set; }
        /// <summary>Generator of pilots for the hiring halls; set once its name lists are loaded.</summary>
        public PilotGenerator PilotGenerator { get; set; }
        public List<Pilot> PilotRoster { get; private set; }
        /// <summary>
        /// Pilots killed while in the company; KillPilot adds each pilot at most once, so the death
        /// day and death message are recorded a single time.
        /// </summary>
        public List<Pilot> Graveyard { get; private set; }
        /// <summary>
        /// Ids of ronin defs ever hired. DismissPilot never removes from it, so GetUnusedRonin
        /// keeps skipping a ronin after he leaves the roster.
        /// </summary>
        public List<string> UsedRoninIDs { get; private set; }
        public List<string> pilotGenCallsignDiscardPile = new List<string>();
        public List<string> pilotGenVoiceDiscardPile = new List<string>();
        public List<string> pilotGenPortraitDiscardPile = new List<string>();
        public Dictionary<string, List<string>> pilotableActorPaintDiscardPile = new Dictionary<string, List<string>>();

        /// <summary>
        /// Abilities unlocked per skill ("Gunnery", ...), indexed by skill level minus one.
        /// </summary>
        public Dictionary<string, List<List<AbilityDef>>> AbilityTree { get; private set; }

        public int GetMaxMechWarriors()
        {
            // Capacity is pods times the per-pod constant: for example 3 pods × 4 gives 12.
            // HirePilot compares only PilotRoster.Count against it, and the Commander is held
            // apart from that list.
            return CompanyStats.GetValue<int>(STAT_BARRACKS_PODS) * Constants.Story.MaxMechWarriorsPerPod;
        }

        private void InitRoster()
        {
            // Builds the tree first, so GetAbilityDefFromTree returns real lists rather than empty
            // ones from here on.
            BuildAbilityTree();
            StoryConstantsDef story = Constants.Story;
            PilotDef commanderDef;
            // The commander is created only when the id is set and found; otherwise Commander
            // stays null, which UpgradePilot allows for.
            if (!string.IsNullOrEmpty(story.CommanderPilotDefID) && DataManager.PilotDefs.TryGet(story.CommanderPilotDefID, out commanderDef))
            {
                // The sim works on a copy of the def with the fixed GUID "commander", so his
                // progress never changes the loaded data.
                Commander = new Pilot(commanderDef.CopyToSim(), "commander", true);
            }
            string[] starting = story.StartingMechWarriors ?? new string[0];
            foreach (string id in starting)
            {
                PilotDef def;
                if (DataManager.PilotDefs.TryGet(id, out def))
                {
                    // Starting pilots are added without charge. Ids that are not found are skipped
                    // silently.
                    AddPilotToRoster(def, false, false);
                }
            }
            // The career-mode lance replaces the story lance only in career mode and only when its
            // list is non-null.
            string[] lance = IsCareerMode() && Constants.CareerMode.StartingLance != null ? Constants.CareerMode.StartingLance : story.StartingLance;
            int bay = 0;
            foreach (string id in lance ?? new string[0])
            {
                MechDef mech;
                if (DataManager.MechDefs.TryGet(id, out mech))
                {
                    // The bay counter advances only for mechs that are found, so unknown ids leave
                    // no gaps: ids [A, unknown, B] fill bays 0 and 1.
                    AddMech(bay++, new MechDef(mech, GenerateSimGameUID(), true), true, true, false, null);
                }
            }
        }

        private void BuildAbilityTree()
        {
            AbilityTree = new Dictionary<string, List<List<AbilityDef>>>();
            SimPilotProgressionConstantsDef progression = Constants.Progression;
            AddAbilityBranch(PILOT_STAT_GUNNERY, progression.GunnerySkills);
            AddAbilityBranch(PILOT_STAT_PILOTING, progression.PilotingSkills);
            AddAbilityBranch(PILOT_STAT_GUTS, progression.GutsSkills);
            AddAbilityBranch(PILOT_STAT_TACTICS, progression.TacticsSkills);
        }

        private void AddAbilityBranch(string skill, string[][] levels)
        {
            List<List<AbilityDef>> branch = new List<List<AbilityDef>>();
            // Null branches or levels are treated as empty. A level whose ids are all unknown
            // still adds an empty list, so list indices stay aligned with skill levels.
            foreach (string[] level in levels ?? new string[0][])
            {
                List<AbilityDef> abilities = new List<AbilityDef>();
                foreach (string id in level ?? new string[0])
                {
                    AbilityDef ability;
                    if (DataManager.AbilityDefs.TryGet(id, out ability))
                    {
                        abilities.Add(ability);
                    }
                }
                branch.Add(abilities);
            }
            // The indexer overwrites, so rebuilding the tree replaces a branch instead of throwing
            // on a duplicate key.
            AbilityTree[skill] = branch;
        }

        public List<AbilityDef> GetAbilityDefFromTree(string skill, int level)
        {
            List<List<AbilityDef>> branch;
            // An unbuilt tree, an unknown skill or an out-of-range index yields a fresh empty
            // list. Otherwise the stored list itself is returned, so a caller that changes it
            // changes the tree.
            if (AbilityTree == null || !AbilityTree.TryGetValue(skill, out branch) || level < 0 || level >= branch.Count)
            {
                return new List<AbilityDef>();
            }
            return branch[level];
        }

        /// <summary>
        /// Adds a pilot to the roster; hiring charges the hiring cost (refused when funds fall
        /// short).
        /// </summary>
        public bool AddPilotToRoster(PilotDef def, bool updateMorale, bool chargeHiringCost)
        {
            if (chargeHiringCost)
            {
                // The reputation modifier applies only when there is a current system. Funds equal
                // to the cost are enough, because the refusal needs cost > Funds.
                int cost = CurSystem != null ? CurSystem.GetPurchaseCostAfterReputationModifier(GetMechWarriorHiringCost(def)) : GetMechWarriorHiringCost(def);
                if (cost > Funds)
                {
                    return false;
                }
                // Funds are deducted before the pilot is created, and only after the affordability
                // check has passed.
                AddFunds(-cost, "Hiring", true);
            }
            // The company's pilot has a def of his own: his experience and record are written into it, not into the data's.
            Pilot pilot = new Pilot(def.CopyToSim(), GenerateSimGameUID(), true);
            pilot.pilotDef.SetDayOfHire(DaysPassed);
            // The pilot is added even when the roster is at capacity. The capacity check lives in
            // HirePilot.
            PilotRoster.Add(pilot);
            if (def.IsRonin)
            {
                // The same id can be added again if the same ronin def is hired twice.
                UsedRoninIDs.Add(def.Description.Id);
            }
            MessageCenter.PublishMessage(new SimGameMechWarriorPersonnelChangeMessage(pilot, SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType.HIRED));
            return true;
        }

        /// <summary>
        /// Hires a pilot offered in the current system; false when the barracks are full or the
        /// company cannot pay.
        /// </summary>
        public bool HirePilot(PilotDef def)
        {
            // The capacity test runs first and short-circuits, so a full barracks refuses the hire
            // before any money is charged.
            if (PilotRoster.Count >= GetMaxMechWarriors() || !AddPilotToRoster(def, true, true))
            {
                return false;
            }
            if (CurSystem != null)
            {
                // The offer leaves the system only after a successful hire. A refused hire leaves
                // the pilot available.
                CurSystem.AvailablePilots.Remove(def);
            }
            return true;
        }

        public void DismissPilot(Pilot pilot)
        {
            // The fired message is published only when the pilot was actually on the roster.
            if (PilotRoster.Remove(pilot))
            {
                MessageCenter.PublishMessage(new SimGameMechWarriorPersonnelChangeMessage(pilot, SimGameMechWarriorPersonnelChangeMessage.PersonnelChangeType.FIRED));
            }
        }

        /// <summary>
        /// Moves a dead pilot from the roster to the memorial; his healing order leaves the med bay and its timeline.
        /// </summary>
        public void KillPilot(Pilot pilot)
        {
            PilotRoster.Remove(pilot);
            // Only the first heal order that belongs to this pilot is removed from the med-bay
            // queue.
            MedBayQueue.RemoveSubEntry(MedBayQueue.SubEntries.FirstOrDefault(e => e is WorkOrderEntry_MedBayHeal heal && heal.Pilot == pilot));
            if (UXAttached)
            {
                // The timeline is refreshed only when the UI is attached, so the headless
                // simulation skips it.
                RoomManager.RefreshTimeline();
            }
            // The roster removal above always runs, but the death day, the system and the
            // interrupt are recorded only on the first call for a pilot.
            if (!Graveyard.Contains(pilot))
            {
                pilot.pilotDef.SetDayOfDeath(DaysPassed);
                // With no current system, the recorded system id is null.
                pilot.pilotDef.SetDiedInSystemID(CurSystem != null ? CurSystem.ID : null);
                Graveyard.Add(pilot);
                InterruptQueue.QueueMechwarriorDeathEntry(Localize.Strings.T("MechWarrior Killed"), Localize.Strings.T("{0} was {1}", pilot.Callsign, pilot.GetDeathString(CombatConstants)));
            }
        }

        public PilotDef GetUnusedRonin()
        {
            // Returns the first match in dictionary enumeration order: a ronin that was never
            // hired and is not on the roster. Returns null when none is left.
            foreach (KeyValuePair<string, PilotDef> pair in DataManager.PilotDefs)
            {
                if (pair.Value.IsRonin && !UsedRoninIDs.Contains(pair.Key) && !PilotRoster.Any(p => p.pilotDef.Description.Id == pair.Key))
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces a roster pilot with its upgraded copy (same GUID), after skill spending.
        /// </summary>
        public void UpgradePilot(Pilot upgraded)
        {
            // Pilots are matched by GUID: the roster is checked first, then the commander. The
            // skill-up message is published even when neither matches.
            int index = PilotRoster.FindIndex(p => p.GUID == upgraded.GUID);
            if (index >= 0)
            {
                PilotRoster[index] = upgraded;
            }
            else if (Commander != null && Commander.GUID == upgraded.GUID)
            {
                Commander = upgraded;
            }
            MessageCenter.PublishMessage(new SimGameMechWarriorSkillUpMessage(upgraded));
        }

        /// <summary>
        /// Experience a skill level costs (the cost of raising a skill to that level).
        /// </summary>
        public int GetLevelCost(int level)
        {
            int[] costs = Constants.Pilot.SkillLevelCosts;
            // Without a cost table the cost is quadratic: level 3 costs 3·3·100 = 900. With a
            // table the index is clamped, so with 10 entries level 12 reads costs[9] and a
            // negative level reads costs[0].
            return costs == null || costs.Length == 0 ? level * level * 100 : costs[Mathf.Clamp(level, 0, costs.Length - 1)];
        }

        public bool CanPilotTakeAbility(PilotDef pilot, AbilityDef ability, bool secondTier)
        {
            // A null ability, or one the pilot already holds, is refused.
            if (ability == null || pilot.abilityDefNames.Contains(ability.Description.Id))
            {
                return false;
            }
            List<AbilityDef> primaries = GetPrimaryPilotAbilities(pilot);
            // Second tier needs one or two primary abilities, first tier needs fewer than two.
            // With 2 primaries only second tier passes, and with 3 both fail.
            return secondTier ? primaries.Count >= 1 && primaries.Count < 3 : primaries.Count < 2;
        }

        public static List<AbilityDef> GetPrimaryPilotAbilities(PilotDef pilot)
        {
            List<AbilityDef> result = new List<AbilityDef>();
            if (pilot.AbilityDefs != null)
            {
                // Null entries are dropped, and the primaries keep the order of AbilityDefs.
                result.AddRange(pilot.AbilityDefs.Where(a => a != null && a.IsPrimaryAbility));
            }
            return result;
        }

        public static float GetGunnerySkill(StatCollection stats) { return GetSkill(stats, PILOT_STAT_GUNNERY); }
        public static float GetPilotingSkill(StatCollection stats) { return GetSkill(stats, PILOT_STAT_PILOTING); }
        public static float GetGutsSkill(StatCollection stats) { return GetSkill(stats, PILOT_STAT_GUTS); }
        public static float GetTacticsSkill(StatCollection stats) { return GetSkill(stats, PILOT_STAT_TACTICS); }

        private static float GetSkill(StatCollection stats, string name)
        {
            Statistic stat = stats.GetStatistic(name);
            if (stat == null)
            {
                // A missing stat counts as skill 1.
                return 1f;
            }
            // The stat may be stored as a float or an int; an int value is widened to float.
            return stat.CurrentValue.type == typeof(float) ? stat.Value<float>() : stat.Value<int>();
        }

        /// <summary>
        /// Ability ids granted by character creation results ("Ability.&lt;id&gt;" stats set to true).
        /// </summary>
        public static List<string> GetAbilities(StatCollection stats)
        {
            List<string> result = new List<string>();
            foreach (KeyValuePair<string, Statistic> pair in stats)
            {
                if (pair.Key.StartsWith("Ability.") && pair.Value.Value<bool>())
                {
                    // The prefix is stripped, so a stat named "Ability.X" yields the id "X".
                    result.Add(pair.Key.Substring("Ability.".Length));
                }
            }
            return result;
        }

        public Dictionary<string, AbilityDef> GetAllVisibleTraitsByLevel(SkillType skill, int level, int startLevel)
        {
            Dictionary<string, AbilityDef> result = new Dictionary<string, AbilityDef>();
            // startLevel is one-based and becomes a zero-based index, and level acts as an
            // exclusive index bound. startLevel 3 with level 5 reads indices 2, 3 and 4, which are
            // skill levels 3 to 5.
            for (int i = Mathf.Max(0, startLevel - 1); i < level; i++)
            {
                foreach (AbilityDef ability in GetAbilityDefFromTree(skill.ToString(), i))
                {
                    if (!ability.IsPrimaryAbility)
                    {
                        // Primary abilities are left out. Keying by id collapses duplicates, and a
                        // later level overwrites an earlier one.
                        result[ability.Description.Id] = ability;
                    }
                }
            }
            return result;
        }

        public int GetPilotRank(Pilot pilot)
        {
            // Every 8 levels add a rank, clamped to 1..5: levels 0–7 give 1, level 16 gives 3, and
            // level 32 or more gives 5.
            return Mathf.Clamp(pilot.pilotDef.Level / 8 + 1, 1, 5);
        }

        public string GetPrimaryPilotStatString(Pilot pilot)
        {
            PilotDef def = pilot.pilotDef;
            int best = Mathf.Max(Mathf.Max(def.SkillGunnery, def.SkillPiloting), Mathf.Max(def.SkillGuts, def.SkillTactics));
            int ties = (def.SkillGunnery == best ? 1 : 0) + (def.SkillPiloting == best ? 1 : 0) + (def.SkillGuts == best ? 1 : 0) + (def.SkillTactics == best ? 1 : 0);
            // A specialty needs one unique highest skill of at least 5. Skills 6/5/4/3 give
            // Gunnery. A tie such as 6/6/4/3, or a best skill of 4, gives an empty string.
            if (ties > 1 || best < 5)
            {
                return string.Empty;
            }
            // The chain's order never decides a tie, because ties were already rejected above.
            return def.SkillGunnery == best ? PILOT_STAT_GUNNERY : def.SkillPiloting == best ? PILOT_STAT_PILOTING : def.SkillGuts == best ? PILOT_STAT_GUTS : PILOT_STAT_TACTICS;
        }

        public string GetPilotTypeString(Pilot pilot)
        {
            string primary = GetPrimaryPilotStatString(pilot);
            // Pilots without a specialty get the configured generalist name.
            return string.IsNullOrEmpty(primary) ? Constants.Progression.GeneralistName : primary;
        }

        public string GetPilotFullExpertise(Pilot pilot)
        {
            List<AbilityDef> primaries = GetPrimaryPilotAbilities(pilot.pilotDef);
            // The last primary ability in the def's list names the expertise. Without one, the
            // skill type is used.
            return primaries.Count > 0 ? primaries[primaries.Count - 1].Description.Name : GetPilotTypeString(pilot);
        }

        public UIColor GetPilotTypeColor(Pilot pilot)
        {
            // Ronin takes precedence when a def is both ronin and vanguard.
            return pilot.pilotDef.IsRonin ? UIColor.Gold : (pilot.pilotDef.IsVanguard ? UIColor.Blue : UIColor.White);
        }

        public SVGAsset GetPilotRoninIcon(Pilot pilot)
        {
            return pilot.pilotDef.IsRonin ? DataManager.SVGCache.GetAsset("uixSvgIcon_ronin") : null;
        }

        public SVGAsset GetPilotVeteranIcon(Pilot pilot)
        {
            return pilot.pilotDef.IsVanguard ? DataManager.SVGCache.GetAsset("uixSvgIcon_vanguard") : null;
        }

        public void SetupRoninTooltip(ZENVORIATooltip tooltip, Pilot pilot)
        {
            if (tooltip != null)
            {
                // The tooltip object is shown only for ronin or vanguard pilots.
                tooltip.gameObject.SetActive(pilot.pilotDef.IsRonin || pilot.pilotDef.IsVanguard);
            }
        }

        public int GetPilotTimeoutTimeRemaining(Pilot pilot)
        {
            return pilot.pilotDef.TimeoutRemaining;
        }

        /// <summary>
        /// Days a temporary tag stays on the pilot, 0 when the tag is permanent or absent.
        /// </summary>
        public int GetTemporaryTagLength(Pilot pilot, string tag)
        {
            foreach (TemporarySimGameResult result in TemporaryResultTracker)
            {
                if (result.AddedTags != null && result.AddedTags.Contains(tag) && result.Scope == EventScope.MechWarrior)
                {
                    // Returns the days left, clamped at zero: a duration of 10 with 4 days elapsed
                    // gives 6. Only the first matching tracked result is used.
                    return Mathf.Max(0, result.ResultDuration - result.DaysElapsed);
                }
            }
            return 0;
        }

        /// <summary>
        /// Days of healing an injured pilot still needs.
        /// </summary>
        public int GetInjuryTime(Pilot pilot)
        {
            // Days are rounded up, and the divisor is at least 1. With 2 injuries and an
            // InjuryHealTime of 3 the cost is 600; at 250 per day that is 2.4, so 3 days.
            return Mathf.CeilToInt(GetInjuryHealCost(pilot) / (float)Mathf.Max(1, GetDailyHealValue()));
        }

        /// <summary>
        /// Heal points that a pilot's injuries take in the med bay.
        /// </summary>
        public int GetInjuryHealCost(Pilot pilot)
        {
            // Each injury costs InjuryHealTime × 100 heal points, so no injuries means 0 points
            // and 0 days.
            return pilot.Injuries * Constants.Pilot.InjuryHealTime * 100;
        }

        public int GetDailyHealValue()
        {
            // The daily healing rate is the base rate plus MedTechSkill times its modifier.
            return Constants.Story.DailyHealValue + MedTechSkill * Constants.Story.MedTechSkillMod;
        }

        public BaseDescriptionDef GetSimGameCharacterTooltipDesc(SimGameCharacterType character)
        {
            BaseDescriptionDef def;
            // The TryGet result is ignored, so a missing description returns null.
            DataManager.BaseDescriptionDefs.TryGet("SimGameCharacter_" + character, out def);
            return def;
        }

        public CastDef GetCastDef(string castDefID, bool logMissing)
        {
            CastDef def;
            // A null id is looked up as the empty string. The warning is logged only when
            // logMissing is set.
            if (!DataManager.CastDefs.TryGet(castDefID ?? string.Empty, out def) && logMissing)
            {
                logger.LogWarning("Missing cast def " + castDefID);
            }
            return def;
        }

        public CastDef GetCastDefFromSpeakerID(string speakerID)
        {
            // Speaker lookups never log a missing cast def.
            return GetCastDef(speakerID, false);
        }

        public Sprite GetCrewPortrait(SimGameCrew crew)
        {
            // The crew enum name has "Crew_" removed and is wrapped, so Crew_X looks up
            // "castDef_XDefault". The portrait is null when the cast def is missing.
            CastDef cast = GetCastDef("castDef_" + crew.ToString().Replace("Crew_", string.Empty) + "Default", false);
            return cast != null ? cast.defaultEmotePortrait.LoadPortrait(false) : null;
        }
    }
}
