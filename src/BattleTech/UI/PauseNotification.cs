/*
 * Queues pause notification popups and shows them one at a time. Show builds a popup module, fills
 * in its text, image, audio and buttons, and appends it to the static pauseNotifications queue; if
 * nothing is current, it calls DisplayNextNotification right away. Each popup's activationButton
 * state also marks where it is in its life. DisplayNextNotification enables it when it becomes
 * current, and a click on either button sets it to Disabled. The next DisplayNextNotification
 * call, for example through OnNotificationDismissed, then pools that popup and promotes the oldest
 * queued one. The static usingFader flag lets the popup backdrop be reset once the queue runs out.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using ZENVORIA;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_BASE_pauseNotification-Widget")]
    public class PauseNotification : UIModule
    {
        public override void Init()
        {
            base.Init();
            // Init rebinds both buttons so each click reaches this instance's callbacks.
            ResetButtons();
        }

        private void ResetButtons()
        {
            foreach (ZENVORIAButton btn in new ZENVORIAButton[] { PrimaryButton, SecondaryButton })
            {
                if (btn != null)
                {
                    // All listeners are removed first, so repeated ResetButtons calls do not stack
                    // duplicate handlers on one click.
                    btn.OnClicked.RemoveAllListeners();
                }
            }
            PrimaryButton.OnClicked.AddListener(OnPrimaryButtonClicked);
            SecondaryButton.OnClicked.AddListener(OnSecondaryButtonClicked);
        }

        public void OnNotificationDismissed()
        {
            DisplayNextNotification();
        }

        /// <summary>
        /// Queue of popups created by Show that have not yet become current, oldest first; shared
        /// by every instance.
        /// </summary>
        private static List<PauseNotification> pauseNotifications = new List<PauseNotification>();
        /// <summary>
        /// The popup currently on screen, or null when the next Show or DisplayNextNotification
        /// call may promote one.
        /// </summary>
        private static PauseNotification currentNotification = null;

        [SerializeField]
        private ZENVORIAButton activationButton;

        [SerializeField]
        private LocalizableText notificationTitle;
        public string Title { get { return notificationTitle.text; } set { notificationTitle.SetText(value); } }

        [SerializeField]
        private LocalizableText notificationContent;
        public string Message { get { return notificationContent.text; } set { notificationContent.SetText(value); } }

        [SerializeField]
        private Image notificationImage;

        [SerializeField]
        private ZENVORIAButton PrimaryButton;

        [SerializeField]
        private LocalizableText PrimaryButtonLabel;
        /// <summary>
        /// Returns null, and ignores writes, when the prefab has no primary label.
        /// </summary>
        public string PrimaryButtonText
        {
            get
            {
                if (PrimaryButtonLabel != null)
                {
                    return PrimaryButtonLabel.text;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (PrimaryButtonLabel != null)
                {
                    PrimaryButtonLabel.SetText(value);
                }
            }
        }

        [SerializeField]
        private ZENVORIAButton SecondaryButton;

        [SerializeField]
        private LocalizableText SecondaryButtonLabel;
        public string SecondaryButtonText
        {
            get
            {
                if (SecondaryButtonLabel != null)
                {
                    return SecondaryButtonLabel.text;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (SecondaryButtonLabel != null)
                {
                    SecondaryButtonLabel.SetText(value);
                }
            }
        }

        [SerializeField]
        private ScrollRect ScrollArea;

        public static PauseNotification Show(string title, string message, Sprite image, string audioEvent, bool useFader, Action primaryAction = null, string primaryButtonText = "Continue", Action secondaryAction = null, string secondaryButtonText = null)
        {
            PauseNotification notification = LazySingletonBehavior<UIManager>.Instance.CreatePopupModule<PauseNotification>("");
            //This will typically be used for story or mod notifications and thus we want to retain them in the order added.
            pauseNotifications.Add(notification);
            // Init is called explicitly here, which also binds the button listeners before the
            // popup is configured.
            notification.Init();

            notification.useFader = useFader;

            //Find the focused context. We will use this in case we encounter any tokens.
            GameContext focusedContext = UnityGameInstance.BattleTechGame.Simulation.Context ?? new GameContext();

            // The simulation context is used when there is one, otherwise an empty GameContext, to
            // resolve tokens in the title and message.
            notification.Title = StringInterpolation.Interpolator.Interpolate(title, focusedContext, true);
            notification.Message = StringInterpolation.Interpolator.Interpolate(message, focusedContext, true);

            notification.notificationImage.sprite = image;

            // A supplied audio event plays from the sim game barks set; otherwise the generic
            // popup voice switch is set and the generic voice event posted.
            if (!string.IsNullOrEmpty(audioEvent))
            {
                AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", audioEvent, WwiseManager.GlobalAudioObject, null);
            }
            else
            {
                WwiseManager.SetSwitch(AudioSwitch_dialog_argo_simgame_characters.generic_popup, WwiseManager.GlobalAudioObject);
                WwiseManager.PostEvent(AudioEventList_vo.vo_play_argo_simgame, WwiseManager.GlobalAudioObject);
            }

            notification.ResetButtons();
            
            // The primary callback is always overwritten, so with a null action a click only marks
            // the popup done.
            notification.primaryButtonCallback = primaryAction;
            // An empty button text keeps whatever label the prefab already has; the default
            // argument is Continue.
            if (!string.IsNullOrEmpty(primaryButtonText))
            {
                notification.PrimaryButtonText = primaryButtonText;
            }

            if (notification.SecondaryButton != null)
            {
                // The secondary button shows if either an action or a label is given; a label
                // alone gives a button whose click only marks the popup done.
                bool showSecondaryButton = false;
                if (secondaryAction != null)
                {
                    showSecondaryButton = true;
                    notification.secondaryButtonCallback = secondaryAction;
                }
                else
                {
                    notification.secondaryButtonCallback = null;
                }

                if (!string.IsNullOrEmpty(secondaryButtonText))
                {
                    showSecondaryButton = true;
                    notification.SecondaryButtonText = secondaryButtonText;
                }

                notification.SecondaryButton.gameObject.SetActive(showSecondaryButton);
            }
            else
            {
                // Without a secondary button in the prefab, any earlier secondary callback is
                // dropped.
                notification.secondaryButtonCallback = null;
            }

            // When nothing is current, this call promotes the oldest queued popup, which is this
            // one if the queue was empty before the Add above.
            if (currentNotification == null)
            {
                DisplayNextNotification();
            }

            if(notification.ScrollArea != null)
            {
                // A vertical normalized position of 1 scrolls the message to its top.
                notification.ScrollArea.verticalNormalizedPosition = 1.0f;
            }

            notification.ForceRefreshImmediate();
            return notification;
        }

        /// <summary>
        /// Per-popup request for the backdrop fader, read when the popup becomes current.
        /// </summary>
        private bool useFader;
        /// <summary>
        /// Set whenever a current popup turned the fader on, so the fader is reset once no popup
        /// remains to show.
        /// </summary>
        private static bool usingFader = false;

        private Action primaryButtonCallback;
        private Action secondaryButtonCallback;

        public static void DisplayNextNotification()
        {
            if (currentNotification != null && currentNotification.activationButton.State == ButtonState.Unavailable)
            {
                //The first "Display Next Notification" will show the first notification instead. The second one will show the second notification.
                currentNotification.activationButton.SetState(ButtonState.Enabled);
                if (currentNotification.useFader)
                {
                    usingFader = true;
                    LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill,
                                UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
                }
            }
            else if (currentNotification != null && currentNotification.activationButton.State == ButtonState.Disabled)
            {
                // A Disabled activation button means one of the buttons was clicked, so the
                // finished popup is returned to the pool before the next one is taken.
                currentNotification.Pool(false);
                currentNotification = null;
            }
            if (currentNotification == null && pauseNotifications.Count > 0)
            {
                // Example: after Show(A) and Show(B), A is current. Clicking A disables it, so the
                // next call pools A and takes B. The call after B is clicked finds the queue empty
                // and resets the fader.
                currentNotification = pauseNotifications[0];
                pauseNotifications.Remove(currentNotification);

                currentNotification.activationButton.SetState(ButtonState.Enabled);
                if (currentNotification.useFader)
                {
                    usingFader = true;
                    LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill,
                                UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
                }
            }
            else if (usingFader)
            {
                usingFader = false;
                LazySingletonBehavior<UIManager>.Instance.ResetFader(UIManagerRootType.PopupRoot);
            }

        }

        //Clear out any remaining pause notifications. This can be used when we want to proceed to the next day, etc and don't need notifications for managed contracts and
        //timeouts.
        public static void ClearRemainingNotifications()
        {
            // Only queued popups are pooled; the current one stays on screen and stays in
            // currentNotification.
            foreach (PauseNotification notification in pauseNotifications)
            {
                notification.Pool(false);
            }
            pauseNotifications.Clear();
        }

        private void OnPrimaryButtonClicked()
        {
            if (primaryButtonCallback != null)
            {
                // The callback runs at most once and is cleared before the popup is marked done.
                primaryButtonCallback();
                primaryButtonCallback = null;
            }
            // Disabled is the signal DisplayNextNotification uses to pool this popup and move on.
            activationButton.SetState(ButtonState.Disabled);
        }

        private void OnSecondaryButtonClicked()
        {
            if (secondaryButtonCallback != null)
            {
                secondaryButtonCallback();
                secondaryButtonCallback = null;
            }
            activationButton.SetState(ButtonState.Disabled);
        }

        public override bool HandleEscapeKeypress()
        {
            // Escape prefers the secondary button when it is showing, otherwise the primary;
            // invoking OnClicked runs the same listeners as a real click.
            if (SecondaryButton != null && SecondaryButton.gameObject.activeInHierarchy)
            {
                SecondaryButton.OnClicked.Invoke();
                return true;
            }
            else if (PrimaryButton != null && PrimaryButton.gameObject.activeInHierarchy)
            {
                PrimaryButton.OnClicked.Invoke();
                return true;
            }

            // False when neither button is active in the hierarchy.
            return false;
        }

        public override bool HandleEnterKeypress()
        {
            return ClickButtonIfVisible(PrimaryButton);
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // The sprite reference is dropped when the popup goes back to the pool.
            notificationImage.sprite = null;
        }
    }
}
