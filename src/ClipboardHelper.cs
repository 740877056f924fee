/*
 * Reads and writes the system clipboard through GUIUtility's non-public static systemCopyBuffer
 * property, found by reflection. The PropertyInfo is looked up on first use and cached in a static
 * field.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ClipboardHelper {
    static PropertyInfo m_systemCopyBufferProperty = null;

    static PropertyInfo GetSystemCopyBufferProperty() {
        
        if (m_systemCopyBufferProperty == null) {

            m_systemCopyBufferProperty = typeof(GUIUtility).GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);

            if (m_systemCopyBufferProperty == null) {
                // A failed lookup leaves the cache null, so every later access looks again and
                // throws.
                throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
            }
        }

        return m_systemCopyBufferProperty;
    }

    public static string clipBoard {
        get {
            return (string)GetSystemCopyBufferProperty().GetValue(null, null);
        }
        set {
            GetSystemCopyBufferProperty().SetValue(null, value, null);
        }
    }
}
