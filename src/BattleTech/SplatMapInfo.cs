using ZENVORIA.Logging;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

using Object = UnityEngine.Object;
using fastJSON;

namespace BattleTech
{
    //Holds color information embedded in the heightmap.
    public class SplatMapInfo : MonoBehaviour
    {
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("MapExport");

        public static readonly int mapBoundaryWidth = 50;

        [SerializeField]
        public Texture2D waterMask;
        private MaskInfo waterMaskPixels;

        [SerializeField]
        public Texture2D forestMask;
        private MaskInfo forestMaskPixels;

        [SerializeField]
        public Texture2D roughMask;
        private MaskInfo roughMaskPixels;

        [SerializeField]
        [FormerlySerializedAs("lavaMask")]
        public Texture2D customMask;
        private MaskInfo customMaskPixels;

        [SerializeField] 
        public Texture2D roadMask;
        private MaskInfo roadMaskPixels;

        [SerializeField]
        public Texture2D polishMask0;

        [SerializeField]
        public Texture2D polishMask1;

        [SerializeField]
        public Texture2D polishMask2;

        [SerializeField]
        public Texture2D polishMask3;

        [SerializeField]
        public Texture2D polishMask4;

        [SerializeField]
        public Texture2D polishMask5;

        [SerializeField]
        public Texture2D polishMask6;

        [SerializeField]
        public Texture2D polishMask7;

        [SerializeField]
        public Texture2D heightControl;

        [SerializeField]
        public Texture2D clearMask;

        [SerializeField]
        public Texture2D deepWaterMask;
        private MaskInfo deepWaterMaskPixels;

        [SerializeField]
        public Texture2D impassableMask;
        private MaskInfo impassableMaskPixels;

        //Values larger than this on the mask value (after decoding) will be considered a mask at that coordinate
        [SerializeField]
        public float ValueThreshold;

        //The above decoded data of the splatmaps. 
        //Each position represents a different mask, so x,y = (forest | water | lava | rough)
        private TerrainMaskFlags[] terrainData;

        /// <summary>
        /// All indexing uses the water mask's size, which is zero when it is unassigned. The other
        /// masks must match it.
        /// </summary>
        public int Width { get { return waterMask == null ? 0 : waterMask.width; } }
        public int Height { get { return waterMask == null ? 0 : waterMask.height; } }

        /// <summary>
        /// Converts a 2D x,y coordinate to a 1D index in the grid space, ordered by rows.
        /// </summary>
        /// <param name="x">0 to Size.X</param>
        /// <param name="y">0 to Size.Y</param>
        /// <returns></returns>
        private int getIndexFromCoords(int x, int y)
        {
            // Out-of-range coordinates are clamped, not rejected. x = -3 becomes 0, and anything
            // past the edge becomes Width or Height. A y of Height lands past the last row, so
            // callers must treat that as outside the map.
            if (x < 0)
                x = 0;
            else if (x > Width)
                x = Width;
            if (y < 0)
                y = 0;
            else if (y > Height)
                y = Height;

            // Row-major order, the same as GetPixels. On a 512-wide mask, (10, 2) gives 2*512 + 10
            // = 1034.
            return y * Width + x;
        }

        /// <summary>
        /// Gets the decoded splat data of the world position given.
        /// </summary>
        /// <param name="worldPos">world position</param>
        /// <returns></returns>
        public TerrainMaskFlags GetTerrainDataAtCoords(Vector3 worldPos)
        {
            // Requires LoadSplatData to have filled terrainData and an active Terrain in the
            // scene. The position's offset inside the terrain is scaled to mask pixels. With the
            // terrain at x=0, 1024 units wide and a 512-pixel mask, x=300 gives 300/1024*512 =
            // 150. The int cast truncates fractions toward zero.
            var terrain = Terrain.activeTerrain;
            var terrainPos = terrain.transform.position;
            var normalizedX = (int) ((worldPos.x - terrainPos.x) / terrain.terrainData.size.x * Width);
            var normalizedZ = (int) ((worldPos.z - terrainPos.z) / terrain.terrainData.size.z * Height);
            var index = getIndexFromCoords(normalizedX, normalizedZ);

            // A y clamped to Height gives an index at or past the end (512*512 + x on a 512x512
            // mask). So positions beyond the far edge read as None rather than throwing.
            if (index >= terrainData.Length)
                return TerrainMaskFlags.None;

            return terrainData[index];
        }

