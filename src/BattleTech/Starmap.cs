using UnityEngine;

namespace BattleTech
{
    public class Starmap : MonoBehaviour
    {
    }
}
