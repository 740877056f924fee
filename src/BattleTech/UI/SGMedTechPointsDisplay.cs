/*
 * Shows the company's medical skill under a fixed "MEDICAL" label, coloring the number with the
 * change color that GetCompanyModifiedInt reports. InitData must supply a SimGameState first;
 * until then, Refresh does nothing.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGMedTechPointsDisplay : MonoBehaviour
    {
        // Text
        [SerializeField] private LocalizableText MedTechLabelText;
        [SerializeField] private LocalizableText NumMedTechText;

        private SimGameState simState;

        public void InitData(SimGameState State)
        {
            simState = State;
        }

        public void Refresh()
        {
            if (simState != null)
            {
                MedTechLabelText.SetText("MEDICAL");

                Color numChangeColor;
                // The out color is applied to the number text, so a modified value is drawn in a
                // different color from the plain one.
                int numMedSkill = simState.GetCompanyModifiedInt("MedTechSkill", out numChangeColor); 
                NumMedTechText.SetText("{0}", numMedSkill);
                NumMedTechText.color = numChangeColor;
            }
        }
    }
}
