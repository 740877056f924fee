/*
 * Steps through a list of slide objects one at a time with a Next/Done button and a Back button.
 * Initialize must run first: it dims the popup backdrop, records the last index and shows slide 0.
 * Close clears the fader, runs the optional close callback and pools the module.
 */
using System.Collections.Generic;
using UnityEngine.Events;
namespace BattleTech.UI {
	using ZENVORIA;
	using UnityEngine;
    public class SimpleMultiSlideTutorialPopup : UIModule {

        [SerializeField]
		private HBSDOTweenButton nextButton;
		[SerializeField]
		private HBSDOTweenButton backButton;
        [SerializeField]
        private List<GameObject> TutorialSlides;

		private UnityAction CloseCB;

		private int currIndex = 0;
		private int maxIndex;

		public void Initialize(UnityAction onClose = null) {
			base.Init();
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			this.currIndex = 0;
			// With three slides maxIndex is 2.
			this.maxIndex = this.TutorialSlides.Count - 1;
			if (onClose != null) {
				this.CloseCB = onClose;
			}
			this.RefreshSlides();
		}

		public override void ReceiveButtonPress(string button) {
			base.ReceiveButtonPress(button);
             if (button == "Continue") 
             { 
				// Continue on the last slide closes the popup instead of advancing, which is why
				// RefreshSlides labels the button Done there.
				if(currIndex == maxIndex) {
					this.Close();
				}else {
					this.currIndex += 1;
					this.RefreshSlides();
				}
			}else if(button == "Back") {
				// Back on the first slide does nothing.
				if(currIndex > 0) {
					this.currIndex -= 1;
					this.RefreshSlides();
				}
			}
		}

		/// <summary>
		/// Enter behaves like the Continue button.
		/// </summary>
		public override bool HandleEnterKeypress() {
			this.ReceiveButtonPress("Continue");
			return true;
		}

		public override bool HandleEscapeKeypress() {
			this.Close();
			return true;
		}

		public void RefreshSlides() {
			foreach(GameObject tobject in TutorialSlides) {
				tobject.SetActive(false);
			}
			TutorialSlides[currIndex].SetActive(true);

			// The first-slide test comes first, so with a single slide the buttons read Next and a
			// disabled Back, while Continue still closes.
			if(currIndex == 0) {
				nextButton.gameObject.SetActive(true);
				nextButton.SetState(ButtonState.Enabled, false);
				nextButton.SetText("Next");
				backButton.gameObject.SetActive(true);
				backButton.SetState(ButtonState.Disabled, false);
				backButton.SetText("Back");
			}else if(currIndex == maxIndex) {
				nextButton.gameObject.SetActive(true);
				nextButton.SetState(ButtonState.Enabled, false);
				nextButton.SetText("Done");
				backButton.gameObject.SetActive(true);
				backButton.SetState(ButtonState.Enabled, false);
				backButton.SetText("Back");
			}else {
				nextButton.gameObject.SetActive(true);
				nextButton.SetState(ButtonState.Enabled, false);
				nextButton.SetText("Next");
				backButton.gameObject.SetActive(true);
				backButton.SetState(ButtonState.Enabled, false);
				backButton.SetText("Back");
			}

		}

		public void Close() {
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			if (this.CloseCB != null) {
				this.CloseCB();
			}
			base.Pool(false);
		}
	}
}
