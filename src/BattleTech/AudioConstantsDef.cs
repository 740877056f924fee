/*
 * Holds audio tuning values and per-event voice-over settings that are filled from the
 * "AudioConstants" resource, and shares them through one lazily created instance. GetInstance
 * builds that instance on the first call and requests the resource from the game's data manager.
 * The load callback applies the JSON onto the existing object and only then sets Ready. The lookup
 * methods return default entries for events that have no configured entry. GenerateJSONTemplate
 * builds a separate blank object that lists every event, for use as a starting JSON file.
 */
using fastJSON;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;

namespace BattleTech
{
    public class AudioConstantsDef : IJsonTemplated
    {
        /// <summary>
        /// Shared object returned by GetInstance; it stays null until the first call.
        /// </summary>
        private static AudioConstantsDef instance;

        public const string MUSICTRIGGERS_COMBAT = "audioeventdef_musictriggers_combat";

        public const string MUSICTRIGGERS_SIMGAME = "audioeventdef_musictriggers_simgame";

        public const string UIINTERACTIONS = "audioeventdef_uiinteractions";

        public const string SIMGAME_BARK_VO = "audioeventdef_simgame_vo_barks";

        public const string SIMGAME_AMBIENT_VO = "audioeventdef_simgame_vo_ambient";

        public const string SIMGAME_ARGO = "audioeventdef_simgame_argo";

        /// <summary>
        /// When true, GetVOPlayChance returns 1 for every category, so every line passes its chance
        /// check.
        /// </summary>
        public bool DEBUG_Always_Play_VO;

        public string audioEmitterPrefab;

        public int maxShortAudioEmitters;

        public int maxLongAudioEmitters;

        public float rallyHealthPercentageThreshold;

        public float distanceToTargetRTPCThreshold;

        public float audioFadeDuration;

        public float ambientVODelay;

        public float ambientVOChance;
        
        /// <summary>
        /// Per-event pilot voice-over settings read from JSON; GetVOEntryData falls back to
        /// VOEntryData.Default() for any event missing here.
        /// </summary>
        [JsonSerialized]
        public Dictionary<VOEvents, VOEntryData> VOEventData = new Dictionary<VOEvents, VOEntryData>();

        /// <summary>
        /// Same idea for computer voice-over events, with ComputerVOEntryData.Default() as the
        /// fallback in GetComputerVOEntryData.
        /// </summary>
        [JsonSerialized]
        public Dictionary<ComputerVOEvents, ComputerVOEntryData> ComputerVOEventData = new Dictionary<ComputerVOEvents, ComputerVOEntryData>();

        /// <summary>
        /// Probabilities that GetVOPlayChance returns for the matching category; for example,
        /// Common yields 0.5 unless another value has been assigned.
        /// </summary>
        public float VOPlayChance_Always = 1f;

        public float VOPlayChance_Common = 0.5f;

        public float VOPlayChance_Uncommon = 0.1f;

        public float VOPlayChance_Rare = 0.02f;

        // this may or may not be overwritten by settings from the audioconstants json
        public float QueuedAudioDelay = 0.3f;

        public float AttackPreFireDuration = 1f;

        public float AttackAfterFireDelay = 1f;

        public float AttackAfterFireDuration = 1f;

        public float AttackAfterCompletionDuration = 1f;

        /// <summary>
        /// Excluded from JSON and supplies the DataManager that LoadFromManifest uses; GetInstance
        /// replaces it on every call.
        /// </summary>
        [JsonIgnore]
        private GameInstance gameInstance;

        /// <summary>
        /// Becomes false when LoadFromManifest starts and true only after OnDataLoaded has applied
        /// the JSON; until then, fields hold their initializer values.
        /// </summary>
        [JsonIgnore]
        public bool Ready { get; private set; }

        /// <summary>
        /// Leaves gameInstance null, so an object built this way cannot run LoadFromManifest;
        /// GenerateJSONTemplate uses it for a blank object.
        /// </summary>
        public AudioConstantsDef()
        {
            this.gameInstance = null;
        }

