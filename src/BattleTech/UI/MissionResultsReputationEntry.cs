/*
 * Shows one faction's reputation change after a mission as a name, the change as a number, a
 * colour and one of three direction icons.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using SVGImporter;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MR_ReputationEntry")]
    public class MissionResultsReputationEntry : MonoBehaviour
    {
        [SerializeField] private LocalizableText factionName;
        [SerializeField] private SVGImage factionIcon;
        [SerializeField] private LocalizableText reputationValue;
        [SerializeField] private UIColorRefTracker reputationColor;

        [SerializeField] private GameObject repUpIcon;
        [SerializeField] private GameObject repDownIcon;
        [SerializeField] private GameObject repNeutralIcon;

        /// <summary>
        /// All three icons are switched off first, so a reused entry shows only one. The sign then
        /// chooses: green with the up icon for a gain, red with the down icon for a loss, white
        /// with the neutral icon for zero. A change of -5 shows "-5" in red with the down icon.
        /// </summary>
        public void Init(string employerName, int repChange)
        {
            factionName.SetText(employerName);
            reputationValue.SetText(repChange.ToString());

            repUpIcon.SetActive(false);
            repDownIcon.SetActive(false);
            repNeutralIcon.SetActive(false);

            if (repChange > 0)
            {
                reputationColor.SetUIColor(UIColor.Green);
                repUpIcon.SetActive(true);
            }
            else if (repChange < 0)
            {
                reputationColor.SetUIColor(UIColor.Red);
                repDownIcon.SetActive(true);
            }
            else
            {
                reputationColor.SetUIColor(UIColor.White);
                repNeutralIcon.SetActive(true);
            }
        }
    }
}
