using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using BattleTech.Data;
using ZENVORIA;
using UnityEngine;
using static Utilities;

namespace BattleTech.Rendering.UrbanWarfare
{
    /// <summary>
    /// Awake and OnDestroy run in the editor too, so material copies made there are also cleaned
    /// up.
    /// </summary>
    [ExecuteInEditMode]
    public class DestructibleUrbanBuilding : MonoBehaviour
    {

        [SerializeField]
        private AudioEventList_collapse collapseSFX = AudioEventList_collapse.collapse_large_fiery;

        private List<GameObject> rubbleObjects = new List<GameObject>();
        private List<BTDecal> decalList = new List<BTDecal>();
        private List<Vector3> decalPositions = new List<Vector3>();
        /// <summary>
        /// Minimum distance between decals. Closer hits get a scorch instead.
        /// </summary>
        private static readonly float decalSpacing = 10.0f;

        #region Building Data

        [SerializeField]
        protected UrbanBuildingType buildingType;

        [SerializeField]
        protected BuildingSize buildingSize;

        [HideInInspector]
        public DestructibleObjectGroup destructibleGroup;

        [HideInInspector]
        public Building parentBuilding;

        [HideInInspector]
        public ObstructionGameLogic obstruction;

        [HideInInspector]
        public HoudiniDestructionType destructionType;

        private IEnumerator activeCoroutine;
        private IEnumerator activeRubbleCoroutine;

        [HideInInspector]
        public DestructionStatus destructionStatus;

        private Renderer[] collapseRenderers;

        private Collider[] buildingColliders;

        public UrbanBuildingType BuildingType => buildingType;
        public BuildingSize BuildingSize => buildingSize;

        private static CombatGameState _combat;
        private static CombatGameState Combat
        {
            get
            {
                // A missing combat is never cached, so the lookup is tried again on each access
                // until one exists.
                if (_combat == null && LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame != null)
                {
                    _combat = UnityGameInstance.BattleTechGame.Combat;
                }

                return _combat;
            }
        }

        public static void ClearStaticData()
        {
            // The combat stays cached across buildings until this is called.
            _combat = null;
        }

        #endregion

        #region Destruction VFX

        public GameObject buildingWholeGameObject;

        public GameObject buildingCollapseGameObject;

        public GameObject buildingColliderGameObject;

        public ParticleSystem collapseVFX;
        private ParticleSystem coverParticles;

        private static MaterialPropertyBlock mpb;

        /// <summary>
        /// Dictionary to track the materials before we change them, used for resetting to defaults
        /// </summary>
        private Dictionary<Renderer, Material[]> rendererDictionary;

        /// <summary>
        /// Dictionary to track the original materials vs the "wipemask" instanced materials
        /// </summary>
        private Dictionary<Material, Material> materialDictionary;

        [HideInInspector]
        public bool publishedInEditor;

        #endregion

        #region Wipe

        private MeshCollider cachedCollider;
        private Renderer[] particleRenderers;

        [HideInInspector]
        public Renderer[] maskRenderers;

        [HideInInspector]
        public GameObject maskParticlesPrefab;
        [HideInInspector]
        public ParticleSystem maskParticles;

        [HideInInspector]
        public float wipeDuration = -1.0f;

        [Range(0f, 0.9999f), HideInInspector]
        public float shadowFadeStart;
        [Range(0.0001f, 1f), HideInInspector]
        public float shadowFadeEnd = 1f;

        /// <summary>
        /// MaskParticles need to be not on fire by now, but they continue to be occluded
        /// so the shader doesn't discard them. Because of this we have this optimization where
        /// when the building is destroyed, we add the renderers from the particle system to this
        /// static list, and if they exist the shader will still check this list to see if it should be
        /// discarded. And when a building resets, it will add it's particle system renderers back into
        /// the list like they weren't there to begin with.
        /// </summary>
        [HideInInspector]
        public static List<Renderer> WipeList;

        #endregion

        #region VAT

        [HideInInspector]
        public Texture2D texPosition;
        [HideInInspector]
        public Texture2D texRotation;
        [HideInInspector]
        public int fps = 30;
        [HideInInspector]
        public TextAsset VATBoundsData;

        private float boundingMin;
        private float boundingMax;

        private float boundingMin1;
        private float boundingMax1;

        private static class Uniforms
        {
            internal static readonly int _Bounds = Shader.PropertyToID("_Bounds");
            internal static readonly int _PosTex = Shader.PropertyToID("_PosTex");
            internal static readonly int _RotTex = Shader.PropertyToID("_RotTex");
            internal static readonly int _FrameUV = Shader.PropertyToID("_FrameUV");
            internal static readonly int _FlickerUV = Shader.PropertyToID("_FlickerUV");
            internal static readonly int _StippleAlpha = Shader.PropertyToID("_StippleAlpha");

        }

        #endregion

        #region Setup

        public void SetBuildingType(UrbanBuildingType type)
        {
            buildingType = type;
        }

        public void SetBuildingSize(BuildingSize size)
        {
            buildingSize = size;
        }

        public void SetCollapseSFX(AudioEventList_collapse sfx)
        {
            collapseSFX = sfx;
        }

        private void Awake()
        {
            // don't want these on by default.
            if (collapseVFX != null)
            {
                // This stays off until SetupRenderers picks it up as coverParticles and a play
                // method activates it.
                collapseVFX.gameObject.SetActive(false);
            }

        }

        private void OnDestroy()
        {
            if (rendererDictionary != null)
            {
                rendererDictionary.Clear();
            }

            if (materialDictionary != null)
            {
                foreach (var kvPair in materialDictionary)
                {
                    // Only the copies this component created are destroyed. The renderer
                    // dictionary holds the original materials, so it is only cleared.
                    // DestroyImmediate is used because this also runs in edit mode.
                    DestroyImmediate(kvPair.Value);
                }

                materialDictionary.Clear();
            }
        }

        #endregion

        private bool CheckDecalProximity(Vector3 position)
        {
            // Returns true when no earlier decal lies within decalSpacing of this point.
            if (decalPositions.Count == 0)
            {
                return true;
            }

            for (int i = 0; i < decalPositions.Count; i++)
            {
                if (Vector3.Distance(position, decalPositions[i]) < decalSpacing)
                {
                    return false;
                }
            }

            return true;
        }

