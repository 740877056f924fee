// Stand-in for the engine's player loop: the host and tests run it one frame at a time. Also the engine's UnityEngine.Time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frame loop: RunFrame() is one frame (the input given since the last frame, scene loads, Start,
    /// FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, end-of-frame coroutines, pending Destroy). Reset() clears all state.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        sealed class InvokeEntry { public MonoBehaviour Target; public string Method; public float Time; public float Rate; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<Action> s_FrameStartActions = new List<Action>();
        static readonly Dictionary<Type, int> s_ExecutionOrder = new Dictionary<Type, int>();

        /// <summary>Game time that one frame lasts (before Time.timeScale). Default 1/60 s.</summary>
        public static float FrameTime { get; set; } = 1f / 60f;
        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts during callbacks (logged, as the engine does).</summary>
        public static int ExceptionCount { get; private set; }
        public static Exception LastException { get; private set; }

        /// <summary>
        /// The project's script execution order, set before its scripts wake: each frame, scripts of a type set to a higher
        /// order are called after those of a lower one (0 unless set), and in the order that they woke within one order.
        /// </summary>
        public static void SetExecutionOrder(Type scriptType, int order) => s_ExecutionOrder[scriptType] = order;

        static int Order(MonoBehaviour mb) => s_ExecutionOrder.TryGetValue(mb.GetType(), out int order) ? order : 0;

        // The scripts are kept in their execution order: each after those of its own or a lower order.
        internal static void Register(MonoBehaviour mb)
        {
            if (s_Behaviours.Contains(mb)) return;
            int order = Order(mb), at = s_Behaviours.FindIndex(other => Order(other) > order);
            s_Behaviours.Insert(at < 0 ? s_Behaviours.Count : at, mb);
        }
        internal static void Unregister(MonoBehaviour mb) => s_Behaviours.Remove(mb);
        internal static void QueueDestroy(Object o, float time) => s_DestroyQueue.Add((o, time));
        internal static void AddCoroutine(Coroutine c) => s_Coroutines.Add(c);

        internal static void ReportException(Exception ex, Object context)
        {
            ExceptionCount++;
            LastException = ex;
            Debug.LogException(ex, context);
        }

        /// <summary>Runs <paramref name="count"/> frames.</summary>
        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

        /// <summary>Runs one frame of the engine's loop.</summary>
        public static void RunFrame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            foreach (var a in s_FrameStartActions.ToArray()) { s_FrameStartActions.Remove(a); a(); }

            foreach (var mb in Live()) if (!mb.m_Started && mb.isActiveAndEnabled) { mb.m_Started = true; ScriptMethods.Call(mb, "Start"); }

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.StepFixed();
                foreach (var mb in Live()) if (mb.m_Started && mb.isActiveAndEnabled) ScriptMethods.Call(mb, "FixedUpdate");
                RunCoroutines(LoopPhase.Fixed);
            }
            Time.inFixedTimeStep = false;

            foreach (var mb in Live()) if (mb.m_Started && mb.isActiveAndEnabled) ScriptMethods.Call(mb, "Update");
            RunCoroutines(LoopPhase.Update);
            RunInvokes();
            foreach (var mb in Live()) if (mb.m_Started && mb.isActiveAndEnabled) ScriptMethods.Call(mb, "LateUpdate");
            RunGUI();
            RunCoroutines(LoopPhase.EndOfFrame);
            RunDestroyQueue();
        }

        /// <summary>Each active script's OnGUI once for each of this frame's key events, then once to repaint, with the event as Event.current.</summary>
        static void RunGUI()
        {
            var live = Live();
            foreach (var e in Input.s_FrameEvents.Concat(new[] { new Event { type = EventType.Repaint } }))
                foreach (var mb in live)
                    if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) { Event.current = e; ScriptMethods.Call(mb, "OnGUI"); }
            Event.current = null;
        }

        static MonoBehaviour[] Live() => s_Behaviours.Where(m => !m.m_Destroyed).ToArray();

        static void RunCoroutines(LoopPhase phase)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Owner.m_Destroyed) { c.Finish(); s_Coroutines.Remove(c); continue; }
                if (c.Ready(phase)) c.Step();
                if (c.m_Done) s_Coroutines.Remove(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && match(c)) { c.Finish(); s_Coroutines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate) =>
            s_Invokes.Add(new InvokeEntry { Target = mb, Method = method, Time = Time.time + delay, Rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            s_Invokes.RemoveAll(e => e.Target == (object)mb && (method == null || e.Method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            s_Invokes.Any(e => e.Target == (object)mb && (method == null || e.Method == method));

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.Target.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.time + 1e-6f < e.Time || !s_Invokes.Contains(e)) continue;
                if (e.Rate > 0f) e.Time += e.Rate; else s_Invokes.Remove(e);
                if (!ScriptMethods.Call(e.Target, e.Method))
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }

        static void RunDestroyQueue()
        {
            foreach (var d in s_DestroyQueue.ToArray())
                if (d.time <= Time.time + 1e-6f) { s_DestroyQueue.Remove(d); Object.DestroyNow(d.obj); }
        }

        /// <summary>Calls OnApplicationQuit on every live script and sets QuitRequested.</summary>
        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (var mb in Live()) ScriptMethods.Call(mb, "OnApplicationQuit");
        }

        /// <summary>Forgets every object, coroutine, scene and timer, and sets the clock back to zero (for tests).</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.s_All.ToArray())
            {
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
            GameObject.s_All.Clear();
            foreach (var so in ScriptableObject.s_All) so.m_Destroyed = true;
            ScriptableObject.s_All.Clear();
            s_Behaviours.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_Invokes.Clear(); s_FrameStartActions.Clear();
            QuitRequested = false; ExceptionCount = 0; LastException = null;
            Input.Reset();
            Time.ResetClock();
            SceneManager.ResetScenes();
        }
    }

    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_TimeScale = 1f, s_LevelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime => inFixedTimeStep ? fixedDeltaTime : unscaledDeltaTime * s_TimeScale;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; } = 1f / 60f;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedTime { get; private set; }
        public static float fixedUnscaledTime => fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static bool inFixedTimeStep { get; internal set; }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount => frameCount;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        /// <summary>Real seconds since the program started.</summary>
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
        public static int captureFramerate { get; set; }
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            unscaledTime += frameTime;
            time += frameTime * s_TimeScale;
        }
        internal static void StepFixed() { inFixedTimeStep = true; fixedTime += fixedDeltaTime; }
        internal static void MarkLevelLoaded() { s_LevelLoadTime = time; }
        internal static void ResetClock()
        {
            time = unscaledTime = fixedTime = s_LevelLoadTime = 0f; frameCount = 0; s_TimeScale = 1f;
            unscaledDeltaTime = 1f / 60f; fixedDeltaTime = 0.02f; inFixedTimeStep = false;
        }
    }
}
