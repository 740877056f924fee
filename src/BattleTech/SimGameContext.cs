/*
 * Extends GameContext so that each tagged object slot holds a checked type and can be written to
 * and read from a sim game save. SetObject and ClearObject look up the tag's expected type in
 * tagTypes, record or drop the tag in that type's handler, and then update the base context.
 * Dehydrate and Rehydrate hand the save data to every handler: pilot and mech handlers use
 * simGameSave.GlobalReferences, star system and flashpoint handlers use the passed reference
 * container, and the faction handler uses two ID lists on the save. Objects under the Company tag
 * are type-checked but have no handler, so this class does not save them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Save;
using BattleTech.Save.Test;

namespace BattleTech
{
    /// <summary>
    /// This class exists to help with the creation of a GameContext within the game where contextual logic needs to exist
    /// This class will consolidate and bundle that information in order to serialize it quickly.
    /// </summary>
    [BattleTech.Serialization.SerializableContract("SimGameContext")]
    public class SimGameContext : GameContext, IGuid
    {
        /// <summary>
        /// False until Init runs at the end of either constructor. While it is false, SetObject and
        /// ClearObject go straight to the base class with no checks or handler bookkeeping, which
        /// covers any call made during the base constructor.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// Identifies this context in the save; it is set only through SetGuid.
        /// </summary>
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string GUID { get; private set; }
        
        /// <summary>
        /// The only tags this context accepts, each with the type its object must be assignable to;
        /// several tags share the Pilot type and therefore share one handler.
        /// </summary>
        private Dictionary<GameContextObjectTagEnum, Type> tagTypes = new Dictionary<GameContextObjectTagEnum, Type>()
        {
            {GameContextObjectTagEnum.Company, typeof(SimGameState)},
            {GameContextObjectTagEnum.Commander, typeof(Pilot)},
            {GameContextObjectTagEnum.TargetStarSystem, typeof(StarSystem)},
            {GameContextObjectTagEnum.SecondaryUnit, typeof(MechDef)},
            {GameContextObjectTagEnum.SecondaryMechWarrior, typeof(Pilot)},
            {GameContextObjectTagEnum.TargetMechWarrior, typeof(Pilot)},
            {GameContextObjectTagEnum.DeadMechWarrior, typeof(Pilot)},
            {GameContextObjectTagEnum.TertiaryMechWarrior, typeof(Pilot)},
            {GameContextObjectTagEnum.TargetFlashpoint, typeof(Flashpoint)},
            {GameContextObjectTagEnum.FlashpointEmployer, typeof(FactionDef)},
        };

        /// <summary>
        /// Maps an object type to its handler. Init fills it rather than serialization, and it has
        /// no entry for SimGameState.
        /// </summary>
        private Dictionary<Type, ITypeHandler> typeHandlerLookup = new Dictionary<Type, ITypeHandler>();

        /// <summary>
        /// Each handler is saved with the context and carries its list of recorded tags, so
        /// Rehydrate knows which slots to restore.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        PilotHandler pilotHandler = new PilotHandler();

        [SerializableMember(SerializationTarget.SaveGame)]
        MechDefHandler mechDefHandler = new MechDefHandler();

        [SerializableMember(SerializationTarget.SaveGame)]
        StarSystemHandler starSystemHandler = new StarSystemHandler();

        [SerializableMember(SerializationTarget.SaveGame)]
        FactionDefHandler factionDefHandler = new FactionDefHandler();

        [SerializableMember(SerializationTarget.SaveGame)]
        FlashpointHandler flashpointHandler = new FlashpointHandler();
        
        public SimGameContext() : base()
        {
            Init();
        }

        /// <summary>
        /// Passes the source context to the base constructor, which runs while initialized is still
        /// false.
        /// </summary>
        public SimGameContext(GameContext context) : base(context) 
        { 
            Init();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so Init must run once per instance; each
        /// constructor calls it exactly once.
        /// </summary>
        private void Init()
        {
            initialized = true;
            typeHandlerLookup.Add(typeof(Pilot), pilotHandler);
            typeHandlerLookup.Add(typeof(MechDef), mechDefHandler);
            typeHandlerLookup.Add(typeof(StarSystem), starSystemHandler);
            typeHandlerLookup.Add(typeof(FactionDef), factionDefHandler);
            typeHandlerLookup.Add(typeof(Flashpoint), flashpointHandler);
        }

        /// <summary>
        /// Every check runs before anything is stored, so a rejected call leaves both the handler
        /// and the base context unchanged. Example: SetObject(TargetMechWarrior, somePilot) passes
        /// the Pilot check, records TargetMechWarrior in pilotHandler, and then stores the pilot;
        /// passing a MechDef for that tag throws instead.
        /// </summary>
        public override void SetObject(GameContextObjectTagEnum objectTag, object obj)
        {
            if (!initialized)
            {
                base.SetObject(objectTag, obj);
                return;
            }

            // Null is rejected outright; a slot is emptied through ClearObject instead.
            if (obj == null)
            {
                throw new NotImplementedException("null values in SimGameContext are not supported!");
            }
            
            Type expectedType = null;
            if (!tagTypes.TryGetValue(objectTag, out expectedType))
            {
                throw new Exception(string.Format("SimGameContext does not handle {0}.", objectTag));
            }

            // IsAssignableFrom also accepts subclasses of the expected type.
            if (!expectedType.IsAssignableFrom(obj.GetType()))
            {
                throw new Exception(string.Format("SimGameContext is expecting type {0} for tag enum {1}. Got type {2}",
                    expectedType.ToString(), objectTag.ToString(), obj.GetType().ToString()));
            }

            ITypeHandler typeHandler = null;
            if (typeHandlerLookup.TryGetValue(expectedType, out typeHandler))
            {
                typeHandler.Add(objectTag);
            }
            else
            {
                // SimGameState is the only mapped type without a handler, so it is stored without
                // being tracked for saving; any other missing handler is treated as an error.
                if (expectedType != typeof(SimGameState))
                {
                    throw new Exception(string.Format("SimGameContext didn't handle type {0} correctly!",
                        expectedType.ToString()));
                }
            }

            base.SetObject(objectTag, obj);
        }

        /// <summary>
        /// Mirrors SetObject without the null and type checks; the handler side ignores a tag it
        /// does not hold, so clearing an unset tag changes no handler.
        /// </summary>
        public override void ClearObject(GameContextObjectTagEnum objectTag)
        {
            if (!initialized)
            {
                base.ClearObject(objectTag);
                return;
            }

            Type expectedType = null;
            if (!tagTypes.TryGetValue(objectTag, out expectedType))
            {
                throw new Exception(
                    string.Format("Unable to get type based on objectTag {0} when calling ClearObject", objectTag.ToString()));
            }

            ITypeHandler typeHandler = null;
            if (typeHandlerLookup.TryGetValue(expectedType, out typeHandler))
            {
                typeHandler.Remove(objectTag);
            }
            else
            {
                if (expectedType != typeof(SimGameState))
                {
                    throw new Exception(string.Format("SimGameContext didn't handle removing type {0} properly!",
                        expectedType.ToString()));
                }
            }

            base.ClearObject(objectTag);
        }

        /// <summary>
        /// Empties every handler's tag list before clearing the base, so a later Dehydrate writes
        /// nothing for the cleared slots.
        /// </summary>
        public override void ClearContext()
        {
            foreach (var pair in typeHandlerLookup)
            {
                pair.Value.Clear();
            }
            base.ClearContext();
        }

        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        /// <summary>
        /// Each handler reads the objects for its recorded tags from this context and writes them
        /// out; only tags set through SetObject after Init are recorded.
        /// </summary>
        public void Dehydrate(SimGameState simState, SimGameSave simGameSave,
            SerializableReferenceContainer references)
        {
            foreach (var pair in typeHandlerLookup)
            {
                pair.Value.Dehydrate(simState, this, simGameSave, references);
            }
        }

        /// <summary>
        /// Handlers call SetObject on this context for each restored object, which re-adds a tag
        /// the handler already holds. Add ignores that duplicate, so the handler's list is not
        /// changed while it is being enumerated.
        /// </summary>
        public void Rehydrate(SimGameState simState, SimGameSave simGameSave,
            SerializableReferenceContainer references)
        {
            foreach (var pair in typeHandlerLookup)
            {
                pair.Value.Rehydrate(simState, this, simGameSave, references);
            }
        }

        /// <summary>
        /// Per-type contract: track which tags hold objects of that type, and save or restore those
        /// objects by tag.
        /// </summary>
        protected interface ITypeHandler : IGuid
        {
            void Add(GameContextObjectTagEnum tagEnum);
            void Remove(GameContextObjectTagEnum tagEnum);
            void Clear();

            void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references);

            void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references);
        }

        /// <summary>
        /// An insertion-ordered list of tags without duplicates, saved as enum name strings rather
        /// than enum values.
        /// </summary>
        [SerializableContract("GameContextObjectTagEnumList")]
        public class GameContextObjectTagEnumList : IEnumerable<GameContextObjectTagEnum>
        {
            /// <summary>
            /// Filled only around serialization and null at all other times.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)] List<string> serializedValues = null;

            List<GameContextObjectTagEnum> list = new List<GameContextObjectTagEnum>();

            public void Clear()
            {
                list.Clear();
            }

            /// <summary>
            /// Ignores a tag that is already present, which keeps the list free of duplicates and
            /// turns repeated SetObject calls for one tag into a single entry.
            /// </summary>
            public void Add(GameContextObjectTagEnum tagEnum)
            {
                if (list.Contains(tagEnum))
                {
                    return;
                }
                list.Add(tagEnum);
            }

            /// <summary>
            /// Does nothing for a tag that is not present; because Add prevents duplicates,
            /// removing a tag removes its only copy.
            /// </summary>
            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                if (!list.Contains(tagEnum))
                {
                    return;
                }
                list.Remove(tagEnum);
            }

            public IEnumerator<GameContextObjectTagEnum> GetEnumerator()
            {
                return list.GetEnumerator();
            }

            /// <summary>
            /// Converts each tag to its enum name, so [Commander, TargetMechWarrior] becomes
            /// ["Commander", "TargetMechWarrior"].
            /// </summary>
            [PreSerialization]
            private void PreSerialization()
            {
                serializedValues = new List<string>(list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    serializedValues.Add(list[i].ToString());
                }
            }

            [PostSerialization]
            private void PostSerialization()
            {
                serializedValues = null;
            }

            /// <summary>
            /// Rebuilds the list by mapping each stored name through
            /// GameContextEnumTagToDesignerTag.enumStringToEnumMap, then drops the strings.
            /// </summary>
            [PostDeserialization]
            private void PostDeserialization()
            {
                list.Clear();
                foreach (var enumValue in serializedValues)
                {
                    var en = GameContextEnumTagToDesignerTag.enumStringToEnumMap[enumValue];
                    list.Add(en);
                }
                serializedValues = null;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

        }

        /// <summary>
        /// There are other things that will be in the context as well. (things passed into the MissionControl)
        /// They will need to be serialized at some other point.
        /// </summary>
        [SerializableContract("SimGameContextPilotHandlerDos")]
        class PilotHandler : ITypeHandler
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID { get; private set; }

            /// <summary>
            /// The tags currently holding a Pilot, drawn from Commander, SecondaryMechWarrior,
            /// TargetMechWarrior, DeadMechWarrior and TertiaryMechWarrior.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            GameContextObjectTagEnumList setTagEnums = new GameContextObjectTagEnumList();

            public void Add(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Add(tagEnum);
            }

            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Remove(tagEnum);
            }

            public void Clear()
            {
                setTagEnums.Clear();
            }

            /// <summary>
            /// Stores each pilot in the save's GlobalReferences under this handler and the tag's
            /// name; the cast relies on SetObject having checked the type when the tag was
            /// recorded.
            /// </summary>
            public void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    Pilot pilot = (Pilot)gameContext.GetObject(tagEnum);
                    simGameSave.GlobalReferences.AddItem(this, tagEnum.ToString(), pilot);
                }
            }

            /// <summary>
            /// Reads each pilot back with the same handler and tag-name key used in Dehydrate, so
            /// this handler's tag list must already be restored from the save.
            /// </summary>
            public void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    Pilot pilot = simGameSave.GlobalReferences.GetItem<Pilot>(this, tagEnum.ToString());
                    gameContext.SetObject(tagEnum, pilot);
                }
            }

            public void SetGuid(string newGuid)
            {
                GUID = newGuid;
            }
        }

        /// <summary>
        /// There are other things that will be in the context as well. (things passed into the MissionControl)
        /// They will need to be serialized at some other point.
        /// </summary>
        [SerializableContract("SimGameContextMechDefHandlerDos")]
        class MechDefHandler : ITypeHandler
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID { get; private set; }

            /// <summary>
            /// Tags holding a MechDef; only SecondaryUnit maps to that type.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            GameContextObjectTagEnumList setTagEnums = new GameContextObjectTagEnumList();

            public void Add(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Add(tagEnum);
            }

            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Remove(tagEnum);
            }

            public void Clear()
            {
                setTagEnums.Clear();
            }

            /// <summary>
            /// Same scheme as the pilot handler: each MechDef goes into GlobalReferences, keyed by
            /// this handler and the tag name.
            /// </summary>
            public void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    MechDef mechDef = (MechDef)gameContext.GetObject(tagEnum);
                    simGameSave.GlobalReferences.AddItem(this, tagEnum.ToString(), mechDef);
                }
            }

            public void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    MechDef mechDef = simGameSave.GlobalReferences.GetItem<MechDef>(this, tagEnum.ToString());
                    gameContext.SetObject(tagEnum, mechDef);
                }
            }

            public void SetGuid(string newGuid)
            {
                GUID = newGuid;
            }
        }

        [SerializableContract("SimGameContextStarSystemHandlerDos")]
        public class StarSystemHandler : ITypeHandler
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID { get; private set; }

            /// <summary>
            /// Tags holding a StarSystem; only TargetStarSystem maps to that type.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            GameContextObjectTagEnumList setTagEnums = new GameContextObjectTagEnumList();

            public void Add(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Add(tagEnum);
            }

            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Remove(tagEnum);
            }

            public void Clear()
            {
                setTagEnums.Clear();
            }

            /// <summary>
            /// Unlike the pilot and mech handlers, this writes to the passed reference container
            /// rather than the save's GlobalReferences, and Rehydrate reads from the same
            /// container.
            /// </summary>
            public void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    StarSystem sys = (StarSystem)gameContext.GetObject(tagEnum);
                    references.AddItem(this, tagEnum.ToString(), sys);
                }
            }

            public void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    var sys = references.GetItem<StarSystem>(this, tagEnum.ToString());
                    gameContext.SetObject(tagEnum, sys);
                }
            }

            public void SetGuid(string newGuid)
            {
                GUID = newGuid;
            }
        }

        [SerializableContract("SimGameContextFactionDefHandler")]
        public class FactionDefHandler : ITypeHandler
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID { get; private set; }

            /// <summary>
            /// Tags holding a FactionDef; only FlashpointEmployer maps to that type.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            GameContextObjectTagEnumList setTagEnums = new GameContextObjectTagEnumList();

            public void Add(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Add(tagEnum);
            }

            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Remove(tagEnum);
            }

            public void Clear()
            {
                setTagEnums.Clear();
            }

            /// <summary>
            /// Saves faction IDs, not objects, as two parallel lists on the save and replaces any
            /// lists already there. Example: with FlashpointEmployer set, the tags list is
            /// ["FlashpointEmployer"] and the values list holds that faction's ID at the same
            /// index.
            /// </summary>
            public void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                simGameSave.FactionDefContainerValues = new List<string>();
                simGameSave.FactionDefContainerTags = new List<string>();

                foreach (var tagEnum in setTagEnums)
                {
                    FactionDef sys = (FactionDef)gameContext.GetObject(tagEnum);
                    simGameSave.FactionDefContainerValues.Add(sys.ID);
                    simGameSave.FactionDefContainerTags.Add(tagEnum.ToString());
                }
            }

            public void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                // If either list is missing there is nothing to restore, so the slots are left
                // unset.
                if (simGameSave.FactionDefContainerValues == null ||
                    simGameSave.FactionDefContainerTags == null)
                {
                    return;
                }

                foreach (var tagEnum in setTagEnums)
                {
                    var tag = tagEnum.ToString();
                    // Tags with no saved entry are skipped. For the others, the ID at the tag's
                    // index in the tags list is resolved to a FactionDef through the data manager.
                    var tagIndex = simGameSave.FactionDefContainerTags.Contains(tag);

                    if (!tagIndex)
                    {
                        continue;
                    }
                    var factionString = simGameSave.FactionDefContainerValues[simGameSave.FactionDefContainerTags.IndexOf(tag)];
                    var factionDef = simState.DataManager.Factions.Get(factionString);
                    if (simGameSave.FactionDefContainerTags.Contains(tagEnum.ToString()))
                    {
                        gameContext.SetObject(tagEnum, factionDef);
                    }
                }
            }

            public void SetGuid(string newGuid)
            {
                GUID = newGuid;
            }
        }

        [SerializableContract("SimGameContextFlashpointHandler")]
        public class FlashpointHandler : ITypeHandler
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public string GUID { get; private set; }

            /// <summary>
            /// Tags holding a Flashpoint; only TargetFlashpoint maps to that type.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            GameContextObjectTagEnumList setTagEnums = new GameContextObjectTagEnumList();

            public void Add(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Add(tagEnum);
            }

            public void Remove(GameContextObjectTagEnum tagEnum)
            {
                setTagEnums.Remove(tagEnum);
            }

            public void Clear()
            {
                setTagEnums.Clear();
            }

            public void SetGuid(string newGuid)
            {
                GUID = newGuid;
            }

            /// <summary>
            /// A failed lookup or cast is logged and that tag is skipped, so the other tags are
            /// still written.
            /// </summary>
            public void Dehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                foreach (var tagEnum in setTagEnums)
                {
                    Flashpoint flashPoint = null;
                    object contextObject = null;
                    try
                    {
                        contextObject = gameContext.GetObject(tagEnum);
                        flashPoint = (Flashpoint)contextObject;
                    }
                    catch
                    {
                        UnityEngine.Debug.LogError(string.Format("Failed to convert {0} object to Flashpoint, object type is: {1}", tagEnum.ToString(), contextObject.GetType()));
                        continue;
                    }
                    references.AddItem(this, tagEnum.ToString(), flashPoint);
                }
            }

            public void Rehydrate(SimGameState simState, GameContext gameContext, SimGameSave simGameSave,
                SerializableReferenceContainer references)
            {
                // A null entry is logged and skipped, because SetObject would throw on null.
                foreach (var tagEnum in setTagEnums)
                {
                    Flashpoint flashpoint = references.GetItem<Flashpoint>(this, tagEnum.ToString());
                    if (flashpoint == null)
                    {
                        UnityEngine.Debug.LogError(string.Format("Flashpoint attatched to TagEnum {0} was null coming from Ref Container", tagEnum.ToString()));
                        continue;
                    }
                    gameContext.SetObject(tagEnum, flashpoint);
                }
            }
        }
    }
}
