/*
 * Keeps the company's economy and standing inside SimGameState: funds, morale, tech skills,
 * expense level, reputation with each faction, and alliances. Every number is a statistic in
 * CompanyStats keyed by the name constants, and the properties and helpers read it back on each
 * call, so changes from events or any other source show at once. InitCompany must run before
 * anything reads these stats; it creates each stat with its starting value from the story or
 * career constants and fills the morale table for expense levels. Reputation changes pass through
 * SetReputation, which clamps to the configured maximum, and alliances are kept in AlliedFactions,
 * an ally tag, and a stat recording the day an alliance was broken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// The company: funds, running costs, morale, tech skills, reputation with the factions and
    /// alliances. All values live in CompanyStats, so events and saves reach them by name.
    /// </summary>
    public partial class SimGameState
    {
        public const string STAT_FUNDS = "Funds";
        public const string STAT_MORALE = "Morale";
        public const string STAT_MECHTECH = "MechTechSkill";
        public const string STAT_MEDTECH = "MedTechSkill";
        public const string STAT_EXPENDITURE = "ExpenseLevel";
        public const string STAT_MECHBAY_PODS = "MechBayPods";
        public const string STAT_BARRACKS_PODS = "BarracksPods";
        public const string STAT_CONTRACTS_COMPLETED = "ContractsCompleted";
        /// <summary>
        /// Prefix of a stat holding the day an alliance with a faction was broken;
        /// GetAllianceBrokenCooldown counts from that day.
        /// </summary>
        public const string STAT_ALLIANCE_BROKEN_PREFIX = "AllianceBroken.";
        /// <summary>
        /// Reputation stat names are this prefix followed by the faction name, so a faction under a
        /// new name no longer finds its stored reputation.
        /// </summary>
        public const string REPUTATION_PREFIX = "Reputation.";
        public const string MRB_FACTION = "MercenaryReviewBoard";
        public const string BLACK_MARKET_ACCESS_TAG = "company_blackmarket_access";
        /// <summary>
        /// Each ally gets a company tag made of this prefix and its faction name, which is removed
        /// when the alliance is broken.
        /// </summary>
        public const string ALLY_TAG_PREFIX = "ally_";

        public StatCollection CompanyStats { get; private set; }
        public TagSet CompanyTags { get; private set; }
        public HeraldryDef Player1sMercUnitHeraldryDef { get; set; }
        public HeraldryDef Player2sMercUnitHeraldryDef { get; set; }
        public List<string> displayedFactions = new List<string>();
        public List<string> IgnoredContractEmployers { get; private set; }
        public List<string> IgnoredContractTargets { get; private set; }
        public List<string> AlliedFactions { get; private set; }
        public float GlobalDifficulty { get; private set; }
        public int ProRatedRefund { get; private set; }

        /// <summary>
        /// Morale modifier per expense level. InitCompany fills it, and SetExpenditureLevel uses it
        /// to move morale by the difference between two levels.
        /// </summary>
        public readonly Dictionary<EconomyScale, int> ExpenditureMoraleValue = new Dictionary<EconomyScale, int>();

        /// <summary>
        /// Through these, the scope helpers below return null when there is no commander.
        /// </summary>
        public StatCollection CommanderStats { get { return Commander != null ? Commander.StatCollection : null; } }
        public TagSet CommanderTags { get { return Commander != null ? Commander.pilotDef.PilotTags : null; } }

        /// <summary>
        /// These are read from CompanyStats on every call, so they never go stale, but InitCompany
        /// must have run first.
        /// </summary>
        public int Funds { get { return CompanyStats.GetValue<int>(STAT_FUNDS); } }
        public int Morale { get { return CompanyStats.GetValue<int>(STAT_MORALE); } }
        public int MechTechSkill { get { return CompanyStats.GetValue<int>(STAT_MECHTECH); } }
        public int MedTechSkill { get { return CompanyStats.GetValue<int>(STAT_MEDTECH); } }
        /// <summary>
        /// The level is stored as an int stat and cast back to EconomyScale.
        /// </summary>
        public EconomyScale ExpenditureLevel { get { return (EconomyScale)CompanyStats.GetValue<int>(STAT_EXPENDITURE); } }
        public int DailyUpgradeValue { get { return Constants.Story.DailyUpgradeValue; } }

        private void InitCompany()
        {
            StoryConstantsDef story = Constants.Story;
            CompanyStats = new StatCollection();
            CompanyTags = new TagSet();
            CompanyStats.AddStatistic<int>(STAT_FUNDS, story.StartingCBills);
            CompanyStats.AddStatistic<int>(STAT_MORALE, story.StartingMorale);
            CompanyStats.AddStatistic<int>(STAT_MECHTECH, story.StartingMechTechSkill);
            CompanyStats.AddStatistic<int>(STAT_MEDTECH, story.StartingMedTechSkill);
            CompanyStats.AddStatistic<int>(STAT_EXPENDITURE, (int)EconomyScale.Normal);
            CompanyStats.AddStatistic<int>(STAT_MECHBAY_PODS, story.StartingMechPods);
            CompanyStats.AddStatistic<int>(STAT_BARRACKS_PODS, story.StartingBarrackPods);
            CompanyStats.AddStatistic<int>(STAT_CONTRACTS_COMPLETED, 0);
            // A new company flies the company heraldry until its commander makes one.
            Player1sMercUnitHeraldryDef = DataManager.Heraldries.Exists(HeraldryDef.HeraldyrDef_Company) ? DataManager.Heraldries.Get(HeraldryDef.HeraldyrDef_Company) : null;
            // Career starting tags are added only in career mode and only when the list is set.
            if (IsCareerMode() && Constants.CareerMode.CareerStartingTags != null)
            {
                CompanyTags.AddRange(Constants.CareerMode.CareerStartingTags);
            }
            // Career mode starts from its own contract difficulty.
            GlobalDifficulty = IsCareerMode() ? Constants.CareerMode.StartingGlobalContractDifficulty : story.StartingGlobalContractDifficulty;
            foreach (FactionValue faction in FactionEnumeration.FactionList)
            {
                // Only factions that gain reputation get a stat here. Other factions read as 0
                // through GetRawReputation until SetReputation creates a stat for them.
                if (faction.DoesGainReputation)
                {
                    FactionDef def = GetFactionDef(faction.Name);
                    int start = 0;
                    if (def != null && def.StartingReputationValues != null && def.StartingReputationModes != null)
                    {
                        // StartingReputationModes and StartingReputationValues are parallel lists,
                        // and the index of the current mode picks the value: modes [A, B] with
                        // values [10, -5] give -5 in mode B. A missing mode or a too-short value
                        // list leaves 0.
                        int index = def.StartingReputationModes.IndexOf(SimGameMode);
                        if (index >= 0 && index < def.StartingReputationValues.Length)
                        {
                            start = def.StartingReputationValues[index];
                        }
                    }
                    CompanyStats.AddStatistic<int>(REPUTATION_PREFIX + faction.Name, start);
                }
            }
            // Each expense level maps to its morale modifier from the story constants.
            ExpenditureMoraleValue[EconomyScale.Spartan] = story.SpartanMoraleModifier;
            ExpenditureMoraleValue[EconomyScale.Restrictive] = story.RestrictedMoraleModifier;
            ExpenditureMoraleValue[EconomyScale.Normal] = story.NormalMoraleModifier;
            ExpenditureMoraleValue[EconomyScale.Generous] = story.GenerousMoraleModifier;
            ExpenditureMoraleValue[EconomyScale.Extravagant] = story.ExtravagantMoraleModifier;
        }

        public static string GetCBillString(int value)
        {
            // The n0 format adds group separators of the current culture and no decimals, so
            // 1234567 gives ¢1,234,567 under an English culture.
            return string.Format("¢{0:n0}", value);
        }

        /// <summary>
        /// Adds (or with a negative value, takes) C-Bills and tells the listeners.
        /// </summary>
        public void AddFunds(int val, string sourceID = null, bool showToast = true)
        {
            // The stat is changed before the message is built, so listeners receive the new total;
            // the source defaults to SimGameState.
            CompanyStats.ModifyStat<int>(sourceID ?? "SimGameState", -1, STAT_FUNDS, StatCollection.StatOperation.Int_Add, val);
            MessageCenter.PublishMessage(new SimGameFundsChangeMessage(Funds));
        }

        public void SetCompanyStat<T>(string statName, T value, bool addIfMissing = true)
        {
            // A missing stat is added with the value, or skipped when addIfMissing is false; an
            // existing stat is set, not added to.
            if (!CompanyStats.ContainsStatistic(statName))
            {
                if (!addIfMissing) return;
                CompanyStats.AddStatistic<T>(statName, value);
            }
            else
            {
                CompanyStats.ModifyStat<T>("SimGameState", -1, statName, StatCollection.StatOperation.Set, value);
            }
        }

        /// <summary>
        /// Value of a company stat; color is green when upgrades raised it above its base value.
        /// </summary>
        public int GetCompanyModifiedInt(string statName, out Color color)
        {
            Statistic stat = CompanyStats.GetStatistic(statName);
            // A missing stat reads as 0 against a base of 0 and so shows white; a value below its
            // base shows red.
            int value = stat != null ? stat.Value<int>() : 0;
            int baseValue = stat != null ? stat.DefaultValue<int>() : 0;
            color = value > baseValue ? Color.green : (value < baseValue ? Color.red : Color.white);
            return value;
        }

        public StatCollection GetStatsByScope(EventScope scope)
        {
            // The Commander and StarSystem scopes can return null when there is no commander or no
            // current system; every other scope means the company.
            switch (scope)
            {
                case EventScope.Commander:
                    return CommanderStats;
                case EventScope.StarSystem:
                    return CurSystem != null ? CurSystem.Stats : null;
                default:
                    return CompanyStats;
            }
        }

        public TagSet GetTagsByScope(EventScope scope)
        {
            switch (scope)
            {
                case EventScope.Commander:
                    return CommanderTags;
                case EventScope.StarSystem:
                    return CurSystem != null ? CurSystem.Tags : null;
                default:
                    return CompanyTags;
            }
        }

        // ---------------------------------------------------------------- expenses

        public void SetExpenditureLevel(EconomyScale level, bool updateMorale)
        {
            // The old level's modifier must be read before the stat changes, because
            // ExpenditureLevel reads the stat.
            int oldMorale = ExpenditureMoraleValue.ContainsKey(ExpenditureLevel) ? ExpenditureMoraleValue[ExpenditureLevel] : 0;
            CompanyStats.ModifyStat<int>("SimGameState", -1, STAT_EXPENDITURE, StatCollection.StatOperation.Set, (int)level);
            if (updateMorale && ExpenditureMoraleValue.ContainsKey(level))
            {
                // Morale moves by the difference between the two modifiers. With Normal at 0 and
                // Generous at 2, going from Normal to Generous adds 2 and going back takes 2
                // again, so switching levels does not pile up.
                CompanyStats.ModifyStat<int>("SimGameState", -1, STAT_MORALE, StatCollection.StatOperation.Int_Add, ExpenditureMoraleValue[level] - oldMorale);
            }
        }

        public float GetExpenditureCostModifier(EconomyScale level)
        {
            FinancesConstantsDef finances = Constants.Finances;
            switch (level)
            {
                case EconomyScale.Spartan: return finances.SpartanCostModifier;
                case EconomyScale.Restrictive: return finances.RestrictedCostModifier;
                case EconomyScale.Generous: return finances.GenerousCostModifier;
                case EconomyScale.Extravagant: return finances.ExtravagantCostModifier;
                // Normal and any unlisted level cost the base amount.
                default: return 1f;
            }
        }

        public int GetShipBaseMaintenanceCost()
        {
            // Every dropship other than the Argo is charged the Leopard rate.
            return CurDropship == DropshipType.Argo ? Constants.Finances.ArgoBaseMaintenanceCost : Constants.Finances.LeopardBaseMaintenanceCost;
        }

        /// <summary>
        /// Quarter salary of a pilot: base cost per skill point plus a bonus per point above 5.
        /// </summary>
        public int GetMechWarriorValue(PilotDef pilot)
        {
            FinancesConstantsDef finances = Constants.Finances;
            // Skills of 6, 5, 7 and 3 give 21 points and a bonus of 1 + 0 + 2 + 0 = 3, so the
            // value is 21 times the base cost per point plus 3 times the bonus cost, rounded.
            int points = pilot.BaseGunnery + pilot.BasePiloting + pilot.BaseGuts + pilot.BaseTactics;
            int bonus = Mathf.Max(0, pilot.BaseGunnery - 5) + Mathf.Max(0, pilot.BasePiloting - 5) + Mathf.Max(0, pilot.BaseGuts - 5) + Mathf.Max(0, pilot.BaseTactics - 5);
            return Mathf.RoundToInt(points * finances.MechWarriorBaseCostPerPoint + bonus * finances.MechWarriorBonusCostPerPoint);
        }

        public string GetMechWarriorSalary(PilotDef pilot)
        {
            // The displayed salary is scaled by the current expense level and rounded up.
            return GetCBillString(Mathf.CeilToInt(GetExpenditureCostModifier(ExpenditureLevel) * GetMechWarriorValue(pilot)));
        }

        public int GetMechWarriorHiringCost(PilotDef pilot)
        {
            int points = pilot.BaseGunnery + pilot.BasePiloting + pilot.BaseGuts + pilot.BaseTactics;
            // The hiring cost counts skill points only, with no bonus above 5 and no expense
            // modifier.
            return Mathf.RoundToInt(points * Constants.Finances.MechWarriorHiringCostPerPoint);
        }

        public int GetExpenditures(bool proRate = false)
        {
            return GetExpenditures(ExpenditureLevel, proRate);
        }

        /// <summary>
        /// Cost of one quarter (month) at the given expense level: ship upkeep, mechs, pilots'
        /// salaries, all scaled by the level's modifier. Pro-rated to the days left when asked.
        /// </summary>
        public int GetExpenditures(EconomyScale level, bool proRate = false)
        {
            FinancesConstantsDef finances = Constants.Finances;
            // Ship upkeep, a flat cost per active mech and each rostered pilot's value are summed
            // as a float and scaled once by the level's modifier before rounding.
            float cost = GetShipBaseMaintenanceCost() + ActiveMechs.Count * finances.MechCostPerQuarter;
            foreach (Pilot pilot in PilotRoster)
            {
                cost += GetMechWarriorValue(pilot.pilotDef);
            }
            int total = Mathf.RoundToInt(cost * GetExpenditureCostModifier(level));
            if (proRate && finances.QuarterLength > 0)
            {
                // Pro-rating scales by the share of the quarter left, so 300000 with 10 of 30 days
                // left gives 100000. A quarter length of 0 or less skips this step.
                total = Mathf.RoundToInt(total * (float)DayRemainingInQuarter / finances.QuarterLength);
            }
            return total;
        }

        // ---------------------------------------------------------------- morale

        public int GetMoraleLevelFromMoraleValue(int value)
        {
            float[] thresholds = Constants.Story.MoraleHiringThresholds;
            int level = 0;
            if (thresholds != null)
            {
                // The loop counts thresholds at or below the value and stops at the first one
                // above it; the count then steps back one. Thresholds [0, 10, 20] and morale 15
                // give 2 - 1 = 1, and morale below the first threshold gives 0, so the thresholds
                // are expected in ascending order.
                while (level < thresholds.Length && value >= thresholds[level])
                {
                    level++;
                }
                level = Mathf.Max(0, level - 1);
            }
            return level;
        }

        public int GetCurrentMoraleLevel()
        {
            return GetMoraleLevelFromMoraleValue(Morale);
        }

        public string GetDescriptorForMoraleLevel(int level)
        {
            string[] names = Constants.Story.MoraleLevelNames;
            // Levels outside the list are clamped to the first or last name; with no names the
            // number itself is shown.
            return names != null && names.Length > 0 ? names[Mathf.Clamp(level, 0, names.Length - 1)] : level.ToString();
        }

        public int GetCareerMorale()
        {
            // Returns the raw morale value, not its level.
            return Morale;
        }

        public bool CanMechWarriorBeHiredAccordingToMorale(Pilot pilot)
        {
            float[] limits = Constants.Story.MaxMoralePowerLevelLimits;
            if (limits == null || limits.Length == 0)
            {
                return true;
            }
            // A pilot's power level is the sum of its four base skills and must not exceed the
            // limit for the current morale level, clamped into the list. An empty or missing list
            // allows every pilot.
            return GetPilotPowerLevel(pilot.pilotDef) <= limits[Mathf.Clamp(GetCurrentMoraleLevel(), 0, limits.Length - 1)];
        }

        public bool CanMechWarriorBeHiredAccordingToMRBRating(Pilot pilot)
        {
            float[] limits = Constants.Story.MRBRepHiringPowerLevelLimits;
            if (limits == null || limits.Length == 0)
            {
                return true;
            }
            // The same rule, with the limit picked by the review board rating.
            return GetPilotPowerLevel(pilot.pilotDef) <= limits[Mathf.Clamp(GetCareerMRBRating(), 0, limits.Length - 1)];
        }

        private static int GetPilotPowerLevel(PilotDef pilot)
        {
            return pilot.BaseGunnery + pilot.BasePiloting + pilot.BaseGuts + pilot.BaseTactics;
        }

        // ---------------------------------------------------------------- reputation

        public FactionDef GetFactionDef(string factionName)
        {
            if (string.IsNullOrEmpty(factionName) || DataManager == null)
            {
                return null;
            }
            // A linear search of all factions matching the display name, the dictionary key or the
            // ID; the first match in the dictionary's order wins.
            foreach (KeyValuePair<string, FactionDef> pair in DataManager.Factions)
            {
                if (pair.Value.Name == factionName || pair.Key == factionName || pair.Value.ID == factionName)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        public int GetRawReputation(FactionValue faction)
        {
            string stat = REPUTATION_PREFIX + faction.Name;
            // Factions without a stat, such as those that gain no reputation, read as 0.
            return CompanyStats.ContainsStatistic(stat) ? CompanyStats.GetValue<int>(stat) : 0;
        }

        public SimGameReputation GetReputation(FactionValue faction)
        {
            return GetReputation((float)GetRawReputation(faction));
        }

        public SimGameReputation GetReputation(int rawReputation)
        {
            return GetReputation((float)rawReputation);
        }

        /// <summary>
        /// Reputation band of a raw value, from the story constants' thresholds.
        /// </summary>
        public SimGameReputation GetReputation(float rawReputation)
        {
            StoryConstantsDef story = Constants.Story;
            // The negative bands include their threshold and the positive bands exclude it, so a
            // value equal to DislikedReputation is DISLIKED and one equal to LikedReputation is
            // LIKED. The checks run in ascending order, so the thresholds must rise from loathed
            // to honored.
            if (rawReputation <= story.LoathedReputation) return SimGameReputation.LOATHED;
            if (rawReputation <= story.HatedReputation) return SimGameReputation.HATED;
            if (rawReputation <= story.DislikedReputation) return SimGameReputation.DISLIKED;
            if (rawReputation < story.LikedReputation) return SimGameReputation.INDIFFERENT;
            if (rawReputation < story.FriendlyReputation) return SimGameReputation.LIKED;
            if (rawReputation < story.HonoredReputation) return SimGameReputation.FRIENDLY;
            return SimGameReputation.HONORED;
        }

        /// <summary>
        /// Position of a raw value on the reputation bar, -1 (most hated) to 1 (maximum).
        /// </summary>
        public float GetReputationPercentage(int rawReputation)
        {
            // The divisor is at least 1, so a zero maximum cannot divide by zero. With a maximum
            // of 100, a raw value of -150 gives -1.5, clamped to -1.
            float max = Mathf.Max(1f, Constants.Story.MaxReputation);
            return Mathf.Clamp(rawReputation / max, -1f, 1f);
        }

        public float GetReputationShopAdjustment(FactionValue faction)
        {
            return GetReputationShopAdjustment(GetReputation(faction));
        }

        public float GetReputationShopAdjustment(SimGameReputation reputation)
        {
            StoryConstantsDef story = Constants.Story;
            switch (reputation)
            {
                // Loathed shares the hated shop adjustment, while the payment adjustments give
                // loathed its own value.
                case SimGameReputation.LOATHED:
                case SimGameReputation.HATED: return story.HatedRepShopAdjustment;
                case SimGameReputation.DISLIKED: return story.DislikedRepShopAdjustment;
                case SimGameReputation.LIKED: return story.LikedRepShopAdjustment;
                case SimGameReputation.FRIENDLY: return story.FriendlyRepShopAdjustment;
                case SimGameReputation.HONORED: return story.HonoredRepShopAdjustment;
                default: return story.IndifferentRepShopAdjustment;
            }
        }

        public float GetReputationPaymentAdjustment(SimGameReputation reputation)
        {
            StoryConstantsDef story = Constants.Story;
            switch (reputation)
            {
                case SimGameReputation.LOATHED: return story.LoathedRepPaymentAdjustment;
                case SimGameReputation.HATED: return story.HatedRepPaymentAdjustment;
                case SimGameReputation.DISLIKED: return story.DislikedRepPaymentAdjustment;
                case SimGameReputation.LIKED: return story.LikedRepPaymentAdjustment;
                case SimGameReputation.FRIENDLY: return story.FriendlyRepPaymentAdjustment;
                case SimGameReputation.HONORED: return story.HonoredRepPaymentAdjustment;
                default: return story.IndifferentRepPaymentAdjustment;
            }
        }

        /// <summary>
        /// Change actually applied for a contract: capped by the constants, and an ally's
        /// reputation never drops below 0.
        /// </summary>
        public int GetFinalReputationChange(FactionValue faction, int change)
        {
            // The cap applies only when it is positive and is rounded; a cap of 10 turns a change
            // of -25 into -10.
            float cap = Constants.Finances.MaxReputationChangeOnAContract;
            if (cap > 0f)
            {
                change = Mathf.Clamp(change, -Mathf.RoundToInt(cap), Mathf.RoundToInt(cap));
            }
            // For an ally the change is cut so that reputation stops at 0: a raw value of 3 with a
            // change of -10 gives a change of -3.
            if (faction != null && IsFactionAlly(faction, null) && GetRawReputation(faction) + change < 0)
            {
                change = -GetRawReputation(faction);
            }
            return change;
        }

        public void AddReputation(FactionValue faction, int amount, bool isContract, string sourceID)
        {
            // Only contract changes go through the cap and the ally floor; changes from other
            // sources are applied as given.
            SetReputation(faction, isContract ? GetFinalReputationChange(faction, amount) : amount, StatCollection.StatOperation.Int_Add, sourceID);
        }

        public void SetReputation(FactionValue faction, int value, StatCollection.StatOperation operation, string sourceID)
        {
            string stat = REPUTATION_PREFIX + faction.Name;
            // A faction without a stat gets one at 0 first, so this also works for factions that
            // InitCompany skipped.
            if (!CompanyStats.ContainsStatistic(stat))
            {
                CompanyStats.AddStatistic<int>(stat, 0);
            }
            CompanyStats.ModifyStat<int>(sourceID ?? "SimGameState", -1, stat, operation, value);
            // The review board's rating runs up to its own cap.
            int max = Mathf.RoundToInt(faction.Name == MRB_FACTION ? Constants.Story.MRBRepMaxCap : Constants.Story.MaxReputation);
            int current = CompanyStats.GetValue<int>(stat);
            // Clamping happens after the change is applied, in both directions, and a cap of 0 or
            // less turns it off. With a cap of 100, 95 plus 20 is set back to 100.
            if (max > 0 && Mathf.Abs(current) > max)
            {
                CompanyStats.ModifyStat<int>("SimGameState", -1, stat, StatCollection.StatOperation.Set, Mathf.Clamp(current, -max, max));
            }
        }

        /// <summary>
        /// Records the company's standing with the current system's owner in the system's stats.
        /// </summary>
        public void SetSystemOwnerReputation()
        {
            if (CurSystem == null)
            {
                return;
            }
            // OwnerReputation is added to the system's stats on the first call and set on later
            // ones.
            int rep = GetRawReputation(CurSystem.OwnerValue);
            if (CurSystem.Stats.ContainsStatistic("OwnerReputation"))
            {
                CurSystem.Stats.ModifyStat<int>("SimGameState", -1, "OwnerReputation", StatCollection.StatOperation.Set, rep);
            }
            else
            {
                CurSystem.Stats.AddStatistic<int>("OwnerReputation", rep);
            }
        }

        public int GetMRBLevelFromRep(int rep)
        {
            float[] caps = Constants.Story.MRBRepCap;
            if (caps == null)
            {
                return 0;
            }
            int level = 0;
            // Unlike the morale level, this does not step back: the level is the count of caps
            // reached, so caps [0, 50, 100] and a reputation of 60 give 2, and a reputation below
            // the first cap gives 0.
            while (level < caps.Length && rep >= caps[level])
            {
                level++;
            }
            return level;
        }

        public int GetCareerMRBRating()
        {
            FactionValue mrb = FactionEnumeration.GetMercenaryReviewBoardFactionValue();
            // Without a review board faction the rating is 0.
            return mrb != null ? GetMRBLevelFromRep(GetRawReputation(mrb)) : 0;
        }

        public float GetMRBReputationMod()
        {
            float[] mods = Constants.Story.MRBRepMod;
            // The modifier list is indexed by the rating clamped into range; without a list the
            // modifier is 1.
            return mods != null && mods.Length > 0 ? mods[Mathf.Clamp(GetCareerMRBRating(), 0, mods.Length - 1)] : 1f;
        }

        // ---------------------------------------------------------------- alliances

        public bool IsFactionAlly(FactionValue faction, List<string> allyList = null)
        {
            // An explicit allyList replaces AlliedFactions for the check, and matching is by
            // faction name.
            return faction != null && (allyList ?? AlliedFactions).Contains(faction.Name);
        }

        /// <summary>
        /// Enemies of the company are the enemies of its allies.
        /// </summary>
        public bool IsFactionEnemy(FactionValue faction, List<string> allyList = null)
        {
            if (faction == null)
            {
                return false;
            }
            // Each ally's FactionDef is looked up by name, and allies with no def or no enemy list
            // are skipped.
            foreach (string ally in allyList ?? AlliedFactions)
            {
                FactionDef def = GetFactionDef(ally);
                if (def != null && def.Enemies != null && Array.IndexOf(def.Enemies, faction.Name) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanFactionBeAllied(FactionValue faction)
        {
            // All four conditions must hold: the faction allows alliances, is not already allied,
            // has no cooldown running, and reputation has reached the ally threshold.
            return faction.CanAlly && !IsFactionAlly(faction, null) && GetAllianceBrokenCooldown(faction) <= 0
                && GetRawReputation(faction) >= Constants.Story.AllyReputationThreshold;
        }

        public bool AddAllyFaction(FactionValue faction, bool notify)
        {
            if (IsFactionAlly(faction, null))
            {
                // Adding an existing ally changes nothing and sends no message.
                return false;
            }
            AlliedFactions.Add(faction.Name);
            // The tag lets tag-based conditions see the alliance.
            CompanyTags.Add(ALLY_TAG_PREFIX + faction.Name);
            if (notify)
            {
                MessageCenter.PublishMessage(new SimGameAllyFactionAddedMessage(faction.Name));
            }
            return true;
        }

        /// <summary>
        /// Breaking an alliance costs reputation and starts a cooldown before it can be renewed.
        /// </summary>
        public void RemoveAllyFaction(FactionValue faction)
        {
            // When the faction is not allied this does nothing, so no reputation is lost.
            if (!AlliedFactions.Remove(faction.Name))
            {
                return;
            }
            CompanyTags.Remove(ALLY_TAG_PREFIX + faction.Name);
            // The penalty goes straight through SetReputation, so it is clamped to the maximum but
            // does not pass the contract cap or the ally floor.
            SetReputation(faction, Constants.Story.BreakAllianceReputationChange, StatCollection.StatOperation.Int_Add, "BreakAlliance");
            // Stores the day of the break; a later break overwrites it.
            SetCompanyStat<int>(STAT_ALLIANCE_BROKEN_PREFIX + faction.Name, DaysPassed);
        }

        public int GetAllianceBrokenCooldown(FactionValue faction)
        {
            string stat = STAT_ALLIANCE_BROKEN_PREFIX + faction.Name;
            if (!CompanyStats.ContainsStatistic(stat))
            {
                return 0;
            }
            // The days left are the break day plus the cooldown minus today, never below 0. Broken
            // on day 100 with a 30-day cooldown, on day 110 it returns 20.
            return Mathf.Max(0, CompanyStats.GetValue<int>(stat) + Constants.Story.AllianceBreakCooldown - DaysPassed);
        }

        public List<string> GetAllCareerAllies()
        {
            // Returns a copy, so callers can change it without touching the alliances.
            return new List<string>(AlliedFactions);
        }

        public List<string> GetAllCareerEnemies()
        {
            List<string> enemies = new List<string>();
            // Every faction is checked against every ally, so the cost grows with both counts.
            foreach (FactionValue faction in FactionEnumeration.FactionList)
            {
                if (IsFactionEnemy(faction, null))
                {
                    enemies.Add(faction.Name);
                }
            }
            return enemies;
        }

        /// <summary>
        /// A system holds a faction's store when it belongs to that faction and carries the
        /// faction's store tag.
        /// </summary>
        public bool IsSystemFactionStore(StarSystem system, FactionValue faction)
        {
            FactionDef def = faction != null ? GetFactionDef(faction.Name) : null;
            // A faction without a def or without a store tag has no store anywhere.
            return def != null && !string.IsNullOrEmpty(def.factionStorePlanetTag) && system.Tags.Contains(def.factionStorePlanetTag);
        }

        public bool IsSystemBlackMarket(StarSystem system)
        {
            // Without a configured tag, the built-in black market tag is used.
            return system.Tags.Contains(Constants.Story.BlackMarketTag ?? "planet_other_blackmarket");
        }

        public string GetFactionStoreLocationsString(FactionValue faction)
        {
            List<string> names = StarSystems.Where(s => IsSystemFactionStore(s, faction)).Select(s => s.Name).ToList();
            // The result is an empty string when no system matches.
            return string.Join(", ", names.ToArray());
        }
    }
}
