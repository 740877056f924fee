/*
 * Shows a modal popup with a title, subtitle, description, a large picture and an optional cast
 * portrait, and closes it on a button or key. Initialize darkens the popup-root backdrop and fills
 * in the content. Continue, Back, Enter and Escape all end in Close, which clears the backdrop,
 * runs the stored callback and returns the module to the pool.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_BASE_mercNetUpdatePopup")]
	public class MercNetUpdatePopup : UIModule
	{
		[SerializeField]
		private HBSDOTweenButton continueButton;

		[SerializeField]
		private HBSDOTweenButton backButton;

		[SerializeField]
		private LocalizableText titleText;

		[SerializeField]
		private LocalizableText subtitleText;

		[SerializeField]
		private LocalizableText descriptionText;

		[SerializeField]
		private Image LargeImage;

		[SerializeField]
		private Image CastImage;

		private UnityAction CloseCB;

		/// <summary>
		/// Call this before the popup is shown. A null thePerson leaves the portrait hidden through
		/// SpeakerDisplay.
		/// </summary>
		public void Initialize(string title, string subtitle, string desc, Sprite upperImage, CastDef thePerson, UnityAction onClose = null)
		{
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			// A null onClose clears any callback already stored.
			CloseCB = onClose;
			LargeImage.sprite = upperImage;
			titleText.SetText(new Localize.Text(title));
			subtitleText.SetText(new Localize.Text(subtitle));
			descriptionText.SetText(new Localize.Text(desc));
			SpeakerDisplay(thePerson, CastMemberEmote.Default);
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			switch (button)
			{
			case "Continue":
			case "Back":
				Close();
				break;
			}
		}

		public override bool HandleEnterKeypress()
		{
			ReceiveButtonPress("Continue");
			return true;
		}

		/// <summary>
		/// Escape sends Continue, not Back, but both cases close the popup the same way, so the
		/// result is the same.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			ReceiveButtonPress("Continue");
			return true;
		}

		public void Close()
		{
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			// The callback runs before Pool(), while the fader has already been set back to clear.
			if (CloseCB != null)
			{
				CloseCB();
			}
			Pool();
		}

		/// <summary>
		/// Picks the first emote entry that matches emote. If none matches, or the match loads no
		/// sprite, it falls back to the default emote portrait. When there is no sprite at all, the
		/// image object is hidden and its sprite is set to null.
		/// </summary>
		public void SpeakerDisplay(CastDef portrait, CastMemberEmote emote)
		{
			Sprite sprite = null;
			if (portrait != null)
			{
				for (int i = 0; i < portrait.emotePotraitList.Count; i++)
				{
					if (portrait.emotePotraitList[i].emote == emote)
					{
						sprite = portrait.emotePotraitList[i].LoadPortrait(false);
						break;
					}
				}
				if (sprite == null && portrait.defaultEmotePortrait != null)
				{
					sprite = portrait.defaultEmotePortrait.LoadPortrait(false);
				}
			}
			CastImage.gameObject.SetActive(sprite != null);
			CastImage.sprite = sprite;
		}
	}
}
