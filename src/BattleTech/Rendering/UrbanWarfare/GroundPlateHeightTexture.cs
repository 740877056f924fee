/*
 * Samples terrain height at a fixed 8 by 8 grid of positions by raycasting, stores the heights in
 * an 8x8 float texture and publishes it as the global _GroundHeightTex with the _URBAN keyword
 * enabled. The texture is rebuilt on each enable; on disable it is destroyed and the keyword is
 * turned off.
 */
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
    public class GroundPlateHeightTexture : MonoBehaviour
    {
        private static class Uniforms
        {
            internal static readonly int _GroundHeightTex = Shader.PropertyToID("_GroundHeightTex");
        }

        private static readonly float[] k_xOffset = { -924f, -600f, -396f, -132f, 132f, 396f, 600f, 924f };
        private static readonly float[] k_yOffset = { -945.6454f, -675.461f, -405.2766f, -135.0922f, 135.0922f, 405.2766f, 675.461f, 945.6454f };
        private Texture2D heightTex;

        private void GenerateHeightTex()
        {
            // Point filtering and clamping keep each texel as one exact sample, with no blending
            // between neighbours.
            heightTex = new Texture2D(8, 8, TextureFormat.RFloat, false, true)
            {
                wrapMode = TextureWrapMode.Clamp,
                filterMode = FilterMode.Point
            };

            Color[] data = new Color[64];
            for (int i = 0; i < 8; ++i)
            {
                for (int j = 0; j < 8; ++j)
                {
                    // Raycast to determine height
                    RaycastHit hit;
                    // Rays start at height 100 (100000/1000) and reach down 1000 units, hitting
                    // only the Terrain layer; a miss stores black, which reads as height 0.
                    if (Physics.Raycast(new Vector3(k_xOffset[i], 100000f / 1000f, k_yOffset[j]), Vector3.down, out hit, 1000f, 1 << LayerMask.NameToLayer("Terrain")))
                    {
                        // Column i and row j map to texel 8*j+i, so x offset i=2 with y offset j=5
                        // lands at index 42.
                        data[8 * j + i] = new Color(hit.point.y, hit.point.y, hit.point.y);
                    }
                    else
                    {
                        data[8 * j + i] = Color.black;
                    }
                }
            }

            heightTex.SetPixels(data);
            // Passing true frees the CPU copy of the pixels, so the texture can't be read or
            // edited after this call.
            heightTex.Apply(false, true);
        }

        private void OnEnable()
        {
            GenerateHeightTex();
            Shader.SetGlobalTexture(Uniforms._GroundHeightTex, heightTex);
            Shader.EnableKeyword("_URBAN");
        }

        private void OnDisable()
        {
            if (heightTex != null)
            {
                DestroyImmediate(heightTex);
                heightTex = null;
            }

            Shader.DisableKeyword("_URBAN");
        }
    }
}
