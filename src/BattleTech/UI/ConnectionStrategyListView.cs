/*
 * Lists connection strategies, giving each row its strategy, whether the controller reports it
 * active, and the controller itself.
 */
using UIWidgets;
using UnityEngine.Events;

namespace BattleTech.UI {
  public class ConnectionStrategyListView : ListViewCustom<ConnectionStrategyListViewItem, Network.Client.IConnectionStrategy> {
    public Network.Client.ConnectionController Controller { get; set; }

    /// <summary>
    /// Controller must be assigned before any row is bound, because IsStrategyActive is called on
    /// it here.
    /// </summary>
    protected override void SetData(ConnectionStrategyListViewItem component, Network.Client.IConnectionStrategy item) {
      component.SetData(item, Controller.IsStrategyActive(item));
      component.Controller = Controller;
    }
  }
}
