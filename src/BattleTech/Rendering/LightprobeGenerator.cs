using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Places light probe positions in a grid over the main terrain, with stacked columns on urban
    /// maps.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(LightProbeGroup))]
    public class LightprobeGenerator : MonoBehaviour
    {
        private Terrain mainTerrain;

        private LightProbeGroup probeGroup;

        [SerializeField]
        private int version = -1;

        private static readonly int versionNumber = 7;

        //distance between the lightprobes
        public static readonly float probeSpacing = 64.0f;

        //height above terrain to place the probes
        private static readonly float probeHeightStart = 1.0f;
        private static readonly float probeHeightMed = 20.0f;
        private static readonly float probeHeightEnd = 60.0f;
        //height range above the hit point over which probes are stacked for urban terrains
        private static readonly int urbanHeight = 256;

        /// <summary>
        /// Regenerate the lightprobe positions in the scene, assuming one exists
        /// </summary>
        /// <returns>True if the regeneration succeeded</returns>
        static public bool RebuildProbes()
        {
            // Returns false when the scene has no generator or the generator has no terrain.
            LightprobeGenerator generator = FindObjectOfType<LightprobeGenerator>();

            if (generator == null)
                return false;

            UnityEngine.Debug.Log("Rebuilding Lightprobe Positions");

            return generator.SetProbePositions();
        }

        public int NumProbes()
        {
            if (probeGroup == null)
                return -1;

            return probeGroup.probePositions.Length;
        }

        public float GetHeight(Vector3 position)
        {
            // Returns the sampled height without the terrain's own y offset.
            float height = mainTerrain.SampleHeight(position);

            position.y = height + mainTerrain.transform.position.y;

            return height;
        }

        public float GetHeightUrban(Vector3 position, out bool hitBuilding)
        {
            float height = 0.0f;
            hitBuilding = false;

            RaycastHit hit;
            // Casts down up to 1000 units against these three layers; a Combatant hit counts as a
            // building, and no hit returns 0.
            LayerMask fullMask = LayerMask.GetMask(new string[] { "Terrain", "Obstruction", "Combatant" });

            if (Physics.Raycast(position, Vector3.down, out hit, 1000.0f, fullMask))
            {
                hitBuilding = (hit.collider.gameObject.layer == LayerMask.NameToLayer("Combatant"));
                height = hit.point.y;
            }

            return height;
        }

        /// <summary>
        /// Generate the lightprobe positions for currently loaded scene and terrain
        /// </summary>
        /// <returns>True if the generation succeeds</returns>
        public bool SetProbePositions()
        {
            //need a terrain or stop
            if (mainTerrain == null)
            {
                return false;
            }

            // The terrain must carry a TerrainGenerator.
            Biome.BIOMESKIN biome = mainTerrain.GetComponent<TerrainGenerator>().biome.biomeSkin;
            bool urban = (biome == Biome.BIOMESKIN.urbanHighTech);

            float terrainSizeX = mainTerrain.terrainData.size.x;
            float terrainSizeZ = mainTerrain.terrainData.size.z;
            float halfTerrainX = terrainSizeX / 2.0f;
            float halfTerrainZ = terrainSizeZ / 2.0f;

            List<Vector3> probes = new List<Vector3>();
            if (urban == false)
            {
                // Both edges are included: a 1024-wide terrain gives 17 points per axis, 289
                // columns and 3 probes each, 867 in all.
                for (float x = 0.0f; x <= terrainSizeX; x += probeSpacing)
                {
                    for (float z = 0.0f; z <= terrainSizeZ; z += probeSpacing)
                    {
                        //which because the bounds of the volume are anchored at the centre, needs to be offset by half the volume size
                        float xPosition = x - halfTerrainX;
                        float zPosition = z - halfTerrainZ;

                        Vector3 position = new Vector3(xPosition, 0, zPosition);

                        //get the height of the terrain at that point
                        float terrainHeight = GetHeight(position);

                        position.y = probeHeightStart + terrainHeight;
                        probes.Add(position);

                        position.y = probeHeightMed + terrainHeight;
                        probes.Add(position);

                        position.y = probeHeightEnd + terrainHeight;
                        probes.Add(position);
                    }
                }
            }
            else
            {
                for (float x = 0.0f; x <= terrainSizeX; x += probeSpacing)
                {
                    for (float z = 0.0f; z <= terrainSizeZ; z += probeSpacing)
                    {
                        //which because the bounds of the volume are anchored at the centre, needs to be offset by half the volume size
                        float xPosition = x - halfTerrainX;
                        float zPosition = z - halfTerrainZ;

					    // Starting at 800 and casting 1000 down finds surfaces between y = 800 and
					    // y = -200.
					    Vector3 position = new Vector3( xPosition, 800f, zPosition );

                        //get the height of the terrain at that point
                        bool hitBuilding;
                        float terrainHeight = GetHeightUrban(position, out hitBuilding);

                        // Columns whose ray lands on a building get no probes.
                        if(hitBuilding == false)
                        {
                            // Steps of 64 up to 256 give five probes per column, at 1, 65, 129,
                            // 193 and 257 above the hit.
                            for (int i = 0; i <= urbanHeight; i += Mathf.RoundToInt(LightprobeGenerator.probeSpacing))
                            {
                                position.y = terrainHeight + i + 1;
                                probes.Add(position);
                            }
                        }
                    }
                }
            }

            if (probeGroup == null)
                probeGroup = GetComponent<LightProbeGroup>();
            probeGroup.probePositions = probes.ToArray();

            UnityEngine.Debug.Log("Generated " + probes.Count + " lightprobes");

            return true;
        }
    }
}
