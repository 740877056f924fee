/*
 * Applies a mood asset to the scene's lighting, weather, sky, fog, post-processing, reflection
 * probe, terrain textures and audio, and keeps a single instance registered as a static singleton.
 * OnEnable caches the main camera's rendering components, creates any missing sun light,
 * reflection probe and weather controller, and in play mode waits for rendering to start before
 * the first ApplyMood. ApplyMood pushes settings through ApplyMoodSettings and then schedules
 * follow-up global illumination refreshes. In play mode those refreshes run as coroutines; in edit
 * mode Update counts down frameWait instead. Audio is refreshed from the mood's tags when an
 * encounter begins, or during ApplyMood when music is requested and a combat exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.PostProcessing;
using ZENVORIA;

namespace BattleTech.Rendering.Mood {
    /// <summary>
    /// Because of this attribute OnEnable, OnDisable and Update also run in the editor, which is
    /// why many branches test Application.isPlaying or Application.isEditor.
    /// </summary>
    [ExecuteInEditMode]
    public class MoodController : MonoBehaviour {

        /// <summary>
        /// Every log message from this class, including mood application, goes out on the
        /// "AudioEvents" logger channel.
        /// </summary>
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("AudioEvents");
        
        // singleton
        private static MoodController _instance = null;
        /// <summary>
        /// Set by the first controller to run Initialize, and cleared in OnDestroy only by that
        /// same registered instance.
        /// </summary>
        private static bool _hasInstance = false;
        public static MoodController Instance { get { return _instance; } }
        public static bool HasInstance { get { return _hasInstance; } }

        private static readonly float proxyThreshold = 5f;

        /// <summary>
        /// Edit-mode countdown driven by Update: -1 means idle, a positive value is decremented
        /// once per frame, and 0 triggers a settings or GI refresh.
        /// </summary>
        private int frameWait = -1;

        public Light sunlight;
        public ReflectionProbe refProbe;
        public GameObject probeSky;

        /// <summary>
        /// Created in CheckComponents from the reflection fog shader and destroyed immediately in
        /// OnDisable, so each enable gets a fresh material.
        /// </summary>
        private Material probeSkyMaterial;


        // the weather controller needs to be setup
        public WeatherController weatherController;

        // the mood to use in this scene
        public MoodSettings currentMood;

        // cache references for script components for speed and convenience
        private BTSunlight sunlightBT;
        /// <summary>
        /// ApplyMood compares this against Camera.main and re-reads every cached camera component
        /// when the main camera has changed.
        /// </summary>
        private Camera mainCamera;
        private BTPostProcess mainPostProcess;
        private SkyScattering mainSkyScattering;
        private FogScattering mainFogScattering;
        private GlobalAdjustments mainGlobals;
        /// <summary>
        /// A null value sends ApplyMood down its short path, which only sets the sun direction and
        /// sun settings.
        /// </summary>
        private PostProcessingBehaviour unityPostProcess;
        private EnvironmentOverlays mainEnvOverlay;
        private TerrainTextures terrainTextures;
        private BTCustomRenderer customRenderer;
        private TerrainGenerator terrainGenerator;

        /// <summary>
        /// Set once the first full mood application has happened, either in edit-mode Update or at
        /// the end of WaitForGameStart.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// In edit mode, makes the first time frameWait reaches zero re-apply the settings and
        /// restart the countdown, so RefreshGI only runs on the second time it reaches zero.
        /// </summary>
        private bool doubleRefresh;
        private MeshRenderer[] rendererCache;

        /// <summary>
        /// When set, and no MoodOverride exists, overrideX and overrideY replace the mood's sun
        /// rotation.
        /// </summary>
        public bool sundirOverride;
        public float overrideX;
        public float overrideY;
        /// <summary>
        /// When set, the sun settings are switched to temperature mode with sunOverride as the star
        /// preset.
        /// </summary>
        public bool sunTypeOverride;

        private float lastRefreshedProxies;
        /// <summary>
        /// Kept separate from terrainTextures; only TerrainLevel reads and fills this cache.
        /// </summary>
        private TerrainTextures _terrainTextures;
        private MessageCenter messageCenter;
        
        
        // overrides for mood: sunlight
        private float _waterLevel = -1f;
        public BTSunlight.StarTemperatures sunOverride = BTSunlight.StarTemperatures.G;
        
        /// <summary>
        /// Returns the highest world Y among all renderers under "Parent_Water". Example: renderers
        /// at Y 2 and 5 give Max(-1, 2) = 2 and then Max(2, 5) = 5, which is cached. When the water
        /// object is missing, 0 is returned and nothing is cached, so the scene search repeats on
        /// the next read.
        /// </summary>
        private float waterLevel {
            get {
                if (_waterLevel == -1f) {
                    GameObject water = GameObject.Find("Parent_Water");
                    if (water == null) return 0f;
                    Renderer[] waterRenderers = water.GetComponentsInChildren<Renderer>();
                    if (waterRenderers == null) return 0f;
                    foreach (Renderer w in waterRenderers) {
                        _waterLevel = Mathf.Max(_waterLevel, w.transform.position.y);
                    }
                }
                return _waterLevel;
            }
        }
        /// <summary>
        /// Lowest terrain point from TerrainTextures, used to raise the fog start height; 0 when no
        /// TerrainTextures instance exists.
        /// </summary>
        private float TerrainLevel {
            get {
                if (TerrainTextures.hasInstance) {
                    if (_terrainTextures == null) _terrainTextures = FindObjectOfType<TerrainTextures>();
                    return _terrainTextures.lowPoint;
                }
                return 0f;
            }
        }

        /// <summary>
        /// Finds the terrain generator lazily and caches it; with no generator in the scene the
        /// result is false, so the default post-processing profile is chosen.
        /// </summary>
        private bool IsUrban() {
            if (terrainGenerator == null) {
                terrainGenerator = FindObjectOfType<TerrainGenerator>();
            }

            if (terrainGenerator == null) return false;
            
            return terrainGenerator.biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech;
        }

        /// <summary>
        /// Relies on customRenderer having been cached by GetCameraComponents.
        /// </summary>
        private bool IsSim() {
            return customRenderer.simGame;
        }
        
        
        /// <summary>
        /// Restarts the edit-mode countdown so Update performs a refresh five frames later.
        /// </summary>
        public void ResetFrameWait() {
            frameWait = 5;
        }

        /// <summary>
        /// Setting a mood runs its version check and then a full apply with a sky rebuild but no
        /// music refresh.
        /// </summary>
        public MoodSettings CurrentMood {
            get {
                return currentMood;
            }
            set {
                currentMood = value;
                currentMood.CheckVersion();
                ApplyMood(true,false);
            }
        }

        /// <summary>
        /// Adding the component runs Awake, so a second controller created this way registers
        /// nothing and destroys its own game object.
        /// </summary>
        public static void CreateInstance() {
            GameObject go = GetNewGameObject("MoodControllerInstance", null);
            go.AddComponent<MoodController>();
        }

        /// <summary>
        /// With no camera the cached components keep their previous values rather than being
        /// cleared.
        /// </summary>
        private void GetCameraComponents() {
            if (mainCamera == null) return;
            mainPostProcess   = mainCamera.GetComponent<BTPostProcess>();
            mainSkyScattering = mainCamera.GetComponent<SkyScattering>();
            mainFogScattering = mainCamera.GetComponent<FogScattering>();
            mainGlobals       = mainCamera.GetComponent<GlobalAdjustments>();
            unityPostProcess  = mainCamera.GetComponent<PostProcessingBehaviour>();
            mainEnvOverlay    = mainCamera.GetComponent<EnvironmentOverlays>();
            customRenderer = mainCamera.GetComponent<BTCustomRenderer>();
        }
        
        /// <summary>
        /// Has two modes. A custom reflection map is bound as the probe's baked texture and as a
        /// global shader texture with the custom keyword enabled, and the method returns early.
        /// Otherwise the probe is switched to realtime, moved to the ReflectionProbeAnchor if one
        /// exists, and rendered. The fallthrough also runs when the probe is missing or inactive,
        /// and then binds the probe's own texture.
        /// </summary>
        public void RefreshReflection() {
            if (refProbe != null && refProbe.isActiveAndEnabled) {
                if (currentMood.reflectionMap != null) {
                    refProbe.mode = ReflectionProbeMode.Custom;
                    refProbe.bakedTexture = currentMood.reflectionMap;
                    Shader.SetGlobalTexture("_BT_Reflection", currentMood.reflectionMap);
                    Shader.EnableKeyword("_BT_CUSTOM_REFLECTION");
                    Shader.SetGlobalTexture("_BT_Reflection", currentMood.reflectionMap);
                    Shader.SetGlobalFloat("_BT_ReflectionIntensity", currentMood.skySettings.reflectionIntensity);
                    return;
                } else {
                    if (refProbe.mode != ReflectionProbeMode.Realtime) {
                        refProbe.mode = ReflectionProbeMode.Realtime;
                    }
                    if (ReflectionProbeAnchor.HasInstance) refProbe.transform.position = ReflectionProbeAnchor.Instance.transform.position;
                    
                    refProbe.RenderProbe();
                }
            }
            Shader.DisableKeyword("_BT_CUSTOM_REFLECTION");
            Shader.SetGlobalTexture("_BT_Reflection", refProbe.texture);

            // Only on the macOS player, the probe is rendered again after one second of game time.
            if (Application.platform == RuntimePlatform.OSXPlayer) {
                StartCoroutine(WaitForReflectionRefresh(1f));
            }            
        }
        
        /// <summary>
        /// Does nothing outside play mode. It refreshes the irradiance volume when one exists and
        /// onlyLPPV is false; in every other play-mode case it updates the LPPV proxy volumes
        /// instead.
        /// </summary>
        private void RefreshProxies(bool onlyLPPV = false) {
            if (Application.isPlaying) {
                if (IrradianceVolume.Instance != null && !onlyLPPV) {
                    IrradianceVolume.Instance.RefreshVolume();
                } else {
                    LPPVManager.Instance.UpdateProxyVolumes();
                }
            }
        }

        /// <summary>
        /// Order of steps: environment lighting is updated first, then the reflection, then the
        /// terrain textures, then the spherical-harmonic coefficients and the LPPV proxies. Finally
        /// the fog's temporal flag is set to skip. customRenderer must already be cached.
        /// </summary>
        public void RefreshGI() {
            DynamicGI.UpdateEnvironment();
            RefreshReflection();
            if (TerrainTextures.hasInstance) {
                if (terrainTextures == null) terrainTextures = FindObjectOfType<TerrainTextures>();
                if (terrainTextures != null) {
                    terrainTextures.MoodUpdated();
                }
            }

            customRenderer.SetSHCoefficients();
            
            RefreshProxies(true);
            
            if (mainFogScattering != null) mainFogScattering.skipTemporal = true;
        }

        public void RefreshSky() {
            // Sky lookup tables are rebuilt at the scattering component's current camera height.
            if (mainSkyScattering != null) mainSkyScattering.RebuildSkyLUTs(mainSkyScattering.cameraHeight);
        }

        /// <summary>
        /// True only for the rain effect at an intensity above 0.35; for example, 0.3 gives false
        /// and 0.5 gives true.
        /// </summary>
        public bool IsRaining() {
            if (CurrentMood == null) return false;
            return 	CurrentMood.weatherSettings.weatherEffect == WeatherController.WeatherEffect.Rain 
                    && CurrentMood.weatherSettings.weatherEffectIntensity > 0.35f;
        }

        public void ResetTemporalEffects() {
            if (unityPostProcess != null && Application.isPlaying) unityPostProcess.ResetTemporalEffects();
        }
        
        /// <summary>
        /// The delay is measured in scaled game time by WaitToApplyMood.
        /// </summary>
        public void ApplyMoodDelay(bool refreshSky, bool refreshMusic, float delayTime) {
            StartCoroutine(WaitToApplyMood(refreshSky, refreshMusic, delayTime));
        }
        
        /// <summary>
        /// Re-caches the camera components if the main camera changed, then returns early when
        /// there is no mood. Without Unity post-processing only the sun is updated. Otherwise the
        /// full settings are applied, GI is refreshed when refreshSky is set, the post-processing
        /// profile is picked, and a delayed GI refresh is scheduled.
        /// </summary>
        public void ApplyMood(bool refreshSky, bool refreshMusic) {
            logger.Log($"Applying mood [{(currentMood != null ? currentMood.name : "NO MOOD SELECTED")}]");
            if (mainCamera != Camera.main) {
                mainCamera = Camera.main;
                GetCameraComponents();
            }

            // The log line above still runs with no mood, and it reports "NO MOOD SELECTED".
            if (currentMood == null) return;

            // editor
            if (unityPostProcess == null) {

                if (sunlight != null) {
                    // Sun direction priority: a MoodOverride supplies the Y rotation with the
                    // mood's X rotation; otherwise the manual override angles are used; otherwise
                    // the mood's own angles are used.
                    if (MoodOverride.HasInstance) {
                        
                        sunlight.transform.eulerAngles = new Vector3(currentMood.sunXRotation, MoodOverride.Instance.sunYRotation, 0f);
                    } else if (sundirOverride) {
                        sunlight.transform.eulerAngles = new Vector3(overrideX, overrideY, 0f);
                    } else {
                        sunlight.transform.eulerAngles = new Vector3(currentMood.sunXRotation, currentMood.sunYRotation, 0f);
                    }
                }
                if (sunlightBT != null) {
                    sunlightBT.skyScattering = mainSkyScattering;
                    sunlightBT.sunSettings = currentMood.sunlight;
                    // Changes the sun settings object just assigned from the mood.
                    if (sunTypeOverride) {
                        sunlightBT.sunSettings.useTemperature = true;
                        sunlightBT.sunSettings.starPreset = sunOverride;
                    }
                    sunlightBT.OnValidate();
                }
                return;
            }

            ApplyMoodSettings(refreshSky, refreshMusic);
            if (refreshSky) RefreshGI();

            // Runs even when refreshSky is false, so the spherical-harmonic coefficients always
            // follow the newly applied settings.
            customRenderer.SetSHCoefficients();
            
            if (unityPostProcess != null && Application.isPlaying) unityPostProcess.ResetTemporalEffects();
            
            if (unityPostProcess != null) {
                // Urban biomes get the urban profile and all others get the default one; a sim
                // game then replaces either choice with the sim profile.
                unityPostProcess.profile = IsUrban() ? Resources.Load<PostProcessingProfile>("PostProcessSettings/UrbanPostProcessing") : Resources.Load<PostProcessingProfile>("PostProcessSettings/DefaultPostProcessing");
                
                if (IsSim()) {
                    unityPostProcess.profile = Resources.Load<PostProcessingProfile>("PostProcessSettings/SimPostProcessing");
                }
            }

            // In the editor outside play mode, the follow-up is handled by Update's countdown,
            // with doubleRefresh causing two passes; in play mode or a built player, the
            // WaitToRefreshGI coroutine handles it.
            if (Application.isEditor) {
                if (!Application.isPlaying) {
                    frameWait = 5;
                    doubleRefresh = true;
                } else {
                    if (this != null) StartCoroutine(WaitToRefreshGI());
                }
            } else {
                StartCoroutine(WaitToRefreshGI());
            }
        }

        /// <summary>
        /// Pushes each part of currentMood into its component. Missing camera components are
        /// skipped, but refProbe and the terrain lookup are used without null checks in their
        /// branches. Music is refreshed only when requested, while playing and with an active
        /// combat.
        /// </summary>
        private void ApplyMoodSettings(bool refreshSky, bool shouldRefreshMusic) {
            if (sunlight != null) {
                if (MoodOverride.HasInstance) {
                    sunlight.transform.eulerAngles = new Vector3(currentMood.sunXRotation, MoodOverride.Instance.sunYRotation, 0f);
                } else if (sundirOverride) {
                    sunlight.transform.eulerAngles = new Vector3(overrideX, overrideY, 0f);
                } else {
                    sunlight.transform.eulerAngles = new Vector3(currentMood.sunXRotation, currentMood.sunYRotation, 0f);
                }
            }

            if (weatherController != null) {
                weatherController.weatherSettings = currentMood.weatherSettings;
                weatherController.UpdateWeather();
            }

            if (mainSkyScattering != null) {
                mainSkyScattering.skySettings = currentMood.skySettings;
                // Reflection intensity is set only when sky scattering exists.
                refProbe.intensity = currentMood.skySettings.reflectionIntensity;
                if (refreshSky) RefreshSky();
            }

            if (mainFogScattering != null) {
                // After the mood's fog settings are assigned, the height fog start is raised by
                // the MoodOverride height or by the terrain low point. For example, a start of 10
                // over a terrain low point of 35 becomes 45.
                mainFogScattering.skipTemporal = true;
                mainFogScattering.fogSettings = currentMood.fogSettings;
                if (MoodOverride.HasInstance) {
                    mainFogScattering.fogSettings.heightFogStart += MoodOverride.Instance.height;
                } else {
                    mainFogScattering.fogSettings.heightFogStart += TerrainLevel;
                }
            }

            if (mainPostProcess != null) {
                mainPostProcess.tonemapper = currentMood.tonemapSettings;
                mainPostProcess.bloom = currentMood.bloomSettings;
                mainPostProcess.colorGrading = currentMood.colorSettings;
                mainPostProcess.flareSettings = currentMood.flareSettings;
                mainPostProcess.SetDirty();
                // The reflection probe's object is turned off in the sim game and on otherwise.
                refProbe.gameObject.SetActive(!mainPostProcess.simGame);
            }
            
            if (sunlightBT != null) {
                sunlightBT.skyScattering = mainSkyScattering;
                sunlightBT.sunSettings = currentMood.sunlight;
                if (sunTypeOverride) {
                    sunlightBT.sunSettings.useTemperature = true;
                    sunlightBT.sunSettings.starPreset = sunOverride;
                }
                sunlightBT.OnValidate();
            }

            if (mainEnvOverlay != null) {
                mainEnvOverlay.ambientDirty = true;
            }
            
            // Assumes FindObjectOfType finds the component whenever hasInstance is true.
            if (TerrainTextures.hasInstance) {
                if (terrainTextures == null) terrainTextures = FindObjectOfType<TerrainTextures>();
                terrainTextures.MoodUpdated();
            }
                
            if (mainGlobals != null) {
                mainGlobals.Mech = currentMood.mechSettings;
            }

            // Scene ambient intensity follows the sky GI intensity.
            RenderSettings.ambientIntensity = currentMood.skySettings.skyGIIntensity;
            // wwise isn't initialized until after the main menu loads, so don't do this in the editor!
            if (shouldRefreshMusic && Application.isPlaying && UnityGameInstance.BattleTechGame.Combat != null) {
                // The contract type of the current encounter is passed to all three audio
                // refreshes, but only RefreshMusic reads it.
                ContractTypeValue contractTypeValue = UnityGameInstance.BattleTechGame.Combat.EncounterLayerData.SupportedContractTypeValue;
                RefreshAmbienceAudio(contractTypeValue);
                RefreshWeatherAudio(contractTypeValue);
                RefreshMusic(contractTypeValue);
            }
        }

        /// <summary>
        /// The first matching biome tag pair decides the ambience, so tag order among the branches
        /// matters if a mood carries several biome tags. Each branch loads the bank, records its
        /// name in voBanks and sets the ambience state. Untagged moods fall back to verdant with a
        /// warning. The low-adjust RTPC is 1 for every biome except barren ones.
        /// </summary>
        private void RefreshAmbienceAudio(ContractTypeValue contractTypeValue) {
            float lowpassValue = 1f;
            
            if (currentMood.moodTags.Contains("biomeVerdantHighlands") || currentMood.moodTags.Contains("biomeVerdantLowlands")) {
                AudioBankList ambience = AudioBankList.ambience_verdant;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_verdant);
            } else if (currentMood.moodTags.Contains("biomeAridDesert") || currentMood.moodTags.Contains("biomeAridBadlands")) {
                AudioBankList ambience = AudioBankList.ambience_arid;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_arid);
            } else if (currentMood.moodTags.Contains("biomeIcyGlacier") || currentMood.moodTags.Contains("biomeIcyTundra")) {
                AudioBankList ambience = AudioBankList.ambience_arctic;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_arctic);
            } else if (currentMood.moodTags.Contains("biomeBarrenMars") || currentMood.moodTags.Contains("biomeBarrenMoon")) {
                AudioBankList ambience = AudioBankList.ambience_planetoid;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_planetoid);
                // Barren Mars and Moon moods are the only ones that set the atmosphere RTPC to 0.
                lowpassValue = 0f;
            } else if (currentMood.moodTags.Contains("biomeVerdantJungle")) {
                AudioBankList ambience = AudioBankList.ambience_tropical;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_tropical);
            } else if (currentMood.moodTags.Contains("biomeCityUrban")) {
                AudioBankList ambience = AudioBankList.ambience_urban;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_urban);
            } else {
                AudioBankList ambience = AudioBankList.ambience_verdant;
                WwiseManager.Instance.LoadBank(ambience);
                WwiseManager.Instance.voBanks.Add(ambience.ToString());
                logger.LogWarning("RefreshAmbience: Mood did not have a biome set! defaulting to verdant");
                AudioEventManager.SetAmbience(AudioState_ambiences.amb_verdant);
            }
            WwiseManager.SetRTPC(AudioRTPCList.bt_atmosphere_low_adjust_effects, 
                                 lowpassValue, 
                                 WwiseManager.GlobalAudioObject);
        }

        /// <summary>
        /// Both switches are reset before the tags are checked, so a mood without weather tags ends
        /// with rain and wind off. Snow reuses the rain switch. The two switches are independent,
        /// so a windy rain mood turns both on.
        /// </summary>
        private void RefreshWeatherAudio(ContractTypeValue contractTypeValue) {
            // First we want to reset both switches to _no
            WwiseManager.SetSwitch(AudioSwitch_amb_rain.rain_no, WwiseManager.GlobalAudioObject);
            WwiseManager.SetSwitch(AudioSwitch_amb_wind.wind_no, WwiseManager.GlobalAudioObject);

            if (currentMood.moodTags.Contains("mood_weatherRain")) {
                WwiseManager.SetSwitch(AudioSwitch_amb_rain.rain_yes, WwiseManager.GlobalAudioObject);
            }
            if (currentMood.moodTags.Contains("mood_weatherSnow")) {
                WwiseManager.SetSwitch(AudioSwitch_amb_rain.rain_yes, WwiseManager.GlobalAudioObject);
            }
            if (currentMood.moodTags.Contains("mood_weatherWindy")) {
                WwiseManager.SetSwitch(AudioSwitch_amb_wind.wind_yes, WwiseManager.GlobalAudioObject);
            }
        }
        
        /// <summary>
        /// The first matching biome tag picks a day or night music state, and twilight counts as
        /// night. Jungle reuses the highlands states, and an untagged mood warns and uses highlands
        /// day.
        /// </summary>
        private void RefreshMusic(ContractTypeValue contractTypeValue) {
            AudioState_Music_State musicState = AudioState_Music_State.partly_cloudy_afternoon;
            bool nightVariant = currentMood.moodTags.Contains("mood_timeNight") || 
                                currentMood.moodTags.Contains("mood_timeTwilight");
            if (currentMood.moodTags.Contains("biomeVerdantHighlands")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.highlands_night;
                } else {
                    musicState = AudioState_Music_State.highlands_day;
                }
            } else if (currentMood.moodTags.Contains("biomeVerdantLowlands")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.lowlands_night;
                } else {
                    musicState = AudioState_Music_State.lowlands_day;
                }
            } else if (currentMood.moodTags.Contains("biomeAridDesert")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.desert_night;
                } else {
                    musicState = AudioState_Music_State.desert_day;
                }
            } else if (currentMood.moodTags.Contains("biomeAridBadlands")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.badlands_night;
                } else {
                    musicState = AudioState_Music_State.badlands_day;
                }
            } else if (currentMood.moodTags.Contains("biomeIcyGlacier")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.glacier_night;
                } else {
                    musicState = AudioState_Music_State.glacier_day;
                }
            } else if (currentMood.moodTags.Contains("biomeIcyTundra")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.tundra_night;
                } else {
                    musicState = AudioState_Music_State.tundra_day;
                }
            } else if (currentMood.moodTags.Contains("biomeBarrenMars")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.mars_night;
                } else {
                    musicState = AudioState_Music_State.mars_day;
                }
            } else if (currentMood.moodTags.Contains("biomeBarrenMoon")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.lunar_night;
                } else {
                    musicState = AudioState_Music_State.lunar_day;
                }
            } else if (currentMood.moodTags.Contains("biomeVerdantJungle")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.highlands_night;
                } else {
                    musicState = AudioState_Music_State.highlands_day;
                }
            } else if (currentMood.moodTags.Contains("biomeCityUrban")) {
                if (nightVariant) {
                    musicState = AudioState_Music_State.urban_night;
                } else {
                    musicState = AudioState_Music_State.urban_day;
                }
            } else {
                logger.LogWarning("RefreshMusic: Mood did not have a biome set! defaulting to highlands_day");
                musicState = AudioState_Music_State.highlands_day;
            }

            // Custom music named by the contract overrides the biome state only when it parses as
            // a music state enum; if parsing fails, the biome state is kept. Story or restoration
            // contracts without custom music only log a warning.
            if (!String.IsNullOrEmpty(contractTypeValue.CustomMusic)) {
                AudioState_Music_State customState;
                if (Utilities.EnumTryParse(contractTypeValue.CustomMusic, out customState)) {
                    musicState = customState;
                }
            } else if (contractTypeValue.IsStoryOrRestoration) {
                logger.LogWarning($"MoodController.RefreshMusic: Contract had an unknown ContractType: {contractTypeValue.ToString()}, using default music for biome.");
            }
            // Any mission status other than stress or combat is reduced to ambient. Ambient is
            // then raised to stress when the local team can already see an enemy.
            AudioSwitch_Mission_Status missionState = AudioEventManager.musicCurrentMissionStatus;
            if (missionState != AudioSwitch_Mission_Status.stress && missionState != AudioSwitch_Mission_Status.combat) missionState = AudioSwitch_Mission_Status.ambient;
            if (missionState == AudioSwitch_Mission_Status.ambient) {
                // this is called at the start of each mission, before the player has a chance to see any enemy units, so manual detection is required here
                if (UnityGameInstance.BattleTechGame.Combat != null && UnityGameInstance.BattleTechGame.Combat.LocalPlayerTeam != null && UnityGameInstance.BattleTechGame.Combat.LocalPlayerTeam.GetVisibleEnemyUnits().Count > 0) {
                    missionState = AudioSwitch_Mission_Status.stress;
                }
            }
            AudioEventManager.SetMusicState(musicState, missionState, AudioState_Player_State.alive, false);
        }
        
        /// <summary>
        /// Without a parent, localPosition is the world position, so the new object starts at the
        /// origin.
        /// </summary>
        private static GameObject GetNewGameObject(string name, Transform parent) {
            GameObject go = new GameObject();
            go.name = name;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;

            return go;
        }

        /// <summary>
        /// Builds a soft-shadowed directional light under this controller and stores it as the sun.
        /// </summary>
        private void SetupSunlight() {
            GameObject go = GetNewGameObject("Sunlight", transform);
            sunlight = go.AddComponent<Light>();
            sunlight.type = LightType.Directional;
            sunlight.shadows = LightShadows.Soft;
        }

        /// <summary>
        /// Reuses an existing BTSunlight on the sun object before adding a new one.
        /// </summary>
        private void SetupBTSunlight() {
            sunlightBT = sunlight.GetComponent<BTSunlight>();
            if (sunlightBT == null) sunlightBT = sunlight.gameObject.AddComponent<BTSunlight>();
        }

        /// <summary>
        /// The probe renders only when a script calls RenderProbe, without time slicing, at 512
        /// resolution in HDR. OnEnable later overrides its box size to 20000.
        /// </summary>
        private void SetupReflectionProbe() {
            GameObject go = GetNewGameObject("Reflection Probe", transform);
            refProbe = go.AddComponent<ReflectionProbe>();
            refProbe.mode = ReflectionProbeMode.Realtime;
            refProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.NoTimeSlicing;
            refProbe.resolution = 512;
            refProbe.hdr = true;
            refProbe.refreshMode = ReflectionProbeRefreshMode.ViaScripting;
            refProbe.size = new Vector3(10000f, 10000f, 10000f);
        }

        private void SetupWeatherController() {
            GameObject go = GetNewGameObject("Weather Controller", transform);
            weatherController = go.AddComponent<WeatherController>();
        }
        
        /// <summary>
        /// Creates any missing sun, BTSunlight, probe or weather controller, then configures the
        /// probe and the sky sphere it renders. If the sun object has more than one BTSunlight,
        /// every one of them is queued for destruction.
        /// </summary>
        private void CheckComponents() {
            if (sunlight == null) SetupSunlight();
            
            BTSunlight[] sunlights = sunlight.gameObject.GetComponents<BTSunlight>();
            if (sunlights != null && sunlights.Length > 1) {
                for (int i = 0; i < sunlights.Length; i++) {
                    Destroy(sunlights[i]);
                }
            }
            if (sunlightBT == null) SetupBTSunlight();
            if (refProbe == null) SetupReflectionProbe();
            if (weatherController == null) SetupWeatherController();
            
            
            // we move the reflection probe with the player, so we don't need it to render the whole scene
            CenterToTerrain centerTerrain = refProbe.GetComponent<CenterToTerrain>();
            if (centerTerrain == null) centerTerrain = refProbe.gameObject.AddComponent<CenterToTerrain>();
            centerTerrain.height = 20f;
        
            // Limits the probe to the Terrain, NewTerrain and Reflector layers; the sky sphere is
            // placed on Reflector so that it appears in the probe.
            refProbe.cullingMask = 1 << LayerMask.NameToLayer("Terrain") |
                                   1 << LayerMask.NameToLayer("NewTerrain") |
                                   1 << LayerMask.NameToLayer("Reflector");
            refProbe.farClipPlane = 5000f;


            // So we don't need to render expensive transparent shaders, we render the sky as a sphere with a custom sky shader.
            if (probeSky == null) {
                probeSky = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                probeSky.transform.parent = refProbe.transform;
                probeSky.transform.localPosition = Vector3.zero;
                probeSky.transform.localRotation = Quaternion.identity;
                probeSky.transform.localScale = new Vector3(4500f, 4500f, 4500f);
            }

            // Every probe child other than probeSky is queued for destruction. Destroy is
            // deferred, so childCount does not change while the loop runs.
            if (refProbe.transform.childCount > 1) {
                GameObject[] skyQuads = new GameObject[refProbe.transform.childCount];
                for (int i = 0; i < refProbe.transform.childCount; i++) {
                    skyQuads[i] = refProbe.transform.GetChild(i).gameObject;
                }

                for (int i = 0; i < refProbe.transform.childCount; i++) {
                    if (skyQuads[i] != probeSky) Destroy(skyQuads[i]);
                }
            }

            if (probeSkyMaterial == null) probeSkyMaterial = new Material(Shader.Find("Unlit/BT-ReflectionFog"));
            
            // Parenting and transform are reapplied on every call, so a sky sphere that existed
            // before is re-anchored at the probe with the 4500 scale.
            probeSky.transform.parent = refProbe.transform;
            probeSky.transform.localPosition = Vector3.zero;
            probeSky.transform.localRotation = Quaternion.identity;
            probeSky.transform.localScale = new Vector3(4500f, 4500f, 4500f);
            // The sphere's collider is turned off and it is drawn with the reflection fog
            // material.
            probeSky.GetComponent<Collider>().enabled = false;
            probeSky.GetComponent<Renderer>().sharedMaterial = probeSkyMaterial;
            probeSky.layer = LayerMask.NameToLayer("Reflector");
        }
        
        /// <summary>
        /// Deletes the whole game object of each directional light except the sun and lights marked
        /// with MoodEditorLight.
        /// </summary>
        private void RemoveOtherLights() {
            Light[] lights = FindObjectsOfType<Light>();
            for (int i = 0; i < lights.Length; i++) {
                if (lights[i] != sunlight && lights[i].type == LightType.Directional && !lights[i].GetComponent<MoodEditorLight>()) {
                    Destroy(lights[i].gameObject);
                }
            }
        }

        /// <summary>
        /// Loads from the Resources "Moods" folder; an empty name, or a mood that does not load as
        /// MoodSettings, leaves the current mood unchanged.
        /// </summary>
        public void SetMoodByName(string moodName, bool applyMood=true) {
            if (string.IsNullOrEmpty(moodName)) return;
            UnityEngine.Object o = Resources.Load("Moods/"+ moodName, typeof(MoodSettings));
            if (o == null) return;
            currentMood = o as MoodSettings;
            currentMood.CheckVersion();
            if (applyMood) ApplyMood(true,false);
        }

        protected void Awake() {
            Initialize();
        }

        /// <summary>
        /// The first controller to run this becomes the singleton; any later one destroys its
        /// entire game object.
        /// </summary>
        void Initialize() {
            if (!_hasInstance) {
                _instance = this;
                _hasInstance = true;
            } else {
                Debug.LogWarning("Removing duplicate Mood Controller!");
                Destroy(this.gameObject);
            }
        }
        
        
        /// <summary>
        /// Only the registered instance clears the singleton, so destroying a duplicate leaves the
        /// real one in place.
        /// </summary>
        void OnDestroy() {
            if (_hasInstance && _instance == this) {
                _hasInstance = false;
                _instance = null;
            }
        }
        
        /// <summary>
        /// Caches the camera components and builds any missing children. In play mode it removes
        /// competing directional lights, subscribes to encounter messages and starts waiting for
        /// rendering. It then sets the sun's bias and cookie. In edit mode it loads DefaultMood if
        /// no mood is set.
        /// </summary>
        void OnEnable() {
            gameObject.name = "MoodController";
            mainCamera = Camera.main;
            GetCameraComponents();
            CheckComponents();
            // Overrides the 10000 box size given by SetupReflectionProbe.
            refProbe.size = new Vector3(20000f, 20000f, 20000f);

            if (Application.isPlaying) {
                RemoveOtherLights();
                messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
                messageCenter.AddSubscriber(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);
                messageCenter.AddSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatDestroyed);
                StartCoroutine(WaitForGameStart());
            }

            sunlight.shadowBias = 0.1f;
            sunlight.cookieSize = 1000f;
            sunlight.cookie = Resources.Load<Texture2D>("Textures/envTxrLght_sunspots_msk");
            if (Application.isPlaying) {
                RefreshSky();
            } else {
                if (currentMood == null) currentMood = Resources.Load("Moods/DefaultMood", typeof(MoodSettings)) as MoodSettings;
            }
        }

        /// <summary>
        /// Destroying the sky sphere and its material means the next OnEnable rebuilds them through
        /// CheckComponents. The unsubscribe uses the messageCenter cached in OnEnable.
        /// </summary>
        void OnDisable() {
            if (probeSky != null) {
                Destroy(probeSky);
                probeSky = null;
            }
            if (probeSkyMaterial != null) {
                DestroyImmediate(probeSkyMaterial);
                probeSkyMaterial = null;
            }
            if (Application.isPlaying) {
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin);
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCombatGameDestroyed, OnCombatDestroyed);
            }
        }

        /// <summary>
        /// Runs its work only in the editor. It re-registers the singleton if none is set. Outside
        /// play mode it does a full apply once rendering has started, and then steps the frameWait
        /// countdown. Trace after ApplyMood: frameWait 5 and doubleRefresh true; five frames later
        /// it re-applies settings and sets frameWait to 5 again; five frames after that it runs
        /// RefreshGI and goes idle at -1.
        /// </summary>
        void Update() {
            if (Application.isEditor) {
                if (!_hasInstance) {
                    Initialize();
                }

                if (!Application.isPlaying && !isInitialized && BTCustomRenderer.RenderingStarted) {
                    ApplyMood(true, false);
                    RefreshGI();
                    isInitialized = true;
                }
               
                if (!Application.isPlaying) {
                    if (frameWait > 0) {
                        frameWait--;
                    } else if (frameWait == 0) {
                        if (doubleRefresh) {
                            frameWait = 5;
                            ApplyMoodSettings(false, false);
                            doubleRefresh = false;
                        } else {
                            RefreshGI();
                            frameWait = -1;
                        }
                        RefreshProxies();
                    }
                }
            }
        }

        /// <summary>
        /// Any inspector edit re-applies the mood without a sky rebuild or music.
        /// </summary>
        public void OnValidate() {
            ApplyMood(false, false);
        }

        /// <summary>
        /// Passes false to Subscribe for this same handler before refreshing audio. It reads the
        /// combat's encounter data without a null check.
        /// </summary>
        public void OnEncounterBegin(MessageCenterMessage message) {
            messageCenter.Subscribe(MessageCenterMessageType.OnEncounterBegin, OnEncounterBegin, false);
            Debug.Log("mission started, refreshing music");
            ContractTypeValue contractTypeValue = UnityGameInstance.BattleTechGame.Combat.EncounterLayerData.SupportedContractTypeValue;
            RefreshAmbienceAudio(contractTypeValue);
            RefreshWeatherAudio(contractTypeValue);
            RefreshMusic(contractTypeValue);
        }

        /// <summary>
        /// Weather cleanup runs only for a CombatGameDestroyedMessage, and only when a weather
        /// controller exists.
        /// </summary>
        private void OnCombatDestroyed(MessageCenterMessage message) {
            if (message is CombatGameDestroyedMessage) {
                if (weatherController != null) {
                    weatherController.CleanupWeather();
                }
            }
        }

        /// <summary>
        /// Polls once per frame until the custom renderer reports that rendering has started, then
        /// waits one more second of game time before the first full apply.
        /// </summary>
        IEnumerator WaitForGameStart() {
            Debug.Log("mood controller waiting for game start");
            while (!BTCustomRenderer.RenderingStarted) {
                yield return null;
            }

            yield return new WaitForSeconds(1f);
            
            Debug.Log("mood controller detected the game started!");
            ApplyMood(true, false);
            isInitialized = true;
        }

        /// <summary>
        /// Sums scaled frame time until it reaches the delay; the probe is checked again because it
        /// may have been disabled in the meantime.
        /// </summary>
        IEnumerator WaitForReflectionRefresh(float time) {
            float t = 0f;

            while (t < time) {
                t += Time.deltaTime;
                yield return null;
            }

            if (refProbe != null && refProbe.isActiveAndEnabled) refProbe.RenderProbe();
        }
        
        /// <summary>
        /// Uses the same scaled-time accumulation as the reflection wait before a full ApplyMood.
        /// </summary>
        IEnumerator WaitToApplyMood(bool refreshSky, bool refreshMusic, float time) {
            float t = 0f;

            while (t < time) {
                t += Time.deltaTime;
                yield return null;
            }
            
            ApplyMood(refreshSky, refreshMusic);
        }

        /// <summary>
        /// Waits five frames and runs RefreshGI. It then does three one-second real-time waits: GI
        /// is refreshed after the first and second, and reflection, proxies and terrain textures
        /// after the third. The whole sequence takes about three seconds plus five frames, and
        /// real-time waits are unaffected by timeScale.
        /// </summary>
        IEnumerator WaitToRefreshGI() {
            int count = 5;
            while (count-- > 0) {
                yield return null;
            }

            RefreshGI();
            for (int i = 0; i < 3; i++) {
                yield return new WaitForSecondsRealtime(1f);
                if (i < 2) {
                    RefreshGI();
                } else {
                    RefreshReflection();
                    RefreshProxies();
                    if (TerrainTextures.hasInstance) {
                        if (terrainTextures == null) terrainTextures = FindObjectOfType<TerrainTextures>();
                        if (terrainTextures != null) {
                            terrainTextures.MoodUpdated();
                        }
                    }
                }
            }
        }

    }
}
