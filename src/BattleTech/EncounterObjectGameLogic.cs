using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Framework.Save;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Extensions;
using ZENVORIA.FSM;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech
{
    /// <summary>
    /// This is the base class for all game logic in an encounter. EncounterObjects
    /// are fairly unique in that they can copy and save the state of their children
    /// and serialized as long as all of their children also inherit from
    /// EncounterObjectGameLogic.
    ///
    /// This system works because there are times where it's useful for a designer
    /// to simply drag a bunch of encounter objects (like units) into an object (like a squad)
    /// and have the entire set of objects treated the same way. For example, a squad
    /// object should be able to discover which units they control, and send them messages.
    ///
    /// Optionally, an EncounterObject's state can be inherited from its parent object.
    /// In the "Squad" example sending a message to a "Squad" object with its inherit state
    /// flag set will result in all Units, heavy machinery, or anything below it in the hierarchy
    /// getting the message as well - unless they've individually overridden their own logic to
    /// return false.
    ///
    /// This system also lets us "serialize" (save and load during the game) all of the
    /// objects individually. This means we can track their subscriptions, store their
    /// data fields, and generally restore encounters to their previous states.
    /// </summary>
    [SerializableContract("EncounterObjectGameLogic")] 
    [ExecuteInEditMode]
    public abstract class EncounterObjectGameLogic : MonoBehaviour, IEncounterLifeSequence, ISaveable, IJsonTemplated, ITaggedItem, IGuid, IArrayIdentifiable, IFrameworkSave
    {
        /// <summary>
        /// One logger shared by every encounter object. The attributes keep it out of serialized
        /// and JSON data.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");
        /// <summary>
        /// Static, so one switch turns the state-transition log in OnMachineChange on or off for
        /// every object at once.
        /// </summary>
        public static bool LogBasicActions = false;
        /// <summary>
        /// Shared by all instances. Each TestReachability call on any object adds one.
        /// </summary>
        public static int reachabilityCount = 0;

        private static bool stopTellingMe;

        /// <summary>
        /// Saved with the game. BeforeSave prepares it and EncounterResume rebuilds it through
        /// UpdateAfterLoad.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected MessageMemory messageMemory = new MessageMemory();
        /// <summary>
        /// Set by BeforeSave so EncounterResume can tell whether this state came from a save and
        /// should carry message memory data.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool savedMessageMemory = false;

        protected EncounterObjectMachine machine = new EncounterObjectMachine();
        /// <summary>
        /// Lets a second AlwaysInit call be reported. The call still runs in full.
        /// </summary>
        private bool alwaysInit = false;

        /// <summary>
        /// Filled by BeforeSave only when the machine asks to be saved. EncounterResume reads and
        /// clears it. Null or empty means there is no machine state to restore.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)] 
        private byte[] machineBytes;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool subscribedToSignals;

        [SerializableMember(SerializationTarget.SaveGame)]
        protected bool subscribedToMessages;

        /// <summary>
        /// Set by EncounterStart or EncounterResume. EncounterResume logs an error if it is already
        /// set.
        /// </summary>
        protected bool encounterInitialized;
        private bool contractInitialize;

        // A bit of a hack, but there's a general concern that getting a position from wherever the root object
        // happens to be is going to be inefficient, slow, and buggy. Here's where you get a starting position of an object.
        private Vector3? groundPosition = null;

        /// <summary>
        /// The result is computed once and cached, so later moves of the transform are not
        /// reflected. An EncounterLayerData must exist on this object or a parent.
        /// </summary>
        public Vector3 GetGroundPosition()
        {
            if (groundPosition != null) return groundPosition.Value;

            // Get the position of this thing using the sampled ground level position.
            var pos = transform.position;
            var encounterLayerData = this.GetComponentInParent<EncounterLayerData>();
            MapEncounterLayerDataCell cell = encounterLayerData.GetCellAt(pos);
            // Only y is replaced, with the terrain cell's cached height; x and z stay as in the
            // transform. With no cell, the transform's own y is kept.
            if (cell != null) pos.y = cell.relatedTerrainCell.cachedHeight;
            // Cached even when no cell was found, so that fallback sticks.
            groundPosition = pos;
            return groundPosition.Value;
        }



        // Generic position/rotation

        [SerializableMember(SerializationTarget.All)]
        public Vector3 Position
        {
            get { return this.transform.position; }
            set { this.transform.position = value; }
        }

        public string Name { get => this.name; set => this.name = value; }

        [SerializableMember(SerializationTarget.All)]
        public Vector3 LocalPosition
        {
            get { return this.transform.localPosition; }
            set { this.transform.localPosition = value; }
        }

        [SerializableMember(SerializationTarget.All)]
        public Quaternion Rotation
        {
            get { return this.transform.rotation; }
            set { this.transform.rotation = value; }
        }

        [JsonIgnore] public CombatGameState Combat { get; private set; }
        /// <summary>
        /// Needs Combat to be set first (AlwaysInit, BuildItemRegistry or SetCombat). Before that
        /// it dereferences null.
        /// </summary>
        public MessageCenter MessageCenter => Combat.MessageCenter;

        public void SetCombat(CombatGameState combat) => Combat = combat;


        /// <summary>
        /// flag to indicate if the machine was silenced while loading, indicating that we should truly have
        /// been in this state but that state was never called with it (so on exit won't happen either)
        /// </summary>
        protected bool activatingOrEnteredActive = false;

        /// <summary>
        /// Key for the encounter object dictionary. Incoming signals are matched against it in
        /// RecieveSignalGameLogic.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string encounterObjectGuid;

        /// <summary>
        /// This is primarily a tool for designers to streamline the process of,
        /// for example, creating named squads of units, or a group of buildings
        /// that have names.
        ///
        /// It's intended for exported data only.
        /// </summary>
        [SerializableMember(SerializationTarget.Exported)] public string encounterObjectName
        {
            // This is the GameObject name itself, so renaming in the hierarchy changes it, and
            // Load renames the GameObject.
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// This status indicates whether this object is in the active state.
        /// </summary>
        public bool IsStatusActive => machine.IsState((int) EncounterObjectStatus.Active);

        /// <summary>
        /// This is the state the object reverts to when encounterStart() hits. By default
        /// it's either via a "inheritState = false" object being "inactive" or an
        /// "inheritState = true" object inheriting its parent's state. Override this to allow
        /// an object to start into the active (or finished) state.
        /// </summary>
        virtual public EncounterObjectStatus? StartingStatus 
        { 
            // Null means EncounterStart leaves the machine alone, so the state comes from the
            // parent's propagation.
            get
            {
                if( inheritStateFromParent == true )
                    return null;

                return EncounterObjectStatus.Inactive;
            }
        }

        /// <summary>
        /// Toggles whether this object's state should be inherited from its parents value. This
        /// allows logical true/false/null to represent arbitrary depth "inherit" from the closest
        /// parent
        /// </summary>
        public bool inheritStateFromParent = true;



        /// <summary>
        /// Data serialized under the field name "tagSet" still loads into this field.
        /// </summary>
        [FormerlySerializedAs("tagSet"), SerializableMember(SerializationTarget.All)] 
        public ZENVORIA.Collections.TagSet encounterTags = new ZENVORIA.Collections.TagSet(BattletechConstants.EncounterTags);

        /// <summary>
        /// Returns exactly which type of object this is.
        /// </summary>
        public abstract TaggedObjectType Type { get; }

        public string typeName => GetType().FullName;
        public string GUID => encounterObjectGuid;

        public string DisplayName => encounterObjectName;

        /// <summary>
        /// For example, name "Lance" with guid "abc" gives "Lance[abc]".
        /// </summary>
        public string DisplayNameWithGuid => $"{DisplayName}[{GUID}]";

        public TagSet EncounterTags => encounterTags;

        public string ArrayIdentifiableGuid => GUID;
        public abstract string ToJSON();
        public abstract void FromJSON(string json);
        public abstract string GenerateJSONTemplate();

        /// <summary>
        /// Returns the position the camera should focus on for this object.
        /// </summary>
        public virtual Vector3 GetCameraFocusPosition()
        {
            return Position;
        }

        /// <summary>
        /// Counts how often reachability testing has been done.
        /// </summary>
        public void TestReachability()
        {
            reachabilityCount++;
        }

        /// <summary>
        /// This method is always called in BuildEncounter every time a new encounter is loaded. Note: It's
        /// unbelievably important to call "AlwaysInit" at the very beginning of "ContractInit" and "ContractResume",
        /// since most subclasses will assume that this method has already been called at that time.
        /// </summary>
        /// <param name="combat"></param>
        public virtual void AlwaysInit(CombatGameState combat)
        {
            // A repeated call is only logged; initialization runs again.
            if (alwaysInit) Debug.LogError("AlwaysInit already called!");
            alwaysInit = true;
            // Combat must be assigned before the next line, because MessageCenter reads it.
            Combat = combat;
            messageMemory.Initialize(MessageCenter, encounterObjectGuid);
            // Only registers the handler with message memory. The subscription itself is added or
            // removed in SubscribeToSignals.
            messageMemory.TrackMethod(MessageCenterMessageType.SignalGameLogic, RecieveSignalGameLogic);
        }

        /// <summary>
        /// Gets the direct children of a given object that inherit from the class T. This method does
        /// not get indirect children, or the parent, if the parent also inherits from T.
        /// </summary>
        /// <param name="monoBehaviour"></param>
        /// <param name="includeInactiveGameObjects"></param>
        public static T[] GetDirectChildArray<T>(MonoBehaviour monoBehaviour, bool includeInactiveGameObjects = false) where T : MonoBehaviour
        {
            List<T> items = new List<T>();

            if (monoBehaviour != null)
                foreach (Transform child in monoBehaviour.transform)
                {
                    if (child.gameObject == monoBehaviour.gameObject) continue;

                    // Checks only the child's own active flag, not whether a parent is inactive.
                    if (!child.gameObject.activeSelf && !includeInactiveGameObjects) continue;

                    var childItems = child.GetComponents<T>();

                    if (childItems == null || childItems.Length == 0)
                    {
                        // The recursive call uses the default, so inactive objects below a T-less
                        // child are skipped even when inactive ones were requested. A child with
                        // no MonoBehaviour passes null and contributes nothing.
                        items.AddRange(GetDirectChildArray<T>(child.GetComponent<MonoBehaviour>()));
                    }
                    else
                    {
                        // All T components on one child are still added, with a warning.
                        if (childItems.Length > 1)
                            logger.LogWarning($"Multiple instances of {typeof(T)} in {child}", child);

                        items.AddRange(childItems);
                    }
                }

            return items.ToArray();
        }

        public virtual Vector3 GetLabelPosition()
        {
            return Position;
        }

        /// <summary>
        /// Abosultely make sure we have a guid on this therad, and phyiscally serialize it if we don't.
        /// </summary>
        public void EnsureGuid()
        {
            // An existing guid is kept; only null or empty triggers generation.
            if (String.IsNullOrEmpty(encounterObjectGuid))
            {
                GenerateNewGuid();
            }
        }

        /// <summary>
        /// Force a new guid to be generated. This will physically serialize the object. Use sparingly, this
        /// shoudln't need to be called very often.
        /// </summary>
        public void GenerateNewGuid()
        {
            // Replaces any existing guid. Lookups keyed on the previous value no longer find this
            // object.
            encounterObjectGuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Reports disabled direct children, a blank guid, or a guid already claimed by another
        /// object. The first object to claim a guid keeps it in the dictionary; a later duplicate
        /// is reported twice and not stored.
        /// </summary>
        virtual public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> responseValidationErrors =
                new List<EncounterObjectValidationEntry>();

            // Inactive children are included so that disabled ones can be reported below.
            EncounterObjectGameLogic[] encounterObjectGameLogics = GetDirectChildArray<EncounterObjectGameLogic>(this, true);

            foreach (EncounterObjectGameLogic encounterObjectGameLogic in encounterObjectGameLogics)
            {
                if (!encounterObjectGameLogic.gameObject.activeSelf)
                {
                    var validationError = EncounterObjectValidationEntry.GenericGameLogicError(encounterObjectGameLogic, DisplayName, "EncounterObject Game Objects are not allowed to be disabled. Did you accidentally do this?");
                    responseValidationErrors.Add(validationError);
                }
            }


            if (String.IsNullOrEmpty(this.encounterObjectGuid))
            {
                EncounterObjectValidationEntry entry = new EncounterObjectValidationEntry();
                entry.encounterObject = this;
                entry.validationError = $"Blank guid detected.";
                responseValidationErrors.Add(entry);
            }
            else if (encounterObjectDict.ContainsKey(this.encounterObjectGuid) && encounterObjectDict[this.encounterObjectGuid] != this)
            {
                EncounterObjectValidationEntry entry = new EncounterObjectValidationEntry();
                entry.encounterObject = encounterObjectDict[this.encounterObjectGuid];
                entry.validationError = $"(1st)Duplicate encounterObjectGuid Detected.";
                responseValidationErrors.Add(entry);

                entry = new EncounterObjectValidationEntry();
                entry.encounterObject = this;
                entry.validationError = $"(2nd)Duplicate encounterObjectGuid Detected. - Click this guy's 'Regenerate Guids' button.";
                responseValidationErrors.Add(entry);
            }
            else
            {
                // Only a non-empty guid not yet claimed by another object is registered.
                encounterObjectDict[this.encounterObjectGuid] = this;
            }

            MakeComponentDirty(this);

            return responseValidationErrors;
        }

        public void RevertMyPrefabValues()
        {
        }

        /// <summary>
        /// Call this method to make sure the logic object is registered in the combat state object registry. The combat state
        /// object registry is how units get found if you know their GUID, for example.
        /// </summary>
        /// <param name="combat"></param>
        public virtual void BuildItemRegistry(CombatGameState combat)
        {
            // Assigns Combat too, so it is available here even before AlwaysInit.
            BuiltItemRegistry = true;
            Combat = combat;
            Combat.ItemRegistry.AddItem(this);
        }

        /// <summary>
        /// This initializes the machine once a new encounter is loaded. It's important that all of the method
        /// "wires" are set up properly, and that encounter wide conditions are set in the correct order for a
        /// fresh encounter. Anything that relies on static data being set should go in here.
        /// </summary>
        public virtual void ContractInitialize()
        {
            // A second call is logged, and the handlers are assigned again.
            if (contractInitialize) LogError("Already initialized");
            contractInitialize = true;

            // A machine that is already Finished gets no handlers wired.
            if (!machine.IsState((int) EncounterObjectStatus.Finished))
            {
                // Leaving ForceSilence runs OnStarting, so the first state change after this point
                // subscribes to signals.
                machine.AssignOnExit((int) EncounterObjectStatus.ForceSilence, OnStarting);

                machine.AssignOnEnter((int) EncounterObjectStatus.Active, OnEnterActive);
                machine.AssignOnExit((int) EncounterObjectStatus.Active, OnExitActive);
                machine.AssignOnEnter((int) EncounterObjectStatus.Inactive, OnEnterInactive);
                machine.AssignOnEnter((int) EncounterObjectStatus.Finished, OnEnterFinished);

                // Parks the machine in ForceSilence without calling the state handlers;
                // EncounterStart or a signal moves it out later.
                machine.SetStateSilently((int) EncounterObjectStatus.ForceSilence);

                machine.AssignOnChange(OnMachineChange);
            }
        }

        public virtual bool ShouldLogUnitData()
        {
            return false;
        }

        /// <summary>
        /// Writes nothing unless ShouldLogUnitData returns true, and the base returns false.
        /// Children are written at indentLevel + 2 relative to the label. For example, a label at 0
        /// puts its children at 2.
        /// </summary>
        public virtual void GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
        {
            if (ShouldLogUnitData())
            {
                // For example, type "BattleTech.SquadGameLogic" is written as "BattleTech.Squad".
                ContractOverride.AppendLabeledLine(stringBuilder,
                    this.GetType().ToString().Replace("GameLogic", ""),
                    DisplayName,
                    indentLevel);
                indentLevel++;

                EncounterObjectGameLogic[] subGLs =
                    GetDirectChildArray<EncounterObjectGameLogic>(this, false);

                foreach (var subGL in subGLs)
                {
                    subGL.GetSelectedUnitData(mdd, stringBuilder, indentLevel + 1);
                }
            }
        }

        /// <summary>
        /// Plain substring replacement, key by key, in dictionary order. If one replacement
        /// contains another key, that key can be replaced again. An empty key makes String.Replace
        /// throw. For example, {"[N]": "3"} turns "[N] units" into "3 units".
        /// </summary>
        public string ReplaceText(string formatString, Dictionary<string, string> values)
        {
            foreach (string key in values.Keys)
            {
                formatString = formatString.Replace(key, values[key]);
            }

            return formatString;
        }

        /// <summary>
        /// Returns whether or not this encounter object is currently in the given state.
        /// </summary>
        /// <param name="status"></param>
        public bool IsState(EncounterObjectStatus status)
        {
            return machine.IsState((int) status);
        }

        /// <summary>
        /// Sets the state of the "Mr Ojbect", along with all of its child objects
        /// if the children inherit state from their parents.
        /// </summary>
        /// <param name="status"></param>
        public void SetState(EncounterObjectStatus status)
        {
            // Finished is terminal: every later state request is logged and dropped.
            if (machine.IsState((int) EncounterObjectStatus.Finished))
            {
                LogMessage($"Finished encounter object, ignoring status {status}");
                return;
            }

            // During a load from save the change is logged as a warning before it is applied.
            if (machine.ForceSilenceWhileLoading)
            {
                Debug.LogWarning($"Silencing SetState during load from save.");
                machine.SetState((int) status, false, false);
            }
            else
            {
                machine.SetState((int) status, false, false);
            }
        }

        public EncounterObjectStatus GetState()
        {
            return (EncounterObjectStatus) machine.GetActiveState();
        }

        /// <summary>
        /// This is called by the encounter itself when it enters "start", and it will set the state
        /// of this object to either inactive or the parent's status, if the parent has a higher precidence
        /// status than inactive.
        /// </summary>
        public virtual void EncounterStart()
        {
            if (StartingStatus != null)
            {
                // Set here as well, so the flag is true even when entering Active does not run
                // OnEnterActive.
                if (StartingStatus == EncounterObjectStatus.Active) activatingOrEnteredActive = true;
                machine.SetState((int) StartingStatus, false, false);
            }

            encounterInitialized = true;
        }

        /// <summary>
        /// This method is used to initialize the encounter if the encounter was loaded from a save. This typically means
        /// it should set up any fields that need to differ from disk to the current saved state.
        /// </summary>
        /// <param name="loadRequest"></param>
        public virtual void EncounterResume(LoadRequest loadRequest)
        {
            if (encounterInitialized) Debug.LogError("Encounter Already Initialized!");
            encounterInitialized = true;

            // The save was written after BeforeSave but carries no message memory data, which is
            // reported.
            if (savedMessageMemory && !messageMemory.HasSerializationData)
            {
                Debug.LogError($"Message Memory Missing Data on {this.GetType().Name} with GUID {this.encounterObjectGuid}");
            }
            // Cleared so that only the next BeforeSave sets it again.
            savedMessageMemory = false;
            // Runs before the machine check below, so message memory is refreshed even when no
            // machine state was saved.
            messageMemory.UpdateAfterLoad();

            // Nothing was saved for the machine; it keeps its current state.
            if (machineBytes == null || machineBytes.Length == 0) return;

            using (SerializationStream stream = new SerializationStream(machineBytes))
            {
                machine.Load(stream);
            }

            machine.LoadComplete();
            // Dropped after use so a later save or resume does not reapply this state.
            machineBytes = null;
        }

        /// <summary>
        /// Called directly before a load - we silence the state change on this object so that we don't
        /// send events and double set the state.
        /// </summary>
        public virtual void WillLoadFromSave()
        {
            // Must run before EncounterResume. SetState reads this flag.
            machine.ForceSilenceWhileLoading = true;
        }

        public virtual void BeforeSave()
        {
            savedMessageMemory = true;
            messageMemory.PrepareForSave();
            // Cleared first, so a machine that no longer needs saving leaves no earlier bytes
            // behind.
            machineBytes = null;

            if (!machine.ShouldSave())
            {
                return;
            }

            // The buffer is sized exactly by Size(), so the machine's Save must write no more than
            // that.
            machineBytes = new byte[machine.Size()];

            using (SerializationStream stream = new SerializationStream(machineBytes))
            {
                machine.Save(stream);
            }
        }

        public virtual void AfterLoad()
        {
        }

        public virtual void OnMachineChange(int val)
        {
            if (LogBasicActions)
            {
                EncounterObjectStatus oldVal = (EncounterObjectStatus) machine.GetPreviousState();
                EncounterObjectStatus newVal = (EncounterObjectStatus) val;

                // For example, ": Squad Inactive -> Active".
                logger.Log($": {encounterObjectName} {oldVal} -> {newVal}");
            }
        }

        /// <summary>
        /// This is called by the machine when switching from any other state to starting - when it's
        /// silenced, basically. We "wire up" the machine to start subscribing to game signals in
        /// here to trigger events.
        /// </summary>
        public virtual void OnStarting()
        {
            // Passing true still subscribes nothing when the object is Finished; see
            // SubscribeToSignals.
            SubscribeToSignals(true);
        }

        /// <summary>
        /// When the machine enters the "active" state we refresh the subscription to game messages, propagate
        /// the state to our children, and subscribe to signal messages.
        /// </summary>
        public virtual void OnEnterActive()
        {
            activatingOrEnteredActive = true;
            // Children are updated before this object subscribes to messages.
            PropagateStateToChildren();

            SubscribeToMessages(true);
            //  subscribeToSignals is not updated because it's already true
        }

        /// <summary>
        /// When the machine exits the active state we unsubscribe from any messages.
        /// </summary>
        public virtual void OnExitActive()
        {
            SubscribeToMessages(false);
        }

        /// <summary>
        /// Entering the inactive state propagates the state change to this object's children.
        /// </summary>
        public virtual void OnEnterInactive()
        {
            PropagateStateToChildren();
        }

        /// <summary>
        /// Hooked up to when OnEnterFinished is called - the object is implicitly given permission to reverse
        /// the their config "inheritStateFromParent" value, so that it's local state is not inherited from the parent
        /// object. We pass this information down to our children as well.
        /// </summary>
        public virtual void OnEnterFinished()
        {
            SubscribeToSignals(false);
            // With this cleared, StartingStatus returns Inactive instead of null for this object.
            inheritStateFromParent = false;
            PropagateStateToChildren();
        }

        /// <summary>
        /// Determines whether we should be subscribed to signals - signals being messages that
        /// are sent via the "side channels" to all encounter game objects with a Guid, and filtered via the
        /// object's Guid.
        /// </summary>
        /// <param name="shouldSubscribe"></param>
        protected void SubscribeToSignals(bool shouldSubscribe)
        {
            // We should be subscribed to signals while we are in any state located before finished.
            shouldSubscribe |= IsState(EncounterObjectStatus.Inactive);

            if (IsState(EncounterObjectStatus.Finished))
                shouldSubscribe = false;

            // Repeated calls with the same outcome do nothing, so the subscription is never added
            // or removed twice through here.
            if (shouldSubscribe == subscribedToSignals) return;

            subscribedToSignals = shouldSubscribe;
            if (subscribedToSignals)
            {
                messageMemory.AddSubscription(MessageCenterMessageType.SignalGameLogic, RecieveSignalGameLogic);
            }
            else
            {
                messageMemory.RemoveSubscription(MessageCenterMessageType.SignalGameLogic, RecieveSignalGameLogic);
            }
        }


        /// <summary>
        /// Propagates the state of this object to all of its children. By default, these means children become
        /// inactive - and when they become inactive they should subscribe to signals.
        /// </summary>
        protected virtual void PropagateStateToChildren()
        {
            // Don't propagate to layer data, it's handled by the cells.
            if (GetComponent<EncounterLayerData>() != null)
            {
                return;
            }

            // Only direct children on active GameObjects are updated.
            EncounterObjectGameLogic[] logic = GetDirectChildArray<EncounterObjectGameLogic>(this);

            for (int i = 0; i < logic.Length; i++)
            {
                // Finished is pushed to every direct child, even those that do not inherit. Other
                // states reach only inheriting children. Children that are already Finished ignore
                // it in SetState.
                if (logic[i].inheritStateFromParent || GetState() == EncounterObjectStatus.Finished)
                {
                    logic[i].SetState(GetState());
                }
            }
        }

        /// <summary>
        /// Called when the object is "triggered" without arguments. By default this method is empty, instructing
        /// no behavior.
        /// </summary>
        public virtual void Trigger(MessageCenterMessage message)
        {

        }

        /// <summary>
        /// Records whether this object should be subscribed to game messages.
        /// </summary>
        /// <param name="shouldAdd"></param>
        virtual protected void SubscribeToMessages(bool shouldAdd)
        {
            // The base only records the flag, which is saved with the object.
            subscribedToMessages = shouldAdd;
        }

        // ReSharper disable once UnusedParameter.Local - function signature is dictated by MessageCenter interface
        private void RecieveSignalGameLogic(MessageCenterMessage message)
        {
            // The code below assumes a SignalGameLogic; any other message type leaves this null.
            SignalGameLogic gameLogicMessage = message as SignalGameLogic;

            if (machine.IsState((int) EncounterObjectStatus.Finished))
            {
                LogMessage($"Finished encounter object, ignoring signal {gameLogicMessage.signalType}");
                return;
            }

            // Every subscribed object receives every signal; only the one whose guid matches acts.
            // Other signal types are ignored.
            if (gameLogicMessage.gameLogicGuid == encounterObjectGuid)
            {
                switch (gameLogicMessage.signalType)
                {
                    case SignalType.Activate: 
                        SetState(EncounterObjectStatus.Active);
                        break;
                    case SignalType.Deactivate:
                        SetState(EncounterObjectStatus.Inactive);
                        break;
                    case SignalType.Finish:
                        SetState(EncounterObjectStatus.Finished);
                        break;
                    case SignalType.Trigger:
                        Trigger(message);
                        break;
                }
            }
        }

        /// <summary>
        /// This is similar to "EnsureGuid" but ensures that we end up in a logical structure mapping guids
        /// to EncounterObjectGameLogic, by checking for duplicate guids and debug logging if they're found. This method
        /// also sets the guid if it's not aready set.
        /// </summary>
        /// <param name="encounterObjectDictionary"></param>
        public virtual void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            if (string.IsNullOrEmpty(encounterObjectGuid))
            {
                LogWarning("It's weird that this item didn't have a guid.");
                EnsureGuid();
                LogWarning("Here is the new guid.");
            }

            if (encounterObjectDictionary.ContainsKey(encounterObjectGuid) &&
                encounterObjectDictionary[encounterObjectGuid] != this)
            {
                var otherGameLogic = encounterObjectDictionary[encounterObjectGuid];
                var warning1 =
                    $"Duplicate guids detected! Object 1: [{otherGameLogic.name}]";
                var warning2 =
                    $"Duplicate guids detected! Object 2: [{this.name}] - Click Regenerate Guids on this object";

                logger.LogWarning(warning1,
                    otherGameLogic);
                logger.LogWarning(warning2, this);
            }
            else 
            {
                encounterObjectDictionary[encounterObjectGuid] = this;
            }
        }

        /// <summary>
        /// Creates a standard prefix for log messages specific to this game object. Making
        /// the message clickable to show it in the unity editor hierarchy is another goal.
        /// </summary>
        /// <param name="message"></param>
        public string BuildLogMessage(string message)
        {
            // For example, "Turret (abc) - Spawned".
            return $"{this.name} ({this.encounterObjectGuid}) - {message}";
        }

        public void LogMessage(string message)
        {
            logger.Log(BuildLogMessage(message), this);
        }

        public void LogWarning(string message)
        {
            logger.LogWarning(BuildLogMessage(message), this);
        }

        public void LogWarning(string message, UnityEngine.Object referencedObject)
        {
            logger.LogWarning(BuildLogMessage(message), referencedObject);
        }

        /// <summary>
        /// Logs an error prefixed with this object's name and guid.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="displayDialog"></param>
        public void LogError(string message, bool displayDialog = false)
        {
            string fullMessage = BuildLogMessage(message);

            logger.LogError(fullMessage, this);
        }

        /// <summary>
        /// Must add up to exactly what Save writes, in the same pieces: name, guid, two bools,
        /// machine, tags.
        /// </summary>
        public virtual int Size()
        {
            return 0
                   + ZENVORIA.Util.Serialization.StorageSpaceString(encounterObjectName)
                   + ZENVORIA.Util.Serialization.StorageSpaceString(encounterObjectGuid)
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
                   + machine.Size()
                   + encounterTags.Size()
                   ;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Load reads in this exact order; any field added here must also be added to Load and
        /// Size.
        /// </summary>
        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(encounterObjectName);
            stream.PutString(encounterObjectGuid);
            stream.PutBool(this.inheritStateFromParent);
            stream.PutBool(subscribedToSignals);

            machine.Save(stream);

            encounterTags.Save(stream);
        }

        public virtual void Load(SerializationStream stream)
        {
            encounterObjectName = stream.GetString();
            encounterObjectGuid = stream.GetString();
            this.inheritStateFromParent = stream.GetBool();
            // Only the flag is restored; Load adds no subscription.
            subscribedToSignals = stream.GetBool();

            machine.Load(stream);

            encounterTags.Load(stream);
        }

        public virtual void LoadComplete()
        {
        }

        public void SetGuid(string newGuid)
        {
            throw new NotImplementedException("this is not used");
        }

        public static void MakeItDirty<T>(T monoBehavior) where T : MonoBehaviour
        {
        }

        public static void MakeComponentDirty(Component component)
        {
        }

        /// <summary>
        /// This is an example of a simple structure used to create objects with Game Logic. It's useful
        /// if an object type doesn't have any data yet associated with it, and is made as an extendable
        /// example for other objects.
        /// </summary>
        [Serializable]
        [SerializableContract("EncounterObjectMachine")]
        public class EncounterObjectMachine : GenericMachine<EncounterObjectStatus>
        {
            public EncounterObjectMachine() : base((int) EncounterObjectStatus.Active)
            {
            }
        }

        /// <summary>
        /// Saved with the game; BuildItemRegistry sets it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool BuiltItemRegistry { get; private set; }
    }
}
