/*
 * Provides a screen fader: a UI module whose Image overlay either tweens to a target color over
 * time (ScreenFade) or snaps to it at once (SetFaderColor), and can block input behind it. Input
 * blocking is the Image's raycastTarget flag, and front/back placement is the module's locked sort
 * behavior. Each ScreenFade kills any tween still playing, reorders only if the position changed,
 * then builds and plays a fresh DOTween tween and keeps it until completion or the next call.
 * UIManagerFader_Controller owns four faders, one per UIManagerRootType, and routes each call by
 * root type; its Init must run before any routed call. Static ScriptBinding methods expose the
 * per-root operations by name.
 */
using System;
using ZENVORIA;
using ZENVORIA.Scripting.Attributes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;

namespace BattleTech.UI
{
    /// <summary>
    /// UIModule.Init requires this PrefabNameAttr on any module that is not a submodule and has no
    /// prefab name set, so removing it makes Init throw.
    /// </summary>
    [ScriptBinding("UIFader")]
    [UIModule.PrefabNameAttr("uixPrf_UIManagerFader")]
    public class UIManagerFader : UIModule
    {        
        /// <summary>
        /// Reconfigured on every ScreenFade call: its duration, end color and onComplete are
        /// overwritten before a new tween is created.
        /// </summary>
        [SerializeField]
        private DOTweenAnimation FadeAnim;
        /// <summary>
        /// Holds the fader's whole state: its color is what IsFaderOn compares and its
        /// raycastTarget is the blocking flag.
        /// </summary>
        [SerializeField]
        private Image fadeImage;

        /// <summary>
        /// FadeInBack maps to SortingBehavior.LockedBottom and FadeInFront to LockedTop (see
        /// PutAtBack and PutAtFront).
        /// </summary>
        public enum FadePosition
        {
            FadeInBack,
            FadeInFront,
        }

        /// <summary>
        /// Only Init, ScreenFade and SetFaderColor write this; ScreenFade compares against it to
        /// decide whether a reorder is needed.
        /// </summary>
        private FadePosition currentFadePosition;
        /// <summary>
        /// Null when no fade is pending; set by ScreenFade, cleared by AnimOnComplete and
        /// TestAndClearAnim.
        /// </summary>
        private Tween theAnimBeingRun;  //DOTweenAnimation has no getter


        /// <summary>
        /// base.Init fills uiManager, which the SortBehavior setter and the PutIn* methods use, so
        /// this must run before either.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Only the field is set here, no sort behavior is applied, so a first ScreenFade with
            // FadeInBack will not call PutAtBack.
            currentFadePosition = FadePosition.FadeInBack;
            fadeImage.color = Color.clear;
            SetBlocking(false);
            theAnimBeingRun = null;
        }


        /// <summary>
        /// Example: from the Init state, ScreenFade(color with alpha 0.5, 1.0f, FadeInFront) finds
        /// no tween to kill, calls PutAtFront since the position differs, keeps blockInput true,
        /// and tweens to that color over one second.
        /// </summary>
        public void ScreenFade(UIColorRef targetColor, float time, FadePosition fadePosition, bool blockInput = true)
        {
            // Kills a fade still in progress so two tweens never drive the image color at once.
            TestAndClearAnim();
            // Reordering only on change avoids a resort request from the SortBehavior setter on
            // every fade.
            if (fadePosition != currentFadePosition)
            {
                if (fadePosition == FadePosition.FadeInBack) PutAtBack();
                else PutAtFront();
                currentFadePosition = fadePosition;
            }
            // Any fully transparent target never blocks input, whatever the blockInput
            // argument.
            if (targetColor.color.a == 0)
                blockInput = false;

            SetBlocking(blockInput);

            // Duration and end color must be set before CreateTween, which builds the tween from
            // these values.
            FadeAnim.duration = time;
            FadeAnim.endValueColor = targetColor.color;
            FadeAnim.CreateTween();
            // A fresh event drops listeners from earlier calls, so AnimOnComplete is registered
            // exactly once per tween.
            FadeAnim.onComplete = new UnityEvent();
            FadeAnim.onComplete.AddListener(AnimOnComplete);
            theAnimBeingRun = FadeAnim.tween.Play();//DOTweenAnimation has no getter for the tween, so we store it
        }

