/*
 * Drives wind and weather for the scene from one WeatherSettings value. It keeps a directional
 * WindZone on its own GameObject, pushes wind direction and strength to global shader properties,
 * spawns a pooled weather VFX prefab as a child, and switches the rain or snow shader overlay.
 * OnEnable finds or adds the WindZone and then calls UpdateWeather, which has to run again after
 * weatherSettings changes for the wind and VFX to follow. Each frame, Update keeps the object's Y
 * rotation on the wind direction and, in play mode, moves the VFX onto the main camera.
 */
using ZENVORIA;
using UnityEngine;

namespace BattleTech.Rendering.Mood
{
    [ExecuteInEditMode]
    public class WeatherController : LazySingletonBehavior<WeatherController>
    {
        public UnityEngine.GameObject currentWeatherVFX;
        public WeatherSettings weatherSettings = WeatherSettings.DefaultSettings;

        /// <summary>
        /// Set in OnEnable, and SetGlobalWind does nothing while it is null.
        /// </summary>
        UnityEngine.WindZone globalWindZone;
        /// <summary>
        /// Holds the object's forward vector, converted to a Vector4 with w at 0 for
        /// SetGlobalVector.
        /// </summary>
        UnityEngine.Vector4 windDirection;
        UnityEngine.Vector4 windSettings;

        UnityEngine.Camera _mainCamera;
        /// <summary>
        /// Caches Camera.main and looks it up again once the cached camera is destroyed or its
        /// GameObject is inactive.
        /// </summary>
        UnityEngine.Camera mainCamera
        {
            get
            {
                if ((_mainCamera == null || !_mainCamera.gameObject.activeInHierarchy))
                {
                    _mainCamera = UnityEngine.Camera.main;
                }
                return _mainCamera;
            }
        }

        public enum WeatherEffect
        {
            None,
            Rain,
            Snow
        }

        [System.Serializable]
        public struct WeatherSettings
        {
            [SerializeField, Tooltip("Direction of the wind"), Range(0, 360)]
            public float windDirection;
            
            [SerializeField, Tooltip("Main wind intensity")]
            public float windMain;
            
            [SerializeField]
            public float windPulseFrequency;

            [SerializeField]
            public float windPulseMagnitude;

            [SerializeField]
            public float windTurbulence;

            [SerializeField]
            public UnityEngine.GameObject weatherCameraVFX;

            [SerializeField]
            public string weatherVFXName;

            [SerializeField]
            public UnityEngine.GameObject weatherWorldVFX;
            
            [SerializeField, Tooltip("Shader effect for this weather")]
            public WeatherEffect weatherEffect;

            [SerializeField, Tooltip("Intensity of the shader effect"), Range(0f, 1f)]
            public float weatherEffectIntensity;

            public static WeatherSettings DefaultSettings
            {
                get
                {
                    return new WeatherSettings()
                    {
                        windDirection = 100,
                        windMain = 1f,
                        windPulseFrequency = 1f,
                        windPulseMagnitude = 0.5f,
                        windTurbulence = 1f,
                        weatherCameraVFX = null,
                        weatherWorldVFX = null,
                        weatherEffect = WeatherEffect.None,
                        weatherEffectIntensity = 0f,
                        weatherVFXName = "",
                    };
                }
            }

            public bool Equals(WeatherSettings other)
            {
                bool result = weatherEffectIntensity == other.weatherEffectIntensity &&
                            this.windDirection == DefaultSettings.windDirection &&
                            this.windMain == DefaultSettings.windMain &&
                            this.windPulseFrequency == DefaultSettings.windPulseFrequency &&
                            this.windPulseMagnitude == DefaultSettings.windPulseMagnitude &&
                            this.windTurbulence == DefaultSettings.windTurbulence &&
                            this.weatherVFXName == DefaultSettings.weatherVFXName &&
                            this.weatherWorldVFX == DefaultSettings.weatherWorldVFX &&
                            this.weatherCameraVFX == DefaultSettings.weatherCameraVFX &&
                            this.weatherEffect == DefaultSettings.weatherEffect;

                return result;
            }

