// Stand-in for the terrain-stamping tool's Gaia types that src names: spawning data and the stamp components.
using UnityEngine;

namespace Gaia
{
    /// <summary>Places resources over a terrain (an editor tool; nothing is spawned here).</summary>
    public class Spawner : MonoBehaviour { }

    public class SpawnInfo { }

    public class SpawnInstance { }

    public class ResourceProtoDNA { }

    /// <summary>Parent object of everything a stamp placed in the scene.</summary>
    public class StampParent : MonoBehaviour { }

    /// <summary>Stamps a height map onto a terrain; records whether it has been placed.</summary>
    public class Stamper : MonoBehaviour
    {
        public bool m_stampPlaced;
    }
}
