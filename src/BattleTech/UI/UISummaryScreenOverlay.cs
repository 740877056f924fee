/*
 * Shows a modal overlay with a title, a body and a continue button. Init registers the overlay
 * with the sim and hides it. Show resets the text panel position and button alpha, restarts the
 * intro animation and stores a completion action. The "Complete" button, or Enter, may first
 * switch the ship animator from its menu orbit into orbit, setting the space mood and enabling UI
 * grunge in post-processing. It then hides the overlay and runs the completion action, while
 * Escape is swallowed.
 */
using BattleTech.UI.TMProWrapper;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Rendering;
using BattleTech.Rendering.Mood;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_BASE_SummaryScreenOverlay")]
    public class UISummaryScreenOverlay : UIModule
    {
        [SerializeField]
        private LocalizableText titleText = null;
        [SerializeField]
        private LocalizableText bodyText = null;
        [SerializeField]
        private HBSDOTweenButton continueButton = null;
        [SerializeField]
        private DOTweenAnimation startAnimation = null;
        [SerializeField]
        private CanvasGroup buttonCanvasGroup = null;
        [SerializeField]
        private RectTransform textPanelTrans = null;
        /// <summary>
        /// Y position the text panel is reset to on each Show.
        /// </summary>
        [SerializeField]
        private int defaultYLoc = 0;

        /// <summary>
        /// Replaced by each Show and not cleared after it runs.
        /// </summary>
        private Action onCompleteAction = null;

        public void Init(SimGameState simGame)
        {
            simGame.SetSummaryOverlay(this);
            this.Hide();
        }

        public void Show(string header, string body, Action onComplete)
        {
            // Only Y is reset. X keeps its current value.
            this.textPanelTrans.anchoredPosition = new Vector2(this.textPanelTrans.anchoredPosition.x, this.defaultYLoc);
            // The button starts transparent each time the overlay is shown.
            this.buttonCanvasGroup.alpha = 0;
            this.titleText.SetText(header, new object[0]);
            this.bodyText.SetText(body, new object[0]);
            this.startAnimation.DORestart(false);
            this.onCompleteAction = onComplete;
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            // Other button names only reach the base handler.
            if (button == "Complete")
            {
                SimGameSpaceController spaceController = UnityEngine.Object.FindObjectOfType<SimGameSpaceController>();
                if (spaceController != null)
                {
                    // Only acts when animator layer 0 is in the "menu_orbit" state.
                    if (spaceController.argoAnimator.GetCurrentAnimatorStateInfo(0).IsName("menu_orbit"))
                    {
                        spaceController.argoAnimator.SetTrigger("orbit");
                        if (MoodController.HasInstance)
                        {
                            MoodController.Instance.SetMoodByName("SimGame/Space");
                            MoodController.Instance.ResetTemporalEffects();
                        }
                        BTPostProcess btPostProcess = null;
                        // Camera.main is null when no camera is tagged MainCamera, so the code
                        // falls back to the object tagged "SpaceCamera" and searches its children.
                        if (Camera.main != null)
                        {
                            btPostProcess = Camera.main.GetComponent<BTPostProcess>();
                        }
                        else
                        {
                            GameObject cam = GameObject.FindGameObjectWithTag("SpaceCamera");
                            if (cam != null)
                            {
                                btPostProcess = cam.GetComponentInChildren<BTPostProcess>();
                            }
                        }

                        if( btPostProcess != null )
                        {
                            btPostProcess.useUIGrunge = true;
                        }
                    }
                }
                // The overlay hides before the callback runs, so the callback can call Show again.
                this.Hide();
                if (this.onCompleteAction != null)
                {
                    this.onCompleteAction();
                }
            }
        }

        public override bool HandleEscapeKeypress()
        {
            // Escape is consumed without action, so it cannot dismiss the overlay.
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            this.ReceiveButtonPress("Complete");
            return true;
        }
    }

}
