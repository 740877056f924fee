/*
 * Edit-mode MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare
{
    [ExecuteInEditMode]
    public class FacadeGenerator : MonoBehaviour
    {
    }
}
