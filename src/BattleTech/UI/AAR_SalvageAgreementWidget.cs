/*
 * Shows the salvage terms of a contract: the priority and total salvage counts as numbers, and the
 * contract salvage share as a slider position with the slider's end labels hidden. Init must run
 * before FillInData.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UIWidgets;

namespace BattleTech.UI
{
    public class AAR_SalvageAgreementWidget : MonoBehaviour
    {
        [SerializeField] LocalizableText SalvageAgreementTitleText;
        [SerializeField] LocalizableText PriorityNumberText;
        [SerializeField] LocalizableText TotalNumberText;
        [SerializeField] LocalizableText MinSliderText;
        [SerializeField] LocalizableText MaxSliderText;
        [SerializeField] AbsoluteValueSlider salvageSlider;

        Contract theContract;

        public void Init(Contract contract)
        {
            theContract = contract;
        }

        public void FillInData()
        {
            SalvageAgreementTitleText.SetText("SALVAGE AGREEMENT");
            int highNum = theContract.FinalPrioritySalvageCount;
            float salvagePercentage = theContract.PercentageContractSalvage;
            // The share scales the slider's upper limit and is then floored; for example, a limit
            // of 10 and a share of 0.25 give 2.5, shown as 2.
            salvageSlider.Value = Mathf.FloorToInt(salvageSlider.LimitMax * salvagePercentage);
            PriorityNumberText.SetText(highNum.ToString());
            TotalNumberText.SetText(theContract.FinalSalvageCount.ToString());


            MinSliderText.gameObject.SetActive(false);
            MaxSliderText.gameObject.SetActive(false);
        }


    }
}
