/*
 * A pooled popup that shows a title, a description, a large image and an optional speaker portrait
 * over a popup fader. Initialize dims the background, fills the content and stores an optional
 * close callback. Any Continue or Back press, the Enter key or the Escape key leads to Close.
 * Close clears the fader, runs the callback, then returns the popup to the pool.
 */
using ZENVORIA;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleTech.UI {
	/// <summary>
	/// Names the prefab that UIModule loads for this popup.
	/// </summary>
	[UIModule.PrefabNameAttr("uixPrfPanl_BASE_imageTextPopup")]
	public class ImageAndTextInfoPopup : UIModule {
		[SerializeField]
		HBSDOTweenButton continueButton;

		[SerializeField]
		HBSDOTweenButton backButton;

		[SerializeField]
		LocalizableText titleText;

		[SerializeField]
		LocalizableText descriptionText;

		[SerializeField]
		Image LargeImage;

		[SerializeField]
		Image CastImage;

		/// <summary>
		/// Set by Initialize and invoked once from Close before the popup is pooled.
		/// </summary>
		UnityAction CloseCB;

		/// <summary>
		/// thePerson may be null, in which case the portrait image is hidden.
		/// </summary>
		public void Initialize(string title, 
								string desc, 
								Sprite upperImage, CastDef thePerson,
								UnityAction onClose = null) {
			// Darkens the popup root with the popup-on-popup backfill color. Close later resets it
			// to clear.
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);

			// A null onClose clears any callback already stored.
			CloseCB = onClose;
			LargeImage.sprite = upperImage;
			titleText.SetText(new Localize.Text(title));
			descriptionText.SetText(new Localize.Text(desc));

			//Speaker Info
			SpeakerDisplay(thePerson, CastMemberEmote.Default);
			
		}

		/// <summary>
		/// The base class always sees the press first. Only Continue and Back close the popup, and
		/// every other button name is ignored here.
		/// </summary>
		public override void ReceiveButtonPress(string button) {
			base.ReceiveButtonPress(button);
			// Both accepted names close the popup the same way, so there is no separate back
			// action.
			if(button != "Continue" && button != "Back") {
				return;
			}
			this.Close();

		}

		/// <summary>
		/// Returning true reports the key as handled.
		/// </summary>
		public override bool HandleEnterKeypress() {
			this.ReceiveButtonPress("Continue");
			return true;
		}

		/// <summary>
		/// Escape sends Continue as well, so it closes the popup exactly as the Enter key does.
		/// </summary>
		public override bool HandleEscapeKeypress() {
			this.ReceiveButtonPress("Continue");
			return true;
		}

		/// <summary>
		/// The fader is cleared before the callback runs, so any UI the callback opens is not
		/// covered by this popup's backfill. The popup is pooled last.
		/// </summary>
		public void Close() {
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			if(CloseCB != null) {
				CloseCB();
			}
			// Returns this module to the pool. After this the popup should not be used until it is
			// initialized again.
			Pool(false);
		}

		//Show Speaker picture
		public void SpeakerDisplay(CastDef portrait, CastMemberEmote emote) {
			//Portrait loader...
			Sprite emotionSprite = null;
			// With a null cast definition, emotionSprite stays null and the portrait image is
			// hidden.
			if(portrait != null) {
				// Takes the first entry whose emote matches and ignores any later duplicates.
				for(int y = 0; y < portrait.emotePotraitList.Count; y++) {
					if(portrait.emotePotraitList[y].emote == emote) {
						emotionSprite = portrait.emotePotraitList[y].LoadPortrait(false);
						break;
					}
				}

				// Falls back to the default portrait when no entry matched, or when the matched
				// entry produced no sprite.
				if(emotionSprite == null && portrait.defaultEmotePortrait != null) {
					emotionSprite = portrait.defaultEmotePortrait.LoadPortrait(false);
				}
			}
			
			// The image is hidden whenever no sprite was found, so an empty frame is never shown.
			CastImage.gameObject.SetActive(emotionSprite != null);
			CastImage.sprite = emotionSprite;
		}
	}
}
