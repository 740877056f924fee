/*
 * Extends Transform with searches by predicate or by name, plus a hierarchy path builder for debug
 * text. For name searches, FindMode chooses exact or substring matching and one level or the whole
 * subtree. The public FindEx overloads forward to private recursive workers, which return the
 * first hit depth-first, or null.
 */
using UObject = UnityEngine.Object;
using UnityEngine;
using System;
using System.Text;
namespace ZENVORIA.Extensions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Exact modes go through Transform.Find, while partial modes match when a child's name
        /// contains the given text, case-sensitively. The Recursive variants check a transform's
        /// direct children before descending into each child in order.
        /// </summary>
        public enum FindMode
        {
            ExactName,
            PartialName,
            ExactNameRecursive,
            PartialNameRecursive
        }


        public static Transform FindEx(this Transform t, Predicate<Transform> findFunc, bool recursive)
        {
            return _FindEx(t, findFunc, recursive);
        }

        public static Transform FindEx(this Transform t, string name, FindMode mode = FindMode.ExactNameRecursive)
        {
            return _FindEx(t, name, mode);
        }

        /// <summary>
        /// Tests t itself first. Without recursive, only t is tested, so a non-matching t yields
        /// null even when a child would match.
        /// </summary>
        static Transform _FindEx(this Transform t, Predicate<Transform> findFunc, bool recursive)
        {
            if (findFunc(t))
            {
                return t;
            }

            Transform child = null;
            if (recursive)
            {
                int childCount = t.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    child = _FindEx(t.GetChild(i), findFunc, recursive);
                    if (child != null) break;
                }
            }

            return child;
        }


        /// <summary>
        /// None of the name modes tests t itself; they only look at its descendants.
        /// </summary>
        static Transform _FindEx(this Transform t, string name, FindMode mode = FindMode.ExactNameRecursive)
        {
            switch (mode)
            {
                // Transform.Find looks only at direct children, or follows a slash-separated path
                // such as a/b.
                case FindMode.ExactName:
                    return t.Find(name);

                case FindMode.ExactNameRecursive:
                    Transform child = t.Find(name);
                    if (child == null)
                    {
                        int childCount = t.childCount;
                        for (int i = 0; i < childCount; i++)
                        {
                            child = _FindEx(t.GetChild(i), name, mode);
                            if (child != null) break;
                        }
                    }
                    return child;

                // An empty name matches the first child, since every string contains the empty
                // string.
                case FindMode.PartialName:
                    for (int i = 0, iend = t.childCount; i < iend; ++i)
                    {
                        Transform c = t.GetChild(i);
                        if (c.name.Contains(name))
                            return c;
                    }

                    return null;
                case FindMode.PartialNameRecursive:
                {
                    // First scans this level with PartialName, then recurses with the same mode
                    // into each child in order.
                    Transform childP = _FindEx(t, name, FindMode.PartialName);
                    if (childP == null)
                    {
                        int childCountP = t.childCount;
                        for (int i = 0; i < childCountP; i++)
                        {
                            childP = _FindEx(t.GetChild(i), name, mode);
                            if (childP != null) break;
                        }
                    }
                    return childP;
                }
                default:
                    return null;
            }
        }

        #region Absolute Path
        /// <summary>
        /// Same root-first builder as in the GameObject extensions; the path always starts with a
        /// slash.
        /// </summary>
        private static void BuildPath(Transform t, StringBuilder path)
        {
            if (t != null)
            {
                BuildPath(t.parent, path);
                path.Append('/');
                path.Append(t.name);
            }
        }


        /// <summary>
        /// Returns the absolute hierarchy path of this component (mainly use for debug).
        /// </summary>
        public static string GetAbsolutePath(this Transform target)
        {
            if (target == null)
            {
                return string.Empty;
            }
            StringBuilder path = new StringBuilder();
            BuildPath(target, path);
            return path.ToString();
        }
        #endregion
    }
}
