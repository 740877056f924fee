/*
 * Shows the opponent's handle and heraldry in a network session when the module enters the
 * hierarchy. It uses the first remote player in the active session and looks up heraldry by that
 * player's slot. If there is no remote player, the module returns itself to the pool. OnPooled
 * clears the heraldry sprite so a reused instance does not keep the previous image.
 */
using System.Linq;
using BattleTech.Common.Models;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {

  [UIModule.PrefabNameAttr("uixPrfPanl_opforBreadCrumb")]
  public class CombatHUDOpforBreadcrumb : UIModule {

    [SerializeField]
    private LocalizableText _profileName;
    [SerializeField]
    private Image _heraldry;

    public override void OnAddedToHierarchy() {
      base.OnAddedToHierarchy();
      NetworkPlayerInfo oppNetPlayer = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.RemotePlayers.
        FirstOrDefault();
      if (oppNetPlayer != null) {
        if (this._profileName != null) {
          this._profileName.SetText(oppNetPlayer.Handle);
        }
        if (this._heraldry != null) {
          string heraldryDefId = HeraldryDef.HeraldryDefIdForPlayerSlot(oppNetPlayer.PlayerSlot);
          HeraldryDef.SetHeraldryImage(this.uiManager.dataManager, heraldryDefId, this._heraldry);
        }
      } else {
        this.Pool();
      }
    }

    public override void OnPooled() {
      base.OnPooled();
      this._heraldry.sprite = null;
    }
  }

}
