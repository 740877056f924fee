/*
 * Helpers for GUILayout code that center a label between flexible spaces, indent a callback's
 * controls in a horizontal group, and set GUI.enabled only when a condition holds.
 */
using System;
using UnityEngine;


public static class OnGUIUtilities {

    public static void HorizontalCenterLabel(string text) {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(text);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    public static void IndentGUICall(Action guiCall, float amount) {
        GUILayout.BeginHorizontal();
        GUILayout.Space(amount);
        if (guiCall != null) {
            guiCall();
        }
        GUILayout.EndHorizontal();
    }

    public static void SetGUIEnabledIf(Func<bool> conditional, bool enabled) {
        if (conditional != null && conditional()) {
            GUI.enabled = enabled;
        }
    }
}
