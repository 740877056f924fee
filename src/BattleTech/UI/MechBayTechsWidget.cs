/*
 * Shows up to four tech entries, each with a name, rank, point total and portrait held in parallel
 * arrays indexed by slot. SetData stores the DataManager used for portrait lookup and resets slots
 * 0 to 3 to placeholders. It must therefore run before SetTechInfo, and each array needs at least
 * four entries.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BattleTech;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechBay_techs-Widget")]
	public class MechBayTechsWidget : UIModule
	{
		[SerializeField]
		private LocalizableText[] techNames;
		[SerializeField]
		private LocalizableText[] techRanks;
		[SerializeField]
		private LocalizableText[] techPoints;
		[SerializeField]
		private Image[] techPortraits;
		private DataManager dataManager;


		public void SetData(DataManager dataManager)
		{
			this.dataManager = dataManager;
			this.ClearTechInfo(0);
			this.ClearTechInfo(1);
			this.ClearTechInfo(2);
			this.ClearTechInfo(3);
		}

		public void SetTechInfo(int slot, string name, string portrait, int rank, int points)
		{
			this.techNames[slot].SetText(name, Array.Empty<object>());

			// A negative rank shows MASTER: -1 gives MASTER, while 3 gives RANK 3.
			if (rank < 0)
				this.techRanks[slot].SetText("MASTER", Array.Empty<object>());
			else
				this.techRanks[slot].SetText("RANK {0}", rank);

			Sprite sprite = this.dataManager.SpriteCache.GetSprite(portrait);
			this.techPortraits[slot].sprite = sprite;
			this.techPoints[slot].SetText("{0} PTS", points);
		}

		public void ClearTechInfo(int slot)
		{
			this.techNames[slot].SetText("No 'MechTech", Array.Empty<object>());
			this.techRanks[slot].SetText("RANK --", Array.Empty<object>());
			this.techPortraits[slot].sprite = null;
			this.techPoints[slot].SetText("-- PTS", Array.Empty<object>());
		}

		public override void OnPooled()
		{
			base.OnPooled();
			// Portrait sprites are cleared when the widget returns to the pool, so a reused widget
			// shows no stale portrait.
			for (int index = 0; index < this.techPortraits.Length; ++index)
				this.techPortraits[index].sprite = null;
		}
	}
}
