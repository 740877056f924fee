// Stand-in for the tweening plug-in's DG.Tweening.TweenSettingsExtensions and TweenExtensions: settings and controls of a tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.ease = Ease.INTERNAL_Custom; t.easeCurve = curve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }

        /// <summary>Runs the tween from the end value back to the target's current value, which is set at once.</summary>
        public static T From<T>(this T t, bool isRelative = false) where T : Tweener
        {
            t.isFrom = true;
            t.isRelative = isRelative;
            t.EnsureValues();
            t.Apply(t.Evaluate(0f));
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.Play(); return t; }

        public static void PlayForward(this Tween t) { if (t.active) { t.backwards = false; t.Play(); } }
        public static void PlayBackwards(this Tween t) { if (t.active) { t.backwards = true; t.Play(); } }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        /// <summary>Jumps to the end and calls OnComplete; tweens that loop forever are left as they are.</summary>
        public static void Complete(this Tween t, bool withCallbacks = true)
        {
            if (!t.active || t.loops < 0) return;
            // Without callbacks, this stub removes OnComplete, OnStepComplete and OnUpdate from
            // the tween for good, so a later Restart fires none of them; DOTween only skips them
            // for this one jump.
            if (!withCallbacks) { t.onComplete = null; t.onStepComplete = null; t.onUpdate = null; }
            t.backwards = false;
            t.Goto(t.FullDuration);
        }

        /// <summary>Puts the target back at the start value and pauses the tween, delay included.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.playing = false;
            t.complete = false;
            t.completedLoops = 0;
            t.fullPosition = 0f;
            if (includeDelay) t.delayElapsed = 0f;
            if (t.valuesReady) t.Apply(t.Evaluate(0f));
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.Rewind(includeDelay);
            t.backwards = false;
            t.Play();
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
    }
}
