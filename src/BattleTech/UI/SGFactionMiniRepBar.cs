using Harmony;
using BattleTech.Assetbundles;
using BattleTech.Data;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using DG.Tweening;
using ZENVORIA;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
	/// <summary>
	/// Two-sided reputation bar. Positive reputation fills PositiveFill and negative fills
	/// NegativeFill, each as a share of MaxReputation.
	/// </summary>
	public class SGFactionMiniRepBar : MonoBehaviour {
		[Header("====== Fill Transform References ======")]
		[SerializeField] private SVGImage NegativeFill;
		[SerializeField] private SVGImage PositiveFill;

		[Header("====== Widget References ======")]
		[SerializeField] private SGReputationRatingIcon ReputationRatingWidget;

		[SerializeField] private GameObject NoReputationOverlay;

		private SimGameState simState;
		private FactionValue CurrentFaction;
		private FactionDef CurrentFactionDef;
		private bool HasFactionDef = false;


		[SerializeField] private ZENVORIATooltip TooltipReference;

		public void Init(SimGameState sim, FactionValue faction) {
			simState = sim;
			CurrentFaction = faction;
			CurrentFactionDef = simState.GetFactionDef(faction.Name);
			HasFactionDef = CurrentFactionDef != null;

			if(ReputationRatingWidget != null) {
				ReputationRatingWidget.InitData(CurrentFaction, simState, true);

			}

			RefreshWidget();
		}

		public void RefreshWidget() {
			bool RepGain = CurrentFaction.DoesGainReputation;

			if(ReputationRatingWidget != null) {
				ReputationRatingWidget.RefreshRepLevel();
			}

			// use fill images now instead of anchors so svg images can be
			// used and other, more descriptive components can be added later

			// if the faction doesn't gain reputation (a special case), we don't want to 
			// display anything, and we specifically want to use the Grey empty bars styling
			if(RepGain == false) {
				SetNoReputationOverlay(true);
				if(NegativeFill != null && PositiveFill != null) {
					NegativeFill.fillAmount = 0f;
					PositiveFill.fillAmount = 0f;
				}

			} else {
				SetNoReputationOverlay(false);
				float currRawRep = simState.GetRawReputation(CurrentFaction);
				int repLevel = (int)simState.GetReputation(currRawRep);

				if(NegativeFill != null && PositiveFill != null) {
					// Both fills are zeroed first, so at most one side is ever filled.
					NegativeFill.fillAmount = 0f;
					PositiveFill.fillAmount = 0f;

					// With MaxReputation 100, a raw value of -25 gives 0.25 on NegativeFill. A raw
					// value of 0 takes the negative branch with a fill of 0, leaving both sides
					// empty.
					float fillOffset = Mathf.Abs((currRawRep / simState.Constants.Story.MaxReputation));

					if(currRawRep > 0f) {
						PositiveFill.fillAmount = fillOffset;
					} else {
						NegativeFill.fillAmount = fillOffset;
					}
				}
			}
		}

		private void SetNoReputationOverlay(bool active) {
			if(NoReputationOverlay != null) {
				NoReputationOverlay.SetActive(active);
			}
		}
	}
}
