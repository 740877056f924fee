/*
 * Slides a tray panel between two vertical positions with a DOTween tween and sends named button
 * presses to per-action handlers. SelectMech stores the chosen MechDef, then refreshes the tray
 * from it. The toggle keeps one piece of state, isVisible, and each press picks its target from
 * that flag.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_MechBayOverviewTray")]
	public class MechBayOverviewTray : UIModule
	{
		[SerializeField]
		private RectTransform trayRectTransform;

		public MechDef selectedMech;
		private bool isVisible = false;

		public void SelectMech(MechDef mechDef) 
		{
			this.selectedMech = mechDef;
			RefreshMechData();
		}

		private void RefreshMechData() 
		{
		}

		/// <summary>
		/// Button names must match exactly; any other name is ignored.
		/// </summary>
		public override void ReceiveButtonPress(string button)
		{
			if (button == "ToggleTray")
			{
				this.ToggleTray();
			}
			else if (button == "MechLab")
			{
				this.GoToMechLab();
			}
			else if (button == "RepairMech")
			{
				this.RepairMech();
			}
			else if (button == "PaintMech")
			{
				this.PaintMech();
			}
			else if (button == "SendToStorage")
			{
				this.SendToStorage();
			}
		}

		private void ToggleTray(float time = 1f)
		{
			// Hidden to shown tweens anchored y to 0, and shown to hidden tweens it to the rect's
			// height (for a 240-unit tall tray, 0 to 240). X is kept unchanged.
			if(!this.isVisible)
			{
				DOTween.To(() =>
					this.trayRectTransform.anchoredPosition,
					x => this.trayRectTransform.anchoredPosition = x,
					new Vector2(this.trayRectTransform.anchoredPosition.x, 0),
					time
				);
			}
			else
			{
				DOTween.To(() =>
					this.trayRectTransform.anchoredPosition,
					x => this.trayRectTransform.anchoredPosition = x,
					new Vector2(this.trayRectTransform.anchoredPosition.x, this.trayRectTransform.rect.height),
					time
				);
			}
			// The flag flips as soon as the tween starts, so the next press always aims at the
			// opposite end.
			this.isVisible = !this.isVisible;
		}

		private void GoToMechLab() 
		{
		}

		private void RepairMech() 
		{
		}

		private void PaintMech() 
		{
		}
		private void SendToStorage() 
		{
		}
	}
}
