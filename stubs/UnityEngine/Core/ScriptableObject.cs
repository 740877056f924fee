// Stand-in for the engine's UnityEngine.ScriptableObject: data objects with Awake/OnEnable/OnDisable/OnDestroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> s_All = new List<ScriptableObject>();

        /// <summary>
        /// Unity logs a warning that CreateInstance must be used, but here new is accepted
        /// silently. In this stub only CreateInstance runs Awake and OnEnable.
        /// </summary>
        public ScriptableObject() { s_All.Add(this); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.Created();
            return so;
        }
        public static ScriptableObject CreateInstance(string className)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in SafeTypes(asm))
                    if ((t.Name == className || t.FullName == className) && typeof(ScriptableObject).IsAssignableFrom(t))
                        return CreateInstance(t);
            Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }
        static Type[] SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, t => t != null); } }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        internal void Created() { CallOwn("Awake"); CallOwn("OnEnable"); }
        internal void OnDestroyedByEngine()
        {
            CallOwn("OnDisable"); CallOwn("OnDestroy");
            s_All.Remove(this);
        }

        void CallOwn(string name)
        {
            for (var t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi == null) continue;
                try { mi.Invoke(this, null); }
                catch (TargetInvocationException ex) { EngineLoop.ReportException(ex.InnerException ?? ex, this); }
                return;
            }
        }
    }
}
