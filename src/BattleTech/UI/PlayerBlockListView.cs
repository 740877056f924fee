/*
 * Lists blocked players by binding each PlayerBlockModel to a row, and declares a serializable
 * UnityEvent type that carries a PlayerBlockModel.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BattleTech.Save;

namespace BattleTech.UI {
  public class PlayerBlockListView : ZENVORIAListViewCustom<PlayerBlockListViewItem, PlayerBlockModel> {
    protected override void SetData(PlayerBlockListViewItem component, PlayerBlockModel item) {
      // The row also gets this list view, not just its model.
      component.SetData(this, item);
    }
  }

  [Serializable]
  public class UnblockEvent : UnityEvent<PlayerBlockModel> { }
}
