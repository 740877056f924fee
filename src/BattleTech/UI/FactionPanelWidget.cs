/*
 * Shows a faction's name, icon and reputation icon along with its reputation change from a
 * mission. A positive or negative bar fills in proportion to that change. InitData must run before
 * FillInFaction, which reads the stored faction.
 */
using ZENVORIA.Logging;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZENVORIA.Extensions;

namespace BattleTech.UI {
    public class FactionPanelWidget : MonoBehaviour {
        private FactionDef faction;

        [SerializeField]
        private Image FactionIcon;

        [SerializeField]
        private TMProWrapper.LocalizableText FactionNameText;

        [SerializeField]
        private TMProWrapper.LocalizableText FactionScoreText;

        [SerializeField]
        private SVGImporter.SVGImage PositiveBar;

        [SerializeField]
        private SVGImporter.SVGImage NegativeBar;

        [SerializeField]
        private SGReputationRatingIcon RepIconWidget;

        public void InitData(FactionDef theFaction, Contract theContract, SimGameState theSimState) {
            this.faction = theFaction;
            this.RepIconWidget.InitData(theFaction.FactionValue, theSimState, true);
        }

        public void FillInFaction(int scoreChange) {
            this.FactionNameText.SetText(this.faction.Name);
            this.FactionIcon.sprite = this.faction.GetSprite();
            this.FactionScoreText.SetText(scoreChange.ToString());

            // A change of 20 fills a bar completely, and larger values clamp to 1. Example: +5
            // fills the positive bar to 0.25, and -30 fills the negative bar to 1. A change of
            // zero takes the negative branch and leaves both bars empty.
            float scorePerc = (float)scoreChange / 20;

            if (scoreChange > 0) {
                this.PositiveBar.fillAmount = Mathf.Clamp(scorePerc, 0, 1);
                this.NegativeBar.fillAmount = 0;
            } else {
                scoreChange *= -1;
                scorePerc = (float)scoreChange / 20;
                this.NegativeBar.fillAmount = Mathf.Clamp(scorePerc, 0, 1);
                this.PositiveBar.fillAmount = 0;
            }

            this.RepIconWidget.RefreshRepLevel();
        }

        private void OnDestroy() {
            // Drops the sprite reference when the widget is destroyed.
            this.FactionIcon.sprite = null;
        }
    }
}
