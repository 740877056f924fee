/*
 * Conference room controller with no widgets and no diegetic elements. Entering only marks the
 * room active and returns true, and leaving or nulling the widgets marks it inactive.
 */
using UnityEngine;

namespace BattleTech.UI {
    public class SGRoomController_Conference : SGRoomControllerBase {
        public override bool EnterRoom() {
            roomActive = true;
            return true;
        }

        public override void PlayEnterVO() {
        }

        public override void InitWidgets() {
        }

        public override void LeaveRoom(bool ignoreFader = false) {
            roomActive = false;
        }

        public override bool CanUseDiageticElements() {
            // Diegetic interaction is always off in this room.
            return false;
        }

        public override void NullWidgets() {
            roomActive = false;
        }

        public override void RefreshData() {

        }

        public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked) {

        }

        public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic) {
            // No character belongs to this room.
            return false;
        }

        public override DropshipMenuType GetCurrentMenu() {
            return curMenuType;
        }
    }
}
