/*
 * Decides when a simulation-game event fires and which event it is. A tracker is set up either by
 * Init, for random events drawn from the metadata database by scope and type, or by
 * InitForcedEvent, for one predefined event gated by a day window. Each AttemptEvent call rolls
 * against the tracker's chance. A success either fills the context for the predefined event or
 * picks a weighted random event that passes its requirement checks, then hands it to the
 * SimGameState. OnOptionSelected later applies the chosen option's results to context objects. The
 * SimGameState reference and the resolved event and pilot are not serialized, so Dehydrate must
 * run before saving and Hydrate after loading.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;

namespace BattleTech
{
  /// <summary>
  /// Fields marked SerializableMember are written to the save; the NonSerialized ones (sim,
  /// predefined pilot and event, report entries) are null after loading until Hydrate rebuilds
  /// them.
  /// </summary>
  [SerializableContract("SimGameEventTracker")]
  public class SimGameEventTracker : IGuid
  {
    [JsonIgnore]
    [NonSerialized]
    private static readonly ILog log = Logger.GetLogger("SimGame.Events", LogLevel.Warning);
    [SerializableMember(SerializationTarget.All)]
    private string guid;
    /// <summary>
    /// Current chance on the same 0–100 scale as the roll in AttemptEvent; a roll at or below it
    /// succeeds.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private float eventChance;
    /// <summary>
    /// Value eventChance returns to on every reset, that is, after each successful event and at
    /// initialisation.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private float baseProbability;
    /// <summary>
    /// Added to eventChance after each failed roll when the day timer is off, so the odds climb
    /// until an event fires.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private float chanceIncrement;
    [SerializableMember(SerializationTarget.All)]
    private SimGameEventDef.SimEventType eventType;
    /// <summary>
    /// Scopes passed to the metadata query in GetRandomEvent; Init and InitForcedEvent always
    /// replace it with a non-null list.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private List<EventScope> validScopes;
    [NonSerialized]
    private SimGameState sim;
    /// <summary>
    /// Saved through the save's GlobalReferences under the key "preDefinedPilot" rather than as a
    /// field, so the same Pilot instance is shared with the rest of the save.
    /// </summary>
    [NonSerialized]
    private Pilot predefinedPilot;
    [NonSerialized]
    private SimGameEventDef predefinedEvent;
    [SerializableMember(SerializationTarget.All)]
    private string predefinedEventID;
    /// <summary>
    /// Pilot GUIDs, matched against PilotRoster by GetPredefinedPilotFromID;
    /// DEBUG_SetAdditionalObjectsForPredefinedEvent may overwrite them with freshly chosen pilots.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private string predefinedSecondaryPilotID;
    [SerializableMember(SerializationTarget.All)]
    private string predefinedTertiaryPilotID;
    [NonSerialized]
    private SimGameReport.ReportEntry VerboseEntry;
    [NonSerialized]
    private SimGameReport.ReportEntry CriticalEntry;
    /// <summary>
    /// IDs of random events already picked in the current cycle; GetRandomEvent avoids them until
    /// every eligible event is in the list, then clears it.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private List<string> discardList = new List<string>();
    /// <summary>
    /// IDs of one-time events, added by MarkEventActive; GetRandomEvent never offers these again.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private List<string> usedOneTimeEvents = new List<string>();
    /// <summary>
    /// Set only by InitForcedEvent; switches CheckRoll from the climbing-chance rule to the
    /// minimumDays/maximumDays window.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private bool useDayTimer;
    /// <summary>
    /// Incremented once per CheckRoll call while the day timer is on, so it counts attempts rather
    /// than calendar days.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private int daysElapsed;
    [SerializableMember(SerializationTarget.All)]
    private int minimumDays;
    [SerializableMember(SerializationTarget.All)]
    private int maximumDays;

    public SimGameEventTracker()
    {
    }

    public float EventChance
    {
      get
      {
        return this.eventChance;
      }
    }

    public string GUID
    {
      get
      {
        return this.guid;
      }
    }

    /// <summary>
    /// Must run before the tracker is serialized, since predefinedEvent and predefinedPilot are
    /// NonSerialized and survive only through the ID and the global reference written here.
    /// </summary>
    public void Dehydrate(BattleTech.Save.SimGameSave simGameSave)
    {
      if (this.predefinedEvent != null)
      {
        this.predefinedEventID = this.predefinedEvent.Description.Id;
      }
      else
      {
        this.predefinedEventID = null;
      }
      // The key string must match the one read in Hydrate, or the pilot comes back as null.
      simGameSave.GlobalReferences.AddItem<Pilot>(this, "preDefinedPilot", this.predefinedPilot);
    }

    /// <summary>
    /// Counterpart of Dehydrate; sim is set first because the event lookup below reads
    /// sim.DataManager.
    /// </summary>
    public void Hydrate(SimGameState simGameState, BattleTech.Save.SimGameSave simGameSave)
    {
      this.sim = simGameState;
      // An ID missing from the loaded data leaves predefinedEvent null, so the tracker's next
      // successful roll plays a random event instead.
      if (!string.IsNullOrEmpty(this.predefinedEventID) && ((IDataItemStore<string>) this.sim.DataManager.SimGameEventDefs).Exists(this.predefinedEventID))
      {
        this.predefinedEvent = this.sim.DataManager.SimGameEventDefs.Get(this.predefinedEventID);
      }
      else
      {
        this.predefinedEvent = null;
      }
      this.predefinedPilot = simGameSave.GlobalReferences.GetItem<Pilot>(this, "preDefinedPilot");
    }

    /// <summary>
    /// Maps an event scope to the key under which its object sits in sim.Context; scopes with no
    /// key here (for example AllMechs and AllMechWarriors) throw, so callers must handle those
    /// before calling.
    /// </summary>
    private static GameContextObjectTagEnum EventScopeToTag(EventScope scope)
    {
      switch (scope)
      {
        case EventScope.Commander:
          return GameContextObjectTagEnum.Commander;
        case EventScope.Mech:
          return GameContextObjectTagEnum.TargetUnit;
        case EventScope.MechWarrior:
          return GameContextObjectTagEnum.TargetMechWarrior;
        case EventScope.Company:
          return GameContextObjectTagEnum.Company;
        case EventScope.StarSystem:
          return GameContextObjectTagEnum.TargetStarSystem;
        case EventScope.SecondaryMech:
          return GameContextObjectTagEnum.SecondaryUnit;
        case EventScope.TertiaryMechWarrior:
          return GameContextObjectTagEnum.TertiaryMechWarrior;
        case EventScope.SecondaryMechWarrior:
          return GameContextObjectTagEnum.SecondaryMechWarrior;
        case EventScope.RandomMech:
          return GameContextObjectTagEnum.RandomUnit;
        case EventScope.DeadMechWarrior:
          return GameContextObjectTagEnum.DeadMechWarrior;
        case EventScope.Flashpoint:
          return GameContextObjectTagEnum.TargetFlashpoint;
        default:
          throw new Exception("Unknown event scope: " + scope);
      }
    }

    /// <summary>
    /// A null or empty array leaves the current list as it is rather than clearing it.
    /// </summary>
    public void SetValidScopes(EventScope[] scopeList)
    {
      if (scopeList == null || scopeList.Length == 0)
        return;
      this.validScopes = new List<EventScope>();
      this.validScopes.AddRange(scopeList);
    }

    /// <summary>
    /// Sets up a random-event tracker; the day timer is not touched here, so a fresh tracker rolls
    /// with the climbing chance.
    /// </summary>
    public void Init(EventScope[] scopeList, float _baseProbability, float _chanceIncrement, SimGameEventDef.SimEventType _eventType, SimGameState simGame)
    {
      this.validScopes = new List<EventScope>();
      // A null scope list leaves an empty list, and then GetRandomEvent queries with no scopes.
      if (scopeList != null)
        this.validScopes.AddRange(scopeList);
      this.baseProbability = _baseProbability;
      this.chanceIncrement = _chanceIncrement;
      this.eventType = _eventType;
      this.sim = simGame;
      this.FullReset();
    }

    /// <summary>
    /// Sets up a tracker that plays one predefined event; chanceIncrement is not set, and with the
    /// day timer on CheckRoll never adds it anyway.
    /// </summary>
    public void InitForcedEvent(EventScope _scope, int minWaitDays, int maxWaitDays, int probability, SimGameEventDef _predefinedEvent, Pilot _predefinedPilot, SimGameState simGame, string _secondaryMechwarriorID = null, string _tertiaryMechWarriorID = null)
    {
      this.validScopes = new List<EventScope>();
      this.validScopes.Add(_scope);
      this.sim = simGame;
      this.predefinedPilot = _predefinedPilot;
      this.predefinedEvent = _predefinedEvent;
      this.minimumDays = minWaitDays;
      this.maximumDays = maxWaitDays;
      // The integer percentage becomes the float base chance, for example 25 means a roll of 25.0
      // or less succeeds.
      this.baseProbability = probability;
      this.useDayTimer = true;
      this.predefinedSecondaryPilotID = _secondaryMechwarriorID;
      this.predefinedTertiaryPilotID = _tertiaryMechWarriorID;
      this.FullReset();
    }

    public void ResetEventProbability()
    {
      this.eventChance = this.baseProbability;
    }

    public void FullReset()
    {
      this.ResetEventProbability();
    }

    /// <summary>
    /// Bypasses CheckRoll entirely, so neither the chance nor daysElapsed changes before the event
    /// fires; a roll of 0 is passed only for the log text.
    /// </summary>
    public bool ForceDebugEvent()
    {
      if (!DebugBridge.TestToolsEnabled)
        return false;
      return this.OnSuccessfulEventRoll(0.0f);
    }

    public bool AttemptEvent(bool incrementOnFailure = true)
    {
      // The roll and eventChance share a 0–100 scale.
      float randomRoll = this.sim.NetworkRandom.Float(0.0f, 100f);
      // A failed roll may raise eventChance or advance daysElapsed inside CheckRoll, so each call
      // has a lasting effect even when it returns false.
      if (!this.CheckRoll(incrementOnFailure, randomRoll))
        return false;
      return this.OnSuccessfulEventRoll(randomRoll);
    }

    /// <summary>
    /// Returns true on every path, including ones where nothing is activated, so callers cannot
    /// tell from the result alone whether an event played.
    /// </summary>
    private bool OnSuccessfulEventRoll(float randomRoll)
    {
      this.StartEventRecord();
      this.RecordLog(string.Format("Activated on a roll of {0} against {1}", randomRoll, this.eventChance), SimGameLogLevel.CRITICAL);
      // Runs before any event is chosen or activated, on every branch.
      this.sim.SetSystemOwnerReputation();
      if (this.predefinedEvent != null)
      {
        // A predefined pilot who is no longer in PilotRoster ends the attempt early: no event is
        // activated and eventChance is not reset.
        if (this.predefinedPilot != null)
        {
          if (!this.sim.PilotRoster.Contains(this.predefinedPilot))
            return true;
        }
        else if (this.sim.PilotRoster.Count > 0)
        {
          // The drawn pilot is kept in the field, so later successes of this tracker reuse the
          // same pilot.
          this.predefinedPilot = this.sim.PilotRoster.GetNext<Pilot>(true);
        }
        else
        {
          // Only MechWarrior-scoped predefined events need a pilot; other scopes continue with a
          // null pilot.
          if (this.predefinedEvent.Scope == EventScope.MechWarrior)
          {
            SimGameEventTracker.log.LogError(string.Format("Unable to play event {0} with an empty roster.", this.predefinedEvent.Description.Id));
            this.ResetEventProbability();
            return true;
          }
          SimGameEventTracker.log.Log(string.Format("Playing predefined event {0} with an empty roster.", this.predefinedEvent.Description.Id));
        }

        // The event is activated only when SetPredefinedContext could fill every additional
        // object; otherwise the chance is still reset below.
        if (this.SetPredefinedContext())
          this.ActivateEvent(this.predefinedEvent, this.predefinedPilot);
        else
          SimGameEventTracker.log.LogError("Unable to fill context of predefined event: " + this.predefinedEvent.Description.Id);
      }
      else
        this.ActivateRandomEvent();
      this.ResetEventProbability();
      return true;
    }

    /// <summary>
    /// With the day timer, for example minimumDays 3 and maximumDays 7: calls 1 and 2 always fail,
    /// calls 3 to 6 pass only when the roll is at or below eventChance, and from call 7 on every
    /// roll passes.
    /// </summary>
    private bool CheckRoll(bool incrementOnFailure, float randomRoll)
    {
      if (this.useDayTimer)
      {
        ++this.daysElapsed;
        if (this.daysElapsed < this.minimumDays)
          return false;
        if (this.daysElapsed < this.maximumDays && (double) randomRoll > this.eventChance)
          return false;
      }
      else if ((double) randomRoll > this.eventChance)
      {
        // Without the day timer and with base 5 and increment 2, rolls of 40 then 60 raise the
        // chance to 7 then 9; a success later resets it to 5.
        if (incrementOnFailure)
          this.eventChance += this.chanceIncrement;
        return false;
      }
      return true;
    }

    private void StartEventRecord()
    {
    }

    public void RecordLog(string txt, SimGameLogLevel level = SimGameLogLevel.VERBOSE)
    {
    }

    private void EndEventRecord()
    {
    }

    private void PushRecord(string s)
    {
    }

    private void PopRecord()
    {
    }

    /// <summary>
    /// Levels from CRITICAL upward get the critical entry; every lower level gets the verbose one.
    /// </summary>
    public SimGameReport.ReportEntry GetReportEntry(SimGameLogLevel level = SimGameLogLevel.VERBOSE)
    {
      if (level >= SimGameLogLevel.CRITICAL)
        return this.CriticalEntry;
      return this.VerboseEntry;
    }

    /// <summary>
    /// Returns null when nothing qualifies; on success the chosen ID is appended to discardList, so
    /// the caller does not need to track repeats.
    /// </summary>
    private SimGameEventTracker.PotentialEvent GetRandomEvent()
    {
      List<EventDef_MDD> eventDefs = null;
      // validScopes must be non-null here, which Init or InitForcedEvent ensures.
      eventDefs = MetadataDatabase.Instance.GetPublishedQualifyingEventDefs(this.validScopes.ToArray(), this.eventType);

      if (eventDefs == null || eventDefs.Count <= 0)
        return null;
      this.RecordLog("Potential Events: " + eventDefs.Count);
      WeightedList<SimGameEventTracker.PotentialEvent> weightedList = new WeightedList<SimGameEventTracker.PotentialEvent>(WeightedListType.WeightedRandom, null, null, 0);
      List<string> stringList = new List<string>();
      foreach (EventDef_MDD eventDef in eventDefs)
      {
        List<TagSet> tags = new List<TagSet>();

        EventScope scope = eventDef.EventScopeEntry.EventScope;
        
        // Dead-pilot events are skipped while the graveyard is empty, and so are definitions the
        // DataManager does not hold.
        if ((scope != EventScope.DeadMechWarrior || this.sim.Graveyard.Count >= 1) && ((IDataItemStore<string>) this.sim.DataManager.SimGameEventDefs).Exists(eventDef.EventDefID))
        {
          SimGameEventDef simGameEventDef = this.sim.DataManager.SimGameEventDefs.Get(eventDef.EventDefID);
          if (!simGameEventDef.OneTimeEvent || !this.usedOneTimeEvents.Contains(simGameEventDef.Description.Id))
          {
            // Only Company and Commander seed the tag list here; IsEventValid refills it with
            // pilot tags for MechWarrior and DeadMechWarrior, and for any other scope it finds no
            // targets and rejects the event.
            switch (scope)
            {
              case EventScope.Company:
                tags.Add(this.sim.CompanyTags);
                break;
              case EventScope.Commander:
                tags.Add(this.sim.CommanderTags);
                break;
            }

            SimGameEventTracker.PotentialEvent goodEvent = null;
            if (this.IsEventValid(scope, eventDef, tags, out goodEvent))
            {
              // weightedList and stringList are filled together, so index i refers to the same
              // event in both; the removal loop below depends on that.
              weightedList.Add(goodEvent, goodEvent.Def.Weight);
              stringList.Add(goodEvent.Def.Description.Id);
            }
          }
        }
      }
      List<SimGameEventTracker.PotentialEvent> potentialEventList = new List<SimGameEventTracker.PotentialEvent>();
      // Walking backwards keeps the lower indices valid while entries are removed from both lists
      // at the same index.
      for (int index = stringList.Count - 1; index >= 0; --index)
      {
        if (this.discardList.Contains(stringList[index]))
        {
          potentialEventList.Add(weightedList[index]);
          weightedList.RemoveAt(index);
          stringList.RemoveAt(index);
        }
      }
      // When every eligible event has already been discarded, the cycle restarts: the discard list
      // is cleared and all of them become candidates again. Example: eligible A, B, C with discard
      // {A, B} picks C; on the next call all three are discarded, so the list is cleared and one
      // of A, B, C is picked.
      if (weightedList.Count < 1 && potentialEventList.Count > 0)
      {
        this.discardList.Clear();
        foreach (SimGameEventTracker.PotentialEvent potentialEvent in potentialEventList)
          weightedList.Add(potentialEvent, potentialEvent.Def.Weight);
      }
      if (weightedList.Count <= 0)
        return null;
      SimGameEventTracker.PotentialEvent next = weightedList.GetNext<SimGameEventTracker.PotentialEvent>(true);
      this.discardList.Add(next.Def.Description.Id);
      return next;
    }

    /// <summary>
    /// Tries each target for the scope in turn and stops at the first one whose tags and stats meet
    /// the event's requirements and for which every additional object can be filled; goodEvent
    /// carries the chosen pilot and objects. reqList is the caller's list and is cleared and
    /// refilled per pilot.
    /// </summary>
    private bool IsEventValid(EventScope scope, EventDef_MDD evt, List<TagSet> reqList, out SimGameEventTracker.PotentialEvent goodEvent)
    {
      goodEvent = null;
      int targetCount = 0;
      // Number of targets to try: 1 for Company or Commander, one per living pilot for MechWarrior, one per
      // dead pilot for DeadMechWarrior.
      switch (scope)
      {
        case EventScope.Commander:
        case EventScope.Company:
          targetCount = 1;
          break;
        case EventScope.MechWarrior:
          targetCount = this.sim.PilotRoster.Count;
          break;
        case EventScope.DeadMechWarrior:
          targetCount = this.sim.Graveyard.Count;
          break;
      }

      for (int targetIndex = 0; targetIndex < targetCount; ++targetIndex)
      {
        Pilot pilot = null;
        if (scope == EventScope.MechWarrior)
        {
          pilot = this.sim.PilotRoster.GetNext<Pilot>(true);
          // Pilots with a timeout still running are never the event's target.
          if (pilot.pilotDef.TimeoutRemaining > 0)
            continue;
          reqList.Clear();
          reqList.Add(pilot.pilotDef.PilotTags);
          this.PushRecord(string.Format("Event For {0}", pilot.Callsign));
        }
        else if (scope == EventScope.DeadMechWarrior)
        {
          pilot = this.sim.Graveyard.GetNext<Pilot>(true);
          reqList.Clear();
          reqList.Add(pilot.pilotDef.PilotTags);
        }

        for (int reqIndex = 0; reqIndex < reqList.Count; ++reqIndex)
        {
          TagSet reqTags = reqList[reqIndex];

          this.RecordLog("Attempting Event: " + evt.EventDefID, SimGameLogLevel.VERBOSE);
          if (!((IDataItemStore<string>) this.sim.DataManager.SimGameEventDefs).Exists(evt.EventDefID))
          {
            SimGameEventTracker.log.LogError(string.Format("Event {0} cannot be found in manifest. Skipping.", evt.EventDefID));
          }
          else
          {
            SimGameEventDef simGameEventDef = this.sim.DataManager.SimGameEventDefs.Get(evt.EventDefID);

            // The candidate pilot is stored in the context before stats are fetched and
            // requirements checked, and it stays there after this method returns whether or not
            // the event qualified.
            if (scope == EventScope.MechWarrior)
              this.sim.Context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, pilot);
            StatCollection stats = this.sim.GetStatsByScope(scope);
            this.PushRecord(evt.EventDefID);
            if (SimGameState.MeetsRequirements(simGameEventDef.Requirements, reqTags, stats, this.VerboseEntry))
            {
              this.RecordLog("Passed!", SimGameLogLevel.VERBOSE);
            }
            else
            {
              this.RecordLog("Failed!", SimGameLogLevel.VERBOSE);
              this.PopRecord();
              this.PopRecord();
              continue;
            }
            this.PopRecord();
            this.RecordLog("Testing for additional requirements", SimGameLogLevel.VERBOSE);
            this.PushRecord(simGameEventDef.Description.Id);
            bool meetsAdditionalRequirements = true;
            if (simGameEventDef.AdditionalRequirements != null)
            {
              this.RecordLog("Has additional reqs.", SimGameLogLevel.VERBOSE);
              // The first failing additional requirement rejects this target; each requirement is
              // checked against the tags and stats of its own scope rather than the target's.
              foreach (RequirementDef requirementDef in simGameEventDef.AdditionalRequirements)
              {
                TagSet tags = this.sim.GetTagsByScope(requirementDef.Scope);
                StatCollection requirementStats = this.sim.GetStatsByScope(requirementDef.Scope);
                if (!SimGameState.MeetsRequirements(requirementDef, tags, requirementStats, this.VerboseEntry))
                {
                  meetsAdditionalRequirements = false;
                  break;
                }
                if (!meetsAdditionalRequirements)
                {
                  break;
                }
              }
            }
            if (!meetsAdditionalRequirements)
            {
              this.RecordLog("Failed additional req check.", SimGameLogLevel.VERBOSE);
              this.PopRecord();
            }
            else
            {
              this.PopRecord();
              this.RecordLog(string.Format("Selected final event: {0}. Attempting to fetch additional objects.", simGameEventDef.Description.Id), SimGameLogLevel.CRITICAL);
              if (simGameEventDef.AdditionalObjects != null && simGameEventDef.AdditionalObjects.Length != 0)
                this.RecordLog("Event has additional objects.", SimGameLogLevel.VERBOSE);


              goodEvent = new SimGameEventTracker.PotentialEvent(simGameEventDef, pilot);
              if (simGameEventDef.AdditionalObjects != null)
              {
                foreach (SimGameEventObject addObj in simGameEventDef.AdditionalObjects)
                {
                  List<MechDef> mechDefList = new List<MechDef>();
                  List<Pilot> pilotList = new List<Pilot>();
                  List<TagSet> tagList = new List<TagSet>();
                  List<StatCollection> statCollectionList = new List<StatCollection>();
                  this.PushRecord("Additional Object");
                  this.RecordLog("Object Scope: " + addObj.Scope, SimGameLogLevel.VERBOSE);
                  switch (addObj.Scope)
                  {
                    case EventScope.SecondaryMech:
                      mechDefList.AddRange(this.sim.ActiveMechs.Values);
                      // Shuffling, then taking the first match below, picks a random mech among
                      // those that meet the object's requirements.
                      Utilities.Shuffle<MechDef>(mechDefList);
                      using (List<MechDef>.Enumerator enumerator = mechDefList.GetEnumerator())
                      {
                        while (enumerator.MoveNext())
                        {
                          MechDef current = enumerator.Current;
                          tagList.Add(current.MechTags);
                          statCollectionList.Add(current.Stats);
                        }
                        break;
                      }

                    case EventScope.SecondaryMechWarrior:
                    case EventScope.TertiaryMechWarrior:
                      // Candidates exclude pilots on timeout, the event's main pilot, and
                      // whichever of the secondary or tertiary pilot is already chosen, so one
                      // pilot never fills two roles.
                      foreach (Pilot candidatePilot in this.sim.PilotRoster)
                      {
                        if (candidatePilot.pilotDef.TimeoutRemaining > 0)
                        {
                          this.PopRecord();
                        }
                        else if (pilot != null && candidatePilot.GUID == pilot.GUID)
                        {
                          this.PopRecord();
                        }
                        else if (addObj.Scope == EventScope.SecondaryMechWarrior && goodEvent.TertiaryPilot != null && candidatePilot.GUID == goodEvent.TertiaryPilot.GUID)
                        {
                          this.PopRecord();
                        }
                        else if (addObj.Scope == EventScope.TertiaryMechWarrior && goodEvent.SecondaryPilot != null && candidatePilot.GUID == goodEvent.SecondaryPilot.GUID)
                        {
                          this.PopRecord();
                        }
                        else
                          pilotList.Add(candidatePilot);
                      }
                      Utilities.Shuffle<Pilot>(pilotList);
                      foreach (Pilot candidatePilot in pilotList)
                      {
                        tagList.Add(candidatePilot.pilotDef.PilotTags);
                        statCollectionList.Add(candidatePilot.StatCollection);
                      }
                      break;
                  }
                  int chosenIndex = -1;
                  for (int candidateIndex = 0; candidateIndex < tagList.Count; ++candidateIndex)
                  {
                    if (SimGameState.MeetsRequirements(addObj.Requirements, tagList[candidateIndex], statCollectionList[candidateIndex], this.VerboseEntry))
                    {
                      chosenIndex = candidateIndex;
                      break;
                    }
                  }
                  // Any additional object that cannot be filled rejects the whole event and ends
                  // the search over the remaining targets too. Object scopes other than
                  // SecondaryMech and the two warrior scopes produce no candidates, so they always
                  // end up here.
                  if (chosenIndex < 0)
                  {
                    this.RecordLog("Unable to find additional object that meets requirement. Skipping event.", SimGameLogLevel.CRITICAL);
                    this.PopRecord();
                    return false;
                  }
                  if (addObj.Scope == EventScope.SecondaryMech)
                  {
                    goodEvent.SecondaryMech = mechDefList[chosenIndex];
                    this.RecordLog(string.Format("Mech {0} has been set as additional object", mechDefList[chosenIndex].Description.Id), SimGameLogLevel.CRITICAL);
                  }
                  else if (addObj.Scope == EventScope.SecondaryMechWarrior)
                  {
                    goodEvent.SecondaryPilot = pilotList[chosenIndex];
                    this.RecordLog(string.Format("Pilot {0} has been set as additional object", pilotList[chosenIndex].Description.Id), SimGameLogLevel.CRITICAL);
                  }
                  else
                  {
                    goodEvent.TertiaryPilot = pilotList[chosenIndex];
                    this.RecordLog(string.Format("Pilot {0} has been set as additional object", pilotList[chosenIndex].Description.Id), SimGameLogLevel.CRITICAL);
                  }
                  this.PopRecord();
                }
              }
              if (goodEvent != null)
              {
                if (scope == EventScope.MechWarrior)
                  this.PopRecord();
                return true;
              }
            }
          }
        }
        if (scope == EventScope.MechWarrior)
          this.PopRecord();
      }
      return false;
    }

    /// <summary>
    /// Copies the chosen pilot, mech and extra pilots into sim.Context before activation; keys for
    /// objects the event did not need are left as they were.
    /// </summary>
    public void ActivateRandomEvent()
    {
      SimGameEventTracker.PotentialEvent randomEvent = this.GetRandomEvent();
      if (randomEvent == null)
      {
        SimGameEventTracker.log.LogError(string.Format("Unable to find any events of type {0} that meet current requirements.", this.eventType));
      }
      else
      {
        if (randomEvent.Pilot != null)
          this.sim.Context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, randomEvent.Pilot);
        if (randomEvent.SecondaryMech != null)
          this.sim.Context.SetObject(GameContextObjectTagEnum.SecondaryUnit, randomEvent.SecondaryMech);
        if (randomEvent.SecondaryPilot != null)
          this.sim.Context.SetObject(GameContextObjectTagEnum.SecondaryMechWarrior, randomEvent.SecondaryPilot);
        if (randomEvent.TertiaryPilot != null)
          this.sim.Context.SetObject(GameContextObjectTagEnum.TertiaryMechWarrior, randomEvent.TertiaryPilot);
        this.ActivateEvent(randomEvent.Def, randomEvent.Pilot);
      }
    }

    /// <summary>
    /// A null definition is ignored; otherwise this tracker is passed along with the event and its
    /// scope to sim.OnEventTriggered.
    /// </summary>
    public void ActivateEvent(SimGameEventDef def, Pilot pilot = null)
    {

      if (def == null)
        return;
      this.RecordLog("Activated event " + "Name: " + def.Description.Name + " | " + "ID: " + def.Description.Id, SimGameLogLevel.CRITICAL);
      this.RecordLog("Event Description: " + def.Description.Details, SimGameLogLevel.CRITICAL);
      this.sim.OnEventTriggered(def, def.Scope, this);
    }

    /// <summary>
    /// Gathers the objects a result acts on: every active mech for AllMechs, the whole roster for
    /// AllMechWarriors, otherwise the single context object for the scope. A missing context object
    /// logs an error and applies nothing.
    /// </summary>
    private void ApplyResultsToObject(SimGameEventResult result, SimGameEventTracker tracker = null)
    {
      List<object> objectList = new List<object>();
      if (result.Scope == EventScope.AllMechs)
      {
        using (Dictionary<int, MechDef>.ValueCollection.Enumerator enumerator = this.sim.ActiveMechs.Values.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            MechDef current = enumerator.Current;
            objectList.Add(current);
          }
        }

      }
      else if (result.Scope == EventScope.AllMechWarriors)
      {
        using (List<Pilot>.Enumerator enumerator = this.sim.PilotRoster.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            Pilot current = enumerator.Current;
            objectList.Add(current);
          }
        }

      }
      else
      {
        GameContextObjectTagEnum tag = SimGameEventTracker.EventScopeToTag(result.Scope);
        object targetObject = this.sim.Context.GetObject(tag);
        if (targetObject == null)
        {
          SimGameEventTracker.log.LogError(string.Format("Invalid object Scope: {0} | Emum {1}", result.Scope, tag));
          return;
        }
        objectList.Add(targetObject);
      }

      SimGameState.ApplySimGameEventResult(result, objectList, tracker);
    }

    /// <summary>
    /// Applies each result of the result set that sim.GetResultSet picks from the option.
    /// preAlteredTags receives a copy of each single target's tags taken before that result is
    /// applied, one entry per result that is not AllMechs or AllMechWarriors, for comparison
    /// afterwards.
    /// </summary>
    public SimGameEventResultSet OnOptionSelected(SimGameEventOption option, out List<TagSet> preAlteredTags)
    {
      SimGameEventResultSet resultSet = this.sim.GetResultSet(option.ResultSets);
      this.PushRecord("Result Selected");
      this.RecordLog("User selected option: " + option.Description.Id, SimGameLogLevel.VERBOSE);
      preAlteredTags = new List<TagSet>();
      foreach (SimGameEventResult result in resultSet.Results)
      {
        List<MechDef> mechDefList = new List<MechDef>();
        List<TagSet> tagList = new List<TagSet>();
        List<StatCollection> statCollectionList = new List<StatCollection>();
        int matchIndex = -1;

        if (result.Requirements != null)
        {
          // The unsigned cast covers two consecutive enum values at once: scopes with value 7 or 8
          // give 0 or 1, while lower values wrap to huge numbers. A RandomMech requirement is also
          // rejected unless the result itself is RandomMech.
          if ((uint)(result.Requirements.Scope - 7) <= 1U || result.Requirements.Scope == EventScope.RandomMech && result.Scope != EventScope.RandomMech)
          {
            UnityEngine.Debug.LogError("Invalid Requirement Scope: " + result.Requirements.Scope);
            continue;
          }
          // For a RandomMech requirement every active mech is a candidate, shuffled so the first
          // match below is random; any other requirement scope has exactly one candidate.
          if (result.Requirements.Scope == EventScope.RandomMech)
          {
            mechDefList.AddRange(this.sim.ActiveMechs.Values);
            Utilities.Shuffle<MechDef>(mechDefList);
            using (List<MechDef>.Enumerator enumerator = mechDefList.GetEnumerator())
            {
              while (enumerator.MoveNext())
              {
                MechDef current = enumerator.Current;
                tagList.Add(current.MechTags);
                statCollectionList.Add(current.Stats);
              }
            }
          }
          else
          {
            tagList.Add(this.sim.GetTagsByScope(result.Requirements.Scope));
            statCollectionList.Add(this.sim.GetStatsByScope(result.Requirements.Scope));
          }
        }
        if (result.Scope != EventScope.AllMechs && result.Scope != EventScope.AllMechWarriors)
        {
          // Copying via AddRange into a new TagSet keeps the snapshot unchanged when the result
          // later edits the live tags.
          TagSet preAlteredTag = new TagSet();
          switch (result.Scope)
          {
            case EventScope.Commander:
              preAlteredTag.AddRange(this.sim.CommanderTags);
              break;
            case EventScope.Company:
              preAlteredTag.AddRange(this.sim.CompanyTags);
              break;
            default:
              GameContextObjectTagEnum key = SimGameEventTracker.EventScopeToTag(result.Scope);
              object contextObject = this.sim.Context.GetObject(key);
              if (contextObject != null)
              {
                Type type = contextObject.GetType();
                // Exact type comparison: only these three types contribute tags, and any other
                // object or a null one adds an empty TagSet.
                if (type == typeof (StarSystem))
                {
                  preAlteredTag.AddRange(((StarSystem) contextObject).Tags);
                  break;
                }
                if (type == typeof (MechDef))
                {
                  preAlteredTag.AddRange(((MechDef) contextObject).MechTags);
                  break;
                }
                if (type == typeof (Pilot))
                {
                  preAlteredTag.AddRange(((Pilot) contextObject).pilotDef.PilotTags);
                  break;
                }
                break;
              }
              break;
          }
          if (preAlteredTag != null)
            preAlteredTags.Add(preAlteredTag);
        }
        // With no requirements tagList is empty and matchIndex stays -1.
        for (int index = 0; index < tagList.Count; ++index)
        {
          if (SimGameState.MeetsRequirements(result.Requirements, tagList[index], statCollectionList[index]))
          {
            matchIndex = index;
            break;
          }
        }
        // Requirements only decide RandomMech results; a result with any other scope is applied
        // even when no candidate matched.
        if (result.Scope != EventScope.RandomMech || matchIndex >= 0)
        {
          object randomUnit = null;
          // This key is used only when randomUnit is set, and randomUnit is set only for RandomMech.
          GameContextObjectTagEnum key = GameContextObjectTagEnum.TeamTargetsAlly;
          if (result.Scope == EventScope.RandomMech)
          {
            randomUnit = mechDefList[matchIndex];
            // Storing the matched mech under RandomUnit lets ApplyResultsToObject find it, since
            // EventScopeToTag maps RandomMech to that key.
            key = GameContextObjectTagEnum.RandomUnit;
          }
          if (randomUnit != null)
            this.sim.Context.SetObject(key, randomUnit);

          this.ApplyResultsToObject(result, this);
        
        }
      }
      this.PopRecord();
      return resultSet;
    }

    public void SetGuid(string guid)
    {
      this.guid = guid;
    }

    /// <summary>
    /// Only one-time events are recorded; GetRandomEvent reads this list to keep them from being
    /// offered again.
    /// </summary>
    public void MarkEventActive(SimGameEventDef evt)
    {
      if (!evt.OneTimeEvent)
        return;
      this.usedOneTimeEvents.Add(evt.Description.Id);
    }

    /// <summary>
    /// Returns false both for a null or empty ID and for an ID that no pilot in the current roster
    /// has.
    /// </summary>
    private bool DoesPredefinedPilotExist(string guid)
    {
      if (string.IsNullOrEmpty(guid) || this.GetPredefinedPilotFromID(guid) == null)
        return false;
      return true;
    }

    /// <summary>
    /// Linear scan of the roster by GUID; returns null when nobody matches.
    /// </summary>
    private Pilot GetPredefinedPilotFromID(string guid)
    {
      foreach (Pilot pilot in this.sim.PilotRoster)
      {
        if (pilot.GUID == guid)
          return pilot;
      }
      return null;
    }

    /// <summary>
    /// Puts the predefined pilot and every additional object into sim.Context; returns false when
    /// some object cannot be filled, in which case OnSuccessfulEventRoll skips activation.
    /// </summary>
    private bool SetPredefinedContext()
    {
      if (this.predefinedPilot != null)
        this.sim.Context.SetObject(GameContextObjectTagEnum.TargetMechWarrior, this.predefinedPilot);
      SimGameEventDef simGameEventDef = this.predefinedEvent; // Event being checked.
      bool needsSecondaryPilot = false;
      bool needsTertiaryPilot = false;
      if (simGameEventDef.AdditionalObjects != null)
      {
        foreach (SimGameEventObject addObj in simGameEventDef.AdditionalObjects)
        {
          if (addObj.Scope == EventScope.SecondaryMechWarrior)
            needsSecondaryPilot = true;
          else if (addObj.Scope == EventScope.TertiaryMechWarrior)
            needsTertiaryPilot = true;
        }
      }
      // When a needed secondary or tertiary pilot ID does not resolve to someone on the roster,
      // fresh pilots are chosen and their IDs stored before the objects are placed below.
      if (needsSecondaryPilot && !this.DoesPredefinedPilotExist(this.predefinedSecondaryPilotID) || needsTertiaryPilot && !this.DoesPredefinedPilotExist(this.predefinedTertiaryPilotID))
      {
        SimGameReport.ReportEntry Entry = new SimGameReport.ReportEntry("Context", "Context");
        if (!this.DEBUG_SetAdditionalObjectsForPredefinedEvent(Entry))
          return false;
      }

      if (simGameEventDef.AdditionalObjects != null)
      {
        foreach (SimGameEventObject additionalObject in simGameEventDef.AdditionalObjects)
        {
          List<MechDef> source = new List<MechDef>();
          List<TagSet> tagSetList = new List<TagSet>();
          List<StatCollection> statCollectionList = new List<StatCollection>();
          switch (additionalObject.Scope)
          {
            case EventScope.SecondaryMech:
              source.AddRange(this.sim.ActiveMechs.Values);
              Utilities.Shuffle<MechDef>(source);
              using (List<MechDef>.Enumerator enumerator = source.GetEnumerator())
              {
                while (enumerator.MoveNext())
                {
                  MechDef current = enumerator.Current;
                  tagSetList.Add(current.MechTags);
                  statCollectionList.Add(current.Stats);
                }
                break;
              }
            // Stored pilot IDs go straight into the context with no requirement check here;
            // `continue` skips the candidate search below.
            case EventScope.SecondaryMechWarrior:
              this.sim.Context.SetObject(GameContextObjectTagEnum.SecondaryMechWarrior, this.GetPredefinedPilotFromID(this.predefinedSecondaryPilotID));
              continue;
            case EventScope.TertiaryMechWarrior:
              this.sim.Context.SetObject(GameContextObjectTagEnum.TertiaryMechWarrior, this.GetPredefinedPilotFromID(this.predefinedTertiaryPilotID));
              continue;
          }
          int chosenIndex = -1;
          for (int candidateIndex = 0; candidateIndex < tagSetList.Count; ++candidateIndex)
          {
            if (SimGameState.MeetsRequirements(additionalObject.Requirements, tagSetList[candidateIndex], statCollectionList[candidateIndex], this.VerboseEntry))
            {
              chosenIndex = candidateIndex;
              break;
            }
          }
          // Any additional object scope other than the three handled above has no candidates and
          // fails here.
          if (chosenIndex < 0)
          {
            return false;
          }
          if (additionalObject.Scope == EventScope.SecondaryMech)
            this.sim.Context.SetObject(GameContextObjectTagEnum.SecondaryUnit, source[chosenIndex]);
        }
      }
      return true;
      
    }

    /// <summary>
    /// Chooses secondary and tertiary pilots for the predefined event by the same rules as
    /// IsEventValid, writing their GUIDs into predefinedSecondaryPilotID and
    /// predefinedTertiaryPilotID. Returns true without changes when the event has no additional
    /// objects; a failure is logged to the given entry and leaves both stored IDs as they were.
    /// </summary>
    public bool DEBUG_SetAdditionalObjectsForPredefinedEvent(SimGameReport.ReportEntry entry)
    {
      if (this.predefinedEvent.AdditionalObjects == null || this.predefinedEvent.AdditionalObjects.Length == 0)
        return true;
      bool needsSecondaryPilot = false;
      bool needsTertiaryPilot = false;
      // A scratch PotentialEvent holds the pilots picked so far, so the secondary and tertiary
      // choices can exclude each other.
      SimGameEventTracker.PotentialEvent potentialEvent = new SimGameEventTracker.PotentialEvent(this.predefinedEvent, this.predefinedPilot);
      foreach (SimGameEventObject additionalObject in this.predefinedEvent.AdditionalObjects)
      {
        List<MechDef> mechDefList = new List<MechDef>();
        List<Pilot> pilotList = new List<Pilot>();
        List<TagSet> tagList = new List<TagSet>();
        List<StatCollection> statCollectionList = new List<StatCollection>();
        if (additionalObject.Scope == EventScope.SecondaryMechWarrior || additionalObject.Scope == EventScope.TertiaryMechWarrior)
        {
          if (additionalObject.Scope == EventScope.SecondaryMechWarrior)
            needsSecondaryPilot = true;
          else
            needsTertiaryPilot = true;
          foreach (Pilot pilot in this.sim.PilotRoster)
          {
            // Eligible pilots are off timeout, are not the predefined main pilot, and are not the
            // pilot already chosen for the other secondary or tertiary role.
            if (pilot.pilotDef.TimeoutRemaining <= 0 && (this.predefinedPilot == null || !(pilot.GUID == this.predefinedPilot.GUID)) && (additionalObject.Scope != EventScope.SecondaryMechWarrior || potentialEvent.TertiaryPilot == null || !(pilot.GUID == potentialEvent.TertiaryPilot.GUID)) && (additionalObject.Scope != EventScope.TertiaryMechWarrior || potentialEvent.SecondaryPilot == null || !(pilot.GUID == potentialEvent.SecondaryPilot.GUID)))
              pilotList.Add(pilot);
          }
          Utilities.Shuffle<Pilot>(pilotList);
          foreach (Pilot pilot in pilotList)
          {
            tagList.Add(pilot.pilotDef.PilotTags);
            statCollectionList.Add(pilot.StatCollection);
          }
          int chosenIndex = -1;
          for (int candidateIndex = 0; candidateIndex < tagList.Count; ++candidateIndex)
          {
            if (SimGameState.MeetsRequirements(additionalObject.Requirements, tagList[candidateIndex], statCollectionList[candidateIndex], this.VerboseEntry))
            {
              chosenIndex = candidateIndex;
              break;
            }
          }
          if (chosenIndex < 0)
          {
            entry.Log(string.Format("Unable to find enough pilots for scope of {0}", additionalObject.Scope));
            return false;
          }
          if (additionalObject.Scope == EventScope.SecondaryMechWarrior)
            potentialEvent.SecondaryPilot = pilotList[chosenIndex];
          else
            potentialEvent.TertiaryPilot = pilotList[chosenIndex];
        }
      }
      if (needsSecondaryPilot)
      {
        if (potentialEvent.SecondaryPilot == null)
        {
          entry.Log("Unable to assign SECONDARY MECHWARRIOR that meets requirements.");
          return false;
        }
        this.predefinedSecondaryPilotID = potentialEvent.SecondaryPilot.GUID;
      }
      if (needsTertiaryPilot)
      {
        if (potentialEvent.TertiaryPilot == null)
        {
          entry.Log("Unable to assign TERTIARY MECHWARRIOR that meets requirements.");
          return false;
        }
        this.predefinedTertiaryPilotID = potentialEvent.TertiaryPilot.GUID;
      }
      return true;
    }

    /// <summary>
    /// Result of a successful IsEventValid: the event definition, its main target pilot (null for
    /// Company and Commander scope), and any additional objects filled for it.
    /// </summary>
    public class PotentialEvent
    {
      public SimGameEventDef Def;
      public Pilot Pilot;
      public Pilot SecondaryPilot;
      public Pilot TertiaryPilot;
      public MechDef SecondaryMech;

      public PotentialEvent(SimGameEventDef _def, Pilot _pilot)
      {
        this.Def = _def;
        this.Pilot = _pilot;
      }
    }
  }
}
