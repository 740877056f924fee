// Stand-in for the engine's coroutine and yield types (Coroutine, WaitFor*, CustomYieldInstruction, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits in unscaled game time (Time.unscaledTime), which the frame loop advances.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_End = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_End < 0f) m_End = Time.unscaledTime + waitTime;
                if (Time.unscaledTime < m_End) return true;
                m_End = -1f; return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        Action<AsyncOperation> m_Completed;
        public virtual bool isDone => m_Done;
        /// <summary>
        /// Reports only 0 or 1 here, while Unity's loading operations report fractional progress
        /// between them as they run.
        /// </summary>
        public virtual float progress => isDone ? 1f : 0f;
        /// <summary>
        /// Nothing in this class reads it; in Unity, false holds a scene load at progress 0.9 until
        /// it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (m_Done) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        /// <summary>Marks the operation finished and raises <see cref="completed"/>.</summary>
        protected internal void Complete()
        {
            if (m_Done) return;
            m_Done = true;
            var c = m_Completed; m_Completed = null;
            c?.Invoke(this);
        }
    }

    internal enum LoopPhase { Update, Fixed, EndOfFrame }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly string m_Name;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_WaitFrame;
        float m_WaitUntil;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string name)
        {
            m_Owner = owner; m_Root = root; m_Name = name;
            m_Stack.Push(root);
        }

        internal bool Ready(LoopPhase phase)
        {
            switch (m_Wait)
            {
                case WaitForEndOfFrame _: return phase == LoopPhase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == LoopPhase.Fixed;
            }
            if (phase != LoopPhase.Update) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return Time.time >= m_WaitUntil;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation ao: return ao.isDone;
                case Coroutine co: return co.m_Done;
                default: return Time.frameCount > m_WaitFrame;
            }
        }

        /// <summary>Runs the routine up to its next yield.</summary>
        internal void Step()
        {
            while (!m_Done)
            {
                var top = m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex)
                {
                    EngineLoop.ReportException(ex, m_Owner);
                    Finish();
                    return;
                }
                if (m_Done) return; // stopped from inside its own step (e.g. its object was deactivated)
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Finish(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { m_Stack.Push(nested); continue; }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        internal void Finish() { m_Done = true; m_Stack.Clear(); }
    }
}
