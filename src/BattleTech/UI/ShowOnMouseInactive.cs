/*
 * Fades a child text label to alphaOn when the mouse moves after an idle spell and back to
 * alphaOff, each over tweenDuration. It fires onMouseActive and onMouseInactive once per
 * transition.
 */
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using InControl;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
	public class ShowOnMouseInactive : MonoBehaviour
	{
		public float tweenDuration = 1f;

		public float showAfterTimeInSeconds = 3f;

		public UnityEvent onMouseInactive;

		public UnityEvent onMouseActive;

		private float mouseLastActive;

		public float alphaOn = 0.8f;

		public float alphaOff;

		private LocalizableText text;

		private bool wasInactive;

		private bool _messageEnabled;

		private float TimeSinceLastMouseActive => Time.time - mouseLastActive;

		private bool IsMouseActive =>
			InputManagerExtended.MouseAxis_X(BTInput.Instance).HasChanged ||
			InputManagerExtended.MouseAxis_Y(BTInput.Instance).HasChanged;

		private void Start()
		{
			text = GetComponentInChildren<LocalizableText>();

			// _messageEnabled already starts false, so this starts no tween; the label is hidden
			// by setting alpha 0 directly.
			messageEnabled = false;
			wasInactive = true;
			text.color = SetAlpha(text.color, 0f);
		}

		private void Update()
		{
			if (wasInactive)
			{
				if (IsMouseActive)
				{
					wasInactive = false;
					// The timer is stamped only when leaving the idle state, so the label hides
					// showAfterTimeInSeconds after that first movement even if the mouse keeps
					// moving.
					mouseLastActive = Time.time;
					onMouseActive.Invoke();
					messageEnabled = true;
				}
			}
			else if (TimeSinceLastMouseActive > showAfterTimeInSeconds)
			{
				wasInactive = true;
				onMouseInactive.Invoke();
				messageEnabled = false;
			}
		}

		private bool messageEnabled
		{
			get => _messageEnabled;
			set
			{
				if (_messageEnabled != value)
				{
					DOTween.To(() => text.color.a,
						a => text.color = SetAlpha(text.color, a),
						value ? alphaOn : alphaOff, tweenDuration);
				}

				_messageEnabled = value;
			}
		}

		private Color SetAlpha(Color c, float a)
		{
			c.a = a;
			return c;
		}
	}
}
