/*
 * Runs the captain's quarters room, which hosts the reputation screen, the quarterly status report
 * and the heraldry editor. InitWidgets fetches all three and hides them, and EnterRoom opens
 * whichever one the room manager has queued. CharacterClickedOn shows the chosen screen and
 * records it as the current menu. The report and reputation screens sit over a half-black fader,
 * while heraldry instead hides the other UI and moves the camera. Closing heraldry saves a changed
 * def, updates the header and camera colors once its resources load, and restores the UI and
 * camera.
 */
using UnityEngine;

namespace BattleTech.UI {
    public class SGRoomController_CptQuarters : SGRoomControllerBase {
        private SGCaptainsQuartersReputationScreen reputationScreen;
        private SGCaptainsQuartersStatusScreen quarterlyReport;
        private HeraldryCreatorPanel heraldryScreen;

        public override void InitWidgets() {
            // Init reputation screen
            reputationScreen = UIManager.Instance.GetOrCreateUIModule<SGCaptainsQuartersReputationScreen>("");
            reputationScreen.Init(simState);
            reputationScreen.Visible = false;

            quarterlyReport = UIManager.Instance.GetOrCreateUIModule<SGCaptainsQuartersStatusScreen>("");
            quarterlyReport.Init(simState);
            quarterlyReport.Visible = false;

            heraldryScreen = UIManager.Instance.GetOrCreateUIModule<HeraldryCreatorPanel>("");
            heraldryScreen.Visible = false;
        }

        public override void NullWidgets() {
            reputationScreen.Pool(false);
            reputationScreen = null;

            quarterlyReport.Pool(false);
            quarterlyReport = null;

            heraldryScreen.Pool(false);
            heraldryScreen = null;

            roomActive = false;
        }

        public override void RefreshData() {

        }

        public override bool EnterRoom() {
            // The statistic has to exist before GetValue reads it in the default branch.
            if (!simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_CptQuarters")) {
                simState.CompanyStats.AddStatistic("COMPANY_HasVisitedRoom_CptQuarters", false);
            }

            // Queued Breakdown, Reputation and CharCustomization menus map to the breakdown,
            // commander and heraldry clicks, and return true.
            switch (roomManager.QueuedUIActivationID) {
                case DropshipMenuType.Breakdown:
                    CharacterClickedOn(SimGameState.SimGameCharacterType.BREAKDOWN);
                    roomActive = true;
                    return true;
                case DropshipMenuType.Reputation:
                    CharacterClickedOn(SimGameState.SimGameCharacterType.COMMANDER);
                    roomActive = true;
                    return true;
                case DropshipMenuType.CharCustomization:
                    CharacterClickedOn(SimGameState.SimGameCharacterType.HERALDRY);
                    roomActive = true;
                    return true;
                default:
                    PlayEnterVO();
                    // The visited flag is only set while on the Argo, and only if it is still
                    // false.
                    if (simState.CurDropship == DropshipType.Argo && !simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_CptQuarters")) {
                        simState.CompanyStats.Set("COMPANY_HasVisitedRoom_CptQuarters", true);
                    }
                    roomActive = true;
                    return false;
            }
        }

        public override void PlayEnterVO() {
        }

        public override void LeaveRoom(bool ignoreFader = false) {
            // Hides all three screens no matter which one was open, and resets the fader unless
            // ignoreFader is set.
            reputationScreen.Visible = false;
            quarterlyReport.Visible = false;
            heraldryScreen.Visible = false;
            OnMenuClosed();
            roomActive = false;
            if (!ignoreFader) {
                UIManager.Instance.ResetFader(UIManagerRootType.UIRoot);
            }
        }

        public override bool CanUseDiageticElements() {
            // Diegetic elements are blocked while any of the three screens is visible.
            return !reputationScreen.Visible && !quarterlyReport.Visible && !heraldryScreen.Visible;
        }

        public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked) {
            // Only the report and reputation screens turn on the fader. Heraldry leaves it off.
            bool showFader = false;
            switch (characterClicked) {
                case SimGameState.SimGameCharacterType.BREAKDOWN:
                    quarterlyReport.SetScreenMode(SGCaptainsQuartersStatusScreen.ScreenMode.DefaultStatus);
                    // The status is refreshed at the current expenditure level before the report
                    // is shown.
                    quarterlyReport.RefreshData(simState.ExpenditureLevel, false);
                    quarterlyReport.Visible = true;
                    showFader = true;
                    curMenuType = DropshipMenuType.Breakdown;
                    break;
                case SimGameState.SimGameCharacterType.COMMANDER:
                    reputationScreen.RefreshWidgets();
                    reputationScreen.Visible = true;
                    showFader = true;
                    curMenuType = DropshipMenuType.Reputation;
                    break;
                case SimGameState.SimGameCharacterType.HERALDRY:
                    heraldryScreen.Visible = true;
                    curMenuType = DropshipMenuType.CharCustomization;
                    // OnHeraldryClosed is the editor's close callback and receives the edited def.
                    heraldryScreen.SetData(simState.DataManager, simState.Player1sMercUnitHeraldryDef, OnHeraldryClosed);
                    // Hides all UI except the options menu while the editor is open.
                    // OnHeraldryClosed restores it.
                    roomManager.SetAllUIButOptionsMenuWidgetVisibility(false);
                    simState.CameraController.TransitionCamera(SimGameState.SimGameCharacterType.HERALDRY, false);
                    break;
            }
            // Highlights are cleared after every click, including character types that have no
            // case here.
            SimGameCharacter.ClearAllHighlights();
            if (showFader) {
                UIManager instance = UIManager.Instance;
                instance.SetFaderColor(instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);
            }
        }

        public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic) {
            switch (diegetic) {
                case SimGameState.SimGameCharacterType.COMMANDER:
                return true;
                case SimGameState.SimGameCharacterType.HERALDRY:
                return true;
                case SimGameState.SimGameCharacterType.BREAKDOWN:
                return true;
            }
            return false;
        }

        public override DropshipMenuType GetCurrentMenu() {
            return curMenuType;
        }

        public void OnHeraldryClosed(HeraldryDef newHeraldryDef) {
			// A null def, or one equal to the current def, skips saving and the header updates.
			// The close steps below run either way.
			if (newHeraldryDef != null && newHeraldryDef != simState.Player1sMercUnitHeraldryDef) {
				simState.Player1sMercUnitHeraldryDef = newHeraldryDef;
                // The header name, crest and camera colors update only once the new def's
                // resources have loaded.
                simState.Player1sMercUnitHeraldryDef.RequestResources(simState.DataManager, () => {
                    roomManager.SetHeaderCompanyName(newHeraldryDef.Description.Name);
                    roomManager.SetHeaderCompanyCrest(newHeraldryDef.textureLogoID);
                    simState.CameraController.SetColors(newHeraldryDef);
                });
			}
            OnMenuClosed();

            heraldryScreen.Visible = false;
            UIManager.Instance.ResetFader(UIManagerRootType.UIRoot);
            roomManager.SetAllUIButOptionsMenuWidgetVisibility(true);
            simState.CameraController.TransitionCamera(CameraController.CameraSimState.SHIP, false, false);

            // Unloads assets that are no longer referenced, after the editor is hidden and the
            // camera has moved back to the ship.
            Resources.UnloadUnusedAssets();
		}

        public bool BreakdownActive() {
            // True while the quarterly report is shown.
            return quarterlyReport.Visible;
        }
    }
}
