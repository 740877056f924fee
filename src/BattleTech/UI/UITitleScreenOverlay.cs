/*
 * Shows a timed title card with a header and subheader, both interpolated against a GameContext. A
 * chain of coroutines and callbacks drives it. WaitStartLoop waits startDelay, then either plays
 * the header teletype, whose completion plays the subheader, or shows all text at once. Either
 * path ends in WaitEndLoop, which waits displayTime, optionally fades the canvas to zero alpha,
 * and invokes the callback. waitLoop holds the running coroutine so Show and Hide can stop it.
 */
using System.Collections;
using BattleTech.UI.TMProWrapper;
using BattleTech.StringInterpolation;
using UnityEngine;
using System;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfScrn_BASE_TitleScreenOverlay")]
    public class UITitleScreenOverlay : UIModule {
        [SerializeField] private LocalizableText Header;
        [SerializeField] private LocalizableText SubHeader;
        [SerializeField] private ZENVORIATeleType HeaderTeleText;
        [SerializeField] private ZENVORIATeleType SubHeaderTeleText;

        [SerializeField] private CanvasGroup canvasGroup;

        /// <summary>
        /// Seconds of full visibility before the fade starts.
        /// </summary>
        private float displayTime;

        private float fadeOutTime;
        private Action onAnimComplete;

        /// <summary>
        /// Handle of the current coroutine in the chain. Only one is tracked.
        /// </summary>
        private Coroutine waitLoop;

        private bool useTeleType;
        private bool useFadeout;
        private float startDelay;

        /// <summary>
        /// Both Init overloads leave the overlay hidden until Show is called.
        /// </summary>
        public override void Init() {
            base.Init();
            Hide();
        }

        public void Init(SimGameState simGame) {
            simGame.SetTitleOverlay(this);
            Hide();
        }

        public void Show(string header, string subheader, GameContext context, bool useTeleType = true, bool fadeOut = true, float startDelay = 2, float displayTime = 5, float fadeOutTime = 3,
            float? textSpeed = null, Action onAnimCompleteCB = null) 
		{
            // Stops any earlier sequence, so calling Show again restarts the timing.
            StopWaitRoutine();

			HeaderTeleText.ClearText ();
			SubHeaderTeleText.ClearText ();

			Header.SetText (Interpolator.Interpolate (header, context));
			SubHeader.SetText (Interpolator.Interpolate (subheader, context));

            this.startDelay = startDelay;
			this.useTeleType = useTeleType;
			this.useFadeout = fadeOut;
            this.fadeOutTime = fadeOutTime;
            this.displayTime = displayTime;
            this.onAnimComplete = onAnimCompleteCB;            

            // Always start fully visible
            canvasGroup.alpha = 1f;

            // Speed changes only when a value is given. Otherwise the teletypes keep their earlier
            // speed.
            if (textSpeed != null) {
                var speed = textSpeed.Value;
                SubHeaderTeleText.SetTextSpeed(speed);
                HeaderTeleText.SetTextSpeed(speed);
            }

			waitLoop = StartCoroutine (WaitStartLoop());

			Visible = true;
        }

        public void Hide() {
            StopWaitRoutine();

            Visible = false;
        }

        public override bool HandleEscapeKeypress() {
            // Escape is consumed and does nothing.
            return true;
        }
		
		private void StopWaitRoutine()
		{
			if (waitLoop != null) {
				StopCoroutine (waitLoop);
				// Clearing the handle makes repeated calls harmless.
				waitLoop = null;
			}
		}

		private void OnHeaderTeleTextComplete()
		{
			// The subheader only starts once the header has finished.
			SubHeaderTeleText.PlayLoop (OnSubHeaderTeleTextComplete);
		}

		private void OnSubHeaderTeleTextComplete()
		{
			waitLoop = StartCoroutine (WaitEndLoop());
		}

		private IEnumerator WaitStartLoop()
		{
			// WaitForSeconds uses scaled game time, but the fade below uses realtimeSinceStartup,
			// so a change in time scale affects the waits and not the fade.
			yield return new WaitForSeconds (startDelay);

			if (useTeleType) {
				HeaderTeleText.PlayLoop (OnHeaderTeleTextComplete);
			} else {
				HeaderTeleText.ShowAllText ();
				SubHeaderTeleText.ShowAllText ();
				waitLoop = StartCoroutine (WaitEndLoop ());
			}
		}

		private IEnumerator WaitEndLoop()
		{
			yield return new WaitForSeconds (displayTime);
            if (useFadeout) {

                var timeStart = Time.realtimeSinceStartup;
                // For example, with fadeOutTime 3, after 1.5 s t is 0.5 and alpha is 0.5. With a
                // fadeOutTime of 0 or less the loop never runs.
                while (Time.realtimeSinceStartup - timeStart < this.fadeOutTime) {
                    var t = Mathf.Clamp01((Time.realtimeSinceStartup - timeStart) / this.fadeOutTime);
                    canvasGroup.alpha = Mathf.Lerp(1f, 0f, t);
                    yield return null;
                }
                // The last frame inside the loop leaves alpha slightly above 0, so it is set
                // exactly here.
                canvasGroup.alpha = 0f;
            }

            // The callback runs whether or not a fade happened. Hide is not called, so Visible
            // stays true.
            if (onAnimComplete != null) {
                onAnimComplete();
            }
            waitLoop = null;
        }
    }
}
