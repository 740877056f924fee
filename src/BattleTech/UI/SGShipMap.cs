/*
 * Draws a deck map of the player's current dropship, showing that ship's background with one room
 * highlighted. There are two separate image sets, one for the Argo and one for the Leopard. Start
 * hides every image. SetSimState has to supply the sim state before SetActiveRoom is called,
 * because SetActiveRoom reads the current dropship type from it to choose a set. For the Argo and
 * Leopard it hides the other ship's set and switches the chosen ship's highlights so that the
 * requested room's image is the one left on.
 */
using Localize;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGShipMap : MonoBehaviour
    {
        /// <summary>
        /// Assigned only by SetSimState and read only for CurDropship; if SetActiveRoom runs while
        /// this is still unassigned, the access throws a NullReferenceException.
        /// </summary>
        private SimGameState simState;

        /// <summary>
        /// The Argo set is one background plus seven room overlays, and each is shown or hidden by
        /// activating its GameObject rather than the Image component.
        /// </summary>
        [SerializeField] private Image ArgoBackgroundImage;
        [SerializeField] private Image ArgoShipRoomHighlight;
        [SerializeField] private Image ArgoNavigationHighlight;
        [SerializeField] private Image ArgoCommandCenterHiglight;
        [SerializeField] private Image ArgoMechBayHighlight;
        [SerializeField] private Image ArgoBarracksHighlight;
        [SerializeField] private Image ArgoCaptainsQuartersHighlight;
        [SerializeField] private Image ArgoEngineeringHighlight;

        /// <summary>
        /// The Leopard set has a background plus six overlays and no engineering image, so an
        /// ENGINEERING request for the Leopard reaches the default branch of its switch.
        /// </summary>
        [SerializeField] private Image LeopardBackgroundImage;
        [SerializeField] private Image LeopardRoomHighlight;
        [SerializeField] private Image LeopardNavigationHighlight;
        [SerializeField] private Image LeopardCommandCenterHiglight;
        [SerializeField] private Image LeopardMechBayHighlight;
        [SerializeField] private Image LeopardBarracksHighlight;
        [SerializeField] private Image LeopardCaptainsQuartersHighlight;

        /// <summary>
        /// Every image in both sets starts hidden, so the map stays blank until the first
        /// SetActiveRoom call turns on a background and a highlight.
        /// </summary>
        private void Start()
        {
            ArgoBackgroundImage.gameObject.SetActive(false);
            ArgoShipRoomHighlight.gameObject.SetActive(false);
            ArgoNavigationHighlight.gameObject.SetActive(false);
            ArgoCommandCenterHiglight.gameObject.SetActive(false);
            ArgoMechBayHighlight.gameObject.SetActive(false);
            ArgoBarracksHighlight.gameObject.SetActive(false);
            ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
            ArgoEngineeringHighlight.gameObject.SetActive(false);

            LeopardBackgroundImage.gameObject.SetActive(false);
            LeopardRoomHighlight.gameObject.SetActive(false);
            LeopardNavigationHighlight.gameObject.SetActive(false);
            LeopardCommandCenterHiglight.gameObject.SetActive(false);
            LeopardMechBayHighlight.gameObject.SetActive(false);
            LeopardBarracksHighlight.gameObject.SetActive(false);
            LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the sim state whose CurDropship later decides which image set SetActiveRoom
        /// drives; this must be called before that method.
        /// </summary>
        public void SetSimState(SimGameState simGame)
        {
            this.simState = simGame;
        }

        /// <summary>
        /// Chooses the image set from simState.CurDropship and then switches on the requested
        /// location. If the dropship type is neither Argo nor Leopard, neither branch runs and
        /// every image keeps its current state.
        /// </summary>
        public void SetActiveRoom(DropshipLocation roomName)
        {
            // Hides the whole Leopard set first, so a change of dropship between calls leaves none
            // of the other ship's images behind the Argo map.
            if (simState.CurDropship == DropshipType.Argo)
            {
                LeopardBackgroundImage.gameObject.SetActive(false);
                LeopardRoomHighlight.gameObject.SetActive(false);
                LeopardNavigationHighlight.gameObject.SetActive(false);
                LeopardCommandCenterHiglight.gameObject.SetActive(false);
                LeopardMechBayHighlight.gameObject.SetActive(false);
                LeopardBarracksHighlight.gameObject.SetActive(false);
                LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                // Each case writes all eight Argo images explicitly, so the result does not depend
                // on which room was shown before. For example, going from MECH_BAY to BARRACKS
                // turns the mech bay overlay off and the barracks overlay on.
                switch (roomName)
                {
                    // These four locations share one overlay, so SHIP, CONFERENCE, HIRING and SHOP
                    // all light ArgoShipRoomHighlight and give the same map.
                    case DropshipLocation.SHIP:
                    case DropshipLocation.CONFERENCE:
                    case DropshipLocation.HIRING:
                    case DropshipLocation.SHOP:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(true);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the navigation overlay; the other six overlays are cleared.
                    case DropshipLocation.NAVIGATION:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoNavigationHighlight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // The command center uses the ArgoCommandCenterHiglight field, spelled as
                    // declared.
                    case DropshipLocation.CMD_CENTER:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoCommandCenterHiglight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the mech bay overlay; the other six overlays are cleared.
                    case DropshipLocation.MECH_BAY:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoMechBayHighlight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the barracks overlay; the other six overlays are cleared.
                    case DropshipLocation.BARRACKS:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoBarracksHighlight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the captain's quarters overlay; the other six overlays are
                    // cleared.
                    case DropshipLocation.CPT_QUARTER:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        break;
                    // Engineering has an overlay in the Argo set only, so this case has no match
                    // in the Leopard switch.
                    case DropshipLocation.ENGINEERING:
                        ArgoBackgroundImage.gameObject.SetActive(true);
                        ArgoEngineeringHighlight.gameObject.SetActive(true);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // NONE also turns off the background, which leaves the Argo map fully blank
                    // instead of showing the ship with nothing highlighted.
                    case DropshipLocation.NONE:
                        ArgoBackgroundImage.gameObject.SetActive(false);
                        ArgoShipRoomHighlight.gameObject.SetActive(false);
                        ArgoEngineeringHighlight.gameObject.SetActive(false);
                        ArgoNavigationHighlight.gameObject.SetActive(false);
                        ArgoCommandCenterHiglight.gameObject.SetActive(false);
                        ArgoMechBayHighlight.gameObject.SetActive(false);
                        ArgoBarracksHighlight.gameObject.SetActive(false);
                        ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Any other location shows a popup naming the value and leaves the Argo images
                    // as they were, although the Leopard set has already been hidden above.
                    default:
                        GenericPopupBuilder.Create("ERROR", "Unknown ship Location Name: " + roomName).Render();
                        break;
                }
            }
            else if (simState.CurDropship == DropshipType.Leopard)
            {
                // Mirrors the Argo branch by hiding all eight Argo images before the Leopard set
                // is drawn.
                ArgoBackgroundImage.gameObject.SetActive(false);
                ArgoShipRoomHighlight.gameObject.SetActive(false);
                ArgoNavigationHighlight.gameObject.SetActive(false);
                ArgoCommandCenterHiglight.gameObject.SetActive(false);
                ArgoMechBayHighlight.gameObject.SetActive(false);
                ArgoBarracksHighlight.gameObject.SetActive(false);
                ArgoCaptainsQuartersHighlight.gameObject.SetActive(false);
                ArgoEngineeringHighlight.gameObject.SetActive(false);

                // The background is switched on before the switch runs. NONE turns it back off,
                // and the default branch (which ENGINEERING reaches here) leaves it on with the
                // previous highlights unchanged.
                LeopardBackgroundImage.gameObject.SetActive(true);
                switch (roomName)
                {
                    // The same four locations share LeopardRoomHighlight here, just as they share
                    // ArgoShipRoomHighlight in the Argo set.
                    case DropshipLocation.SHIP:
                    case DropshipLocation.CONFERENCE:
                    case DropshipLocation.HIRING:
                    case DropshipLocation.SHOP:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(true);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the navigation overlay; the other five Leopard overlays are
                    // cleared.
                    case DropshipLocation.NAVIGATION:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(true);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // The command center uses the LeopardCommandCenterHiglight field, spelled as
                    // declared.
                    case DropshipLocation.CMD_CENTER:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(true);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the mech bay overlay; the other five Leopard overlays are
                    // cleared.
                    case DropshipLocation.MECH_BAY:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(true);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the barracks overlay; the other five Leopard overlays are
                    // cleared.
                    case DropshipLocation.BARRACKS:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(true);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Background plus the captain's quarters overlay; the other five Leopard
                    // overlays are cleared.
                    case DropshipLocation.CPT_QUARTER:
                        LeopardBackgroundImage.gameObject.SetActive(true);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(true);
                        break;
                    // Hides the background that was switched on above, so NONE leaves the Leopard
                    // map blank.
                    case DropshipLocation.NONE:
                        LeopardBackgroundImage.gameObject.SetActive(false);
                        LeopardRoomHighlight.gameObject.SetActive(false);
                        LeopardNavigationHighlight.gameObject.SetActive(false);
                        LeopardCommandCenterHiglight.gameObject.SetActive(false);
                        LeopardMechBayHighlight.gameObject.SetActive(false);
                        LeopardBarracksHighlight.gameObject.SetActive(false);
                        LeopardCaptainsQuartersHighlight.gameObject.SetActive(false);
                        break;
                    // Unmatched locations, including ENGINEERING, show the same error popup as the
                    // Argo branch.
                    default:
                        GenericPopupBuilder.Create("ERROR", "Unknown ship Location Name: " + roomName).Render();
                        break;
                }
            }
        }
    }
}