        private void SpawnDecal(Vector3 position, Vector3 direction)
        {
            // The scale falls between 6.5 and 9.75.
            float scaleFactor = UnityEngine.Random.Range(10f, 15f) * .65f;

            Quaternion rotation = Quaternion.LookRotation(direction);

            var decalObject = Instantiate(Resources.Load<GameObject>("Decals/DestructionDecal"));
            decalObject.transform.SetParent(this.transform);
            decalObject.transform.position = position;
            decalObject.transform.rotation = rotation;
            decalObject.transform.localScale = Vector3.one * scaleFactor;
            // Setting up last makes the decal's up axis the surface normal. It then gets a random
            // spin around world up.
            decalObject.transform.up = direction;
            decalObject.transform.Rotate(Vector3.up, UnityEngine.Random.Range(0, 360),Space.World);

            decalList.Add(decalObject.GetComponent<BTDecal>());
            decalPositions.Add(position);
        }

        public void RemoveDecals()
        {
            for (int i = 0; i < decalList.Count; i++)
            {
                // Needs Combat whenever decals exist. The pooled cover effect is placed at each
                // decal.
                var FX = Combat.DataManager.PooledInstantiate("vfxPrfPrtl_buildingHit_decalCover", BattleTechResourceType.Prefab);
                if (FX != null)
                {
                    FX.transform.position = decalList[i].transform.position;

                    ParticleSystem ps = FX.GetComponent<ParticleSystem>();
                    // A pooled system may still be running, so it is stopped and cleared before it
                    // is replayed.
                    ps.Stop(true);
                    ps.Clear(true);
                    ps.Play(true);

                    AutoPoolObject apo = FX.GetComponent<AutoPoolObject>();

                    if (apo == null)
                    {
                        apo = FX.AddComponent<AutoPoolObject>();
                    }
                    apo.Init(Combat.DataManager, "vfxPrfPrtl_buildingHit_decalCover", ps);
                }

                decalList[i].gameObject.SetActive(false);
                // This destroys the BTDecal component. The game object itself is only deactivated.
                Destroy(decalList[i]);
            }

            decalList.Clear();
        }


        public void TakeDamage(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, Vector3 hitDirection, float totalDamage)
        {
            // Stepping 100 units back along the shot and casting up to 500 units starts the ray
            // outside the collider. Collider.Raycast tests only this one collider.
            Vector3 hitPos = hitInfo.hitPositions[hitIndex] - (hitDirection.normalized * 100f);
            Collider buildingCollider = GetComponentInChildren<Collider>();
            if (buildingCollider != null)
            {
                RaycastHit hit;
                Ray ray = new Ray(hitPos, hitDirection);
                if (buildingCollider.Raycast(ray, out hit, 500f))
                {
                    if (CheckDecalProximity(hit.point))
                    {
                        SpawnDecal(hit.point, hit.normal);
                    }
                    else
                    {
                        //add scorches instead;
                        float offsetScale = UnityEngine.Random.Range(10f, 25f);
                        FootstepManager.Instance.AddScorch(hit.point, hit.normal, new Vector3(offsetScale, offsetScale, offsetScale), false);
                    }

                    AudioEventManager.SpawnAudioEmitter<AudioEventList_breakable>(AudioEventList_breakable.breakable_building_damage, hit.point, false);
                }
            }
        }

        /// <summary>
        /// if we have combat state, send combat->DataManager.. if not, just go with null?
        /// </summary>
        /// <returns></returns>
        public DataManager GetDataManager()
        {
            if(LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame.Combat != null)
            {
                return Combat.DataManager;
            }
            else
            {
                return null;
            }

        }

        #region Starting Destruction

        private void PlayWipe()
        {
            // Any earlier collapse and rubble routines are stopped first, so that two routines
            // never write the same renderers.
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }

            if (activeRubbleCoroutine != null)
            {
                StopCoroutine(activeRubbleCoroutine);
                activeRubbleCoroutine = null;
            }

            // This must run before the routine starts, because SetupRenderers fills
            // collapseRenderers, which the routine indexes.
            EnableWipe();

            if (coverParticles != null)
            {
                coverParticles.gameObject.SetActive(true);
                coverParticles.Play();
            }

            activeCoroutine = WaitForWipeEnd();
            StartCoroutine(activeCoroutine);
        }

        private void EnableWipe()
        {
            destructionStatus = DestructionStatus.Playing;
            SetupRenderers();
            EnableCollapsedBuilding(true);

            // WipeList is static and shared by all buildings, and it is created on first use.
            if (WipeList == null)
            {
                WipeList = new List<Renderer>();
            }

            if (particleRenderers != null && particleRenderers.Length > 0)
            {
                for (int i = 0; i < particleRenderers.Length; i++)
                {
                    WipeList.Add(particleRenderers[i]);
                }
            }

            if (maskRenderers != null && maskRenderers.Length > 0)
            {
                for (int i = 0; i < maskRenderers.Length; i++)
                {
                    WipeList.Add(maskRenderers[i]);
                }
            }
        }

        private void DisableWipe()
        {
            // if we never had our renderers set up, we never
            // custom-spawned in the building, so just return
            if (collapseRenderers == null)
            {
                return;
            }

            foreach (Renderer r in collapseRenderers)
            {
                // might not contain the renderer if the user is swapping materials in the editor at runtime
                // because the materials are tracked and handled on DieDestructibleVert so don't error here
                if (rendererDictionary.ContainsKey(r))
                {
                    // This restores the array captured before any material was swapped.
                    r.sharedMaterials = rendererDictionary[r];
                }
            }

            if (particleRenderers != null && particleRenderers.Length > 0)
            {
                for (int i = 0; i < particleRenderers.Length; i++)
                {
                    while (WipeList.Contains(particleRenderers[i]))
                    {
                        WipeList.Remove(particleRenderers[i]);
                    }
                }
            }

            if (maskRenderers != null && maskRenderers.Length > 0)
            {
                for (int i = 0; i < maskRenderers.Length; i++)
                {
                    while (WipeList.Contains(maskRenderers[i]))
                    {
                        WipeList.Remove(maskRenderers[i]);
                    }
                }
            }
        }

        #endregion

        #region Destruction Runtime

