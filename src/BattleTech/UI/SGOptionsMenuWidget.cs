/*
 * Toggles the simulation options popup from a HUD button. The first toggle pauses time when a
 * simulation with a room manager exists, then opens the menu through UIManager and marks the
 * button selected. A pooled-action callback resets the button and clears the menu reference, and
 * that reference being non-null is what counts as the menu being up.
 */
using UnityEngine;

namespace BattleTech.UI {
  [UIModule.PrefabNameAttr("uixPrfPanl_SIM_gameMenu-Widget")]
  public class SGOptionsMenuWidget : UIModule {
    [SerializeField] private HBSDOTweenToggle widgetButton;

    private SimGameOptionsMenu optionsMenu;
    private SimGameState simState;

    public override void OnAddedToHierarchy() {
      base.OnAddedToHierarchy();
      this.simState = UnityGameInstance.BattleTechGame.Simulation;
    }

    public override void ReceiveButtonPress(string button) {
      base.ReceiveButtonPress(button);
      if (button == "Settings") {
        this.ToggleOptionsMenu();
      }
    }

    public bool optionsMenuUp {
      get {
        return this.@optionsMenu != null;
      }
    }

    public override bool HandleEscapeKeypress() {
      // Escape is not consumed here.
      return false;
    }

    public void ToggleOptionsMenu() {
      // While the menu is up this does nothing; otherwise an options menu already in the scene is
      // pooled instead of a new one being opened.
      if (!optionsMenuUp) {
        optionsMenu = UnityEngine.Object.FindObjectOfType<SimGameOptionsMenu>();

        if (!(bool)optionsMenu) {
          if (ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation != null && ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.RoomManager != null) {
            ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation.SetTimeMoving(false, true);
          }

          ShowOptionsMenu();
        } else {
          HideOptionsMenu();
        }
      }
    }

    public void ShowOptionsMenu() {
      // Nothing opens while the interrupt queue is open.
      if (this.simState.InterruptQueueOpen) {
        return;
      }

      if (this.simState.RoomManager != null) {
        // An active shop is cleared before the menu opens.
        if (this.simState.RoomManager.ShopRoom.roomActive) {
          this.simState.RoomManager.ShopRoom.ClearShopProperly();
        }
      }

      optionsMenu = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SimGameOptionsMenu>(string.Empty);
      OnOptionsMenuVisible();
    }

    private void HideOptionsMenu() {
      optionsMenu.Pool(false);
      OnOptionsMenuPooled();
    }

    private void OnOptionsMenuVisible() {
      widgetButton.SetState(ButtonState.Selected, false);
      optionsMenu.AddOnPooledAction(OnOptionsMenuPooled);
    }

    private void OnOptionsMenuPooled() {
      widgetButton.SetState(ButtonState.Enabled, false);
      optionsMenu = null;
    }
  }
}
