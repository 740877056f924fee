/*
 * Exposes the Windows user32 function that turns off window ghosting for the calling process,
 * through an instance method.
 */
using System.Runtime.InteropServices;

namespace BattleTech
{
    class DisableWindowsGhosting
    {
        [DllImport("user32.dll")]
        public static extern void DisableProcessWindowsGhosting();
        public void DisableGhosting()
        {
            DisableProcessWindowsGhosting();
        }
    }
}
