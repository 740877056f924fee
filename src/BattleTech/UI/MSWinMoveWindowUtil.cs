using System;
using System.Collections;
using UnityEngine;

namespace BattleTech.UI {
    /// <summary>
    /// Window-mode helper MoveWindowUtil picks on Windows. It applies the resolution through the
    /// engine, waits one frame for the window to settle, then calls onComplete.
    /// </summary>
    public static class MSWinMoveWindowUtil {
        public static IEnumerator EnterWindowedModeCoroutine(Resolution res) {
            Screen.SetResolution(res.width, res.height, false, res.refreshRate);
            yield return null;
        }

        public static IEnumerator EnterFullscreenModeCoroutine(int displayNumber, Resolution res, Action onComplete = null) {
            PlayerPrefs.SetInt("UnitySelectMonitor", displayNumber);
            Screen.SetResolution(res.width, res.height, true, res.refreshRate);
            yield return null;
            if (onComplete != null) onComplete();
        }
    }
}
