/*
 * Full-screen dialog panel with an input blocker and an optional speaker portrait. Init gathers
 * the child dialog items, hides everything, and sets up each item with no auto-hide timer and with
 * AfterDialogShow and AfterDialogHide as its callbacks. Items are dismissed by key press or by
 * UserRequestHide, and once none is active, AfterDialogHide closes the panel and blocker.
 */
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_dialogFrontStack")]
	public class CombatHUDDialogFrontStack : UIModule
	{

		public GameObject Blocker;


		public GameObject portraitContainer;
		public Image portraitFace;

		public GameObject ButtonObject;

		public RectTransform PanelFrame;

		public LocalizableText SpeakerName;

		public CombatGameState Combat { get; set; }
		private CombatHUD HUD { get; set; }

		public void Init(CombatGameState combat, CombatHUD hud)
		{

			// The true argument includes inactive children, so items hidden in the prefab are
			// still collected.
			this.GetComponentsInChildren<CombatHUDDialogItem>(true, this.dialogUIItems);
			Combat = combat;
			HUD = hud;
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnDisplayDialog, new ReceiveMessageCenterMessage(this.OnDisplayDialog));
			this.portraitContainer.SetActive(false);
			this.PanelFrame.gameObject.SetActive(false);
			this.ShowPortrait(null);
			this.Blocker.SetActive(false);

			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				// A negative duration turns off the item's timer, so it stays up until Escape,
				// Space or Hide.
				this.dialogUIItems[i].Init(-10f, false, this.AfterDialogShow, this.AfterDialogHide);
				this.dialogUIItems[i].gameObject.SetActive(false);
			}
		}

		public void OnCombatGameDestroyed()
		{
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnDisplayDialog, new ReceiveMessageCenterMessage(this.OnDisplayDialog));
		}

		protected override void Update()
		{
			base.Update();

		}

		public void OnDisplayDialog(MessageCenterMessage message)
		{
		}

		/// <summary>
		/// Always returns the first item, so a new dialog reuses the same item and overwrites its
		/// text.
		/// </summary>
		public CombatHUDDialogItem GetNextItem()
		{
            return this.dialogUIItems[0];
		}

		/// <summary>
		/// Showing does not bring up the portrait, but hiding closes it too.
		/// </summary>
		public void ShowPanel(bool val)
		{
			UnityEngine.Debug.Log("ShowPanel? " + val.ToString());
			this.PanelFrame.gameObject.SetActive(val);
			this.Blocker.gameObject.SetActive(val);

			if (!val)
			{
				this.portraitContainer.SetActive(val);
			}
		}
		public void ShowPortrait(Sprite sprite)
		{
			if (sprite == null)
			{
				this.portraitContainer.SetActive(false);
				return;
			}
			this.portraitContainer.SetActive(true);
			this.portraitFace.sprite = sprite;
		}

		public void AfterDialogShow()
		{

		}
		/// <summary>
		/// Hide deactivates an item before running this callback, so the calling item already
		/// counts as inactive and the panel closes when the last visible item goes.
		/// </summary>
		public void AfterDialogHide()
		{
			bool anyDialog = false;
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				anyDialog |= this.dialogUIItems[i].gameObject.activeInHierarchy;
			}
			UnityEngine.Debug.Log("afterdialoghide " + anyDialog.ToString());
			if (!anyDialog)
			{
				this.ShowPanel(false);
			}
		}
		/// <summary>
		/// Each Hide fires that item's after-hide callback, so the panel closes through
		/// AfterDialogHide; the confirm sound plays once.
		/// </summary>
		public void UserRequestHide()
		{
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				this.dialogUIItems[i].Hide();
			}
			WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_generic_confirm, WwiseManager.GlobalAudioObject, null, null);
		}

		public void HideAll()
		{
			// Deactivates items directly rather than calling Hide, so no after-hide callback runs
			// and the blocker is closed here instead.
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				this.dialogUIItems[i].hideTimer.Pause(true);
				this.dialogUIItems[i].gameObject.SetActive(false);

			}
			this.portraitContainer.SetActive(false);
			this.PanelFrame.gameObject.SetActive(false);
			this.Blocker.SetActive(false);
		}
		/// <summary>
		/// Filled by Init, and GetNextItem indexes it directly, so at least one child item is
		/// expected.
		/// </summary>
		private List<CombatHUDDialogItem> dialogUIItems = new List<CombatHUDDialogItem>();

	}
}
