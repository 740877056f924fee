/*
 * Shows the company's MechTechSkill value next to a label. InitData stores the sim state, and
 * Refresh does nothing until it has been set.
 */
using System;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class SGMechTechPointsDisplay : MonoBehaviour
	{
		[SerializeField]
		private LocalizableText MechTechLabelText;

		[SerializeField]
		private LocalizableText NumMechTechText;

		private SimGameState simState;

		public void InitData(SimGameState State)
		{
			this.simState = State;
		}

		public void Refresh()
		{
			if (this.simState != null)
			{
				this.MechTechLabelText.SetText("MECHTECH", Array.Empty<object>());
				Color color;
				// The value and its text color both come from GetCompanyModifiedInt; the color is
				// applied only to the number, not the label.
				int companyModifiedInt = this.simState.GetCompanyModifiedInt("MechTechSkill", out color);
				this.NumMechTechText.SetText("{0}", new object[]
				{
					companyModifiedInt
				});
				this.NumMechTechText.color = color;
			}
		}
	}
}
