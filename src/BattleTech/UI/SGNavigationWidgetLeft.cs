/*
 * Drives the simulation's left-hand navigation panel. Init hands the sim state to the location
 * list, ship map, finance forecast, morale bar and both tech displays, and UpdateData refreshes
 * them together. Button clicks switch the sim's room and record which navigation button is active,
 * while room changes coming from elsewhere are passed on to the location list. Init must run
 * first, since most methods read the stored sim state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfPanl_SIM_leftHUD-Widget")]
  public class SGNavigationWidgetLeft : UIModule {
    private SimGameState simState;
    private SGNavigationButton activeButton;
    public SGNavigationButton ActiveButton { get { return this.activeButton; } }

    [SerializeField] private SGNavigationList locationList;
    [SerializeField] private SGShipMap shipMap;
    [SerializeField] private SGFinancialForecastWidget financialForecast;
    [SerializeField] private SGMoraleBar theMoraleBar;
    [SerializeField] private SGMedTechPointsDisplay theMedTechs;
    [SerializeField] private SGMechTechPointsDisplay theMechTechs;

    public void Init(SimGameState simGame, SGRoomManager theManager) {
      base.Init();

      this.activeButton = null;
      if (this.locationList != null) {
        // Gives the list a back-reference to this widget; this step is skipped when no list is
        // assigned.
        this.locationList.navParent = this;
      }

      this.simState = simGame;
      this.shipMap.SetSimState(this.simState);

      this.financialForecast.InitData(this.simState);
      // The forecast's data is initialized first and then drawn for the current expenditure level.
      this.financialForecast.RefreshData(this.simState.ExpenditureLevel);

      this.theMoraleBar.Init(this.simState);
      this.theMedTechs.InitData(this.simState);
      this.theMechTechs.InitData(this.simState);
    }

    public void UpdateData() {
      UpdateMoraleBar();
      UpdateFinancialWidget();
      this.locationList.RefreshButtonStates(this.simState);
      this.theMechTechs.Refresh();
      this.theMedTechs.Refresh();
    }

    public void UpdateFinancialWidget() {
      financialForecast.RefreshData(this.simState.ExpenditureLevel);
    }

    public void UpdateMoraleBar() {
      theMoraleBar.ShowCurrentMorale();
    }

    public void ShipLocationChanged(DropshipLocation roomName) {
      shipMap.SetActiveRoom(roomName);
    }

    public bool SetQueuedUIActivationID(DropshipMenuType menuType, DropshipLocation location) {
      return this.simState.RoomManager.SetQueuedUIActivationID(menuType, location, false);
    }

    /// <summary>
    /// A null click is ignored. Clicking the already-active button re-applies its room only when
    /// RoomManager.CanDropshipMenuBeQueued accepts the queued activation ID for that room. Clicking
    /// a different button switches the room and makes that button active.
    /// </summary>
    public void OnButtonClick(SGNavigationButton button) {
      if (button == null || button == activeButton) {
        if (button != null && button == activeButton && simState.RoomManager.CanDropshipMenuBeQueued(simState.RoomManager.QueuedUIActivationID, button.ID)) {
          simState.SetSimRoomState(button.ID);
        }
        return;
      }

      simState.SetSimRoomState(button.ID);
      activeButton = button;
    }

    public void RoomChangedCheckButton(DropshipLocation newRoom) {
      // When there is no active button yet, or it already matches the new room, there is nothing
      // to update.
      if (activeButton == null || activeButton.ID == newRoom) {
        return;
      }

      this.locationList.SetButtonActiveByRoom(newRoom);
    }

    public void CollapseSet(bool isCollapsed) {
      this.locationList.CollapseSet(isCollapsed);
    }

    /// <summary>
    /// Sets the room and the active button directly, without OnButtonClick's same-button check.
    /// </summary>
    public void ArgoButtonFlyoutChangeRoom(DropshipLocation newRoom, SGNavigationButton argoButton) {
      this.simState.SetSimRoomState(newRoom);
      this.activeButton = argoButton;
    }

    public void ForceShipRoomChangeOfRoom(DropshipLocation newRoom) {
      if (this.locationList != null) {
        this.locationList.ForceShipRoomChangeOfRoom(newRoom);
      }
    }
  }
}
