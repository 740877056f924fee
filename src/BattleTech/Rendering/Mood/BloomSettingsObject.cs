/*
 * A Unity asset, creatable from the asset menu, holding one bloom preset that starts from the
 * default settings.
 */
using System;

namespace BattleTech.Rendering.Mood
{
    [Serializable]
    [UnityEngine.CreateAssetMenu(fileName = "Bloom Preset")]
    public class BloomSettingsObject : UnityEngine.ScriptableObject
    {
        public BTPostProcess.BloomPresetSettings bloomPreset = BTPostProcess.BloomPresetSettings.DefaultSettings;
    }
}