        private IEnumerator WaitForWipeEnd()
        {
            // This creates the static block if needed, because the loop below uses it directly.
            ClearPropertyBlock();
            ToggleColliders(false);
            DestroyFlimsiesNearBuilding();
            bool reset = true;

            // This takes the vertical union of all collapse renderer bounds in world space. It
            // needs at least one collapse renderer.
            float top = collapseRenderers[0].bounds.center.y + collapseRenderers[0].bounds.extents.y;
            float bottom = collapseRenderers[0].bounds.center.y - collapseRenderers[0].bounds.extents.y;
            for (int i = 1; i < collapseRenderers.Length; i++)
            {
                top = Mathf.Max(top, collapseRenderers[i].bounds.center.y + collapseRenderers[i].bounds.extents.y);
                bottom = Mathf.Min(bottom, collapseRenderers[i].bounds.center.y - collapseRenderers[i].bounds.extents.y);
            }
            // The collapse root is the whole building's x/z at the lowest renderer bound.
            Vector3 buildingRoot = new Vector3(buildingWholeGameObject.transform.position.x, bottom, buildingWholeGameObject.transform.position.z);
            float[] footpritArray = new float[] {
                    destructibleGroup.footprint.x,
                    destructibleGroup.footprint.y,
                    destructibleGroup.footprint.z
            };
            // The flimsy force scales with the largest footprint axis. A footprint of (10, 5, 20)
            // gives 20 times the base force.
            float flimsyCollapseForce = DestructibleObjectGroup.setFlimsyExplodeBaseForce * Mathf.Max(footpritArray); 

            float currentTime = 0;
            // A wipeDuration below zero, the default -1, means the wipe lasts as long as the mask
            // particle system's main duration.
            float totalTime = wipeDuration < 0 ? maskParticles.main.duration : wipeDuration;


            // This point is used as the rubble spawn point. It is the collider mesh centre in
            // world x/z, dropped to the building's own height.
            Vector3 soundPosition = cachedCollider == null ? transform.position : transform.TransformPoint(cachedCollider.sharedMesh.bounds.center);
            soundPosition.y = transform.position.y;


            SpawnGenericRubble(buildingSize, soundPosition, totalTime);

            while (currentTime < totalTime)
            {
                if (maskParticles != null)
                {
                    // The mask particles are stepped by hand in time with the wipe. Restart is
                    // true only on the first frame, so the system starts from zero and then
                    // advances by deltaTime each frame.
                    maskParticles.Simulate(Time.deltaTime, true, reset);
                }

                // Normalized time is remapped so that the clip height stays at the top until
                // shadowFadeStart and reaches the bottom at shadowFadeEnd. Start must stay below
                // end. With start 0.2, end 0.8, t 0.5, top 30 and bottom 0, the value is 0.5 and
                // the clip height is 14.5.
                float currentWorldSpace = Mathf.Clamp01(Remap(currentTime / totalTime, shadowFadeStart, shadowFadeEnd, 0, 1));
                // Ending one unit below the lowest renderer bound puts the clip height under every
                // collapse renderer by the last frame.
                currentWorldSpace = Mathf.Lerp(top, bottom - 1f, currentWorldSpace);
                destructibleGroup.DestroyFlimsiesAboveCollapse(buildingRoot, currentWorldSpace, flimsyCollapseForce);

                foreach (Renderer r in collapseRenderers)
                {
                    // mpb is one static block shared by every building. It is read back from each
                    // renderer before _ObjectTop is set, so any other values already on that
                    // renderer are kept.
                    r.GetPropertyBlock(mpb);
                    mpb.SetFloat("_ObjectTop", currentWorldSpace);
                    r.SetPropertyBlock(mpb);
                }

                reset = false;
                currentTime += Time.deltaTime;

                yield return null;
            }
            
            // Cleanup order after the wipe: hide the collapse renderers, put back the original
            // materials and WipeList entries, then apply an empty block to drop the _ObjectTop
            // override.
            HideCollapsedBuilding();

            DisableWipe();
            mpb.Clear();

            foreach (Renderer r in collapseRenderers)
            {
                r.SetPropertyBlock(mpb);
            }

            activeCoroutine = null;
            destructionStatus = DestructionStatus.Complete;
        }

