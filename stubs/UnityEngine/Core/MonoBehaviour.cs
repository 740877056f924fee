// Stand-in for the engine's UnityEngine.MonoBehaviour: script callbacks found by reflection, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_EnabledCalled;

        public bool useGUILayout { get; set; } = true;

        internal override void RefreshState()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.Register(this);
                ScriptMethods.Call(this, "Awake");
                if (m_Destroyed) return;
                active = m_GameObject.activeInHierarchy;
            }
            bool want = active && enabled;
            if (want != m_EnabledCalled)
            {
                m_EnabledCalled = want;
                ScriptMethods.Call(this, want ? "OnEnable" : "OnDisable");
            }
            if (!m_Destroyed && !m_GameObject.activeInHierarchy) StopAllCoroutines();
        }

        internal override void OnDestroyedByEngine()
        {
            if (m_EnabledCalled) { m_EnabledCalled = false; ScriptMethods.Call(this, "OnDisable"); }
            StopAllCoroutines();
            CancelInvoke();
            if (m_Awoken) ScriptMethods.Call(this, "OnDestroy");
            m_Destroyed = true;
            EngineLoop.Unregister(this);
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
        public bool IsInvoking() => EngineLoop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutineNamed(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var mi = ScriptMethods.FindWithArg(GetType(), methodName, value);
            if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return StartCoroutineNamed(e, methodName);
        }
        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

        Coroutine StartCoroutineNamed(IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, name);
            EngineLoop.AddCoroutine(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => c.m_Root == routine);
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(this, c => c.m_Name == methodName);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Finds and calls script methods by name (cached per type), as the engine does.</summary>
    internal static class ScriptMethods
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out var mi)) return mi;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                mi = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                if (mi != null) break;
            }
            return s_Cache[(type, name)] = mi;
        }

        internal static MethodInfo FindWithArg(Type type, string name, object arg)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(Flags))
                {
                    if (mi.Name != name) continue;
                    var ps = mi.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                        return mi;
                }
            return null;
        }

        /// <summary>Calls a parameterless callback if the script has it; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name)
        {
            var mi = Find(mb.GetType(), name);
            if (mi == null) return false;
            Run(mb, mi, null);
            return true;
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            var mi = FindWithArg(mb.GetType(), name, arg);
            if (mi == null) return false;
            Run(mb, mi, mi.GetParameters().Length == 0 ? null : new[] { arg });
            return true;
        }

        static void Run(MonoBehaviour mb, MethodInfo mi, object[] args)
        {
            try
            {
                if (mi.Invoke(mb, args) is IEnumerator e && mb.isActiveAndEnabled) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { EngineLoop.ReportException(ex.InnerException ?? ex, mb); }
        }
    }
}
