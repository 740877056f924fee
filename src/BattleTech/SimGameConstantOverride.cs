/*
 * Holds sim-game constant overrides as strings in a two-level map from a constant type key to a
 * member name to a value. It writes them into the live SimGameState.Constants by reflection: the
 * type key resolves to a member of SimGameConstants, the name to a member of that member's type,
 * and the string is converted to that type before being set. Initialize must supply the sim state
 * before anything is applied. Dehydrate flattens the map into three aligned lists for the save
 * game, and Rehydrate rebuilds the map without applying it. SimGameConstants keeps one shared
 * instance, filled from JSON through the game's data manager on first request.
 */
using ZENVORIA.Logging;
using System.Collections.Generic;
using BattleTech.Serialization;
using System;
using ZENVORIA;
using ZENVORIA.Util;
using ZENVORIA.Reflection;

namespace BattleTech
{
    [SerializableContract("SimGameConstantOverride")]
    public class SimGameConstantOverride
    {
        /// <summary>
        /// Not saved; set by Initialize and needed by ApplyOverride, which reads
        /// simState.Constants.
        /// </summary>
        [NonSerialized]
        SimGameState simState;

        public void Initialize(SimGameState state)
        {
            simState = state;
        }

        /// <summary>
        /// Three parallel lists: entry i of each list holds the type key, member name and value of
        /// one override.
        /// </summary>
        [SerializableContract("SimGameConstantOverrideSave")]
        public class SimGameConstantOverrideSave
        {
            [SerializableMember(SerializationTarget.SaveGame)]
            public List<string> overrideMemberKeys;
            [SerializableMember(SerializationTarget.SaveGame)]
            public List<string> overrideValueKeys;
            [SerializableMember(SerializationTarget.SaveGame)]
            public List<string> overrideValues;

            public SimGameConstantOverrideSave()
            {
                overrideMemberKeys = new List<string>();
                overrideValueKeys = new List<string>();
                overrideValues = new List<string>();
            }

        }

        /// <summary>
        /// Walks every type key and every member name within it, appending one entry per override
        /// to each list, so index i stays aligned across all three.
        /// </summary>
        public SimGameConstantOverrideSave Dehydrate()
        {
            SimGameConstantOverrideSave save = new SimGameConstantOverrideSave();

            foreach(string constantType in ConstantOverrides.Keys)
            {
                foreach(string constantName in ConstantOverrides[constantType].Keys)
                {
                    save.overrideMemberKeys.Add(constantType);
                    save.overrideValueKeys.Add(constantName);
                    save.overrideValues.Add(ConstantOverrides[constantType][constantName]);
                }
            }
            return save;
        }

        /// <summary>
        /// A null block is logged and ignored. Overrides are stored with apply false, so
        /// ApplyAllOverrides must run afterwards to reach the constants. The loop runs to the count
        /// of overrideValues and reads the same index from the other two lists.
        /// </summary>
        public void Rehydrate(SimGameConstantOverrideSave save)
        {
            if(save == null)
            {
                log.LogWarning("Attempting to rehydrate with a null save block");
                return;
            }
            for(int i = 0; i < save.overrideValues.Count; i++)
            {
                AddOverride(save.overrideMemberKeys[i], save.overrideValueKeys[i], save.overrideValues[i], false);
            }
        }

        [NonSerialized]
        private static readonly ILog log = Logger.GetLogger("SimGame.Constant.Overrides", LogLevel.Warning);

        /// <summary>
        /// Keyed by type key, then by member name. Values stay as strings and are converted only
        /// when applied.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ConstantOverrides = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Adds every constant of the option at idx in the setting's Options. A null setting does
        /// nothing, and an idx outside Options throws from the indexer.
        /// </summary>
        public void AddOverride(SimGameDifficulty.DifficultySetting setting, int idx, bool apply)
        {
            if(setting == null)
            {
                return;
            }

            SimGameDifficulty.DifficultyOption opt = setting.Options[idx];

            if(opt.DifficultyConstants != null)
            {
                foreach (SimGameDifficulty.DifficultyConstantValue constant in opt.DifficultyConstants)
                {
                    AddOverride(constant.ConstantType, constant.ConstantName, constant.ConstantValue, apply);
                }
            }
        }

