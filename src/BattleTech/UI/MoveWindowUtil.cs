/*
 * Picks a windowed or fullscreen coroutine for the running platform from
 * SystemInfo.operatingSystemFamily. Windows goes to MSWinMoveWindowUtil, while macOS and Linux
 * share MacOSMoveWindowUtil. Any other family logs an error and yields null instead of an
 * enumerator.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI;

// Uses information from
// http://wiki.unity3d.com/index.php/WindowsMoveWindowUtil
// http://wiki.unity3d.com/index.php/MacOS_MoveWindowUtil
// http://wiki.unity3d.com/index.php/UNIXMoveWindowUtil
// https://stackoverflow.com/a/8727655

namespace BattleTech.UI {
    public class MoveWindowUtil {
        /// <summary>
        /// The enumerator is only built here, not run, so nothing happens until the caller drives
        /// it, for example with StartCoroutine.
        /// </summary>
        public static IEnumerator EnterWindowedModeCoroutine(Resolution res) {
            switch (SystemInfo.operatingSystemFamily) {
                case OperatingSystemFamily.Windows:
                    return MSWinMoveWindowUtil.EnterWindowedModeCoroutine(res);
                case OperatingSystemFamily.MacOSX:
                // Linux falls through to the macOS implementation.
                case OperatingSystemFamily.Linux:          
                    return MacOSMoveWindowUtil.EnterWindowedModeCoroutine(res);
                default:
                    Debug.LogError("unrecognized OS: " + SystemInfo.operatingSystemFamily);
                    // Callers should check for null before starting it, since there is no
                    // coroutine to run.
                    return null;
            }
        }

        /// <summary>
        /// onComplete defaults to null and is passed on unchanged. When it fires is up to the
        /// platform implementation.
        /// </summary>
        public static IEnumerator EnterFullscreenModeCoroutine(int displayNumber, Resolution res, Action onComplete = null) {
            switch (SystemInfo.operatingSystemFamily) {
                case OperatingSystemFamily.Windows:
                    return MSWinMoveWindowUtil.EnterFullscreenModeCoroutine(displayNumber, res, onComplete);
                case OperatingSystemFamily.MacOSX:
                case OperatingSystemFamily.Linux:
                    return MacOSMoveWindowUtil.EnterFullscreenModeCoroutine(displayNumber, res, onComplete);
                default:
                    Debug.LogError("unrecognized OS: " + SystemInfo.operatingSystemFamily);
                    // Returns null here as well, so callers need the same null check.
                    return null;
            }
        }
    }
}
