/*
 * Runs the barracks room, which hosts the mechwarrior roster screen and the memorial wall screen.
 * InitWidgets fetches both modules and hides them. Their Initialize call with the sim state is put
 * off until first use and guarded by two flags. NullWidgets pools the modules and resets the
 * flags, so the next use initializes them again. Entering the room opens whichever screen the room
 * manager has queued; otherwise it marks the room as visited when on the Argo.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI {
    public class SGRoomController_Barracks : SGRoomControllerBase {
        private SGBarracksWidget barrackWidget;
        /// <summary>
        /// Set once barrackWidget.Initialize has run, and reset by NullWidgets together with the
        /// widget reference.
        /// </summary>
        private bool barracksInitialized = false;
        private SGMemorialWallWidget memorialWidget;
        private bool memorialInitialized = false;

        public override void InitWidgets() {
            barrackWidget = UIManager.Instance.GetOrCreateUIModule<SGBarracksWidget>("");
            barrackWidget.Visible = false;

            memorialWidget = UIManager.Instance.GetOrCreateUIModule<SGMemorialWallWidget>("");
            memorialWidget.Visible = false;
        }

        public override void NullWidgets() {
            barrackWidget.Pool(false);
            barrackWidget = null;
            barracksInitialized = false;

            memorialWidget.Pool(false);
            memorialWidget = null;
            memorialInitialized = false;

            roomActive = false;
        }

        public override void RefreshData() {

        }

        public override bool EnterRoom() {
            // The statistic has to exist before GetValue reads it in the default branch.
            if (!simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_Barracks")) {
                simState.CompanyStats.AddStatistic("COMPANY_HasVisitedRoom_Barracks", false);
            }

            // A queued menu opens straight away and the method returns true. Any other value
            // returns false.
            switch (roomManager.QueuedUIActivationID) {
                case DropshipMenuType.Mechwarrior:
                    CreateMWPersonnelPicker();
                    roomActive = true;
                    curMenuType = DropshipMenuType.Mechwarrior;
                    return true;
                case DropshipMenuType.MemorialWall:
                    ShowMemorialWall();
                    roomActive = true;
                    curMenuType = DropshipMenuType.MemorialWall;
                    return true;
                default:
                    PlayEnterVO();
                    // The visited flag is only set while on the Argo, and only if it is still
                    // false.
                    if (simState.CurDropship == DropshipType.Argo && !simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_Barracks")) {
                        simState.CompanyStats.Set("COMPANY_HasVisitedRoom_Barracks", true);
                    }
                    roomActive = true;
                    return false;
            }
        }

        public override void PlayEnterVO() {
        }

        public override void LeaveRoom(bool ignoreFader = false) {
            // Closes only the screens that are visible, then clears the current menu.
            if (barrackWidget.Visible) {
                barrackWidget.Close();
            }

            if (memorialWidget.Visible) {
                memorialWidget.Close();
            }

            curMenuType = DropshipMenuType.INVALID_UNSET;
            if (!ignoreFader) {
                UIManager.Instance.ResetFader(UIManagerRootType.UIRoot);
            }
            roomActive = false;
        }

        public override bool CanUseDiageticElements() {
            // Diegetic elements are blocked while the roster screen is open. The memorial wall's
            // visibility is not checked here.
            return !barrackWidget.Visible;
        }

        public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked) {
            switch (characterClicked) {
                case SimGameState.SimGameCharacterType.MECHWARRIORS: {
                    // Initialize runs once per widget lifetime, because NullWidgets is what resets
                    // this flag.
                    if(!barracksInitialized) {
                        barrackWidget.Initialize(this.simState);
                        barracksInitialized = true;
                    }
                    CreateMWPersonnelPicker();
                    break;
                }
                case SimGameState.SimGameCharacterType.MEMORIAL: {
                    if(!memorialInitialized) {
                        memorialWidget.Initialize(this.simState);
                        memorialInitialized = true;
                    }
                    ShowMemorialWall();
                    break;
                }
            }
        }

        public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic) {
            switch (diegetic) {
                case SimGameState.SimGameCharacterType.MECHWARRIORS:
                return true;
                case SimGameState.SimGameCharacterType.MEMORIAL:
                return true;
           }
           return false;
        }

        public override DropshipMenuType GetCurrentMenu() {
            return curMenuType;
        }

        /// <summary>
        /// Create the mechwarrior picker.
        /// </summary>
        public void CreateMWPersonnelPicker() {
            if(!barracksInitialized) {
                barrackWidget.Initialize(this.simState);
                barracksInitialized = true;
            }
            List<Pilot> allpilots = new List<Pilot>();
            // The commander is put first, ahead of the roster pilots.
            allpilots.Add(simState.Commander);
            allpilots.AddRange(simState.PilotRoster);
            barrackWidget.Visible = true;
            barrackWidget.OpenBarracks(allpilots);
        }

        public void ShowMemorialWall() {
            if (!memorialInitialized) {
                memorialWidget.Initialize(this.simState);
                memorialInitialized = true;
            }
            // The wall is started before it is made visible.
            memorialWidget.StartMemorialWall();
            memorialWidget.Visible = true;
        }
    }
}
