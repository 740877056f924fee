/*
 * Collects popup settings through chained calls and turns them into a configured GenericPopup.
 * Create uppercases the title, while AddButton, AddInput, AddFader and the flag setters only store
 * values; nothing reaches the UI until Render or RenderIn is called. Render creates the popup
 * module, copies each setting onto it, wires the input callback and then adds the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Logging;
using ZENVORIA;
using UnityEngine.Events;

using InControl;

/*****************
 * Class to make it easier to create ZENVORIA generic popups
 * of variable types.
 *****************/
namespace BattleTech.UI
{
	public class GenericPopupBuilder
	{
		static readonly ILog logger = Logger.GetLogger("Generic Popup Builder");

		public string Title { get; set; }
		public string Body { get; set; }
		public GenericPopupInputSettings InputSettings { get; set; }
		public List<GenericPopupButtonSettings> ButtonSettings { get; private set; }

		/// <summary>
		/// A negative value means no fader. AddFader sets it, and Render applies the fade only when
		/// it is zero or more.
		/// </summary>
		public float FadeTime = -1;
		public GenericPopup.EscapeHandler escapeHandler;
		public UIColorRef FadeColor;
		public bool FadeBlocking;
		public bool IsNestedPopupWithBuiltInFade = false;
		public bool AlwaysOnTop = false;
		public Action OnClose;

		private GenericPopupBuilder(string title, string body)
		{
			Title = title;
			Body = body;
			ButtonSettings = new List<GenericPopupButtonSettings>();
		}

		public static GenericPopupBuilder Create(string title, string body)
		{
			return new GenericPopupBuilder(title.ToUpper(), body);
		}

		public static GenericPopupBuilder Create(GenericPopupType popupType, string body)
		{
			// The enum member's name, uppercased, becomes the title.
			return Create(popupType.ToString().ToUpper(), body);
		}

		public GenericPopupBuilder AddButton(string content, Action onPress = null, bool closeOnPress = true, PlayerAction hotkey = null)
		{
			GenericPopupButtonSettings buttonSettings = new GenericPopupButtonSettings()
			{
				Content = content,
				OnPress = onPress,
				CloseOnPress = closeOnPress,
				HotKey = hotkey
			};

			// Buttons are identified by their text: a second button with the same content is
			// logged and ignored, leaving the first button's settings in place.
			if (ButtonSettings.Any(b => b.Content.Equals(content)))
			{
				logger.LogError(string.Format("Attempted to add button '{0}' to popup '{1}' but a button with that content already exists.", content, Title));
				return this;
			}

			ButtonSettings.Add(buttonSettings);
			return this;
		}

		public GenericPopupBuilder AddInput(string inputName, Action<string> callback, string sampleText = null, bool obscure = false, bool alphanumeric = true)
		{
			// Only one input field is allowed; a second call is logged and ignored.
			if (InputSettings != null)
			{
				logger.LogError("An input field has already been added to this popup. GenericPopup only supports one input field.");
				return this;
			}

			this.InputSettings = new GenericPopupInputSettings()
			{
				ObscureInput = obscure,
				Alhpanumeric = alphanumeric,
				InputFieldName = inputName,
				Callback = callback,
				SampleText = sampleText
			};
			// Adds the Confirm button that Render later wires to the input callback; if a Confirm
			// button already exists, that one is kept.
			this.AddButton("Confirm");

			return this;
		}

		public GenericPopupBuilder AddFader(UIColorRef? targetColor = null, float time = 0f, bool blockInput = true)
		{
			// With no color given, the popup backfill color from the UI constants is used. The
			// default time of 0 makes the popup set the color at once instead of animating it.
			if (!targetColor.HasValue)
			{
				targetColor = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill;
			}
			FadeColor = targetColor.Value;
			FadeTime = time;
			FadeBlocking = blockInput;

			return this;
		}

		// Use this for nested popups that have a built in fader that covers the full screen.
		// This will be shown/hidden with open/close of this nested popup. Depth sorting still applies.
		public GenericPopupBuilder IsNestedPopupWithBuiltInFader()
		{
			IsNestedPopupWithBuiltInFade = true;
			return this;
		}

		public GenericPopupBuilder SetInputCharacterLimit(int limit)
		{
			// The limit is stored on the input settings, so AddInput has to be called first.
			if (this.InputSettings == null)
			{
				logger.LogError("Attempted to set character limit without adding an input field first.");
				return this;
			}

			this.InputSettings.InputLimit = limit;
			return this;
		}

		public GenericPopupBuilder SetAlwaysOnTop()
		{
			AlwaysOnTop = true;
			return this;
		}

		public GenericPopup Render()
		{
			WwiseManager.SetSwitch(AudioSwitch_dialog_argo_simgame_characters.generic_popup, WwiseManager.GlobalAudioObject);
			WwiseManager.PostEvent<AudioEventList_vo>(AudioEventList_vo.vo_play_argo_simgame, WwiseManager.GlobalAudioObject);

			// A popup with no buttons is given a single Confirm button, and Render is called again
			// with it.
			if (ButtonSettings.Count == 0)
			{
				return AddButton("Confirm").Render();
			}

			var popup = LazySingletonBehavior<UIManager>.Instance.CreatePopupModule<GenericPopup>();
			popup.Title = Title;
			popup.TextContent = Body;

			// The -1 default skips the fader entirely; a time of 0 still applies the color, just
			// without animation.
			if (FadeTime >= 0)
			{
				popup.AddFader(FadeColor, FadeTime, FadeBlocking);
				popup.StartFader();
			}
			popup.SetNestedPopupBuiltInFader(IsNestedPopupWithBuiltInFade);

			if (AlwaysOnTop)
			{
				popup.SetAlwaysOnTop();
			}
			// OnClose is handed to AddOnPooledAction, which ties it to the popup being pooled.
			popup.AddOnPooledAction(OnClose);

			if (InputSettings != null)
			{
				popup.ShowInput(InputSettings);

				// Replaces Confirm's OnPress so that pressing it passes the field's current text
				// to the input callback.
				ButtonSettings.Find(btnSetting => btnSetting.Content == "Confirm").OnPress = () =>
				{
					InputSettings.Callback(popup.InputText);
				};
			}

			// Buttons are added in the order they were given, so the first becomes the escape
			// target and the last becomes the enter target.
			foreach (var btnSettings in ButtonSettings)
			{
				popup.AddButton(btnSettings);
			}

			popup.SetEscapeHandler(escapeHandler);
			popup.ForceRefreshImmediate();

			return popup;
		}

		/// <summary>
		/// Use RenderIn to render the popup with a delay. Once the delay is reached, delayedAction will be executed.
		/// </summary>
		public GenericPopup RenderIn(int seconds, Action delayedAction = null)
		{
			// The popup is fully built and then hidden; its Update counts the seconds, then shows
			// it and runs delayedAction.
			var popup = this.Render();
			popup.RenderDelaySeconds = seconds;
			popup.RenderAction = delayedAction;
			popup.Visible = false;
			return popup;
		}

		public GenericPopupBuilder CancelOnEscape()
		{
			escapeHandler = GenericPopup.EscapeHandler.Cancel;
			return this;
		}

		public GenericPopupBuilder SetOnClose(Action p)
		{
			OnClose = p;
			return this;
		}
	}
}
