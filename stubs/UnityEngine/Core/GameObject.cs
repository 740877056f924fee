// Stand-in for the engine's UnityEngine.GameObject: components, active state, tags, layers, lookup, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        bool m_Active = true;
        string m_Tag = "Untagged";
        internal Scene m_Scene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Scene = SceneManager.GetActiveScene();
            var transformType = components?.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AttachComponent((Component)Activator.CreateInstance(transformType, true));
            s_All.Add(this);
            if (components != null)
                foreach (var t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        /// <summary>A primitive carries its mesh's filter and renderer, and the collider of its shape (a mesh collider for the flat ones).</summary>
        public static GameObject CreatePrimitive(PrimitiveType type) =>
            new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer),
                type == PrimitiveType.Sphere ? typeof(SphereCollider) : type == PrimitiveType.Cube ? typeof(BoxCollider)
                : type == PrimitiveType.Plane || type == PrimitiveType.Quad ? typeof(MeshCollider) : typeof(CapsuleCollider));

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public Scene scene => m_Scene;
        /// <summary>
        /// Any int is stored here; Unity rejects values outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any non-empty string is stored here; Unity throws for a tag that is not defined in the
        /// tag manager.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        public bool CompareTag(string t) => m_Tag == t;

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            m_Active = value;
            RefreshHierarchyState();
        }

        /// <summary>Runs Awake/OnEnable/OnDisable for every behaviour below this object whose state changed.</summary>
        internal void RefreshHierarchyState()
        {
            if (ObjectCloner.Suspended) return;
            foreach (var c in m_Components.ToArray()) if (c is Behaviour b && !b.m_Destroyed) b.RefreshState();
            foreach (var child in transform.m_Children.ToArray()) child.gameObject.RefreshHierarchyState();
        }

        internal void MoveToScene(Scene s)
        {
            m_Scene = s;
            foreach (var child in transform.m_Children) child.gameObject.MoveToScene(s);
        }

        // ---- components ----
        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            if (m_Destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            // DisallowMultipleComponent is not checked, so a second instance of such a type is
            // always added here; Unity refuses it with an error.
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is MonoBehaviour) SerializedDefaults.Fill(c);
            foreach (RequireComponent requirement in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { requirement.m_Type0, requirement.m_Type1, requirement.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (c is Behaviour b && !ObjectCloner.Suspended) b.RefreshState();
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component ReplaceTransform(Type type)
        {
            var old = transform;
            if (type.IsInstanceOfType(old)) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = this;
            t.CopyFrom(old);
            m_Components[0] = t;
            old.m_Destroyed = true;
            return t;
        }

        internal void RemoveComponent(Component c, bool callbacks)
        {
            if (c.m_Destroyed) return;
            if (callbacks && c is Behaviour b) b.OnDestroyedByEngine();
            c.m_Destroyed = true;
            m_Components.Remove(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && TypeMatches(c.GetType(), type));
        static bool TypeMatches(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true; return false; }

        public Component[] GetComponents(Type type) => m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public void GetComponents(Type type, List<Component> results) { results.Clear(); results.AddRange(GetComponents(type)); }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var ch in transform.m_Children.ToArray())
                foreach (var g in ch.gameObject.SelfAndDescendants()) yield return g;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
            return found.ToArray();
        }
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInParent<T>(includeInactive)); }
        public Component GetComponentInParent(Type type) => GetComponentsInParent(type, false).FirstOrDefault();
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        // ---- lookup ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                string rootName = i < 0 ? path : path.Substring(0, i);
                foreach (var g in s_All)
                    if (!g.m_Destroyed && g.transform.parent == null && g.name == rootName && g.activeInHierarchy)
                    {
                        if (i < 0) return g;
                        var t = g.transform.Find(path.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return s_All.FirstOrDefault(g => !g.m_Destroyed && g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// An undefined tag only finds nothing here, giving null (an empty array in the method
        /// below); Unity throws for a tag that is not in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => s_All.FirstOrDefault(g => !g.m_Destroyed && g.m_Tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => s_All.Where(g => !g.m_Destroyed && g.m_Tag == tag && g.activeInHierarchy).ToArray();

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// <summary>
        /// Every MonoBehaviour on the object is tried even when the object is inactive; Unity does
        /// not send messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= ScriptMethods.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        /// <summary>
        /// The options argument is ignored: each object is sent DontRequireReceiver, so no
        /// missing-receiver error is ever logged here, while Unity logs one under RequireReceiver
        /// when nothing receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var g in SelfAndDescendants().ToArray())
                if (g.activeInHierarchy) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- destruction ----
        internal void DestroyHierarchy()
        {
            if (m_Destroyed) return;
            if (activeInHierarchy) { m_Active = false; RefreshHierarchyState(); }
            foreach (var g in SelfAndDescendants().ToArray())
            {
                foreach (var c in g.m_Components.ToArray())
                {
                    if (c is Behaviour b) b.OnDestroyedByEngine();
                    c.m_Destroyed = true;
                }
                g.m_Destroyed = true;
                s_All.Remove(g);
            }
            transform.DetachFromParent();
        }
    }
}
