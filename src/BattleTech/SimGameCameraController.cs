/*
 * Moves one Unity camera between rooms and character viewpoints inside a ship interior, and pushes
 * the player's paint and emblem colours into global shader values. Room changes go through
 * TransitionRoom, which picks room props from one of two parallel location/prefab arrays based on
 * the current ship type. It then either snaps at once or starts a fade-out, swap, fade-in
 * coroutine. In-room moves go through TransitionCamera, which interpolates pose, field of view,
 * depth of field, vignette and highlight. A static cameraCoroutine marks the running transition,
 * and a request arriving while one runs stops it and snaps to the target. Init must run first,
 * because SimGame gates lighting, messages and UI blocking.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleTech.Rendering;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.Mood;

using UnityEngine.Rendering;
using UnityEngine.PostProcessing;
using BattleTech.UI;

namespace BattleTech
{
    /// <summary>
    /// ExecuteInEditMode makes Unity call OnEnable, OnValidate and Update in the editor as well.
    /// That is why colour and transition code branches on Application.isPlaying.
    /// </summary>
    [ExecuteInEditMode]
    public class SimGameCameraController : MonoBehaviour
    {
        /// <summary>
        /// Duration in seconds of an animated move between camera positions in the same room. A cut
        /// request uses 0.01 s instead.
        /// </summary>
        public float inRoomTransitionTime = 2.0f;
        /// <summary>
        /// Duration SetScene passes for room changes that are not treated as fast. Fast changes
        /// pass 0.01 s, which TransitionRoom turns into an instant snap.
        /// </summary>
        public float betweenRoomTransitionTime = 2.0f;
        /// <summary>
        /// Duration handed to SimGameCharacter.PulseAll when a room transition coroutine finishes.
        /// </summary>
        public float diegeticPulseDuration = 1f;

        /// <summary>
        /// Pending transition coroutines. Update starts them oldest first, and only while
        /// cameraCoroutine is null.
        /// </summary>
        private List<System.Collections.IEnumerator> queuedTransitions = new List<System.Collections.IEnumerator>();

        /// <summary>
        /// Parallel to simGameRooms: the location at index i in that list selects the prefab at
        /// index i here.
        /// </summary>
        public SimGameRoom[] simGameRoomPrefabs;
        public Transform dofFocusTransform;
        /// <summary>
        /// Room props that replace the conference room when a flashpoint is active. SetRoomLighting
        /// lights it only while it is the current room.
        /// </summary>
        public SimGameRoom flashPoint;
        /// <summary>
        /// Location keys for simGameRoomPrefabs. TransitionRoom, SetValhalla and TransitionCamera
        /// all map a location to a prefab through IndexOf on this list.
        /// </summary>
        [SerializeField]
        private List<DropshipLocation> simGameRooms;

        /// <summary>
        /// Leopard counterpart of simGameRoomPrefabs. SetRoomLighting reads its first three
        /// entries, so at least three are needed.
        /// </summary>
        public SimGameRoom[] leopardRoomPrefabs;
        /// <summary>
        /// Location keys for leopardRoomPrefabs, used with IndexOf in the same way as simGameRooms.
        /// </summary>
        [SerializeField]
        private List<DropshipLocation> simGameLeopardRooms;

        [SerializeField]
        private StarmapRenderer starmapScreen;

        public StarmapRenderer StarmapScreen { get { return starmapScreen; } }
        public Camera simCamera;
        /// <summary>
        /// Static, so every instance shares one transition marker. It is non-null from the moment a
        /// transition is stored until that coroutine clears it at its end, or until a snap stops
        /// it.
        /// </summary>
        private static System.Collections.IEnumerator cameraCoroutine;
        public bool CameraMoving { get { return cameraCoroutine != null; } }
        /// <summary>
        /// Camera position index in the current room. It is -1 after Init so any index counts as
        /// new, -2 while a simple or room coroutine is moving, and 0 after a room change. Update
        /// pulses screens only at 0.
        /// </summary>
        public int camState;
        /// <summary>
        /// Seconds accumulated since the last screen pulse. Update adds to it only on frames where
        /// it does not pulse.
        /// </summary>
        private float timeSincePulse;
        public int charState;
        /// <summary>
        /// Set by TransitionRoom before any transition starts. Lighting and every camera move read
        /// their positions, field of view, depth of field and vignette arrays from it.
        /// </summary>
        private SimGameRoom currentRoomProps;
        public SimGameRoom CurrentRoomProps { get { return currentRoomProps; } }
        
        public SimGameSpaceController spaceController;

		public MechPaintScheme paintScheme;
		public MechEmblemScheme emblemScheme;

		public GameObject leopardLights;
        public bool isConference;
        /// <summary>
        /// Per-transition highlight factor. It is multiplied by simHighlightColor before being
        /// written to the global _SimHighlight.
        /// </summary>
        public UnityEngine.Color simHighlight = UnityEngine.Color.white;
        public UnityEngine.Color simHighlightColor = UnityEngine.Color.white;

        /// <summary>
        /// Shader property IDs are resolved once here, so each global set avoids a string lookup.
        /// </summary>
        static class Uniforms
        {
            internal static readonly int _SimPaintColor0 = Shader.PropertyToID("_SimPaintColor0");
            internal static readonly int _SimPaintColor1 = Shader.PropertyToID("_SimPaintColor1");
            internal static readonly int _SimEmblemTex = Shader.PropertyToID("_SimEmblemTex");
            internal static readonly int _SimHighlight = Shader.PropertyToID("_SimHighlight");
        }

        private SimpleCustomization[] _customizers;

        /// <summary>
        /// Lazily collects SimpleCustomization components under spaceController, including inactive
        /// ones. An empty result is not kept, so the search runs again on the next access until
        /// something is found.
        /// </summary>
        private SimpleCustomization[] customizers 
        { 
            get
            {
                if(_customizers == null || _customizers.Length == 0)
                    _customizers = spaceController.GetComponentsInChildren<SimpleCustomization>(true);
                
                return _customizers;
            }
        }
        
        static Camera mainCamera = null;
        static GameObject[] headRoots;

        /// <summary>
        /// Shared backing list, reused and cleared on every access of headTransforms.
        /// </summary>
        static List<Transform> _headTransforms;
        /// <summary>
        /// Each read rebuilds the same list instance from headRoots, so a caller holding an earlier
        /// result sees it change. A head is kept only if its viewport point has x and y in [0,1]
        /// and z above 0. For example, (0.5, 1.2, 3) is dropped for being above the view, and (0.5,
        /// 0.5, -2) is dropped for being behind the camera.
        /// </summary>
        static public List<Transform> headTransforms
        {
            get
            {
                if(_headTransforms == null) _headTransforms = new List<Transform>();
                _headTransforms.Clear();

                // Camera.main is cached in a static and looked up again only after ClearStaticData
                // nulls it, or while it is still null.
                if(mainCamera == null) mainCamera = Camera.main;
                if(mainCamera != null && headRoots != null && headRoots.Length > 0) 
                {
                    foreach (var headRoot in headRoots)
                    {
                        if (headRoot == null) continue; 
                        var headTransform = headRoot.transform;
                        var viewportPoint = mainCamera.WorldToViewportPoint(headTransform.position);
                        if (viewportPoint.x >= 0 && viewportPoint.x <= 1 
                            && viewportPoint.y >= 0 && viewportPoint.y <= 1 
                            && viewportPoint.z > 0)
                        {
                            _headTransforms.Add(headTransform);
                        }
                    }
                }
                return _headTransforms;
            }
        }

        /// <summary>
        /// Drops the static scene references so they are not reused after this controller is
        /// destroyed. headRoots is filled again on the next OnEnable.
        /// </summary>
        static public void ClearStaticData()
        {
            headRoots = null;
            mainCamera = null;
            _headTransforms?.Clear();
        }

        BTPostProcess _postProcess;
        /// <summary>
        /// Component getters in this group cache the component from their camera on first
        /// successful lookup. A missing component returns null and is searched for again on the
        /// next read.
        /// </summary>
        public BTPostProcess postProcess
        {
            get
            {
                if (_postProcess == null && simCamera != null)
                {
                    _postProcess = simCamera.GetComponent<BTPostProcess>();
                }
                return _postProcess;
            }
        }
        BTPostProcess _spacePostProcess;
        /// <summary>
        /// Unlike the others, this getter does not check spaceController itself, only its
        /// spaceCamera.
        /// </summary>
        public BTPostProcess spacePostProcess
        {
            get
            {
                if (_spacePostProcess == null && spaceController.spaceCamera != null)
                {
                    _spacePostProcess = spaceController.spaceCamera.GetComponent<BTPostProcess>();
                }
                return _spacePostProcess;
            }

        }
        UnityEngine.PostProcessing.PostProcessingBehaviour _unityPostProcess;
        private UnityEngine.PostProcessing.PostProcessingBehaviour unityPostProcess
        {
            get
            {
                if (_unityPostProcess == null && simCamera != null)
                {
                    _unityPostProcess = simCamera.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
                }
                return _unityPostProcess;
            }
        }

        BTCustomRenderer _customRenderer;
        BTCustomRenderer customRenderer
        {
            get
            {
                if (_customRenderer == null && simCamera != null)
                {
                    _customRenderer = simCamera.GetComponent<BTCustomRenderer>();
                }
                return _customRenderer;
            }
        }

        GlobalAdjustments _globalAdjstments;
        GlobalAdjustments globalAdjustments
        {
            get
            {
                if (_globalAdjstments == null && simCamera != null)
                {
                    _globalAdjstments = simCamera.GetComponent<GlobalAdjustments>();
                }
                return _globalAdjstments;
            }
        }

        /// <summary>
        /// Same test as CameraMoving, but static, so code without an instance can check whether a
        /// transition is running.
        /// </summary>
        public static bool TransitionInProgress { get {return cameraCoroutine != null; } }

        /// <summary>
        /// SetScene treats UNKNOWN or NONE here as a first entry and uses the fast time. Init
        /// resets it to UNKNOWN.
        /// </summary>
        public DropshipLocation curRoom = DropshipLocation.UNKNOWN;

        public Transform leopardMechAnchor;
        public Transform argoMechAnchor;
        public MechRepresentationSimGame mechPreview;

        /// <summary>
        /// Returns null for any ship type other than Argo or Leopard. EnterMechView uses the result
        /// without checking for null.
        /// </summary>
        public Transform MechAnchor 
        {
            get 
            {
                if (spaceController.currentShip == DropshipType.Argo)
                    return argoMechAnchor;
                else if (spaceController.currentShip == DropshipType.Leopard)
                    return leopardMechAnchor;
                else
                    return null;
            }
        }

        SimGameState SimGame;
        public SimGameHolodisplay[] hologramObject;
        public BTDecal[] emblemDecals;
        public Material emblemDecalMaterialTemplate;
        Material _emblemMaterial;
        /// <summary>
        /// Created once from the template and shared by every emblem decal, so one SetTexture call
        /// updates them all. DontSave keeps this runtime copy out of saved scenes.
        /// </summary>
        Material emblemMaterial
        {
            get
            {
                if (_emblemMaterial == null)
                {
                    _emblemMaterial = new Material(emblemDecalMaterialTemplate);
                    _emblemMaterial.hideFlags = HideFlags.DontSave;
                }
                return _emblemMaterial;
            }
        }

        /// <summary>
        /// The stored factor is what TransitionCameraSimple interpolates from. For example, black
        /// makes the global zero, and white makes it equal simHighlightColor.
        /// </summary>
        void SetHighlight(UnityEngine.Color highlight)
        {
            simHighlight = highlight;
            Shader.SetGlobalColor(Uniforms._SimHighlight, simHighlight * simHighlightColor);
        }

        /// <summary>
        /// Points depth of field at the focus transform, clears the character overlay, reapplies
        /// colours, and collects HeadRoot-tagged objects for headTransforms. Resetting the static
        /// marker makes CameraMoving false after enabling.
        /// </summary>
        void OnEnable()
        {
            unityPostProcess.dofTarget = dofFocusTransform;
            postProcess.simCharTex = null;
            postProcess.simCharSlide = 0.0f;
            this.SetColors();
            cameraCoroutine = null;
            headRoots = GameObject.FindGameObjectsWithTag("HeadRoot");
            if (Application.isPlaying && UICameraRenderer.HasInstance)
            {
                UICameraRenderer.Instance.EnableRenderTexture();
            }
        }

        void OnDestroy()
        {
            _emblemMaterial = null;
            ClearStaticData();
        }

        /// <summary>
        /// Does nothing in edit mode. In play mode it uses the player's heraldry once Init has set
        /// SimGame, and otherwise falls back to the serialized schemes through a null def.
        /// </summary>
        public void SetColors()
        {
            if (!Application.isPlaying) { return; }

            HeraldryDef def = null;
            if(SimGame != null) { def = SimGame.Player1sMercUnitHeraldryDef; }

            SetColors(def);
        }

        /// <summary>
        /// A null def takes colours from paintScheme and emblemScheme, and a non-null def takes
        /// them from the heraldry. Both write the two paint globals and the emblem texture, retint
        /// the mech preview, and finally give every decal the shared emblem material.
        /// </summary>
        public void SetColors(HeraldryDef def)
        {
            if (def == null)
            {
                Shader.SetGlobalColor(Uniforms._SimPaintColor0, paintScheme.paintLayer0.paintLayer.paintColor);
                Shader.SetGlobalColor(Uniforms._SimPaintColor1, paintScheme.paintLayer1.paintLayer.paintColor);
                Shader.SetGlobalTexture(Uniforms._SimEmblemTex, emblemScheme.emblemTex0);
                emblemMaterial.SetTexture("_MainTex", emblemScheme.emblemTex0);
                if (mechPreview)
                {
                    MechCustomization newPreview = mechPreview.GetComponent<MechCustomization>();
                    Texture2D newPaintTex = null;
                    if(newPreview.paintPatterns != null && newPreview.paintPatterns.Length > 0)
                    {
                        // Prefers pattern index 3 but clamps to the last pattern. Two patterns
                        // give index 1, and six patterns give index 3.
                        int i = Mathf.Min(3, newPreview.paintPatterns.Length - 1);
                        newPaintTex = newPreview.paintPatterns[i];
                    }
                    else if(newPreview.paintScheme != null && newPreview.paintScheme.paintSchemeTex != null)
                    {
                        newPaintTex = newPreview.paintScheme.paintSchemeTex;
                    }
                    if(newPaintTex == null)
                    {
                        // No texture to build a scheme from. Returning here also skips the decal
                        // material assignment at the end of the method.
                        return;
                    }
                    newPreview.paintScheme = new MechPaintScheme(newPaintTex, paintScheme.paintLayer0, paintScheme.paintLayer1, paintScheme.paintLayer2);
                }
            }
            else
            {
                // Refresh is called when any of the three swatches is missing, and called again
                // below if any still equals the error swatch, so a def can be refreshed twice in
                // one call.
                if(def.PrimaryMechColor == null || def.SecondaryMechColor == null || def.TertiaryMechColor == null)
                { def.Refresh(); }
                if (def.PrimaryMechColor == HeraldryDef.ErrorSwatch || def.SecondaryMechColor == HeraldryDef.ErrorSwatch || def.TertiaryMechColor == HeraldryDef.ErrorSwatch)
                { def.Refresh(); }

                // Only the primary and secondary colours reach global shader values. The tertiary
                // colour goes only into the preview's paint scheme.
                Shader.SetGlobalColor(Uniforms._SimPaintColor0, def.PrimaryMechColor.paintLayer.paintColor);
                Shader.SetGlobalColor(Uniforms._SimPaintColor1, def.SecondaryMechColor.paintLayer.paintColor);
                Shader.SetGlobalTexture(Uniforms._SimEmblemTex, def.TextureLogo);
                emblemMaterial.SetTexture("_MainTex", def.TextureLogo);

                if (mechPreview)
                {
                    MechCustomization newPreview = mechPreview.GetComponent<MechCustomization>();
                    // Keeps the preview's current pattern texture and replaces only its three
                    // colours.
                    Texture2D newPaintTex = newPreview.paintScheme.paintSchemeTex;
                    newPreview.paintScheme = new MechPaintScheme(newPaintTex, def.PrimaryMechColor, def.SecondaryMechColor, def.TertiaryMechColor);
                }

                // Customizers receive the heraldry only in this branch. The null-def branch leaves
                // their previous heraldry in place.
                foreach (SimpleCustomization cust in customizers) { cust.heraldry = def; }
            }

            // Null entries in the decal array are skipped.
            foreach (BTDecal btDecal in emblemDecals)
            {
                if (btDecal != null)
                {
                    btDecal.DecalMaterial = emblemMaterial;
                }
            }
        }

        /// <summary>
        /// SetColors() only reads emblemScheme when no heraldry is found, so the new scheme shows
        /// only when SimGame or its heraldry is null, and only in play mode.
        /// </summary>
        public void SetEmblemScheme(MechEmblemScheme newScheme)
        {
            emblemScheme = newScheme;
            SetColors();
        }

        /// <summary>
        /// Same as SetEmblemScheme: the stored scheme is used only on the fallback path of
        /// SetColors.
        /// </summary>
        public void SetPaintScheme(MechPaintScheme newScheme)
        {
            paintScheme = newScheme;
            SetColors();
        }

		public GameObject mechLabSpin;
        public SimGameMechbayController mechBay;

        /// <summary>
        /// Runs in the editor when inspector values change. SetColors returns early outside play
        /// mode, so only the highlight global is refreshed there.
        /// </summary>
        void OnValidate()
        {
            this.SetColors();
            Shader.SetGlobalColor(Uniforms._SimHighlight, simHighlight * simHighlightColor);
        }

        /// <summary>
        /// Swaps which object set is shown in the captain's quarter prefab. Normal objects are
        /// active when the flag is false, and the alternate objects are active when it is true. The
        /// index always comes from the Argo list and prefab array, whatever the ship type.
        /// </summary>
        void SetValhalla(bool valhalla)
        {
            int index = simGameRooms.IndexOf(DropshipLocation.CPT_QUARTER);
            SimGameRoom room = simGameRoomPrefabs[index];
            if (room.normalObjects != null)
            {
                foreach (GameObject normalObject in room.normalObjects)
                {
                    // SetActive is called only when the current state is the wrong one, so objects
                    // already in the target state are left alone.
                    if (normalObject.activeSelf == valhalla)
                    {
                        normalObject.SetActive(valhalla == false);
                    }
                }
            }
            if (room.valhallaObjects != null)
            {
                foreach (GameObject valhallaObject in room.valhallaObjects)
                {
                    if (valhallaObject.activeSelf == !valhalla)
                    {
                        valhallaObject.SetActive(valhalla);
                    }
                }
            }
        }

        /// <summary>
        /// Registers this controller with the sim state and stores it for later null checks.
        /// curRoom is set to UNKNOWN so the next SetScene is fast, and camState to -1 so any camera
        /// index counts as a change. Unity post-processing stays off until a transition enables it.
        /// </summary>
        public void Init(SimGameState sim)
        {
            sim.SetCameraControllers(this);
            SimGame = sim;
            curRoom = DropshipLocation.UNKNOWN;
            camState = -1;
			unityPostProcess.enabled = false;
            SetColors();
            SetValhalla(sim.DataManager.Unlocks.HasCustomCommanderDeco);
        }

        /// <summary>
        /// Changing to the current room does nothing. For example, SHIP to SHOP is fast (0.01 s,
        /// snapped by TransitionRoom), while BARRACKS to MECH_BAY takes betweenRoomTransitionTime,
        /// 2 s by default.
        /// </summary>
        public void SetScene(DropshipLocation room)
        {
            if (room == curRoom) { return; }

            // Conference entries and first entries are fast. So are moves among SHIP, HIRING and
            // SHOP, which all render through the space camera.
            bool fast = room == DropshipLocation.CONFERENCE || curRoom == DropshipLocation.UNKNOWN || curRoom == DropshipLocation.NONE;

            if (curRoom == DropshipLocation.SHIP || curRoom == DropshipLocation.HIRING || curRoom == DropshipLocation.SHOP)
            {
                if(room == DropshipLocation.SHIP || room == DropshipLocation.HIRING || room == DropshipLocation.SHOP)
                {
                    fast = true;
                }
            }

            // Direction (1,0,0) is camera-local right; TransitionCameraRoom slides the camera 1
            // unit that way out of the old room and in from the left of the new one. Force is
            // true, and the flashpoint flag comes from SimGame when there is one.
            if (SimGame == null)
                TransitionRoom(room, new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), fast ? 0.01f : betweenRoomTransitionTime, true, false);
            else
                TransitionRoom(room, new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), fast ? 0.01f : betweenRoomTransitionTime, true, SimGame.IsInFlashpoint);
        }

        /// <summary>
        /// Always targets the conference room with the flashpoint flag set. Because the target is
        /// CONFERENCE, fast is always true and the time passed is always 0.01 s.
        /// </summary>
        public void SetFlashpointEditor()
        {
            DropshipLocation room = DropshipLocation.CONFERENCE;

            bool fast = room == DropshipLocation.CONFERENCE || curRoom == DropshipLocation.UNKNOWN || curRoom == DropshipLocation.NONE;

            if (room == curRoom) { return; }

            if (curRoom == DropshipLocation.SHIP || curRoom == DropshipLocation.HIRING || curRoom == DropshipLocation.SHOP)
            {
                if(room == DropshipLocation.SHIP || room == DropshipLocation.HIRING || room == DropshipLocation.SHOP)
                {
                    fast = true;
                }
            }

            TransitionRoom(room, new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), fast ? 0.01f : betweenRoomTransitionTime, true, true);
        }

        /// <summary>
        /// Applies the room's mood, then walks every Argo and Leopard prefab, switching lights,
        /// probes, flares and skinned meshes on for the current room and off for the rest. It then
        /// handles the shared Leopard hierarchy, the flashpoint set, planet lights and ambient
        /// colour. curRoom must already hold the new location.
        /// </summary>
        private void SetRoomLighting()
        {
            if(currentRoomProps.mood != null && MoodController.Instance != null)
            {
                MoodController.Instance.CurrentMood = currentRoomProps.mood;
            }
            BTLight[] lights;
            ReflectionProbe[] probes;
            Light[] unityLights;
            SkinnedMeshRenderer[] meshes;
            BTFlare[] flares;

            bool enable;

            foreach (SimGameRoom chance in simGameRoomPrefabs)
            {
                chance.UnsetPlanet();

                lights = chance.gameObject.GetComponentsInChildren<BTLight>(true);
                probes = chance.gameObject.GetComponentsInChildren<ReflectionProbe>(true);
                unityLights = chance.gameObject.GetComponentsInChildren<Light>(true);

                // Skinned meshes are gathered from the room's parent when it has one. Rooms
                // sharing a parent therefore toggle the same renderers, and the last such room in
                // the array sets their final state.
                if (chance.transform.parent != null)
                {
                    meshes = chance.transform.parent.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                }
                else
                {
                    meshes = chance.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                }
                flares = chance.gameObject.GetComponentsInChildren<BTFlare>(true);

                enable = false;

                // The current room lights up on the Argo, or in the conference or captain's
                // quarter on either ship. A current flashpoint turns every room off, since it has
                // its own set below.
                if (chance == currentRoomProps && spaceController.currentShip == DropshipType.Argo)
                    enable = true;
                if (chance == currentRoomProps && curRoom == DropshipLocation.CONFERENCE)
                    enable = true;
                if (chance == currentRoomProps && curRoom == DropshipLocation.CPT_QUARTER)
                    enable = true;
                if (currentRoomProps == flashPoint)
                    enable = false;

                foreach (BTLight it in lights) { it.gameObject.SetActive(enable); }
                foreach (ReflectionProbe it in probes) { it.gameObject.SetActive(enable); }
                foreach (Light it in unityLights) { it.gameObject.SetActive(enable); }
                foreach (SkinnedMeshRenderer it in meshes) { it.enabled = enable; }
                foreach (BTFlare it in flares) { it.gameObject.SetActive(enable); }
            }

            foreach (SimGameRoom room in leopardRoomPrefabs)
            {
                room.UnsetPlanet();

                lights = room.gameObject.GetComponentsInChildren<BTLight>(true);
                probes = room.gameObject.GetComponentsInChildren<ReflectionProbe>(true);
                unityLights = room.gameObject.GetComponentsInChildren<Light>(true);

                if (room.transform.parent != null)
                {
                    meshes = room.transform.parent.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                }
                else
                {
                    meshes = room.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                }
                flares = room.gameObject.GetComponentsInChildren<BTFlare>(true);

                enable = false;

                // Mirror of the Argo rules for the Leopard array.
                if (room == currentRoomProps && spaceController.currentShip == DropshipType.Leopard)
                    enable = true;
                if (room == currentRoomProps && curRoom == DropshipLocation.CONFERENCE)
                    enable = true;
                if (room == currentRoomProps && curRoom == DropshipLocation.CPT_QUARTER)
                    enable = true;
                if (currentRoomProps == flashPoint)
                    enable = false;

                foreach (BTLight it in lights) { it.gameObject.SetActive(enable); }
                foreach (ReflectionProbe it in probes) { it.gameObject.SetActive(enable); }
                foreach (Light it in unityLights) { it.gameObject.SetActive(enable); }
                foreach (SkinnedMeshRenderer it in meshes) { it.enabled = enable; }
                foreach (BTFlare it in flares) { it.gameObject.SetActive(enable); }
            }

            // Everything under the first Leopard prefab's parent is switched as one unit. It is on
            // only when the ship is Leopard and the current props are one of the first three
            // Leopard prefabs, and this overrides what the loop above set for anything under that
            // parent.
            lights = leopardRoomPrefabs[0].transform.parent.GetComponentsInChildren<BTLight>(true);
            probes = leopardRoomPrefabs[0].transform.parent.GetComponentsInChildren<ReflectionProbe>(true);
            unityLights = leopardRoomPrefabs[0].transform.parent.GetComponentsInChildren<Light>(true);
            meshes = leopardRoomPrefabs[0].transform.parent.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            enable = false;
            if (currentRoomProps == leopardRoomPrefabs[0] || currentRoomProps == leopardRoomPrefabs[1] || currentRoomProps == leopardRoomPrefabs[2])
            {
                if (spaceController.currentShip == DropshipType.Leopard)
                    enable = true;
            }
            foreach (BTLight it in lights) { it.gameObject.SetActive(enable); }
            foreach (ReflectionProbe it in probes) { it.gameObject.SetActive(enable); }
            foreach (Light it in unityLights) { it.gameObject.SetActive(enable); }
            foreach (SkinnedMeshRenderer it in meshes) { it.enabled = enable; }

            // Same condition as above, applied to the separate leopardLights object when it is
            // assigned.
            if (leopardLights != null)
            {
                if (spaceController.currentShip == DropshipType.Leopard && (currentRoomProps == leopardRoomPrefabs[0] || currentRoomProps == leopardRoomPrefabs[1] || currentRoomProps == leopardRoomPrefabs[2]))
                    leopardLights.SetActive(true);
                else
                    leopardLights.SetActive(false);
            }

            lights = flashPoint.GetComponentsInChildren<BTLight>(true);
            probes = flashPoint.GetComponentsInChildren<ReflectionProbe>(true);
            unityLights = flashPoint.GetComponentsInChildren<Light>(true);
            meshes = flashPoint.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            // The flashpoint set is lit exactly when it is the current room props.
            enable = currentRoomProps == flashPoint;
            foreach (BTLight it in lights) { it.gameObject.SetActive(enable); }
            foreach (ReflectionProbe it in probes) { it.gameObject.SetActive(enable); }
            foreach (Light it in unityLights) { it.gameObject.SetActive(enable); }
            foreach (SkinnedMeshRenderer it in meshes) { it.enabled = enable; }

            // In play with a sim state, the conference gets planet lighting from it. Without one,
            // as in the editor, only its animation states are set.
            if (curRoom == DropshipLocation.CONFERENCE && SimGame != null)
            {
                currentRoomProps.SetPlanetLights(SimGame);
            }
            else if (curRoom == DropshipLocation.CONFERENCE)
            { currentRoomProps.SetAnimStates(); }

            if (spaceController.currentShip == DropshipType.Leopard)
            {
                // When any of the first three Leopard rooms is current, all three receive planet
                // lights.
                if (currentRoomProps == leopardRoomPrefabs[0] || currentRoomProps == leopardRoomPrefabs[1] || currentRoomProps == leopardRoomPrefabs[2])
                {
                    if (SimGame != null)
                    {
                        leopardRoomPrefabs[0].SetPlanetLights(SimGame);
                        leopardRoomPrefabs[1].SetPlanetLights(SimGame);
                        leopardRoomPrefabs[2].SetPlanetLights(SimGame);
                    }
                }
            }

            // Rooms viewed through the space camera force the sun-direction override and reapply
            // the mood. This step expects a MoodController instance to exist.
            if (curRoom == DropshipLocation.SHIP || curRoom == DropshipLocation.SHOP || curRoom == DropshipLocation.HIRING)
            {
                MoodController.Instance.sundirOverride = true;
                MoodController.Instance.ApplyMood(false, false);
            }

            // Ambient lighting becomes flat, using the current room's colour.
            RenderSettings.ambientMode = AmbientMode.Flat;
            RenderSettings.ambientLight = currentRoomProps.ambientColor;
        }

        /// <summary>
        /// Picks the room props for the current ship, builds the matching transition coroutine, and
        /// either snaps to position 0 of the room or starts the coroutine. With flashpoint set, a
        /// conference target uses flashPoint when it is assigned.
        /// </summary>
        void TransitionRoom(DropshipLocation room, UnityEngine.Vector3 dir, float transitionTime, bool force, bool flashpoint = false)
        {
            int index = 0;
            bool leo = false;

            if (spaceController.currentShip == DropshipType.Leopard)
            {
                // Only the Leopard path validates the index, logging an error and leaving the room
                // unchanged when the location is not in the list.
                index = simGameLeopardRooms.IndexOf(room);
                if(leopardRoomPrefabs.Length <= index || index < 0)
                {
                    Debug.LogError("Invalid room!");
                    return;
                }
                currentRoomProps = leopardRoomPrefabs[index];
                leo = true;
            }
            else
            {
                index = simGameRooms.IndexOf(room);
                currentRoomProps = simGameRoomPrefabs[index];
            }

            if (flashpoint && room == DropshipLocation.CONFERENCE)
            {
                if (flashPoint != null)
                    currentRoomProps = flashPoint;
            }

            // Creating the iterator runs none of its body. TransitionCameraRoom also yields once
            // before doing anything, so its work starts on the frame after it is started.
            var newTransition = TransitionCameraRoom(dir, transitionTime, room);

            // On the Leopard, moves among BARRACKS, NAVIGATION and CMD_CENTER use a direct glide
            // instead of the fade, but only for durations over 0.05 s.
            if (leo && transitionTime > 0.05f)
            {
                if ((curRoom == DropshipLocation.BARRACKS || curRoom == DropshipLocation.NAVIGATION || curRoom == DropshipLocation.CMD_CENTER) &&
                    (room == DropshipLocation.BARRACKS || room == DropshipLocation.NAVIGATION || room == DropshipLocation.CMD_CENTER))
                {
                    newTransition = TransitionCameraRoomLeopard(transitionTime, room);
                }
            }

            // Snaps when not playing, when the duration is under 0.1 s (every fast SetScene), or
            // when a transition is already running. A running one is stopped, UI input is
            // restored, and both fades are set to 1, because the stopped coroutine may have left
            // the screen partly dark.
            if (Application.isPlaying == false || transitionTime < 0.1f || cameraCoroutine != null)
            {
                if (Application.isPlaying == true && cameraCoroutine != null)
                {
                    StopCoroutine(cameraCoroutine);
                    this.SimGameTransitionInteractionBlockerEnd();
                    cameraCoroutine = null;
                    postProcess.fade = 1;
                    spacePostProcess.fade = 1;
                    // Zeroing the duration lets the completion message below be sent for an
                    // interrupted transition as well.
                    transitionTime = 0;
                }

                // The snap sets curRoom before SetRoomLighting, which reads it. It places the
                // camera at position 0 without changing camState, so the message below carries
                // whatever index was current before.
                curRoom = room;
                simCamera.transform.position = currentRoomProps.cameraPositions[0].position;
                simCamera.transform.rotation = currentRoomProps.cameraPositions[0].rotation;
                unityPostProcess.dofFade = 0.0f;
                // A per-position field of view overrides the room's single value when the array
                // has entries.
                if (currentRoomProps.fovs != null && currentRoomProps.fovs.Length > 0)
                {
                    simCamera.fieldOfView = currentRoomProps.fovs[0];
                }
                else { simCamera.fieldOfView = currentRoomProps.fov; }
                SetRoomLighting();

                // These locations are shown through the space camera, so the interior camera is
                // disabled for them.
                if(room == DropshipLocation.SHIP || room == DropshipLocation.NONE || room == DropshipLocation.SHOP || room == DropshipLocation.HIRING)
                {
                    spaceController.spaceCamera.enabled = true;
                    simCamera.enabled = false;
                }
                else
                {
                    spaceController.spaceCamera.enabled = false;
                    simCamera.enabled = true;
                }

                SetHighlight(UnityEngine.Color.white);
                
                // While on SHIP, Unity post-processing is off and the custom renderer is paused.
                // Every other location turns both back on.
                if(curRoom == DropshipLocation.SHIP)
                {
                    unityPostProcess.enabled = false;
                    customRenderer.paused = true;
                }
                else
                {
                    unityPostProcess.enabled = true;
                    customRenderer.paused = false;
                }

                // Only a snap during play with a sim state announces completion and re-enables UI
                // input, matching the end of the coroutines.
                if(Application.isPlaying && transitionTime < 0.1f && cameraCoroutine == null && SimGame != null)
                {
                    var msg = new SimGameCameraTransitionCompleteMessage(camState);
                    SimGame.MessageCenter.PublishMessage(msg);
                    this.SimGameTransitionInteractionBlockerEnd();
                }

                return;
            }

            if (cameraCoroutine != null)
            {
                if (force)
                {
                    queuedTransitions.Clear();
                    StopCoroutine(cameraCoroutine);
                    this.SimGameTransitionInteractionBlockerEnd();
                    cameraCoroutine = newTransition;
                    StartCoroutine(cameraCoroutine);
                }
                else { queuedTransitions.Add(newTransition); }
            }
            else
            {
                // The marker is set before starting, so CameraMoving reads true from this frame
                // even though the room coroutine's first step waits a frame.
                cameraCoroutine = newTransition;
                StartCoroutine(cameraCoroutine);
            }
        }

        /// <summary>
        /// Finds which room holds the character's camera, moves there instantly if needed, then
        /// moves to the character's camera index. In the conference the conference props are used
        /// and the move is always a cut.
        /// </summary>
        public void TransitionCamera(SimGameState.SimGameCharacterType character, bool cut = false)
        {
            if (character == SimGameState.SimGameCharacterType.UNSET)
            {
                Debug.LogError("Attempting to set camera to unset character!");
                return;
            }
            if (SimGameCharacter.IsEnabled(character)==false)
            {
                Debug.LogError("Attempting to go to a disabled character!");
                return;
            }

            DropshipLocation room = DropshipLocation.UNKNOWN;
            SimGameRoom roomProps = null;

            SimGameRoom[] rooms;
            List<DropshipLocation> roomList;

            if (spaceController.currentShip == DropshipType.Argo)
            {
                rooms = simGameRoomPrefabs;
                roomList = simGameRooms;
            }
            else if (spaceController.currentShip == DropshipType.Leopard)
            {
                rooms = leopardRoomPrefabs;
                roomList = simGameLeopardRooms;
            }
            else
            {
                Debug.LogError("Ship isn't set!");
                return;
            }

            if (curRoom == DropshipLocation.CONFERENCE)
            {
                // roomProps comes from the ship's list even when currentRoomProps has been swapped
                // to flashPoint, so the character index is read from the list room.
                roomProps = rooms[roomList.IndexOf(DropshipLocation.CONFERENCE)];
                cut = true;
            }
            else
            {

                for (int i = 0; i < rooms.Length; ++i)
                {
                    // Rooms without characters, and the conference, are skipped. The first room
                    // whose cameraChar contains the character wins.
                    if (rooms[i].cameraChar == null || rooms[i].cameraChar.Length == 0 || roomList[i] == DropshipLocation.CONFERENCE)
                        continue;
                    bool found = false;
                    for (int j = 0; j < rooms[i].cameraChar.Length; ++j)
                    {
                        if (rooms[i].cameraChar[j] == character)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        room = roomList[i];
                        roomProps = rooms[i];
                        break;
                    }
                }

                if (room == DropshipLocation.UNKNOWN)
                {
                    Debug.LogError("Couldn't find the room!");
                    return;
                }

                if (curRoom != room)
                {
                    //temporarily disable the motion blur post effect during a transition TO another room
                    bool currentMotionBlur = unityPostProcess.useMotionBlur;
                    unityPostProcess.useMotionBlur = false;
                    if (SimGame == null)
                        TransitionRoom(room, new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), 0.01f, false, false);
                    else
                        TransitionRoom(room, new UnityEngine.Vector3(1.0f, 0.0f, 0.0f), 0.01f, false, SimGame.IsInFlashpoint);
                    unityPostProcess.useMotionBlur = currentMotionBlur;

                }
            }
            // The index found in roomProps becomes the target camera position, requested without
            // force.
            var camIndex = roomProps.GetCharIndex(character);
            TransitionCamera(camIndex, false, cut);
        }

        /// <summary>
        /// Moves the camera to position camPosition in the current room, animated unless cut is
        /// set. Because camState is -2 while moving, a repeat request during a transition is not
        /// ignored but snaps instead.
        /// </summary>
        public void TransitionCamera(int camPosition, bool force, bool cut)
        {
            if (camState == camPosition || currentRoomProps == null)
            {
                return;
            }

            // Snaps in the editor, for rooms marked cameraCut, or when a transition is running. In
            // every case camState becomes the target right away.
            if (Application.isPlaying == false || currentRoomProps.cameraCut || cameraCoroutine != null)
            {
                if (cameraCoroutine != null)
                {
                    StopCoroutine(cameraCoroutine);
                    this.SimGameTransitionInteractionBlockerEnd();
                    cameraCoroutine = null;
                    postProcess.fade = 1;
                    spacePostProcess.fade = 1;
                }

                camState = camPosition;
                if(!currentRoomProps.isFlashpoint)
                {
                    simCamera.transform.position = currentRoomProps.cameraPositions[camPosition].position;
                    simCamera.transform.rotation = currentRoomProps.cameraPositions[camPosition].rotation;
                }
                else
                {
                    // Flashpoint rooms pick one of three position sets at random, because the
                    // integer Random.Range excludes its upper bound of 3. All three arrays must
                    // have an entry at camPosition.
                    switch(Random.Range(0, 3))
                    {
                        case 0:
                            simCamera.transform.position = currentRoomProps.cameraPositions[camPosition].position;
                            simCamera.transform.rotation = currentRoomProps.cameraPositions[camPosition].rotation;
                        break;
                        case 1:
                            simCamera.transform.position = currentRoomProps.cameraPositions1[camPosition].position;
                            simCamera.transform.rotation = currentRoomProps.cameraPositions1[camPosition].rotation;
                        break;
                        case 2:
                            simCamera.transform.position = currentRoomProps.cameraPositions2[camPosition].position;
                            simCamera.transform.rotation = currentRoomProps.cameraPositions2[camPosition].rotation;
                        break;
                    }
                }
                if (currentRoomProps.fovs != null && currentRoomProps.fovs.Length > 0)
                {
                    simCamera.fieldOfView = currentRoomProps.fovs[camPosition];
                }
                else { simCamera.fieldOfView = currentRoomProps.fov; }
                // The focus point moves only when the position has one. The depth of field
                // strength below is set either way, from useDOF.
                if (currentRoomProps.dofFocus[camPosition] != null)
                {
                    dofFocusTransform.position = currentRoomProps.dofFocus[camPosition].position;
                }

                if(curRoom == DropshipLocation.SHIP)
                {
                    unityPostProcess.enabled = false;
                    customRenderer.paused = true;
                }
                else
                {
                    unityPostProcess.enabled = true;
                    customRenderer.paused = false;
                }

                unityPostProcess.dofFade = currentRoomProps.useDOF[camPosition] ? 1.0f : 0;
                // Without a vignette array the default vignette is used, just as in the
                // coroutines.
                if (currentRoomProps.vignette != null && currentRoomProps.vignette.Length > 0)
                {
                    globalAdjustments.Vignette = currentRoomProps.vignette[camPosition];
                }
                else { globalAdjustments.Vignette = GlobalAdjustments.VignetteSettings.DefaultSettings; }
                return;
            }

            SimGameState.SimGameCharacterType lastChar = SimGameState.SimGameCharacterType.UNSET;
            SimGameState.SimGameCharacterType curChar = SimGameState.SimGameCharacterType.UNSET;

            // With camState negative, the previous character stays UNSET and only the new
            // character starts its dialog.
            if (currentRoomProps.cameraChar.Length > 0 && camState >= 0)
            {
                lastChar = currentRoomProps.cameraChar[camState];
            }
            if (currentRoomProps.cameraChar.Length > 0)
            {
                curChar = currentRoomProps.cameraChar[camPosition];
            }

            // Dialog state changes as the move begins, not when it finishes.
            foreach (SimGameCharacter chara in currentRoomProps.CharacterList)
            {
                if (chara.character == lastChar)
                {
                    chara.EndDialog();
                }
                if (chara.character == curChar)
                {
                    chara.StartDialog();
                }
            }

            // A cut still runs as a coroutine. With 0.01 s it passes the loop once on the start
            // frame and finishes on the next frame.
            var newTransition = TransitionCameraSimple(currentRoomProps.cameraPositions[camPosition], cut ? 0.01f : inRoomTransitionTime, camPosition, currentRoomProps.useDOF[camPosition], currentRoomProps.dofFocus[camPosition]);
            if (cameraCoroutine != null)
            {
                if (force)
                {
                    queuedTransitions.Clear();
                    StopCoroutine(cameraCoroutine);
					this.SimGameTransitionInteractionBlockerEnd();
                    cameraCoroutine = newTransition;
                    StartCoroutine(cameraCoroutine);
                }
                else { queuedTransitions.Add(newTransition); }
            }
            else
            {
                cameraCoroutine = newTransition;
                StartCoroutine(cameraCoroutine);
            }
        }

        /// <summary>
        /// Interpolates camera pose, field of view, depth of field strength and focus, vignette and
        /// highlight toward position camPosition over transitionTime. UI input is blocked
        /// meanwhile, and the coroutine publishes completion at the end. The target pose always
        /// comes from cameraPositions, not from the flashpoint alternates.
        /// </summary>
        System.Collections.IEnumerator TransitionCameraSimple(Transform end, float transitionTime, int camPosition, bool useDOF, Transform dofTransform)
        {
            SimGameTransitionInteractionBlockerBegin();
            float startTime = Time.time, endTime = startTime + transitionTime;

            Debug.Log("Starting transition camera with times: " + startTime + ", " + endTime);

            bool currentMotionBlur = unityPostProcess.useMotionBlur;
            // Short moves turn motion blur off; the saved value is restored after the final snap.
            if (transitionTime < 0.5f)
                unityPostProcess.useMotionBlur = false;

            Vector3 startPos = simCamera.transform.position;
            Quaternion startRot = simCamera.transform.rotation;
            // -2 marks motion, so Update's screen pulse stops and any camera index counts as a
            // change.
            this.camState = -2;

            float fovStart = simCamera.fieldOfView;
            float fovEnd = currentRoomProps.fov;
            if (currentRoomProps.fovs != null && currentRoomProps.fovs.Length > 0)
            {
                fovEnd = currentRoomProps.fovs[camPosition];
            }

            float dofStart = unityPostProcess.dofFade;
            // If depth of field is currently off and will fade in, focus jumps to the target
            // first, so the blur does not sweep in from a stale point.
            if (unityPostProcess.dofFade == 0 && useDOF && dofTransform != null)
            {
                dofFocusTransform.position = dofTransform.position;
            }
            float dofEnd = useDOF ? 1.0f : 0;

            Vector3 dofStartPos = dofFocusTransform.position;
            Vector3 dofEndPos = dofStartPos;
            if(dofTransform != null)
            {
                dofEndPos = dofTransform.position;
            }

            GlobalAdjustments.VignetteSettings vignetteStart = globalAdjustments.Vignette;
            GlobalAdjustments.VignetteSettings vignetteEnd;
            if (currentRoomProps.vignette != null && currentRoomProps.vignette.Length > 0)
            {
                vignetteEnd = currentRoomProps.vignette[camPosition];
            }
            else { vignetteEnd = GlobalAdjustments.VignetteSettings.DefaultSettings; }

            UnityEngine.Color highlightStart = simHighlight;
            // Position 0 fades the highlight to white, and every other position fades it to black.
            UnityEngine.Color highlightEnd = camPosition == 0 ? UnityEngine.Color.white : UnityEngine.Color.black;

            while (Time.time < endTime)
            {
                // SmoothStep eases the progress. With 2 s, 0.5 s in gives a raw value of 0.25 and
                // t of 0.15625, and 1 s in gives 0.5 and t of 0.5.
                float t = Mathf.SmoothStep(0.0f, 1.0f, (Time.time - startTime) / transitionTime);
                simCamera.transform.position = Vector3.Lerp(startPos, end.position, t);
                simCamera.transform.rotation = Quaternion.Slerp(startRot, end.rotation, t);
                unityPostProcess.dofFade = Mathf.Lerp(dofStart, dofEnd, t);
                dofFocusTransform.position = Vector3.Lerp(dofStartPos, dofEndPos, t);
                simCamera.fieldOfView = Mathf.Lerp(fovStart, fovEnd, t);
                globalAdjustments.Vignette = GlobalAdjustments.VignetteSettings.Lerp(vignetteStart, vignetteEnd, t);
                SetHighlight(UnityEngine.Color.Lerp(highlightStart, highlightEnd, t));
                yield return null;
            }


            Debug.Log("Finished camera transition at time: " + Time.time);

            // The loop's last t is below 1, so every value is set exactly to its end.
            SetHighlight(highlightEnd);
            simCamera.transform.position = end.position;
            simCamera.transform.rotation = end.rotation;
            simCamera.fieldOfView = fovEnd;
            camState = camPosition;
            unityPostProcess.dofFade = dofEnd;
            dofFocusTransform.position = dofEndPos;
            globalAdjustments.Vignette = vignetteEnd;

            unityPostProcess.useMotionBlur = currentMotionBlur;


            // The marker is cleared before publishing, so message handlers see CameraMoving as
            // false and can start another move.
            cameraCoroutine = null;
            if (SimGame != null)
            {
                var msg = new SimGameCameraTransitionCompleteMessage(camPosition);
                SimGame.MessageCenter.PublishMessage(msg);
                this.SimGameTransitionInteractionBlockerEnd();
            }
        }

        /// <summary>
        /// Glides straight from the current pose to position 0 of the new Leopard room, with no
        /// fade. Lighting is applied at the start and again at the end, after curRoom changes,
        /// because the lighting rules depend on both the props and the location.
        /// </summary>
        System.Collections.IEnumerator TransitionCameraRoomLeopard(float transitionTime, DropshipLocation room)
        {
            SetRoomLighting();
            SimGameTransitionInteractionBlockerBegin();
            float startTime = Time.time, endTime = startTime + transitionTime;

            float fovStart = simCamera.fieldOfView;
            float fovEnd = currentRoomProps.fov;
            if (currentRoomProps.fovs != null && currentRoomProps.fovs.Length > 0)
            {
                fovEnd = currentRoomProps.fovs[0];
            }

            float dofStart = unityPostProcess.dofFade;
            // Depth of field always fades out on this path.
            float dofEnd = 0;
            UnityEngine.Vector3 camStart = simCamera.transform.position;
            Quaternion camRotStart = simCamera.transform.rotation;

            UnityEngine.Vector3 camEnd = currentRoomProps.cameraPositions[0].position;
            Quaternion camRotEnd = currentRoomProps.cameraPositions[0].rotation;

            GlobalAdjustments.VignetteSettings vignetteStart = globalAdjustments.Vignette;
            GlobalAdjustments.VignetteSettings vignetteEnd;
            if (currentRoomProps.vignette != null && currentRoomProps.vignette.Length > 0)
            {
                vignetteEnd = currentRoomProps.vignette[0];
            }
            else { vignetteEnd = GlobalAdjustments.VignetteSettings.DefaultSettings; }

            while (Time.time < endTime)
            {
                float t = Mathf.SmoothStep(0.0f, 1.0f, (Time.time - startTime) / transitionTime);
                simCamera.transform.position = Vector3.Lerp(camStart, camEnd, t);
                simCamera.transform.rotation = Quaternion.Slerp(camRotStart, camRotEnd, t);
                globalAdjustments.Vignette = GlobalAdjustments.VignetteSettings.Lerp(vignetteStart, vignetteEnd, t);
                simCamera.fieldOfView = Mathf.Lerp(fovStart, fovEnd, t);
                unityPostProcess.dofFade = Mathf.Lerp(dofStart, dofEnd, t);
                yield return null;
            }
            // The highlight changes to white only once, at the end, rather than being
            // interpolated.
            SetHighlight(UnityEngine.Color.white);

            simCamera.transform.position = camEnd;
            simCamera.transform.rotation = camRotEnd;
            simCamera.fieldOfView = fovEnd;

            curRoom = room;
            camState = 0;
            unityPostProcess.dofFade = 0;
            SetRoomLighting();
            // Characters pulse once on arrival; camState is now 0, so Update's periodic pulse
            // resumes.
            SimGameCharacter.PulseAll(diegeticPulseDuration);

            cameraCoroutine = null;
            if (SimGame != null)
            {
                var msg = new SimGameCameraTransitionCompleteMessage(camState);
                SimGame.MessageCenter.PublishMessage(msg);
                this.SimGameTransitionInteractionBlockerEnd();
            }
        }

        /// <summary>
        /// Two halves: the first slides the camera 1 unit along the camera-local direction while
        /// fading to black. At the midpoint it swaps room, camera, lighting and mech. The second
        /// half slides in from 1 unit before the target along the same local direction while fading
        /// in. Timing starts after the initial one-frame wait.
        /// </summary>
        System.Collections.IEnumerator TransitionCameraRoom(UnityEngine.Vector3 direction, float transitionTime, DropshipLocation room)
        {
            yield return null;

            SimGameTransitionInteractionBlockerBegin();
            // medTime is the halfway point; SmoothStep at 0.5 equals 0.5, so the doubled value
            // below reaches 1 exactly there.
            float startTime = Time.time, medTime = startTime + transitionTime / 2.0f, endTime = startTime + transitionTime;

            camState = -2;


            UnityEngine.Vector3 normalDir = simCamera.transform.TransformDirection(direction).normalized;
            UnityEngine.Vector3 camStart = simCamera.transform.position;
            UnityEngine.Vector3 endPosition = simCamera.transform.position + 1f * normalDir;
            while (Time.time < medTime)
            {
                // With 2 s, 0.5 s in gives SmoothStep 0.15625, so t is 0.3125 and the fade is
                // 0.6875.
                float t = (Mathf.SmoothStep(0.0f, 1.0f, (Time.time - startTime) / transitionTime) * 2.0f);
                simCamera.transform.position = Vector3.Lerp(camStart, endPosition, t);
                postProcess.fade = 1.0f - t;
                spacePostProcess.fade = 1.0f - t;
                yield return null;
            }

            // The highlight jumps while the screen is black: black for the conference, white
            // elsewhere.
            if(room == DropshipLocation.CONFERENCE)
            {
                SetHighlight(UnityEngine.Color.black);
            }
            else
            {
                SetHighlight(UnityEngine.Color.white);
            }

            // curRoom still holds the old location here, so leaving the mech bay removes its mech
            // while the screen is dark.
            if (curRoom == DropshipLocation.MECH_BAY && SimGame != null)
            {
                SimGame.RoomManager.MechBayRoom.RemoveMech();
            }

            postProcess.fade = 0.0f;
            spacePostProcess.fade = 0.0f;

            // Rotation is set first so that TransitionDirection below gives the offset in the new
            // room's camera orientation.
            simCamera.transform.rotation = currentRoomProps.cameraPositions[0].rotation;
            normalDir = simCamera.transform.TransformDirection(direction).normalized;
            UnityEngine.Vector3 startPosition = currentRoomProps.cameraPositions[0].position - 1f * normalDir;

            simCamera.transform.position = startPosition;
            unityPostProcess.dofFade = 0.0f;
            if (currentRoomProps.fovs != null && currentRoomProps.fovs.Length > 0)
            {
                simCamera.fieldOfView = currentRoomProps.fovs[0];
            }
            else { simCamera.fieldOfView = currentRoomProps.fov; }
            if (currentRoomProps.vignette != null && currentRoomProps.vignette.Length > 0)
            {
                globalAdjustments.Vignette = currentRoomProps.vignette[0];
            }
            else { globalAdjustments.Vignette = GlobalAdjustments.VignetteSettings.DefaultSettings; }

            // curRoom is updated before SetRoomLighting, which decides per location.
            curRoom = room;
            SetRoomLighting();

            if(curRoom == DropshipLocation.SHIP)
            {
                unityPostProcess.enabled = false;
                customRenderer.paused = true;
            }
            else
            {
                unityPostProcess.enabled = true;
                customRenderer.paused = false;
            }

            if (room == DropshipLocation.SHIP || room == DropshipLocation.NONE || room == DropshipLocation.SHOP || room == DropshipLocation.HIRING)
            {
                spaceController.spaceCamera.enabled = true;
                simCamera.enabled = false;
            }
            else
            {
                spaceController.spaceCamera.enabled = false;
                simCamera.enabled = true;
            }

            // The mech is set up before the fade-in, so it is already present when the room
            // becomes visible.
            if (room == DropshipLocation.MECH_BAY)
            {
                if (SimGame != null)
                    SimGame.RoomManager.MechBayRoom.SetupInitialMech();
            }

            while (Time.time < endTime)
            {
                // Maps the second half to 0..1. With 2 s, 1.5 s in gives a raw value of 0.75,
                // SmoothStep 0.84375, and t of 0.6875.
                float t = (Mathf.SmoothStep(0.0f, 1.0f, (Time.time - startTime) / transitionTime) - 0.5f) * 2.0f;
                simCamera.transform.position = Vector3.Lerp(startPosition, currentRoomProps.cameraPositions[0].position, t);
                postProcess.fade = t;
                spacePostProcess.fade = t;
                yield return null;
            }

            // Final exact values, because the last loop frame stops short of 1.
            simCamera.transform.position = currentRoomProps.cameraPositions[0].position;
            postProcess.fade = 1.0f;
            spacePostProcess.fade = 1.0f;

            this.camState = 0;
            SimGameCharacter.PulseAll(diegeticPulseDuration);

            cameraCoroutine = null;
            if (SimGame != null)
            {
                var msg = new SimGameCameraTransitionCompleteMessage(camState);
                SimGame.MessageCenter.PublishMessage(msg);
                this.SimGameTransitionInteractionBlockerEnd();
            }
        }

        /// <summary>
        /// Copies pose and field of view from one of four mech bay cameras, then fits the view to
        /// the mech anchor's bounds. An index outside 0 to 3 leaves the camera untouched but still
        /// sets camState to 0, which re-enables Update's screen pulse.
        /// </summary>
        public void EnterMechView(int camIndex = 0)
        {
            if (mechBay == null)
            {
                Debug.LogError("Mech bay not found!");
                return;
            }

            switch(camIndex)
            {
                case 0:
                    CopyCameraSettings(mechBay.mechCamera0, simCamera);
                    FitCameraToMechFront(MechAnchor.gameObject, simCamera, mechBay.camera0rotation, mechBay.camera0zoom);
                    break;
                case 1:
                    CopyCameraSettings(mechBay.mechCamera1, simCamera);
                    FitCameraToMech(MechAnchor.gameObject, simCamera, mechBay.camera1rotation, mechBay.camera1zoom);
                    break;
                case 2:
                    CopyCameraSettings(mechBay.mechCamera2, simCamera);
                    FitCameraToMech(MechAnchor.gameObject, simCamera, mechBay.camera2rotation, mechBay.camera2zoom);
                    break;
                case 3:
                    CopyCameraSettings(mechBay.mechCamera3, simCamera);
                    FitCameraToMech(MechAnchor.gameObject, simCamera, mechBay.camera3rotation, mechBay.camera3zoom);
                    break;
            }
            camState = 0;
        }

        void CopyCameraSettings(Camera mechCamera, Camera simCamera)
        {
            simCamera.fieldOfView = mechCamera.fieldOfView;
            simCamera.transform.position = mechCamera.transform.position;
            simCamera.transform.rotation = mechCamera.transform.rotation;
        }

        /// <summary>
        /// Union of the bounds of every active renderer under the mech. At least one renderer is
        /// needed, because the first supplies the starting box.
        /// </summary>
        Bounds GetMechBounds(GameObject mech)
        {
            Renderer[] renderers = mech.GetComponentsInChildren<Renderer>();
            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Length; i++)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            return bounds;
        }

        /// <summary>
        /// Aims at the bounds centre, then yaws the camera about the world up axis in place, so a
        /// nonzero offset turns the view away from the centre. The field of view is the angle the
        /// full height subtends, times zoom. For example, height 10 at distance 20 gives
        /// 2·atan(0.25) ≈ 28.07°.
        /// </summary>
        void FitCameraToMech(GameObject mech, Camera camera, float rotationOffset, float zoom)
        {
            Bounds bounds = GetMechBounds(mech);
            camera.transform.LookAt(bounds.center);
            camera.transform.Rotate(0,rotationOffset,0, Space.World);
            float size = bounds.size.y;
            float distance = Vector3.Distance(camera.transform.position, bounds.center);
            camera.fieldOfView = 2.0f * Mathf.Atan(size / (2.0f * distance)) * Mathf.Rad2Deg * zoom;
        }

        /// <summary>
        /// Aims at two thirds of the mech's height and places the camera 25 units back from that
        /// point. The field of view fits two thirds of the height, which is then yawed and re-aimed
        /// off-centre.
        /// </summary>
        void FitCameraToMechFront(GameObject mech, Camera camera, float rotationOffset, float zoom)
        {
            Bounds bounds = GetMechBounds(mech);
            Vector3 lookPoint = bounds.center;
            float height = bounds.size.y;
            // Centre plus half the height, minus a third of it, is two thirds up from the bottom.
            // For height 12 with the centre at y 6, this gives y 8.
            lookPoint.y += height * 0.5f;
			lookPoint.y -= height * 0.3333f;
            Vector3 camPos = camera.transform.position;
            // Levelling the camera to the look point's height before LookAt makes the view
            // horizontal.
            camPos.y = lookPoint.y;
            camera.transform.position = camPos;
            camera.transform.LookAt(lookPoint);
            camera.transform.position = lookPoint;
            // The camera is moved onto the look point and then 25 units backward along its forward
            // vector, so the distance below is always 25.
            camera.transform.Translate(camera.transform.forward * -25, Space.World);
            float distance = Vector3.Distance(camera.transform.position, lookPoint);
            // For height 12: 0.6667·12 = 8, so the angle is 2·atan(8/50) ≈ 18.2°, times zoom.
            camera.fieldOfView = 2.0f * Mathf.Atan(height * 0.6667f / (2.0f * distance)) * Mathf.Rad2Deg * zoom;
            camera.transform.Rotate(0, rotationOffset, 0, Space.World);

            // Looks at the point 25 units along the ray through viewport x 0.35. This turns the
            // view left by that angle, so what was at screen centre ends up right of centre.
            Ray cameraRay = camera.ViewportPointToRay(new Vector3(0.35f, 0.5f));
            Vector3 newLookTarget = cameraRay.GetPoint(distance);
            camera.transform.LookAt(newLookTarget);
        }

        /// <summary>
        /// Blocks the UI root during transitions. Begin and End both act only when SimGame is set,
        /// so edit-mode or pre-Init transitions leave the UI alone.
        /// </summary>
        public void SimGameTransitionInteractionBlockerBegin()
        {
            if (SimGame != null)
            {
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetUIRootInteractable(false);
            }
        }
        public void SimGameTransitionInteractionBlockerEnd()
        {
            if (SimGame != null)
            {
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetUIRootInteractable(true);
            }
        }

        /// <summary>
        /// While at position 0, screens pulse about every 3 s. Because the timer keeps growing at
        /// any other position, returning to 0 after more than 3 s pulses on the first frame.
        /// </summary>
        void Update()
        {
            if (camState == 0 && timeSincePulse > 3.0f)
            {
                timeSincePulse = 0.0f;
                SimGameCharacter.PulseScreens(1f);
            }
            else { timeSincePulse += Time.deltaTime; }

            // Starts the oldest queued transition only when none is running, and removes it from
            // the queue.
            if (queuedTransitions.Count > 0 && cameraCoroutine == null)
            {
                cameraCoroutine = queuedTransitions[0];
                queuedTransitions.RemoveAt(0);
                StartCoroutine(cameraCoroutine);

                // Reapplies the current highlight global when a queued transition begins.
                Shader.SetGlobalColor(Uniforms._SimHighlight, simHighlight * simHighlightColor);
            }
        }
    }
}
