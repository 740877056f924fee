/*
 * Holds display settings with defaults set by initialisers: resolution, gamma, windowed mode,
 * monitor, graphics quality, an urban biome cars toggle and a map of mod names to flags. After
 * deserialization, missing graphics settings are rebuilt so readers always find an object.
 */
using System.Collections.Generic;
using UnityEngine;

using BattleTech.Rendering;
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("LocalUserSettings")]
    public class LocalUserSettings
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string resolution = "1920x1080";

        [SerializableMember(SerializationTarget.SaveGame)]
        public float gamma = 0.0f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool windowed = false;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string monitorNumber = "ONE";

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool showUnsupportedResolutions = false;

        [SerializableMember(SerializationTarget.SaveGame)]
        public AdvancedGraphicsSettings advancedSettings;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool disableUrbanBiomeCars;

        [SerializableMember(SerializationTarget.SaveGame)]
        public Dictionary<string, bool> loadedMods = new Dictionary<string, bool>();

        [PostDeserialization]
        public void PostDeserialize()
        {
            if (advancedSettings == null)
            {
                //Old save without this.  Revert to Normal Quality.
                advancedSettings = new AdvancedGraphicsSettings();
                // The enum is cast because SetDefaultQuality takes an integer quality level.
                advancedSettings.SetDefaultQuality((int)AdvancedGraphicsSettings.Quality.Normal);
            }
        }
    }
}
