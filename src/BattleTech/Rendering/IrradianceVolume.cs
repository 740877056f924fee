/*
 * Samples the scene's light probes over a fixed grid and stores the result in six 3D textures, one
 * per axis direction (+X, -X, +Y, -Y, +Z, -Z). The textures are published as the global shader
 * textures _Irradiance0 to _Irradiance5 together with the _BT_IRRADIANCE keyword. RefreshVolume
 * runs a coroutine that, in play mode, first publishes 1x1x1 textures from a single probe, waits
 * one second, and then fills the full grid. CheckTextures does the full fill at once if no fill
 * has completed. The static Instance is set in Awake and cleared in OnDestroy, and OnDisable
 * destroys the textures and turns the keyword off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    public class IrradianceVolume : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so with several volumes the last one awakened wins until
        /// OnDestroy clears it.
        /// </summary>
        public static IrradianceVolume Instance { get; private set; }
        public static bool HasInstance { get { return Instance != null; }}

        /// <summary>
        /// The grid is 128x32x128 samples over 2048 units on X and Z (bounds_xz is a half-width)
        /// and 256 units on Y, so samples are 16 units apart on every axis.
        /// </summary>
        static readonly int res_xz = 128;
        static readonly int res_y = 32;
        static readonly int bounds_xz = 1024;
        static readonly int bounds_y = 256;

        /// <summary>
        /// Set true only after a full-resolution fill, which lets CheckTextures skip a second fill.
        /// </summary>
        private bool texturesGenerated = false;

        /// <summary>
        /// A single static buffer reused as the out target of every probe lookup, so it is shared
        /// by all instances.
        /// </summary>
        private static SphericalHarmonicsL2 sh = new SphericalHarmonicsL2();
        /// <summary>
        /// The order here fixes the texture order: index n in volumeTex and the suffix of
        /// _Irradiance n both mean directions[n].
        /// </summary>
        private static readonly Vector3[] directions = new Vector3[6] {
            new Vector3(1, 0, 0),
            new Vector3(-1, 0, 0),
            new Vector3(0, 1, 0),
            new Vector3(0, -1, 0),
            new Vector3(0, 0, 1),
            new Vector3(0, 0, -1)
        };

        /// <summary>
        /// Kept so that RefreshVolume can stop an earlier refresh before it starts a new one.
        /// </summary>
        private IEnumerator activeCoroutine = null;

        /// <summary>
        /// LEGACY is -1, and the named members are 0, 1 and 2.
        /// </summary>
        public enum UrbanObjectType { LEGACY = -1, BUILDING, GROUNDPLATE, PROP, }

        private Material irradianceMaterial;
        /// <summary>
        /// Created from the hidden shader on first access and destroyed in OnDestroy.
        /// </summary>
        public Material IrradianceMaterial
        {
            get
            {
                if (irradianceMaterial == null)
                {
                    irradianceMaterial = new Material(Shader.Find("Hidden/BT-IrradianceVolume"));
                }

                return irradianceMaterial;
            }
        }

        private Texture3D[] volumeTex;

        /// <summary>
        /// Maps a grid index to a world coordinate. For full axes it maps to -bounds..bounds, so
        /// i=0 gives -1024 and i=127 gives 1008 on X and Z. With half set it maps to 0..bounds, so
        /// j=31 gives 248 on Y.
        /// </summary>
        private static float TranslateToWorld(int i, int res, int bounds, bool half)
        {
            float pos = ((i / (float)res));
            if (half == false)
            {
                pos = (pos * 2f) - 1f;
            }
            pos = pos * bounds;
            return pos;
        }

        /// <summary>
        /// Gives shaders a quick uniform value: one probe lookup at (0,0,100), stored as a single
        /// texel in each of six 1x1x1 textures, so every point of the volume reads the same
        /// irradiance.
        /// </summary>
        private void FillTexturesFast()
        {
            Color[] colors = new Color[6];

            LightProbes.GetInterpolatedProbe(new Vector3(0,0,100), null, out sh);

            sh.Evaluate(directions, colors);

            if (volumeTex == null)
            {
                volumeTex = new Texture3D[6];
            }

            for(int i = 0; i < 6; i++)
            {
                if (volumeTex[i] != null)
                {
                    // Old textures are destroyed before they are replaced, so that repeated
                    // refreshes do not pile up GPU textures.
                    DestroyImmediate(volumeTex[i]);
                }
                volumeTex[i] = new Texture3D(1, 1, 1, TextureFormat.RGB9e5Float, false)
                {
                    wrapMode = TextureWrapMode.Clamp,
                    filterMode = FilterMode.Trilinear
                };
            }

            Color[] xPositive = new Color[1];
            Color[] xNegative = new Color[1];
            Color[] yPositive = new Color[1];
            Color[] yNegative = new Color[1];
            Color[] zPositive = new Color[1];
            Color[] zNegative = new Color[1];

            xPositive[0] = colors[0];
            xNegative[0] = colors[1];
            yPositive[0] = colors[2];
            yNegative[0] = colors[3];
            zPositive[0] = colors[4];
            zNegative[0] = colors[5];

            volumeTex[0].SetPixels(xPositive);
            volumeTex[1].SetPixels(xNegative);
            volumeTex[2].SetPixels(yPositive);
            volumeTex[3].SetPixels(yNegative);
            volumeTex[4].SetPixels(zPositive);
            volumeTex[5].SetPixels(zNegative);

            for (int i = 0; i < volumeTex.Length; i++)
            {
                // This uploads the pixels without mipmaps and keeps the CPU copy, because a later
                // fill replaces the textures rather than rewriting this copy.
                volumeTex[i].Apply(updateMipmaps: false, makeNoLongerReadable: false);
                Shader.SetGlobalTexture("_Irradiance" + i, volumeTex[i]);
            }
        }

        /// <summary>
        /// Performs 128*32*128 = 524,288 interpolated probe lookups, each evaluated in the six
        /// directions, so it is costly and runs on the calling frame.
        /// </summary>
        private void FillTextures(int slice = -1)
        {
            if (volumeTex == null)
            {
                volumeTex = new Texture3D[6];
            }
            for(int i = 0; i < 6; i++)
            {
                if (volumeTex[i] != null)
                {
                    DestroyImmediate(volumeTex[i]);
                }
                volumeTex[i] = new Texture3D(res_xz, res_y, res_xz, TextureFormat.RGB9e5Float, false)
                {
                    wrapMode = TextureWrapMode.Clamp,
                    filterMode = FilterMode.Trilinear
                };
            }

            Color[] xPositive = new Color[res_xz * res_y * res_xz];
            Color[] xNegative = new Color[res_xz * res_y * res_xz];
            Color[] yPositive = new Color[res_xz * res_y * res_xz];
            Color[] yNegative = new Color[res_xz * res_y * res_xz];
            Color[] zPositive = new Color[res_xz * res_y * res_xz];
            Color[] zNegative = new Color[res_xz * res_y * res_xz];

            Color[] sixColors = new Color[6];

            for (int i = 0; i < res_xz; i++)
            {
                for (int j = 0; j < res_y; j++)
                {
                    for (int k = 0; k < res_xz; k++)
                    {
                        LightProbes.GetInterpolatedProbe(new Vector3(TranslateToWorld(i, res_xz, bounds_xz, false), TranslateToWorld(j, res_y, bounds_y, true), TranslateToWorld(k, res_xz, bounds_xz, false)), null, out sh);

                        sh.Evaluate(directions, sixColors);

                        // X varies fastest, then Y, then Z, which is the layout
                        // Texture3D.SetPixels reads. For example, i=1, j=2, k=3 gives 1 + 128*(2 +
                        // 32*3) = 12545.
                        int index = i + res_xz * (j + res_y * k);

                        xPositive[index] = sixColors[0];
                        xNegative[index] = sixColors[1];
                        yPositive[index] = sixColors[2];
                        yNegative[index] = sixColors[3];
                        zPositive[index] = sixColors[4];
                        zNegative[index] = sixColors[5];

                    }
                }
            }

            volumeTex[0].SetPixels(xPositive);
            volumeTex[1].SetPixels(xNegative);
            volumeTex[2].SetPixels(yPositive);
            volumeTex[3].SetPixels(yNegative);
            volumeTex[4].SetPixels(zPositive);
            volumeTex[5].SetPixels(zNegative);

            for (int i = 0; i < volumeTex.Length; i++)
            {
                volumeTex[i].Apply(updateMipmaps: false, makeNoLongerReadable: false);
                Shader.SetGlobalTexture("_Irradiance" + i, volumeTex[i]);
            }
        }

        /// <summary>
        /// The first material whose shader name matches one of the three urban shaders decides the
        /// type. A renderer with none of them is LEGACY.
        /// </summary>
        private UrbanObjectType GetObjectType(MeshRenderer renderer)
        {
            Material[] mats = renderer.sharedMaterials;

            for (int i = 0; i < mats.Length; i++)
            {
                if (mats[i].shader.name == "Urban/Urban Building")
                {
                    return UrbanObjectType.BUILDING;
                }
                else if (mats[i].shader.name == "Urban/Urban Ground Plate")
                {
                    return UrbanObjectType.GROUNDPLATE;
                }
                else if (mats[i].shader.name == "Urban/Urban Prop")
                {
                    return UrbanObjectType.PROP;
                }
            }

            return UrbanObjectType.LEGACY;
        }

        /// <summary>
        /// Scans every MeshRenderer in the scene. Buildings and ground plates get camera-only
        /// motion vectors. Props stop using light probes and get per-object motion vectors.
        /// </summary>
        public void SetSceneRendererProperties()
        {
            MeshRenderer[] rendererList = FindObjectsOfType<MeshRenderer>();

            foreach (MeshRenderer renderer in rendererList)
            {
                UrbanObjectType type = GetObjectType(renderer);

                switch (type)
                {
                    case UrbanObjectType.LEGACY:
                        break;

                    case UrbanObjectType.BUILDING:
                    case UrbanObjectType.GROUNDPLATE:
                        renderer.motionVectorGenerationMode = MotionVectorGenerationMode.Camera;
                        break;

                    case UrbanObjectType.PROP:
                        renderer.lightProbeUsage = LightProbeUsage.Off;
                        renderer.probeAnchor = null;
                        renderer.motionVectorGenerationMode = MotionVectorGenerationMode.Object;
                        break;
                }
            }
        }

        /// <summary>
        /// Outside play mode the placeholder step is skipped. The wait is 1000/1000 = 1 second
        /// before the full fill.
        /// </summary>
        IEnumerator RefreshCoroutine()
        {
            if (Application.isPlaying)
            {
                FillTexturesFast();
            }

            yield return new WaitForSeconds((1000.0f/1000.0f));
            FillTextures();

            Shader.EnableKeyword("_BT_IRRADIANCE");
            texturesGenerated = true;
        }

        /// <summary>
        /// Stopping the running coroutine first keeps two refreshes from overlapping and filling
        /// the textures out of order.
        /// </summary>
        public void RefreshVolume()
        {
            if (activeCoroutine != null)
            {
                StopCoroutine(activeCoroutine);
                activeCoroutine = null;
            }

            activeCoroutine = RefreshCoroutine();
            StartCoroutine(activeCoroutine);
        }

        /// <summary>
        /// Forces a synchronous full fill when no fill has finished yet. A refresh that is still
        /// waiting is not stopped here.
        /// </summary>
        public void CheckTextures()
        {
            if (!texturesGenerated)
            {
                FillTextures();
                Shader.EnableKeyword("_BT_IRRADIANCE");
                texturesGenerated = true;
            }
        }

        /// <summary>
        /// Only works in play mode. AddComponent runs Awake, so Instance points at the new volume
        /// once this returns.
        /// </summary>
        public static void CreateIrradianceVolume()
        {
            if (!Application.isPlaying)
                return;

            GameObject volumeObject = new GameObject("Irradiance Volume");
            volumeObject.transform.position = Vector3.zero;
            volumeObject.transform.rotation = Quaternion.identity;
            volumeObject.transform.localScale = Vector3.one;
            IrradianceVolume volume = volumeObject.AddComponent<IrradianceVolume>();
        }

        void Awake()
        {
            //setup singleton
            Instance = this;
        }

        void OnEnable()
        {

        }

        /// <summary>
        /// Destroying the textures and disabling the keyword together stops shaders from sampling
        /// textures that no longer exist.
        /// </summary>
        void OnDisable()
        {
            //clean up our volume textures
            if (volumeTex != null)
            {
                for(int i = 0; i < volumeTex.Length; i++)
                {
                    DestroyImmediate(volumeTex[i]);
                }
            }
            Shader.DisableKeyword("_BT_IRRADIANCE");
        }

        /// <summary>
        /// Releases the material only if the property ever created it.
        /// </summary>
        void OnDestroy()
        {
            Instance = null;
            if (irradianceMaterial) DestroyImmediate(irradianceMaterial);
            irradianceMaterial = null;
        }
    }
}
