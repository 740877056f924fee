/*
 * Displays a reusable popup with a title, body text, an optional text input, a variable set of
 * buttons and an optional screen fade, all set after creation through calls such as AddButton,
 * ShowInput and AddFader. Buttons are taken from the prefab's predefined list in order, then
 * cloned from a template, and each one can carry a hotkey that Update polls every frame. A popup
 * can stay hidden until a render delay has passed in Update, and Abort can close it before that.
 * OnPooled undoes the per-use setup so the same instance can be configured again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Util;
using InControl;
using TMPro;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace BattleTech.UI

{
	[UIModule.PrefabNameAttr("uixPrfPanl_GenericPopup")]
	public class GenericPopup : UIModule
	{
		[SerializeField]
		private GameObject _contentTextContainer;
		[SerializeField]
		private GameObject _contentInputContainer;
		[SerializeField]
		private LocalizableText _inputFieldSampleText;
		[SerializeField]
		private LocalizableText _inputTitleText;
		[SerializeField]
		private ZENVORIA_InputField _inputField;

		[SerializeField]
		[Tooltip("These are the pre-defined buttons in the prefab to be used. The order of the list is the order in which they will be used")]
		private List<ZENVORIAButton> _prefabButtons = new List<ZENVORIAButton>();

		/// <summary>
		/// This is static, so one flag is shared by every GenericPopup: Init sets it and OnPooled
		/// clears it, and whichever instance ran last decides its value.
		/// </summary>
		public static bool PopupVisible { get; private set; }

		/// <summary>
		/// Seconds counted by Update toward RenderDelaySeconds; OnPooled resets it to 0.
		/// </summary>
		private float _delaySecondsElapsed = 0;

		public string Title
		{
			get
			{
				return _titleText.text;
			}
			set
			{
				_titleText.SetText(value);
			}
		}

		public string TextContent
		{
			get
			{
				return _contentText.text;
			}
			set
			{
				_contentText.SetText(value);
			}
		}

		public string InputText
		{
			get
			{
				return _inputField.text;
			}
		}

		[SerializeField]
		private LocalizableText _titleText;

		[SerializeField]
		private LocalizableText _contentText;

		public enum EscapeHandler
		{
			None,
			Cancel
		}

		[SerializeField]
		private EscapeHandler escapeHandler;


		[SerializeField]
		[Tooltip("This is the game object container that houses all the buttons. New buttons will be added to this.")]
		private GameObject _buttonLayout;
		[SerializeField]
		[Tooltip("This is the default ZENVORIAButton template that all other buttons are built off of.")]
		private GameObject _buttonDefaultItem;
		[SerializeField]
		private GameObject _buttonSpacer;
		[SerializeField]
		private GameObject _nestedPopupBuiltInScreenFade;
		/// <summary>
		/// A value of zero or less turns off the delayed reveal; OnPooled resets it to -1.
		/// </summary>
		public int RenderDelaySeconds { get; set; }
		public Action RenderAction { get; set; }

		/// <summary>
		/// Buttons in use, in the order they were added; escape clicks the first one and enter
		/// clicks the last.
		/// </summary>
		List<ZENVORIAButton> buttons = new List<ZENVORIAButton>();

		/// <summary>
		/// Maps each hotkey to its button's OnClicked event, so pressing the hotkey acts like
		/// clicking the button.
		/// </summary>
		Dictionary<PlayerAction, UnityEngine.Events.UnityEvent> hotkeys = new Dictionary<PlayerAction, UnityEngine.Events.UnityEvent>();
		/// <summary>
		/// A negative value means no fade duration is set; AddFader overwrites it and OnPooled
		/// restores -1.
		/// </summary>
		public float FadeTime = -1;
		bool bHasFader;
		public UIColorRef FadeColor;
		public bool FadeBlocking;
		public bool IsNestedPopupWithBuiltInFade = false;

		public override void Init()
		{
			base.Init();
			// Prefab buttons start hidden and are shown only as AddButton claims them.
			foreach (ZENVORIAButton btn in _prefabButtons)
			{
				btn.gameObject.SetActive(false);
			}

			PopupVisible = true;
		}

		private SortingBehavior oldSortBehavior = SortingBehavior.Normal;
		private bool oldSortBehaviorAssigned = false;
		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			// The sort behavior is recorded the first time the popup joins the hierarchy, and
			// later additions restore it, so a LockedTop set by SetAlwaysOnTop during one use does
			// not carry over into the next.
			if (!oldSortBehaviorAssigned)
			{
				oldSortBehavior = SortBehavior;
				oldSortBehaviorAssigned = true;
			}
			else
			{
				SortBehavior = oldSortBehavior;
			}
		}

		protected override void Update()
		{
			base.Update();

			// With a delay of 3, the elapsed time grows each frame until it reaches 3. On the
			// following frame the second branch runs RenderAction and makes the popup visible, and
			// because Visible is then true, that branch runs only once.
			if (RenderDelaySeconds > 0 && _delaySecondsElapsed < RenderDelaySeconds)
			{
				_delaySecondsElapsed += Time.deltaTime;
			}
			else if (RenderDelaySeconds > 0 && _delaySecondsElapsed >= RenderDelaySeconds && !Visible)
			{
				RenderAction?.Invoke();
				Visible = true;
			}

			// Only the first pressed hotkey found will fire. Its event is invoked after the loop,
			// so the dictionary is not being enumerated while a handler that may close the popup
			// runs.
			UnityEvent unityEvent = null;
			foreach (KeyValuePair<PlayerAction, UnityEvent> hotkey in hotkeys)
			{
				if (hotkey.Key.IsPressed)
				{
					unityEvent = hotkey.Value;
					break;
				}
			}
			unityEvent?.Invoke();
		}
		public void SetAlwaysOnTop() => SortBehavior = SortingBehavior.LockedTop;

		public override void OnPooled()
		{
			base.OnPooled();
			_delaySecondsElapsed = 0;
			RenderDelaySeconds = -1;
			RenderAction = null;
			FadeTime = -1;
			FadeBlocking = false;
			// EndFader has to run while bHasFader is still true, or the screen fade would not be
			// cleared.
			EndFader();
			bHasFader = false;
			_contentInputContainer.SetActive(value: false);
			// Predefined prefab buttons are only hidden so they can be reused; instantiated extra
			// buttons are destroyed.
			foreach (ZENVORIAButton button in buttons)
			{
				if (_prefabButtons.Contains(button))
				{
					button.gameObject.SetActive(false);
				}
				else
				{
					GameObject.DestroyImmediate(button.gameObject);
				}
			}
			buttons.Clear();
			hotkeys.Clear();

			PopupVisible = false;
		}

		public override bool HandleEscapeKeypress()
		{
			// Escape acts only when Cancel handling is set or there is exactly one button: it
			// clicks the first button, or pools the popup if there are no buttons. The keypress is
			// reported as handled in every case.
			if (escapeHandler == EscapeHandler.Cancel || buttons.Count == 1)
			{
				if (buttons.Count > 0)
				{
					buttons[0].OnClicked.Invoke();
				}
				else
				{
					Pool();
				}
			}
			return true;
		}

		public override bool HandleEnterKeypress()
		{
			// Enter clicks the last button added; with no buttons it does nothing but still
			// reports the key as handled.
			if (buttons.Count > 0)
			{
				buttons[buttons.Count - 1].OnClicked.Invoke();
			}
			return true;
		}

		/// <summary>
		/// Call this to close the popup if it hasn't reached its delay time yet. Use forcePool to close the popup even if it has reached its delay.
		/// </summary>
		public void Abort(bool forcePool = false)
		{
			// Without a positive delay nothing is pending, so even forcePool returns without
			// pooling.
			if (RenderDelaySeconds <= 0)
			{
				return;
			}

			if (!forcePool && _delaySecondsElapsed >= RenderDelaySeconds)
			{
				return;
			}

			Pool();
		}

		#region Popup Rendering

		public void AddButton(GenericPopupButtonSettings buttonSettings)
		{
			// Prefab buttons not yet in use, kept in list order so they are claimed from first to
			// last.
			List<ZENVORIAButton> unusedprefabs = _prefabButtons.FindAll(prefabButton => !buttons.Contains(prefabButton));
			GameObject go = null;
			ZENVORIAButton btn = null;

			//If there are predefined buttons left, use them first
			if (unusedprefabs.Count > 0)
			{
				btn = unusedprefabs[0];
				go = btn.gameObject;
			}
			//Create a new button
			else
			{
				go = Instantiate(_buttonDefaultItem, _buttonLayout.transform);
				btn = go.GetComponent<ZENVORIAButton>();
			}

			btn.SetText(buttonSettings.Content);
			// Existing listeners are replaced only when there is something to do, so otherwise a
			// prefab button keeps any listeners it already has. The new listener pools the popup
			// before it runs OnPress.
			if (buttonSettings.CloseOnPress || buttonSettings.OnPress != null)
			{
				btn.OnClicked.RemoveAllListeners();
				btn.OnClicked.AddListener(() =>
				{
					if (buttonSettings.CloseOnPress)
					{
						Pool();
					}

					if (buttonSettings.OnPress != null)
					{
						buttonSettings.OnPress();
					}
				});
			}

			if (buttonSettings.HotKey != null)
			{
				// Dictionary.Add throws if the same PlayerAction is given to two buttons.
				hotkeys.Add(buttonSettings.HotKey, btn.OnClicked);
			}

			go.SetActive(value: true);

			buttons.Add(btn);
			// The spacer is shown only when exactly two buttons are present.
			_buttonSpacer.SetActive(buttons.Count == 2);

			if (buttons.Count < 1)
			{
				buttons = new List<ZENVORIAButton>(this.GetComponentsInChildren<ZENVORIAButton>(true));
				buttons.Sort(new Comparison<ZENVORIAButton>(delegate (ZENVORIAButton x, ZENVORIAButton y)
				{
					return x.transform.GetSiblingIndex().CompareTo(y.transform.GetSiblingIndex());
				}));
			}
		}

		public void ShowInput(GenericPopupInputSettings inputSettings)
		{
			this._inputField.SetText(string.Empty);
			this._contentInputContainer.SetActive(value: true);
			this._inputTitleText.SetText(inputSettings.InputFieldName);
			this._inputFieldSampleText.SetText(inputSettings.SampleText);
			// A limit of zero or less leaves the field's current character limit unchanged.
			if (inputSettings.InputLimit > 0)
			{
				this._inputField.characterLimit = inputSettings.InputLimit;
			}
			// Sets the HVB Input Field content type. If the Hide Input is checked the Input Field type is set to hide entered data. 
			// If not then it checks if the field should only accertp numbers and then restricts the field accordingly. If both checkboxes are empty it sets the default type withouht restrictions. 
			_inputField.contentType = ((inputSettings.ObscureInput) ? ZENVORIA_InputField.ContentType.Password : (inputSettings.Alhpanumeric) ? ZENVORIA_InputField.ContentType.Alphanumeric : ZENVORIA_InputField.ContentType.Standard);
		}

		/// <summary>
		/// Only stores the fade settings; StartFader applies them.
		/// </summary>
		public void AddFader(UIColorRef targetColor, float time, bool blockInput)
		{
			bHasFader = true;
			FadeColor = targetColor;
			FadeTime = time;
			FadeBlocking = blockInput;
		}
		public void StartFader()
		{
			// Does nothing unless AddFader was called. A positive FadeTime animates to the color;
			// otherwise the color is set at once.
			if (bHasFader)
			{
				if (FadeTime > 0f)
				{
					LazySingletonBehavior<UIManager>.Instance.FaderController.ScreenFade(FadeColor, FadeTime, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, FadeBlocking);
				}
				else
				{
					LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(FadeColor, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, FadeBlocking);
				}
			}
		}
		public void EndFader()
		{
			// Reverses StartFader by fading to clear, over the same FadeTime when it is positive.
			if (bHasFader)
			{
				if (FadeTime > 0f)
				{
					LazySingletonBehavior<UIManager>.Instance.FaderController.ScreenFade(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, FadeTime, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
				}
				else
				{
					LazySingletonBehavior<UIManager>.Instance.FaderController.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
				}
			}
		}

		/// <summary>
		/// Shows or hides the prefab's own full-screen fade object.
		/// </summary>
		public void SetNestedPopupBuiltInFader(bool isActive)
		{
			IsNestedPopupWithBuiltInFade = isActive;
			_nestedPopupBuiltInScreenFade.SetActive(isActive);
		}

		public void SetEscapeHandler(EscapeHandler escHandler)
		{
			escapeHandler = escHandler;
		}
		#endregion
	}
}
