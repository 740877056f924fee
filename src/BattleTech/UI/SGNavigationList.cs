/*
 * Holds the seven dropship room navigation buttons and connects them to one shared radio set and
 * to the SGNavigationWidgetLeft parent. Start sets each button up with its label, icon and the
 * current sim state, but only when navParent is assigned; RefreshButtonStates afterwards pushes
 * the current dropship type to every button. Button clicks go to the parent first and then mark
 * the button selected in the radio set. A room change from elsewhere selects the button mapped to
 * that room, and the Argo button's flyouts route room changes back through this list to the
 * parent.
 */
using UnityEngine;

namespace BattleTech.UI {
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_navButtonList-Widget")]
    public class SGNavigationList : UIModule {
        [SerializeField]
        private SGNavigationButton argoButton;
        [SerializeField]
        private SGNavigationButton navigationButton;
        [SerializeField]
        private SGNavigationButton cmdCenterButton;
        [SerializeField]
        private SGNavigationButton mechBayButton;
        [SerializeField]
        private SGNavigationButton barracksButton;
        [SerializeField]
        private SGNavigationButton captainQuartersButton;
        [SerializeField]
        private SGNavigationButton engineeringButton;

        /// <summary>
        /// Start skips all button setup when this is null, and the click, flyout and room-change
        /// paths all dereference it.
        /// </summary>
        public SGNavigationWidgetLeft navParent;

        /// <summary>
        /// Passed to every button in SetupElement; selecting one button through it is what makes
        /// this list act as a radio group.
        /// </summary>
        [SerializeField]
        private ZENVORIARadioSet radioSet;

        private void Start() {
            if (navParent != null) {
                // One sim state reference is fetched here and handed to all seven buttons, which
                // keep it for their flyout checks.
                SimGameState simGameState = UnityGameInstance.BattleTechGame.Simulation;

                argoButton.SetupElement(this,
                                        radioSet,
                                        "Argo",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomArgoIcon,
                                        simGameState);

                navigationButton.SetupElement(this,
                                        radioSet,
                                        "Navigation",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomNavigationIcon,
                                        simGameState);

                cmdCenterButton.SetupElement(this,
                                        radioSet,
                                        "CMD Center",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomCommandCenterIcon,
                                        simGameState);

                mechBayButton.SetupElement(this,
                                        radioSet,
                                        "Mech Bay",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomMechBayIcon,
                                        simGameState);

                barracksButton.SetupElement(this,
                                        radioSet,
                                        "Barracks",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomBarracksIcon,
                                        simGameState);

                captainQuartersButton.SetupElement(this,
                                        radioSet,
                                        "Cpt Quarters",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomCaptainsQuartersIcon,
                                        simGameState);

                engineeringButton.SetupElement(this,
                                        radioSet,
                                        "Engineering",
                                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomEngineeringIcon,
                                        simGameState);
            }
        }

        /// <summary>
        /// Does nothing for a null state. Each button decides on its own whether it is shown for
        /// CurDropship. Buttons read the sim state they were given in Start, so this should run
        /// after Start has set them up.
        /// </summary>
        public void RefreshButtonStates(SimGameState simState) {
            if (simState != null) {
                argoButton.SetStateAccordingToSimDropship(simState.CurDropship);
                navigationButton.SetStateAccordingToSimDropship(simState.CurDropship);
                cmdCenterButton.SetStateAccordingToSimDropship(simState.CurDropship);
                mechBayButton.SetStateAccordingToSimDropship(simState.CurDropship);
                barracksButton.SetStateAccordingToSimDropship(simState.CurDropship);
                captainQuartersButton.SetStateAccordingToSimDropship(simState.CurDropship);
                engineeringButton.SetStateAccordingToSimDropship(simState.CurDropship);
            }
        }

        /// <summary>
        /// The parent is notified before the radio set marks the clicked button as selected.
        /// </summary>
        public void OnButtonClick(SGNavigationButton button) {
            navParent.OnButtonClick(button);
            radioSet.OnRadioButtonSelected(button, false);
        }

        /// <summary>
        /// Rooms with no mapped button return null, and the radio selection is then left unchanged.
        /// </summary>
        public void SetButtonActiveByRoom(DropshipLocation newRoom) {
            SGNavigationButton button = GetButtonForLocation(newRoom);
            if (button != null) {
                radioSet.OnRadioButtonSelected(button, false);
            }
        }

        /// <summary>
        /// SHIP, HIRING and SHOP all map to the Argo button, since the Argo button's flyouts open
        /// hiring and shop; any unlisted location returns null.
        /// </summary>
        private SGNavigationButton GetButtonForLocation(DropshipLocation location) {
            switch (location) {
                case DropshipLocation.SHIP:
                case DropshipLocation.HIRING:
                case DropshipLocation.SHOP:
                    return argoButton;
                case DropshipLocation.CMD_CENTER:
                    return cmdCenterButton;
                case DropshipLocation.BARRACKS:
                    return barracksButton;
                case DropshipLocation.MECH_BAY:
                    return mechBayButton;
                case DropshipLocation.NAVIGATION:
                    return navigationButton;
                case DropshipLocation.ENGINEERING:
                    return engineeringButton;
                case DropshipLocation.CPT_QUARTER:
                    return captainQuartersButton;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Forwards the same flag to all seven buttons, each of which sets its flyout container's
        /// raycast target to it.
        /// </summary>
        public void CollapseSet(bool isCollapsed) {
            argoButton.CollapseSet(isCollapsed);
            navigationButton.CollapseSet(isCollapsed);
            cmdCenterButton.CollapseSet(isCollapsed);
            mechBayButton.CollapseSet(isCollapsed);
            barracksButton.CollapseSet(isCollapsed);
            captainQuartersButton.CollapseSet(isCollapsed);
            engineeringButton.CollapseSet(isCollapsed);
        }

        /// <summary>
        /// Passes the Argo button along with the room so the parent receives the button that owns
        /// those flyouts; nothing happens when it is unassigned.
        /// </summary>
        public void ArgoButtonFlyoutChangeRoom(DropshipLocation newRoom) {
            if (argoButton != null) {
                navParent.ArgoButtonFlyoutChangeRoom(newRoom, argoButton);
            }
        }

        /// <summary>
        /// Goes through the same Argo flyout path as a flyout click, so the Argo button must be
        /// assigned for the change to reach the parent.
        /// </summary>
        public void ForceShipRoomChangeOfRoom(DropshipLocation newRoom) {
            ArgoButtonFlyoutChangeRoom(newRoom);
        }
    }
}