        /// <summary>
        /// No animation, just snaps the fader
        /// </summary>
        public void SetFaderColor(UIColorRef targetColor, FadePosition fadePosition, bool blocking = true)
        {
            // Killing first stops a running fade from carrying on and overwriting the snapped
            // color.
            TestAndClearAnim();
            // Unlike ScreenFade, this reapplies the sort behavior every time, so each call
            // requests a resort.
            if (fadePosition == FadePosition.FadeInBack) PutAtBack();
            else PutAtFront();
            currentFadePosition = fadePosition;
            fadeImage.color = targetColor.color;
            // Same rule as ScreenFade: a fully transparent color never blocks input.
            if (targetColor.color.a == 0) blocking = false;
            SetBlocking(blocking);
        }

        /// <summary>
        /// A tween that is no longer playing is not killed, only forgotten; either way the stored
        /// reference ends up null.
        /// </summary>
        public void TestAndClearAnim()
        {
            if (theAnimBeingRun != null)
            {
                if (theAnimBeingRun.IsPlaying())
                {
                    theAnimBeingRun.Kill();
                    theAnimBeingRun = null;
                }
                else
                {
                    theAnimBeingRun = null;
                }
            }
        }

        /// <summary>
        /// Registered as the tween's onComplete listener so a finished fade is not treated as still
        /// running.
        /// </summary>
        public void AnimOnComplete()
        {
            theAnimBeingRun = null;
        }

