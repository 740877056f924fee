/*
 * Runs one shared loading curtain, either full screen with a spinner, fader and rotating game
 * tips, or as a small popup message over a screen fade. Static methods create the module through
 * UIManager on first use and reuse it afterwards. ShowUntil can register closing conditions that
 * LateUpdate polls every frame; once all of them have returned true, the curtain fades to clear
 * and deactivates itself, while Hide closes it at once. An action given to ExecuteWhenVisible runs
 * two frames after the curtain becomes visible, or immediately if it already is.
 */
using fastJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_loadingScreen")]
    public class LoadingCurtain : UIModule
    {
        #region Mod addition/fields
        [SerializeField]
        private float tipRefreshTime = 10;
        #endregion

        #region Static
        /// <summary>
        /// The single instance all static calls act on; it is set the first time ShowUntil runs.
        /// </summary>
        private static LoadingCurtain activeInstance;
        /// <summary>
        /// Single pending slot: a later ExecuteWhenVisible call made while hidden replaces an
        /// earlier pending action.
        /// </summary>
        private static Action executeWhenVisible;
        /// <summary>
        /// Closing conditions shared by every call, each removed once it returns true.
        /// </summary>
        private static List<Func<bool>> closeWhenTrueList;
        #endregion

        #region Fields
        [SerializeField]
        private GameObject fullScreenContainer;
        [SerializeField]
        private GameObject popupContainer;
        [SerializeField]
        private LocalizableText popupLoadingText;
        [SerializeField]
        private LoadingSpinnerAndTip_Widget spinnerAndTipWidget;
        [SerializeField]
        private GameObject ScreenFadeForPopup;

        /// <summary>
        /// Message type subscribed by SubscribeToClosureMessage, kept so that CloseOnMessage
        /// unsubscribes the same type.
        /// </summary>
        private MessageCenterMessageType? closeOnType;
        /// <summary>
        /// Delay before fading out once all conditions pass; it is reset to 0 after each fade.
        /// </summary>
        private float extraFadeInWaitTime;
        #endregion

        #region Overrides
        public override void Init()
        {
            base.Init();

            // The list is replaced on Init, so any conditions registered earlier are dropped.
            closeWhenTrueList = new List<Func<bool>>();
            spinnerAndTipWidget.Init();
        }
        #endregion

        #region Static Core Functionality
        public static void ExecuteWhenVisible(Action action)
        {
            // While there is no curtain or it is hidden, the action is only stored, and
            // OnVisibilityChange or OnAddedToHierarchy runs it later. A null action passed here
            // clears the pending one.
            if (activeInstance == null || !activeInstance.Visible)
            {
                executeWhenVisible = action;
                return;
            }

            // When the curtain is already visible the action runs at once, without the two-frame
            // delay, and any pending action is discarded without running.
            if (action != null)
            {
                action();
                executeWhenVisible = null;
            }
        }

        /// <summary>
        /// Reads whether the containers are active in the hierarchy, not the Visible flag, so a
        /// deactivated curtain object reads as not visible.
        /// </summary>
        public static bool IsVisible => activeInstance != null && (activeInstance.popupContainer.activeInHierarchy || activeInstance.fullScreenContainer.activeInHierarchy);

        public static void Show()
        {
            ShowUntil(null);
        }

        public static void ShowPopup(string loadingMessage)
        {
            // No condition is registered, so a popup opened this way stays until Hide.
            ShowUntil(null, true);
            activeInstance.popupLoadingText.SetText(loadingMessage);
        }

        public static void ShowUntil(Func<bool> closureConditional, bool isPopup = false, GameTipManager.GameTipType tipType = GameTipManager.GameTipType.General, float extraWaitTime = 0f)
        {
            // A hidden existing instance is reactivated and made visible, while a missing one
            // comes from GetOrCreatePopupModule.
            if (activeInstance == null)
                activeInstance = UIManager.Instance.GetOrCreatePopupModule<LoadingCurtain>();
            else if (!activeInstance.Visible)
            {
                activeInstance.gameObject.SetActive(true);
                activeInstance.Visible = true;
            }

            // Conditions accumulate across calls, and the curtain only closes by itself after
            // every registered condition has passed.
            if (closureConditional != null)
                closeWhenTrueList.Add(closureConditional);

            // Each call overwrites the wait, so the last call's value is the one the fade uses.
            activeInstance.extraFadeInWaitTime = extraWaitTime;
            if (isPopup)
            {
                // Popup mode hides the full-screen part and shows the message box, with a fade
                // stretched to the module's full rect.
                activeInstance.fullScreenContainer.SetActive(false);
                activeInstance.popupContainer.SetActive(true);
                (activeInstance.ScreenFadeForPopup.transform as RectTransform).sizeDelta = activeInstance.CachedRectTransform.rect.size;
                activeInstance.ScreenFadeForPopup.SetActive(true);
            }
            else
            {
                activeInstance.fullScreenContainer.SetActive(true);
                activeInstance.popupContainer.SetActive(false);
                activeInstance.ScreenFadeForPopup.SetActive(false);
                // The tip area is shown and refreshed before the tip type is set, so the new type
                // applies from the next refresh onward.
                activeInstance.SetTipAreaActive(true);
                activeInstance.RefreshGameTip();
                UIManager.Instance.SetFaderColor(
                    UIManager.Instance.UILookAndColorConstants.FadeToBlack,
                    UIManagerFader.FadePosition.FadeInBack,
                    UIManagerRootType.PopupRoot);
                activeInstance.spinnerAndTipWidget.SetTipType(tipType);
            }

            activeInstance.Persistent = true;
        }

        public static void ShowPopupUntil(Func<bool> closureConditional, string loadingMessage)
        {
            ShowUntil(closureConditional, true);
            activeInstance.popupLoadingText.SetText(loadingMessage);
        }

        /// <summary>
        /// Hides at once without touching the closing conditions, so any still registered remain in
        /// the list. Passing false for clearFader leaves the fader as it is.
        /// </summary>
        public static void Hide(bool clearFader = true)
        {
            if (activeInstance != null)
            {
                activeInstance.Visible = false;
                activeInstance.gameObject.SetActive(false);

                if (clearFader)
                    UIManager.Instance.SetFaderColor(
                        UIManager.Instance.UILookAndColorConstants.FadeToClear,
                        UIManagerFader.FadePosition.FadeInBack,
                        UIManagerRootType.PopupRoot,
                        false);
            }
        }

        /// <summary>
        /// Drops every pending condition, so LateUpdate stops polling and the curtain stays up
        /// until Hide.
        /// </summary>
        public static void HACK_ClearClosingConditionals()
        {
            if (closeWhenTrueList == null || closeWhenTrueList.Count <= 0)
                return;

            closeWhenTrueList.Clear();
        }
        #endregion

        #region UIModule Core Flow
        protected override void LateUpdate()
        {
            base.LateUpdate();

            // Polling only happens while conditions are registered. On the frame the last one
            // passes, the tip area is hidden and the fade-out coroutine starts; the list is then
            // empty, so the coroutine starts only once.
            if (closeWhenTrueList != null && closeWhenTrueList.Count > 0 && TestCloseWhenTrue())
            {
                activeInstance.RefreshGameTip();
                activeInstance.SetTipAreaActive(false);
                StartCoroutine(ExtraWaitFadeIn());
            }
        }
        #endregion

        #region Core Functionality
        /// <summary>
        /// Removes each condition that passes and keeps the index on the same slot, because the
        /// next item shifts down into it; returns true only if none failed this frame. With a
        /// returning true and b returning false, a is removed and false is returned; when b later
        /// passes, it is removed and true is returned.
        /// </summary>
        private static bool TestCloseWhenTrue()
        {
            bool result = true;
            for (int i = 0; i < closeWhenTrueList.Count;)
            {
                Func<bool> currentConditional = closeWhenTrueList[i];
                if (currentConditional())
                    closeWhenTrueList.Remove(currentConditional);
                else
                {
                    result = false;
                    i++;
                }
            }

            return result;
        }

        private void SubscribeToClosureMessage(MessageCenterMessageType messageType)
        {
            closeOnType = messageType;
            UnityGameInstance.Instance.Game.MessageCenter.AddSubscriber(messageType, CloseOnMessage);
        }

        /// <summary>
        /// Unsubscribes itself on the first message and clears closeOnType; it does not hide the
        /// curtain.
        /// </summary>
        private void CloseOnMessage(MessageCenterMessage message)
        {
            if (closeOnType.HasValue)
            {
                UnityGameInstance.Instance.Game.MessageCenter.RemoveSubscriber(closeOnType.Value, CloseOnMessage);
                closeOnType = null;
            }
        }
        #endregion

        #region Behavior
        /// <summary>
        /// Escape and Enter are both reported as handled without any action.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            return true;
        }

        public override bool HandleEnterKeypress()
        { 
            return true;
        }
        #endregion

        #region UIModule Overrides
        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            // A curtain that is already visible when added runs any pending action here.
            if (Visible)
                TryExecuteVisibilityAction();

            // Re-initialising the widget resets its tip type to Sim.
            spinnerAndTipWidget.Init();
        }

        public override void OnVisibilityChange(bool lastVisibility)
        {
            // Only transitions matter: hidden to visible runs the pending action and starts the
            // spinner, and visible to hidden stops the spinner.
            if(!lastVisibility && Visible)
            {
                TryExecuteVisibilityAction();
                spinnerAndTipWidget.SetSpinnerState(UISpinner.SpinnerState.Enabled);
            } 
            else if(lastVisibility && !Visible)
                spinnerAndTipWidget.SetSpinnerState(UISpinner.SpinnerState.Disabled);
        }

        private void TryExecuteVisibilityAction()
        {
            if (executeWhenVisible != null)
            {
                // The slot is cleared before the coroutine runs, so an ExecuteWhenVisible call
                // made during the two-frame wait is kept separately.
                StartCoroutine(DelayExecuteVisibilityAction(executeWhenVisible));
                executeWhenVisible = null;
            }
        }

        #endregion

        #region Cleanup
        public void RefreshGameTip()
        {
            spinnerAndTipWidget.RefreshTip();
            // Each refresh while visible schedules the next one after tipRefreshTime seconds,
            // forming a loop that ends once the curtain is hidden, since deactivating the object
            // also stops its running coroutines.
            if(IsVisible)
                StartCoroutine(TimedTipRefresh());
        }

        public void SetTipAreaActive(bool isActive)
        {
            spinnerAndTipWidget.gameObject.SetActive(isActive);
        }
        #endregion

        #region Coroutines
        private IEnumerator DelayExecuteVisibilityAction(Action action)
        {
            // Two frames pass before the action runs.
            yield return null;
            yield return null;

            action();
        }

        private IEnumerator TimedTipRefresh()
        {
            yield return new WaitForSeconds(tipRefreshTime);
            RefreshGameTip();
        }

        private IEnumerator ExtraWaitFadeIn()
        {
            // After the optional wait the screen fades to clear over 1.5 seconds, then the curtain
            // hides and deactivates. ExtraWaitPopIn instead always waits and switches the fader to
            // clear at once.
            if(extraFadeInWaitTime > 0)
                yield return new WaitForSeconds(extraFadeInWaitTime);
            //Clear the faders
            UIManager.Instance.ScreenFade(UIManager.Instance.UILookAndColorConstants.FadeToClear, 1.5f, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
            Visible = false;
            gameObject.SetActive(false);

            extraFadeInWaitTime = 0;
        }

        private IEnumerator ExtraWaitPopIn()
        {
            yield return new WaitForSeconds(extraFadeInWaitTime);
            //Clear the faders
            UIManager.Instance.SetFaderColor(UIManager.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
            Visible = false;
            gameObject.SetActive(false);

            extraFadeInWaitTime = 0;
        }
        #endregion
    }
}
