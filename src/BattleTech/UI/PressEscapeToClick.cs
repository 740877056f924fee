/*
 * Marked obsolete; switches itself off as soon as Awake runs.
 */
using UnityEngine;

namespace BattleTech.UI
{
    [System.Obsolete]
    public class PressEscapeToClick : MonoBehaviour
    {
        private void Awake()
        {
            enabled = false;
        }
    }
}
