using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// The player's advanced video settings, kept with the local user settings. Quality values are
    /// dropdown indices (0 low .. 2 high, 3 ultra where a setting has it); the Enabled values are 0 or 1.
    /// Also holds the resolution and monitor helpers of the video settings screen.
    /// </summary>
    [SerializableContract("AdvancedGraphicsSettings")]
    public class AdvancedGraphicsSettings
    {
        public enum Quality
        {
            Low,
            Normal,
            High,
            Ultra
        }

        /// <summary>Order matches the quality dropdown and the engine's quality levels; CUSTOM is last.</summary>
        public enum OverallQuality
        {
            LOW,
            MEDIUM,
            HIGH,
            ULTRA,
            CUSTOM
        }

        public static readonly string[] MonitorNames = { "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT" };

        /// <summary>When set, renderers apply the engine's quality level instead of these settings.</summary>
        public static bool UseBuiltInSettings;

        /// <summary>Narrowest aspect ratio offered (16:10) and the ratio from which a screen counts as ultra-wide (21:9).</summary>
        private const float MinSupportedAspect = 1.6f - 0.01f;
        private const float UltraWideAspect = 21f / 9f - 0.05f;

        [SerializableMember(SerializationTarget.SaveGame)]
        public OverallQuality CurrentOverallQuality = OverallQuality.MEDIUM;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int TerrainQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int TreeQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MeshQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int LightingQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ShadowQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int TextureQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int EffectsQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int BloomQuality = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int AmbientOcclusionEnabled = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int HighQualityUIEnabled = 1;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int AntialiasingEnabled;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int MotionBlurEnabled;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int ReflectionEnabled;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int VsyncEnabled = 1;

        /// <summary>
        /// Sets every setting to what the overall level (0 low .. 3 ultra) implies: three-choice settings
        /// stop at high, ambient occlusion and the UI switch on from medium, antialiasing and motion blur
        /// from high, reflections at ultra. VSync is set by hand and stays as it is.
        /// </summary>
        public void SetDefaultQuality(int level)
        {
            level = Mathf.Clamp(level, 0, 3);
            int threeChoice = Mathf.Min(level, 2);
            TerrainQuality = TreeQuality = MeshQuality = TextureQuality = BloomQuality = threeChoice;
            LightingQuality = ShadowQuality = EffectsQuality = level;
            AmbientOcclusionEnabled = HighQualityUIEnabled = level >= 1 ? 1 : 0;
            AntialiasingEnabled = MotionBlurEnabled = level >= 2 ? 1 : 0;
            ReflectionEnabled = level >= 3 ? 1 : 0;
            CurrentOverallQuality = (OverallQuality)level;
        }

        /// <summary>
        /// Sets the overall level, which the saved settings don't keep, from the loaded options, which stay as they are:
        /// the engine's quality level where they are its preset, else CUSTOM. False: nothing saved changed.
        /// </summary>
        public bool SyncToUnityBuiltIn()
        {
            int level = QualitySettings.GetQualityLevel();
            AdvancedGraphicsSettings preset = new AdvancedGraphicsSettings();
            preset.SetDefaultQuality(level);
            bool isPreset = level <= (int)OverallQuality.ULTRA && TerrainQuality == preset.TerrainQuality && TreeQuality == preset.TreeQuality
                && MeshQuality == preset.MeshQuality && LightingQuality == preset.LightingQuality && ShadowQuality == preset.ShadowQuality
                && TextureQuality == preset.TextureQuality && EffectsQuality == preset.EffectsQuality && BloomQuality == preset.BloomQuality
                && AmbientOcclusionEnabled == preset.AmbientOcclusionEnabled && HighQualityUIEnabled == preset.HighQualityUIEnabled
                && AntialiasingEnabled == preset.AntialiasingEnabled && MotionBlurEnabled == preset.MotionBlurEnabled && ReflectionEnabled == preset.ReflectionEnabled;
            CurrentOverallQuality = isPreset ? (OverallQuality)level : OverallQuality.CUSTOM;
            return false;
        }

        public static string GetResolutionString(int width, int height)
        {
            return width + "x" + height;
        }

        /// <summary>Reads "1920x1080"; anything else gives the current screen resolution.</summary>
        public static Resolution GetResolutionFromString(string resolution)
        {
            if (!string.IsNullOrEmpty(resolution))
            {
                string[] parts = resolution.ToLowerInvariant().Split('x');
                int width, height;
                if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out width) && int.TryParse(parts[1].Trim(), out height))
                {
                    return new Resolution { width = width, height = height, refreshRate = Screen.currentResolution.refreshRate };
                }
            }
            return Screen.currentResolution;
        }

        /// <summary>The screen's sizes at 16:10 or wider, each size once.</summary>
        public static List<Resolution> GetSupportedResolutions()
        {
            List<Resolution> supported = new List<Resolution>();
            foreach (Resolution r in Screen.resolutions)
            {
                if (r.height > 0 && (float)r.width / r.height >= MinSupportedAspect
                    && !supported.Exists(x => x.width == r.width && x.height == r.height))
                {
                    supported.Add(r);
                }
            }
            return supported;
        }

        /// <summary>The supported size nearest to the given one, or the given one when none is supported.</summary>
        public static Resolution GetClosestSupportedResolution(Resolution resolution)
        {
            Resolution best = resolution;
            int bestDistance = int.MaxValue;
            foreach (Resolution r in GetSupportedResolutions())
            {
                int distance = Mathf.Abs(r.width - resolution.width) + Mathf.Abs(r.height - resolution.height);
                if (distance < bestDistance)
                {
                    best = r;
                    bestDistance = distance;
                }
            }
            return best;
        }

        public static bool IsCurrentResolutionSupportedUltraWide()
        {
            return Screen.height > 0 && (float)Screen.width / Screen.height >= UltraWideAspect;
        }

        /// <summary>Index of the monitor name; an unknown name is the first monitor.</summary>
        public static int NameToDisplayNumber(string name)
        {
            int index = System.Array.IndexOf(MonitorNames, name);
            return index < 0 ? 0 : index;
        }

        public static string DisplayNumberToName(int displayNumber)
        {
            return displayNumber >= 0 && displayNumber < MonitorNames.Length ? MonitorNames[displayNumber] : MonitorNames[0];
        }
    }
}