        /// <summary>
        /// When true, the image catches pointer raycasts, so UI elements behind it stop receiving
        /// them.
        /// </summary>
        public void SetBlocking(bool isBlocking)
        {
            fadeImage.raycastTarget = isBlocking;
        }
        /// <summary>
        /// Null-safe, unlike SetBlocking, which dereferences fadeImage directly.
        /// </summary>
        public bool IsBlocking()
        {
            return fadeImage != null && fadeImage.raycastTarget == true;
        }
        /// <summary>
        /// SetFaderColor may turn blocking on if FadeToClear is not fully transparent; the
        /// SetBlocking(false) after it guarantees a non-blocking result either way.
        /// </summary>
        public void ResetFader()
        {
            SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, FadePosition.FadeInBack, true);
            SetBlocking(false);
        }

        /// <summary>
        /// Goes through the SortBehavior setter, which asks uiManager to resort, so this needs Init
        /// to have run.
        /// </summary>
        public void PutAtBack()
        {
            SortBehavior = SortingBehavior.LockedBottom;
        }
        public void PutAtFront()
        {
            SortBehavior = SortingBehavior.LockedTop;
        }

        /// <summary>
        /// The Test* methods keep the current position and the current blocking state.
        /// </summary>
        public void TestColor()
        {
            SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToBlack, currentFadePosition, IsBlocking());
        }

        public void TestFadeBlack()
        {
            ScreenFade(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToBlack, 1.0f, currentFadePosition, IsBlocking());
        }

        public void TestFadeClear()
        {
            ScreenFade(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, 1.0f, currentFadePosition, IsBlocking());
        }

        public void DoReset()
        {
            ResetFader();
        }

        /// <summary>
        /// Any color other than FadeToClear's counts as on, including a partial color partway
        /// through a fade.
        /// </summary>
        public bool IsFaderOn()
        {
            return fadeImage.color != LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear.color;
        }

        /// <summary>
        /// Each PutIn* hands this module to the matching UIManager add call; the UI, debug and
        /// popup roots pass true as the last argument and the in-world root passes false.
        /// </summary>
        public void PutInUIRoot()
        {
            uiManager.AddUIModule(this, -1, true);
        }
        public void PutInUIInWorldRoot()
        {
            uiManager.AddInWorldModule(this, -1, false);
        }        
        public void PutInDebugRoot()
        {
            uiManager.AddDebugModule(this, -1, true);
        }

        public void PutInPopupRoot()
        {
            uiManager.AddPopupModule(this, -1, true);
        }
    }


    /// <summary>
    /// Owns one fader per root, created by Init; every property stays null until then, so routed
    /// calls before Init fail.
    /// </summary>
    public class UIManagerFader_Controller : MonoBehaviour
    {
        public UIManagerFader UIRootFader { get; private set; }
        public UIManagerFader PopupRootFader { get; private set; }
        public UIManagerFader DebugRootFader { get; private set; }
        public UIManagerFader InWorldRootFader { get; private set; }


        public void Init()
        {
            SetupFaders();
        }

        /// <summary>
        /// Expects all four faders to exist. The references are cleared after pooling, so a later
        /// SetupFaders builds new faders.
        /// </summary>
        public void Pool()
        {
            UIRootFader.Pool(false);
            UIRootFader = null;
            PopupRootFader.Pool(false);
            PopupRootFader = null;
            DebugRootFader.Pool(false);
            DebugRootFader = null;
            InWorldRootFader.Pool(false);
            InWorldRootFader = null;
        }

        /// <summary>
        /// Creates only the faders that are missing, so calling it again is harmless. For each,
        /// Init must precede the PutIn* call because Init fills uiManager.
        /// </summary>
        public void SetupFaders()
        {
            if (UIRootFader == null)
            {
                UIRootFader = LazySingletonBehavior<UIManager>.Instance.CreateUIModule<UIManagerFader>("", true);
                UIRootFader.Init();
                UIRootFader.PutInUIRoot();
            }
            if (DebugRootFader == null)
            {
                DebugRootFader = LazySingletonBehavior<UIManager>.Instance.CreateUIModule<UIManagerFader>("", true);
                DebugRootFader.Init();
                DebugRootFader.PutInDebugRoot();
            }
            if (PopupRootFader == null)
            {
                PopupRootFader = LazySingletonBehavior<UIManager>.Instance.CreateUIModule<UIManagerFader>("", true);
                PopupRootFader.Init();
                PopupRootFader.PutInPopupRoot();
            }
            if (InWorldRootFader == null)
            {
                InWorldRootFader = LazySingletonBehavior<UIManager>.Instance.CreateUIModule<UIManagerFader>("", true);
                InWorldRootFader.Init();
                InWorldRootFader.PutInUIInWorldRoot();
            }
        }

        /// <summary>
        /// A root type outside the four handled cases does nothing.
        /// </summary>
        public void ScreenFade(UIColorRef targetColor, float time, UIManagerFader.FadePosition fadePosition, UIManagerRootType uiContainer, bool blockInput = true)
        {

            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    DebugRootFader.ScreenFade(targetColor, time, fadePosition, blockInput);
                    break;
                case UIManagerRootType.InWorldRoot:
                    InWorldRootFader.ScreenFade(targetColor, time, fadePosition, blockInput);
                    break;
                case UIManagerRootType.UIRoot:
                    UIRootFader.ScreenFade(targetColor, time, fadePosition, blockInput);
                    break;
                case UIManagerRootType.PopupRoot:
                    PopupRootFader.ScreenFade(targetColor, time, fadePosition, blockInput);
                    break;
            }
        }
        /// <summary>
        /// Same routing as ScreenFade: unhandled root types are ignored.
        /// </summary>
        public void SetFaderColor(UIColorRef targetColor, UIManagerFader.FadePosition fadePosition, UIManagerRootType uiContainer, bool blockInput = true)
        {
            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    DebugRootFader.SetFaderColor(targetColor, fadePosition, blockInput);
                    break;
                case UIManagerRootType.InWorldRoot:
                    InWorldRootFader.SetFaderColor(targetColor, fadePosition, blockInput);
                    break;
                case UIManagerRootType.UIRoot:
                    UIRootFader.SetFaderColor(targetColor, fadePosition, blockInput);
                    break;
                case UIManagerRootType.PopupRoot:
                    PopupRootFader.SetFaderColor(targetColor, fadePosition, blockInput);
                    break;
            }
        }

        public void SetBlocking(UIManagerRootType uiContainer, bool isBlocking)
        {
            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    DebugRootFader.SetBlocking(isBlocking);
                    break;
                case UIManagerRootType.InWorldRoot:
                    InWorldRootFader.SetBlocking(isBlocking);
                    break;
                case UIManagerRootType.UIRoot:
                    UIRootFader.SetBlocking(isBlocking);
                    break;
                case UIManagerRootType.PopupRoot:
                    PopupRootFader.SetBlocking(isBlocking);
                    break;
            }
        }
        /// <summary>
        /// Returns false for an unhandled root type.
        /// </summary>
        public bool IsBlocking(UIManagerRootType uiContainer)
        {
            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    return DebugRootFader.IsBlocking();
                case UIManagerRootType.InWorldRoot:
                    return InWorldRootFader.IsBlocking();
                case UIManagerRootType.UIRoot:
                    return UIRootFader.IsBlocking();
                case UIManagerRootType.PopupRoot:
                    return PopupRootFader.IsBlocking();

                default:
                    return false;
            }
        }


        /// <summary>
        /// Unhandled root types leave every fader untouched.
        /// </summary>
        public void ResetFader(UIManagerRootType uiContainer)
        {

            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    DebugRootFader.ResetFader();
                    break;
                case UIManagerRootType.InWorldRoot:
                    InWorldRootFader.ResetFader();
                    break;
                case UIManagerRootType.UIRoot:
                    UIRootFader.ResetFader();
                    break;
                case UIManagerRootType.PopupRoot:
                    PopupRootFader.ResetFader();
                    break;
            }
        }

        /// <summary>
        /// Resolves the fader through UIManager.Instance.FaderController rather than this
        /// instance's properties. Only the sort behavior changes; the fader's currentFadePosition
        /// is left as it was, and ScreenFade compares against that field when deciding whether to
        /// reorder.
        /// </summary>
        public void PutRootAtPosition(UIManagerRootType uiContainer, UIManagerFader.FadePosition position)
        {
            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    if (position == UIManagerFader.FadePosition.FadeInFront)
                        LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.PutAtFront();
                    else LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.PutAtBack();
                    break;
                case UIManagerRootType.InWorldRoot:
                    if (position == UIManagerFader.FadePosition.FadeInFront)
                        LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.PutAtFront();
                    else LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.PutAtBack();
                    break;
                case UIManagerRootType.UIRoot:
                    if (position == UIManagerFader.FadePosition.FadeInFront)
                        LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.PutAtFront();
                    else LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.PutAtBack();
                    break;
                case UIManagerRootType.PopupRoot:
                    if (position == UIManagerFader.FadePosition.FadeInFront)
                        LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.PutAtFront();
                    else LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.PutAtBack();
                    break;
            }
        }

        /// <summary>
        /// Returns false for an unhandled root type.
        /// </summary>
        public bool IsFaderOn(UIManagerRootType uiContainer)
        {
            switch (uiContainer)
            {
                case UIManagerRootType.DebugRoot:
                    return DebugRootFader.IsFaderOn();
                case UIManagerRootType.InWorldRoot:
                    return InWorldRootFader.IsFaderOn();
                case UIManagerRootType.UIRoot:
                    return UIRootFader.IsFaderOn();
                case UIManagerRootType.PopupRoot:
                    return PopupRootFader.IsFaderOn();
                default:
                    return false;
            }
        }

        #region STATIC DEBUG FUNCTIONS
        /// <summary>
        /// Each of the four roots has six script-bound entry points: to front, to back, test color,
        /// fade to black, fade to clear and reset. All go through the UIManager singleton's
        /// controller.
        /// </summary>
        [ScriptBinding]
        public static void UIRootToFront()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.UIRoot, UIManagerFader.FadePosition.FadeInFront);
        }

        [ScriptBinding]
        public static void UIRootToBack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.UIRoot, UIManagerFader.FadePosition.FadeInBack);
        }

        [ScriptBinding]
        public static void UIRootTestColor()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.TestColor();
        }

        [ScriptBinding]
        public static void UIRootTestFadeBlack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.TestFadeBlack();
        }

        [ScriptBinding]
        public static void UIRootTestFadeClear()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.TestFadeClear();
        }

        /// <summary>
        /// The explicit Name binds this method as UIRootReset rather than by its method name.
        /// </summary>
        [ScriptBinding(Name = "UIRootReset")]
        public static void UIRootDoReset()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.UIRootFader.DoReset();
        }



        [ScriptBinding]
        public static void DebugRootToFront()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.DebugRoot, UIManagerFader.FadePosition.FadeInFront);
        }

        [ScriptBinding]
        public static void DebugRootToBack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.DebugRoot, UIManagerFader.FadePosition.FadeInBack);
        }

        [ScriptBinding]
        public static void DebugRootTestColor()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.TestColor();
        }

        [ScriptBinding]
        public static void DebugRootTestFadeBlack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.TestFadeBlack();
        }

        [ScriptBinding]
        public static void DebugRootTestFadeClear()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.TestFadeClear();
        }

        /// <summary>
        /// Bound as DebugRootReset, following the same naming as the UI root reset.
        /// </summary>
        [ScriptBinding(Name = "DebugRootReset")]
        public static void DebugRootDoReset()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.DebugRootFader.DoReset();
        }

        /// <summary>
        /// The in-world root entry points mirror the UI root ones, targeting InWorldRootFader.
        /// </summary>
        [ScriptBinding]
        public static void InWorldRootToFront()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.InWorldRoot, UIManagerFader.FadePosition.FadeInFront);
        }

        [ScriptBinding]
        public static void InWorldRootToBack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.InWorldRoot, UIManagerFader.FadePosition.FadeInBack);
        }

        [ScriptBinding]
        public static void InWorldRootTestColor()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.TestColor();
        }

        [ScriptBinding]
        public static void InWorldRootTestFadeBlack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.TestFadeBlack();
        }

        [ScriptBinding]
        public static void InWorldRootTestFadeClear()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.TestFadeClear();
        }

        /// <summary>
        /// Bound as InWorldRootReset.
        /// </summary>
        [ScriptBinding(Name = "InWorldRootReset")]
        public static void InWorldRootDoReset()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.InWorldRootFader.DoReset();
        }

        /// <summary>
        /// The popup root entry points mirror the others, targeting PopupRootFader.
        /// </summary>
        [ScriptBinding]
        public static void PopupRootToFront()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.PopupRoot, UIManagerFader.FadePosition.FadeInFront);
        }

        [ScriptBinding]
        public static void PopupRootToBack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PutRootAtPosition(UIManagerRootType.PopupRoot, UIManagerFader.FadePosition.FadeInBack);
        }

        [ScriptBinding]
        public static void PopupRootTestColor()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.TestColor();
        }

        [ScriptBinding]
        public static void PopupRootTestFadeBlack()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.TestFadeBlack();
        }

        [ScriptBinding]
        public static void PopupRootTestFadeClear()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.TestFadeClear();
        }

        /// <summary>
        /// Bound as PopupRootReset.
        /// </summary>
        [ScriptBinding(Name = "PopupRootReset")]
        public static void PopupRootDoReset()
        {
            LazySingletonBehavior<UIManager>.Instance.FaderController.PopupRootFader.DoReset();
        }


        #endregion
    }
}
