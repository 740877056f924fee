/*
 * Side-panel dialog stack that keeps the most recent lines in a list. Init sets up each child item
 * with a 10-second timer and fade-out but no callbacks. GetNextItem shifts every line up one slot
 * and returns the last item for the new line. AfterDialogShow and AfterDialogHide raise the side
 * panel and lower it again as the stack fills and empties.
 */
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{

	[UIModule.PrefabNameAttr("uixPrfPanl_dialogSideStack")]
	public class CombatHUDDialogSideStack : UIModule
	{

		public GameObject portraitContainer;
		public Image portraitFace;

		public RectTransform PanelFrame;

		private CombatHUD HUD { get; set; }
		private CombatHUDInfoSidePanel SidePanel { get; set; }

		private List<CombatHUDDialogItem> dialogUIItems = new List<CombatHUDDialogItem>();
		public void Init(CombatGameState Combat, CombatHUD hud, CombatHUDInfoSidePanel sidePanel)
		{

			this.HUD = hud;
			this.SidePanel = sidePanel;
			this.GetComponentsInChildren<CombatHUDDialogItem>(true, this.dialogUIItems);
			this.portraitContainer.SetActive(false);
			this.PanelFrame.gameObject.SetActive(false);
			this.ShowPortrait(null);

			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				this.dialogUIItems[i].Init(10, true, null,null);
				this.dialogUIItems[i].gameObject.SetActive(false);
			}
		}

		public void OnCombatGameDestroyed()
		{
		}

		protected override void Update()
		{
			base.Update();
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

		/// <summary>
		/// Each item copies the one after it, so content moves toward index 0 and the oldest line
		/// drops off. Example with items A, B, C: slot 0 takes B, slot 1 takes C, and slot 2 is
		/// returned still showing C until Show overwrites it. At least one item is expected.
		/// </summary>
		public CombatHUDDialogItem GetNextItem()
		{
			CombatHUDDialogItem lastItem = null;
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{

				var currentItem = this.dialogUIItems[i];
				if (lastItem !=null)
				{
					lastItem.Clone(currentItem);
				}
				lastItem = currentItem;
			}
			return this.dialogUIItems[this.dialogUIItems.Count-1];
		}

		public void AfterDialogShow()
		{
			SidePanel.BumpUp();
			ForceRefreshImmediate();
		}
		/// <summary>
		/// Only once no item is active does it hide the portrait and frame and lower the side
		/// panel.
		/// </summary>
		public void AfterDialogHide()
		{
			bool anyDialog = false;
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				anyDialog |= this.dialogUIItems[i].gameObject.activeInHierarchy;
			}
			if (!anyDialog)
			{
				this.portraitContainer.SetActive(false);
				this.PanelFrame.gameObject.SetActive(false);
				SidePanel.BumpDown();
			}
		}
		public void UserRequestHide()
		{
			UnityEngine.Debug.LogError("sidestack UserRequestHide");
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				this.dialogUIItems[i].Hide();
			}
		}
		/// <summary>
		/// Hides through Hide, so each item's after-hide callback still runs.
		/// </summary>
		public void HideAll()
		{
			for (int i = 0; i < this.dialogUIItems.Count; i++)
			{
				this.dialogUIItems[i].Hide();
			}
			this.portraitContainer.SetActive(false);
			this.PanelFrame.gameObject.SetActive(false);
		}

		/// <summary>
		/// Clears the portrait sprite so a pooled panel doesn't keep the previous face.
		/// </summary>
		public override void OnPooled()
		{
			base.OnPooled();

			portraitFace.sprite = null;
		}
	}
}
