/*
 * Empty MonoBehaviour component; it holds no state and runs no code.
 */
using UnityEngine;

namespace BattleTech
{
    public class terrain_composer : MonoBehaviour
    {
    }
}
