/*
 * Fills the mission outcome header with a win or loss label, the contract name, the map name and
 * the short description. Init runs the base module setup and stores the contract that FillInData
 * reads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_AA_MisionOutcome-Widget")]
    public class AAR_MissionOutcomeWidget : UIModule
    {
        [SerializeField]
        private LocalizableText MissionOutcome;
        [SerializeField]
        private LocalizableText MissionTitle;
        [SerializeField]
        private LocalizableText MissionPlanet;

        [SerializeField]
        private Image Portrait;

        [SerializeField]
        private LocalizableText MissionDescription;

        private Contract contract;

        public void Init(Contract theContract)
        {
            base.Init();

            this.contract = theContract;
        }

        public void FillInData()
        {
            // Only MissionResult.Victory shows "MATCH WON"; every other result shows "MATCH LOST".
            if (contract.TheMissionResult == MissionResult.Victory)
            {
                MissionOutcome.SetText("MATCH WON");
            } else
            {
                MissionOutcome.SetText("MATCH LOST");
            }

            MissionTitle.SetText(contract.Name);
            // The planet field shows the contract's mapName.
            MissionPlanet.SetText(contract.mapName);
            MissionDescription.SetText(contract.ShortDescription);
        }
    }
}
