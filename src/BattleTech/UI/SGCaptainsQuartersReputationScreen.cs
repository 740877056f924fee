using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Captain's quarters reputation screen: one reputation widget per faction shown at the start
    /// of the current mode (story or career); unused widgets are hidden.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_captainsQuartersReputation-Screen")]
    public class SGCaptainsQuartersReputationScreen : UIModule
    {
        [SerializeField]
        private SGFactionReputationWidget[] factionWidgets;

        private SimGameState simState;

        public void Init(SimGameState sim)
        {
            this.simState = sim;
        }

        /// <summary>
        /// A widget's own changes (forming or breaking an alliance) refresh the whole screen.
        /// </summary>
        public void RefreshWidgets()
        {
            if (this.simState == null || this.factionWidgets == null)
            {
                return;
            }
            List<FactionValue> factions = FactionEnumeration.GetStartingDisplayFactionList(this.simState.IsCareerMode());
            for (int i = 0; i < this.factionWidgets.Length; i++)
            {
                bool used = i < factions.Count;
                this.factionWidgets[i].gameObject.SetActive(used);
                if (used)
                {
                    this.factionWidgets[i].Init(this.simState, factions[i], this.RefreshWidgets, false);
                }
            }
        }

        public void OnCloseClicked()
        {
            this.Visible = false;
        }

        public override bool HandleEscapeKeypress()
        {
            this.OnCloseClicked();
            return true;
        }
    }
}
