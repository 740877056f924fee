/*
 * Renders pilot head portraits off-screen into Texture2D assets and caches them by pilot Id,
 * exposing that cache through a dictionary interface. GeneratePortraitTexture either answers from
 * the cache or queues a RenderPortraitRequest that holds one sub-request per size. Update drives
 * one request at a time, and each sub-request's render steps come from RequestRenderPortrait,
 * which poses the shared head rig and returns RenderRoutine. RenderRoutine waits two frames, then
 * calls ActualRender, which supersamples at four times the size and downsamples. Finished results
 * are merged into renderResults under the request's Name before the success callbacks fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BattleTech.Rendering;
using UnityEngine;
using UnityEngine.Rendering;
using Debug = UnityEngine.Debug;

namespace BattleTech.Portraits
{
    /// <summary>
    /// Awake and Update also run in the editor, so Update's check of defaultRenderTextures can
    /// re-run Init when the textures are gone.
    /// </summary>
    [ExecuteInEditMode]
    public class PortraitManager : MonoBehaviour,
        IDictionary<string, RenderedPortraitResult>
    {
        public const string PORTRAIT_PRESET_FILE_PREFIX = "PortraitPreset";
        public const string CUSTOM_PORTRAIT_ID_PREFIX = "CustomPortrait_1_2_ID_";
        /// <summary>
        /// The counter value is appended to the prefix, so counter 7 gives the prefix followed by
        /// "7".
        /// </summary>
        const string CUSTOM_PORTRAIT_ID_FORMAT = CUSTOM_PORTRAIT_ID_PREFIX + "{0}";
        /// <summary>
        /// The counter is static, so every manager shares it, and each call to
        /// GetNextUniqueCustomPortraitID advances it.
        /// </summary>
        private static uint nextIDForCustomPortraits = 0;

        public static uint NextIDForCustomPortraits => nextIDForCustomPortraits;

        /// <summary>
        /// The counter can only be raised here, so IDs already handed out are not reissued. For
        /// example, with the counter at 10, a saved 7 is ignored and a saved 12 sets it to 12.
        /// </summary>
        public static void SetNextIDForCustomPortraitsFromSave(uint id)
        {
            if (nextIDForCustomPortraits > id)
                return;

            nextIDForCustomPortraits = id;
        }

        public static string GetNextUniqueCustomPortraitID()
        {
            // Post-increment returns the current value and then advances it, so a counter of 5
            // yields an ID ending in 5 and leaves the counter at 6.
            return string.Format(CUSTOM_PORTRAIT_ID_FORMAT, nextIDForCustomPortraits++);
        }

        /// <summary>
        /// The different possible portrait resolutions.
        /// </summary>
        public enum PortraitSizes
        {
            /// <summary>
            /// Each value is the pixel edge length of a square portrait, cast to int wherever a
            /// size is needed. ActualRender renders at four times this, so LARGE is captured at
            /// 2048×2048.
            /// </summary>
            VERYSMALL = 64,
            SMALL = 128,
            MEDIUM = 256,
            LARGE = 512,
        }

        /// <summary>
        /// Property IDs are resolved once, so SetColor and SetTexture calls skip the string lookup
        /// on every render.
        /// </summary>
        private static class Uniforms
        {
            internal static readonly int _Color = Shader.PropertyToID("_Color");
            internal static readonly int _EyeColor = Shader.PropertyToID("_EyeColor");

            internal static readonly int _MainTex = Shader.PropertyToID("_MainTex");
            internal static readonly int _MetallicGlossMap = Shader.PropertyToID("_MetallicGlossMap");
            internal static readonly int _BumpMap = Shader.PropertyToID("_BumpMap");


            // Skin Type
            internal static readonly int _HairMask = Shader.PropertyToID("_HairMask");
            internal static readonly int _StubbleMask = Shader.PropertyToID("_StubbleMask");
            internal static readonly int _EyebrowMask = Shader.PropertyToID("_EyebrowMask");
            internal static readonly int _HairColor = Shader.PropertyToID("_HairColor");
            internal static readonly int _DyeColor = Shader.PropertyToID("_DyeColor");
            internal static readonly int _TattooMask = Shader.PropertyToID("_TattooMask");
            internal static readonly int _TattooColor = Shader.PropertyToID("_TattooColor");
            internal static readonly int _LipColor = Shader.PropertyToID("_LipColor");
            internal static readonly int _LipSmoothness = Shader.PropertyToID("_LipSmoothness");
        }

        Material _skinMaterial;

        /// <summary>
        /// The material is cloned from skinMaterialPrototype0 on first use, so per-pilot colours
        /// and textures never touch the prototype asset. The one instance is reused by every
        /// render, and RequestRenderPortrait puts it in the renderer's first material slot.
        /// </summary>
        private Material skinMaterial
        {
            get
            {
                if (_skinMaterial == null)
                {
                    _skinMaterial = new Material(skinMaterialPrototype0);
                }

                return _skinMaterial;
            }
        }

        Material _sharpenMaterial;

        private Material sharpenMaterial
        {
            get
            {
                if (_sharpenMaterial == null)
                {
                    // This material is only used for the final downsample of sizes above
                    // VERYSMALL.
                    _sharpenMaterial = new Material(Shader.Find("Hidden/BT-Sharpen"));
                }

                return _sharpenMaterial;
            }
        }

        Material _alphaMaterial;

        private Material alphaMaterial
        {
            get
            {
                if (_alphaMaterial == null)
                {
                    // This material is used only on the Tier2 path, to blit the alpha camera's
                    // image into the main capture.
                    _alphaMaterial = new Material(Shader.Find("Hidden/BT-AlphaBlit"));
                }

                return _alphaMaterial;
            }
        }

        /// <summary>
        /// ActiveRenderRoutine activates this object if it is inactive before capturing.
        /// </summary>
        public GameObject rendering;
        public Camera portraitCam;

        BTPostProcess _post;

        private BTPostProcess post
        {
            get
            {
                if (_post == null)
                {
                    // The component is fetched from portraitCam on first use, and ActualRender
                    // sets its portraitCam flag before rendering.
                    _post = portraitCam.GetComponent<BTPostProcess>();
                }

                return _post;
            }
        }

        Camera _portraitAlphaCam;

        private Camera portraitAlphaCam
        {
            get
            {
                if (_portraitAlphaCam == null)
                {
                    // The camera is created on first use as a sibling of portraitCam and copies
                    // its settings. HDR and MSAA are off, and it is disabled so it renders only
                    // when Render is called explicitly.
                    GameObject go = new GameObject();
                    go.name = "Camera_Portrait_Alpha";
                    go.transform.SetParent(portraitCam.transform.parent);
                    _portraitAlphaCam = go.AddComponent<Camera>();
                    _portraitAlphaCam.CopyFrom(portraitCam);
                    _portraitAlphaCam.allowHDR = false;
                    _portraitAlphaCam.allowMSAA = false;
                    _portraitAlphaCam.enabled = false;
                    _portraitAlphaCam.renderingPath = RenderingPath.Forward;
                }

                return _portraitAlphaCam;
            }
        }
        /// <summary>
        /// The skinned mesh renderer itself.
        /// </summary>
        public SkinnedMeshRenderer portraitRenderer;

        /// <summary>
        /// Exactly the entry at settings.suitMesh is shown; null entries are skipped.
        /// </summary>
        public GameObject[] suit;

        /// <summary>
        /// These arrays are indexed by settings.hairMesh and settings.beardMesh; an index outside
        /// the range hides every entry.
        /// </summary>
        public SkinnedMeshRenderer[] hair;
        public SkinnedMeshRenderer[] facialHair;


        /// <summary>
        /// A list of available hair masks.
        /// </summary>
        public Texture2D[] hairtex;


        /// <summary>
        /// A list of all possible complexion albedos available.
        /// </summary>
        public Texture2D[] complexionAlbedos;

        /// <summary>
        /// A list of all the complexion smoothness masks.
        /// </summary>
        public Texture2D[] complexionSmoothness;

        /// <summary>
        /// A list of all the complexion normal maps.
        /// </summary>
        public Texture2D[] complexionNormals;

        /// <summary>
        /// The list of eyebrow masks.
        /// </summary>
        public Texture2D[] eyebrowMasks;

        /// <summary>
        /// A list of tattoo masks.
        /// </summary>
        public Texture2D[] tattooMasks;

        /// <summary>
        /// Stubble masks are indexed by settings.beardMesh, and an index past the end leaves the
        /// previous stubble mask on the material.
        /// </summary>
        public Texture2D[] faceStubble;


        /// <summary>
        /// These bones are moved or scaled by SetSkinnedControllers, and any of them may be left
        /// null.
        /// </summary>
        public Transform brow;
        public Transform noseBridge;
        public Transform noseTip;
        public Transform chinTip;
        public Transform cheek;

        public Transform eyeScalar;
        public Transform jawScalar;

        /// <summary>
        /// Only the rig, scar set or tattoo set whose index matches the settings is active; none of
        /// these three arrays may contain null.
        /// </summary>
        public GameObject[] lightRigs;
        public GameObject[] scarSets;
        public GameObject[] tattooSets;

        /// <summary>
        /// The head's animation.
        /// </summary>
        public Animation[] headAnimation;

        /// <summary>
        /// The various animation names available to the runtime system.
        /// </summary>
        public readonly static string[] animNames = new string[] {
            "pilot_expressionSmirk", "pilot_expressionSmile", "pilot_expressionGlare", "pilot_expressionPonder", "pilot_expressionWorry", "pilot_expressionShifty",
            "pilot_expressionSmirkEyesUp","pilot_expressionSmileEyesUp","pilot_expressionGlareEyesup","pilot_expressionPonderEyesup","pilot_expressionWorryEyesup",
            "pilot_expressionShiftyEyesUp"
        };

        /// <summary>
        /// A list of possible cameras, each one offering a different angle/behavior for the view.
        /// </summary>
        public Transform[] cameraPositions;

        /// <summary>
        /// This is the request Update is stepping; when it is null, the next Update dequeues and
        /// starts the next request.
        /// </summary>
        RenderPortraitRequest activeRequest;

        private void Awake()
        {
            Init();
        }

        /// <summary>
        /// Init disables the camera so it draws only through explicit Render calls. Because nothing
        /// views the meshes, every skinned mesh is set to update even when off-screen, so blend
        /// shapes and animation poses apply. The reflection probe stays off between captures and is
        /// switched on only inside ActualRender.
        /// </summary>
        private void Init()
        {
            if (portraitCam != null)
            {
                portraitCam.enabled = false;
            }

            var renderers = GetComponentsInChildren<SkinnedMeshRenderer>(true);

            foreach (var childMesh in renderers)
            {
                childMesh.updateWhenOffscreen = true;
            }

            BuildDefaultRenderTextures();

            if (refProbe == null) 
            {
                refProbe = GetComponentInChildren<ReflectionProbe>();
            }

            if (refProbe != null)
            {
                refProbe.enabled = false;
            }
        }

        /// <summary>
        /// The method builds one square, depthless, linear ARGB32 texture per PortraitSizes value,
        /// with mipmaps allocated but not generated automatically.
        /// </summary>
        private void BuildDefaultRenderTextures()
        {
            // Clearing first keeps a repeated Init from leaking textures or hitting Add's
            // duplicate-key exception.
            CleanupDefaultRenderTextures();

            foreach (PortraitSizes size in Enum.GetValues(typeof(PortraitSizes)))
            {
                int s = (int)size;

                defaultRenderTextures.Add(size, new RenderTexture(s, s, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear) { useMipMap = true, autoGenerateMips = false});
            }
        }

        private void CleanupDefaultRenderTextures()
        {
            foreach (var tex in defaultRenderTextures.Values)
            {
                // DestroyImmediate is used because this also runs in edit mode, where Destroy is
                // not allowed.
                DestroyImmediate(tex);
            }
            defaultRenderTextures.Clear();
        }

        public Material skinMaterialPrototype0;
        public ReflectionProbe refProbe;

        /// <summary>
        /// Each frame either starts the next queued request or advances the active one. Starting
        /// already takes the first render step, so later frames continue it until Update reports
        /// Complete.
        /// </summary>
        public void Update()
        {
            // An empty texture map means Init has not run or the textures were cleaned up, so the
            // manager re-initialises before doing any work.
            if (defaultRenderTextures.Count == 0)
            {
                Init();
            }

            if (activeRequest == null)
            {
                if (renderRequests.Count > 0)
                {
                    activeRequest = renderRequests.Dequeue();
                    activeRequest.Start();
                }
            }
            else
            {
                if (activeRequest.Update() == RenderPortraitRequest.RequestState.Complete)
                {
                    RenderedPortraitResult result = activeRequest.Finish();

                    // Finish returns null when the request ended in Error, after it has already
                    // invoked the failure callbacks. In that case nothing is cached and no success
                    // callback is sent, but the request is still cleared.
                    if (result != null)
                    {
                        RenderedPortraitResult existingResult;
                        // When a result for this Name is cached, each size in the new result
                        // overwrites or adds to the cached entry, and other sizes are kept. For
                        // example, a cached SMALL plus a new SMALL and LARGE leaves both sizes,
                        // taken from the new result.
                        if (renderResults.TryGetValue(activeRequest.Name, out existingResult))
                        {
                            foreach (var size in result.results.Keys)
                            {
                                existingResult[size] = result[size];
                            }
                            renderResults[activeRequest.Name] = existingResult;
                        }
                        else
                        {
                            renderResults.Add(activeRequest.Name, result);
                        }
                        // The callback runs after the cache is updated.
                        activeRequest.SendCallback();
                    }
                    
                    activeRequest = null;
                }
            }
        }

        /// <summary>
        /// Dropped requests get neither callback, and the rig stays posed as it was last
        /// configured.
        /// </summary>
        public void CancelAllRequests()
        {
            activeRequest = null;
            renderRequests.Clear();
        }

        /// <summary>
        /// Only the default render textures are destroyed here; textures cached in renderResults
        /// are released through Clear, ClearLargePortraits or ClearPortraits.
        /// </summary>
        private void OnDestroy()
        {
            CleanupDefaultRenderTextures();
        }

        /// <summary>
        /// Configures the skinned mesh.
        /// </summary>
        /// <param name="config">Config.</param>
        private void SetSkinnedControllers(PortraitSettings settings)
        {
            if (brow != null)
            {
                brow.localPosition = new Vector3(0, settings.browOffsetY, settings.browOffsetZ);
            }

            if (noseBridge != null)
            {
                noseBridge.localScale = new Vector3(1f + settings.noseBridgeScale, 1, 1);
            }

            if (noseTip != null)
            {
                noseTip.localScale = new Vector3(1f + settings.noseTipScale, 1, 1);
            }

            if (chinTip != null)
            {
                chinTip.localScale = new Vector3(1f + settings.chinScale, 1f + settings.chinScale, 1f + settings.chinScale);
            }

            if (cheek != null)
            {
                cheek.localPosition = new Vector3(0, settings.cheekOffsetY, 0);
            }

            if (eyeScalar != null)
            {
                eyeScalar.localScale = new Vector3(1f + settings.eyeWidth, 1, 1);
            }

            if (jawScalar != null)
            {
                jawScalar.localScale = new Vector3(1f + settings.jawWidth, 1, 1);
            }
        }

        /// <summary>
        /// Updates all meshes to the right blend value.
        /// </summary>
        /// <param name="settings">Preset - Description of the actor.</param>
        private void SetBlendWeights(PortraitSettings settings)
        {
            float[] values = new float[12];

            for (int i = 0; i < 12; ++i)
            {
                values[0] = Mathf.Lerp(settings.weights[0], 0, settings.headMesh);
                values[1] = Mathf.Lerp(settings.weights[1], 0, settings.headMesh);
                values[2] = Mathf.Lerp(settings.weights[2], 0, settings.headMesh);
                values[3] = Mathf.Lerp(settings.weights[3], 0, settings.headMesh);
                values[4] = Mathf.Lerp(settings.weights[4], 0, settings.headMesh);
                values[5] = Mathf.Lerp(settings.weights[5], 0, settings.headMesh);

                values[6] = Mathf.Lerp(settings.weights[0], 0, (1f - settings.headMesh));
                values[7] = Mathf.Lerp(settings.weights[1], 0, (1f - settings.headMesh));
                values[8] = Mathf.Lerp(settings.weights[2], 0, (1f - settings.headMesh));
                values[9] = Mathf.Lerp(settings.weights[3], 0, (1f - settings.headMesh));
                values[10] = Mathf.Lerp(settings.weights[4], 0, (1f - settings.headMesh));
                values[11] = Mathf.Lerp(settings.weights[5], 0, (1f - settings.headMesh));
            }

            // The active beard mesh gets the same twelve weights as the face so it deforms with
            // it. A beardMesh past the end of the array, or a null entry, skips the beard.
            for (int i = 0; i < values.Length; i++)
            {
                portraitRenderer.SetBlendShapeWeight(i, values[i]);
                if (settings.beardMesh < facialHair.Length && facialHair[settings.beardMesh] != null)
                {
                    facialHair[settings.beardMesh].SetBlendShapeWeight(i, values[i]);
                }
            }
        }

        /// <summary>
        /// One property block is shared by the hair and the beard. It is created lazily in
        /// RequestRenderPortrait, which must run before ConfigureHair and ConfigureBeard.
        /// </summary>
        MaterialPropertyBlock mpb;

        /// <summary>
        /// One complexion index selects the albedo, normal and smoothness together, so those three
        /// arrays must be parallel. No index is range-checked here.
        /// </summary>
        private void SetTextures(Texture2D[] albedo, Texture2D[] normal, Texture2D[] smoothness, Texture2D[] eyebrows, Texture2D[] tattoos, Material skinMaterial, int complexionIndex, int eyebrowIndex, int tattooIndex)
        {
            skinMaterial.SetTexture(Uniforms._MainTex, albedo[complexionIndex]);
            skinMaterial.SetTexture(Uniforms._BumpMap, normal[complexionIndex]);
            skinMaterial.SetTexture(Uniforms._MetallicGlossMap, smoothness[complexionIndex]);
            skinMaterial.SetTexture(Uniforms._EyebrowMask, eyebrows[eyebrowIndex]);
            skinMaterial.SetTexture(Uniforms._TattooMask, tattoos[tattooIndex]);
        }

        /// <summary>
        /// Configures the head material.
        /// </summary>
        /// <param name="settings">Config.</param>
        private void ConfigureSkinMaterial(PortraitSettings settings, Material skinMaterial)
        {
            // Enabling these keywords turns on the gloss-map, normal-map and skin shader variants;
            // repeating it on the reused material each render has no further effect.
            skinMaterial.EnableKeyword("_METALLICGLOSSMAP");
            skinMaterial.EnableKeyword("_NORMALMAP");
            skinMaterial.EnableKeyword("_SKIN");

            skinMaterial.SetColor(Uniforms._Color, settings.skinTone.paintLayer.paintColor);
            skinMaterial.SetColor(Uniforms._EyeColor, settings.eyeColor.paintLayer.paintColor);
            skinMaterial.SetColor(Uniforms._HairColor, settings.hairRoot.paintLayer.paintColor);
            // Tattoo and lip colours are optional; when one is null, the reused material keeps
            // whatever colour an earlier render set.
            if (settings.tattooColor != null)
                skinMaterial.SetColor(Uniforms._TattooColor, settings.tattooColor.paintLayer.paintColor);
            if (settings.lipColor != null)
                skinMaterial.SetColor(Uniforms._LipColor, settings.lipColor.paintLayer.paintColor);

            SetTextures(complexionAlbedos, complexionNormals, complexionSmoothness, eyebrowMasks, tattooMasks, skinMaterial, settings.complexionTex, settings.eyebrowTex, settings.tattooTex);

            // The hair mask is indexed by hairMesh without a bounds check, so hairtex needs an
            // entry for every hairMesh value used.
            skinMaterial.SetTexture(Uniforms._HairMask, hairtex[settings.hairMesh]);
            if (settings.beardMesh < faceStubble.Length)
                skinMaterial.SetTexture(Uniforms._StubbleMask, faceStubble[settings.beardMesh]);
        }

        /// <summary>
        /// Configure a non-skinned mesh. All we use here is the hair color, and turning on/off individual meshes.
        /// </summary>
        /// <param name="settings">Config.</param>
        private void ConfigureHair(PortraitSettings settings)
        {
            for (var hairIdx = 0; hairIdx < hair.Length; ++hairIdx)
            {
                var hairMesh = hair[hairIdx];
                bool isActive = hairIdx == settings.hairMesh;
                if (hairMesh != null)
                {
                    hairMesh.gameObject.SetActive(isActive);
                }

                if (!isActive || hairMesh == null)
                {
                    continue;
                }

                // Clearing drops values left from the previous mesh that used the block.
                mpb.Clear();
                mpb.SetColor(Uniforms._Color, settings.hairRoot.paintLayer.paintColor);
                mpb.SetColor(Uniforms._DyeColor, settings.hairTip.paintLayer.paintColor);

                hairMesh.SetPropertyBlock(mpb);

            }
        }

        /// <summary>
        /// Configures the scars.
        /// </summary>
        /// <param name="settings">Config.</param>
        private void ConfigureScar(PortraitSettings settings)
        {
            // A scar index outside the array, such as a negative one, disables every scar set.
            for (int i = 0; i < scarSets.Length; ++i)
            {
                scarSets[i].SetActive(i == settings.scar);
            }
        }

        /// <summary>
        /// Configures the tattoos.
        /// </summary>
        /// <param name="settings">Config.</param>
        private void ConfigureTats(PortraitSettings settings)
        {
            for (int i = 0; i < tattooSets.Length; ++i)
            {
                tattooSets[i].SetActive(i == settings.actualTattooTex);
            }
        }

        /// <summary>
        /// Sets the right beard.
        /// </summary>
        /// <param name="settings">Description.</param>
        private void ConfigureBeard(PortraitSettings settings)
        {
            SkinnedMeshRenderer[] fhair = facialHair;
            // decorative is always true here, so beard visibility depends only on the index match.
            bool decorative = true;

            for (var hairdex = 0; hairdex < fhair.Length; ++hairdex)
            {
                var sFHair = fhair[hairdex];
                bool isActive = hairdex == settings.beardMesh;
                if (sFHair != null)
                {
                    sFHair.gameObject.SetActive(isActive && decorative);
                }

                if (!isActive || sFHair == null)
                {
                    continue;
                }

                mpb.Clear();
                // Both colours come from hairRoot, so the beard has no root-to-tip colour change.
                mpb.SetColor(Uniforms._Color, settings.hairRoot.paintLayer.paintColor);
                mpb.SetColor(Uniforms._DyeColor, settings.hairRoot.paintLayer.paintColor);
                sFHair.SetPropertyBlock(mpb);
            }

        }

        /// <summary>
        /// Sets the suit mesh.
        /// </summary>
        /// <param name="settings">Configuration</param>
        private void ConfigureSuit(PortraitSettings settings)
        {
            for (int i = 0; i < suit.Length; ++i)
            {
                bool isActive = i == settings.suitMesh;
                if (suit[i] != null)
                {
                    suit[i].SetActive(isActive);
                }
            }
        }

        /// <summary>
        /// The method has no yield, so it runs in full as soon as RequestNext calls it: it
        /// validates the inputs, poses the whole rig and returns RenderRoutine's enumerator. A null
        /// return leaves renderProcess null, which RenderPortraitRequest.Update turns into Error.
        /// </summary>
        IEnumerator RequestRenderPortrait(PortraitSettings settings, PortraitSizes size, Texture2D target, Action success, Action<string> failure)
        {
            if (portraitCam == null)
            {
                Debug.LogError("Missing portrait camera!");
                return null;
            }

            if (target == null)
            {
                Debug.LogError("Cannot render to NULL texture");
                return null;
            }

            if (mpb == null)
                mpb = new MaterialPropertyBlock();

            // The array is modified and assigned back, since changing the array that
            // sharedMaterials returned does not by itself update the renderer.
            Material[] mats = portraitRenderer.sharedMaterials;
            mats[0] = skinMaterial;
            portraitRenderer.sharedMaterials = mats;

            for (var lightIdx = 0; lightIdx < lightRigs.Length; ++lightIdx)
            {
                lightRigs[lightIdx].SetActive(lightIdx == settings.lightRig);
            }

            ConfigureSuit(settings);
            ConfigureSkinMaterial(settings, skinMaterial);
            ConfigureHair(settings);
            ConfigureBeard(settings);
            ConfigureScar(settings);
            ConfigureTats(settings);

            SetBlendWeights(settings);
            SetSkinnedControllers(settings);

            // Play followed by Sample applies the expression pose immediately instead of waiting
            // for the next animation update. The animation index is not range-checked against
            // animNames.
            for (var index = 0; index < headAnimation.Length; ++index)
            {
                headAnimation[index].Play(animNames[settings.animation]);
                headAnimation[index].Sample();
            }

            // The camera is moved to the chosen preset, and the Tier2 alpha camera later copies
            // this pose.
            portraitCam.transform.position = cameraPositions[settings.cameraPosition].position;
            portraitCam.transform.rotation = cameraPositions[settings.cameraPosition].rotation;

            return RenderRoutine(settings, size, target, success, failure);
        }

        /// <summary>
        /// The textures are keyed by size and filled by BuildDefaultRenderTextures. ActualRender
        /// reads them only when its mode is not 0.
        /// </summary>
        Dictionary<PortraitSizes, RenderTexture> defaultRenderTextures = new Dictionary<PortraitSizes, RenderTexture>();

        /// <summary>
        /// Each MoveNext runs one step: the first activates the rig and yields, the second yields
        /// again, and the third captures, invokes a callback and ends, returning false. The two
        /// yields give the activated objects and pose two frames before the capture.
        /// </summary>
        private IEnumerator RenderRoutine(PortraitSettings settings, PortraitSizes size, Texture2D target, Action success, Action<string> failure)
        {
            if (rendering.activeInHierarchy == false)
            {
                rendering.SetActive(true);
            }

            for (var i = 0; i < 2; ++i)
            {
                yield return null;
            }

            string err = ActualRender(settings, size, target);

            if (string.IsNullOrEmpty(err))
            {
                success();
            }
            else
            {
                failure(err);
            }
        }

        /// <summary>
        /// The method returns null on success or an error message, and any exception is turned into
        /// a message rather than thrown. It renders at four times the size with a 24-bit depth
        /// buffer, halves twice with bilinear blits and reads the result into target. For example,
        /// MEDIUM goes 1024 → 512 → 256.
        /// </summary>
        string ActualRender(PortraitSettings settings, PortraitSizes size, Texture2D target)
        {
            if (target == null)
            {
                return "Cannot render to NULL texture";
            }

            try
            {
                int s = (int)size;
                Stopwatch sw = new Stopwatch();
                sw.Start();

                const RenderTextureFormat format = RenderTextureFormat.ARGB32;

                RenderTexture output = null;

                // Because mode is 0, output comes from the temporary pool and the pixels reach
                // target through ReadPixels.
                int mode = 0;

                RenderTexture render0 = RenderTexture.GetTemporary(s * 4, s * 4, 24, format, RenderTextureReadWrite.Linear);
                RenderTexture render1 = RenderTexture.GetTemporary(s * 2, s * 2, 0, format, RenderTextureReadWrite.Linear);
                RenderTexture render2 = RenderTexture.GetTemporary(s, s, 0, format, RenderTextureReadWrite.Linear);

                if (mode == 0)
                {
                    output = RenderTexture.GetTemporary(s, s, 0, format, RenderTextureReadWrite.Linear);
                }
                else
                {
                    output = defaultRenderTextures[size];
                }

                // On macOS, low light-quality keywords are forced for the capture, and the
                // keywords are restored from BTLightController.quality after the blits.
                if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX)
                {
                    Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                    Shader.DisableKeyword("_LIGHTQUAL_MED");
                    Shader.EnableKeyword("_LIGHTQUAL_LOW");
                }

                // Set the camera up for an autonomous rendering
                portraitCam.targetTexture = render0;
                // The transparent clear gives the background an alpha of 0.
                portraitCam.clearFlags = CameraClearFlags.SolidColor;
                portraitCam.backgroundColor = new Color(0, 0, 0, 0);
                post.portraitCam = true;

                if (refProbe == null)
                {
                    refProbe = gameObject.GetComponentInChildren<ReflectionProbe>();
                }

                // The reflection probe is enabled only for the capture and disabled again
                // immediately after.
                if (refProbe != null)
                {
                    refProbe.enabled = true;
                }

                portraitCam.Render();

                portraitCam.Render();

                // Unbinding the target keeps later renders of this camera from writing into a
                // texture that is about to be released.
                portraitCam.targetTexture = null;
                if (refProbe != null)
                {
                    refProbe.enabled = false;
                }

                // On Tier2, a second camera at the same pose renders into a temporary texture,
                // which is then blitted onto render0 through pass 0 of alphaMaterial before
                // downsampling.
                if (Graphics.activeTier == GraphicsTier.Tier2)
                {
                    var rt = RenderTexture.GetTemporary(s * 4, s * 4, 24, format, RenderTextureReadWrite.Linear);
                    portraitAlphaCam.clearFlags = CameraClearFlags.SolidColor;
                    portraitAlphaCam.backgroundColor = new Color(0, 0, 0, 0);
                    portraitAlphaCam.targetTexture = rt;
                    portraitAlphaCam.transform.position = portraitCam.transform.position;
                    portraitAlphaCam.transform.rotation = portraitCam.transform.rotation;
                    portraitAlphaCam.Render();
                    portraitAlphaCam.targetTexture = null;
                    Graphics.Blit(rt, render0, alphaMaterial, 0);
                    RenderTexture.ReleaseTemporary(rt);
                }

                // Each blit halves the resolution, so the 4× capture is filtered down in two
                // steps.
                Graphics.Blit(render0, render1);
                Graphics.Blit(render1, render2);

                // The enum compares by its underlying value, so every size above 64 pixels gets
                // the sharpen pass.
                if (size > PortraitSizes.VERYSMALL)
                {
                    Graphics.Blit(render2, output, sharpenMaterial, 0);
                }
                else
                {
                    Graphics.Blit(render2, output);
                }

                if (mode != 0)
                {
                    Graphics.CopyTexture(output, target);
                }
                else
                {
                    // ReadPixels copies from the active render texture into target at its origin,
                    // so target must be at least s×s, which CreateTexture ensures. Apply(false)
                    // uploads the pixels without generating mipmaps.
                    RenderTexture.active = output;


                    target.ReadPixels(new Rect(0, 0, s, s), 0, 0);
                    target.Apply(false);


                }

                RenderTexture.ReleaseTemporary(render0);
                RenderTexture.ReleaseTemporary(render1);
                RenderTexture.ReleaseTemporary(render2);

                if (output != null)
                {
                    RenderTexture.ReleaseTemporary(output);
                }

                sw.Stop();

                BTLightController.ResetAllShadowIndicies();

                // The restored keywords follow BTLightController.quality: 2 or more is high, 1 is
                // medium and anything lower is low.
                if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX)
                {
                    if (BTLightController.quality >= 2)
                    {
                        Shader.EnableKeyword("_LIGHTQUAL_HIGH");
                        Shader.DisableKeyword("_LIGHTQUAL_MED");
                        Shader.DisableKeyword("_LIGHTQUAL_LOW");
                    }
                    else if (BTLightController.quality == 1)
                    {
                        Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                        Shader.EnableKeyword("_LIGHTQUAL_MED");
                        Shader.DisableKeyword("_LIGHTQUAL_LOW");
                    }
                    else
                    {
                        Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                        Shader.DisableKeyword("_LIGHTQUAL_MED");
                        Shader.EnableKeyword("_LIGHTQUAL_LOW");
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                return "Render Portrait Request threw exception: " + e.Message;
            }
        }

        /// <summary>
        /// Results are keyed by settings.Description.Id. If every requested size is cached, loaded
        /// is called synchronously. If some are missing, a new request is seeded with the cached
        /// textures so that only the missing sizes render. If nothing is cached, the call joins a
        /// queued request with the same Id or creates a new one.
        /// </summary>
        public void GeneratePortraitTexture(PortraitSettings settings, Action<RenderedPortraitResult> loaded, Action<string> failed, params PortraitSizes[] sizes)
        {
            settings.LoadColorSwatchesById();

            // Check to see if the portrait has already been generated
            RenderedPortraitResult result;
            if (renderResults.TryGetValue(settings.Description.Id, out result))
            {
                if (result.ContainsSizes(sizes))
                {
                    if (loaded != null)
                        loaded(result);
                    return;
                }
                else
                {
                    // This path always enqueues a new request, even if one with the same Id is
                    // already queued. For example, a cached SMALL with SMALL and LARGE requested
                    // gives SMALL already complete and LARGE pending.
                    var updateResult = new RenderPortraitRequest(settings, this, loaded, failed);
                    foreach (var previousSize in result.results.Keys)
                    {
                        updateResult.AddRenderResult(previousSize, result[previousSize]);
                    }

                    foreach (var size in sizes)
                    {
                        if (updateResult.ContainsRenderRequestOfSize(size) == false)
                        {
                            updateResult.AddRenderRequest(size);
                        }
                    }

                    renderRequests.Enqueue(updateResult);

                    return;
                }
            }

            // At this point we have no result.
            // Check the request queue to find what we are interested in.
            RenderPortraitRequest request = renderRequests.FirstOrDefault(x => x.Name == settings.Description.Id);

            if (request == null)
            {
                // This is a new request but we don't have the result. This means it is render from scratch
                request = new RenderPortraitRequest(settings, this, loaded, failed);
            }
            else
            {
                // Adding the callbacks to the queued request's multicast delegates makes every
                // caller get the one result.
                request.AddCallBackPair(loaded, failed);
            }

            foreach (var size in sizes)
            {
                if (request.ContainsRenderRequestOfSize(size) == false)
                {
                    request.AddRenderRequest(size);
                }
            }

            // The Contains check keeps a joined request from being queued twice.
            if (!renderRequests.Contains(request))
                renderRequests.Enqueue(request);
        }

        /// <summary>
        /// A request moves through Idle → Requested → Processing → Complete or Error. It holds one
        /// sub-request per size and runs them one after another in list order. The manager drives
        /// it with Start, then Update until Complete, then Finish, then SendCallback.
        /// </summary>
        class RenderPortraitRequest
        {
            public enum RequestState
            {
                Idle,
                Requested,
                Processing,
                Error,
                Complete
            }

            RenderPortraitRequest.RequestState state;
            public RenderPortraitRequest.RequestState State => state;

            /// <summary>
            /// complete means the texture holds final pixels; error is set by the failure callback.
            /// </summary>
            class RenderRequest
            {
                public PortraitSizes size;
                public IEnumerator renderProcess;
                public Texture2D texture;
                public string error;
                public bool complete;
            }

            List<RenderRequest> requests = new List<RenderRequest>();

            /// <summary>
            /// The Name is the cache key in renderResults, and "INVALID" is returned when settings
            /// is null.
            /// </summary>
            public string Name
            {
                get
                {
                    return settings == null ? "INVALID" : settings.Description.Id;
                }
            }

            PortraitSettings settings;
            Action<RenderedPortraitResult> loaded;
            Action<string> failed;

            PortraitManager pManager;

            /// <summary>
            /// This is the sub-request being rendered, and the lambdas created in RequestNext read
            /// this field when they run.
            /// </summary>
            RenderRequest current = null;

            /// <summary>
            /// Finish builds this result and SendCallback delivers it, so Finish must run first.
            /// </summary>
            RenderedPortraitResult renderedResult;

            public RenderPortraitRequest(PortraitSettings settings, PortraitManager pManager, Action<RenderedPortraitResult> loaded, Action<string> failed)
            {
                this.settings = settings;
                this.pManager = pManager;
                this.loaded = loaded;
                this.failed = failed;
                this.state = RequestState.Idle;
            }

            /// <summary>
            /// The target texture is allocated when the size is queued, not when it renders, and
            /// repeated sizes are ignored.
            /// </summary>
            public void AddRenderRequest(PortraitSizes size)
            {
                if (ContainsRenderRequestOfSize(size) == false)
                {
                    requests.Add(new RenderRequest() { size = size, texture = CreateTexture(size, settings.Description.Name) });
                }
            }

            /// <summary>
            /// Seeded results are marked complete, so RequestNext skips them while Finish still
            /// includes them in the result.
            /// </summary>
            public void AddRenderResult(PortraitSizes size, Texture2D result)
            {
                requests.Add(new RenderRequest() { size = size, texture = result, complete = true });
            }

            public void AddCallBackPair(Action<RenderedPortraitResult> loaded, Action<string> failed)
            {
                this.loaded += loaded;
                this.failed += failed;
            }

            /// <summary>
            /// Start does nothing unless the request is Idle. An empty request completes and calls
            /// back immediately. Otherwise, Update selects the first sub-request and takes its
            /// first render step in the same call.
            /// </summary>
            public void Start()
            {
                if (state == RequestState.Idle)
                {
                    if (requests.Count <= 0)
                    {
                        state = RequestState.Complete;
                        this.Finish();
                        this.SendCallback();
                        return;
                    }

                    state = RequestState.Requested;
                    Update();
                }
            }

            /// <summary>
            /// On Error, the failure callbacks receive the joined messages and null is returned. On
            /// Complete, a result holding every sub-request's texture, including seeded ones, is
            /// built. Any other state resets to Idle and returns null.
            /// </summary>
            public RenderedPortraitResult Finish()
            {
                renderedResult = null;
                if (state == RequestState.Error)
                {
                    // For example, two errors "a" and "b" give the header followed by "\na\nb".
                    if (failed != null)
                        failed("Portrait Render encountered errors:\n" + string.Join("\n", requests.FindAll(x => !string.IsNullOrEmpty(x.error)).ConvertAll(x => x.error).ToArray()));
                    return renderedResult;
                }
                else if (state == RequestState.Complete)
                {
                    renderedResult = new RenderedPortraitResult();
                    renderedResult.settings = settings;

                    foreach (var r in requests)
                    {
                        renderedResult.results.Add(r.size, r.texture);
                    }

                    return renderedResult;
                }

                state = RequestState.Idle;
                return renderedResult;
            }

            /// <summary>
            /// Only a Complete request calls loaded, and it passes the result that Finish built.
            /// </summary>
            public void SendCallback()
            {
                if (state == RequestState.Complete)
                {
                    if (loaded != null)
                        loaded(renderedResult);
                }
            }

            /// <summary>
            /// The method reports Complete for both Complete and Error, so the manager calls
            /// Finish, which tells the two apart. Requested and finished Processing steps recurse
            /// so the next state is handled in the same call.
            /// </summary>
            public RequestState Update()
            {
                switch (state)
                {
                    case RequestState.Idle:
                        break;
                    case RequestState.Requested:
                        // Select next request, if there is no next request go to complete
                        if (RequestNext())
                        {
                            state = RequestState.Processing;
                        }
                        else
                        {
                            state = RequestState.Complete;
                        }
                        return Update();
                    case RequestState.Processing:
                        // There should always be a current render request at this point

                        if (current == null)
                        {
                            Debug.LogError("Request state is " + state + " but current render request is null!");
                            state = RequestState.Error;
                            // The internal state stays Error while Complete is reported, so Finish
                            // routes to the failure callbacks.
                            return RequestState.Complete;
                        }

                        // renderProcess is null when RequestRenderPortrait rejected the render
                        // because the camera or the target was missing.
                        if (current.renderProcess == null)
                        {
                            Debug.LogError("Request state is " + state + " but renderPress is null!");
                            state = RequestState.Error;
                            return RequestState.Complete;
                        }

                        // Update current request
                        if (current.renderProcess.MoveNext())
                        {
                            return RequestState.Processing;
                        }
                        else
                        {
                            current = null;

                            // If there is no next request, the whole request is complete.
                            if (!RequestNext())
                            {
                                state = RequestState.Complete;
                            }
                        }

                        // If RequestNext picked another sub-request, state is still Processing and
                        // the recursive call takes its first step in this same frame.
                        return Update();
                    // No Break required
                    case RequestState.Error:
                    // No Break requried
                    case RequestState.Complete:
                        return RequestState.Complete;
                }
                
                return RequestState.Idle;
            }

            /// <summary>
            /// A new sub-request is chosen only when none is in progress: the first one in list
            /// order that is neither complete nor failed. Choosing it calls RequestRenderPortrait
            /// at once, which poses the rig for that size.
            /// </summary>
            bool RequestNext()
            {
                if (current == null)
                {
                    current = requests.Find(x => !x.complete && string.IsNullOrEmpty(x.error));
                    if (current != null)
                    {
                        current.renderProcess = this.pManager.RequestRenderPortrait(settings, current.size, current.texture, () => { current.complete = true; }, (string error) => { current.error = error; state = RequestState.Error; });
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// The texture is s×s ARGB32 without mipmaps, and its name ends in "_Texture2D 128x128"
            /// for SMALL.
            /// </summary>
            Texture2D CreateTexture(PortraitSizes size, string name)
            {
                const TextureFormat format = TextureFormat.ARGB32;
                int s = (int)size;
                Texture2D t2d = new Texture2D(s, s, format, false, false);

                t2d.name = name + "_Texture2D " + s + "x" + s;

                return t2d;
            }

            public bool ContainsRenderRequestOfSize(PortraitSizes size)
            {
                return requests.Find(x => x.size == size) != null;
            }
        }

        /// <summary>
        /// Requests run first in, first out, one at a time through activeRequest.
        /// </summary>
        Queue<RenderPortraitRequest> renderRequests = new Queue<RenderPortraitRequest>();

        #region IDICTIONARY

        /// <summary>
        /// Every dictionary member forwards to renderResults, whose keys are
        /// settings.Description.Id values.
        /// </summary>
        public ICollection<string> Keys => renderResults.Keys;

        public ICollection<RenderedPortraitResult> Values =>
            renderResults.Values;

        public int Count => renderResults.Count;
        public bool IsReadOnly => ((ICollection<KeyValuePair<string, RenderedPortraitResult>>) renderResults).IsReadOnly;

        public RenderedPortraitResult this[string key]
        {
            get { return renderResults[key]; }
            set { renderResults[key] = value; }
        }

        public void Add(string key, RenderedPortraitResult value)
        {
            renderResults.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return renderResults.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return renderResults.Remove(key);
        }

        public bool TryGetValue(string key, out RenderedPortraitResult value)
        {
            return renderResults.TryGetValue(key, out value);
        }

        public void Add(KeyValuePair<string, RenderedPortraitResult> item)
        {
            ((IDictionary<string, RenderedPortraitResult>) renderResults).Add(item);
        }

        /// <summary>
        /// The cached textures are destroyed only in play mode; in the editor the entries are just
        /// forgotten.
        /// </summary>
        public void Clear()
        {
            foreach(var r in renderResults.Values)
            {
                foreach(var t in r.results.Values)
                {
                    if (Application.isPlaying)
                        DestroyImmediate(t);
                }
            }
            renderResults.Clear();
        }

        /// <summary>
        /// The LARGE texture of every cached result is destroyed and its entry cleared, and
        /// Resources.UnloadUnusedAssets then frees unreferenced assets.
        /// </summary>
        public void ClearLargePortraits()
        {
            foreach (var result in renderResults.Values)
            {
                DestroyImmediate(result[PortraitSizes.LARGE]);
                result.ClearSize(PortraitSizes.LARGE);
            }

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// For each setting whose Id is cached, all of its textures are destroyed and the entry
        /// removed; Ids that are not cached are ignored.
        /// </summary>
        public void ClearPortraits(IEnumerable<PortraitSettings> settings)
        {
            foreach (PortraitSettings setting in settings)
            {
                RenderedPortraitResult result;
                if (renderResults.TryGetValue(setting.Description.Id, out result))
                {
                    foreach (Texture2D texture in result.results.Values)
                    {
                        DestroyImmediate(texture);
                    }
                    renderResults.Remove(setting.Description.Id);
                }
            }
        }

        public bool Contains(KeyValuePair<string, RenderedPortraitResult> item)
        {
            return ((ICollection<KeyValuePair<string, RenderedPortraitResult>>) renderResults).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, RenderedPortraitResult>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, RenderedPortraitResult>>) renderResults).CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, RenderedPortraitResult> item)
        {
            return ((ICollection<KeyValuePair<string, RenderedPortraitResult>>) renderResults).Remove(item);
        }

        public IEnumerator<KeyValuePair<string, RenderedPortraitResult>> GetEnumerator()
        {
            return renderResults.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => renderResults.GetEnumerator();

        Dictionary<string,  RenderedPortraitResult> renderResults = new Dictionary<string,  RenderedPortraitResult>();

        #endregion

    }
}
