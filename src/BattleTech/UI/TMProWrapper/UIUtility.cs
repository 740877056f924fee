/*
 * Offers setters that assign a new value only when it differs from the current one and return
 * whether they did, so callers can skip redundant updates, plus a shared pool of List<T> built
 * with a delegate that clears each list. Code holding a pooled list from Get passes it back
 * through Release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI.TMProWrapper
{
    /// <summary>
    /// Internal helper code from Unity, just repacked here to simplify copying from later versions.
    /// </summary>
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Colors are compared channel by channel, so (1,0,0,1) against (1,0,0,0.5) differs
            // only in alpha and is still assigned.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetEquatableStruct<T>(ref T currentValue, T newValue) where T : System.IEquatable<T>
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as unchanged, while a null current value with a non-null new value
            // falls through and is assigned.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }

    /// <summary>
    /// Helper for a List pool, which is relatively common.
    /// </summary>
    internal static class ZENVORIA_ListPool<T>
    {
        // Object pool to avoid allocations.
        private static readonly ZENVORIA_ObjectPool<List<T>> s_ListPool = new ZENVORIA_ObjectPool<List<T>>(null, delegate (List<T> l) { l.Clear(); });

        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
    }
}
