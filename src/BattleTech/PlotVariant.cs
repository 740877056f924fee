/*
 * Marker component for a plot variant, holding its base prefab path.
 */
using UnityEngine;

namespace BattleTech
{
    public class PlotVariant : MonoBehaviour
    {
        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/PlotVariant.prefab";
    }
}
