/*
 * Describes one lighting mood as a Unity asset that bundles sun, weather, sky, fog, post-process
 * and mech settings, with tags used to find it. Assets load from the Resources "Moods" folder,
 * either all at once into a shared static cache or one by name, and can be filtered by tags. A
 * serialized version number lets OnEnable, OnValidate and CheckVersion upgrade older assets in
 * place before use.
 */
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace BattleTech.Rendering.Mood
{
    public class MoodSettings : ScriptableObject
    {
        /// <summary>
        /// The steps run in order and each one raises version by one. An asset at version 0
        /// therefore passes through all four: it negates fogG, sets the sky GI and reflection
        /// intensities to 1, turns night lights off, and ends at 4. A version outside 0–3,
        /// including the initial -1, passes through unchanged.
        /// </summary>
        void UpdateV1()
        {
            if (version == 0)
            {
                fogSettings.fogG = -fogSettings.fogG;
                version = 1;
            }

            if (version == 1)
            {
                skySettings.skyGIIntensity = 1.0f;
                version = 2;
            }

            if (version == 2)
            {
                skySettings.reflectionIntensity = 1.0f;
                version = 3;
            }

            if (version == 3)
            {
                sunlight.nightLights = false;
                version = 4;
            }
        }

        void OnEnable()
        {
            // MOODVERSION is 4, so only assets stored at an earlier version are migrated.
            if (version != MOODVERSION)
            {
                UpdateV1();
            }
        }

        public void CheckVersion()
        {
            if (version != MOODVERSION)
            {
                UpdateV1();
            }
        }

        public void OnValidate()
        {
            if (version != MOODVERSION)
            {
                UpdateV1();
            }
            // Rebuilds the tag set if deserialization left it null, so GetMoods can call
            // ContainsAll on it.
            if (moodTags == null)
            {
                moodTags = new TagSet(BattletechConstants.MoodTags);
            }

            // sunlight and skySettings are validated only while a MoodController exists.
            if (MoodController.HasInstance)
            {
                MoodController.Instance.OnValidate();
                sunlight.Validate();
                skySettings.Validate();
            }

            // RefreshName changes the weatherSettings field in place, copying the camera VFX
            // prefab's name into weatherVFXName. WeatherController later uses that name to load
            // and match the effect.
            if (!UnityEngine.Application.isPlaying)
            {
                weatherSettings.RefreshName();
            }
        }

        private static readonly int MOODVERSION = 4;
        /// <summary>
        /// Filled on first use by GetAllMoods and shared by every caller after that.
        /// </summary>
        private static List<MoodSettings> allMoods = null;
        
        static public List<MoodSettings> GetAllMoods(bool forceReloadFromDisk)
        {
            // Passing true replaces the cache with a new list, while earlier callers keep the old
            // list object. Anything in the folder that is not a MoodSettings is skipped.
            if (allMoods == null || forceReloadFromDisk)
            {
                var assets = Resources.LoadAll("Moods", typeof(MoodSettings));
                allMoods = new List<MoodSettings>();

                foreach (var asset in assets)
                {
                    var mood = asset as MoodSettings;
                    if (mood != null)
                    {
                        allMoods.Add(mood);
                    }
                }
            }

            return allMoods;
        }

        static public List<MoodSettings> GetMoods(TagSet tags)
        {
            var moods = new List<MoodSettings>();
            var allMoods = GetAllMoods(false);

            foreach (var mood in allMoods)
            {
                // A mood is kept only if its own tags include every requested tag.
                if (mood.moodTags.ContainsAll(tags))
                {
                    moods.Add(mood);
                }
            }

            return moods;
        }

        static public MoodSettings LoadByName(string name)
        {
            // Resources.Load returns null when no asset exists at this path.
            return Resources.Load<MoodSettings>("Moods/" + name);
        }

        public string GetFriendlyName()
        {
            if (string.IsNullOrEmpty(this.uniqueFriendlyName))
            {
                // Inserts a space before each capital letter that follows a word character, so an
                // asset named "DesertDusk" gives "Desert Dusk".
                return Regex.Replace(this.name, @"(\B[A-Z])", @" $1");
            }
            return this.uniqueFriendlyName;
        }

        [FormerlySerializedAs("friendlyName")]
        public string uniqueFriendlyName = string.Empty;

        [SerializeField, HideInInspector]
        private int version = -1;

        [JsonIgnore]
        public static readonly string DefaultMood = "Baseline";
        
        public BTSunlight.SunlightSettings sunlight = BTSunlight.SunlightSettings.DefaultSettings;
        
        public WeatherController.WeatherSettings weatherSettings = WeatherController.WeatherSettings.DefaultSettings;
        public SkyScattering.SkySettings skySettings = SkyScattering.SkySettings.DefaultSettings;
        public FogScattering.FogScatteringSettings fogSettings = FogScattering.FogScatteringSettings.DefaultSettings;
        public BTPostProcess.TonemapperSettings tonemapSettings = BTPostProcess.TonemapperSettings.DefaultSettings;
        public BTPostProcess.BloomSettings bloomSettings = BTPostProcess.BloomSettings.DefaultSettings;
        public BTPostProcess.ColorGradingSettings colorSettings = BTPostProcess.ColorGradingSettings.DefaultSettings;
        public GlobalAdjustments.MechSettings mechSettings = GlobalAdjustments.MechSettings.DefaultSettings;
        public BTPostProcess.FlareSettings flareSettings = BTPostProcess.FlareSettings.DefaultSettings;

        [SerializeField]
        public TagSet moodTags = new TagSet(BattletechConstants.MoodTags);

        [Range(0, 360)]
        public float sunXRotation;

        [Range(0, 360)]
        public float sunYRotation;

        public Cubemap reflectionMap;
    }
}
