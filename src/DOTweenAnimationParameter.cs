/*
 * Holds a serializable description of one DOTween animation and turns it into a running Tweener.
 * CreateTween settles the target type (forced, already stored, or derived from the component's
 * runtime type name by TypeToDOTargetType), then picks a DOTween extension from the animation type
 * and target type, reading whichever end value and optional fields that pairing needs. It then
 * applies from/relative, delay, loops, auto-kill, ease, id and update mode, and plays the tween.
 * CreateTween writes back to targetType and, for some animation types, to isRelative and
 * endValueV3, so these fields can differ after a call.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DOTweenAnimationParameter
{
    // Main setup
    public float delay;
    public DOTweenAnimationType animationType;
    public LoopType loopType;
    /// <summary>
    /// For Move with useTargetAsV3, and for Color and Fade, CreateTween overwrites isRelative with
    /// false before it is used.
    /// </summary>
    public bool isRelative, isFrom, isIndependentUpdate;
    public float duration = 1f;
    public Ease easeType = Ease.OutQuad;
    /// <summary>
    /// Used only when easeType is Ease.INTERNAL_Custom; the default keyframes (0,0) to (1,1) give a
    /// linear curve.
    /// </summary>
    public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    /// <summary>
    /// Passed to SetLoops together with loopType; DOTween treats -1 as infinite looping.
    /// </summary>
    public int loops = 1;
    /// <summary>
    /// Applied with SetId only when non-empty, so the default empty string leaves the tween without
    /// an id.
    /// </summary>
    public string id = "";
    public bool autoKill = true;
    public bool isActive = true;
    public bool isValid;
    public Component target;
    /// <summary>
    /// If this still holds the enum's default value when CreateTween runs, it is filled in from the
    /// target's runtime type, and that value is kept for later calls.
    /// </summary>
    public TargetTypeZENVORIA targetType;
    /// <summary>
    /// When set to anything but the enum default, it replaces targetType on every CreateTween call.
    /// </summary>
    public TargetTypeZENVORIA forcedTargetType;

    // Extra options
    public bool useTargetAsV3;
    /// <summary>
    /// Which end value field is read depends on the animation type: floats for fades, camera
    /// values, Rigidbody2D rotation and uniform scale, V3 for moves, rotations, punches and shakes,
    /// V2 for width and height, Rect for camera rects.
    /// </summary>
    public float endValueFloat;
    public Vector3 endValueV3;
    public Vector2 endValueV2;
    public Color endValueColor = new Color(1, 1, 1, 1);
    public string endValueString = "";
    public Rect endValueRect = new Rect(0, 0, 0, 0);
    public Transform endValueTransform;
    /// <summary>
    /// Its meaning depends on the animation: snapping for Move, PunchPosition and ShakePosition,
    /// uniform sizing from endValueFloat for Scale and UIWidthHeight, and rich text for Text.
    /// </summary>
    public bool optionalBool0;
    public float optionalFloat0;
    /// <summary>
    /// Passed as the vibrato argument of punch and shake tweens, while optionalFloat0 goes in as
    /// elasticity for punches and as randomness for shakes.
    /// </summary>
    public int optionalInt0;
    public RotateMode optionalRotationMode;
    public ScrambleMode optionalScrambleMode;
    /// <summary>
    /// Passed as the scramble character set for Text tweens, together with optionalScrambleMode.
    /// </summary>
    public string optionalString;

    public DOTweenAnimationParameter() { }
    /// <summary>
    /// Copies every field; easeCurve, target and endValueTransform are reference types, so the copy
    /// shares those instances with p rather than cloning them.
    /// </summary>
    public DOTweenAnimationParameter(DOTweenAnimationParameter p)
    {
        delay = p.delay;
        animationType = p.animationType;
        duration = p.duration;
        easeType = p.easeType;
        easeCurve = p.easeCurve;
        loopType = p.loopType;
        loops = p.loops;
        id = p.id;
        isRelative = p.isRelative;
        isFrom = p.isFrom;
        isIndependentUpdate = p.isIndependentUpdate;
        autoKill = p.autoKill;
        isActive = p.isActive;
        isValid = p.isValid;
        target = p.target;
        targetType = p.targetType;
        forcedTargetType = p.forcedTargetType;
        useTargetAsV3 = p.useTargetAsV3;
        endValueFloat = p.endValueFloat;
        endValueV3 = p.endValueV3;
        endValueV2 = p.endValueV2;
        endValueColor = p.endValueColor;
        endValueString = p.endValueString;
        endValueRect = p.endValueRect;
        endValueTransform = p.endValueTransform;
        optionalBool0 = p.optionalBool0;
        optionalFloat0 = p.optionalFloat0;
        optionalInt0 = p.optionalInt0;
        optionalRotationMode = p.optionalRotationMode;
        optionalScrambleMode = p.optionalScrambleMode;
        optionalString = p.optionalString;
    }

    /// <summary>
    /// Maps a component type to the enum member with the same short name, treating every renderer
    /// except SpriteRenderer as the generic Renderer entry.
    /// </summary>
    public static TargetTypeZENVORIA TypeToDOTargetType(Type t)
    {
        var str = t.ToString();
        var lastIndexOfDot = str.LastIndexOf(".", StringComparison.Ordinal);
        // Strips the namespace, for example "UnityEngine.RectTransform" becomes "RectTransform"; a
        // type with no dot keeps its full name.
        if (lastIndexOfDot != -1) str = str.Substring(lastIndexOfDot + 1);
        // "MeshRenderer" contains "Renderer" and so maps to "Renderer", while "SpriteRenderer" is
        // kept because it has its own color and fade paths.
        if (str.IndexOf("Renderer", StringComparison.Ordinal) != -1 && str != "SpriteRenderer") str = "Renderer";
        // Enum.Parse throws ArgumentException when the short name has no matching enum member, so
        // unsupported component types fail here rather than returning a value.
        return (TargetTypeZENVORIA) Enum.Parse(typeof(TargetTypeZENVORIA), str);
    }

    /// <summary>
    /// Returns null, with no tween created, when target is null or when the animation type has no
    /// case for the resolved target type.
    /// </summary>
    public Tweener CreateTween()
    {
        if (target == null)
        {
            Debug.LogError("No target :( ");
            return null;
        }

        // The forced type is copied into targetType, which is why the automatic detection below is
        // skipped whenever a forced type is set.
        if (forcedTargetType != default(TargetTypeZENVORIA)) targetType = forcedTargetType;
        if (targetType == default(TargetTypeZENVORIA))
        {
            // Check type automatically
            targetType = TypeToDOTargetType(target.GetType());
        }

        Tweener tween = null;
        switch (animationType)
        {
            case DOTweenAnimationType.Move:
                if (useTargetAsV3)
                {
                    // A target-derived end point is absolute, so relative mode is switched off;
                    // with no endValueTransform the end point becomes the origin.
                    isRelative = false;
                    if (endValueTransform == null) endValueV3 = Vector3.zero;
                    else if (targetType == TargetTypeZENVORIA.RectTransform)
                    {
                        // Special case that allows to tween against another RectTransform
                        var endRect = endValueTransform as RectTransform;
                        // Tweening a RectTransform toward a plain Transform is not converted: the
                        // end point falls back to zero.
                        if (endRect == null)
                        {
                            endValueV3 = Vector3.zero;
                        }
                        else
                        {
                            var targetRect = target as RectTransform;
                            // If the target is not actually a RectTransform, endValueV3 keeps
                            // whatever value it already held.
                            if (targetRect != null)
                                endValueV3 = DOTweenUtils46.SwitchToRectTransform(endRect, targetRect);
                        }
                    }
                    else endValueV3 = endValueTransform.position;
                }

                // Target types without a case here leave tween null, so CreateTween returns null
                // at the end.
                switch (targetType)
                {
                    case TargetTypeZENVORIA.RectTransform:
                        tween = ((RectTransform) target).DOAnchorPos3D(endValueV3, duration, optionalBool0);
                        break;
                    case TargetTypeZENVORIA.Transform:
                        tween = ((Transform) target).DOMove(endValueV3, duration, optionalBool0);
                        break;
                    case TargetTypeZENVORIA.Rigidbody:
                        tween = ((Rigidbody) target).DOMove(endValueV3, duration, optionalBool0);
                        break;
                    case TargetTypeZENVORIA.Rigidbody2D:
                        tween = ((Rigidbody2D) target).DOMove(endValueV3, duration, optionalBool0);
                        break;
                }

                break;
            case DOTweenAnimationType.Rotate:
                switch (targetType)
                {
                    case TargetTypeZENVORIA.Transform:
                        tween = ((Transform) target).DORotate(endValueV3, duration, optionalRotationMode);
                        break;
                    case TargetTypeZENVORIA.Rigidbody:
                        tween = ((Rigidbody) target).DORotate(endValueV3, duration, optionalRotationMode);
                        break;
                    case TargetTypeZENVORIA.Rigidbody2D:
                        // Rigidbody2D rotation is a single angle, so it reads endValueFloat and
                        // ignores optionalRotationMode.
                        tween = ((Rigidbody2D) target).DORotate(endValueFloat, duration);
                        break;
                }

                break;
            case DOTweenAnimationType.Scale:
                // With optionalBool0 set, endValueFloat 2 becomes a uniform scale of (2, 2, 2);
                // otherwise endValueV3 is used per axis.
                tween = target.transform.DOScale(optionalBool0 ? new Vector3(endValueFloat, endValueFloat, endValueFloat) : endValueV3, duration);
                break;
            case DOTweenAnimationType.UIWidthHeight:
                // The cast assumes the target is a RectTransform regardless of targetType; any
                // other component throws InvalidCastException.
                tween = ((RectTransform) target).DOSizeDelta(optionalBool0 ? new Vector2(endValueFloat, endValueFloat) : endValueV2, duration);
                break;
            case DOTweenAnimationType.Color:
                // Colors are always tweened to an absolute value, whatever isRelative held before.
                isRelative = false;
                switch (targetType)
                {
                    case TargetTypeZENVORIA.SpriteRenderer:
                        var colorSpriteRenderer = (SpriteRenderer) target;
                        tween = colorSpriteRenderer.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.Renderer:
                        var colorRenderer = (Renderer) target;
                        tween = colorRenderer.material.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.Image:
                        var colorImg = (Image) target;
                        tween = colorImg.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.Text:
                        var colorText = (Text) target;
                        tween = colorText.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.Light:
                        var colorLight = (Light) target;
                        tween = colorLight.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.SVGImage:
                        var colorSVGImg = (SVGImage) target;
                        tween = colorSVGImg.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.LocalizableText:
                        var colorLocalizableText = (BattleTech.UI.TMProWrapper.LocalizableText) target;
                        tween = colorLocalizableText.DOColor(endValueColor, duration);
                        break;
                    case TargetTypeZENVORIA.TextMeshPro:
                        var colorTextMeshPro = (TextMeshPro) target;
                        tween = colorTextMeshPro.DOColor(endValueColor, duration);
                        break;
                }

                break;
            case DOTweenAnimationType.Fade:
                isRelative = false;
                switch (targetType)
                {
                    case TargetTypeZENVORIA.SpriteRenderer:
                        var fadeSpriteRenderer = (SpriteRenderer) target;
                        tween = fadeSpriteRenderer.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.Renderer:
                        var fadeRenderer = (Renderer) target;
                        tween = fadeRenderer.material.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.Image:
                        var fadeImage = (Image) target;
                        tween = fadeImage.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.Text:
                        var fadeText = (Text) target;
                        tween = fadeText.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.Light:
                        var fadeLight = (Light) target;
                        // Lights have no alpha to fade, so Fade drives their intensity toward
                        // endValueFloat instead.
                        tween = fadeLight.DOIntensity(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.CanvasGroup:
                        var fadeCanvasGroup = (CanvasGroup) target;
                        tween = fadeCanvasGroup.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.LocalizableText:
                        var fadeLocalizableText = (BattleTech.UI.TMProWrapper.LocalizableText) target;
                        tween = fadeLocalizableText.DOFade(endValueFloat, duration);
                        break;
                    case TargetTypeZENVORIA.TextMeshPro:
                        var fadeTextMeshPro = (TextMeshPro) target;
                        tween = fadeTextMeshPro.DOFade(endValueFloat, duration);
                        break;
                }

                break;
            case DOTweenAnimationType.Text:
                switch (targetType)
                {
                    case TargetTypeZENVORIA.Text:
                        var labelText = (Text) target;
                        // The boolean enables rich text, and the scramble mode and characters
                        // control how unrevealed characters are shown during the reveal.
                        tween = labelText.DOText(endValueString, duration, optionalBool0, optionalScrambleMode, optionalString);
                        break;
                    case TargetTypeZENVORIA.LocalizableText:
                        var labelLocalizableText = (BattleTech.UI.TMProWrapper.LocalizableText) target;
                        tween = labelLocalizableText.DOText(endValueString, duration, optionalBool0, optionalScrambleMode, optionalString);
                        break;
                    case TargetTypeZENVORIA.TextMeshPro:
                        var labelTextMeshPro = (TextMeshPro) target;
                        tween = labelTextMeshPro.DOText(endValueString, duration, optionalBool0, optionalScrambleMode, optionalString);
                        break;
                }

                break;
            case DOTweenAnimationType.PunchPosition:
                switch (targetType)
                {
                    case TargetTypeZENVORIA.RectTransform:
                        // Argument order is punch vector, duration, vibrato, elasticity, snapping.
                        tween = ((RectTransform) target).DOPunchAnchorPos(endValueV3, duration, optionalInt0, optionalFloat0, optionalBool0);
                        break;
                    case TargetTypeZENVORIA.Transform:
                        tween = ((Transform) target).DOPunchPosition(endValueV3, duration, optionalInt0, optionalFloat0, optionalBool0);
                        break;
                }

                break;
            case DOTweenAnimationType.PunchScale:
                tween = target.transform.DOPunchScale(endValueV3, duration, optionalInt0, optionalFloat0);
                break;
            case DOTweenAnimationType.PunchRotation:
                tween = target.transform.DOPunchRotation(endValueV3, duration, optionalInt0, optionalFloat0);
                break;
            case DOTweenAnimationType.ShakePosition:
                switch (targetType)
                {
                    case TargetTypeZENVORIA.RectTransform:
                        // Shake methods take duration first, then strength (endValueV3), vibrato,
                        // randomness and snapping.
                        tween = ((RectTransform) target).DOShakeAnchorPos(duration, endValueV3, optionalInt0, optionalFloat0, optionalBool0);
                        break;
                    case TargetTypeZENVORIA.Transform:
                        tween = ((Transform) target).DOShakePosition(duration, endValueV3, optionalInt0, optionalFloat0, optionalBool0);
                        break;
                }

                break;
            case DOTweenAnimationType.ShakeScale:
                tween = target.transform.DOShakeScale(duration, endValueV3, optionalInt0, optionalFloat0);
                break;
            case DOTweenAnimationType.ShakeRotation:
                tween = target.transform.DOShakeRotation(duration, endValueV3, optionalInt0, optionalFloat0);
                break;
            case DOTweenAnimationType.CameraAspect:
                tween = ((Camera) target).DOAspect(endValueFloat, duration);
                break;
            case DOTweenAnimationType.CameraBackgroundColor:
                tween = ((Camera) target).DOColor(endValueColor, duration);
                break;
            case DOTweenAnimationType.CameraFieldOfView:
                tween = ((Camera) target).DOFieldOfView(endValueFloat, duration);
                break;
            case DOTweenAnimationType.CameraOrthoSize:
                tween = ((Camera) target).DOOrthoSize(endValueFloat, duration);
                break;
            case DOTweenAnimationType.CameraPixelRect:
                tween = ((Camera) target).DOPixelRect(endValueRect, duration);
                break;
            case DOTweenAnimationType.CameraRect:
                tween = ((Camera) target).DORect(endValueRect, duration);
                break;
        }

        // Guards the setup below, which would otherwise dereference a null tween for unsupported
        // combinations.
        if (tween == null) return null;

        // From makes the configured end value the starting point and tweens back to the current
        // value; isRelative then decides whether that value is an offset.
        if (isFrom) tween.From(isRelative);
        else tween.SetRelative(isRelative);
        // SetTarget uses the target's GameObject, so DOTween operations that look tweens up by
        // target must pass the GameObject rather than the component.
        tween.SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).OnKill(() => tween = null).SetTarget(target.gameObject);
        // Ease.INTERNAL_Custom selects the AnimationCurve overload; every other value is a
        // built-in ease.
        if (easeType == Ease.INTERNAL_Custom) tween.SetEase(easeCurve);
        else tween.SetEase(easeType);
        if (!string.IsNullOrEmpty(id)) tween.SetId(id);
        // True makes the tween run on unscaled time, so it keeps moving while Time.timeScale is
        // zero.
        tween.SetUpdate(isIndependentUpdate);
        tween.Play();
        return tween;
    }
}