        /// <summary>
        /// Add override value. Apply should be false when rehydrating.
        /// </summary>
        /// <param name="constantType"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="apply"></param>
        public void AddOverride(string constantType, string key, object value, bool apply)
        {

            if(string.IsNullOrEmpty(constantType))
            {
                log.LogWarning("Cannot add an override without a constant type.");
                return;
            }
            if(string.IsNullOrEmpty(key))
            {
                log.LogWarning("Cannot add an override without a member name.");
                return;
            }
            //value can be empty, just don't use an empty value.
            if(value == null)
            {
                log.LogWarning("Cannot add an override without an override value.");
                return;
            }


            // The inner map is created on first use of a type key. A repeated key and name pair
            // overwrites the stored string, so the last value wins; a value of 5000 is stored as
            // "5000".
            if(!ConstantOverrides.ContainsKey(constantType))
            {
                ConstantOverrides.Add(constantType, new Dictionary<string, string>());
            }
            
            if(!ConstantOverrides[constantType].ContainsKey(key))
            {
                ConstantOverrides[constantType].Add(key, value.ToString());
            }
            else
            {
                ConstantOverrides[constantType][key] = value.ToString();
            }

            // Applying right away reads simState, so Initialize must have run first.
            if(apply)
            {
                ApplyOverride(constantType, key);
            }
        }

        /// <summary>
        /// Type keys that do not resolve to a member of SimGameConstants are skipped whole;
        /// ApplyOverride repeats that lookup for each name.
        /// </summary>
        public void ApplyAllOverrides()
        {
            foreach(string constantType in ConstantOverrides.Keys)
            {
                MemberInfoHelper member = MemberInfoHelper.GetHelper(typeof(SimGameConstants), constantType);
                if(member == null)
                {
                    continue;
                }

                foreach(string constantName in ConstantOverrides[constantType].Keys)
                {
                    ApplyOverride(constantType, constantName);
                }
            }
        }

        /// <summary>
        /// Both names must already be in ConstantOverrides, since the dictionary indexer throws
        /// otherwise. Other failures are silent: an unknown type key, an unknown member name or a
        /// string that ConvertValue turns into null all return with no change and no log entry.
        /// </summary>
        public void ApplyOverride(string constantType, string constantName)
        {
            MemberInfoHelper member = MemberInfoHelper.GetHelper(typeof(SimGameConstants), constantType);
            if (member == null)
            {
                return;
            }

            Type consType = member.GetMemberType();

            object consObject = member.GetValue(simState.Constants, null);

            string constantValue = ConstantOverrides[constantType][constantName];

            MemberInfoHelper consMember = MemberInfoHelper.GetHelper(consType, constantName);
            if(consMember == null)
            {
                return;
            }

            object val = JSONSerializationUtility.ConvertValue(consMember.GetMemberType(), constantValue);

            if(val == null)
            {
                return;
            }

            // Passed by ref so the helper can write the member on the object read from
            // simState.Constants above.
            consMember.SetValue(ref consObject, val);
        }

    }

    /// <summary>
    /// Holds the typed constant groups read from the SimGameConstants JSON resource. Setters are
    /// private, so values arrive only through the constructors or JSON deserialization into this
    /// object.
    /// </summary>
    public class SimGameConstants : IJsonTemplated
    {
        /// <summary>
        /// Process-wide instance returned by GetInstance. It survives ClearGameState, which drops
        /// only its game reference.
        /// </summary>
        private static SimGameConstants instance = null;

        public HeraldryDef Player1sMercUnitHeraldryDef { get; private set; }

