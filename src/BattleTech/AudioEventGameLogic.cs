namespace BattleTech
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using fastJSON;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using UnityEngine;

    /// <summary>
    /// Audio event game logic.
    /// </summary>
    [SerializableContract("AudioEventGameLogic")]
    public class AudioEventGameLogic : EncounterObjectGameLogic
    {
        /// <summary>
        /// The object type associated with this logic type.
        /// </summary>
        /// <value>The object type for this game logic.</value>
        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.AudioEvent;
            }
        }

        /// <summary>
        /// Gets or sets the audio event entry index.
        /// This is the number of the selected AudioEventEntry.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public int audioEventEntryIndex = 0;

        /// <summary>
        /// Gets or sets the audio event entry text.
        /// This is the name of the AudioEventEntry chosen for spawning.
        /// This data is included in clone/serialize operations.
        /// And is the source of truth for behavior.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public string audioEventEntryText = "NONE";


        /// <summary>
        /// AkGameObj prefab to use for playing the configured event.
        /// </summary>
        public AkGameObj overrideAudioObject = null;


        /// <summary>
        /// The path to the prefab.
        /// The prefab must contain a matching <see cref="TaggedObject"/> component.
        /// </summary>
        /// <remarks>
        /// NOTE: The path is relative to the Unity project, not the OS local file system.
        /// </remarks>
        [JsonIgnore]
        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/AudioEvent.prefab";

        /// <summary>
        /// Builds the item registry.
        /// </summary>
        /// <param name="combat">Combat.</param>
        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        /// <summary>
        /// Contracts the initialize.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }

        /// <summary>
        /// Does this audio event have an event configured to play.
        /// </summary>
        /// <returns><c>true</c>, if audio event was hased, <c>false</c> otherwise.</returns>
        public bool HasAudioEvent()
        {
            // "NONE" is the default value, so null, empty and "NONE" all count as no event
            // configured.
            return (!string.IsNullOrEmpty(audioEventEntryText) && audioEventEntryText != "NONE");
        }

        /// <summary>
        /// Validate the specified encounterObjectDict.
        /// </summary>
        /// <param name="encounterObjectDict">Encounter object dict.</param>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict);

            // A missing event adds one required-field entry; the base entries are kept in the same
            // list.
            if (!HasAudioEvent())
            {
                EncounterObjectValidationEntry validationResult = EncounterObjectValidationEntry.MissingRequiredField(
                            encounterObject: this,
                            name: "PlayAudioEventResult",
                            fieldName: "Audio Event"
                        );
                results.Add(validationResult);
            }

            return results;
        }

        /// <summary>
        /// Size this instance.
        /// </summary>
        public override int Size()
        {
            // Must equal the bytes written by Save: an int followed by a string whose size depends
            // on its length.
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // audioEventEntryIndex
                ZENVORIA.Util.Serialization.StorageSpaceString(audioEventEntryText);
        }

        /// <summary>
        /// Returns true if we should write this object to the stream.
        /// </summary>
        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Plays the audio event.
        /// </summary>
        public void PlayAudioEvent()
        {
            // Requires a Layer object in the combat item registry; its audioEventDefId picks the
            // definition, and the entry text picks the event.
            EncounterLayerData levelData = Combat.ItemRegistry.GetObjectOfType<EncounterLayerData>(TaggedObjectType.Layer);

            // Playback uses only the entry text. The index is stored but never read here.
            AudioEventManager.PlayAudioEvent(levelData.audioEventDefId, audioEventEntryText, overrideAudioObject);
        }

        /// <summary>
        /// Save the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Save(SerializationStream stream)
        {
            // The stream order is index, then text. Load must read in the same order, and Size
            // must count both.
            base.Save(stream);
            stream.PutInt(audioEventEntryIndex); // 1
            stream.PutString(audioEventEntryText); // 2
        }

        /// <summary>
        /// Load the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.audioEventEntryIndex = stream.GetInt();
            // Mirrors Save. The text read here is what PlayAudioEvent uses.
            this.audioEventEntryText = stream.GetString();
        }

        /// <summary>
        /// Loads the complete.
        /// </summary>
        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        /// <summary>
        /// Converts to json.
        /// </summary>
        /// <returns>The serialization result.</returns>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// Raises the from json event.
        /// </summary>
        /// <param name="json">Json.</param>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Generates the JSO n_ template.
        /// </summary>
        /// <returns>A JSON serialization result.</returns>
        public override string GenerateJSONTemplate()
        {
            // Built from a new instance, so the template shows index 0 and text "NONE".
            AudioEventGameLogic dummy = new AudioEventGameLogic();
            return JSONSerializationUtility.ToJSON(dummy);
        }
    }
}
