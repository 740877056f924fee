/*
 * Fills an inherited tag row for one faction: its tag text, icon and tooltip come from the
 * FactionDef, and a reputation rating icon is shown only for factions that gain reputation.
 */
using UnityEngine;
using SVGImporter;
using TMPro;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using DG.Tweening;

namespace BattleTech.UI {
	public class SGFactionTagInfo : SGTagInfo {
		[SerializeField]
		private SGReputationRatingIcon repRating;
		[SerializeField]
		private ZENVORIATooltip FactionTooltip;

		public void DisplayFactionTag(FactionDef factDef, SimGameState simState) {

			simState.GetReputation(factDef.FactionValue);
			repRating.InitData(factDef.FactionValue, simState, true);

			TagText.SetText(factDef.GetFactionTag());
			// The rating widget is initialised above in either case; this only decides whether it
			// is visible.
			if(factDef.FactionValue.DoesGainReputation) {
				repRating.gameObject.SetActive(true);
			} else {
				repRating.gameObject.SetActive(false);
			}

			TagIcon.sprite = factDef.GetSprite();

			if(FactionTooltip != null) {
				FactionTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factDef));
			}
		}

	}
}
