/*
 * Fills a buffered loop scroll view of servers by binding each EnhancedNetworkGameInfo entry to a
 * ServerListViewItem row through the row's SetData.
 */
using BattleTech.Network;
using BattleTech.Serialization;
using ZENVORIA;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BattleTech.UI {
  public class ServerListView : ZENVORIABufferedLoopScrollRect<ServerListViewItem, EnhancedNetworkGameInfo> {
    protected override void SetData(ServerListViewItem component, EnhancedNetworkGameInfo item) {
      component.SetData(item);
    }
  }
}
