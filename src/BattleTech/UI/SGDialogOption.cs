/*
 * Represents one clickable response row in the dialog widget. Initialize sets its text, index,
 * button state, callback and link reference. A click calls the callback with the stored index,
 * then hands the returned conversation state and the link to the owning SGDialogWidget, which
 * closes the dialog and records the link as already clicked.
 */
using System;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Util;
using DG.Tweening;
using isogame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
	public class SGDialogOption : MonoBehaviour
	{
		[SerializeField]
		private LocalizableText textField;

		[SerializeField]
		private UIColorRefTracker overlayColor;

		[SerializeField]
		private GameObject Overlay;
		[SerializeField]
		private HBSDOTweenButton button;

		private int index;

		/// <summary>
		/// Receives this option's index on click and returns the conversation state that is
		/// forwarded to the parent widget.
		/// </summary>
		private SGDialogWidget.OnResponseCallback action;

		private SGDialogWidget parentWidget;

		private IDRef LinkIDRef;

		public int Index
		{
			get
			{
				return this.index;
			}
		}

		public void SetIndex(int i)
		{
			this.index = i;
		}

		public void SetDialogWidget(SGDialogWidget theWidget)
		{
			this.parentWidget = theWidget;
		}

		public void SetState(ButtonState state)
		{
			this.button.SetState(state, false);
		}

		/// <summary>
		/// Removing all listeners first keeps exactly one OnClick handler when the same pooled
		/// option is reused for a later node.
		/// </summary>
		public void SetCallback(SGDialogWidget.OnResponseCallback action)
		{
			this.action = action;
			this.button.OnClicked.RemoveAllListeners();
			this.button.OnClicked.AddListener(new UnityAction(this.OnClick));
		}

		/// <summary>
		/// Does nothing without a callback. The parent is notified only if SetDialogWidget was
		/// called, which SGDialogWidget.SharedInit does for every option.
		/// </summary>
		public void OnClick()
		{
			if (this.action != null)
			{
				SimGameConversationManager.ConversationState convState = this.action(index);
				if (this.parentWidget != null)
				{
					this.parentWidget.ResponseClicked(convState, this.LinkIDRef);
				}
			}
		}

		/// <summary>
		/// Passing a null action keeps any callback from an earlier call. LinkIDRef is always
		/// overwritten, even with null.
		/// </summary>
		public void Initialize(string text, int index, ButtonState initialState = ButtonState.Enabled, SGDialogWidget.OnResponseCallback action = null, IDRef linkID = null)
		{
			this.textField.SetText(text, new object[0]);
			this.index = index;
			this.SetState(initialState);
			if (action != null)
			{
				this.SetCallback(action);
			}
			this.LinkIDRef = linkID;
		}

		public void SetActive(bool bActive)
		{
			this.gameObject.SetActive(bActive);
		}

		/// <summary>
		/// Shows the overlay tinted with the shared already-clicked color, so earlier choices look
		/// different. Otherwise the overlay is hidden.
		/// </summary>
		public void HasBeenSelectedBefore(bool hasBeenClicked)
		{
			if (hasBeenClicked)
			{
				Overlay.SetActive(true);
				overlayColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.AlreadyClickedResponseOverlayColor.UIColor);
			}
			else
			{
				Overlay.SetActive(false);
			}
		}
	}
}
