/*
 * Runs the campaign's event flow and its saving and loading. Four trackers roll for events. A
 * fired event puts the company, commander and system into the context, stops the clock and queues
 * a popup. Dismissing the popup replaces the context, so the next event starts from the global
 * objects only. A chosen option yields a result set whose results pass the requirement checks and
 * are applied to a pilot, a mech or the scope's stats and tags, and then their actions run against
 * the same targets; milestones reuse this requirement-and-result path. Dehydrate and RehydrateFrom
 * mirror each other field by field, and mechs, pilots, contracts and work orders pass through the
 * save's reference table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save.Test;
using BattleTech.UI;
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// Events and their results, requirements, temporary results, milestones, and saving and
    /// loading through SimGameSave.
    /// </summary>
    public partial class SimGameState
    {
        /// <summary>
        /// Init gives each tracker its own starting chance and increase rate from the story
        /// constants. AttemptEvents asks all four in a fixed order. The company, MechWarrior and
        /// dead trackers go into the save record.
        /// </summary>
        public SimGameEventTracker CompanyEventTracker { get; private set; }
        public SimGameEventTracker MechWarriorEventTracker { get; private set; }
        public SimGameEventTracker DeadEventTracker { get; private set; }
        public SimGameEventTracker MoraleEventTracker { get; private set; }
        /// <summary>
        /// Each entry keeps the pilot or mech it was applied to, or its scope, and counts days.
        /// UpdateTemporaryResults ages the entries and takes their added tags back off once a
        /// result's duration is reached.
        /// </summary>
        public List<TemporarySimGameResult> TemporaryResultTracker { get; private set; }
        /// <summary>
        /// Ids of non-repeatable milestones that have already completed. UpdateMilestones skips any
        /// id listed here, and the list is saved and restored as it stands.
        /// </summary>
        public List<string> ConsumedMilestones { get; private set; }

        /// <summary>
        /// Gives every collection an empty instance. RehydrateFrom clears and fills these lists in
        /// place through CopyInto and AddRange, so it relies on them already existing rather than
        /// creating them.
        /// </summary>
        private void InitCollections()
        {
            PilotRoster = new List<Pilot>();
            Graveyard = new List<Pilot>();
            UsedRoninIDs = new List<string>();
            ActiveMechs = new Dictionary<int, MechDef>();
            ReadyingMechs = new Dictionary<int, MechDef>();
            MechLabQueue = new List<WorkOrderEntry>();
            // The med bay is one standing work order rather than a list. Its jobs are sub-entries,
            // which DehydrateWorkOrders and HydrateWorkOrders walk recursively.
            MedBayQueue = new WorkOrderEntry_MedBayGeneric("MedBay", "Med Bay", 0);
            WorkOrderComponents = new List<MechComponentRef>();
            ShipUpgrades = new List<ShipModuleUpgrade>();
            PurchasedArgoUpgrades = new List<string>();
            IgnoredContractEmployers = new List<string>();
            IgnoredContractTargets = new List<string>();
            AlliedFactions = new List<string>();
            VisitedStarSystems = new List<string>();
            AlreadyClickedConversationResponses = new List<string>();
            GlobalContracts = new List<Contract>();
            ContractDiscardPile = new List<string>();
            MapDiscardPile = new List<string>();
            FlashpointPool = new List<Flashpoint>();
            CompletedFlashpoints = new List<string>();
            TemporaryResultTracker = new List<TemporarySimGameResult>();
            ConsumedMilestones = new List<string>();
            StarSystems = new List<StarSystem>();
            StarSystemDictionary = new Dictionary<string, StarSystem>();
        }

        /// <summary>
        /// Builds the four trackers. Each is given the scopes it may draw events for, its starting
        /// chance and increase rate from Constants.Story, and the event type it draws. Constants
        /// must therefore be set before this runs. The company and morale trackers share the
        /// Company scope but draw NORMAL and MORALE events respectively. The dead tracker draws
        /// FUNERAL events for the DeadMechWarrior scope.
        /// </summary>
        private void InitEventTrackers()
        {
            StoryConstantsDef story = Constants.Story;
            CompanyEventTracker = new SimGameEventTracker();
            CompanyEventTracker.Init(new[] { EventScope.Company, EventScope.StarSystem, EventScope.Commander }, story.CompanyEventStartingChance, story.CompanyEventIncreaseRate, SimGameEventDef.SimEventType.NORMAL, this);
            MechWarriorEventTracker = new SimGameEventTracker();
            MechWarriorEventTracker.Init(new[] { EventScope.MechWarrior, EventScope.Mech }, story.PersonalEventStartingChance, story.PersonalEventIncreaseRate, SimGameEventDef.SimEventType.NORMAL, this);
            DeadEventTracker = new SimGameEventTracker();
            DeadEventTracker.Init(new[] { EventScope.DeadMechWarrior }, story.DeadEventStartingChance, story.DeadEventIncreaseRate, SimGameEventDef.SimEventType.FUNERAL, this);
            MoraleEventTracker = new SimGameEventTracker();
            MoraleEventTracker.Init(new[] { EventScope.Company }, story.MoraleEventStartingChance, story.MoraleEventIncreaseRate, SimGameEventDef.SimEventType.MORALE, this);
        }

        /// <summary>
        /// Rolls for an event; the first tracker that fires stops the clock and shows its event. None is rolled while
        /// an event waits in the interrupt queue: a fired event's pilots and mech wait in the context until its popup
        /// is dismissed, which clears the context, and a later one chosen meanwhile would take their place and lose
        /// its own.
        /// </summary>
        public void AttemptEvents(bool forceEvent, bool incrementOnFailure)
        {
            if (InterruptQueue.ContainsPopupOfType(SimGameInterruptManager.InterruptType.EventPopup))
            {
                return;
            }
            // The order sets the priority, because the loop returns at the first tracker that
            // fires: funeral first, then morale, then personal, then company. A tracker not yet
            // built is skipped. With forceEvent the debug path is taken and incrementOnFailure is
            // not used.
            foreach (SimGameEventTracker tracker in new[] { DeadEventTracker, MoraleEventTracker, MechWarriorEventTracker, CompanyEventTracker })
            {
                if (tracker != null && (forceEvent ? tracker.ForceDebugEvent() : tracker.AttemptEvent(incrementOnFailure)))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Prepares the shared context and the UI for a fired event. Time stops before the popup is
        /// queued, and the tracker that owns the event travels with the popup so that the chosen
        /// option can be routed back to that same tracker.
        /// </summary>
        public void OnEventTriggered(SimGameEventDef def, EventScope scope, SimGameEventTracker tracker)
        {
            // The event's texts and results find the company, its commander and the current system by their tags.
            Context.SetObject(GameContextObjectTagEnum.Company, this);
            if (Commander != null) Context.SetObject(GameContextObjectTagEnum.Commander, Commander);
            if (CurSystem != null) Context.SetObject(GameContextObjectTagEnum.TargetStarSystem, CurSystem);
            SetTimeMoving(false, false);
            // Without an interrupt queue the context is still filled and time still stops, but no
            // popup appears.
            if (InterruptQueue != null)
            {
                InterruptQueue.QueueEventPopup(def, scope, tracker);
            }
        }

        /// <summary>
        /// Passes the choice to the tracker that raised the event. That tracker resolves the
        /// option, returns the result set, and fills preAlteredTags.
        /// </summary>
        public SimGameEventResultSet OnEventOptionSelected(SimGameEventOption option, SimGameEventTracker tracker, out List<TagSet> preAlteredTags)
        {
            return tracker.OnOptionSelected(option, out preAlteredTags);
        }

        public void OnEventDismissed(SimGameInterruptManager.EventPopupEntry entry)
        {
            // The event's objects go; the game's own (its data manager, its tag fetcher) stay.
            Context = new SimGameContext(BattleTechGame.GlobalGameContext);
            // The context is replaced before the queue moves on, so whatever the queue shows next
            // starts with none of this event's objects.
            InterruptQueue.PopupClosed(entry);
        }

        /// <summary>
        /// The crew's conversations, by character: the story constants name the characters and, in the same order, their
        /// conversations.
        /// </summary>
        private void InitConversationList()
        {
            List<string> names = Constants.Story.CrewConversationNames ?? new List<string>();
            List<string> conversations = Constants.Story.CrewConversationList ?? new List<string>();
            // Pairs stop at the shorter list, so an extra name or conversation is ignored, and a
            // missing list counts as empty. Enum.Parse ignores case but throws for a name that is
            // not a SimGameCharacterType member. A repeated name keeps the later conversation,
            // because the indexer overwrites.
            for (int i = 0; i < names.Count && i < conversations.Count; i++)
            {
                _conversationList[(SimGameCharacterType)Enum.Parse(typeof(SimGameCharacterType), names[i], true)] = conversations[i];
            }
        }

        /// <summary>
        /// Builds a one-off tracker for a forced event and lets it attach the event's additional
        /// objects, logging into entry. Returns false when the event id is not among the loaded
        /// defs; otherwise it returns the tracker's own answer.
        /// </summary>
        public bool DEBUG_AddSpecialEventAndPopulateAdditionalObjects(SimGameForcedEvent forcedEvent, Pilot pilot, SimGameReport.ReportEntry entry)
        {
            SimGameEventDef def;
            if (!DataManager.SimGameEventDefs.TryGet(forcedEvent.EventID, out def))
            {
                return false;
            }
            SimGameEventTracker tracker = new SimGameEventTracker();
            tracker.InitForcedEvent(forcedEvent.Scope, forcedEvent.MinDaysWait, forcedEvent.MaxDaysWait, forcedEvent.Probability, def, pilot, this);
            return tracker.DEBUG_SetAdditionalObjectsForPredefinedEvent(entry);
        }

        /// <summary>
        /// Picks a result set by weight.
        /// </summary>
        public SimGameEventResultSet GetResultSet(SimGameEventResultSet[] resultSets)
        {
            if (resultSets == null || resultSets.Length == 0)
            {
                return null;
            }
            // The weights are passed on unnormalised, because GetWeightedResult divides by their
            // sum. For example, weights 1 and 3 give shares of 0.25 and 0.75 for the uniform roll.
            List<float> weights = resultSets.Select(r => (float)r.Weight).ToList();
            return resultSets[GetWeightedResult(weights, NetworkRandom.Float(0f, 1f))];
        }

        /// <summary>
        /// Index of the weight whose share of the total covers roll (0..1).
        /// </summary>
        public static int GetWeightedResult(List<float> weights, float roll)
        {
            // Worked case: weights 2, 1, 1 sum to 4, giving running shares 0.5, 0.75 and 1.0. A
            // roll of 0.6 passes 0.5 and stops at index 1. A roll of exactly 0.5 returns index 0,
            // because the test is <=.
            float total = weights.Sum();
            // A zero or negative total returns index 0 without looking at the roll. GetResultSet
            // never calls this with an empty array.
            if (total <= 0f)
            {
                return 0;
            }
            float acc = 0f;
            for (int i = 0; i < weights.Count; i++)
            {
                acc += weights[i] / total;
                if (roll <= acc)
                {
                    return i;
                }
            }
            // Reached when float rounding leaves the last running share just under a roll near 1,
            // or when a roll above 1 is passed. The last index takes those cases.
            return weights.Count - 1;
        }

        /// <summary>
        /// Integer weights are converted to float and take the same path, so a list of ints gives
        /// the same index as the same values as floats.
        /// </summary>
        public static int GetWeightedResult(List<int> weights, float roll)
        {
            return GetWeightedResult(weights.Select(w => (float)w).ToList(), roll);
        }

        // ---------------------------------------------------------------- requirements

        public static bool MeetsRequirements(RequirementDef requirement, TagSet tags, StatCollection stats, SimGameReport.ReportEntry entry = null)
        {
            // A null requirement always passes. Otherwise its required tags, excluded tags and
            // comparisons go to the overload below.
            if (requirement == null)
            {
                return true;
            }
            return MeetsRequirements(requirement.RequirementTags, requirement.ExclusionTags, requirement.RequirementComparisons, tags, stats, entry);
        }

        /// <summary>
        /// All required tags present, no excluded tag present, every stat comparison true.
        /// </summary>
        public static bool MeetsRequirements(TagSet required, TagSet excluded, List<ComparisonDef> comparisons, TagSet tags, StatCollection stats, SimGameReport.ReportEntry entry)
        {
            // With no tags given, an empty set is used. Any required tag then fails, and no
            // excluded tag can match.
            tags = tags ?? new TagSet();
            // The checks stop at the first failure, so entry logs only the first reason a
            // requirement was not met.
            if (required != null && !tags.ContainsAll(required))
            {
                if (entry != null) entry.Log("Missing required tags " + required);
                return false;
            }
            if (excluded != null && tags.ContainsAny(excluded, false))
            {
                if (entry != null) entry.Log("Has excluded tags " + excluded);
                return false;
            }
            foreach (ComparisonDef comparison in comparisons ?? new List<ComparisonDef>())
            {
                // A stat missing from the collection, or no collection at all, compares as 0. A
                // float is read as it is, a bool as 1 or 0, and any other type as an int. So a
                // bool stat holding true is compared as 1f.
                float value = 0f;
                Statistic stat = stats != null ? stats.GetStatistic(comparison.obj) : null;
                if (stat != null)
                {
                    Type type = stat.CurrentValue.type;
                    value = type == typeof(float) ? stat.Value<float>() : (type == typeof(bool) ? (stat.Value<bool>() ? 1f : 0f) : stat.Value<int>());
                }
                if (!comparison.Compare(value))
                {
                    if (entry != null) entry.Log("Failed comparison " + comparison);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A requirement checked against the tags and stats of its scope.
        /// </summary>
        public bool MeetsRequirements(RequirementDef requirement, SimGameReport.ReportEntry entry = null)
        {
            // The tags and stats come from GetTagsByScope and GetStatsByScope for the
            // requirement's own Scope. A null requirement passes without any scope lookup.
            return requirement == null || MeetsRequirements(requirement, GetTagsByScope(requirement.Scope), GetStatsByScope(requirement.Scope), entry);
        }

        public bool MeetsRequirements(SimGameRequirement requirement, SimGameReport.ReportEntry entry)
        {
            return requirement == null || MeetsRequirements(requirement.Def, entry);
        }

        public bool MeetsRequirements(RequirementDef[] requirements)
        {
            // Every requirement must hold, each against its own scope. A null array passes, and so
            // does an empty one, since All on an empty sequence is true.
            return requirements == null || requirements.All(r => MeetsRequirements(r, null));
        }

        // ---------------------------------------------------------------- results

        private static SimGameState ActiveSim
        {
            get { return UnityGameInstance.BattleTechGame != null ? UnityGameInstance.BattleTechGame.Simulation : null; }
        }

        /// <summary>
        /// A stat the collection lacks is added with the given value as its starting value,
        /// whatever the set flag says. An existing stat is modified under the source name
        /// SimGameResult. Booleans are always set, never added to. A numeric stat not flagged set
        /// is added to: an int stat at 3 given -1 ends at 2, while the same entry for a missing
        /// stat creates it at -1.
        /// </summary>
        public static void ApplySimGameStat(SimGameStat stat, StatCollection stats)
        {
            // No collection, or a stat with an empty name, is skipped without any message.
            if (stats == null || string.IsNullOrEmpty(stat.name))
            {
                return;
            }
            Type type = stat.Type;
            StatCollection.StatOperation op = stat.set ? StatCollection.StatOperation.Set : (type == typeof(float) ? StatCollection.StatOperation.Float_Add : StatCollection.StatOperation.Int_Add);
            if (type == typeof(bool))
            {
                if (!stats.ContainsStatistic(stat.name)) stats.AddStatistic<bool>(stat.name, stat.ToBool());
                else stats.ModifyStat<bool>("SimGameResult", -1, stat.name, StatCollection.StatOperation.Set, stat.ToBool());
            }
            else if (type == typeof(float))
            {
                if (!stats.ContainsStatistic(stat.name)) stats.AddStatistic<float>(stat.name, stat.ToSingle());
                else stats.ModifyStat<float>("SimGameResult", -1, stat.name, op, stat.ToSingle());
            }
            else
            {
                if (!stats.ContainsStatistic(stat.name)) stats.AddStatistic<int>(stat.name, stat.ToInt());
                else stats.ModifyStat<int>("SimGameResult", -1, stat.name, op, stat.ToInt());
            }
        }

        /// <summary>
        /// Applies results' tags and stats to one target (a pilot, a mech, a new commander).
        /// </summary>
        public static void ApplySimGameResult(SimGameEventResult result, StatCollection stats, TagSet tags)
        {
            // Added tags go in before removed tags come out, so a tag named in both lists ends up
            // removed. With no tag set only the stats apply. With no stat collection,
            // ApplySimGameStat skips each stat.
            if (tags != null)
            {
                if (result.AddedTags != null) tags.AddRange(result.AddedTags);
                if (result.RemovedTags != null) tags.RemoveRange(result.RemovedTags);
            }
            foreach (SimGameStat stat in result.Stats ?? new SimGameStat[0])
            {
                ApplySimGameStat(stat, stats);
            }
        }

        /// <summary>
        /// Results are applied in order to the same target, so each one sees the changes the
        /// earlier ones made.
        /// </summary>
        public static void ApplySimGameResult(IEnumerable<SimGameEventResult> results, StatCollection stats, TagSet tags)
        {
            foreach (SimGameEventResult result in results)
            {
                ApplySimGameResult(result, stats, tags);
            }
        }

        /// <summary>
        /// Applies an event result to the target its scope names (first matching object in the
        /// list, or the company), then its actions. Temporary results are tracked for removal.
        /// </summary>
        public static void ApplySimGameEventResult(SimGameEventResult result, List<object> targets, SimGameEventTracker tracker = null)
        {
            SimGameState sim = ActiveSim;
            if (sim == null || result == null)
            {
                return;
            }
            // Only the first Pilot and the first MechDef in targets receive the scoped tags and
            // stats. The actions below get the whole list, so a MechWarrior action reaches every
            // pilot in it.
            Pilot pilot = targets != null ? targets.OfType<Pilot>().FirstOrDefault() : null;
            MechDef mech = targets != null ? targets.OfType<MechDef>().FirstOrDefault() : null;
            // The four pilot scopes are not told apart here: each uses the first Pilot in targets.
            switch (result.Scope)
            {
                case EventScope.MechWarrior:
                case EventScope.SecondaryMechWarrior:
                case EventScope.TertiaryMechWarrior:
                case EventScope.DeadMechWarrior:
                    if (pilot != null) ApplySimGameResult(result, pilot.StatCollection, pilot.pilotDef.PilotTags);
                    // A temporary result is tracked only when its pilot or mech was present. The
                    // tracked entry remembers that object, so UpdateTemporaryResults later removes
                    // the tags from the same pilot or mech even if the roster has changed.
                    if (pilot != null && result.TemporaryResult) sim.TemporaryResultTracker.Add(new TemporarySimGameResult(pilot, result));
                    break;
                case EventScope.Mech:
                    if (mech != null) ApplySimGameResult(result, mech.Stats, mech.MechTags);
                    if (mech != null && result.TemporaryResult) sim.TemporaryResultTracker.Add(new TemporarySimGameResult(mech, result));
                    break;
                default:
                    // Any other scope goes to whatever stats and tags GetStatsByScope and
                    // GetTagsByScope return for the result's scope.
                    ApplySimGameResult(result, sim.GetStatsByScope(result.Scope), sim.GetTagsByScope(result.Scope));
                    break;
            }
            // Actions run after the tags and stats, and they run even when the scoped target was
            // missing.
            foreach (SimGameResultAction action in result.Actions ?? new SimGameResultAction[0])
            {
                sim.ApplyResultAction(action, targets);
            }
        }

        /// <summary>
        /// Applies, in list order, each result whose requirements hold against its own scope,
        /// always with an empty target list. Pilot- or mech-scoped results therefore change no tags
        /// or stats, though their actions still run. Each check happens just before its result is
        /// applied, so tags from an earlier result can decide a later one. Returns true when at
        /// least one result passed; an empty list returns false.
        /// </summary>
        public static bool ApplySimGameEventResult(List<SimGameEventResult> results)
        {
            SimGameState sim = ActiveSim;
            if (sim == null || results == null)
            {
                return false;
            }
            bool applied = false;
            foreach (SimGameEventResult result in results)
            {
                if (MeetsRequirements(result.Requirements, sim.GetTagsByScope(result.Scope), sim.GetStatsByScope(result.Scope)))
                {
                    ApplySimGameEventResult(result, new List<object>(), null);
                    applied = true;
                }
            }
            return applied;
        }

        /// <summary>
        /// Applies a result's action; a MechWarrior action applies to each pilot that the result targets.
        /// </summary>
        private void ApplyResultAction(SimGameResultAction action, List<object> targets)
        {
            // Only Pilot objects in targets matter. With no targets, the MechWarrior actions run
            // over an empty list and change nothing.
            List<Pilot> pilots = targets != null ? targets.OfType<Pilot>().ToList() : new List<Pilot>();
            // extra is the first additional value, or null when there is none. Several cases pass
            // it on as their second argument.
            string extra = action.additionalValues != null && action.additionalValues.Length > 0 ? action.additionalValues[0] : null;
            switch (action.Type)
            {
                case SimGameResultAction.ActionType.MechWarrior_Kill:
                    pilots.ForEach(KillPilot);
                    break;
                case SimGameResultAction.ActionType.MechWarrior_Fire:
                    pilots.ForEach(DismissPilot);
                    break;
                case SimGameResultAction.ActionType.MechWarrior_Callsign:
                    pilots.ForEach(pilot => pilot.pilotDef.Description.SetCallsign(action.value));
                    break;
                case SimGameResultAction.ActionType.MechWarrior_SetTimeout:
                    pilots.ForEach(pilot => pilot.pilotDef.SetTimeoutTime(action.GetIntValue()));
                    break;
                case SimGameResultAction.ActionType.MechWarrior_Heal:
                    pilots.ForEach(pilot => pilot.ClearInjuries("Event", -1, "Heal"));
                    break;
                // Injuries added or taken away (one, or the value's count); the med bay takes the injured in.
                case SimGameResultAction.ActionType.MechWarrior_AddInjury:
                case SimGameResultAction.ActionType.MechWarrior_AddInjuries:
                case SimGameResultAction.ActionType.MechWarrior_SubtractInjury:
                case SimGameResultAction.ActionType.MechWarrior_SubtractInjuries:
                    bool one = action.Type == SimGameResultAction.ActionType.MechWarrior_AddInjury || action.Type == SimGameResultAction.ActionType.MechWarrior_SubtractInjury;
                    bool add = action.Type == SimGameResultAction.ActionType.MechWarrior_AddInjury || action.Type == SimGameResultAction.ActionType.MechWarrior_AddInjuries;
                    // Worked values: AddInjuries with a value of 2 gives +2, SubtractInjury gives
                    // -1, and SubtractInjuries with 3 gives -3. The single forms ignore the
                    // action's value.
                    pilots.ForEach(pilot => pilot.ModifyInjuries((one ? 1 : action.GetIntValue()) * (add ? 1 : -1), "Event", -1, "Event"));
                    RefreshInjuries();
                    break;
                case SimGameResultAction.ActionType.MechWarrior_AddHiring:
                    PilotDef hire;
                    if (DataManager.PilotDefs.TryGet(action.value, out hire))
                    {
                        // The pilot is offered in the current system's hiring hall, not added to
                        // the roster. An id that is not among the loaded pilot defs does nothing.
                        CurSystem.AddAvailablePilot(hire, hire.IsRonin);
                    }
                    break;
                case SimGameResultAction.ActionType.Mech_RepairAll:
                    // Every mech in an active bay is repaired. Mechs in ReadyingMechs are not
                    // touched.
                    foreach (MechDef mech in ActiveMechs.Values)
                    {
                        RepairMech(mech);
                    }
                    break;
                case SimGameResultAction.ActionType.Company_TravelTime:
                    // The value's days added to the current leg of a journey (taken off when negative).
                    if (TravelState != SimGameTravelStatus.IN_SYSTEM)
                    {
                        // Mathf.Max keeps the leg at zero or more: 3 days left plus -5 becomes 0,
                        // and plus 2 becomes 5. While in a system, the action does nothing.
                        TravelTime = Mathf.Max(0, TravelTime + action.GetIntValue());
                    }
                    break;
                case SimGameResultAction.ActionType.System_StartConversation:
                    // The conversation id is followed by up to two further values, passed as they
                    // are; any that are missing are null.
                    SimGameState_Debug.StartConversation(action.value, extra, action.additionalValues != null && action.additionalValues.Length > 1 ? action.additionalValues[1] : null);
                    break;
                case SimGameResultAction.ActionType.System_PauseNotification:
                    // Its title, its message and the portrait of the crew member who gives it.
                    SimGameCrew crew;
                    // The crew member is the second additional value, parsed case-insensitively.
                    // An unknown or missing name gives no portrait rather than an error, and extra
                    // becomes the message.
                    Sprite image = action.additionalValues != null && action.additionalValues.Length > 1 && Enum.TryParse(action.additionalValues[1], true, out crew) ? GetCrewPortrait(crew) : null;
                    InterruptQueue.QueuePauseNotification(action.value, extra, image, string.Empty);
                    break;
                case SimGameResultAction.ActionType.System_StartCredits:
                    // The interrupt queue waits while the credits roll.
                    CreditsModule credits = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CreditsModule>();
                    // Credits holds the module's object while it is up. The exit action clears
                    // Credits and asks the queue to show its next entry.
                    Credits = credits.gameObject;
                    credits.exitAction = () => { Credits = null; InterruptQueue.DisplayIfAvailable(); };
                    break;
                case SimGameResultAction.ActionType.System_PlayVideo:
                    SGVideoPlayer player = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGVideoPlayer>();
                    // VideoPlayerActive stays true until the video's callback runs. The callback
                    // returns the player to its pool and lets the queue continue.
                    VideoPlayerActive = true;
                    player.PlayVideo(action.value, Localize.Strings.CurrentCulture, video => { VideoPlayerActive = false; player.Pool(false); InterruptQueue.DisplayIfAvailable(); });
                    break;
                case SimGameResultAction.ActionType.System_ShowCampaignResults:
                    InterruptQueue.QueueWinOutcome(SGCampaignOutcomeScreen.ScreenMode.VICTORY);
                    break;
                case SimGameResultAction.ActionType.System_ShowTitleCard:
                    TitleOverlay.Show(action.value, extra, Context);
                    break;
                case SimGameResultAction.ActionType.System_ShowSummaryOverlay:
                    SummaryOverlay.Show(action.value, extra, null);
                    break;
                case SimGameResultAction.ActionType.System_ShowRewards:
                    InterruptQueue.QueueRewardsPopup(action.value);
                    break;
                case SimGameResultAction.ActionType.System_SetFactionAlly:
                    AddAllyFaction(FactionEnumeration.GetFactionByName(action.value), true);
                    break;
                case SimGameResultAction.ActionType.System_ForceDropshipRoom:
                    // Enum.Parse here, as in the other name-to-enum cases of this switch, ignores
                    // case and throws for a name that is not a member.
                    SetSimRoomState((DropshipLocation)Enum.Parse(typeof(DropshipLocation), action.value, true));
                    break;
                case SimGameResultAction.ActionType.System_CreateCommander:
                    StartCharacterCreation();
                    break;
                case SimGameResultAction.ActionType.System_CmdCenter_HoldForNewContract:
                    RoomManager.CmdCenterRoom.AddHoldForContract();
                    break;
                case SimGameResultAction.ActionType.System_ToggleIgnoredContractEmployers:
                case SimGameResultAction.ActionType.System_ToggleIgnoredContractTargets:
                    List<string> ignored = action.Type == SimGameResultAction.ActionType.System_ToggleIgnoredContractEmployers ? IgnoredContractEmployers : IgnoredContractTargets;
                    // Toggles membership. Remove returns true when the value was present, so a
                    // listed id is taken out and an unlisted one is put in. Running the action
                    // twice restores the list.
                    if (!ignored.Remove(action.value)) ignored.Add(action.value);
                    break;
                // A contract offered here, or started at once (its lance configured now); a flashpoint's goes on to the
                // milestone of its success or its failure.
                case SimGameResultAction.ActionType.System_AddContract:
                case SimGameResultAction.ActionType.System_StartContract:
                case SimGameResultAction.ActionType.Flashpoint_AddContract:
                case SimGameResultAction.ActionType.Flashpoint_StartContract:
                    Contract contract = AddContract(action);
                    if (contract == null)
                    {
                        logger.LogError("No contract for " + action);
                        break;
                    }
                    // Only the flashpoint forms link the contract to the running flashpoint, and
                    // only while one is running. The seventh additional value, and the eighth when
                    // present, go to SetActiveContract.
                    if ((action.Type == SimGameResultAction.ActionType.Flashpoint_AddContract || action.Type == SimGameResultAction.ActionType.Flashpoint_StartContract) && ActiveFlashpoint != null)
                    {
                        ActiveFlashpoint.SetActiveContract(contract, action.additionalValues[6], action.additionalValues.Length > 7 ? action.additionalValues[7] : null);
                    }
                    // For the start forms, the contract becomes the selected one and is flagged as
                    // forced before lance configuration opens. The add forms leave it on the
                    // system's board.
                    if (action.Type == SimGameResultAction.ActionType.System_StartContract || action.Type == SimGameResultAction.ActionType.Flashpoint_StartContract)
                    {
                        SetSelectedContract(contract);
                        IsSelectedContractForced = true;
                        StartLanceConfiguration();
                    }
                    break;
                case SimGameResultAction.ActionType.Ship_SetRepairState:
                    // The ship's model shows the named part in the repair state that follows (0 to 2).
                    ArgoController ship = SpaceController != null ? SpaceController.CurrentShipController : null;
                    if (ship != null)
                    {
                        // extra, the first additional value, is read as the state number with
                        // int.Parse.
                        ship.SetDamageStates((ArgoController.RepairStateLocations)Enum.Parse(typeof(ArgoController.RepairStateLocations), action.value, true), int.Parse(extra));
                    }
                    break;
                case SimGameResultAction.ActionType.Flashpoint_FailFlashpoint:
                    // The running flashpoint ends as failed, with no further values.
                    CompleteFlashpoint(ActiveFlashpoint, FlashpointEndType.Failed, null, null, null);
                    break;
                case SimGameResultAction.ActionType.MechWarrior_HealAll:
                    foreach (Pilot pilot in PilotRoster)
                    {
                        pilot.ClearInjuries("Event", -1, "HealAll");
                    }
                    break;
                case SimGameResultAction.ActionType.MechWarrior_AddRoster:
                    PilotDef pilotDef;
                    if (DataManager.PilotDefs.TryGet(action.value, out pilotDef))
                    {
                        AddPilotToRoster(pilotDef, false, false);
                    }
                    break;
                case SimGameResultAction.ActionType.Mech_AddRoster:
                    MechDef mechDef;
                    if (DataManager.MechDefs.TryGet(action.value, out mechDef))
                    {
                        // A new MechDef is built from the loaded def with a fresh UID from
                        // GenerateSimGameUID, and that new object is the one added.
                        AddMech(-1, new MechDef(mechDef, GenerateSimGameUID(), true), true, false, true, null);
                    }
                    break;
                case SimGameResultAction.ActionType.Ship_AddUpgrade:
                    ShipModuleUpgrade upgrade;
                    if (DataManager.ShipUpgradeDefs.TryGet(action.value, out upgrade))
                    {
                        AddArgoUpgrade(upgrade);
                    }
                    break;
                case SimGameResultAction.ActionType.Company_TravelTo:
                    StarSystem system;
                    if (StarSystemDictionary.TryGetValue(action.value, out system))
                    {
                        // An id that is not among the loaded systems does nothing.
                        SetCurrentSystem(system, true, false);
                    }
                    break;
                case SimGameResultAction.ActionType.System_SetDropship:
                    SetSimShip((DropshipType)Enum.Parse(typeof(DropshipType), action.value, true));
                    break;
                case SimGameResultAction.ActionType.System_ResetContracts:
                    GeneratePotentialContracts(true, null, null, false);
                    break;
                case SimGameResultAction.ActionType.System_AddDisplayedFaction:
                    // Adding keeps the list free of duplicates, and removing an absent faction
                    // changes nothing.
                    if (!displayedFactions.Contains(action.value)) displayedFactions.Add(action.value);
                    break;
                case SimGameResultAction.ActionType.System_RemoveDisplayedFaction:
                    displayedFactions.Remove(action.value);
                    break;
                case SimGameResultAction.ActionType.System_AddFlashpoint:
                    // The second argument is the first additional value, or the string local when
                    // none is given.
                    GenerateFlashpointCommand(action.value, action.additionalValues != null && action.additionalValues.Length > 0 ? action.additionalValues[0] : "local");
                    break;
                case SimGameResultAction.ActionType.Flashpoint_SetNextMilestone:
                    if (ActiveFlashpoint != null) ActiveFlashpoint.SetNextMilestone(action.value);
                    break;
                case SimGameResultAction.ActionType.Flashpoint_CompleteFlashpoint:
                    // The value and the first additional value are passed on as given, with null
                    // when there is no additional value.
                    CompleteFlashpoint(ActiveFlashpoint, FlashpointEndType.Completed, action.value, action.additionalValues != null && action.additionalValues.Length > 0 ? action.additionalValues[0] : null, null);
                    break;
                case SimGameResultAction.ActionType.System_UpdateMilestones:
                    UpdateMilestones();
                    break;
                case SimGameResultAction.ActionType.System_SimGameCharacterVisible:
                    // The character is visible unless the first additional value is exactly the
                    // lowercase string false. Any other value, or none, shows the character.
                    SetCharacterVisibility((SimGameCharacterType)Enum.Parse(typeof(SimGameCharacterType), action.value, true), action.additionalValues == null || action.additionalValues.Length == 0 || action.additionalValues[0] != "false");
                    break;
                default:
                    // Unknown action types are logged rather than thrown, so the remaining actions
                    // of the result still run.
                    logger.Log("Result action not handled: " + action);
                    break;
            }
        }

        /// <summary>
        /// A contract of the override that the action names, offered in the current system on a released map with an
        /// encounter of its type (a story's as well as a procedural one); its additional values name its employer and its
        /// target (first and third; the system's own where they are empty). Null when the override or a map is missing.
        /// </summary>
        private Contract AddContract(SimGameResultAction action)
        {
            ContractOverride contractOverride;
            StarSystem system = CurSystem;
            if (!DataManager.ContractOverrides.TryGet(action.value, out contractOverride))
            {
                return null;
            }
            // Takes the first released map, in the database's order, that has an encounter
            // matching the override's contract type. The query has no other preference between
            // maps.
            var offer = (from mapAndEncounters in MetadataDatabase.Instance.GetReleasedMapsAndEncountersByContractTypeAndOwnership(contractOverride.ContractTypeValue.ID, false)
                         from encounter in mapAndEncounters.Encounters
                         where encounter.ContractTypeID == contractOverride.ContractTypeValue.ID
                         select new { mapAndEncounters.Map, encounter }).FirstOrDefault();
            if (offer == null)
            {
                return null;
            }
            string[] factions = action.additionalValues ?? new string[0];
            // The second additional value is not read here. A missing or empty first or third
            // value falls back to the system's first listed employer or target. For example, "",
            // B, C gives the system's employer and target C.
            string employer = factions.Length > 0 && factions[0] != string.Empty ? factions[0] : system.Def.ContractEmployerIDs[0];
            string target = factions.Length > 2 && factions[2] != string.Empty ? factions[2] : system.Def.ContractTargetIDs[0];
            // The difficulty is the system's normalised one. The contract joins the system's
            // offers before it is returned, so the caller can start it or leave it on the board.
            Contract contract = CreateContract(offer.Map, offer.encounter, contractOverride, system, FactionEnumeration.GetFactionByName(employer), FactionEnumeration.GetFactionByName(target), GetNormalizedDifficulty(system.Def));
            system.SystemContracts.Add(contract);
            return contract;
        }

        /// <summary>
        /// A mech repaired at once, as the mech lab's orders leave it: each location's structure whole, its armor as
        /// assigned, its parts working.
        /// </summary>
        private static void RepairMech(MechDef mech)
        {
            foreach (LocationLoadoutDef location in new[] { mech.Head, mech.CenterTorso, mech.LeftTorso, mech.RightTorso, mech.LeftArm, mech.RightArm, mech.LeftLeg, mech.RightLeg })
            {
                // Each location's current structure is set to its chassis value, whatever it held
                // before.
                location.CurrentInternalStructure = mech.Chassis.GetLocationDef(location.Location).InternalStructure;
            }
            mech.ResetArmorToAssigned();
            // Parts still being installed keep that state, and every other damage level becomes
            // Functional.
            foreach (MechComponentRef part in mech.Inventory.Where(part => part.DamageLevel != ComponentDamageLevel.Installing))
            {
                part.DamageLevel = ComponentDamageLevel.Functional;
            }
        }

        /// <summary>
        /// Ages every temporary result by one day per call. A result whose count reaches its
        /// duration has its added tags removed from the target it was applied to, and it leaves the
        /// tracker. With a duration of 3, the tags come off on the third call. Only the added tags
        /// are taken back.
        /// </summary>
        private void UpdateTemporaryResults()
        {
            // Iterates over a copy made by ToList, because expired entries are removed from the
            // list inside the loop.
            foreach (TemporarySimGameResult temp in TemporaryResultTracker.ToList())
            {
                temp.DaysElapsed++;
                if (temp.DaysElapsed < temp.ResultDuration)
                {
                    continue;
                }
                // The pilot or mech recorded when the result was applied is used. A result with
                // neither uses its scope's current tag set.
                TagSet tags = temp.TargetPilot != null ? temp.TargetPilot.pilotDef.PilotTags : (temp.TargetMechDef != null ? temp.TargetMechDef.MechTags : GetTagsByScope(temp.Scope));
                if (tags != null && temp.AddedTags != null)
                {
                    tags.RemoveRange(temp.AddedTags);
                }
                TemporaryResultTracker.Remove(temp);
            }
        }

        /// <summary>
        /// Describes what results change: each stat by its description def's text, in the temporal tense for a
        /// temporary result, then each player-visible tag added or removed, by its name in the metadata database.
        /// </summary>
        public List<ResultDescriptionEntry> BuildSimGameResults(IEnumerable<SimGameEventResult> results, GameContext context, Pilot pilot = null, MechDef mech = null)
        {
            List<ResultDescriptionEntry> entries = new List<ResultDescriptionEntry>();
            TagDataStructFetcher fetcher = new TagDataStructFetcher();
            // Each tag is looked up for its display data, tags not marked visible are dropped, and
            // each line carries the tag itself as its key.
            Action<TagSet, string> addTags = (tags, format) => entries.AddRange((tags ?? new TagSet()).Select(t => fetcher.GetItem(t, false)).Where(t => t.IsVisible)
                .Select(t => new ResultDescriptionEntry(new Localize.Text(format, "•", t.ToToolTipString().ToString(true)), context, t.Tag)));
            foreach (SimGameEventResult result in results ?? new SimGameEventResult[0])
            {
                // The duration is passed for every result, but only temporary results switch to
                // the temporal tense.
                entries.AddRange(BuildSimGameStatsResults(result.Stats, context, result.TemporaryResult ? SimGameStatDescDef.DescriptionTense.Temporal : SimGameStatDescDef.DescriptionTense.Default, "•", result.ResultDuration));
                addTags(result.AddedTags, "{0} Gained: {1}");
                addTags(result.RemovedTags, "{0} Lost: {1}");
            }
            return entries;
        }

        /// <summary>
        /// A line for each stat that has a shown description def: its text for the change's direction (a set, a
        /// rise or a fall) and the tense, given the change's size as {0} and the duration as {1}.
        /// </summary>
        public List<ResultDescriptionEntry> BuildSimGameStatsResults(SimGameStat[] stats, GameContext context, SimGameStatDescDef.DescriptionTense tense, string prefix, int duration = 0)
        {
            List<ResultDescriptionEntry> entries = new List<ResultDescriptionEntry>();
            foreach (SimGameStat stat in stats ?? new SimGameStat[0])
            {
                SimGameStatDescDef desc = DataManager.GetStatDescDef(stat);
                if (desc == null || desc.hidden)
                {
                    continue;
                }
                bool numeric = stat.Type == typeof(int) || stat.Type == typeof(float);
                // The direction comes from casting Math.Sign to DescriptionType, so -1, 0 and 1
                // select the members with those values. A set, or a stat that is not int or float,
                // always uses Set.
                SimGameStatDescDef.DescriptionType type = stat.set || !numeric ? SimGameStatDescDef.DescriptionType.Set : (SimGameStatDescDef.DescriptionType)Math.Sign(stat.ToSingle());
                // A change shows its size without the sign: an add of -5 gives 5 with the falling
                // text, while a set of -5 keeps -5. Non-numeric stats show their stored value.
                object value = !numeric ? stat.value : (type == SimGameStatDescDef.DescriptionType.Set ? stat.ToSingle() : Math.Abs(stat.ToSingle()));
                string text = Localize.Strings.T(desc.GetResultString(type, tense), value, duration);
                // The entry is keyed by the stat's name, and its text passes through
                // GetTooltipString together with the stat.
                entries.Add(new ResultDescriptionEntry(new Localize.Text("{0} {1}", prefix, DataManager.GetTooltipString(stat, text)), context, stat.name));
            }
            return entries;
        }

        /// <summary>
        /// Checks the campaign's milestones in load order. One not yet consumed whose requirements the company meets
        /// completes (with random invocation, only when a roll falls under its InvokeChance): it is consumed unless
        /// repeatable, its results are applied (each that meets its own requirements, or all after a random
        /// invocation) and the achievements hear of it.
        /// </summary>
        public void UpdateMilestones()
        {
            foreach (KeyValuePair<string, SimGameMilestoneDef> entry in DataManager.SimGameMilestones)
            {
                SimGameMilestoneDef milestone = entry.Value;
                // Because || stops at the first true test, the roll is made only for
                // random-invocation milestones that are unconsumed and whose requirements hold.
                // With an InvokeChance of 0.3, a roll of 0.29 completes the milestone, while 0.3
                // or more leaves it for a later call.
                if (ConsumedMilestones.Contains(milestone.Description.Id) || !MeetsRequirements(milestone.Requirements)
                    || (milestone.UseRandomInvocation && NetworkRandom.Float(0f, 1f) >= milestone.InvokeChance))
                {
                    continue;
                }
                // Consumed before its results apply, so that a result that checks the milestones again doesn't rerun it.
                if (!milestone.Repeatable)
                {
                    ConsumedMilestones.Add(milestone.Description.Id);
                }
                List<SimGameEventResult> results = new List<SimGameEventResult>(milestone.Results ?? new SimGameEventResult[0]);
                if (milestone.UseRandomInvocation)
                {
                    // Each result is applied with an empty target list, so pilot- and mech-scoped
                    // results change nothing but their actions.
                    results.ForEach(result => ApplySimGameEventResult(result, new List<object>(), null));
                }
                else
                {
                    ApplySimGameEventResult(results);
                }
                // The message is published on every completion, so a repeatable milestone sends it
                // each time it fires.
                MessageCenter.PublishMessage(new AchievementMilestoneMessage(milestone.Description.Id));
            }
        }

        // ---------------------------------------------------------------- save and load

        /// <summary>
        /// An Ironman career saves by itself: a manual save is refused. An open popup refuses a save; the queue's own
        /// autosave entry, open while it saves, does not.
        /// </summary>
        public bool CanSave(SaveReason reason, bool logDetails = false)
        {
            // A save is refused while another save runs, during a travel transition, while an
            // interrupt is open unless it is the save entry, and for a manual save in Ironman. Any
            // other reason is allowed in Ironman.
            bool ok = !Saving && !TravelManager.InTransition && (!InterruptQueueOpen || InterruptQueue.SaveIsOpen) && !(IsIronmanCampaign && reason == SaveReason.MANUAL);
            if (!ok && logDetails)
            {
                logger.Log("[CanSave] sim is busy");
            }
            return ok;
        }

        public void BeginSave()
        {
            // Saving stays true until SaveComplete clears it. The two calls must pair, or CanSave
            // keeps refusing.
            Saving = true;
        }

        public void SaveSerializationComplete()
        {
        }

        /// <summary>
        /// The queue holds its next entry while a save is written; it goes on once the save is done.
        /// </summary>
        public void SaveComplete()
        {
            Saving = false;
            // With no queue, only the flag is cleared.
            InterruptQueue?.DisplayIfAvailable();
        }

        public void TriggerIronManSave()
        {
            // Only an Ironman campaign saves here. Its reason is SIM_GAME_EVENT_RESOLVED, which
            // CanSave does not refuse for Ironman.
            if (IsIronmanCampaign && BattleTechGame != null)
            {
                BattleTechGame.Save(SaveReason.SIM_GAME_EVENT_RESOLVED);
            }
        }

        /// <summary>
        /// Writes the campaign into the save record.
        /// </summary>
        public void Dehydrate(SimGameSave save, SerializableReferenceContainer references)
        {
            // Scalars, stats, tags, the context and the heraldry are assigned directly. The string
            // lists are copied into new lists, so later play does not change these lists in the
            // record.
            save.Day = DaysPassed;
            save.DaysRemainingInQuarter = DayRemainingInQuarter;
            save.CompanyStats = CompanyStats;
            save.CompanyTags = CompanyTags;
            save.SimGameMode = SimGameMode;
            save.CurDropship = CurDropship;
            save.UIDCount = uidCount;
            save.ProRatedRefund = ProRatedRefund;
            save.UsedRoninIDs = new List<string>(UsedRoninIDs);
            save.VisitedStarSystems = new List<string>(VisitedStarSystems);
            save.AlliedFactions = new List<string>(AlliedFactions);
            save.PurchasedShipUpgrades = new List<string>(PurchasedArgoUpgrades);
            save.CompletedFlashpoints = new List<string>(CompletedFlashpoints);
            save.ConsumedMilestones = new List<string>(ConsumedMilestones);
            save.MapDiscardPile = new List<string>(MapDiscardPile);
            save.ContractDiscardPile = new List<string>(ContractDiscardPile);
            save.PilotGenCallsignDiscardPile = new List<string>(pilotGenCallsignDiscardPile);
            save.PilotGenVoiceDiscardPile = new List<string>(pilotGenVoiceDiscardPile);
            save.PilotGenPortraitDiscardPile = new List<string>(pilotGenPortraitDiscardPile);
            save.DisplayedFactions = new List<string>(displayedFactions);
            save.TempResultTracker = new List<TemporarySimGameResult>(TemporaryResultTracker);
            save.GlobalContracts = new List<Contract>(GlobalContracts);
            save.TravelStatus = (int)TravelState;
            save.TravelIndex = travelIndex;
            // The path is kept as system ids in travel order, or null when there is no path.
            save.ActiveTravelPath = travelPath != null ? travelPath.Select(n => n.System.ID).ToList() : null;
            // The roster and the graveyard are wrapped in pure-random weighted lists under their
            // own names, which RehydrateFrom reads back with GetList.
            save.PilotRoster.SetList("PilotRoster", new WeightedList<Pilot>(WeightedListType.PureRandom, new List<Pilot>(PilotRoster)));
            save.Graveyard.SetList("Graveyard", new WeightedList<Pilot>(WeightedListType.PureRandom, new List<Pilot>(Graveyard)));
            save.DifficultySettings = DifficultySettings != null ? DifficultySettings.Dehydrate() : null;
            save.ConstantOverrides = ConstantOverrides != null ? ConstantOverrides.Dehydrate() : null;
            save.SimGameContext = Context;
            save.Heraldry = Player1sMercUnitHeraldryDef;
            save.ActiveContractName = SelectedContract != null ? SelectedContract.Name : string.Empty;
            // Mechs go into the reference table by bay, so that a work order's mech and its bay's mech stay one object.
            references.AddItemDictionary("ActiveMechs", ActiveMechs);
            references.AddItemDictionary("ReadyingMechs", ReadyingMechs);
            // Each system's hiring hall, and the contracts that the current system offers.
            foreach (StarSystem system in StarSystems)
            {
                references.AddItemList("AvailablePilots." + system.ID, system.AvailablePilots);
            }
            // The selected contract is left out of the offered list. Each remaining contract
            // writes its own references before the list is stored.
            List<Contract> offered = CurSystem.SystemContracts.Where(contract => contract != SelectedContract).ToList();
            offered.ForEach(contract => contract.Dehydrate(references));
            references.AddItemList("SystemContracts", offered);
            save.MechLabQueue = new List<WorkOrderEntry>(MechLabQueue);
            save.MedBayQueue = MedBayQueue;
            // Work orders are written after the mechs are in the table. Each order's sub-orders
            // follow it recursively, and the med bay goes in as a one-item list.
            DehydrateWorkOrders(save, save.MechLabQueue);
            DehydrateWorkOrders(save, new List<WorkOrderEntry> { MedBayQueue });
            save.CompanyEventTracker = CompanyEventTracker;
            save.MechWarriorEventTracker = MechWarriorEventTracker;
            save.DeadEventTracker = DeadEventTracker;
            // Company, MechWarrior and Dead trackers are stored, and each then writes its own
            // state into the save.
            foreach (SimGameEventTracker tracker in new[] { CompanyEventTracker, MechWarriorEventTracker, DeadEventTracker })
            {
                tracker.Dehydrate(save);
            }
            // Offered and running flashpoints; the running one is named by its GUID.
            save.AvailableFlashpointList = new List<Flashpoint>(FlashpointPool);
            foreach (Flashpoint flashpoint in save.AvailableFlashpointList)
            {
                flashpoint.Dehydrate(references);
            }
            // Null when no flashpoint runs. RehydrateFrom matches this GUID against the restored
            // pool.
            save.ActiveFlashpoint = ActiveFlashpoint != null ? ActiveFlashpoint.GUID : null;
        }

        /// <summary>
        /// Each order writes its parent, sub-orders and their objects into the save's reference table.
        /// </summary>
        private static void DehydrateWorkOrders(SimGameSave save, List<WorkOrderEntry> orders)
        {
            foreach (WorkOrderEntry order in orders)
            {
                order.Dehydrate(save);
                // Depth-first: a parent writes itself before its children, and the recursion ends
                // at orders whose sub-entries are empty.
                DehydrateWorkOrders(save, order.SubEntries);
            }
        }

        /// <summary>
        /// Mirrors DehydrateWorkOrders in the same parent-then-children order, so each order is
        /// restored before its sub-orders.
        /// </summary>
        private static void HydrateWorkOrders(SimGameSave save, List<WorkOrderEntry> orders)
        {
            foreach (WorkOrderEntry order in orders)
            {
                order.Hydrate(save);
                HydrateWorkOrders(save, order.SubEntries);
            }
        }

        /// <summary>
        /// Rebuilds the campaign from a save and publishes SimGameHeadless when done.
        /// </summary>
        public void InitFromSave(GameInstance game, GameInstanceSave gameSave)
        {
            SimGameSave save = gameSave.SimGameSave;
            BattleTechGame = game;
            // The context, mode, constants, overrides and difficulty are set up before any data
            // loads. Overrides and difficulty are first initialised against this state, then given
            // the saved values when there are any.
            Context = new SimGameContext(game.GlobalGameContext);
            SimGameMode = save.SimGameMode;
            InstanceGUID = save.InstanceGUID;
            IsIronmanCampaign = save.IsIronmanCampaign;
            Constants = SimGameConstants.GetInstance(game);
            ConstantOverrides = new SimGameConstantOverride();
            ConstantOverrides.Initialize(this);
            if (save.ConstantOverrides != null) ConstantOverrides.Rehydrate(save.ConstantOverrides);
            DifficultySettings = new SimGameDifficulty();
            DifficultySettings.SetSimState(this);
            if (save.DifficultySettings != null) DifficultySettings.Rehydrate(save.DifficultySettings);
            CreateManagers();
            // The rest waits until campaign data has loaded, because RehydrateFrom resolves
            // pilots, mechs, contracts and flashpoints through the data manager.
            LoadCampaignData(() => RehydrateFrom(save));
        }

        private void RehydrateFrom(SimGameSave save)
        {
            // InitCompany runs first, so saved stats and tags replace its fresh ones when present.
            // Star systems are built next, before the current system is looked up by name.
            InitCompany();
            if (save.CompanyStats != null) CompanyStats = save.CompanyStats;
            if (save.CompanyTags != null) CompanyTags = save.CompanyTags;
            InitStarSystems();
            DaysPassed = save.Day;
            DayRemainingInQuarter = save.DaysRemainingInQuarter;
            uidCount = save.UIDCount;
            CurDropship = save.CurDropship;
            ProRatedRefund = save.ProRatedRefund;
            // CopyInto clears each list before filling it, so loading twice does not stack
            // entries, and a list missing from the save leaves the target empty.
            CopyInto(UsedRoninIDs, save.UsedRoninIDs);
            CopyInto(VisitedStarSystems, save.VisitedStarSystems);
            CopyInto(AlliedFactions, save.AlliedFactions);
            CopyInto(PurchasedArgoUpgrades, save.PurchasedShipUpgrades);
            CopyInto(CompletedFlashpoints, save.CompletedFlashpoints);
            CopyInto(ConsumedMilestones, save.ConsumedMilestones);
            CopyInto(MapDiscardPile, save.MapDiscardPile);
            CopyInto(ContractDiscardPile, save.ContractDiscardPile);
            CopyInto(pilotGenCallsignDiscardPile, save.PilotGenCallsignDiscardPile);
            CopyInto(pilotGenVoiceDiscardPile, save.PilotGenVoiceDiscardPile);
            CopyInto(pilotGenPortraitDiscardPile, save.PilotGenPortraitDiscardPile);
            CopyInto(displayedFactions, save.DisplayedFactions);
            // These four lists are appended to whatever they already hold.
            if (save.TempResultTracker != null) TemporaryResultTracker.AddRange(save.TempResultTracker);
            if (save.GlobalContracts != null) GlobalContracts.AddRange(save.GlobalContracts);
            WeightedList<Pilot> roster = save.PilotRoster.GetList("PilotRoster");
            if (roster != null) PilotRoster.AddRange(roster.ToList());
            WeightedList<Pilot> graveyard = save.Graveyard.GetList("Graveyard");
            if (graveyard != null) Graveyard.AddRange(graveyard.ToList());
            SerializableReferenceContainer references = save.GlobalReferences;
            // Every MechDef in the reference table is hydrated and bound to this game's data
            // before the bay dictionaries are read, so the bays receive finished mechs.
            references.OperateOnAllSourceObjects<MechDef>(mech =>
            {
                mech.Hydrate(references);
                mech.InitFromSave(DataManager);
            });
            // Bay numbers are kept as saved, and an entry already at the same bay is overwritten.
            foreach (KeyValuePair<int, MechDef> bay in references.GetItemDictionary<int, MechDef>("ActiveMechs")) ActiveMechs[bay.Key] = bay.Value;
            foreach (KeyValuePair<int, MechDef> bay in references.GetItemDictionary<int, MechDef>("ReadyingMechs")) ReadyingMechs[bay.Key] = bay.Value;
            if (save.MechLabQueue != null)
            {
                // Orders are hydrated before they join the queue.
                HydrateWorkOrders(save, save.MechLabQueue);
                MechLabQueue.AddRange(save.MechLabQueue);
            }
            if (save.MedBayQueue != null)
            {
                HydrateWorkOrders(save, new List<WorkOrderEntry> { save.MedBayQueue });
                MedBayQueue = save.MedBayQueue;
            }
            // A tracker absent from the save leaves the one already built in place.
            CompanyEventTracker = HydrateTracker(save, save.CompanyEventTracker) ?? CompanyEventTracker;
            MechWarriorEventTracker = HydrateTracker(save, save.MechWarriorEventTracker) ?? MechWarriorEventTracker;
            DeadEventTracker = HydrateTracker(save, save.DeadEventTracker) ?? DeadEventTracker;
            if (save.AvailableFlashpointList != null)
            {
                foreach (Flashpoint flashpoint in save.AvailableFlashpointList)
                {
                    if (flashpoint == null) continue;
                    // Its def, milestone set, cast and reward collection were requested with the save's resources.
                    flashpoint.Rehydrate(this, references);
                    FlashpointPool.Add(flashpoint);
                    // The active flashpoint is found by GUID within the saved pool, so a GUID not
                    // in the pool never becomes active.
                    if (!string.IsNullOrEmpty(save.ActiveFlashpoint) && flashpoint.GUID == save.ActiveFlashpoint)
                    {
                        SetActiveFlashpoint(flashpoint);
                    }
                }
            }
            BuildAbilityTree();
            ApplyArgoUpgrades();
            StarSystem system;
            // The current system is matched by name. An unmatched or missing name leaves it as it
            // was, and with no current system the contract restore below is skipped.
            if (save.CurrentSystemName != null)
            {
                system = StarSystems.FirstOrDefault(s => s.Name == save.CurrentSystemName);
                if (system != null) SetCurrentSystem(system, true, false);
            }
            foreach (StarSystem hall in StarSystems.Where(s => references.HasItemList("AvailablePilots." + s.ID)))
            {
                hall.AvailablePilots.Clear();
                // Each saved hiring-hall pilot is replaced by the loaded def with the same id when
                // one exists. Pilots with unknown ids stay as saved.
                hall.AvailablePilots.AddRange(references.GetItemList<PilotDef>("AvailablePilots." + hall.ID).Select(d => DataManager.PilotDefs.Exists(d.Description.Id) ? DataManager.PilotDefs.Get(d.Description.Id) : d));
            }
            if (CurSystem != null && references.HasItemList("SystemContracts"))
            {
                foreach (Contract contract in references.GetItemList<Contract>("SystemContracts"))
                {
                    // Its override is loaded again by its id; the system's context and its difficulty set it up.
                    contract.Hydrate(Context);
                    // SetFinalDifficulty is given the contract's own saved difficulty.
                    contract.SetFinalDifficulty(contract.Difficulty);
                    CurSystem.SystemContracts.Add(contract);
                }
            }
            TravelState = (SimGameTravelStatus)save.TravelStatus;
            travelIndex = save.TravelIndex;
            if (save.ActiveTravelPath != null && Starmap == null)
            {
                travelPath = null;
            }
            Commander = save.MetaDataCommander;
            // Its def takes the game's data back: the portrait preset that the save names, its abilities.
            Commander?.SimGameInitFromSave();
            if (save.Heraldry != null)
            {
                // The saved heraldry resolves its logo and colours through this game's data.
                Player1sMercUnitHeraldryDef = save.Heraldry;
                Player1sMercUnitHeraldryDef.DataManager = DataManager;
                Player1sMercUnitHeraldryDef.Refresh();
            }
            // The init report is published before SimGameHeadless.
            MessageCenter.PublishMessage(new ReportSimGameInitMessage(true));
            MessageCenter.PublishMessage(new SimGameHeadless(true));
        }

        /// <summary>
        /// Returns null when the save had no tracker, and the callers then keep their existing
        /// tracker through ??.
        /// </summary>
        private SimGameEventTracker HydrateTracker(SimGameSave save, SimGameEventTracker tracker)
        {
            if (tracker != null)
            {
                tracker.Hydrate(this, save);
            }
            return tracker;
        }

        /// <summary>
        /// Replaces the contents in place, so every holder of the target list sees the restored
        /// values.
        /// </summary>
        private static void CopyInto(List<string> target, List<string> source)
        {
            target.Clear();
            if (source != null)
            {
                target.AddRange(source);
            }
        }

        public void LoadNextScene()
        {
            SetTimeMoving(false, false);
        }

        // ---------------------------------------------------------------- notifications

        /// <summary>
        /// The campaign's outcome screen in the given mode, with the texts given (others as its description has them);
        /// onComplete runs when the screen closes. The screen shows its out-of-funds mode once it has loaded its
        /// descriptions, so another mode is set after that.
        /// </summary>
        public void ShowCampaignOutcome(SGCampaignOutcomeScreen.ScreenMode mode, string title, string body, string additional, Action onComplete)
        {
            SGCampaignOutcomeScreen screen = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGCampaignOutcomeScreen>();
            if (onComplete != null) screen.AddOnPooledAction(onComplete);
            // The coroutine is started on the screen itself, so it waits for data on that screen's
            // object.
            screen.StartCoroutine(SetCampaignOutcome(screen, mode, title, body, additional));
        }

        private System.Collections.IEnumerator SetCampaignOutcome(SGCampaignOutcomeScreen screen, SGCampaignOutcomeScreen.ScreenMode mode, string title, string body, string additional)
        {
            // yield return null checks again on the next frame, and the mode and texts are set
            // only once loading ends.
            while (DataManager.IsLoading)
            {
                yield return null;
            }
            screen.SetMode(mode);
            // A null text is skipped, leaving the one from the screen's description.
            if (title != null) screen.SetTitle(title);
            if (body != null) screen.SetDescription(body);
            if (additional != null) screen.SetAdditionalMessaging(additional);
        }

        /// <summary>The campaign is lost: the outcome screen shows the company out of funds.</summary>
        public void ShowOutOfFundsOutcome()
        {
            // The failure is marked before the screen is created, and no mode is set, so the
            // screen keeps the out-of-funds mode it shows on load.
            MarkCampaignFailed();
            LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGCampaignOutcomeScreen>();
        }

        public void ShowDifficultMissionPopup()
        {
            // A fixed title and message with a crew portrait and a single OK button.
            PauseNotification.Show("Difficult Mission", "This contract is well above your lance's strength.", GetCrewPortrait(SimGameCrew.Crew_Darius), string.Empty, true, null, "OK", null, null);
        }

        public void ShowDifficultIronmanMissionPopup()
        {
            ShowDifficultMissionPopup();
        }

        /// <summary>
        /// Each of these runs onComplete at once, when one is given, without showing anything.
        /// </summary>
        public void ShowHeavyMetalLootPopup(Action onComplete) { if (onComplete != null) onComplete(); }
        public void ShowHeavyMetalNewMechPopup(Action onComplete) { if (onComplete != null) onComplete(); }
        public void ShowNewStarmapTechNotification(Action onComplete) { if (onComplete != null) onComplete(); }
        public void CheckForNewStarmapTechNotification() { }
    }
}
