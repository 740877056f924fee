/*
 * Holds user preferences: language, difficulty, date format, camera motion and automation,
 * cinematic chances, audio volumes, subtitles and chat, key binding data, and the skirmish custom
 * units and lances with the last lances used. Field initialisers give the defaults for a fresh
 * instance, and fields without one default to false, null or zero. Every member except screenShare
 * and lockCursor is tagged for SaveGame serialization; those two are tagged for Persistence only.
 * After deserialization the two lance collections are replaced with empty ones when missing, so
 * later readers find objects there.
 */
using UnityEngine;

using BattleTech;
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("CloudSettings")]
    public class CloudUserSettings
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string languageId = "English";

        [SerializableMember(SerializationTarget.SaveGame)]
        public string difficulty = "Normal";

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool verbose = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool tutorials = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string dateFormatId = "MDY";

        [SerializableMember(SerializationTarget.SaveGame)]
        public float cameraPanSpeed = 1.0f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float cameraRotateSpeed = 1.0f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float cameraZoomSpeed = 1.0f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool cameraInvertX = false;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool cameraInvertY = false;

        [SerializableMember(SerializationTarget.Persistence)]
        public bool screenShare = false;
        [SerializableMember(SerializationTarget.Persistence)]
        public bool lockCursor = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string keybindData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool cameraEdgePush = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool autoCenterOnSelection = true;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool autoSelectNextUnit = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float sprintFollow = 0.75f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float moveFollow = 0.75f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool useTargetCam = true;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool useAttackCam = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool speedUpCombat;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool zoomToNewContacts;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool showUIDuringAttacks;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float autoZoomChance = 0.5f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float cinematicZoomChance = 0.5f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float enemyCinematic = 0.75f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float meleeCinematic = 0.75f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float jumpCinematic = 0.75f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool optOut;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float masterVolume = 100f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float musicVolume = 100f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float voiceVolume = 100f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float sfxVolume = 100f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float ambienceVolume = 100f;
        [SerializableMember(SerializationTarget.SaveGame)]
        public float cinematicVolume = 100f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool subtitles = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool pilotVO = true;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool playAudioInBackground;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool displayChat = true;

        /// <summary>
        /// The backing field is private but still serialized. Outside code reaches it through the
        /// LastUsedLances property, which validates it on each read.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private LastUsedLances lastUsedLances;
        public LastUsedLances LastUsedLances
        {
            get
            {
                // Validation runs again against the current customUnitsAndLances on every read,
                // because either collection can change without the other. A null field is returned
                // as null, without validation.
                if (lastUsedLances != null)
                {
                    lastUsedLances.ValidateVsCustomLances(customUnitsAndLances);
                }
                return lastUsedLances;
            }

            set { lastUsedLances = value; }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public SkirmishUnitsAndLances customUnitsAndLances;

        [PostDeserialization]
        public void PostDeserialize()
        {
            // Reading through the property validates an existing value against
            // customUnitsAndLances as it stands here, before that field's own null check below.
            if (LastUsedLances == null)
            {
                LastUsedLances = new LastUsedLances();
            }
            if (customUnitsAndLances == null)
            {
                // Data that lacks this member gets an empty collection, so ClearMechDefs and
                // ClearLanceDefs have something to act on.
                customUnitsAndLances = new SkirmishUnitsAndLances();
            }
        }
    }
}
