/*
 * Fills a money burn-rate bar: the text setters write the rate and remaining-time labels, and
 * SetBarSize sets the fill and slides the pip to the fill's end.
 */
using SVGImporter;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using TMPro;

namespace BattleTech.UI {
  public class SGRunwayBar : MonoBehaviour {
    [SerializeField] private LocalizableText cBillTotal;
    [SerializeField] private LocalizableText cBillTitle;
    [SerializeField] private LocalizableText burnRemainingField;
    [SerializeField] private SVGImage mainFill;
    [SerializeField] private SVGImage mainPip;

    public void SetBurnRateText(int moneyPerQtr) {
      cBillTotal.SetText("{0} / Mo", moneyPerQtr);
    }

    public void SetQtrsRemaining(int qtrsRemaining) {
      burnRemainingField.SetText("{0} Months burn remain", qtrsRemaining);
    }

    public void SetBarSize(float percentage) {
      // Input is clamped to 0..1, so 1.4 fills the bar fully. The pip then sits at the parent's
      // sizeDelta.x times the fill, for example 50 on a 200-wide bar at 0.25.
      percentage = System.Math.Max(0f, percentage);
      percentage = System.Math.Min(percentage, 1f);

      mainFill.fillAmount = percentage;

      RectTransform mainPipRT = mainPip.transform as RectTransform;
      RectTransform mainBarRT = mainPipRT.parent as RectTransform;
      mainPipRT.anchoredPosition = new Vector2(mainBarRT.sizeDelta.x * mainFill.fillAmount, mainPipRT.anchoredPosition.y);
    }
  }
}
