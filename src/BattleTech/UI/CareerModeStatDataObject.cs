/*
 * Holds one career-mode score type, which is AllArgoUpgrade until Init sets it, and passes it to a
 * list item so the item draws that score.
 */
using UnityEngine;

namespace BattleTech.UI
{
	public class CareerModeStatDataObject
	{

		public void Init(SimGameState.CareerModeScoreTypes scoreType)
		{
			this.theScoreType = scoreType;
		}

		public void SetupLook(SGCareerStatListItem theWidget)
		{
			if (theWidget != null)
			{
				theWidget.SetupView(this.theScoreType);
			}
		}

		public SimGameState.CareerModeScoreTypes GetScoreType()
		{
			return this.theScoreType;
		}

		private SimGameState.CareerModeScoreTypes theScoreType = SimGameState.CareerModeScoreTypes.AllArgoUpgrade;
	}
}
