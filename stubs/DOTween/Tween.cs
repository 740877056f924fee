// Stand-in for the tweening plug-in's DG.Tweening.Tween, Tweener and DOTween: tweens run for real, driven by a hidden behaviour each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        public object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool autoKill = true, isRelative, isFrom, isIndependentUpdate;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

        internal bool active = true, playing = true, backwards, started, valuesReady, complete;
        internal float delayElapsed, fullPosition;
        internal int completedLoops;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Reads the start value from the target and settles the end value (relative, from).</summary>
        internal abstract void Startup();
        /// <summary>Sets the target to the value at eased progress t in [0,1].</summary>
        internal abstract void Apply(float t);

        internal void EnsureValues() { if (!valuesReady) { valuesReady = true; Startup(); } }

        internal void Step(float dt)
        {
            if (!active || !playing) return;
            if (!backwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                EnsureValues();
                onStart?.Invoke();
            }
            Goto(fullPosition + (backwards ? -dt : dt));
        }

        /// <summary>Moves to a position counted over all loops, firing the update, step and complete callbacks.</summary>
        internal void Goto(float position)
        {
            EnsureValues();
            float total = FullDuration;
            fullPosition = Mathf.Clamp(position, 0f, total);
            bool atEnd = fullPosition >= total;
            int loop = duration > 0f ? (int)(fullPosition / duration) : (atEnd ? loops : 0);
            float local = duration > 0f ? fullPosition - loop * duration : 0f;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; local = duration; }
            float t = duration > 0f ? local / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            // As the plug-in's safe mode does, a tween whose target is gone (destroyed with its scene) is killed.
            try { Apply(Evaluate(t)); }
            catch (NullReferenceException)
            {
                Debug.LogWarning("DOTween safe mode: a tween whose target is gone was killed");
                Kill();
                return;
            }
            onUpdate?.Invoke();
            int done = atEnd ? loops : loop;
            if (done > completedLoops) { completedLoops = done; onStepComplete?.Invoke(); }
            else completedLoops = done;

            if (!backwards && atEnd)
            {
                playing = false;
                if (!complete) { complete = true; onComplete?.Invoke(); }
                if (autoKill) Kill();
            }
            else if (backwards && fullPosition <= 0f)
            {
                playing = false;
                complete = false;
            }
            else complete = false;
        }

        internal float Evaluate(float t)
        {
            if (ease == Ease.INTERNAL_Custom && easeCurve != null) return easeCurve.Evaluate(t);
            switch (ease)
            {
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: case Ease.Unset: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.INTERNAL_Zero: return 1f;
                // Any ease not listed above, such as Back, Elastic, Bounce, Expo, Circ, Quint or
                // Flash, runs linearly in this stub, unlike DOTween, which gives each its own
                // curve.
                default: return t;
            }
        }

        static float In(float t, int p) { return Mathf.Pow(t, p); }
        static float Out(float t, int p) { return 1f - Mathf.Pow(1f - t, p); }
        static float InOut(float t, int p) { return t < 0.5f ? In(t * 2f, p) / 2f : 0.5f + Out(t * 2f - 1f, p) / 2f; }

        public Tween Play()
        {
            if (active) playing = true;
            return this;
        }

        public bool IsPlaying() { return active && playing; }

        /// <summary>Stops the tween for good (completing it first if asked) and calls OnKill.</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) { this.Complete(); if (!active) return; }
            active = false;
            playing = false;
            DOTween.Remove(this);
            onKill?.Invoke();
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of one value of type T between a start read from the target and an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T start, end;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            T current = getter();
            T other = isRelative && add != null ? add(current, end) : end;
            if (isFrom) { start = other; end = current; }
            else { start = current; end = other; }
        }

        internal override void Apply(float t) { setter(lerp(start, end, t)); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new ValueTweener<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b));
        }

        internal static Tweener Add(Tweener t)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]");
                driver.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(driver);
                driver.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        /// <summary>The tweens whose target or id is the given object.</summary>
        internal static List<Tween> Find(object targetOrId)
        {
            return tweens.FindAll(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId));
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray()) t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
        }

        /// <summary>Kills every tween without calling their callbacks.</summary>
        public static void Clear()
        {
            foreach (var t in tweens) { t.active = false; t.playing = false; }
            tweens.Clear();
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = Find(targetOrId);
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }
    }

    /// <summary>The hidden behaviour that moves the running tweens on every frame.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime); }
    }
}
