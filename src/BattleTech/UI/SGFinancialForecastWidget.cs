/*
 * Shows the company's finances against a chosen spending level: days to the next report, the level
 * name, the spending labelled per month, and a row of pips, one per whole multiple of spending
 * that current funds cover. RefreshData counts the pips and then picks one of three colour
 * schemes. It uses red when funds are below spending, gold at or under the warning threshold from
 * the finance constants, and white otherwise. InitData must be called first; until then
 * RefreshData does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using SVGImporter;
using TMPro;
using UnityEngine.UI;
using BattleTech.Data;
using DG.Tweening;

namespace BattleTech.UI {
	public class SGFinancialForecastWidget : MonoBehaviour {
		private SimGameState simState;

		[SerializeField] private BattleTech.UI.TMProWrapper.LocalizableText DaysTilReportText;

		[SerializeField] private UIColorRefTracker ReportBGColor;
		[SerializeField] private UIColorRefTracker UnderlineColor;
		[SerializeField] private BattleTech.UI.TMProWrapper.LocalizableText CurrSpendingStyleText;
		[SerializeField] private UIColorRefTracker FinancialTextColor;
		[SerializeField] private BattleTech.UI.TMProWrapper.LocalizableText CurrSpendingValueText;
		[SerializeField] private UIColorRefTracker SpendingValueColor;

		[SerializeField] private List<Image> PipFills;
		[SerializeField] private List<UIColorRefTracker> PipColors;
		[SerializeField] private List<DOTweenAnimation> PipsToFlash = new List<DOTweenAnimation>();

		[SerializeField] private Image BankrupcyIncomingOverlay;

		public void InitData(SimGameState theSimState) {
			simState = theSimState;
		}

		public void RefreshData(EconomyScale expenditureLevel) {
			if(simState == null) {
				return;
			}

			int funds = simState.Funds;
			int spending = simState.GetExpenditures(expenditureLevel);
			// Integer division drops partial cover: 1,000,000 funds at 300,000 spending gives 3,
			// so pips 0 to 2 show and the rest are hidden.
			int fundsRatio = funds/spending;
			int daysTillNextReport = simState.DayRemainingInQuarter;

			DaysTilReportText.SetText(string.Format("{0}", daysTillNextReport));

			CurrSpendingStyleText.SetText("Finances: {0}", new object[] { expenditureLevel });
			CurrSpendingValueText.SetText("{0} / mo", new object[] { SimGameState.GetCBillString(spending) });

			int i = 0;
			for(i = 0; i < PipFills.Count; i++) {
				if(i >= fundsRatio) {
					PipFills[i].gameObject.SetActive(false);
					continue;
				}
				PipFills[i].gameObject.SetActive(true);
			}

			//now set the colors based on the funds ratio
			if(funds < spending) {
				SetBankruptcyColors(fundsRatio);
				return;
			}

			if(fundsRatio <= simState.Constants.Finances.QuartersYouCanAffordWithoutTriggeringWarning) {
				SetWarningColors(fundsRatio);
				return;
			}

			SetAllGoodColors(fundsRatio);
			
		}

		/// <summary>
		/// Colours only pips below numMonths, the ones RefreshData left visible, so PipColors needs
		/// an entry for each of those indices; it also starts the flash tweens and hides the
		/// overlay.
		/// </summary>
		public void SetWarningColors(int numMonths) {
			int i = 0;
			for(i = 0; i < PipFills.Count; i++) {
				if(i >= numMonths) {
					continue;
				}
				PipColors[i].SetUIColor(UIColor.Gold);
			}

			PipsToFlash.ForEach((tween => {
				tween.DOPlay();
			}));

			UnderlineColor.SetUIColor(UIColor.Gold);
			ReportBGColor.SetUIColor(UIColor.Gold);
			SpendingValueColor.SetUIColor(UIColor.Gold);
			FinancialTextColor.SetUIColor(UIColor.Gold);

			BankrupcyIncomingOverlay.gameObject.SetActive(false);
		}

		/// <summary>
		/// Same as SetWarningColors but in red, and the bankruptcy overlay is shown.
		/// </summary>
		public void SetBankruptcyColors(int numMonths) {
			int i = 0;
			for(i = 0; i < PipFills.Count; i++) {
				if(i >= numMonths) {
					continue;
				}
				PipColors[i].SetUIColor(UIColor.Red);
			}

			PipsToFlash.ForEach((tween => {
				tween.DOPlay();
			}));

			UnderlineColor.SetUIColor(UIColor.Red);
			ReportBGColor.SetUIColor(UIColor.Red);
			SpendingValueColor.SetUIColor(UIColor.Red);
			FinancialTextColor.SetUIColor(UIColor.Red);

			BankrupcyIncomingOverlay.gameObject.SetActive(true);
		}

		/// <summary>
		/// White scheme: pauses the flash tweens that the other two schemes start, and hides the
		/// overlay.
		/// </summary>
		public void SetAllGoodColors(int numMonths) {
			int i = 0;
			for(i = 0; i < PipFills.Count; i++) {
				if(i >= numMonths) {
					continue;
				}
				PipColors[i].SetUIColor(UIColor.White);
			}

			PipsToFlash.ForEach((tween => {
				tween.DOPause();
			}));

			UnderlineColor.SetUIColor(UIColor.White);
			ReportBGColor.SetUIColor(UIColor.White);
			SpendingValueColor.SetUIColor(UIColor.White);
			FinancialTextColor.SetUIColor(UIColor.White);

			BankrupcyIncomingOverlay.gameObject.SetActive(false);
		}


	}
}