        #region Check specific terrain based on the return of GetTerrainDataAtCoords
        /// <summary>
        /// One pixel can carry several flags at once, so each check tests a single bit instead of
        /// comparing for equality.
        /// </summary>
        public static bool IsWater(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Water) != 0; }
        public static bool IsDeepWater(TerrainMaskFlags value) { return (value & TerrainMaskFlags.DeepWater) != 0; }
        public static bool IsForest(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Forest) != 0; }
        public static bool IsRough(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Rough) != 0; }
        public static bool IsCustom(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Custom) != 0; }
        public static bool IsRoad(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Road) != 0; }
        public static bool IsImpassable(TerrainMaskFlags value) { return (value & TerrainMaskFlags.Impassable) != 0; }
        public static bool IsDestroyedBuilding(TerrainMaskFlags value) { return (value & TerrainMaskFlags.DestroyedBuilding) != 0; }
        public static bool IsMapBoundary(TerrainMaskFlags value) { return (value & TerrainMaskFlags.MapBoundary) != 0; }
        public static bool IsDropshipLandingZone(TerrainMaskFlags value) { return (value & TerrainMaskFlags.DropshipLandingZone) != 0; }
        public static bool IsDropPodLandingZone(TerrainMaskFlags value) { return (value & TerrainMaskFlags.DropPodLandingZone) != 0; }
        public static bool IsDangerousLocation(TerrainMaskFlags value) { return (value & TerrainMaskFlags.DangerousLocation) != 0; }
        #endregion

        /// <summary>
        /// Is used to grab the correct color mask for the passed terrain type
        /// </summary>
        /// <param name="terrainMask">A valid TerrainMask.TerrainMaskGroups value used to retrieve the correct color mask</param>
        /// <returns>The color data in Texture2D form</returns>
        public Texture2D GetMaskTexture(TerrainMaskFlags terrainMask)
        {
            Texture2D maskTexture = null;

            // Only single-flag values have a texture. Combined flags or any other flag return
            // null.
            switch (terrainMask)
            {
                case TerrainMaskFlags.Water:
                    maskTexture = waterMask;
                    break;
                case TerrainMaskFlags.DeepWater:
                    maskTexture = deepWaterMask;
                    break;
                case TerrainMaskFlags.Rough:
                    maskTexture = roughMask;
                    break;
                case TerrainMaskFlags.Forest:
                    maskTexture = forestMask;
                    break;
                case TerrainMaskFlags.Custom:
                    maskTexture = customMask;
                    break;
                case TerrainMaskFlags.Road:
                    maskTexture = roadMask;
                    break;
                case TerrainMaskFlags.Impassable:
                    maskTexture = impassableMask;
                    break;
            }

            return maskTexture;
        }

        public void LoadSplatData()
        {
            // The loop below reads every mask with the same index i, so differing sizes would
            // misalign pixels or overrun an array. On a mismatch, terrainData keeps whatever it
            // held before.
            if (!CheckSplatDimensionsAreSame())
            {
                logger.LogError("Splat maps are different dimensions! They need to be the same");
                return;
            }

            var waterData = waterMask.GetPixels();
            var deepWaterData = deepWaterMask.GetPixels();
            var forestData = forestMask.GetPixels();
            var roughData = roughMask.GetPixels();
            var customData = customMask.GetPixels();
            var roadData = roadMask.GetPixels();
            var impassableData = impassableMask.GetPixels();

            // Sized from the water mask. A pixel gets every flag whose mask grayscale is strictly
            // above ValueThreshold, so one pixel can be both Forest and Rough.
            terrainData = new TerrainMaskFlags[waterData.Length];

            for (var i = 0; i < terrainData.Length; i++)
            {
                if (waterData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Water;
                if (deepWaterData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.DeepWater;

                if (forestData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Forest;
                if (roughData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Rough;

                if (customData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Custom;
                if (roadData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Road;

                if (impassableData[i].grayscale > ValueThreshold)
                    terrainData[i] |= TerrainMaskFlags.Impassable;
            }
        }

        /// <summary>
        /// sanity check to see if the splat maps are different sizes. 
        /// they should all be the same size otherwise the maps will look wrong
        /// </summary>
        private bool CheckSplatDimensionsAreSame()
        {
            // Checks every mask before returning so that each mismatch is logged, not only the
            // first.
            bool isAllPixelPainted = true;

            var waterMaskHeight = waterMask.height;
            if (deepWaterMask.height != waterMaskHeight)
            {
                logger.LogWarning("deepWaterMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            if (forestMask.height != waterMaskHeight)
            {
                logger.LogWarning("forestMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            if (roughMask.height != waterMaskHeight)
            {
                logger.LogWarning("roughMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            if (customMask.height != waterMaskHeight)
            {
                logger.LogWarning("customMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            if (roadMask.height != waterMaskHeight)
            {
                logger.LogWarning("roadMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            if (impassableMask.height != waterMaskHeight)
            {
                logger.LogWarning("impassableMask has a different height than the waterMask");
                isAllPixelPainted = false;
            }
            
            var waterMaskWidth = waterMask.width;
            if (deepWaterMask.width != waterMaskWidth)
            {
                logger.LogWarning("deepWaterMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            if (forestMask.width != waterMaskWidth)
            {
                logger.LogWarning("forestMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            if (roughMask.width != waterMaskWidth)
            {
                logger.LogWarning("roughMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            if (customMask.width != waterMaskWidth)
            {
                logger.LogWarning("customMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            if (roadMask.width != waterMaskWidth)
            {
                logger.LogWarning("roadMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            if (impassableMask.width != waterMaskWidth)
            {
                logger.LogWarning("impassableMask has a different width than the waterMask");
                isAllPixelPainted = false;
            }
            return isAllPixelPainted;
        }

        /// <summary>
        /// Used when we want to export new water mask data
        /// </summary>
        private void LoadDesignMasks()
        {
            // Each call repacks from the textures, discarding any edits made to the previous
            // MaskInfo copies.
            waterMaskPixels = new MaskInfo(waterMask);
            deepWaterMaskPixels = new MaskInfo(deepWaterMask);
            forestMaskPixels = new MaskInfo(forestMask);
            roughMaskPixels = new MaskInfo(roughMask);
            customMaskPixels = new MaskInfo(customMask);
            roadMaskPixels = new MaskInfo(roadMask);
            impassableMaskPixels = new MaskInfo(impassableMask);
        }

        /// <summary>
        /// Ensures that the road map is exclusive, in the sense that if a road pixel is painted
        /// all other pixels on all other maps at that exact pixel are removed.
        /// </summary>
        public void MakeRoadMaskExclusive()
        {
            // Edits only the packed copies; the textures themselves are not written here.
            LoadDesignMasks();

            for (var i = 0; i < roadMaskPixels.Size; ++i)
            {
                // The indexer only ever returns pure black or pure white, so this exact comparison
                // is reliable.
                if (roadMaskPixels[i] == Color.black)
                    continue;

                waterMaskPixels[i] = Color.black;
                deepWaterMaskPixels[i] = Color.black;
                forestMaskPixels[i] = Color.black;
                roughMaskPixels[i] = Color.black;
                customMaskPixels[i] = Color.black;
                impassableMaskPixels[i] = Color.black;
            }
        }

        /// <summary>
        /// Used when we want to export new water mask data
        /// </summary>
        public void LoadDesignMasksForWaterPainting()
        {
            LoadDesignMasks();

            // Water and deep water start all black, so only pixels later passed to SetWaterPixel
            // end up as water. The other masks keep their painted content.
            waterMaskPixels = new MaskInfo(waterMask.width, waterMask.height);
            deepWaterMaskPixels = new MaskInfo(deepWaterMask.width, deepWaterMask.height);
        }

        /// <summary>
        /// Used when we action will paint a water pixel
        /// </summary>
        /// <param name="pixelX"></param>
        /// <param name="pixelY"></param>
        /// <param name="deepWater"></param>
        public void SetWaterPixel(int pixelX, int pixelY, bool deepWater)
        {
            // Coordinates use the water mask's width, which these MaskInfo copies share, so both
            // address the same pixel.
            var index = getIndexFromCoords(pixelX, pixelY);

            // Water overrides every other mask at this pixel, road included. Deep water is always
            // painted together with plain water.
            waterMaskPixels[index] = Color.white;
            deepWaterMaskPixels[index] = deepWater ? Color.white : Color.black;
            forestMaskPixels[index] = Color.black;
            roughMaskPixels[index] = Color.black;
            customMaskPixels[index] = Color.black;
            roadMaskPixels[index] = Color.black;
            impassableMaskPixels[index] = Color.black;
        }

        /// <summary>
        /// MaskInfo is used to help optimize our texture lookups.
        /// Since we are just using black and white masks, we can store all of that color
        /// as a single bit, we dont need a whole byte many bytes to store it
        /// So we store 8 in a single byte.
        /// </summary>
        public class MaskInfo
        {
            /// <summary>
            /// Pixel i lives in byte i/8 at bit i%8, lowest bit first. For example, pixel 13 is
            /// byte 1, bit 5.
            /// </summary>
            public byte[] pixels;

            // i am using the actual width/height here instead of a simplier x,y flattening approach because that seems more confusing when trying to compare the pixels with the texture 
            public int width;
            public int height;

            int _size;
            public int Size { get { return _size; } }

            private const int BYTE_SIZE = 8;
            private const byte ONE_BYTE = 1;

            public MaskInfo(Texture2D texture)
            {
                TextureToByteArray(texture);
            }

            public MaskInfo(int width, int height)
            {
                this.width = width;
                this.height = height;
                _size = width * height;
                // Rounds up so a partial last byte still holds the tail. A 10x10 mask has 100
                // pixels and needs 13 bytes.
                int byteCount = Mathf.CeilToInt(_size / (float)BYTE_SIZE);
                pixels = new byte[byteCount];
            }

            public Color this[int i]
            {
                get { return GetByteArrayColor(i); }
                set { SetByteArrayColor(i, value); }
            }

            /// <summary>
            /// Same row-major order as getIndexFromCoords and Texture2D.GetPixel, but with no
            /// clamping.
            /// </summary>
            public Color this[int x, int y]
            {
                get
                {
                    var i = (y * width) + x;
                    return this[i];
                }
                set
                {
                    var i = (y * width) + x;
                    this[i] = value;
                }
            }

            private void TextureToByteArray(Texture2D texture)
            {
                var pixelCount = texture.width * texture.height;
                var byteCount = Mathf.CeilToInt(pixelCount / (float)BYTE_SIZE);
                width = texture.width;
                height = texture.height;
                _size = width * height;
                pixels = new byte[byteCount];

                for (var i = 0; i < pixelCount; ++i)
                {
                    var xCoord = i % texture.width;
                    var yCoord = Mathf.FloorToInt(i / texture.width); // intentional integer division
                    SetByteArrayColor(i, texture.GetPixel(xCoord, yCoord));
                }
            }

            /// <summary>
            /// Alpha is ignored. Any non-zero red, green or blue sets the bit, so dark grey counts
            /// as white.
            /// </summary>
            private void SetByteArrayColor(int pixelIndex, Color c)
            {
                var byteIndex = pixelIndex / BYTE_SIZE;
                var bitIndex = (byte)(pixelIndex % BYTE_SIZE);

                // anything that isnt total black is white for now since all of these are black and white masks
                if (c.r != 0 || c.g != 0 || c.b != 0)
                {
                    //https://stackoverflow.com/questions/10054604/set-bits-of-integer-from-true-to-false-in-c-sharp
                    pixels[byteIndex] |= (byte)(ONE_BYTE << bitIndex);
                }
                else
                {
                    // Clears only this pixel's bit, leaving the seven other pixels that share the
                    // byte untouched.
                    pixels[byteIndex] &= (byte)~(ONE_BYTE << bitIndex);
                }
            }

            private Color GetByteArrayColor(int pixelIndex)
            {
                var byteIndex = pixelIndex / BYTE_SIZE;
                var bitIndex = (byte)(pixelIndex % BYTE_SIZE);

                // https://stackoverflow.com/questions/17622067/c-sharp-if-bit-is-set
                return (pixels[byteIndex] >> bitIndex & ONE_BYTE) > 0 ? Color.white : Color.black;
            }

        }
    }
}
