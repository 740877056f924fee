/*
 * Renders a small space scene through this object's camera into a screen-sized render texture,
 * shown by a RawImage while the game loads. The scene holds a rotating planet, the leopard ship,
 * moons, rings and other features. SetSystem and the SetPlanet overloads choose which planet and
 * features are active, tint the scene lights from the star type and set city lighting from
 * population tags. Awake creates the texture and the starting spin, and Update turns the planet,
 * keeps the texture at screen size and shrinks the main game camera's far plane. OnPreRender and
 * OnPostRender switch global shader keywords around this camera's draw, and OnDestroy undoes the
 * far plane change and frees what was created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Godawful code for doing the LiaL render to a loading RT
    /// </summary>
    [ExecuteInEditMode]
    public class LoadingCamera : MonoBehaviour
    {
        public GameObject loadingRoot;
        public Transform planetTransform;
        /// <summary>
        /// Spin speed of planetTransform in degrees per second around Y, reached once warm-up ends.
        /// </summary>
        public float rotationRate = 1f;
        public ArgoController leopard;
        public GameObject[] planets;
        public GameObject[] lights;
        public SimpleCustomization leopardCustomizer;
        public GameObject moon01;
        public GameObject moon02;
        public GameObject moon03;
        public GameObject comet;
        public GameObject gasGiant;
        public GameObject rings;
        public GameObject asteroids;
        /// <summary>
        /// Planet chosen by the last SetPlanet call; SetPlanetCities applies its property block to
        /// this object's renderers.
        /// </summary>
        public GameObject currentPlanet;

        public RawImage rawImage;

        /// <summary>
        /// If we should start the loading sims immediately, or wait for StartRotation to be called, which will wait 5 seconds
        /// (waiting for the missions).
        /// </summary>
        public bool startImmediate = true;

        /// <summary>
        /// How long we should let the ships rumble instead of rotate, in seconds.
        /// </summary>
        public float warmupTime = 4f;

        /// <summary>
        /// Rotation speed actually applied each frame. Awake starts it at rotationRate or zero, and
        /// StartupRotation ramps it.
        /// </summary>
        private float internalRotationRate;

        public float shipRumble = 0.05f;
        public float shipRumbleSpeed = 1f;
        public ShipRumble shipRumbleObject;

        /// <summary>
        /// Created in Awake at screen size and recreated by Update when the screen size changes, so
        /// outside references to it go stale after a resize.
        /// </summary>
        public RenderTexture loadingRT { get; private set; }

        private Camera _loadingCam;
        private Camera loadingCam
        {
            get
            {
                if (_loadingCam == null)
                {
                    _loadingCam = GetComponent<Camera>();
                }
                return _loadingCam;
            }
        }

        private Material _mat;
        /// <summary>
        /// Lazily made material for rawImage with SCREEN_UV enabled; OnDestroy destroys it.
        /// </summary>
        private Material mat
        {
            get
            {
                if (_mat == null)
                {
                    _mat = new Material(Shader.Find("UI/DefaultBackground"));
                    _mat.EnableKeyword("SCREEN_UV");
                }
                return _mat;
            }
        }

        /// <summary>
        /// -1 means the main camera's far plane has not been captured yet. Once set, it holds the
        /// value that OnDestroy restores.
        /// </summary>
        private float gameFarPlane = -1f;

        /// <summary>
        /// Uses the first tag that GetPlanetPop accepts. _CityLevel is pop / 3, so pop 2 gives
        /// about 0.67, and pop 0 turns the city lights black. A property block keeps the planet's
        /// shared materials unchanged, and with no matching tag the renderers keep whatever block
        /// they had.
        /// </summary>
        private void SetPlanetCities(StarSystemDef def)
        {
            int pop = 0;
            bool success = false;

            foreach (string planetTag in def.Tags)
            {
                if (SimGameSpaceController.GetPlanetPop(planetTag, out pop))
                {
                    success = true;
                    break;
                }
            }

            if (success)
            {
            Renderer[] planetRenders = currentPlanet.GetComponentsInChildren<Renderer>();
            MaterialPropertyBlock pblock = new MaterialPropertyBlock();
            pblock.SetFloat("_CityLevel", pop / 3f);
            pblock.SetColor("_LightsColor", pop == 0 ? Color.black : new Color(0.5f, 0.5f, 0.5f, 1f));
            for (int i = 0; i < planetRenders.Length; i++)
            {
                planetRenders[i].SetPropertyBlock(pblock);
            }
            }
        }

        /// <summary>
        /// The first tag that resolves to a planet type decides the planet. City lights are set
        /// only after currentPlanet points at it, and with no matching tag nothing changes.
        /// </summary>
        public void SetPlanet(StarSystemDef def, bool force)
        {
            SimGameSpaceController.PlanetType pType = SimGameSpaceController.PlanetType.INVALID_UNSET;
            bool success = false;

            foreach (string planetTag in def.Tags)
            {
                if (SimGameSpaceController.GetPlanetTypeByTag(planetTag, out pType))
                {
                    success = true;
                    break;
                }
            }

            if (success)
            {
                SetPlanet(pType);
                SetPlanetCities(def);
            }
        }

        /// <summary>
        /// Maps a biome to a planet type; any biome not listed falls back to terran.
        /// </summary>
        public void SetPlanet(Biome.BIOMESKIN biome, bool force)
        {


            switch (biome)
            {
                case Biome.BIOMESKIN.badlandsParched:
                    SetPlanet(SimGameSpaceController.PlanetType.arid);
                    break;
                case Biome.BIOMESKIN.desertParched:
                    SetPlanet(SimGameSpaceController.PlanetType.desert);
                    break;
                case Biome.BIOMESKIN.lunarVacuum:
                    SetPlanet(SimGameSpaceController.PlanetType.lunar);
                    break;
                case Biome.BIOMESKIN.martianVacuum:
                    SetPlanet(SimGameSpaceController.PlanetType.mars);
                    break;
                case Biome.BIOMESKIN.polarFrozen:
                    SetPlanet(SimGameSpaceController.PlanetType.ice);
                    break;
                case Biome.BIOMESKIN.tundraFrozen:
                    SetPlanet(SimGameSpaceController.PlanetType.arctic);
                    break;
                default:
                    SetPlanet(SimGameSpaceController.PlanetType.terran);
                    break;
            }
        }

        /// <summary>
        /// Hides every planet, then shows the one at the enum's integer value. A value of -1 is
        /// sent to slot 10, so planets must then hold at least 11 entries, and any index out of
        /// range throws.
        /// </summary>
        private void SetPlanet(SimGameSpaceController.PlanetType type)
        {
            foreach (GameObject thisPlanet in planets)
            {
                thisPlanet.SetActive(false);
            }

            int index = (int)type;
            if (index == -1)
            {
                index = 10;
            }

            currentPlanet = planets[index];
            currentPlanet.SetActive(true);
        }

        public void SetLeopard(bool state)
        {
            leopard.gameObject.SetActive(state);
        }

        /// <summary>
        /// Does nothing for a null system, and an unknown star type falls back to G and logs an
        /// error. The local lights array shadows the lights field. It holds only Light components
        /// on active objects under loadingRoot, since inactive ones are not searched.
        /// </summary>
        public void SetSystem(StarSystem system)
        {
            if (system == null) return;

        BTSunlight.StarTemperatures starTemps;
            SimGameSpaceController.StarType starType = system.StarType;
            switch (starType)
            {
                case SimGameSpaceController.StarType.A:
                    starTemps = BTSunlight.StarTemperatures.A;
                    break;
                case SimGameSpaceController.StarType.B:
                    starTemps = BTSunlight.StarTemperatures.B;
                    break;
                case SimGameSpaceController.StarType.F:
                    starTemps = BTSunlight.StarTemperatures.F;
                    break;
                case SimGameSpaceController.StarType.G:
                    starTemps = BTSunlight.StarTemperatures.G;
                    break;
                case SimGameSpaceController.StarType.K:
                    starTemps = BTSunlight.StarTemperatures.K;
                    break;
                case SimGameSpaceController.StarType.M:
                    starTemps = BTSunlight.StarTemperatures.M;
                    break;
                case SimGameSpaceController.StarType.O:
                    starTemps = BTSunlight.StarTemperatures.O;
                    break;
                default:
                    starTemps = BTSunlight.StarTemperatures.G;
                    Debug.LogError("Star Type " + starType + " not found!");
                    break;
            }

            Light[] lights = loadingRoot.GetComponentsInChildren<Light>();
            // The star enum's integer value is passed to KToRGB, and the resulting color is given
            // to every found light.
            Color starColor = BTRenderUtilities.KToRGB((int)starTemps);
            foreach (Light light in lights)
            {
                light.color = starColor;
            }

            // Each optional feature object is shown only if the system has the matching feature
            // tag; unassigned ones are skipped.
            List<string> featureTags = SimGameSpaceController.GetFeatureTags(system.Def);

            if (moon01 != null)
            {
                moon01.SetActive(featureTags.Contains("moon01"));
            }
            if (moon02 != null)
            {
                moon02.SetActive(featureTags.Contains("moon02"));
            }
            if (moon03 != null)
            {
                moon03.SetActive(featureTags.Contains("moon03"));
            }
            if (rings != null)
            {
                rings.SetActive(featureTags.Contains("rings"));
            }
            if (comet != null)
            {
                comet.SetActive(featureTags.Contains("comet"));
            }
            if (gasGiant != null)
            {
                gasGiant.SetActive(featureTags.Contains("gasgiant"));
            }
            if (asteroids != null)
            {
                asteroids.SetActive(featureTags.Contains("asteroids"));
            }
        }

        /// <summary>
        /// Acts only when startImmediate is false. In the immediate case, Awake has already set
        /// full rotation and rumble speed.
        /// </summary>
        public void StartRotation()
        {
            if (!startImmediate)
            {
                StartCoroutine(StartupRotation());
            }
        }

        /// <summary>
        /// Skipped in edit mode, since the component also runs there. loadingRoot is kept across
        /// scene loads, the camera starts drawing into a new texture with a 16-bit depth buffer,
        /// and one entry of lights is enabled at random.
        /// </summary>
        void Awake()
        {
            if (Application.isPlaying == false)
            {
                return;
            }

            DontDestroyOnLoad(loadingRoot);

            loadingRT = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
            loadingCam.targetTexture = loadingRT;

            leopard.isLoading = true;
            leopard.SetEngineState(ArgoController.EngineState.on);

            // Random.Range with integers excludes the upper bound, so every index from 0 to Length
            // - 1 can be picked; with no lights, nothing is enabled.
            int selectedLight = UnityEngine.Random.Range(0, lights.Length);
            for (int i = 0; i < lights.Length; ++i)
            {
                lights[i].SetActive(i == selectedLight);
            }

            if (startImmediate)
            {
                internalRotationRate = rotationRate;
                if (shipRumbleObject != null)
                {
                    shipRumbleObject.intensity = shipRumble;
                    shipRumbleObject.speed = shipRumbleSpeed;
                }
            }
            else
            {
                // Delayed start: there is no spin and no rumble speed until StartupRotation ramps
                // them, though rumble intensity is already set.
                internalRotationRate = 0f;
                if (shipRumbleObject != null)
                {
                    shipRumbleObject.intensity = shipRumble;
                    shipRumbleObject.speed = 0f;
                }
            }
        }

        void Update()
        {
            if (Application.isPlaying == false)
            {
                return;
            }

            // Rotation is in degrees around Y, so rotationRate 1 turns the planet one degree per
            // second.
            planetTransform.Rotate(0f, internalRotationRate * Time.deltaTime, 0f);

            // Runs once. While loading, the main camera's far plane is cut to 10, and the old
            // value is kept for OnDestroy.
            if (CameraControl.HasInstance && gameFarPlane == -1f)
            {
                gameFarPlane = CameraControl.Instance.GetMainCamera().farClipPlane;
                CameraControl.Instance.GetMainCamera().farClipPlane = 10f;
            }

            if (loadingCam.enabled && rawImage != null)
            {
                rawImage.material = mat;
                // On a resolution change, the camera is detached before the old texture is
                // destroyed. A new screen-sized texture is then made and given to both the camera
                // and the image.
                if (loadingRT.width != Screen.width || loadingRT.height != Screen.height)
                {
                    if (rawImage != null)
                    {
                        loadingCam.targetTexture = null;
                        DestroyImmediate(loadingRT);
                        loadingRT = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
                        loadingCam.targetTexture = loadingRT;
                        rawImage.texture = loadingRT;
                    }
                }
            }
        }


        /// <summary>
        ///     OnPreRender is called before a camera starts rendering the scene ()
        /// </summary>
        void OnPreRender()
        {
            // Global keywords are switched only for this camera's draw: sunlight control off,
            // loading and space on. OnPostRender reverses each one, so other cameras render with
            // the normal set.
            Shader.DisableKeyword("_BT_SUNLIGHT_CONTROL");
            Shader.EnableKeyword("_LOADINGSCREEN");
            Shader.EnableKeyword("_SPACE");
        }

        /// <summary>
        ///     OnPostRender is called after a camera finished rendering the scene ()
        /// </summary>
        void OnPostRender()
        {
            Shader.EnableKeyword("_BT_SUNLIGHT_CONTROL");
            Shader.DisableKeyword("_LOADINGSCREEN");
            Shader.DisableKeyword("_SPACE");
        }

        /// <summary>
        ///     This function is called when the MonoBehaviour will be destroyed ()
        /// </summary>
        void OnDestroy()
        {
            // Restores the far plane only if Update captured it, then frees the texture and the
            // lazily made material.
            if (Application.isPlaying == false)
            {
                return;
            }
            loadingCam.targetTexture = null;
            DestroyImmediate(loadingRT);
            if (CameraControl.HasInstance && gameFarPlane != -1f)
            {
                CameraControl.Instance.GetMainCamera().farClipPlane = gameFarPlane;
            }

            if (_mat != null)
            {
                DestroyImmediate(_mat);
                _mat = null;
            }
        }

        /// <summary>
        /// Waits five seconds, then ramps spin and rumble speed linearly from zero over warmupTime.
        /// Example: with warmupTime 4 and rotationRate 1, t = 2 gives a spin of 0.5.
        /// </summary>
        private IEnumerator StartupRotation()
        {
            // Give some bits to load first
            yield return new WaitForSeconds(5f);

            float t = 0f;
            while (t < warmupTime)
            {
                // The extra yield means the long frame's deltaTime is never added; the next
                // frame's is used instead.
                if (Time.deltaTime > 0.1f)
                {
                    // Skip a frame if our last frame was too long (load skew or screenshot)
                    yield return null;
                }
                t += Time.deltaTime;

                // Mathf.Lerp clamps its fraction to 0–1, so the last pass, where t reaches
                // warmupTime, already gives full values.
                internalRotationRate = Mathf.Lerp(0f, rotationRate, t / warmupTime);
                if (shipRumbleObject != null)
                {
                    shipRumbleObject.speed = Mathf.Lerp(0f, shipRumbleSpeed, t / warmupTime);
                }
                yield return null;
            }

            internalRotationRate = rotationRate;
            if (shipRumbleObject != null)
            {
                shipRumbleObject.speed = shipRumbleSpeed;
            }
        }
    }
}
