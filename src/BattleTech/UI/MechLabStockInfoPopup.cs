/*
 * Modal popup that shows the stock configuration of the mech being edited. SetData checks its
 * input, darkens the popup layer behind the popup and starts a load of a MechDef whose id is
 * derived from the chassis id. StockMechDefLoaded fills the info widget and the description when
 * the load completes. OnDoneClicked runs from the done button, Enter or Escape; it resets the
 * fader, invokes OnClose once and returns the popup to the pool.
 */
using BattleTech.UI.TMProWrapper;
using System;
using UnityEngine;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_ML_stockconfigModalPopup")]
    public class MechLabStockInfoPopup : UIModule
    {
        [SerializeField]
        private MechBayMechInfoWidget mechInfoWidget;
        [SerializeField]
        private LocalizableText descriptionText;
        private MechDef baseMechDef;
        private Data.DataManager dataManager;
        private string stockMechDefId;
        private MechDef stockMechDef;
        public Action OnClose;

        public void SetData(MechDef mechDef, Data.DataManager dataManager)
        {
            // With missing data the popup closes itself at once instead of showing empty content.
            if (mechDef == null || dataManager == null) {
                Debug.LogError("MechLab Stock Info Popup had null data");
                this.OnDoneClicked();
                return;
            }

            this.baseMechDef = mechDef;
            this.dataManager = dataManager;

            this.uiManager.FaderController.SetFaderColor(
                this.uiManager.UILookAndColorConstants.PopupOnPopupBackfill, 
                UIManagerFader.FadePosition.FadeInBack, 
                UIManagerRootType.PopupRoot, 
                true);

            LoadStockMech();
        }

        public void SetOnClose(Action p)
        {
            this.OnClose = p;
        }

        private void LoadStockMech()
        {
            // Replace acts on every occurrence, so "chassisdef_abc" becomes "mechdef_abc".
            stockMechDefId = baseMechDef.ChassisID.Replace("chassisdef", "mechdef");
            // The request is built from uiManager's data manager, not from the one passed to
            // SetData.
            Data.LoadRequest dataRequest = this.uiManager.dataManager.CreateLoadRequest(null, false);
            dataRequest.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, 
                stockMechDefId, 
                new System.Action<string, MechDef>(this.StockMechDefLoaded), 
                false);
            dataRequest.ProcessRequests(10u);
        }

        private void StockMechDefLoaded(string id, MechDef def)
        {
            this.stockMechDef = def;
            this.mechInfoWidget.SetData(this.stockMechDef, this.dataManager);
            descriptionText.SetText(stockMechDef.Description.Details, new object[0]);
        }
        
        public void OnDoneClicked() {
            this.uiManager.FaderController.ResetFader(UIManagerRootType.PopupRoot);
            // OnClose is cleared after it is invoked, so a second close path cannot call it again.
            if (OnClose != null) {
                OnClose();
                OnClose = null;
            }

            Pool(false);
        }

        public override bool HandleEnterKeypress()
        {
            this.OnDoneClicked();
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            this.OnDoneClicked();
            return true;
        }
    }
}