        public AudioConstantsDef(GameInstance gameInstance)
        {
            this.gameInstance = gameInstance;
        }

        /// <summary>
        /// Only the first call creates the object and starts its load; later calls just swap in the
        /// given gameInstance and never reload. The returned object may therefore not be Ready yet.
        /// </summary>
        public static AudioConstantsDef GetInstance(GameInstance gameInstance)
        {
            if (instance == null)
            {
                instance = new AudioConstantsDef(gameInstance);
                instance.LoadFromManifest();
            }
            else
            {
                instance.gameInstance = gameInstance;
            }

            return instance;
        }

        /// <summary>
        /// Requests the "AudioConstants" resource as a string, with OnDataLoaded as its callback,
        /// then processes the request; the loaded values appear only once that callback runs.
        /// </summary>
        private void LoadFromManifest()
        {
            Ready = false;

            Data.LoadRequest request = gameInstance.DataManager.CreateLoadRequest(null, false);
            request.AddLoadRequest<string>(BattleTechResourceType.AudioConstants, "AudioConstants", OnDataLoaded, false);
            request.ProcessRequests(10u);
        }

        /// <summary>
        /// Fills this same object rather than a new one, so references held by callers see the
        /// loaded values; if FromJSON throws, Ready stays false.
        /// </summary>
        private void OnDataLoaded(string id, string json)
        {
            FromJSON(json);
            Ready = true;
        }

        /// <summary>
        /// A missing key yields a fresh default entry instead of a failed lookup, so callers can
        /// always read settings for any event.
        /// </summary>
        public VOEntryData GetVOEntryData(VOEvents voEvent)
        {
            VOEntryData returnData;

            if (!VOEventData.TryGetValue(voEvent, out returnData))
            {
                returnData = VOEntryData.Default();
            }

            return returnData;
        }
        public ComputerVOEntryData GetComputerVOEntryData(ComputerVOEvents voEvent)
        {
            ComputerVOEntryData returnData;

            if (!ComputerVOEventData.TryGetValue(voEvent, out returnData))
            {
                returnData = ComputerVOEntryData.Default();
            }

            return returnData;
        }

        /// <summary>
        /// Debug override first, then category mapping; with default fields, Rare gives 0.02,
        /// Special gives Common's 0.5, and any unlisted value gives 1.
        /// </summary>
        public float GetVOPlayChance(VOPlayChance playChance)
        {
            if(DEBUG_Always_Play_VO)
            {
                return 1.0f;
            }

            switch(playChance)
            {
                case VOPlayChance.Always:
                    return VOPlayChance_Always;
                case VOPlayChance.Common:
                    return VOPlayChance_Common;
                case VOPlayChance.Uncommon:
                    return VOPlayChance_Uncommon;
                case VOPlayChance.Rare:
                    return VOPlayChance_Rare;
                case VOPlayChance.Special:
                    // special relies on code logic for performing the event, so always just return common here
                    return VOPlayChance_Common;
                default:
                    return 1.0f;
            }
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AudioConstantsDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AudioConstantsDef>(this, json);
        }

        /// <summary>
        /// Serializes a new object instead of this one, so the template carries placeholder entries
        /// (generic switch, Always, zeros, true) and initializer defaults, never the loaded values.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            AudioConstantsDef data = new AudioConstantsDef();

            foreach (VOEvents voEvent in Enum.GetValues(typeof(VOEvents)))
            {
                data.VOEventData.Add(voEvent, new VOEntryData(voEvent, AudioSwitch_dialog_lines_pilots.generic, VOPlayChance.Always, 0, 0, 0, true));
            }
            foreach (ComputerVOEvents voEvent in Enum.GetValues(typeof(ComputerVOEvents)))
            {
                data.ComputerVOEventData.Add(voEvent, new ComputerVOEntryData(voEvent, AudioSwitch_dialog_lines_computer_ai.warning_generic, VOPlayChance.Always, 0, 0, true));
            }

            return JSONSerializationUtility.ToJSON<AudioConstantsDef>(data);
        }
    }
}
