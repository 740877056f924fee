/*
 * Drives the space backdrop of the ship scene: which dropship is shown, which planet and star
 * system surround it, the ship's orbit animation, jump-drive spin-up and engine audio. Travel
 * states read from the SimGameState are turned into animator triggers, either snapping to a pose
 * (force) or playing the transition from the matching tagged state. Planet, star type and sun
 * direction come from the current system's tags and map position, and are pushed to
 * MoodController, shader globals, lights and the reflection probe. LateUpdate applies per-frame
 * values and, once rendering has started, runs a one-time sync of the animator with the current
 * travel state.
 */
using System;
using System.Collections.Generic;
using BattleTech.Rendering;
using BattleTech.Rendering.Mood;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech {
    [ExecuteInEditMode]
    public class SimGameSpaceController : MonoBehaviour {

        /// <summary>
        /// Set only by Init; many methods skip their game-driven branch while this is null, as when
        /// the scene runs in the editor.
        /// </summary>
        private SimGameState sim;

        public float rumbleSpeed = 1.0f;
        public float asteroidSize = 10f;

        public GameObject[] planets;
        public Color[] planetColors;
        public Light[] planetLights = new Light[2];

        /// <summary>
        /// Zero pins both ships to their local origin; any other value makes LateUpdate apply
        /// Perlin-noise shake of up to about this many units on x and y.
        /// </summary>
        public float rumbleIntensity;

        private GameObject currentPlanet;

        public Animator argoAnimator;

        public Light[] sunlights;
        public ReflectionProbe refProbe;
        public Mesh icosphere;
        /// <summary>
        /// Reused buffer that Mesh.GetNormals refills on each brightness calculation.
        /// </summary>
        private List<Vector3> icosphereNormals = new List<Vector3>();
        public Camera spaceCamera;
        public Light sunlight;
        public SimGameTrackCamera starfield;

        /// <summary>
        /// Table of sun angle pairs; GetRandomSunDir and SetSunDirection index into it, so it must
        /// not be empty.
        /// </summary>
        public Vector2[] sunDirections = new Vector2[10];

        /// <summary>
        /// Index into planets and planetColors of the shown planet; stays -1 until
        /// SetPlanet(PlanetType) runs, and Orbit skips its lighting update while it is -1.
        /// </summary>
        private int planetInt = -1;

        public DropshipType currentShip;

        // ships!
        public ArgoController argo;
        public ArgoController leopard;

        // ship sounds
        public AkGameObj argoAK;
        public AkGameObj leopardAK;

        public GameObject warpStarsVFX;

        /// <summary>
        /// Filled once, on first SetSystem, with the starfield's transforms whose names contain
        /// "starfield".
        /// </summary>
        private List<Transform> starfieldTransforms;

        /// <summary>
        /// Maps currentShip to its controller; any other ship type gives null, which the transit
        /// and engine helpers must handle.
        /// </summary>
        public ArgoController CurrentShipController {
            get {
                if (currentShip == DropshipType.Argo) {
                    return argo;
                }
                if (currentShip == DropshipType.Leopard) {
                    return leopard;
                }
                return null;
            }
        }

        /// <summary>
        /// Set by the animator callbacks TransitionStart and TransitionEnd.
        /// </summary>
        public bool InTransition { get; private set; }

        /// <summary>
        /// Runs in the editor when inspector values change, so orbitIndex and the glow values can
        /// be previewed; outside the ship room the glow globals are forced to 0.
        /// </summary>
        void OnValidate()
        {
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            if (simCamera.curRoom == DropshipLocation.SHIP) {
                Shader.SetGlobalFloat("_BT_JumpGlow", jumpGlow);
                Shader.SetGlobalFloat("_BT_JumpSpaceGlow", jumpSpaceGlow);
            } else {
                Shader.SetGlobalFloat("_BT_JumpGlow", 0);
                Shader.SetGlobalFloat("_BT_JumpSpaceGlow", 0);
            }
        }

        /// <summary>
        /// Guards the one-time travel-state sync in LateUpdate.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Entry point from the game: stores the sim state, registers this controller with it, then
        /// builds the current system's planet and scenery.
        /// </summary>
        public void Init(SimGameState simGame)
        {
            Debug.Log("space init");
            // Must be assigned before SetPlanet, which reads sim.CurSystem.
            sim = simGame;
            sim.SetSpaceController(this);
            // Force probes to update!
            if (refProbe != null) {
                // Switching the probe to script refresh means it only updates when RenderProbe is
                // called, which SetPlanet and Orbit do after changing the lighting.
                refProbe.refreshMode = ReflectionProbeRefreshMode.ViaScripting;
                refProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;
            }
            // force is true so SetPlanet also reapplies the star system (sun, starfield,
            // selectors) before swapping the planet.
            SetPlanet(simGame.CurSystem.Def, true);
            // At a jump point the space-feature selector is switched on if disabled and refreshed
            // so its features match the system.
            if (sim.TravelState == SimGameTravelStatus.AT_JUMP_POINT) {
                SpaceFeatureSelector featureSelector = GameObject.FindObjectOfType<SpaceFeatureSelector>();
                if (!featureSelector.isActiveAndEnabled) {
                    featureSelector.gameObject.SetActive(true);
                    featureSelector.enabled = true;
                }
                featureSelector.ForceRefresh();
            }
        }

        /// <summary>
        /// Drops the reference to the spin-up material when this object is destroyed.
        /// </summary>
        private void OnDestroy() {
            spinUpMaterial = null;
        }

        /// <summary>
        /// Runs in edit mode too: the glow and asteroid shader globals update in the editor, and
        /// everything after the isPlaying check only during play.
        /// </summary>
        void LateUpdate()
        {
            // Copies the jump glow to the glow controller every frame so animator-driven changes
            // to jumpGlow reach it.
            if (jumpController != null) {
                jumpController.jump = jumpGlow;
            }
            if (simCamera.curRoom == DropshipLocation.SHIP) {
                Shader.SetGlobalFloat("_BT_JumpSpaceGlow", jumpSpaceGlow);
            } else {
                Shader.SetGlobalFloat("_BT_JumpSpaceGlow", 0);
            }
            Shader.SetGlobalFloat("_AsteroidSize", asteroidSize);

            // Everything after this will only work in runtime.
            if (!Application.isPlaying) {
                return;
            }

            // Rumble.
            if (rumbleIntensity == 0f) {
                argo.transform.localPosition = Vector3.zero;
                leopard.transform.localPosition = Vector3.zero;
            } else {
                // PerlinNoise gives roughly 0..1, which is mapped to -1..1 before scaling. With
                // intensity 1 the offset spans about -1..1. With intensity 0.5 and noise 0.5 it is
                // (0.5*2-1)*0.5 = 0. Both ships get the same offset.
                Vector3 pos = new Vector3(
                        ((Mathf.PerlinNoise(0f, Time.time * rumbleSpeed) * 2f) - 1f) * rumbleIntensity,
                        ((Mathf.PerlinNoise(Time.time * rumbleSpeed, 0f) * 2f) - 1f) * rumbleIntensity,
                    0
                );
                argo.transform.localPosition = pos;
                leopard.transform.localPosition = pos;
            }

            // Try to run intial travel state + orbital position, only when things are set
            if (!initialized && BTCustomRenderer.RenderingStarted && sim != null) {

                // Same state-to-pose mapping as SetShip; force is true so the animator snaps to
                // the pose instead of playing an approach. Travel states not listed leave the
                // animator untouched, but initialized is still set so this runs only once.
                switch (sim.TravelState) {
                    case SimGameTravelStatus.AT_JUMP_POINT:
                    case SimGameTravelStatus.WARMING_ENGINES:
                        Dock(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.IN_SYSTEM:
                        Orbit(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.TRANSIT_FROM_JUMP:
                        ToPlanet(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.TRANSIT_TO_JUMP:
                        ToJumpship(sim.TravelState, true);
                        break;
                }
                initialized = true;
            }


            // Reapplied every frame, so shadowDistance can be tuned live.
            QualitySettings.shadowDistance = shadowDistance;

            if (sim != null) {
                // While warming, t rises as TravelTime falls: TravelTime 3 gives t 0, 1.5 gives t
                // 0.5 (spin rate 25, emission spinupColor × 2.5), 0 gives t 1 (spin rate 50,
                // emission × 5).
                if (sim.TravelState == SimGameTravelStatus.WARMING_ENGINES) {
                    float t = 1 - (sim.TravelTime / 3);
                    spinUpMaterial.SetColor("_EmissionColor", spinupColor * t * 5);
                    jumpSpin.spinRate = Mathf.Lerp(0, 50, t);
                    jumpInProgress = true;
                } else if (jumpInProgress == true) {
                    spinUpMaterial.SetColor("_EmissionColor", spinupColor * 5);
                    jumpSpin.spinRate = 100;
                } else {
                    spinUpMaterial.SetColor("_EmissionColor", new Color(0.01f, 0.01f, 0.01f));
                    jumpSpin.spinRate = 0;
                }
            }
        }

        /// <summary>
        /// Clears the flag set during WARMING_ENGINES so LateUpdate returns the jump ring to its
        /// idle look.
        /// </summary>
        public void EndJump() {
            jumpInProgress = false;
        }

        /// <summary>
        /// These presets only set the field; LateUpdate pushes it to the _AsteroidSize shader
        /// global on the next frame.
        /// </summary>
        public void SetNoAsteroids() {
            asteroidSize = 0;
        }

        public void SetSmallAsteroids() {
            asteroidSize = 10;
        }

        public void SetNormalAsteroids() {
            asteroidSize = 35;
        }

        /// <summary>
        /// Picks a sun direction deterministically from a map position: the fractional part of a
        /// scaled sine of a dot product gives a value in [0,1), which is scaled by just under the
        /// table length so the floor stays in range. With 10 entries, a fraction of 0.999999 gives
        /// 9.9989 and index 9. The same system position therefore always gets the same sun
        /// direction.
        /// </summary>
        private Vector2 GetRandomSunDir(Vector2 position) {
            int index = Mathf.FloorToInt(Mathf.Repeat(
                    Mathf.Sin(Vector2.Dot(position, new Vector2(12.9898f, 78.233f))) * 43758.5453123f,
                    1f
                ) * (sunDirections.Length - 0.0001f));
            return sunDirections[index];
        }

        public void SetSimpleClouds() {
            Shader.EnableKeyword("SIMPLECLOUDS");
        }

        public void SetComplexClouds() {
            Shader.DisableKeyword("SIMPLECLOUDS");
        }

        /// <summary>
        /// Uses the starmap's current planet's system when a sim exists; with no sim,
        /// SetSystem(null) takes its random branch.
        /// </summary>
        public void SetSystem() {
            if ((sim != null)) {
                SetSystem(sim.Starmap.CurPlanet.System);
            } else {
                SetSystem(null);
            }
        }

        /// <summary>
        /// Null when there is no sim or no current system yet.
        /// </summary>
        public StarSystemDef GetCurrentSystemDef() {
            if (sim == null || sim.CurSystem == null) {
                return null;
            }
            return sim.CurSystem.Def;
        }

        public SimGameSpaceSelector dockedShipsSelector;
        public SimGameSpaceSelector invaderSelector;
        public SimGameSpaceSelector orbitSelector;
        public SimGameSpaceSelector stellarSelector;
        public SimGameSpaceSelector spaceObjectSelector;
        public SimGameSpaceSelector planetSelector;

        public SimJumpGlow jumpController;

        public ParticleSystem jumpOutVFX;
        public ParticleSystem jumpInVFX;
        public ParticleSystem jumpShockwaveVFX;
        public Material spinUpMaterial;
        public JumpShipSpin jumpSpin;

        /// <summary>
        /// Rebuilds the system backdrop: random orbit and invader objects, randomly turned
        /// starfield layers and, if a MoodController exists, the star colour and sun direction.
        /// </summary>
        public void SetSystem(StarSystem system) {

            // Each orbit object is shown independently with probability of about one minus this
            // threshold.
            orbitSelector.RandomizeEach(UnityEngine.Random.Range(0f, 1f));

            invaderSelector.Randomize(UnityEngine.Random.Range(0, 100));


            if (starfieldTransforms == null) {
                starfieldTransforms = new List<Transform>();
            }

            // Collected only once; GetComponentsInChildren also returns the starfield's own
            // transform, which is kept if its name matches too.
            if (starfieldTransforms.Count == 0) {
                Transform[] childTransforms = starfield.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childTransforms.Length; i++) {
                    if (childTransforms[i].gameObject.name.Contains("starfield")) {
                        starfieldTransforms.Add(childTransforms[i]);
                    }
                }
            }

            // Starfield layers get a new random rotation on every call, so the same system does
            // not look identical each visit.
            foreach (Transform t in starfieldTransforms) {
                t.rotation = UnityEngine.Random.rotationUniform;
            }


            // Without a MoodController, star type and sun direction are left as they were.
            if (MoodController.HasInstance) {
                BTSunlight.StarTemperatures starTemperature;
                int starType = 0;
                Vector2 sunDir;
                if (sim == null) {
                    // With no sim everything is random: star type 0..6 (Random.Range's int maximum
                    // is exclusive), a sun direction of 0..360 on each axis, and a random stellar
                    // object.
                    starType = UnityEngine.Random.Range(0, 7);
                    sunDir = new Vector2(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
                    stellarSelector.Randomize(UnityEngine.Random.Range(0, 100));
                    switch (starType) {
                        case 0:

                            starTemperature = BTSunlight.StarTemperatures.A;
                            break;
                        case 1:
                            starTemperature = BTSunlight.StarTemperatures.B;
                            break;
                        case 2:
                            starTemperature = BTSunlight.StarTemperatures.F;
                            break;
                        case 4:
                            starTemperature = BTSunlight.StarTemperatures.K;
                            break;
                        case 5:
                            starTemperature = BTSunlight.StarTemperatures.M;
                            break;
                        case 6:
                            starTemperature = BTSunlight.StarTemperatures.O;
                            break;
                        // Value 3 has no case and, like any unlisted value, falls to G.
                        default:
                            starTemperature = BTSunlight.StarTemperatures.G;
                            break;
                    }
                } else {
                    StarSystem starSystem = system;
                    // The system's index in the sim's list seeds the stellar selector, so a given
                    // system always shows the same stellar object.
                    int starSystemIndex = sim.StarSystems.IndexOf(starSystem);
                    // Sun direction comes from the system's map position, so it is stable for that
                    // system across visits.
                    sunDir = GetRandomSunDir(new Vector2(starSystem.Position.x, starSystem.Position.y));
                    stellarSelector.Randomize(starSystemIndex);
                    switch (starSystem.StarType) {
                        case StarType.A:

                            starTemperature = BTSunlight.StarTemperatures.A;
                            break;
                        case StarType.B:
                            starTemperature = BTSunlight.StarTemperatures.B;
                            break;
                        case StarType.F:
                            starTemperature = BTSunlight.StarTemperatures.F;
                            break;
                        case StarType.G:
                            starTemperature = BTSunlight.StarTemperatures.G;
                            break;
                        case StarType.K:
                            starTemperature = BTSunlight.StarTemperatures.K;
                            break;
                        case StarType.M:
                            starTemperature = BTSunlight.StarTemperatures.M;
                            break;
                        case StarType.O:
                            starTemperature = BTSunlight.StarTemperatures.O;
                            break;
                        default:
                            starTemperature = BTSunlight.StarTemperatures.G;
                            Debug.LogError("Star Type " + starTemperature + " not found!");
                            break;
                    }
                }
                // Both overrides are raised so ApplyMood uses this star type and sun angle instead
                // of the mood's own values.
                MoodController.Instance.sunTypeOverride = true;
                MoodController.Instance.sunOverride = starTemperature;

                MoodController.Instance.sundirOverride = true;
                MoodController.Instance.overrideX = sunDir.x;
                MoodController.Instance.overrideY = sunDir.y;

                MoodController.Instance.ApplyMood(false, false);
            }
        }

        /// <summary>
        /// Shows only the chosen ship model (neither for other types), tells the animator which
        /// ship is active, then re-snaps it to the pose for the current travel state so the newly
        /// shown ship starts where the sim says it is.
        /// </summary>
        public void SetShip(DropshipType ship) {
            currentShip = ship;
            if (currentShip == DropshipType.Leopard) {
                argo.gameObject.SetActive(false);
                leopard.gameObject.SetActive(true);
                argoAnimator.SetTrigger("setleopard");
                argoAnimator.SetBool("argo", false);
            } else if (currentShip == DropshipType.Argo) {
                argo.gameObject.SetActive(true);
                leopard.gameObject.SetActive(false);
                argoAnimator.SetTrigger("setargo");
                argoAnimator.SetBool("argo", true);
            } else {
                argo.gameObject.SetActive(false);
                leopard.gameObject.SetActive(false);
            }

            if (sim != null) {
                switch (sim.TravelState) {
                    case SimGameTravelStatus.AT_JUMP_POINT:
                    case SimGameTravelStatus.WARMING_ENGINES:
                        Dock(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.IN_SYSTEM:
                        Orbit(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.TRANSIT_FROM_JUMP:
                        ToPlanet(sim.TravelState, true);
                        break;
                    case SimGameTravelStatus.TRANSIT_TO_JUMP:
                        ToJumpship(sim.TravelState, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Picks a random table entry, jitters each angle by up to ±5, and wraps with %, which
        /// keeps the sign in C#: 358 + 4 gives 2, while -3 stays -3.
        /// </summary>
        private void SetSunDirection() {
            Vector2 sunDir = sunDirections[UnityEngine.Random.Range(0, sunDirections.Length)];
            sunDir.x += UnityEngine.Random.Range(-5f, 5f);
            sunDir.y += UnityEngine.Random.Range(-5f, 5f);

            MoodController.Instance.sundirOverride = true;
            MoodController.Instance.overrideX = sunDir.x % 360;
            MoodController.Instance.overrideY = sunDir.y % 360;

            MoodController.Instance.ApplyMood(false, false);
        }

        /// <summary>
        /// Estimates how lit the planet looks from the camera: over the icosphere's normals, those
        /// facing the camera get a clamped Lambert term against the sun, and the square root of
        /// their mean is returned. The mesh normals are used as they are, with no transform
        /// applied. If half of the counted normals give 1 and half give 0, the mean is 0.5 and the
        /// result about 0.707.
        /// </summary>
        private float CalulatePlanetBrightness()
        {
            icosphere.GetNormals(icosphereNormals);
            Vector3 cameraDirection = (spaceCamera.transform.position - currentPlanet.transform.position).normalized;
            Vector3 lightDirection = sunlight.transform.forward;
            float brightness = 0f;
            float count = 0f;
            for (int i = 0; i < icosphereNormals.Count; i++) {
                // sunlight.forward points the way the light travels, so negating the normal makes
                // its dot with forward equal the usual normal-to-light term.
                Vector3 worldNormal = -icosphereNormals[i];
                // This keeps normals whose un-negated form points toward the camera, i.e. the
                // visible hemisphere.
                if (Vector3.Dot(worldNormal, cameraDirection) <= 0) {
                    brightness += Mathf.Clamp01(Vector3.Dot(worldNormal, lightDirection));
                    count++;
                }
            }
            return Mathf.Sqrt(brightness / count);
        }

        ////////////////////////////////////////////////////////////////////////////////////////////
        // Tags!

        private static string CLIMATE = "planet_climate_";
        /// <summary>
        /// Feature tags have this prefix followed by the feature name, e.g. "gasgiant".
        /// </summary>
        private static readonly string FEATURE = "planet_feature_";

        public enum PlanetType {
            INVALID_UNSET = -1,
            terran,
            arctic,
            arid,
            mars,
            lunar,
            rocky,
            tropical,
            water,
            ice,
            desert
        }

        public enum StarType {
            M,
            K,
            G,
            F,
            A,
            B,
            O
        }

        /// <summary>
        /// Returns true only for a climate tag whose suffix parses to a real planet type.
        /// Enum.Parse is case-sensitive; a suffix that does not parse logs an error and yields
        /// INVALID_UNSET. The suffix is cut by prefix length from the front, so
        /// "planet_climate_arid" gives "arid".
        /// </summary>
        public static bool GetPlanetTypeByTag(string tag, out SimGameSpaceController.PlanetType type) {
            type = SimGameSpaceController.PlanetType.INVALID_UNSET;
            if (string.IsNullOrEmpty(tag) || !tag.Contains(CLIMATE)) {
                return false;
            }
            string typeString = tag.Substring(CLIMATE.Length);
            try {
                type = (SimGameSpaceController.PlanetType) Enum.Parse(typeof(SimGameSpaceController.PlanetType), typeString);
            } catch (Exception) {
                Debug.LogError("Could not parse type: " + typeString);
                type = SimGameSpaceController.PlanetType.INVALID_UNSET;
            }
            return (type != SimGameSpaceController.PlanetType.INVALID_UNSET);
        }

        private const string POPULATION_TAG_IDENTIFIER = "planet_pop_";
        /// <summary>
        /// Maps "small", "medium" and "high" population suffixes to levels 1, 2 and 3. Any tag
        /// containing the prefix returns true; other suffixes leave level at 0.
        /// </summary>
        public static bool GetPlanetPop(string tag, out int level) {
            level = 0;
            if (string.IsNullOrEmpty(tag) || !tag.Contains(POPULATION_TAG_IDENTIFIER)) {
                return false;
            }
            string typeString = tag.Substring(POPULATION_TAG_IDENTIFIER.Length);
            if (typeString == "small") {
                level = 1;
            } else if (typeString == "medium") {
                level = 2;
            } else if (typeString == "high") {
                level = 3;
            }
            return true;
        }

        public List<string> GetCurrentFeatureTags() {
            if (sim == null) {
                return null;
            }
            return GetFeatureTags(sim.Starmap.CurPlanet.System.Def);
        }

        /// <summary>
        /// Returns the feature names with the prefix removed, in tag order; tags without the prefix
        /// are skipped and an empty list means no features.
        /// </summary>
        public static List<string> GetFeatureTags(StarSystemDef def) {
            List<string> tags = new List<string>();
            foreach (string tag in def.Tags) {
                if (!string.IsNullOrEmpty(tag) && tag.Contains(FEATURE)) {
                    string type = tag.Substring(FEATURE.Length);
                    tags.Add(type);
                }
            }
            return tags;
        }

        /// <summary>
        /// Applies a system definition: the first tag that parses as a climate picks the planet;
        /// with none, the shown planet and its city lights are left unchanged. The gas-giant
        /// animator flag is updated whenever a current system exists. sim must be set, since
        /// sim.CurSystem is read unconditionally.
        /// </summary>
        public void SetPlanet(StarSystemDef def, bool force)
        {
            PlanetType type = PlanetType.INVALID_UNSET;
            bool typeFound = false;
            foreach (string tag in def.Tags) {
                if (GetPlanetTypeByTag(tag, out type)) {
                    typeFound = true;
                    break;
                }
            }
            if (typeFound) {
                // The system backdrop is reapplied before the planet swap when forced.
                if (force && sim.CurSystem != null) {
                    SetSystem(sim.CurSystem);
                }
                SetPlanet(type);
                SetPlanetCities(def);
            }
            if (sim.CurSystem != null) {
                List<string> featureTags = GetFeatureTags(def);
                SetGasGiantTag(featureTags.Contains("gasgiant"));
            }
        }

        public void SetGasGiantTag(bool tag) {
            argoAnimator.SetBool("isGas", tag);
        }

        /// <summary>
        /// Only the first population tag counts; without one, the planet's renderers keep their
        /// current property blocks. Relies on currentPlanet being set by SetPlanet(PlanetType) just
        /// before.
        /// </summary>
        private void SetPlanetCities(StarSystemDef def) {
            int level = 0;
            bool typeFound = false;
            foreach (string tag in def.Tags) {
                if (GetPlanetPop(tag, out level)) {
                    typeFound = true;
                    break;
                }
            }
            if (typeFound == true) {
                Renderer[] renderers = currentPlanet.GetComponentsInChildren<Renderer>();
                MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
                // Levels 1, 2 and 3 give a city level of about 0.33, 0.67 and 1.
                propertyBlock.SetFloat("_CityLevel", level / 3f);
                propertyBlock.SetColor("_LightsColor", level == 0 ? Color.black : new Color(0.5f, 0.5f, 0.5f, 1f));
                // A new block on each renderer replaces any property block set on it earlier.
                foreach (Renderer r in renderers) {
                    r.SetPropertyBlock(propertyBlock);
                }
            }
        }

        /// <summary>
        /// Puts the starfield back to a fixed yaw.
        /// </summary>
        public void ResetStarPosition() {
            starfield.transform.localEulerAngles = new Vector3(0f, 229f, 0f);
        }

        public void SetPlanet_EDITOR(PlanetType type) {
            SetPlanet(type);
        }
        public Color spinupColor = Color.white;
        public float shadowDistance = 128;

        /// <summary>
        /// Activates the planet model for a type and relights the scene for it. The enum value is
        /// used directly as the array index, so planets and planetColors must follow the PlanetType
        /// order.
        /// </summary>
        protected void SetPlanet(PlanetType type)
        {
            float brightness;
            // On the first call no planet is tracked yet, so every planet is hidden to clear
            // whatever was active in the scene.
            if (currentPlanet != null) {
                currentPlanet.SetActive(false);
            } else {
                foreach (GameObject p in planets) {
                    p.SetActive(false);
                }
            }
            // INVALID_UNSET (-1) is mapped to slot 10, so both arrays need an eleventh entry.
            planetInt = (int) type;
            if (planetInt == -1) {
                planetInt = 10;
            }
            currentPlanet = planets[planetInt];
            currentPlanet.SetActive(true);
            // Brightness is computed after the random spin and the reset of the grandparent's
            // rotation, because it uses the planet's position relative to the camera.
            currentPlanet.transform.rotation = UnityEngine.Random.rotationUniform;
            currentPlanet.transform.parent.parent.localRotation = Quaternion.identity;
            brightness = CalulatePlanetBrightness();
            foreach (Light light in planetLights) {
                light.color = planetColors[planetInt];
                light.intensity = brightness;
            }
            if (refProbe != null) {
                refProbe.RenderProbe();
            }
            // Random.Range's int maximum is exclusive, so the orbit variant is 0..4, matching
            // orbitIndex's inspector range.
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            argoAnimator.SetBool("isLunar", type == PlanetType.lunar);
            if (MoodController.HasInstance) {
                MoodController.Instance.ResetTemporalEffects();
            }
        }

        /// <summary>
        /// In transit the ship's rotation is closed and its engine on; otherwise the rotation is
        /// open and the engine off. Does nothing when the ship type has no controller.
        /// </summary>
        private void SetShipTransitStates(bool inTransit) {
            if (CurrentShipController == null) {
                return;
            }
            if (inTransit) {
                CurrentShipController.SetRotationState(ArgoController.RotationState.closed);
                CurrentShipController.SetEngineState(ArgoController.EngineState.on);
            } else {
                CurrentShipController.SetRotationState(ArgoController.RotationState.open);
                CurrentShipController.SetEngineState(ArgoController.EngineState.off);
            }
        }

        public void EngageEngine() {
            CurrentShipController.SetEngineState(ArgoController.EngineState.on);
        }

        public void DisengageEngine() {
            if (CurrentShipController == null) {
                return;
            }
            CurrentShipController.SetEngineState(ArgoController.EngineState.off);
        }

        // Argo-specific!
        public void OpenPods() {
            // The pod calls only reach the Argo; for any other ship they do nothing.
            if (currentShip == DropshipType.Argo) {
                argo.OpenPods();
            }
        }

        public void ClosePods() {
            if (currentShip == DropshipType.Argo) {
                argo.ClosePods();
            }
        }

        public void OpenPodsImmediate() {
            if (currentShip == DropshipType.Argo) {
                argo.OpenPodsImmediate();
            }
        }

        public void ClosePodsImmediate() {
            if (currentShip == DropshipType.Argo) {
                argo.ClosePodsImmediate();
            }
        }

        /// <summary>
        /// The warp-star effect is shown only while in transit, and skipped if not assigned.
        /// </summary>
        private void SetVFXTransitStates(bool inTransit) {
            if (warpStarsVFX == null) {
                return;
            }
            warpStarsVFX.SetActive(inTransit);
        }

        // Animator callbacks --------------------------------------------------

        public void AnimComplete(Animator animator, AnimatorStateInfo stateInfo) {
            Debug.Log("animation complete");
        }

        /// <summary>
        /// Called by animator state behaviours; InTransition lets other code see that a travel
        /// animation is playing.
        /// </summary>
        public void TransitionStart(Animator animator, AnimatorStateInfo stateInfo) {
            Debug.Log("transition start");
            InTransition = true;
        }

        public void TransitionEnd(Animator animator, AnimatorStateInfo stateInfo) {
            Debug.Log("transition end");
            InTransition = false;
            // sim can be null in editor use, so the travel manager is only told the transfer
            // animation ended when a sim exists.
            sim?.TravelManager.ReturnFromTransferAnim();
        }

        /// <summary>
        /// The four travel poses share a pattern: roll a new orbit variant, set currState (0
        /// docked, 1 to planet, 2 orbit, 3 to jump), then fire the transition trigger if the
        /// animator is in the preceding tagged state and force is false, or the snap trigger
        /// otherwise. This one also ends any jump spin-up glow.
        /// </summary>
        public void ToPlanet(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            jumpInProgress = false;
            argoAnimator.SetInteger("currState", 1);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("docked") && !force) {
                argoAnimator.SetTrigger("undock");
            } else {
                argoAnimator.SetTrigger("toplanet");
            }
        }

        public void ToJumpship(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            argoAnimator.SetInteger("currState", 3);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("orbit") && !force) {
                argoAnimator.SetTrigger("leaveorbit");
            } else {
                argoAnimator.SetTrigger("tojump");
            }
        }

        /// <summary>
        /// Docking also rerolls the docked ships, orbit objects and invaders, and reapplies the
        /// current system's backdrop.
        /// </summary>
        public void Dock(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            argoAnimator.SetInteger("currState", 0);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("tojumpship") && !force) {
                argoAnimator.SetTrigger("dock");
            } else {
                argoAnimator.SetTrigger("docked");
            }

            dockedShipsSelector.Randomize(UnityEngine.Random.Range(0, 100));
            orbitSelector.RandomizeEach(UnityEngine.Random.Range(0f, 1f));
            invaderSelector.Randomize(UnityEngine.Random.Range(0, 100));

            if (sim != null) {
                if (sim.CurSystem != null)
                SetSystem(sim.CurSystem);
            }
        }

        /// <summary>
        /// After choosing the orbit trigger, the planet lights and reflection probe are refreshed
        /// from the current camera position, once a planet has been chosen.
        /// </summary>
        public void Orbit(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            argoAnimator.SetInteger("currState", 2);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("toplanet") && !force) {
                argoAnimator.SetTrigger("enterorbit");
            } else {
                argoAnimator.SetTrigger("orbit");
            }
            if (planetInt > -1) {
                float brightness = CalulatePlanetBrightness();
                foreach (Light light in planetLights) {
                    light.color = planetColors[planetInt];
                    light.intensity = brightness;
                }
                if (refProbe != null) {
                    refProbe.RenderProbe();
                }
            }
        }

        /// <summary>
        /// The jump trigger fires only from a docked state with force false; any other case,
        /// including force true, just logs an error.
        /// </summary>
        public void JumpDrive(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("docked") && !force) {
                argoAnimator.SetTrigger("jump");
            } else {
                Debug.LogError("Tried to engage jump drive when not docked!");
            }
        }

        public void JumpDriveFinal(SimGameTravelStatus status, bool force) {
            orbitIndex = UnityEngine.Random.Range(0, numOrbitVars);
            argoAnimator.SetInteger("orbit_var", orbitIndex);
            if (argoAnimator.GetCurrentAnimatorStateInfo(0).IsTag("docked") && !force) {
                argoAnimator.SetTrigger("jumpfinal");
            } else {
                Debug.LogError("Tried to engage jump drive when not docked!");
            }
        }


        private const int numOrbitVars = 5;

        /// <summary>
        /// Five orbit variants, 0..4, match numOrbitVars.
        /// </summary>
        [Range(0, 4)]
        public int orbitIndex;
        
        public float jumpGlow;
        public float jumpSpaceGlow;

        /// <summary>
        /// Set while warming engines and cleared by EndJump or ToPlanet; LateUpdate reads it to
        /// keep the jump ring spinning after warm-up.
        /// </summary>
        public bool jumpInProgress = false;

        public void SkipAnimation() {
            argoAnimator.SetTrigger("skip");
        }

        private SimGameCameraController _simCamera;
        /// <summary>
        /// Finds the camera controller on first use and caches it; OnValidate and LateUpdate read
        /// its current room.
        /// </summary>
        private SimGameCameraController simCamera {
            get {
                if(_simCamera == null) {
                    _simCamera = GameObject.FindObjectOfType<SimGameCameraController>();
                }
                return _simCamera;
            }
        }

        // Sounds
        public void OnAudioEvent(string audioEvent) {

            // The default ship type and the Union have no emitter here and play nothing; the Argo
            // uses argoAK and any other type leopardAK.
            if (currentShip == default(DropshipType) || currentShip == DropshipType.Union) {
                return;
            }
            AkGameObj emitter = currentShip == DropshipType.Argo ? argoAK : leopardAK;
            AudioEventManager.PlayAudioEvent("audioeventdef_simgame_argo", audioEvent, emitter, null);
        }
    }
}