        private void PlayVAT()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
            }

            if (activeRubbleCoroutine != null)
            {
                StopCoroutine(activeRubbleCoroutine);
            }

            activeCoroutine = null;
            activeRubbleCoroutine = null;

            // Decals are cleared only for VAT. The wipe keeps them on the collapsing model.
            RemoveDecals();

            EnableVAT();

            if (coverParticles != null)
            {
                coverParticles.gameObject.SetActive(true);
                coverParticles.Play();
            }

            // This comes after EnableVAT so that collapseRenderers is already filled. It
            // reactivates renderers whose objects may be inactive.
            foreach (Renderer r in collapseRenderers)
            {
                r.gameObject.SetActive(true);
            }

            activeCoroutine = WaitForVATEnd();
            StartCoroutine(activeCoroutine);
        }

        private void EnableVAT()
        {
            destructionStatus = DestructionStatus.Playing;
            SetupRenderers();
            EnableCollapsedBuilding(true);
        }

        private void DisableVAT()
        {
            // This must come before the null check so the static block exists. Applying the empty
            // block removes every VAT override.
            ClearPropertyBlock();

            if (collapseRenderers == null)
            {
                return;
            }

            foreach (Renderer r in collapseRenderers)
            {
                r.SetPropertyBlock(mpb);

                // might not contain the renderer if the user is swapping materials in the editor at runtime
                // because the materials are tracked and handled on DieDestructibleVert so don't error here
                if (rendererDictionary.ContainsKey(r))
                {
                    r.sharedMaterials = rendererDictionary[r];
                }
            }

        }

        /// <summary>
        /// Normally we'd place this in specific gameDataProperties for each scriptable object. But lets keep edits to a minimum only for tuning.
        /// String-based VAT endtime goes here.
        /// </summary>
        /// <returns></returns>
        public float Length
        {
            get
            {
                if (texPosition == null)
                {
                    return -1;
                }

                // Length is the number of rows divided by fps. For example, 90 rows at 30 fps
                // gives 3 seconds. It is -1 without a position texture.
                return texPosition.height / (float)fps;
            }
        }

        private IEnumerator WaitForVATEnd()
        {
            ToggleColliders(false);
            DestroyFlimsiesNearBuilding();

            float currentTime = 0;

            float totalTime = (float)Length;
            // One texture row in UV. Frame UV counts down from 1 and never goes below this. With
            // 90 rows it is about 0.0111.
            float minFrame = 1 / (float)texPosition.height;
            float flickerTime = 1.0f;
            float fadeOutTime = 2.0f;

            Vector3 soundPosition = cachedCollider == null ? transform.position : transform.TransformPoint(cachedCollider.sharedMesh.bounds.center);
            soundPosition.y = transform.position.y;


            SpawnGenericRubble(buildingSize, soundPosition, totalTime);
            float top = collapseRenderers[0].bounds.center.y + collapseRenderers[0].bounds.extents.y;
            float bottom = collapseRenderers[0].bounds.center.y - collapseRenderers[0].bounds.extents.y;
            for (int i = 1; i < collapseRenderers.Length; i++)
            {
                top = Mathf.Max(top, collapseRenderers[i].bounds.center.y + collapseRenderers[i].bounds.extents.y);
                bottom = Mathf.Min(bottom, collapseRenderers[i].bounds.center.y - collapseRenderers[i].bounds.extents.y);
            }
            Vector3 buildingRoot = new Vector3(buildingWholeGameObject.transform.position.x, bottom, buildingWholeGameObject.transform.position.z);
            float[] footpritArray = new float[] {
                    destructibleGroup.footprint.x,
                    destructibleGroup.footprint.y,
                    destructibleGroup.footprint.z
            };
            float flimsyCollapseForce = DestructibleObjectGroup.setFlimsyExplodeBaseForce * Mathf.Max(footpritArray); 


            while (currentTime < totalTime)
            {
                float frameUV = currentTime / totalTime;

                // Flickering should only take place in the first second or so, after that there is plenty of smoke and fire to hide the edges
                float flickerFrameUV = currentTime / flickerTime;

                // Frame UV runs from 1 down to one row over the animation. Flicker UV rises by 1
                // per second and is not clamped.
                SetMaterialPropertyBlock(Mathf.Max(minFrame, 1f - frameUV), flickerFrameUV, 1);
               
                foreach (Renderer r in collapseRenderers)
                {
                    r.SetPropertyBlock(mpb);
                }

                // A fixed height is passed every frame, unlike the wipe, which passes a moving
                // clip height.
                float currentWorldSpace = -1000f;

                destructibleGroup.DestroyFlimsiesAboveCollapse(buildingRoot, currentWorldSpace, flimsyCollapseForce);

                currentTime += Time.deltaTime;
                yield return null;
            }

            // This holds the last frame at full alpha, then fades the stipple alpha from 1 to 0
            // over fadeOutTime. At 0.5 seconds the alpha is 0.75.
            SetMaterialPropertyBlock(minFrame, 1f, 1f);
            
            foreach (Renderer r in collapseRenderers)
            {
                r.SetPropertyBlock(mpb);
            }

            currentTime = 0;
            while (currentTime < fadeOutTime)
            {
                float length = currentTime / fadeOutTime;

                SetMaterialPropertyBlock(minFrame, 1f, 1f - length);

                foreach (Renderer r in collapseRenderers)
                {
                    r.SetPropertyBlock(mpb);
                }

                currentTime += Time.deltaTime;
                yield return null;
            }

            // This writes zero alpha before disabling the renderers, so the fade ends at exactly
            // zero.
            SetMaterialPropertyBlock(minFrame, 1f, 0f);

            foreach (Renderer r in collapseRenderers)
            {
                r.SetPropertyBlock(mpb);
                r.enabled = false;
            }

            activeCoroutine = null;
            destructionStatus = DestructionStatus.Complete;
        }

        /// <summary>
        /// 
        /// Use this function instead of PlayWipe() or PlayVAT().
        /// It will run the corresponding wipe or VAT animation, and also destroy nearby flimsies based on parameters in DestructibleObjectUrban prefab.
        /// </summary>
        public void PlayDestruction()
        {
            // This is read before the play methods because their routines use it for the rubble
            // point. buildingColliderGameObject must be set.
            cachedCollider = buildingColliderGameObject.GetComponent<MeshCollider>();
            PlayCameraShake();
            switch (destructionType)
            {
                case HoudiniDestructionType.Wipe:
                    {
                        PlayWipe();
                        break;
                    }
                case HoudiniDestructionType.VAT:
                    {
                        PlayVAT();
                        break;
                    }
                default:
                    {
                        Debug.LogError(gameObject.name + " had an unknown destruction type! " + destructionType.ToString());
                        break;
                    }
            }

            PlayDestructionAudio();

            //if we do not have a combat reference for some reason, prefab does not attempt to destroy stuff around itself
            if (Combat != null)
            {
                DestroyFlimsysNearby(Combat.Constants, cachedCollider);
            }
        }

        private void DestroyFlimsysNearby(CombatGameConstants constants, MeshCollider collider)
        {
            // A speed of zero or less turns the shockwave off. Without this return the clamp below
            // would raise it to 30.
            if (constants.VFXNames.UrbanBuildingPropDestructionShockwaveSpeed <= 0)
            {
                return;
            }

            float setHeightOfOverlapSphereToNoticeFlimsies = 8f;

            if (collider == null)
            {
                Debug.LogWarning(string.Format("{0} does not have a mesh collider", name));
                return;
            }
            //calc bounds of collider
            var customColliderBounds = collider.sharedMesh.bounds;

            //prep vars from constants
            float shockwaveSpeed = Mathf.Clamp(constants.VFXNames.UrbanBuildingPropDestructionShockwaveSpeed, 30, 100);
            // The constants are clamped: speed to 30–100, delay to 0–5 seconds, building radius
            // scale to 1–2, utility starting radius to 0–100, and utility total radius to between
            // the starting radius and 100.
            float shockwaveDelayFromSpawn = Mathf.Clamp(constants.VFXNames.UrbanBuildingPropDestructionDelay, 0, 5);
            float adjustedRadius, overlapSphereRadiusWorld;

            // This flattens the bounds to their bottom face so that extents.y becomes zero. The
            // radius below then measures only the horizontal half-diagonal. With half-extents of
            // 10 and 15 it is about 18.03, and with a scale of 1.5 the total radius is about 27.0.
            customColliderBounds.SetMinMax(customColliderBounds.min, new Vector3(customColliderBounds.max.x, customColliderBounds.min.y, customColliderBounds.max.z));

            //if special condition utility switch to utility range
            if (BuildingType == UrbanBuildingType.Utility)
            {
                //get default radii from const
                adjustedRadius = Mathf.Clamp(constants.VFXNames.UrbanUtilityPropDestructionStartingRadius, 0, 100);
                overlapSphereRadiusWorld = Mathf.Clamp(constants.VFXNames.UrbanUtilityPropDestructionTotalRadius, adjustedRadius, 100);
                setHeightOfOverlapSphereToNoticeFlimsies = overlapSphereRadiusWorld;
            }
            //continue with building formulas
            else
            {
                // A radius scale of zero or less turns the shockwave off for non-utility
                // buildings.
                if (constants.VFXNames.UrbanBuildingPropDestructionRadiusScale <= 0)
                {
                    return;
                }

                //adjust by scale if buildings
                adjustedRadius = customColliderBounds.extents.magnitude;
                overlapSphereRadiusWorld = adjustedRadius * Mathf.Clamp(constants.VFXNames.UrbanBuildingPropDestructionRadiusScale, 1, 2);
            }

            //make sure player can not fool the check by scaling flimsy + aligning it to building center
            Vector3 overlapSphereCenter = collider.transform.TransformPoint(collider.sharedMesh.bounds.center);
            overlapSphereCenter.y = transform.position.y;

            StartCoroutine(DestroyFlimsysInRadius
            (
                overlapSphereCenter,
                shockwaveSpeed,
                shockwaveDelayFromSpawn,
                adjustedRadius,
                overlapSphereRadiusWorld,
                setHeightOfOverlapSphereToNoticeFlimsies,
                LayerMask.NameToLayer("VFXPhysics")
            ));
        }

        public IEnumerator DestroyFlimsysInRadius(Vector3 pos, float shockWaveSpeed, float delay, float startingRadius, float radius, float height, int layerMask)
        {
            Collider[] connectedColliders = Physics.OverlapSphere(pos, radius, 1 << layerMask, QueryTriggerInteraction.Ignore);

            List<FlimsyDistance> flimsys = new List<FlimsyDistance>();

            for (int i = 0; i < connectedColliders.Length; i++)
            {
                // Only colliders within the given vertical distance of the centre count. That is 8
                // units for buildings and the full total radius for utilities.
                if (Mathf.Abs((connectedColliders[i].gameObject.transform.position - pos).y) < height)
                {
                    DestructibleUrbanFlimsy flimsy = connectedColliders[i].gameObject.GetComponent<DestructibleUrbanFlimsy>();
                    if (flimsy != null)
                    {
                        // Squared distance avoids a square root. It is compared only against the
                        // squared front.
                        float sqrDistance = (pos - flimsy.thisTransform.position).sqrMagnitude;
                        flimsys.Add(new FlimsyDistance() { Distance = sqrDistance, Flimsy = flimsy });
                    }
                }
            }

            // The loop below stops at the first flimsy outside the front and waits a frame, so the
            // list must run nearest first, by the ordering FlimsyDistance defines.
            flimsys.Sort();

            int currentFlimsy = 0;

            float currentShockWaveDistance = startingRadius * startingRadius;
            // Distances in the list are squared, so the speed is squared too and the squared front
            // grows by speed² per second. With a start radius of 10 and speed 30, the front starts
            // at 100 and reaches 1000 after one second, a radius of about 31.6.
            shockWaveSpeed *= shockWaveSpeed;

            //Wait before destroying flimsies
            yield return new WaitForSeconds(delay);

            //Destroy the flimsies in their walls
            while (currentFlimsy < flimsys.Count)
            {
                // Every flimsy already inside the front is destroyed in the same frame. The front
                // grows and the routine yields only when the next one is still outside. The loop
                // ends once the farthest flimsy collected by the overlap sphere is reached.
                if (flimsys[currentFlimsy].Distance < currentShockWaveDistance)
                {
                    flimsys[currentFlimsy++].Flimsy.PlayDestruction();
                }
                else
                {
                    currentShockWaveDistance += shockWaveSpeed * Time.deltaTime;
                    yield return null;
                }
            }

            yield break;
        }

        /// <summary>
        /// We play a small camera shake when a building spawns in its prefab, or falls.
        /// </summary>
        private void PlayCameraShake()
        {
            // There is no shake while loading from a save, so that restored destroyed buildings
            // stay quiet.
            if (Combat != null && !Combat.IsLoadingFromSave && CameraControl.Instance != null)
            {
                // The intensity array is indexed by building size, so it needs an entry for every
                // size value.
                float intensity = Combat.Constants.CombatUIConstants.ScreenShakeBuildingDestruction[(int)buildingSize];
                float length = Combat.Constants.CombatUIConstants.ScreenShakeBuildingDestructionLength;

                CameraControl.Instance.AddCameraShake(intensity, length, buildingCollapseGameObject.transform.position);
            }
        }

        /// <summary>
        /// 
        /// On save!
        /// 
        /// Not all destruction is spawned on game load, a bodied mech (not inactive to save a lot of instantiation) would be far harder.
        /// 
        /// So then what do we do with these pre-spawned buildings?
        /// 
        /// The destructibleObject will halt-destruction if pre-spawned, so far there are no animation conflicts ever spawned on load.
        /// 
        /// </summary>
        public void HaltDestruction()
        {
            // This only acts while the collapse is playing. Models, materials and rubble are left
            // as they stand, and only ForceReset undoes those.
            if (destructionStatus == DestructionStatus.Playing)
            {
                if (activeCoroutine != null)
                {
                    StopCoroutine(activeCoroutine);
                }

                if (activeRubbleCoroutine != null)
                {
                    StopCoroutine(activeRubbleCoroutine);
                }

                activeCoroutine = null;
                activeRubbleCoroutine = null;
                destructionStatus = DestructionStatus.NotStarted;
            }
        }

        /// <summary>
        /// When a building is pulled from the instantiator pool, it needs to make a few changes to 
        /// the prefab state immediately, which the full "Destruction" state of any prefab would not
        /// do for a few frames otherwise. This is really only an issue for in editor viewing, but is probably
        /// also useful for testing.
        /// 
        /// Impacted classes
        /// BuildingDestructionPoolable
        /// BuildingDestructionPoolableTester
        /// 
        /// </summary>
        public void ForceReset()
        {
            // The routines are stopped before the materials are restored, so that no routine
            // writes blocks onto the originals afterwards.
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
            }

            if (activeRubbleCoroutine != null)
            {
                StopCoroutine(activeRubbleCoroutine);
            }

            activeCoroutine = null;
            activeRubbleCoroutine = null;

            // undo any active changes
            DisableWipe();
            // Both the wipe and VAT state are undone whatever the destruction type.
            DisableVAT();

            if (coverParticles != null)
            {
                coverParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }

            if (maskParticles != null)
            {
                maskParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }

            HideRubble();

            destructionStatus = DestructionStatus.NotStarted;

            if (collapseRenderers != null)
            {
                foreach (Renderer r in collapseRenderers)
                {
                    // Objects are reactivated before the array is dropped. The next SetupRenderers
                    // gathers the renderers again.
                    r.gameObject.SetActive(true);
                }
            }

            collapseRenderers = null;

            // set the colliders back to their default active state
            ToggleColliders(true);

            // and set the default enabled models
            EnableCollapsedBuilding(false);

        }

        /// <summary>
        /// Plays the chosen collapse sound at the collapsed building, unless the combat is being loaded from a save.
        /// </summary>
        private void PlayDestructionAudio()
        {
            // This checks the game's Combat directly rather than the cached one. It stays silent
            // while loading from a save.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance && UnityGameInstance.BattleTechGame.Combat != null &&
                !UnityGameInstance.BattleTechGame.Combat.IsLoadingFromSave)
            {
                AudioEventManager.SpawnAudioEmitter<AudioEventList_collapse>(
                    collapseSFX, buildingCollapseGameObject.transform.position, true);
            }
        }

        #endregion

        #region Renderer Setup

        /// <summary>
        /// Setup for the wipe mask effect, creates a new "shared" material for this building using the Wipe Mask effect
        /// We do this so that the slightest change to an instanced material doesn't propogate out to all
        /// other wipe mask effects. This way we can control individually. This instancing should not affect (much)
        /// memory or GPU time.
        /// </summary>
        /// <param name="oldMat"></param>
        /// <returns></returns>
        private Material GetWipeMaskMaterial(Material oldMat)
        {
            // One copy is made per source material and per building, and shared by every renderer
            // that used that source. This component owns the copies, and OnDestroy destroys them.
            Material newMat;
            if (!materialDictionary.TryGetValue(oldMat, out newMat))
            {
                newMat = new Material(oldMat);
                newMat.EnableKeyword("_DESTRUCTIONMASK");
                newMat.SetFloat("_StippleAlpha", 1f);

                materialDictionary.Add(oldMat, newMat);
            }

            return newMat;
        }

        /// <summary>
        /// Setup for the VAT destruction effect, creates a new "shared" material for this building using the VAT effect
        /// We do this so that the slightest change to an instances material doesn't propogate out to all
        /// other VAT building destruction effects. This way we can control individually. This instancing should not affect (much)
        /// memory or GPU time.
        /// </summary>
        /// <param name="oldMat"></param>
        /// <returns></returns>
        private Material GetVATDestructionMaterial(Material oldMat)
        {
            // One copy is made per source material and per building, with instancing turned off on
            // the copy.
            Material newMat;
            if (!materialDictionary.TryGetValue(oldMat, out newMat))
            {
                newMat = new Material(oldMat);
                newMat.EnableKeyword("_DESTRUCTIONTEXTURE");
                newMat.EnableKeyword("_STIPPLE_FADE");
                newMat.enableInstancing = false;

                materialDictionary.Add(oldMat, newMat);
            }

            return newMat;
        }

        /// <summary>
        /// For stipple, just enable the stipple feature
        /// </summary>
        /// <param name="oldMat"></param>
        /// <returns></returns>
        private Material GetStippleMaterial(Material oldMat)
        {
            Material newMat;
            if (!materialDictionary.TryGetValue(oldMat, out newMat))
            {
                newMat = new Material(oldMat);
                newMat.EnableKeyword("_STIPPLE_FADE");

                materialDictionary.Add(oldMat, newMat);
            }

            return newMat;
        }

        /// <summary>
        /// Get (and store) all renderers in this object
        /// For the collapse renderers, add any needed maattirs.
        /// </summary>
        private void SetupRenderers()
        {
            // debug stuff, this shouldn't happen anymore in live prefabs
            if (buildingWholeGameObject == null)
            {
                Debug.LogError("Building " + gameObject.name + " did not have the Whole or Collapse versions configured correctly!");
                // Falling back to this object means that EnableCollapsedBuilding toggles the same
                // object twice, and the second call, useCollapse, decides its state.
                buildingWholeGameObject = gameObject;
            }
            if (buildingCollapseGameObject == null)
            {
                Debug.LogError("Building " + gameObject.name + " did not have the Whole or Collapse versions configured correctly!");
                buildingCollapseGameObject = gameObject;
            }

            // get the renderers to apply material chages
            if (collapseRenderers == null)
            {
                collapseRenderers = buildingCollapseGameObject.GetComponentsInChildren<Renderer>(true);
            }

            //populate the dictionaries
            if (rendererDictionary == null)
            {
                rendererDictionary = new Dictionary<Renderer, Material[]>();
            }
            if (materialDictionary == null)
            {
                materialDictionary = new Dictionary<Material, Material>();

            }

            // find the colliders from the object
            if (buildingColliders == null)
            {
                // Colliders are gathered once, and only active ones are found. ToggleColliders
                // deactivates their objects, so this cached array is what lets ForceReset turn
                // them back on.
                buildingColliders = gameObject.GetComponentsInChildren<Collider>();
            }

            foreach (Renderer r in collapseRenderers)
            {
                if (!rendererDictionary.ContainsKey(r))
                {
                    // Only the first capture of a renderer's materials is kept, so a later setup
                    // never records the swapped copies as the originals.
                    rendererDictionary.Add(r, r.sharedMaterials);
                }

                // sharedMaterials returns a copy of the array, so the edited array has to be
                // assigned back below.
                Material[] sharedMaterials = r.sharedMaterials;
                for (int i = 0; i < sharedMaterials.Length; i++)
                {
                    switch (destructionType)
                    {
                        case HoudiniDestructionType.Wipe:
                            {
                                sharedMaterials[i] = GetWipeMaskMaterial(sharedMaterials[i]);
                                break;
                            }
                        case HoudiniDestructionType.VAT:
                            {
                                sharedMaterials[i] = GetVATDestructionMaterial(sharedMaterials[i]);
                                break;
                            }
                    }
                }

                r.sharedMaterials = sharedMaterials;
            }

            // automatically populate the effect objects
            // but really just leave these assigned in the editor
            if (collapseVFX != null)
            {
                coverParticles = collapseVFX;
            }

            // parse on install!
            if(destructionType == HoudiniDestructionType.VAT)
            {
                // The bounds text is read as four lines: max, min, max1, min1. Each value is
                // scaled by 0.01, so "250" gives 2.5. The invariant culture keeps the decimal
                // point fixed across locales. Fewer than four lines throws.
                string[] bounds = VATBoundsData.text.Split(new[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.None);
                boundingMax = float.Parse(bounds[0], NumberFormatInfo.InvariantInfo) * .01f;
                boundingMin = float.Parse(bounds[1], NumberFormatInfo.InvariantInfo) * .01f;

                boundingMax1 = float.Parse(bounds[2], NumberFormatInfo.InvariantInfo) * .01f;
                boundingMin1 = float.Parse(bounds[3], NumberFormatInfo.InvariantInfo) * .01f;
            }

            if (destructionType == HoudiniDestructionType.Wipe)
            {
                if (WipeList == null)
                {
                    WipeList = new List<Renderer>();
                }

                if (maskParticlesPrefab != null)
                {
                    // spawn in a copy of the hit VFX so we can play with any settings
                    maskParticles = Combat.DataManager.PooledInstantiate(maskParticlesPrefab.name, BattleTechResourceType.Prefab,
                        buildingCollapseGameObject.transform.position, buildingCollapseGameObject.transform.rotation).GetComponent<ParticleSystem>();
                    maskParticles.Clear(true);
                }

                if (particleRenderers != null && particleRenderers.Length > 0)
                {
                    for (int i = 0; i < particleRenderers.Length; i++)
                    {
                        WipeList.Add(particleRenderers[i]);
                    }
                }

                if (maskRenderers != null && maskRenderers.Length > 0)
                {
                    for (int i = 0; i < maskRenderers.Length; i++)
                    {
                        WipeList.Add(maskRenderers[i]);
                    }
                }
            }
        }

        #endregion

        #region Utilitity

        private void ClearPropertyBlock()
        {
            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }

            mpb.Clear();
        }

        private void SetMaterialPropertyBlock(float currFrame, float flickerFrame, float stippleAlpha)
        {
            ClearPropertyBlock();
            // The shader vector is packed as (max, max1, min, min1), not in the order the values
            // are parsed.
            mpb.SetVector(Uniforms._Bounds, new Vector4(boundingMax, boundingMax1, boundingMin, boundingMin1));
            mpb.SetTexture(Uniforms._PosTex, texPosition);
            mpb.SetTexture(Uniforms._RotTex, texRotation);
            mpb.SetFloat(Uniforms._FrameUV, currFrame);
            mpb.SetFloat(Uniforms._FlickerUV, flickerFrame);
            mpb.SetFloat(Uniforms._StippleAlpha, stippleAlpha);
        }

        private void EnableCollapsedBuilding(bool useCollapse)
        {
            // Exactly one of the two models is active, unless both refer to the same object.
            buildingWholeGameObject.SetActive(!useCollapse);
            buildingCollapseGameObject.SetActive(useCollapse);
        }

        private void HideCollapsedBuilding()
        {
            if (collapseRenderers != null)
            {
                foreach (var renderer in collapseRenderers)
                {
                    renderer.enabled = false;
                }
            }
        }

        private void ToggleColliders(bool shouldShow)
        {
            if (buildingColliders == null)
            {
                return;
            }

            foreach (Collider c in buildingColliders)
            {
                // This toggles collider objects, not collider components, using the array cached
                // in SetupRenderers.
                c.gameObject.SetActive(shouldShow);
            }
        }

        #endregion

        #region Stipple

        /// <summary>
        /// FadeRoutine used to show or hide objects with the stipple transition at the appropriate point in the Destruction animation
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="fadeIn"></param>
        /// <param name="noDelay"></param>
        /// <returns></returns>
        public IEnumerator FadeRoutine(GameObject obj, bool fadeIn = false, bool noDelay = false)
        {
            float delay = 0f;
            if (!noDelay)
            {
                // Without noDelay the fade starts 15 seconds later.
                delay = 15f;
            }

            // this is the time to fade out the objects, the children will fade out one at a time
            // and the children will fade over a range of 30% less than this value
            float fadeTime = 2f;

            yield return new WaitForSeconds(delay);

            Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
            // This uses a local block, so the shared static block used by the collapse routines is
            // untouched.
            MaterialPropertyBlock mpb = new MaterialPropertyBlock();
            float[] childFadeTimes = new float[renderers.Length];

            if (!fadeIn)
            {
                mpb.SetFloat("_StippleFade", 1f);
            }
            else
            {
                mpb.SetFloat("_StippleFade", 0f);
            }


            if (fadeIn)
            {
                obj.SetActive(true);
            }

            for (int i = renderers.Length - 1; i >= 0; i--)
            {
                // need total objects per final LOD, so we can re-spawn them inactive
                if (renderers[i].enabled == false)
                {
                    renderers[i].enabled = true;
                }
                // we want to offset the children 30%
                childFadeTimes[i] = fadeTime - UnityEngine.Random.value * .3f;
            }

            float currentTime = 0;
            while (currentTime < fadeTime)
            {
                for (int i = renderers.Length - 1; i >= 0; i--)
                {
                    Material[] sharedMaterials = renderers[i].sharedMaterials;
                    for (int k = 0; k < sharedMaterials.Length; k++)
                    {
                        // The keyword check means each material is swapped for its stipple copy
                        // only once.
                        if (!sharedMaterials[k].IsKeywordEnabled("_STIPPLE_FADE"))
                        {
                            sharedMaterials[k] = GetStippleMaterial(sharedMaterials[k]);
                        }
                    }

                    renderers[i].sharedMaterials = sharedMaterials;

                    if (!fadeIn)
                    {
                        // When fading out, a renderer is disabled as soon as its own alpha reaches
                        // zero, and it is skipped after that.
                        float alpha = 1f - currentTime / childFadeTimes[i];

                        if (alpha <= 0)
                        {
                            renderers[i].enabled = false;
                            continue;
                        }
                        else
                        {
                            mpb.SetFloat("_StippleAlpha", alpha);
                        }
                    }
                    else
                    {
                        float alpha = currentTime / childFadeTimes[i];
                        mpb.SetFloat("_StippleAlpha", alpha);
                    }

                    renderers[i].SetPropertyBlock(mpb);

                }

                yield return null;
                currentTime += Time.deltaTime;
            }

            // I could deactivate and really "clean" things up, too risky for now. Just disable the renderers
            yield return new WaitForSeconds(2f);

            // After a further 2 seconds, fading out disables every renderer, including any that
            // did not reach zero.
            if (!fadeIn)
            {
                for (int i = renderers.Length - 1; i >= 0; i--)
                {
                    renderers[i].enabled = false;
                }
            }
        }

        #endregion

        #region Rubble

        /// <summary>
        /// 
        /// Basically just makes a call to set up the list, then calls the itemized generic spawns.
        /// 
        /// </summary>
        private void SpawnRubble()
        {
            if (Combat == null)
            {
                return;
            }

            string[] rubbleChoices = new string[] { };

            switch (BuildingType)
            {
                case (UrbanBuildingType.Civilian):
                    {
                        rubbleChoices = Combat.Constants.VFXNames.urbanRubbleCivilianNames;
                        break;
                    }
                case (UrbanBuildingType.Corporate):
                    {
                        rubbleChoices = Combat.Constants.VFXNames.urbanRubbleCorporateNames;
                        break;
                    }
                case (UrbanBuildingType.Construction):
                    {
                        rubbleChoices = Combat.Constants.VFXNames.urbanRubbleConstructionNames;
                        break;
                    }
                case (UrbanBuildingType.Utility):
                    {
                        break;
                    }
                case (UrbanBuildingType.Military):
                    {
                        rubbleChoices = Combat.Constants.VFXNames.urbanRubbleMilitaryNames;
                        break;
                    }
            }

            if (rubbleChoices.Length == 0)
            {
                return;
            }

            while (rubbleObjects.Count > 0)
            {
                GameObject rubbleObject = rubbleObjects[0];
                rubbleObjects.RemoveAt(0);

                Combat.DataManager.PoolGameObject(rubbleObject.name, rubbleObject);
            }

            List<Vector3> rubbleCenters = new List<Vector3>();

            for (int i = 0; i < obstruction.occupiedCells.Count; i++)
            {
                MapEncounterLayerDataCell cell = obstruction.occupiedCells[i];

                Vector3 point = new Vector3(parentBuilding.CurrentPosition.x + UnityEngine.Random.Range(-destructibleGroup.footprint.x, destructibleGroup.footprint.x), parentBuilding.CurrentPosition.y, parentBuilding.CurrentPosition.z + UnityEngine.Random.Range(-destructibleGroup.footprint.z, destructibleGroup.footprint.z));
                Vector3 closestGridPoint = Combat.HexGrid.GetClosestPointOnGrid(point);

                // track the points so we don't spawn multiple rubbles on the same grid point
                if (!rubbleCenters.Contains(closestGridPoint))
                {
                    rubbleCenters.Add(closestGridPoint);
                }
            }

            for (int i = 0; i < rubbleCenters.Count; i++)
            {
                Vector3 spawnPoint = rubbleCenters[i];
                Quaternion randomRotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);

                string rubbleName = rubbleChoices[UnityEngine.Random.Range(0, rubbleChoices.Length - 1)];
                SpawnRubblePiece(rubbleName, spawnPoint, randomRotation);
            }
        }

        /// <summary>
        /// Used by the RubbleSpawn()
        /// </summary>
        /// <param name="bSize"></param>
        /// <param name="pos"></param>
        /// <param name="destructionLength"></param>
        private void SpawnGenericRubble(BuildingSize bSize, Vector3 pos, float destructionLength)
        {
            if (Combat == null)
            {
                return;
            }

            string rubbleName = "";
            const int MAX_NUM_OPTIONS = 90;
            const int MAX_NUM_OPTIONS_MEGA = 180;

            string[] rubbleChoices = Combat.Constants.VFXNames.urbanRubbleGenericByBuildingSize;
            // Mega buildings pass 180 rotation options, all other sizes pass 90.
            int maxNumOptions = (bSize == BuildingSize.Mega ? MAX_NUM_OPTIONS_MEGA : MAX_NUM_OPTIONS);

            if (rubbleChoices == null)
            {
                Debug.LogError("urbanRubbleGenericByBuildingSize array is null in Constants");
                return;
            }

            // A size of zero, or a size past the array, falls back to the first entry and logs an
            // error.
            if (bSize == 0)
            {
                rubbleName = rubbleChoices[0];
                Debug.LogError(string.Format("Building size for {0} is not set, defaulting to {1}", gameObject.name, rubbleName));
            }
            else if ((int)bSize >= rubbleChoices.Length)
            {
                rubbleName = rubbleChoices[0];
                Debug.LogError(string.Format("Building size for {0} is larger than prefab array in constants, defaulting to {1}", gameObject.name, rubbleName));
            }
            else
            {
                rubbleName = rubbleChoices[(int)bSize];
            }

            Quaternion randomRotation = UnityUtils.GetRandomSingleAxisRotation(UnityUtils.AxisRotation.y, 360f, maxNumOptions);
            // The random yaw is applied on top of the building's own rotation.
            var rubbleObject = Combat.DataManager.PooledInstantiate(rubbleName, BattleTechResourceType.Prefab, pos, transform.rotation * randomRotation);
            if (rubbleObject == null)
            {
                Debug.LogError(string.Format("Unable to instantiate rubble {0}.", rubbleName));
                return;
            }

            // Only the latest rubble routine is tracked. The object is kept in rubbleObjects so
            // that HideRubble can return it to the pool.
            activeRubbleCoroutine = PositionGenericRubble(rubbleObject, pos, destructionLength);
            rubbleObjects.Add(rubbleObject);
            StartCoroutine(activeRubbleCoroutine);

            return;
        }

        private IEnumerator PositionGenericRubble(GameObject rubble, Vector3 targetPosition, float destructionLength)
        {
            Vector3 spawnOffset = new Vector3(0, -10.0f, 0);
            Vector3 startingPosition = spawnOffset + targetPosition;
            var rubbleTransform = rubble.transform;

            // The rubble rises from 10 units below to its target over half the destruction length.
            // For a 4-second collapse it is 5 units below at 1 second. A length of zero or less
            // skips the loop and snaps into place.
            float duration = destructionLength / 2.0f; // assumed to be half the amount of the Destruction
            float currentTime = 0.0f;

            while (currentTime < duration)
            {
                currentTime += Time.deltaTime;
                rubbleTransform.position = Vector3.Lerp(startingPosition, targetPosition, currentTime / duration);

                yield return null;
            }

            // Snaps to the target, since the last step's time fraction can pass 1.
            rubbleTransform.position = targetPosition;

            activeRubbleCoroutine = null;
            yield break;
        }

        private void SpawnRubblePiece(string prefabName, Vector3 pos, Quaternion rot)
        {
            var rubbleObject = Combat.DataManager.PooledInstantiate(prefabName, BattleTechResourceType.Prefab, pos, rot);
            rubbleObjects.Add(rubbleObject);

            return;
        }

        private void HideRubble()
        {
            // Returns when a game instance exists but there is no combat.
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance && Combat == null)
            {
                return;
            }

            while (rubbleObjects.Count > 0)
            {
                GameObject rubbleObject = rubbleObjects[0];
                rubbleObjects.RemoveAt(0);

                // Each object is pooled under its object name.
                Combat.DataManager.PoolGameObject(rubbleObject.name, rubbleObject);
            }

        }

        #endregion

        #region VFX Culling

        /// <summary>
        /// 
        /// With the most recent (jun.2020) build fixes and hooking up, the automated code from
        /// the very first version had become unobserved. It was a great mechanic, but not working
        /// I wanted to keep the pieces in place, as other parts of the project will utilize the pieces
        /// that overlap. I don't know when or how I will continue to work around the issue, but I suspect
        /// since it's not working, the physics utility it was intending to use may have changed. 
        /// 
        /// </summary>
        private void DestroyFlimsiesNearBuilding()
        {


        }

        #endregion

        #region Helpers

        private static float Remap(float value, float low1, float high1, float low2, float high2)
        {
            // Linear map from [low1, high1] to [low2, high2]. With value 0.5 on [0.2, 0.8] mapped
            // to [0, 1], the result is 0.5.
            return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
        }

        #endregion

        #region Unchanged Methods

        private void OnValigirl_Date()
        {
            if (maskParticles != null)
            {
                particleRenderers = maskParticles.GetComponentsInChildren<Renderer>();
            }
        }
        #endregion
    }
}
