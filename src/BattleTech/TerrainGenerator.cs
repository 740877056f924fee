using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Sits on the map's terrain and names its biome, which picks the terrain skin, trees, lighting
    /// probes and ambience for the map.
    /// </summary>
    public class TerrainGenerator : MonoBehaviour
    {
        public Biome biome;
    }
}
