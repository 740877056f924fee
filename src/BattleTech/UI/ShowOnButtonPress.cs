/*
 * Fades a text label in whenever any key is pressed and fades it out once showAfterTimeInSeconds
 * pass without a press. It fires onMouseActive on each press and onMouseInactive on every frame of
 * the idle period.
 */
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
	public class ShowOnButtonPress : MonoBehaviour
	{
		public float tweenOnDuration = 0.25f;

		public float tweenOffDuration = 1f;

		public float showAfterTimeInSeconds = 3f;

		public UnityEvent onMouseInactive;

		public UnityEvent onMouseActive;

		private float lastButtonPressTime;

		private LocalizableText text;

		private Vector3 lastMousePos;

		private bool wasInactive;

		private bool _messageEnabled;

		private float TimeSinceLastButtonPress => Time.time - lastButtonPressTime;

		// ReSharper disable once InconsistentNaming
		private bool ButtonPressed => Input.anyKeyDown;

		private void Awake()
		{
			text = GetComponent<LocalizableText>();
		}

		private void OnEnable()
		{
			text.color = SetAlpha(text.color, 0f);
		}

		private void Update()
		{
			if (ButtonPressed)
			{
				wasInactive = false;
				lastButtonPressTime = Time.time;
				onMouseActive.Invoke();
				messageEnabled = true;
			}

			// lastButtonPressTime starts at 0, so with no press the idle branch runs once
			// Time.time passes the threshold. The log fires only on the first idle frame.
			if (TimeSinceLastButtonPress > showAfterTimeInSeconds)
			{
				if (!wasInactive)
				{
					Debug.Log("Mouse Inactive");
					wasInactive = true;
				}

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
					// Any running alpha tween targeting this is killed, so fade-in (to 1 over
					// tweenOnDuration) and fade-out (to 0 over tweenOffDuration) never overlap.
					DOTween.Kill(this);
					DOTween.To(() => text.color.a,
						a => text.color = SetAlpha(text.color, a),
						value ? 1 : 0,
						value ? tweenOnDuration : tweenOffDuration).SetTarget(this);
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
