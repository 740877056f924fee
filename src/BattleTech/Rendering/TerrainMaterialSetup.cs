/*
 * Builds and maintains the custom material that renders a Unity terrain with eight splat layers,
 * sending its textures and parameters both to the material and to global shader properties.
 * Outside play-mode urban biomes, OnEnable calls UpdateTerrainTextures. That method picks layer
 * textures from the sibling TerrainGenerator's biome or, failing that, from the terrain's own
 * layers, drops cached texture arrays, then calls SetMaterial and UpdateMaterial. UpdateMaterial
 * prefers the biome's prebuilt texture arrays and otherwise packs the component's own textures
 * into arrays through BuildArray and PackHeightmaps. The material, shaders, control maps and
 * arrays are created on first access through properties, and OnDisable destroys the arrays this
 * component built itself. SetTerrainShader switches between the base and tessellation shaders by
 * quality level.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    /// <summary>
    /// ExecuteInEditMode makes OnEnable, OnDisable and the other callbacks run in the editor too,
    /// so the arrays and material are built while editing. RequireComponent guarantees the Terrain
    /// that thisTerrain fetches exists.
    /// </summary>
    [ExecuteInEditMode, RequireComponent(typeof(Terrain))]
    public class TerrainMaterialSetup : MonoBehaviour
    {
        /// <summary>
        /// Property ids are resolved once, when the class is first used, so each material and
        /// global set call passes an int instead of looking the name up again.
        /// </summary>
        private static class Uniforms
        {
            internal static int _ControlA = Shader.PropertyToID("_ControlA");
            internal static int _ControlB = Shader.PropertyToID("_ControlB");
            internal static int _AlbedoArray = Shader.PropertyToID("_AlbedoArray");
            internal static int _NormalArray = Shader.PropertyToID("_NormalArray");
            internal static int _HeightArray = Shader.PropertyToID("_HeightArray");
            internal static int _TilingFactor = Shader.PropertyToID("_TilingFactor");
            internal static int _HeightRange0 = Shader.PropertyToID("_HeightRange0");
            internal static int _HeightRange1 = Shader.PropertyToID("_HeightRange1");
            internal static int _GlobalColor = Shader.PropertyToID("_GlobalColor");
            internal static int _HSV = Shader.PropertyToID("_HSV");
            internal static int _HeightBlend = Shader.PropertyToID("_HeightBlend");
            internal static int _BT_MossAmount = Shader.PropertyToID("_BT_MossAmount");
            internal static int _BT_MossAlbedo = Shader.PropertyToID("_BT_MossAlbedo");
            internal static int _BT_MossNormal = Shader.PropertyToID("_BT_MossNormal");
            internal static int _BiomeVfx = Shader.PropertyToID("_BiomeVfx");
            internal static int _BT_DetailAlbedo = Shader.PropertyToID("_BT_DetailAlbedo");
            internal static int _BT_DetailMetallic = Shader.PropertyToID("_BT_DetailMetallic");
            internal static int _BT_DetailNormal = Shader.PropertyToID("_BT_DetailNormal");
            internal static int _DirtRoadLayer = Shader.PropertyToID("_DirtRoadLayer");
            internal static int _EmissiveTex = Shader.PropertyToID("_EmissiveTex");
        }

        /// <summary>
        /// Quality level the current shader was chosen for. -1 means none yet, so the next
        /// SetTerrainShader call assigns a shader whatever level it asks for.
        /// </summary>
        private int terrainQuality = -1;

        public bool use1PxTexture;

        /// <summary>
        /// When true in the editor, UpdateMaterial skips the splat arrays, height ranges, biome
        /// keyword and emissive texture, leaving what the material already holds. In a player
        /// Application.isEditor is false, so the flag has no effect there.
        /// </summary>
        public bool useDesignTextures;

        /// <summary>
        /// Number of splat layers walked by the per-layer loop in UpdateTerrainTextures; the
        /// texture lists it indexes are forced to eight entries, matching this value.
        /// </summary>
        private static int maxSplats = 8;

        /// <summary>
        /// Both are filled together by GetControlMaps from the terrain's first two alphamaps.
        /// </summary>
        private Texture2D _controlA, _controlB;
        private Terrain _thisTerrain;
        private Shader _terrainShader, _terrainShaderTesselation;
        private TerrainGenerator _generator;

        /// <summary>
        /// Assigned by GenerateTerrainEdge or OnEnable, and cleared in OnDisable unless the edge
        /// was built in the editor.
        /// </summary>
        public TerrainEdge edge;

        [SerializeField]
        public float terrainTiling = 32f;
        [Range(0f, 1f)]
        public float heightBlend = 0.15f;
        [Range(0f, 1f)]
        public float[] heightRange = new float[8] { 1, 1, 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// Multiplied by 100 for the moss overlay and sent unchanged for the sand overlay, so 0.5
        /// becomes 50 or 0.5. It is overwritten from the biome when UpdateTerrainTextures takes the
        /// generator's textures.
        /// </summary>
        public float mossAmount = 0.5f;

        /// <summary>
        /// Sent as the global _BiomeVfx color on every UpdateMaterial call, and taken from the
        /// biome along with its textures.
        /// </summary>
        public Color footstepVFXColor = Color.gray;

        /// <summary>
        /// Created by terrainMaterial on first read, or replaced by the terrain's existing template
        /// in SetMaterial.
        /// </summary>
        private Material _terrainMaterial;
        /// <summary>
        /// Built on demand from the component's own texture lists. Only these arrays, never the
        /// biome's prebuilt ones, are destroyed by UpdateTerrainTextures and OnDisable.
        /// </summary>
        private Texture2DArray _albedoTexArray, _normalTexArray, _heightTexArray;

        public static int MaxSplats
        {
            get { return maxSplats; }
        }

        /// <summary>
        /// Either control getter runs GetControlMaps, which fills both fields, so a first read of
        /// controlA also caches controlB.
        /// </summary>
        private Texture2D controlA
        {
            get
            {
                if (_controlA == null)
                {
                    GetControlMaps();
                }
                return _controlA;
            }
        }

        private Texture2D controlB
        {
            get
            {
                if (_controlB == null)
                {
                    GetControlMaps();
                }
                return _controlB;
            }
        }

        private Terrain thisTerrain
        {
            get
            {
                if (_thisTerrain == null)
                {
                    _thisTerrain = GetComponent<Terrain>();
                }
                return _thisTerrain;
            }
        }

        /// <summary>
        /// Shader.Find returns null when no shader by that name is available. A null is not cached,
        /// so the lookup is tried again on each access.
        /// </summary>
        private Shader terrainShader
        {
            get
            {
                if (_terrainShader == null)
                {
                    _terrainShader = Shader.Find("Terrain/BT-Terrain");
                }
                return _terrainShader;
            }
        }

        private Shader terrainShaderTesselation
        {
            get
            {
                if (_terrainShaderTesselation == null)
                {
                    _terrainShaderTesselation = Shader.Find("Terrain/BT-TerrainTesselation");
                }
                return _terrainShaderTesselation;
            }
        }

        /// <summary>
        /// Stays null when the object has no TerrainGenerator. UpdateMaterial then uses the
        /// component's own arrays and skips the biome-only settings.
        /// </summary>
        private TerrainGenerator generator
        {
            get
            {
                if (_generator == null)
                {
                    _generator = GetComponent<TerrainGenerator>();
                }
                return _generator;
            }
        }

        /// <summary>
        /// Creating the material needs terrainShader to resolve. The name is rewritten on every
        /// read, also after the setter adopted the terrain's template, so that template takes this
        /// object's name plus " Material".
        /// </summary>
        private Material terrainMaterial
        {
            get
            {
                if(_terrainMaterial == null)
                {
                    _terrainMaterial = new Material(terrainShader);
                }
                _terrainMaterial.name = gameObject.name + " Material";
                return _terrainMaterial;
            }
            // Used by SetMaterial to adopt a template already on the terrain instead of the one
            // made here.
            set
            {
                _terrainMaterial = value;
            }
        }

        public void SetTerrainShader(int quality)
        {
            // The keyword follows the requested quality and is set on every call, even when
            // the early return below skips the shader swap.
            if(quality == 0)
                Shader.EnableKeyword("_TERRAIN_LOWQUAL");
            else
                Shader.DisableKeyword("_TERRAIN_LOWQUAL");

            // Same level as last time: the shader already matches, so nothing is reassigned.
            if (terrainQuality == quality)
                return;

            // Tessellation needs a graphicsShaderLevel of 50 (shader model 5.0). Quality 2 on a
            // device reporting 45 falls back to the base shader, as does every level other than 2.
            if(SystemInfo.graphicsShaderLevel >= 50 && quality == 2)
            {
                terrainMaterial.shader = terrainShaderTesselation;
            }
            else
            {
                terrainMaterial.shader = terrainShader;
            }
            // Recorded only after the shader is assigned, so a repeat call with this level returns
            // early.
            terrainQuality = quality;
        }

        /// <summary>
        /// Built only when the list exists. BuildArray then reads every entry, so all eight must be
        /// readable textures of the first one's size. Albedo is built as sRGB (linear false), while
        /// the normal array below is linear.
        /// </summary>
        private Texture2DArray albedoTexArray
        {
            get
            {
                if (_albedoTexArray == null && terrainAlbedo != null)
                {
                    _albedoTexArray = BuildArray(terrainAlbedo, TextureFormat.RGBA32, false, "Albedo Texture Array");
                }
                return _albedoTexArray;
            }
        }

        private Texture2DArray normalTexArray
        {
            get
            {
                if (_normalTexArray == null && terrainNormal != null)
                {
                    _normalTexArray = BuildArray(terrainNormal, TextureFormat.RGBA32, true, "Normal Texture Array");
                }
                return _normalTexArray;
            }
        }

         
        /// <summary>
        /// Packs the red channels of the eight height textures into a two-layer array through
        /// PackHeightmaps.
        /// </summary>
        private Texture2DArray heightTexArray
        {
            get
            {
                if(_heightTexArray == null && terrainHeights != null)
                {
                    _heightTexArray = PackHeightmaps(terrainHeights, false);
                    
                }
                return _heightTexArray;
            }
        }

        private Texture2DArray _pxArray;

        /// <summary>
        /// Eight-layer 1x1 grey array, created on first read and then reused.
        /// </summary>
        private Texture2DArray pxArray
        {
            get
            {
                if (_pxArray == null)
                {
                    _pxArray = Build1PxArray();
                }
                return _pxArray;
            }
        }

        /// <summary>
        /// Assigned to the material only when set; a null leaves the previous _GlobalColor on the
        /// material.
        /// </summary>
        public Texture2D globalColorMap;
        /// <summary>
        /// These three eight-entry lists are filled by UpdateTerrainTextures, either as the biome's
        /// own arrays or from the terrain layers.
        /// </summary>
        public Texture2D[] terrainAlbedo;
        public Texture2D[] terrainNormal;
        public Texture2D[] terrainHeights;

        public Texture2D mossAlbedo;
        public Texture2D mossNormal;
        public Biome.Overlay overlayEffect;

        /// <summary>
        /// Pixel buffers and textures for uniform fills, rebuilt in UpdateTerrainTextures under the
        /// size checks made there.
        /// </summary>
        Color32[] blankAlbedo;
        Color32[] blankNormal;
        Color32[] blankHeight;

        Texture2D blankAlbedoTex,
                    blankNormalTex,
                    blankHeightTex;

        private Texture2D _blankHSVTex;

        /// <summary>
        /// A 1x1 mid-grey texture, made once and compressed at low quality by Compress(false).
        /// OnDisable destroys it, so the next read makes a new one.
        /// </summary>
        public Texture2D blankHSVTex
        {
            get
            {
                if(_blankHSVTex == null)
                {
                    _blankHSVTex = new Texture2D(1, 1);
                    _blankHSVTex.SetPixels(new Color[1] { new Color(0.5f, 0.5f, 0.5f) });
                    _blankHSVTex.Apply();
                    _blankHSVTex.Compress(false);
                }
                return _blankHSVTex;
            }
        }


        static void SetTextureUncompressed(Texture2D texture)
        {
        }

        static void SetTextureFlags(Texture2D texture)
        {
        }

        /// <summary>
        /// Each alphamap holds four layers' weights in its RGBA channels, so eight layers need
        /// textures 0 and 1. A terrain with four or fewer layers has a single alphamap, and the
        /// index 1 read throws. The method returns true in every case.
        /// </summary>
        private bool GetControlMaps()
        {
            _controlA = thisTerrain.terrainData.alphamapTextures[0];
            _controlB = thisTerrain.terrainData.alphamapTextures[1];
            return true;
        }

        /// <summary>
        /// Points the terrain at the material this component drives, either by installing a new one
        /// or by taking over a template that is already there.
        /// </summary>
        private void SetMaterial()
        {
            if (thisTerrain.materialTemplate == null)
            {
                // The Custom type makes the terrain render with materialTemplate instead of its
                // built-in material.
                thisTerrain.materialType = Terrain.MaterialType.Custom;
                thisTerrain.materialTemplate = terrainMaterial;
            }
            else
            {
                // An existing template is kept but switched to the base shader, then adopted, so
                // later property sets land on it.
                thisTerrain.materialTemplate.shader = terrainShader;

                terrainMaterial = thisTerrain.materialTemplate;
            }
        }

        /// <summary>
        /// Maps the biome skin to an index into Biome.biomeKeyword, then enables the keyword at
        /// that index on this material and disables the rest; lowlandsFall gives 1, so only
        /// biomeKeyword[1] stays on. Spring and fall variants of a region share one keyword. An
        /// unmapped skin gives -1, which disables every keyword and logs an error.
        /// </summary>
        private void SetBiomeKeyword(Biome.BIOMESKIN biome)
        {
            int _Index = -1;
            switch (biome)
            {
                case Biome.BIOMESKIN.highlandsSpring:
                case Biome.BIOMESKIN.highlandsFall:
                    _Index = 0;
                    break;
                case Biome.BIOMESKIN.lowlandsSpring:
                case Biome.BIOMESKIN.lowlandsFall:
                    _Index = 1;
                    break;
                case Biome.BIOMESKIN.desertParched:
                    _Index = 2;
                    break;
                case Biome.BIOMESKIN.badlandsParched:
                    _Index = 3;
                    break;
                case Biome.BIOMESKIN.lowlandsCoastal:
                    _Index = 4;
                    break;
                case Biome.BIOMESKIN.lunarVacuum:
                    _Index = 5;
                    break;
                case Biome.BIOMESKIN.martianVacuum:
                    _Index = 6;
                    break;
                case Biome.BIOMESKIN.polarFrozen:
                    _Index = 7;
                    break;
                case Biome.BIOMESKIN.tundraFrozen:
                    _Index = 8;
                    break;
                case Biome.BIOMESKIN.jungleTropical:
                    _Index = 9;
                    break;
                case Biome.BIOMESKIN.urbanHighTech:
                    _Index = 10;
                    break;
                default:
                    _Index = -1;
                    Debug.LogError(string.Format("No biome index/terrain material set for boime:[{0}]", biome));
                    break;
            }
            for (int i = 0; i < Biome.biomeKeyword.Length; i++)
            {
                if(i == _Index)
                {
                    terrainMaterial.EnableKeyword(Biome.biomeKeyword[i]);
                }
                else
                {
                    terrainMaterial.DisableKeyword(Biome.biomeKeyword[i]);
                }
            }
        }
        /// <summary>
        /// Sets every terrain parameter on the material and, for most, also as a global value that
        /// any shader reading those names picks up. Each texture slot prefers the generator biome's
        /// prebuilt data and falls back to the arrays built from this component's lists, so the
        /// first call after UpdateTerrainTextures may run BuildArray and PackHeightmaps. It is
        /// called by UpdateTerrainTextures, OnValidate and the parameterless overload.
        /// </summary>
        public void UpdateMaterial(bool updateGI)
        {
            // Reading the control getters fetches the alphamaps on first use.
            terrainMaterial.SetTexture(Uniforms._ControlA, controlA);
            terrainMaterial.SetTexture(Uniforms._ControlB, controlB);
            // The splat block always runs in a player, and in the editor only when design textures
            // are off.
            if (!useDesignTextures || !Application.isEditor)
            {
                // The biome's dirt-road layer value is sent with its array; the fallback sends 0.
                if (generator != null && generator.biome.splatTextures.albedoArray != null)
                {
                    terrainMaterial.SetTexture(Uniforms._AlbedoArray, generator.biome.splatTextures.albedoArray);
                    Shader.SetGlobalTexture(Uniforms._AlbedoArray, generator.biome.splatTextures.albedoArray);
                    Shader.SetGlobalFloat(Uniforms._DirtRoadLayer, generator.biome.splatTextures.dirtRoadLayer);
                }
                else
                {
                    terrainMaterial.SetTexture(Uniforms._AlbedoArray, albedoTexArray);
                    Shader.SetGlobalTexture(Uniforms._AlbedoArray, albedoTexArray);
                    Shader.SetGlobalFloat(Uniforms._DirtRoadLayer, 0);
                }

                if (generator != null && generator.biome.splatTextures.normalArray != null)
                {
                    // On macOS with Metal, the DXT5 version of the normal array is used when the
                    // biome provides one; otherwise the default array is used.
                    if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX &&
                        SystemInfo.graphicsDeviceType == GraphicsDeviceType.Metal &&
                        generator.biome.splatTextures.normalArrayDXT5 != null)
                    {
                        terrainMaterial.SetTexture(Uniforms._NormalArray, generator.biome.splatTextures.normalArrayDXT5);
                        Shader.SetGlobalTexture(Uniforms._NormalArray, generator.biome.splatTextures.normalArrayDXT5);
                    }
                    else
                    {
                        terrainMaterial.SetTexture(Uniforms._NormalArray, generator.biome.splatTextures.normalArray);
                        Shader.SetGlobalTexture(Uniforms._NormalArray, generator.biome.splatTextures.normalArray);
                    }
                }
                else
                {
                    terrainMaterial.SetTexture(Uniforms._NormalArray, normalTexArray);
                    Shader.SetGlobalTexture(Uniforms._NormalArray, normalTexArray);
                }

                if (generator != null && generator.biome.splatTextures.heightArray != null)
                {
                    // The same Metal rule as for the normals, applied to the height array.
                    if (SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX &&
                        SystemInfo.graphicsDeviceType == GraphicsDeviceType.Metal &&
                        generator.biome.splatTextures.heightArrayDXT5 != null)
                    {
                        terrainMaterial.SetTexture(Uniforms._HeightArray, generator.biome.splatTextures.heightArrayDXT5);
                        Shader.SetGlobalTexture(Uniforms._HeightArray, generator.biome.splatTextures.heightArrayDXT5);
                    }
                    else
                    {
                        terrainMaterial.SetTexture(Uniforms._HeightArray, generator.biome.splatTextures.heightArray);
                        Shader.SetGlobalTexture(Uniforms._HeightArray, generator.biome.splatTextures.heightArray);
                    }
                }
                else
                {
                    terrainMaterial.SetTexture(Uniforms._HeightArray, heightTexArray);
                    Shader.SetGlobalTexture(Uniforms._HeightArray, heightTexArray);
                }

                // The biome's ranges are used only when exactly eight are given; a seven-entry
                // array falls back to the component's heightRange.
                if(generator != null && generator.biome.splatTextures.heightRange != null && generator.biome.splatTextures.heightRange.Length == 8)
                {
                    float[] _range = generator.biome.splatTextures.heightRange;
                    terrainMaterial.SetVector(Uniforms._HeightRange0, new Vector4(_range[0], _range[1], _range[2], _range[3]));
                    terrainMaterial.SetVector(Uniforms._HeightRange1, new Vector4(_range[4], _range[5], _range[6], _range[7]));
                    Shader.SetGlobalVector(Uniforms._HeightRange0, new Vector4(_range[0], _range[1], _range[2], _range[3]));
                    Shader.SetGlobalVector(Uniforms._HeightRange1, new Vector4(_range[4], _range[5], _range[6], _range[7]));
                }
                else
                {
                    terrainMaterial.SetVector(Uniforms._HeightRange0, new Vector4(heightRange[0], heightRange[1], heightRange[2], heightRange[3]));
                    terrainMaterial.SetVector(Uniforms._HeightRange1, new Vector4(heightRange[4], heightRange[5], heightRange[6], heightRange[7]));
                    Shader.SetGlobalVector(Uniforms._HeightRange0, new Vector4(heightRange[0], heightRange[1], heightRange[2], heightRange[3]));
                    Shader.SetGlobalVector(Uniforms._HeightRange1, new Vector4(heightRange[4], heightRange[5], heightRange[6], heightRange[7]));
                }

                // The biome keyword and emissive texture are set only with a generator; without
                // one they keep their previous values.
                if (generator != null)
                {
                    SetBiomeKeyword(generator.biome.biomeSkin);
                    
                    if(generator.biome.splatTextures.emissiveTexture != null)
                    {
                        terrainMaterial.SetTexture(Uniforms._EmissiveTex, generator.biome.splatTextures.emissiveTexture);
                        Shader.SetGlobalTexture(Uniforms._EmissiveTex, generator.biome.splatTextures.emissiveTexture);
                    }
                    else
                    {
                        // Black is used when the biome has no emissive texture, so the previous
                        // value on the material and the global slot is replaced.
                        terrainMaterial.SetTexture(Uniforms._EmissiveTex, Texture2D.blackTexture);
                        Shader.SetGlobalTexture(Uniforms._EmissiveTex, Texture2D.blackTexture);
                    }
                }
                
            }

            // Applied outside the biome block, so tiling also updates in design-texture mode. A
            // terrainTiling of zero gives an infinite factor.
            terrainMaterial.SetFloat(Uniforms._TilingFactor, thisTerrain.terrainData.size.x / terrainTiling);
            Shader.SetGlobalFloat(Uniforms._TilingFactor, thisTerrain.terrainData.size.x / terrainTiling);

            if (globalColorMap != null)
            {
                terrainMaterial.SetTexture(Uniforms._GlobalColor, globalColorMap);
            }

            Shader.SetGlobalFloat(Uniforms._HeightBlend, heightBlend);
            
            // Moss and sand are global keywords that exclude each other: each branch disables the
            // other, and any other overlay disables both.
            if(overlayEffect == Biome.Overlay.Moss)
            {
                Shader.DisableKeyword("_OVERLAY_SAND");
                Shader.EnableKeyword("_OVERLAY_MOSS");
                Shader.SetGlobalFloat(Uniforms._BT_MossAmount, mossAmount * 100f);
                Shader.SetGlobalTexture(Uniforms._BT_MossAlbedo, mossAlbedo);
                Shader.SetGlobalTexture(Uniforms._BT_MossNormal, mossNormal);
            }
            else if (overlayEffect == Biome.Overlay.Sand)
            {
                Shader.DisableKeyword("_OVERLAY_MOSS");
                Shader.EnableKeyword("_OVERLAY_SAND");
                Shader.SetGlobalFloat(Uniforms._BT_MossAmount, mossAmount);
                Shader.SetGlobalTexture(Uniforms._BT_MossAlbedo, mossAlbedo);
                Shader.SetGlobalTexture(Uniforms._BT_MossNormal, mossNormal);
            }
            else
            {
                Shader.DisableKeyword("_OVERLAY_MOSS");
                Shader.DisableKeyword("_OVERLAY_SAND");
            }

            Shader.SetGlobalColor(Uniforms._BiomeVfx, footstepVFXColor);

            // The detail keyword follows the biome's detail albedo alone; the metallic and normal
            // textures are sent alongside it as they are.
            if (generator != null && generator.biome.splatTextures.detailAlbedo != null)
            {
                Shader.EnableKeyword("_DETAIL_BIOME");

                Shader.SetGlobalTexture(Uniforms._BT_DetailAlbedo, generator.biome.splatTextures.detailAlbedo );
                Shader.SetGlobalTexture(Uniforms._BT_DetailMetallic, generator.biome.splatTextures.detailMetallic );
                Shader.SetGlobalTexture(Uniforms._BT_DetailNormal, generator.biome.splatTextures.detailNormal );
            }
            else
            {
                Shader.DisableKeyword("_DETAIL_BIOME");
            }
            //Force GI to update
            if (Terrain.activeTerrain != null && updateGI )
            {
                // Refreshes GI materials over a 2048 by 2048 region from the origin of
                // Terrain.activeTerrain, which need not be this terrain when several are loaded.
                Terrain.activeTerrain.UpdateGIMaterials(0, 0, 2048, 2048);
            }
        }
        /// <summary>
        /// Overload that always requests the GI refresh.
        /// </summary>
        public void UpdateMaterial()
        {
            UpdateMaterial(true);
        }


        /// <summary>
        /// Copies the top mip of each texture into one layer of a mipmapped array. Apply(true,
        /// true) then regenerates the smaller mips, uploads, and makes the array no longer readable
        /// from script. Size comes from tex[0]; every texture must be readable and have its pixel
        /// count, and a null or empty tex throws. The array uses the given format, not the sources'
        /// format.
        /// </summary>
        public static Texture2DArray BuildArray(Texture2D[] tex, TextureFormat format, bool linear, string name)
        {
            int width = tex[0].width;
            int height = tex[0].height;
            int layerCount = tex.Length;

            int mips = tex[0].mipmapCount;

            Texture2DArray texarray = new Texture2DArray(width, height, layerCount, format, true, linear);

            for (int i = 0; i < layerCount; i++)
            {
                // Only mip 0 is copied; this inner loop runs once.
                for (int m = 0; m < 1; m++)
                {
                    Color32[] pix = tex[i].GetPixels32(m);
                    texarray.SetPixels32(pix, i, m);
                }
            }

            texarray.Apply(true, true);
            texarray.name = name;

            return texarray;
        }

        public static Texture2DArray Build1PxArray()
        {
            // Eight 1x1 mid-grey layers, linear and without mips, made non-readable after upload.
            Texture2DArray output = new Texture2DArray(1, 1, 8, TextureFormat.ARGB32, false, true);

            for (int i = 0; i < 8; i++)
            {
                Color32[] blank = new Color32[1] { new Color32(127, 127, 127, 127) };
                output.SetPixels32(blank, i);
            }
            output.Apply(true, true);
            output.name = "1PX Array";

            return output;
        }

        /// <summary>
        /// Keeps only the green and alpha channels of each normal map and packs two maps into each
        /// RGBA output: output k holds map 2k in red and green and map 2k+1 in blue and alpha. It
        /// reads tex[0] to tex[7] at mip 0, so eight readable maps with tex[0]'s pixel count are
        /// needed. Outputs are linear mipmapped ARGB32, left readable by Apply(true, false), and
        /// compressed at high quality when asked.
        /// </summary>
        public static Texture2D[] PackNormalTex(Texture2D[] tex, bool compress, bool highQuality)
        {
            int width = tex[0].width;
            int height = tex[0].height;

            int layerCount = tex.Length;

            int mips = tex[0].mipmapCount;

            Color32[] layer1 = tex[0].GetPixels32(0);
            Color32[] layer2 = tex[1].GetPixels32(0);
            Color32[] layer3 = tex[2].GetPixels32(0);
            Color32[] layer4 = tex[3].GetPixels32(0);
            Color32[] layer5 = tex[4].GetPixels32(0);
            Color32[] layer6 = tex[5].GetPixels32(0);
            Color32[] layer7 = tex[6].GetPixels32(0);
            Color32[] layer8 = tex[7].GetPixels32(0);

            Color32[] packed1 = new Color32[layer1.Length];
            Color32[] packed2 = new Color32[layer1.Length];
            Color32[] packed3 = new Color32[layer1.Length];
            Color32[] packed4 = new Color32[layer1.Length];

            for (int i = 0; i < packed1.Length; i++)
            {
                packed1[i] = new Color32(layer1[i].g, layer1[i].a, layer2[i].g, layer2[i].a);
                packed2[i] = new Color32(layer3[i].g, layer3[i].a, layer4[i].g, layer4[i].a);
                packed3[i] = new Color32(layer5[i].g, layer5[i].a, layer6[i].g, layer6[i].a);
                packed4[i] = new Color32(layer7[i].g, layer7[i].a, layer8[i].g, layer8[i].a);
            }

            Texture2D[] result = new Texture2D[4];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new Texture2D(width, height, TextureFormat.ARGB32, true, true);
            }


            result[0].SetPixels32(packed1);
            result[1].SetPixels32(packed2);
            result[2].SetPixels32(packed3);
            result[3].SetPixels32(packed4);

            result[0].Apply(true, false);
            result[1].Apply(true, false);
            result[2].Apply(true, false);
            result[3].Apply(true, false);

            if (compress)
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i].Compress(true);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the red channel of eight height maps and stores four per output: map k lands in
        /// output k / 4, channel k % 4, so map 5 goes to result[1].g. Outputs use the default
        /// Texture2D format with mips and stay readable; compression is optional.
        /// </summary>
        public static Texture2D[] PackHeightmapTex(Texture2D[] tex, bool compress, bool highQuality)
        {
            int width = tex[0].width;
            int height = tex[0].height;

            int layerCount = tex.Length;

            int mips = tex[0].mipmapCount;

            Color32[] layer1 = tex[0].GetPixels32(0);
            Color32[] layer2 = tex[1].GetPixels32(0);
            Color32[] layer3 = tex[2].GetPixels32(0);
            Color32[] layer4 = tex[3].GetPixels32(0);
            Color32[] layer5 = tex[4].GetPixels32(0);
            Color32[] layer6 = tex[5].GetPixels32(0);
            Color32[] layer7 = tex[6].GetPixels32(0);
            Color32[] layer8 = tex[7].GetPixels32(0);

            Color32[] packed1 = new Color32[layer1.Length];
            Color32[] packed2 = new Color32[layer1.Length];

            for (int i = 0; i < packed1.Length; i++)
            {
                packed1[i] = new Color32(layer1[i].r, layer2[i].r, layer3[i].r, layer4[i].r);
                packed2[i] = new Color32(layer5[i].r, layer6[i].r, layer7[i].r, layer8[i].r);
            }

                Texture2D[] result = new Texture2D[2];

            result[0] = new Texture2D(width, height);

            result[0].SetPixels32(packed1);
 
            result[0].Apply(true, false);

            result[1] = new Texture2D(width, height);

            result[1].SetPixels32(packed2);

            result[1].Apply(true, false);

            if (compress)
            {
                result[0].Compress(true);
                result[1].Compress(true);
            }

            return result;
        }

        /// <summary>
        /// Packs without compression, builds a linear two-layer array, then destroys the two
        /// intermediate textures, since the array holds its own pixel copy.
        /// </summary>
        public static Texture2DArray PackHeightmaps(Texture2D[] tex, bool highQuality)
        {
            Texture2D[] extractableHM = PackHeightmapTex(tex, false, highQuality);

            Texture2DArray texArray = BuildArray(extractableHM, TextureFormat.RGBA32, true, "Heightmap Texture Array");
            DestroyImmediate(extractableHM[0]);
            DestroyImmediate(extractableHM[1]);
            return texArray;
        }

        /// <summary>
        /// Chooses the eight layer texture sources, clears the cached arrays so they are rebuilt
        /// from those sources, then applies the material through SetMaterial and UpdateMaterial.
        /// The generator biome comes first when it has eight albedos with the first one set; the
        /// terrain's own layers come next. The 8x8 sizes are used for the blank fills when no
        /// source supplies one.
        /// </summary>
        public void UpdateTerrainTextures()
        {
            int albedoWidth = 8;
            int albedoHeight = 8;
            int normalWidth = 8;
            int normalHeight = 8;
            int heightWidth = 8;
            int heightHeight = 8;

            bool _updateTextures = false;

            // A list that is missing or not eight long is replaced with eight empty slots, because
            // the per-layer loop below indexes up to maxSplats.
            if (terrainAlbedo == null || terrainAlbedo.Length != 8)
            {
                terrainAlbedo = new Texture2D[8];
            }

            if (terrainNormal == null || terrainNormal.Length != 8)
            {
                terrainNormal = new Texture2D[8];
            }

            if (terrainHeights == null || terrainHeights.Length != 8)
            {
                terrainHeights = new Texture2D[8];
            }


            // Eight generator albedo textures, the first of them set, replace the arrays above,
            // even one just allocated.
            if (generator != null && generator.biome.splatTextures.albedoTextures != null && generator.biome.splatTextures.albedoTextures.Length == 8 && terrainAlbedo.Length == 8 && generator.biome.splatTextures.albedoTextures[0] != null)
            {
                Biome.SplatTextures _Splats = generator.biome.splatTextures;
                // Assigned by reference, so the component's lists become the biome's own arrays;
                // heights and normals are taken as the biome holds them.
                terrainAlbedo = _Splats.albedoTextures;
                terrainHeights = _Splats.heightTextures;
                terrainNormal = _Splats.normalTextures;

                albedoWidth = terrainAlbedo[0].width;
                albedoHeight = terrainAlbedo[0].height;

                // Overlay, moss and footstep settings follow the biome whenever its textures are
                // taken.
                overlayEffect = _Splats.overlayEffect;

                mossAlbedo = _Splats.mossAlbedo;
                mossNormal = _Splats.mossNormal;
                mossAmount = _Splats.mossAmount;

                footstepVFXColor = _Splats.footstepVFXColor;

                if (terrainNormal[0] != null)
                {
                    normalWidth = terrainNormal[0].width;
                    normalHeight = terrainNormal[0].height;
                }
                if (terrainHeights[0] != null)
                {
                    heightWidth = terrainHeights[0].width;
                    heightHeight = terrainHeights[0].height;
                }

                _updateTextures = true;
            }

            //If we previously cleaned, we need some level of new terrain info
            if(thisTerrain.terrainData.terrainLayers[0] == null && generator.biome.isCleaned)
            {
                // When the terrain has no first layer and the biome is cleaned, the material is
                // set up from whatever the lists hold and the method ends, skipping the layer
                // read, blank fills and array clearing. The check reads terrainLayers[0] and
                // generator.biome, so it needs at least one layer and a TerrainGenerator.
                SetMaterial();
                UpdateMaterial();
                return;
            }


            if (!_updateTextures && thisTerrain.terrainData.terrainLayers.Length > 0 )
            {
                // In this fallback, diffuse and normal maps come from the terrain's layers. The
                // loop reads eight, so the terrain needs at least eight layers. Heights are not
                // taken from layers and keep their previous entries.
                Debug.Log("Setting terrain textures directly from terrain splats");

                TerrainLayer[] layers = thisTerrain.terrainData.terrainLayers;

                for (int i = 0; i < 8; i++)
                {
                    terrainAlbedo[i] = layers[i].diffuseTexture;
                    terrainNormal[i] = layers[i].normalMapTexture;
                }

                albedoWidth = terrainAlbedo[0].width;
                albedoHeight = terrainAlbedo[0].height;
                if (terrainNormal[0] != null)
                {
                    normalWidth = terrainNormal[0].width;
                    normalHeight = terrainNormal[0].height;
                }
                if (terrainHeights[0] != null)
                {
                    heightWidth = terrainHeights[0].width;
                    heightHeight = terrainHeights[0].height;
                }
                _updateTextures = true;
            }

            if(!_updateTextures)
                Debug.LogError("Unable to load textures for terrain material!");

            if(blankAlbedo == null || blankAlbedo.Length != albedoWidth * albedoHeight || blankAlbedoTex == null)
            {
                // The blank albedo is opaque white at the albedo size, rebuilt when missing or
                // when the size changes; 1024x1024 sources give 1,048,576 pixels.
                blankAlbedo = new Color32[albedoWidth * albedoHeight];

                for (int i = 0; i < blankAlbedo.Length; i++)
                {
                    blankAlbedo[i] = new Color32(255, 255, 255, 255);
                }

                blankAlbedoTex = new Texture2D(albedoWidth, albedoHeight);
                blankAlbedoTex.SetPixels32(blankAlbedo);
                blankAlbedoTex.Apply();
                blankAlbedoTex.Compress(false);
            }

            if (blankNormal == null || blankNormal.Length != normalWidth * normalHeight || blankNormalTex == null)
            {
                // The blank normal is a constant fill at the normal size, rebuilt under the same
                // size rule as the albedo.
                blankNormal = new Color32[normalWidth * normalHeight];

                for (int i = 0; i < blankNormal.Length; i++)
                {
                    blankNormal[i] = new Color32(255, 128, 255, 128);
                }

                blankNormalTex = new Texture2D(normalWidth, normalHeight);
                blankNormalTex.SetPixels32(blankNormal);
                blankNormalTex.Apply();
                blankNormalTex.Compress(false);
            }

            if (blankHeight == null || blankHeightTex == null && blankHeight.Length != heightWidth * heightHeight)
            {
                // The blank height is opaque white at the height size.
                blankHeight = new Color32[heightWidth * heightHeight];

                for (int i = 0; i < blankHeight.Length; i++)
                {
                    blankHeight[i] = new Color32(255, 255, 255, 255);
                }

                blankHeightTex = new Texture2D(heightWidth, heightHeight);
                blankHeightTex.SetPixels32(blankHeight);
                blankHeightTex.Apply();
                blankHeightTex.Compress(false);
            }

            if(_albedoTexArray != null)
            {
                // Dropping the cached arrays makes the lazy getters rebuild them from the lists
                // chosen above on their next read in UpdateMaterial. DestroyImmediate frees them
                // at once, also in edit mode.
                DestroyImmediate(_albedoTexArray);
                _albedoTexArray = null;
            }

            if (_normalTexArray != null)
            {
                DestroyImmediate(_normalTexArray);
                _normalTexArray = null;
            }

            if (_heightTexArray != null)
            {
                DestroyImmediate(_heightTexArray);
                _heightTexArray = null;
            }

            // terrainAlbedo[0] must be non-null here, or this read throws.
            int mipsCount = terrainAlbedo[0].mipmapCount;
            int normalMipsCount = terrainNormal[0] != null ? terrainNormal[0].mipmapCount : 0;
            int heightMipsCount = terrainHeights[0] != null ? terrainHeights[0].mipmapCount : 0;

            for (int i = 0; i < maxSplats; i++)
            {
                // DXT5 albedo and normal textures go to SetTextureFlags. Any other format logs an
                // error with the texture as its context object, and present height textures go to
                // SetTextureFlags whatever their format.
                if (terrainAlbedo[i] != null && terrainAlbedo[i].format == TextureFormat.DXT5)
                {
                    SetTextureFlags(terrainAlbedo[i]);
                }
                else if (terrainAlbedo[i] != null && terrainAlbedo[i].format != TextureFormat.DXT5)
                {
                    Debug.LogError("Texture " + terrainAlbedo[i] + " is missing an alpha channel!", terrainAlbedo[i]);
                }

                if (terrainNormal[i] != null && terrainNormal[i].format == TextureFormat.DXT5)
                {
                    SetTextureFlags(terrainNormal[i]);
                }
                else if (terrainNormal[i] != null && terrainNormal[i].format != TextureFormat.DXT5)
                {
                    Debug.LogError("Texture " + terrainNormal[i] + " is missing an alpha channel!", terrainNormal[i]);
                }

                if (terrainHeights != null && terrainHeights[i] != null)
                {
                    SetTextureFlags(terrainHeights[i]);
                }
            }

            // Material setup comes last, after the lists and arrays are settled.
            SetMaterial();
            UpdateMaterial();

        }

        /// <summary>
        /// Finds or adds the TerrainEdge. An existing edge, whether already assigned or found on
        /// the object, is rebuilt; a newly added one is not rebuilt here.
        /// </summary>
        public void GenerateTerrainEdge()
        {
            if (edge == null)
            {
                edge = GetComponent<TerrainEdge>();
                Debug.Log(edge);
                if(edge == null)
                {
                    edge = gameObject.AddComponent<TerrainEdge>();
                }
                else
                {
                    edge.RebuildEdges();
                }
            }
            else
            {
                edge.RebuildEdges();
            }
        }

        /// <summary>
        /// Needs a TerrainGenerator on the same object, because the biome skin is read straight
        /// through GetComponent. In play mode, a non-urban terrain gets a TerrainEdge added when
        /// none is assigned. An urban terrain in play mode only creates the irradiance volume and
        /// returns, skipping texture and material setup.
        /// </summary>
        void OnEnable()
        {
            // Reset so the next SetTerrainShader call assigns a shader even when the quality is
            // unchanged.
            terrainQuality = -1;
            bool urbanCheck = gameObject.GetComponent<TerrainGenerator>().biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech;
            if (Application.isPlaying)
            {
                if (edge == null && !urbanCheck)
                {
                    edge = gameObject.AddComponent<TerrainEdge>();
                }
            }
            if(Application.isPlaying && urbanCheck)
            {
                IrradianceVolume.CreateIrradianceVolume();
                return;
            }
            UpdateTerrainTextures();
            Shader.EnableKeyword("_TERRAIN_FAR"); //Need to set keyword or raycasts fail
            // The distance settings, and in the editor shadow casting, are applied again on each
            // enable.
            thisTerrain.basemapDistance = 600;
            thisTerrain.detailObjectDistance = 500;

            if(!Application.isPlaying)
            {
                thisTerrain.castShadows = true;
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame and is meant for play mode; in edit mode an
        /// object has to be removed with DestroyImmediate.
        /// </summary>
        void SafeDestroy(UnityEngine.Object obj)
        {
            if (Application.isPlaying)
                Destroy(obj);
            else
                DestroyImmediate(obj);
        }

        /// <summary>
        /// Frees only the arrays and the HSV texture this component created; biome-provided arrays
        /// are left alone. Clearing the fields lets the lazy getters rebuild on the next use. Edges
        /// flagged BuiltInEditor are kept; others are destroyed and the field cleared, so OnEnable
        /// or GenerateTerrainEdge creates a new one.
        /// </summary>
        void OnDisable()
        {
            if(_albedoTexArray != null)
            {
                SafeDestroy(albedoTexArray);
                _albedoTexArray = null;
            }

            if (_normalTexArray != null)
            {
                SafeDestroy(_normalTexArray);
                _normalTexArray = null;
            }

            if (_heightTexArray != null)
            {
                SafeDestroy(_heightTexArray);
                _heightTexArray = null;
            }

            if (_blankHSVTex != null)
            {
                SafeDestroy(_blankHSVTex);
                _blankHSVTex = null;
            }

            if (edge != null && !edge.BuiltInEditor)
            {
                Destroy(edge);
                edge = null;
            }
        }

        /// <summary>
        /// Runs in the editor when a serialized field changes or the script loads, and reapplies
        /// the material with a GI refresh so inspector edits show at once.
        /// </summary>
        void OnValidate()
        {
            UpdateMaterial();
        }
    }
}
