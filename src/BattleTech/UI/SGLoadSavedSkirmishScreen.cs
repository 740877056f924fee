/*
 * Skirmish version of the load screen that fills the slot panel with skirmish saves, with no
 * campaign list.
 */
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using ZENVORIA;
using UnityEngine;
using static BattleTech.Save.SaveGameStructure.SaveGameSerializer;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_LoadSkirmish-Screen")]
    class SGLoadSavedSkirmishScreen : SGLoadSavedGameScreen
    {
        void Awake()
        {
            skirmish = true;
        }

        protected override void InitPanels()
        {
            // The base method returns early here because skirmish is true, so only the skirmish
            // fill below runs.
            base.InitPanels();
            selectedInstanceSlotsPanel.SetCompanyName("Skirmishes");
            if (!selectedInstanceSlotsPanel.LoadSkirmishSaves(saveStructure)) ShowNoSavesFoundPopup();
        }
    }
}
