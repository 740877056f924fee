/*
 * One dialog line with an optional speaker name and side image. Show fills and activates it, and
 * Hide deactivates it. A positive show duration creates a hide timer that Update ticks, hiding the
 * item when it runs out and, with fadeOut, fading the text alpha along alphaCurve. The after-show
 * and after-hide callbacks are one-shot: each is cleared just before it runs.
 */
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Util;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class CombatHUDDialogItem : MonoBehaviour
	{
		public Timer hideTimer = new Timer();

		public LocalizableText DialogText;

		public LocalizableText SpeakerName;

		public SVGImporter.SVGImage DialogSideImage;

		public AnimationCurve alphaCurve = new AnimationCurve();

		public bool useTimer;

		private float showDuration;

		private Action afterShow;

		private Action afterHide;

		private bool fadeOut;
		/// <summary>
		/// Any callback left from an earlier setup runs once before being replaced. A duration of
		/// zero or less disables the timer and lets Update dismiss the item by key.
		/// </summary>
		public void Init(float showDuration, bool fadeOut, Action afterShow, Action afterHide)
		{
			this.DialogText.SetText("");
			this.showDuration = showDuration;
			this.InvokeAndClearAfterShow();
			this.afterShow = afterShow;
			this.InvokeAndClearAfterHide();
			this.afterHide = afterHide;
			this.fadeOut = fadeOut;
			useTimer = showDuration > 0;
		}
		protected void InvokeAndClearAfterShow()
		{
			Action action = this.afterShow;
			this.afterShow = null;
			if (action != null)
			{
				action();
			}
		}
		protected void InvokeAndClearAfterHide()
		{
			Action action = this.afterHide;
			this.afterHide = null;
			if (action != null)
			{
				action();
			}
		}
		/// <summary>
		/// Copies text, colors, timer and active state from src, and moves its callbacks so they
		/// run only from this item. src keeps its text but loses the callbacks.
		/// </summary>
		public void Clone(CombatHUDDialogItem src)
		{
			this.DialogText.SetText(src.DialogText.text);
			DialogText.color = src.DialogText.color;
			if (this.SpeakerName != null)
			{
				this.SpeakerName.SetText(src.SpeakerName.text);
				SpeakerName.color = src.SpeakerName.color;
			}
			if (this.DialogSideImage)
			{
				DialogSideImage.color = src.DialogText.color;
			}

			this.hideTimer.Clone(src.hideTimer);
			this.gameObject.SetActive(src.gameObject.activeInHierarchy);
			this.afterHide = src.afterHide;
			src.afterHide = null;
			this.afterShow = src.afterShow;
			src.afterShow = null;
		}

		void Update()
		{
			// Without a timer, Escape or Space hides the item on the frame the key goes down.
			if (!this.useTimer)
			{
				if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
                {
					this.Hide();
                }
			}
			if (this.hideTimer.IsActive)
			{
				if (this.hideTimer.Tick(Time.deltaTime))
				{
					this.Hide();
				}
				if (this.fadeOut)
				{
					Color color = this.DialogText.color;
					// Alpha is alphaCurve evaluated at 1 minus the timer's Percent.
					color.a = this.alphaCurve.Evaluate(1f - this.hideTimer.Percent);
					this.DialogText.color = color;

				}

			}
		}

		public void Show(string dialogText, Color dialogColor, string speakerName)
		{

			this.gameObject.SetActive(true);

			this.DialogText.SetText(dialogText);
			DialogText.color = dialogColor;
			if (this.SpeakerName != null)
			{
				this.SpeakerName.SetText(speakerName);
				this.SpeakerName.color = dialogColor;
			}
			if (this.DialogSideImage)
			{
				this.DialogSideImage.color = dialogColor;
			}

			// A new timer replaces the old one only for positive durations; otherwise the current
			// timer is left as it is.
			if (showDuration > 0.0f)
			{
				this.hideTimer = new Timer(this.showDuration, false);
			}
			this.InvokeAndClearAfterShow();

		}
		public void Hide()
		{
			this.hideTimer.Pause(true);
			this.gameObject.SetActive(false);
			InvokeAndClearAfterHide();
		}
		/// <summary>
		/// Restarts the hide timer with duration t.
		/// </summary>
		public void FadeOut(float t)
		{
			this.hideTimer.Duration = t;
			this.hideTimer.Reset();
		}
	}
}
