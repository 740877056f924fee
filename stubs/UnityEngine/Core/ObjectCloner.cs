// Stand-in for the engine's object copying behind Object.Instantiate: clones a hierarchy and its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies objects for Instantiate. A GameObject or component's tree is rebuilt with a fresh
    /// instance of each component, and the source-to-copy map then lets every copied field point at
    /// the copies within the tree. Any other object is copied through a copy constructor or field
    /// by field.
    /// </summary>
    internal static class ObjectCloner
    {
        static int s_Suspend;
        internal static bool Suspended => s_Suspend > 0;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A copy constructor (e.g. new Material(Material)) makes the copy when the type has one.
                var copyConstructor = original.GetType().GetConstructor(new[] { original.GetType() });
                var copy = copyConstructor != null ? (Object)copyConstructor.Invoke(new object[] { original }) : (Object)CopyPlain(original, new Dictionary<object, object>(), 0, true);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) so.Created();
                return copy;
            }

            var map = new Dictionary<object, object>();
            GameObject root;
            s_Suspend++;
            try
            {
                root = CloneTree(srcGo, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sourceComponent && !(sourceComponent is Transform && sourceComponent.GetType() == typeof(Transform)))
                        CopyFields(sourceComponent, pair.Value, map);
                root.name = srcGo.name + "(Clone)";
                var rootTransform = root.transform;
                if (parent != null) rootTransform.SetParent(parent, worldSpace);
                if (pos.HasValue) { rootTransform.position = pos.Value; rootTransform.rotation = rot.Value; }
            }
            finally { s_Suspend--; }
            root.RefreshHierarchyState();
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer; go.hideFlags = src.hideFlags; go.isStatic = src.isStatic;
            if (!src.activeSelf) go.SetActive(false);
            var copyTransform = go.transform; var srcTransform = src.transform;
            copyTransform.localPosition = srcTransform.localPosition; copyTransform.localRotation = srcTransform.localRotation; copyTransform.localScale = srcTransform.localScale;
            map[srcTransform] = copyTransform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(componentCopy);
                if (c is Behaviour b) ((Behaviour)componentCopy).enabled = b.enabled;
                map[c] = componentCopy;
            }
            foreach (var child in srcTransform.m_Children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copyTransform, false);
            }
            return go;
        }

        // Engine stand-in types copy all their fields; script types copy what the engine would serialize.
        static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && t.Assembly != s_Engine) continue;
                    bool engine = t.Assembly == s_Engine;
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
                    if (engine || serialized) list.Add(f);
                }
            return s_Fields[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v.GetType().IsValueType) return v;
            if (depth > 8 || v is Delegate) return v;
            // The copy here is a new empty event, so persistent listeners are lost as well. Unity
            // copies the serialized persistent calls.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType(), true); // listeners added by code are not copied
            if (v is Array arr)
            {
                var arrayCopy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) arrayCopy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return arrayCopy;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) listCopy.Add(CopyValue(item, map, depth + 1));
                return listCopy;
            }
            if (type.IsSerializable && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return CopyPlain(v, map, depth + 1, false);
            // Any other reference is shared with the original here. Unity does not serialize such
            // a field, so its clone does not receive the original's object.
            return v;
        }

        static object CopyPlain(object v, Dictionary<object, object> map, int depth, bool allFields)
        {
            var t = v.GetType();
            var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            map[v] = copy;
            foreach (var f in allFields ? AllFields(v.GetType()) : Fields(v.GetType()))
                f.SetValue(copy, CopyValue(f.GetValue(v), map, depth));
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }
}
