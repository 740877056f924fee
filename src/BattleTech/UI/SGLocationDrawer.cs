/*
 * Drawer module that holds the location widget and tracks whether it is collapsed. Init sets up
 * the widget with the sim state, hands it to the ship room and starts expanded. The collapse flag
 * is mirrored on the toggle button: Selected means collapsed and Enabled means expanded.
 */
using DG.Tweening;
using Harmony;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using TMPro;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfIndc_SIM_locationDrawer")]
	public class SGLocationDrawer : UIModule
	{
		[SerializeField]
		private SGLocationWidget theLocationWidget;

		[SerializeField]
		private HBSDOTweenToggle collapseButton;

		private bool bIsCollapsed;

		public void Init(SimGameState theSim, SGRoomController_Ship theShipRoom)
		{
			base.Init();
			this.theLocationWidget.Init(theSim);
			theShipRoom.SetLocationWidget(this.theLocationWidget);
			this.bIsCollapsed = false;
		}

		public void SetCollapsed(bool isCollapsed)
		{
			this.bIsCollapsed = isCollapsed;
			if (isCollapsed)
			{
				this.collapseButton.SetState(ButtonState.Selected, false);
			}
			else
			{
				this.collapseButton.SetState(ButtonState.Enabled, false);
			}
		}

		/// <summary>
		/// "CollapseDrawer" flips the flag and then syncs the button to match. Every button name,
		/// including this one, is still passed on to the base module.
		/// </summary>
		public override void ReceiveButtonPress(string buttonName)
		{
			if (buttonName == "CollapseDrawer")
			{
				this.bIsCollapsed = !this.bIsCollapsed;
				if (this.bIsCollapsed)
				{
					this.collapseButton.SetState(ButtonState.Selected, false);
				}
				else
				{
					this.collapseButton.SetState(ButtonState.Enabled, false);
				}
			}
			base.ReceiveButtonPress(buttonName);
		}

		public override void OnPooled()
		{
			base.OnPooled();
		}
	}
}