        private bool ready = false;

        /// <summary>
        /// False until OnDataLoaded has parsed the JSON, so callers of GetInstance can test it
        /// before reading any constants.
        /// </summary>
        public bool Ready { get { return ready; } }

        public TravelConstantsDef Travel { get; private set; }
        public TimeConstantsDef Time { get; private set; }
        public FinancesConstantsDef Finances { get; private set; }
        public ShopConstantsDef Shop { get; private set; }
        public PilotConstantsDef Pilot { get; private set; }
        public SalvageConstantsDef Salvage { get; private set; }
        public StoryConstantsDef Story { get; private set; }
        public SimDebugConstantsDef Debug { get; private set; }
        public MechLabConstantsDef MechLab { get; private set; }
        public SimPilotProgressionConstantsDef Progression { get; private set; }
        public FlashpointConstantsDef Flashpoints { get; private set; }
        public CareerModeConstantsDef CareerMode { get; private set; }


        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameConstants>(this, json);
        }

        /// <summary>
        /// Serializes an instance built with a null game and default-constructed groups, which
        /// gives the JSON layout with every field at its type default.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(
                new SimGameConstants(null, new TravelConstantsDef(), new TimeConstantsDef(), new FinancesConstantsDef(),
                    new ShopConstantsDef(), new PilotConstantsDef(), new SalvageConstantsDef(), new StoryConstantsDef(),
                    new SimDebugConstantsDef(), new MechLabConstantsDef(), new SimPilotProgressionConstantsDef(), new FlashpointConstantsDef(), new CareerModeConstantsDef())
            );
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameConstants>(this);
        }

        public SimGameConstants(string json)
        {
            FromJSON(json);
        }

        public SimGameConstants(GameInstance game)
        {
            this.game = game;
        }

        public SimGameConstants(GameInstance game, TravelConstantsDef travel, TimeConstantsDef time, FinancesConstantsDef finances, ShopConstantsDef shop, PilotConstantsDef pilot, SalvageConstantsDef salvage, StoryConstantsDef story, SimDebugConstantsDef debug, MechLabConstantsDef mechLab, SimPilotProgressionConstantsDef prog, FlashpointConstantsDef flashpoints, CareerModeConstantsDef career)
            
        {
            this.game = game;
            this.Travel = travel;
            this.Time = time;
            this.Finances = finances;
            this.Shop = shop;
            this.Pilot = pilot;
            this.Salvage = salvage;
            this.Story = story;
            this.Debug = debug;
            this.MechLab = mechLab;
            this.Progression = prog;
            this.Flashpoints = flashpoints;
            this.CareerMode = career;
        }

        /// <summary>
        /// The first call creates the instance and requests its data through the game's
        /// DataManager, so game must not be null then. Later calls only swap in the new game and do
        /// not reload.
        /// </summary>
        public static SimGameConstants GetInstance(GameInstance game)
        {
            if (instance == null)
            {
                instance = new SimGameConstants(game);
                instance.LoadFromManifest();
            }
            else
            {
                instance.game = game;
            }

            return instance;
        }

        /// <summary>
        /// Drops the game reference but keeps the loaded constants for the next GetInstance.
        /// </summary>
        public static void ClearGameState()
        {
            if (instance != null)
            {
                instance.game = null;
            }
        }

        /// <summary>
        /// Requests the SimGameConstants string resource, with OnDataLoaded as the callback, then
        /// starts processing the request.
        /// </summary>
        private void LoadFromManifest()
        {
            var load = game.DataManager.CreateLoadRequest();
            load.AddLoadRequest<string>(BattleTechResourceType.SimGameConstants, "SimGameConstants", OnDataLoaded);
            load.ProcessRequests();
        }

        private void OnDataLoaded(string id, string json)
        {
            FromJSON(json);
            ready = true;
        }

        private GameInstance game;
    }
}
