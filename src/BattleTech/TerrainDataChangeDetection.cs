/*
 * Empty MonoBehaviour with no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

namespace BattleTech
{
    public class TerrainDataChangeDetection : MonoBehaviour
    {
    }
}
