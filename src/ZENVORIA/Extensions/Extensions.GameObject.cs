/*
 * Extends GameObject with lookups that walk the Unity transform hierarchy: component searches
 * upward or downward, type-based searches, root lookup, hierarchy path text, and depth-first
 * searches by tag or name. The type-based searches accept any reference type, not only components.
 * They fetch every Component and filter with an as cast, so interfaces can be searched for too.
 * Several of them share one static scratch list, so each call overwrites what the previous one
 * left in it, and results are copied out before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using extIO = System.IO;
using extLinq = System.Linq;
using Pooling = ZENVORIA.Pooling;
using Debugging = ZENVORIA.Debugging;
using UObject = UnityEngine.Object;
using UnityEngine;
namespace ZENVORIA.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Get type of Component T on gameObject or recursively on parents
        /// </summary>
        /// <returns>the component</returns>
        public static T GetComponentUpward<T>(this GameObject gameObject) where T : Component
        {
            // Checks the object itself first, then walks up parent by parent. It returns null only
            // after the scene root has no T either.
            T component = gameObject.GetComponent<T>();

            if (component != null) return component;

            Transform parent = gameObject.transform.parent;

            while (component == null && parent != null)
            {
                component = parent.GetComponent<T>();
                parent = parent.parent;
            }

            return component;
        }


        /// <summary>
        /// Scratch buffer reused by the self and children lookups below. Unity's list overloads
        /// clear and refill it, so its contents are valid only until the next lookup. Capacity 5000
        /// is preallocated so lists up to that size do not regrow.
        /// </summary>
        static List<Component> sharedComponentsList = new List<Component>(5000);

        /// <summary>
        /// Inactive children are skipped because this GetComponentsInChildren overload excludes
        /// them. The pooled list is sized to the component count, which is the largest possible
        /// number of matches.
        /// </summary>
        public static T[] GetInstancesInChildren<T>(this GameObject gameObject) where T : class
        {
            if (gameObject == null)
                throw new ArgumentNullException("gameObject");

            gameObject.GetComponentsInChildren<Component>(sharedComponentsList);
            List<T> outList = Pooling.NvListPool<T>.Claim(sharedComponentsList.Count);

            for (int i = 0, increment = sharedComponentsList.Count; i < increment; i++)
            {
                T instance = sharedComponentsList[i] as T;

                if (instance != null)
                {
                    outList.Add(instance);
                }
            }

            // The array is taken before Release, so the returned results do not depend on the list
            // once it is back in the pool.
            T[] components = outList.ToArray();
            Pooling.NvListPool<T>.Release(outList);

            return components;
        }


        /// <summary>
        /// Unlike the other overloads, this one passes T straight to Unity's
        /// GetComponentsInChildren and does not use the scratch list.
        /// </summary>
        public static T[] GetInstancesInChildren<T>(this GameObject gameObject, bool includeInactive) where T : class
        {
            if (gameObject == null)
                throw new ArgumentNullException("gameObject");

            T[] components = gameObject.GetComponentsInChildren<T>(includeInactive);

            return components;
        }


        /// <summary>
        /// Fills the caller's list instead of allocating. The list is cleared first, so afterwards
        /// it holds only the matches from this call.
        /// </summary>
        public static void GetInstancesInChildren<T>(this GameObject gameObject, bool includeInactive, IList<T> list) where T : class
        {
            if (gameObject == null)
                throw new ArgumentNullException("gameObject");

            gameObject.GetComponentsInChildren<Component>(includeInactive, sharedComponentsList);
            list.Clear();

            for (int i = 0, increment = sharedComponentsList.Count; i < increment; i++)
            {
                T instance = sharedComponentsList[i] as T;

                if (instance != null)
                {
                    list.Add(instance);
                }
            }
        }


        /// <summary>
        /// Returns the first match in Unity's traversal order, which starts with the object itself;
        /// inactive children are skipped. If nothing matches, the loop ends with instance null.
        /// </summary>
        public static T GetInstanceInChildren<T>(this GameObject gameObject) where T : class
        {
            if (gameObject == null)
                return null;

            T instance = null;
            gameObject.GetComponentsInChildren<Component>(sharedComponentsList);

            for (int i = 0, increment = sharedComponentsList.Count; i < increment; i++)
            {
                instance = sharedComponentsList[i] as T;

                if (instance != null) return instance;
            }

            return instance;
        }


        /// <summary>
        /// Works like GetInstanceInChildren but only looks at components on this object.
        /// </summary>
        public static T GetInstance<T>(this GameObject gameObject) where T : class
        {
            if(gameObject == null)
            {
                return null;
            }

            T instance = null;
            gameObject.GetComponents<Component>(sharedComponentsList);

            for(int i = 0, iend = sharedComponentsList.Count; i < iend; ++i)
            {
                instance = sharedComponentsList[i] as T;

                if (instance != null )
                {
                    return instance;
                }
            }

            return instance;
        }


        /// <summary>
        /// Searches the object and its ancestors. GetComponentsInParent allocates a new array on
        /// each call and, with no argument, skips inactive objects.
        /// </summary>
        public static T GetInstanceInParent<T>(this GameObject gameObject) where T : class
        {
            if (gameObject == null)
                return null;

            Component[] comps = gameObject.GetComponentsInParent<Component>();

            for (int i = 0; i < comps.Length; i++)
            {
                T instance = comps[i] as T;
                if (instance != null)
                {
                    return instance;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the highest parent of the game object
        /// </summary>
        public static GameObject GetTopParentGameObject(this GameObject gameObject)
        {
            // Walks up until a transform has no parent, so an object without a parent returns
            // itself.
            if (gameObject == null)
                return null;

            Transform t = gameObject.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }


        /// <summary>
        /// Returns the existing T when there is one, so repeated calls never add a second copy.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : UnityEngine.Component
        {
            if (gameObject == null)
                return null;

            T comp = gameObject.GetComponent<T>();
            if (comp == null)
            {
                comp = gameObject.AddComponent<T>();
            }
            return comp;
        }


        #region Absolute Path

        /// <summary>
        /// Recurses to the root before appending, so names come out root first with a leading
        /// slash: Leaf under Child under Root gives /Root/Child/Leaf. Recursion depth equals
        /// hierarchy depth.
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
        /// Returns the absolute hierarchy path of this game object (mainly use for debug)
        /// </summary>
        public static string GetAbsolutePath(this GameObject target)
        {
            if (target == null)
            {
                return string.Empty;
            }

            StringBuilder path = new StringBuilder();
            BuildPath(target.transform, path);
            return path.ToString();
        }

        #endregion


        #region Tag Search

        /// <summary>
        /// Depth-first test that includes root itself and stops at the first match.
        /// </summary>
        public static bool ContainsTagInChildren(this GameObject root, string tag)
        {
            if (root.CompareTag(tag))
            {
                return true;
            }

            Transform t = root.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                if (ContainsTagInChildren(t.GetChild(i).gameObject, tag))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects matching descendants, not root itself, in depth-first pre-order, so a matching
        /// child comes before its own matching children. Each level allocates its own list and
        /// array.
        /// </summary>
        public static GameObject[] GetChildrenWithTag(this GameObject root, string tag)
        {
            List<GameObject> list = new List<GameObject>();
            Transform t = root.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject childWithTag = t.GetChild(i).gameObject;
                if (childWithTag.CompareTag(tag))
                {
                    list.Add(childWithTag);
                }
                list.AddRange(GetChildrenWithTag(childWithTag, tag));
            }
            return list.ToArray();
        }

        #endregion


        #region Name Search

        /// <summary>
        /// May return root itself when its name matches. Returns null when no object in the subtree
        /// has that exact, case-sensitive name.
        /// </summary>
        public static GameObject FindFirstChildNamed(this GameObject root, string name)
        {
            Transform t = FindChildNamed(root.transform, name);
            return t != null ? t.gameObject : null;
        }

        /// <summary>
        /// Depth-first: an earlier child's whole subtree is searched before a later sibling's name
        /// is checked, so a deep match under child 0 wins over a direct match at child 1.
        /// </summary>
        static Transform FindChildNamed(Transform root, string name)
        {
            if (root.name == name) return root;
            for (int i = 0; i < root.childCount; i++)
            {
                Transform t = root.GetChild(i);
                if (t.name == name) return t;

                t = FindChildNamed(t, name);
                if (t != null) return t;
            }
            return null;
        }

        #endregion

    }
}