            /// <summary>
            /// Because WeatherSettings is a struct, this has to be called on the stored field and
            /// not on a copy, or the new name is lost.
            /// </summary>
            public void RefreshName()
            {
                if (weatherCameraVFX == null)
                {
                    this.weatherVFXName = "";
                }
                else
                {
                    this.weatherVFXName = this.weatherCameraVFX.name;
                }
            }
        }

        /// <summary>
        /// Applies the current weatherSettings, so callers change that field first and then call
        /// this.
        /// </summary>
        public void UpdateWeather()
        {
            SetGlobalWind();
            SetWeather();
        }

        void SetWeather()
        {
            if (currentWeatherVFX != null) // its in memory, see if it's still up to date
            {
                // An empty name, or a name that no longer matches, marks the spawned effect as
                // stale. The reference is dropped and every child of this object is destroyed, not
                // only the VFX.
                if (weatherSettings.weatherVFXName == "" || currentWeatherVFX.name != weatherSettings.weatherVFXName)
                {
                    currentWeatherVFX = null;

                    //clean out old vfx if we have them in there
                    for (int i = 0; i < this.transform.childCount; i++)
                    {
                        UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
                    }
                }
            }

            if (weatherSettings.weatherVFXName != "" && currentWeatherVFX == null)
            {
                // Effects spawn only in play mode with a running game. In the editor
                // currentWeatherVFX stays null, and only the shader keywords below change.
                if (UnityEngine.Application.isPlaying && UnityGameInstance.BattleTechGame != null)
                {
                    currentWeatherVFX = UnityGameInstance.BattleTechGame.DataManager.PooledInstantiate(weatherSettings.weatherVFXName, BattleTechResourceType.Prefab);
                }


                if (currentWeatherVFX != null)
                {
                    // Naming the instance after the camera VFX prefab makes it match
                    // weatherVFXName as set by RefreshName, so the next SetWeather call keeps it
                    // instead of spawning another.
                    currentWeatherVFX.name = weatherSettings.weatherCameraVFX.name;
                    // DontSave keeps the spawned effect out of saved scenes.
                    currentWeatherVFX.hideFlags = HideFlags.DontSave;
                    currentWeatherVFX.transform.parent = transform;
                }
            }

            //Set shader properties
            switch (weatherSettings.weatherEffect)
            {
                // Rain and Snow each turn on exactly one overlay keyword and set its strength.
                case WeatherEffect.Rain:
                    UnityEngine.Shader.EnableKeyword("_OVERLAY_RAIN");
                    UnityEngine.Shader.DisableKeyword("_OVERLAY_SNOW");
                    UnityEngine.Shader.SetGlobalFloat("_WeatherAmount", weatherSettings.weatherEffectIntensity);
                    break;
                case WeatherEffect.Snow:
                    UnityEngine.Shader.DisableKeyword("_OVERLAY_RAIN");
                    UnityEngine.Shader.EnableKeyword("_OVERLAY_SNOW");
                    UnityEngine.Shader.SetGlobalFloat("_WeatherAmount", weatherSettings.weatherEffectIntensity);
                    break;
                // None turns both overlays off and leaves _WeatherAmount at its last value.
                default:
                    UnityEngine.Shader.DisableKeyword("_OVERLAY_RAIN");
                    UnityEngine.Shader.DisableKeyword("_OVERLAY_SNOW");
                    break;
            }
        }

        void SetGlobalWind()
        {
            if (globalWindZone == null)
            {
                return;
            }

            // The WindZone gets half of windMain (2 becomes 1), while the shader vector below gets
            // the full value.
            UnityEngine.Shader.EnableKeyword("_TREE_WIND");

            //set config
            globalWindZone.windMain = weatherSettings.windMain/2;
            globalWindZone.windPulseFrequency = weatherSettings.windPulseFrequency;
            globalWindZone.windPulseMagnitude = weatherSettings.windPulseMagnitude;
            globalWindZone.windTurbulence = weatherSettings.windTurbulence;
            // Turning the object to windDirection about Y makes its forward vector the wind
            // direction: 0 gives (0,0,1) and 90 gives (1,0,0).
            gameObject.transform.eulerAngles = new UnityEngine.Vector3(0, weatherSettings.windDirection, 0);

            //hook up to shaders
            windDirection = gameObject.transform.forward;
            // The 0.01 floor keeps every shader wind value positive, so a windMain of 0 is sent as
            // 0.01. The x, y, z and w components hold main strength, pulse frequency, pulse
            // magnitude and turbulence.
            windSettings.x = UnityEngine.Mathf.Max(0.01f, weatherSettings.windMain);
            windSettings.y = UnityEngine.Mathf.Max(0.01f, weatherSettings.windPulseFrequency);
            windSettings.z = UnityEngine.Mathf.Max(0.01f, weatherSettings.windPulseMagnitude);
            windSettings.w = UnityEngine.Mathf.Max(0.01f, weatherSettings.windTurbulence);

            UnityEngine.Shader.SetGlobalVector("_BT_GlobalWind", windDirection);
            UnityEngine.Shader.SetGlobalVector("_BT_GlobalWind_Properties", windSettings);
        }

