/*
 * Empty component marked ExecuteInEditMode; it declares no members or behaviour.
 */
using UnityEngine;
using BattleTech;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class TerrainLock : MonoBehaviour
    {
    }
}
