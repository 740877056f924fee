using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// A point that clears the fog of war around itself, like a unit's sight: FogOfWarSystem gives it
    /// its own layer, keyed by GUID, of radiusMeters around the GameObject's position.
    /// </summary>
    public class FogOfWarRevealatron : MonoBehaviour
    {
        /// <summary>Radius used when a camera focus or dialogue asks for no particular one.</summary>
        public const float defaultRadiusMeters = 150f;

        public string GUID;
        public float radiusMeters = defaultRadiusMeters;
    }
}
