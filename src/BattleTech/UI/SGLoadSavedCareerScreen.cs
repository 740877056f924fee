/*
 * Lists career saves: the slots panel is linked to the instance list, and a no-saves popup appears
 * when list setup returns false.
 */
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_LoadCareer-Screen")]
    public class SGLoadSavedCareerScreen : SGLoadSavedGameScreen
    {
        protected override void InitPanels()
        {
            this.selectedInstanceSlotsPanel.SetInstancePanel(this.instancesPanel);
            if (!this.instancesPanel.InitializeList(this.saveStructure, this.selectedInstanceSlotsPanel, true))
            {
                this.ShowNoSavesFoundPopup();
            }
        }
    }
}
