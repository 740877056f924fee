// Stand-in for the tweening plug-in's DOTweenAnimation component, in the game's variant with button states: only the members that src calls.
using BattleTech.UI;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The target kinds of a DOTweenAnimation, in the same order as TargetTypeZENVORIA, so that one converts to
/// the other by value.
/// </summary>
public enum HBSDOTweenTargetType
{
    Unset, Camera, CanvasGroup, Image, Light, RectTransform, Renderer, SpriteRenderer, Rigidbody, Rigidbody2D,
    Text, Transform, tk2dBaseSprite, tk2dTextMesh, TextMeshPro, LocalizableText, SVGImage
}

namespace DG.Tweening
{
    /// <summary>
    /// A component holding the settings of one tween of <see cref="target"/>. The tween is built by
    /// CreateTween (through DOTweenAnimationParameter) and then driven by the DO* controls.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        public LoopType loopType;
        public int loops = 1;
        public string id = "";
        public bool isRelative, isFrom, isIndependentUpdate;
        public bool autoKill = true;
        public bool autoPlay = true;
        public bool isActive = true;
        public bool isValid;
        public Component target;
        public DOTweenAnimationType animationType;
        public HBSDOTweenTargetType targetType;
        public HBSDOTweenTargetType forcedTargetType;

        public bool useTargetAsV3;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Vector2 endValueV2;
        public Color endValueColor = new Color(1, 1, 1, 1);
        public string endValueString = "";
        public Rect endValueRect = new Rect(0, 0, 0, 0);
        public Transform endValueTransform;
        public bool optionalBool0;
        public float optionalFloat0;
        public int optionalInt0;
        public RotateMode optionalRotationMode;
        public ScrambleMode optionalScrambleMode;
        public string optionalString;

        /// <summary>The button state whose entry plays this tween, when isZENVORIAButton is set.</summary>
        public ButtonState buttonState;
        public bool isZENVORIAButton;

        public bool hasOnComplete;
        /// <summary>Read when the tween completes, so it may be replaced after CreateTween.</summary>
        public UnityEvent onComplete;

        /// <summary>The tween last built by CreateTween, or null.</summary>
        public Tween tween;

        private void Awake()
        {
            // A tween set up in a scene is built at once; one added by code waits for CreateTween.
            if (isActive && target != null && !isZENVORIAButton)
            {
                CreateTween();
                if (!autoPlay) tween?.Pause();
            }
        }

        private void OnDestroy()
        {
            tween?.Kill();
            tween = null;
        }

        /// <summary>Builds (and starts) a new tween from the settings, replacing the previous one.</summary>
        public void CreateTween()
        {
            tween?.Kill();
            var p = new DOTweenAnimationParameter
            {
                delay = delay, animationType = animationType, loopType = loopType, isRelative = isRelative,
                isFrom = isFrom, isIndependentUpdate = isIndependentUpdate, duration = duration, easeType = easeType,
                easeCurve = easeCurve, loops = loops, id = id, autoKill = autoKill, isActive = isActive, isValid = isValid,
                target = target, targetType = (TargetTypeZENVORIA)(int)targetType,
                forcedTargetType = (TargetTypeZENVORIA)(int)forcedTargetType, useTargetAsV3 = useTargetAsV3,
                endValueFloat = endValueFloat, endValueV3 = endValueV3, endValueV2 = endValueV2,
                endValueColor = endValueColor, endValueString = endValueString, endValueRect = endValueRect,
                endValueTransform = endValueTransform, optionalBool0 = optionalBool0, optionalFloat0 = optionalFloat0,
                optionalInt0 = optionalInt0, optionalRotationMode = optionalRotationMode,
                optionalScrambleMode = optionalScrambleMode, optionalString = optionalString
            };
            // With no target (a part of a prefab built without one) the tween moves nothing, but takes its time and completes.
            Tweener made = target != null ? p.CreateTween() : DOTween.To(() => 0f, v => { }, 1f, duration).SetDelay(delay).SetTarget(gameObject);
            targetType = (HBSDOTweenTargetType)(int)p.targetType;
            isRelative = p.isRelative;
            tween = made;
            if (made == null) return;
            made.OnComplete(() => { if (onComplete != null) onComplete.Invoke(); });
        }

        private Tween Ready()
        {
            if (tween == null || !tween.IsActive()) CreateTween();
            return tween;
        }

        public void DOPlay() { Ready()?.Play(); }
        public void DOPause() { tween?.Pause(); }
        public void DOPlayForward() { Ready()?.PlayForward(); }
        public void DOPlayBackwards() { Ready()?.PlayBackwards(); }
        public void DORewind() { if (tween != null && tween.IsActive()) tween.Rewind(); }
        public void DORestart(bool fromHere = false) { Ready()?.Restart(); }
        public void DOComplete() { tween?.Complete(); }
        public void DOKill() { tween?.Kill(); tween = null; }

        // The *ById controls act on the animations of this GameObject that carry the id.
        public void DOPlayById(string id) { ForId(id, a => a.DOPlay()); }
        public void DOPlayForwardById(string id) { ForId(id, a => a.DOPlayForward()); }
        public void DOPlayBackwardsById(string id) { ForId(id, a => a.DOPlayBackwards()); }
        public void DORestartById(string id) { ForId(id, a => a.DORestart()); }

        private void ForId(string id, System.Action<DOTweenAnimation> act)
        {
            foreach (var a in GetComponents<DOTweenAnimation>())
            {
                if (a.id == id) act(a);
            }
        }
    }
}