        protected override void Awake()
        {
            base.Awake();
            SingletonInit(false);
        }


        void OnEnable()
        {
            if (globalWindZone == null)
            {
                // Reuses a WindZone already on the object and adds one only if none exists, so
                // enabling it again does not stack components.
                globalWindZone = gameObject.GetComponent<UnityEngine.WindZone>();
            }
            if (globalWindZone == null)
            {
                globalWindZone = gameObject.AddComponent<UnityEngine.WindZone>();
            }

            UnityEngine.Shader.EnableKeyword("_TREE_WIND");
            globalWindZone.hideFlags = HideFlags.HideInInspector;
            // A directional zone applies one wind to the whole scene, and its strength and heading
            // come from SetGlobalWind.
            globalWindZone.mode = UnityEngine.WindZoneMode.Directional;

            // Both vectors are cleared here, and UpdateWeather refills them when the WindZone is
            // present.
            windDirection = UnityEngine.Vector4.zero;
            windSettings = UnityEngine.Vector4.zero;

            UpdateWeather();
        }

        private void Update()
        {
            // Called with DefaultSettings, this test passes only when weatherSettings differs from
            // the defaults in some compared field, so default weather does no work each frame.
            if (!weatherSettings.Equals(WeatherSettings.DefaultSettings))
            {
                gameObject.transform.eulerAngles = new UnityEngine.Vector3(0, weatherSettings.windDirection, 0);
                //world based VFX tied to current viewport. These are VFX that live in the world, but animating to match
                //the camera (player) makes it feel "attached" to the player, even though they arent.
                if (currentWeatherVFX != null && mainCamera != null && UnityEngine.Application.isPlaying)
                {
                    currentWeatherVFX.transform.position = mainCamera.transform.position;
                    currentWeatherVFX.transform.rotation = mainCamera.transform.rotation;
                }
            }
        }

        void OnDisable()
        {
            UnityEngine.Shader.DisableKeyword("_TREE_WIND");
            // In play mode the VFX survives being disabled, and only outside play mode is it
            // destroyed here.
            if (currentWeatherVFX != null && !UnityEngine.Application.isPlaying)
            {
                UnityEngine.Object.Destroy(currentWeatherVFX);
                currentWeatherVFX = null;
            }
        }

        private void OnValidate()
        {
            // Sends wind values from the inspector to the shaders without touching the WindZone or
            // rotating the object.
            windDirection = gameObject.transform.forward;
            windSettings.x = UnityEngine.Mathf.Max(0.01f, weatherSettings.windMain);
            windSettings.y = UnityEngine.Mathf.Max(0.01f, weatherSettings.windPulseFrequency);
            windSettings.z = UnityEngine.Mathf.Max(0.01f, weatherSettings.windTurbulence);

            UnityEngine.Shader.SetGlobalVector("_BT_GlobalWind", windDirection);
            UnityEngine.Shader.SetGlobalVector("_BT_GlobalWind_Properties", windSettings);
        }

        public void CleanupWeather()
        {
            if (currentWeatherVFX != null)
            {
                if (!currentWeatherVFX.Equals(null))
                {
                    UnityEngine.Object.Destroy(currentWeatherVFX);
                }
                currentWeatherVFX = null;
            }
            // After this reset, Update's default check keeps it idle until new settings are
            // assigned.
            weatherSettings = WeatherSettings.DefaultSettings;
        }
    }
}
