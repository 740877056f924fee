/*
 * Drives an obsolete navigation status panel showing the current star system, the travel state and
 * the days left, plus a destination card with a travel button. Init stores the sim state,
 * subscribes three message handlers and hides the panel; OnPooled unsubscribes those handlers, so
 * Init must run before pooling. Room changes hide the panel and clear the planned path, and a
 * finished camera transition shows it again only in the navigation room. OnPlanetClick fills the
 * destination card, and the travel button opens a confirmation popup whose Accept sets the new
 * path.
 */
using Localize;
using UnityEngine;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI;
using System.Collections.Generic;
using System;

namespace BattleTech
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_NavStatus")]
    [Obsolete("No longer used. Please use SGNavigationScreen")]
    public class SGStarmapStatusWidget : UIModule
    {
        [SerializeField]
        private GameObject curLocationWidget;
        [SerializeField]
        private GameObject locationParent;
        [SerializeField]
        private LocalizableText locationHeader;
        [SerializeField]
        private LocalizableText locationName;
        [SerializeField]
        private GameObject daysRemainingParent;
        [SerializeField]
        private LocalizableText daysRemainingHeader;
        [SerializeField]
        private LocalizableText daysRemainingName;

        [SerializeField]
        private List<UIColorRefTracker> orbitColorRefs;
        [SerializeField]
        private List<UIColorRefTracker> jumpShipColorRefs;
        [SerializeField]
        private List<UIColorRefTracker> inTransitColorRefs;

        [SerializeField]
        private UIColorRefTracker leftArrow;
        [SerializeField]
        private UIColorRefTracker rightArrow;

        [SerializeField]
        private GameObject destinationWidget;
        [SerializeField]
        private LocalizableText travelToText;
        [SerializeField]
        private HBSDOTweenButton travelButton;
        [SerializeField]
        private LocalizableText planetName;
        [SerializeField]
        private LocalizableText costToTravelHeader;
        [SerializeField]
        private LocalizableText costToTravelValue;
        [SerializeField]
        private LocalizableText timeToTravelHeader;
        [SerializeField]
        private LocalizableText timeToTravelValue;
        [SerializeField]
        private LocalizableText affiliationHeader;
        [SerializeField]
        private LocalizableText affiliationValue;

        [SerializeField]
        private GameObject notificationGroup;
        [SerializeField]
        private LocalizableText currentObjectiveHeader;
        [SerializeField]
        private LocalizableText currentObjectiveValue;

        /// <summary>
        /// Set only in Init; OnPooled, SetActive(true) and every handler dereference it, so none of
        /// them may run before Init.
        /// </summary>
        private SimGameState Sim;

        /// <summary>
        /// Remembers the last SetNotification request, so SetActive(true) can bring the
        /// notification group back after the panel was hidden.
        /// </summary>
        private bool notificationsActive;

        public void Init(SimGameState simGame, SGRoomController_Navigation myNavRoom)
        {
            Sim = simGame;

            notificationGroup.SetActive(false);
            this.notificationsActive = false;

            Sim.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimRoomStateChanged, new ReceiveMessageCenterMessage(OnSimRoomStateChange));
            Sim.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(OnSimRoomCameraStateChange));
            Sim.MessageCenter.AddSubscriber(MessageCenterMessageType.OnSimStarSystemChanged, new ReceiveMessageCenterMessage(OnSimStarSystemChanged));

            // Hiding also hides the destination card; with false, SetActive never reads Sim.
            this.SetActive(false);
        }

        public override void OnPooled()
        {
            Sim.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimRoomStateChanged, new ReceiveMessageCenterMessage(OnSimRoomStateChange));
            Sim.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimGameCameraChangeComplete, new ReceiveMessageCenterMessage(OnSimRoomCameraStateChange));
            Sim.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnSimStarSystemChanged, new ReceiveMessageCenterMessage(OnSimStarSystemChanged));

            base.OnPooled();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            // Read before the button name is checked, so Sim.Starmap.CurSelected must be set
            // whenever any button press arrives.
            StarSystemDef def = Sim.Starmap.CurSelected.System.Def;

            // Lower-casing makes the match ignore case, so "TravelButton" also opens the popup.
            if (button.ToLower() == "travelbutton")
            {
                string title = Strings.T("Confirm Travel");
                string extraText = "";

                if (Sim.ActiveTravelContract != null)
                {
                    // If a path is also active, the next block appends its warning to this one.
                    extraText = Strings.T("WARNING: Breaking route to {0} will result in a breach of current contract.  \n", Sim.Starmap.Destination.System.Def.Description.Name);
                }

                if (Sim.Starmap.ActivePath != null)
                {
                    extraText += Strings.T("WARNING: Currently enroute to {0}. \n", Sim.Starmap.Destination.System.Def.Description.Name);
                }

                // The {1:n0} format prints the cost with group separators and no decimals, e.g.
                // 125000 as "125,000" under an English culture.
                extraText += Strings.T("Travel to {0} will cost {1:n0} C-Bills and take {2} days. ", def.Description.Name, Sim.Starmap.ProjectedTravelCost, Sim.Starmap.ProjectedTravelTime);

                // The break-orbit line is added only while still in the system; at a jump point or
                // in transit it is left out.
                if (Sim.TravelState == SimGameTravelStatus.IN_SYSTEM)
                {
                    extraText += Strings.T("Confirm this course to break orbit and begin travel to a jump ship.");
                }

                extraText += Strings.T("\n\nChange course?");

                // Accept runs OnAcceptPath; Cancel passes no callback.
                GenericPopupBuilder popup =
                    GenericPopupBuilder.Create(title, extraText)
                    .AddButton("Accept", OnAcceptPath, true, null)
                    .AddButton("Cancel", null, true, null);

                popup.Render();
            }
        }
        
        private void OnAcceptPath()
        {
            // The contract's breadcrumb is cancelled before the new path replaces the route,
            // matching the breach warning shown in the popup.
            if (Sim.ActiveTravelContract != null)
            {
                Sim.OnBreadcrumbCancelledByUser();
            }

            Sim.Starmap.SetActivePath();
            // After the path is set, the view returns to the ship room.
            Sim.SetSimRoomState(DropshipLocation.SHIP);
        }

        private void OnSimRoomStateChange(MessageCenterMessage message)
        {
            // The as cast yields null for any other message type, and the next line would then
            // throw.
            SimGameRoomChangedMessage roomMessage = message as SimGameRoomChangedMessage;
            this.OnSimRoomStateChange(roomMessage.simGameRoomeState);
        }

        private void OnSimRoomCameraStateChange(MessageCenterMessage message)
        {
            SimGameCameraTransitionCompleteMessage cameraMessage = message as SimGameCameraTransitionCompleteMessage;
            this.OnSimRoomCameraStateChange(cameraMessage.cameraPosition);
        }

        private void OnSimStarSystemChanged(MessageCenterMessage message)
        {
            SimStarSystemChangedMessage systemMessage = message as SimStarSystemChangedMessage;
            this.OnSimStarSystemChange(systemMessage.newLocation, systemMessage.oldLocation);
        }

        public void OnSimRoomStateChange(DropshipLocation state)
        {
            // Every room change hides the panel, whichever room is entered; a later
            // camera-complete message decides whether it comes back.
            this.SetActive(false);

            Sim.Starmap.Screen.ClearPlannedPath();
        }

        public void OnSimRoomCameraStateChange(int cameraPosition)
        {
            // Position 2 in the NAVIGATION room shows the panel; position 2 in another room, or
            // any other position, hides it.
            this.SetActive(cameraPosition == 2 && Sim.CurRoomState == DropshipLocation.NAVIGATION);
        }

        public void OnSimStarSystemChange(StarSystem newSystem, StarSystem oldSystem)
        {
        }

        public void OnPlanetClick(StarSystem targetSystem, int travelTime, int travelCost)
        {
            int funds = Sim.Funds;

            // Funds equal to the cost still enable travel: 500 funds with cost 500 enables, cost
            // 501 disables.
            travelButton.SetState(funds < travelCost ? ButtonState.Disabled : ButtonState.Enabled, true);

            this.planetName.SetText(targetSystem.Def.Description.Name);
            this.costToTravelValue.SetText(travelCost.ToString());
            this.timeToTravelValue.SetText(travelTime.ToString());
            this.affiliationValue.SetText(targetSystem.Def.OwnerValue.Name);
            // Formats from planetName's current text, so it must come after the name is set above.
            this.travelToText.SetText("Travel to {0}", this.planetName.text);

            // SetActive always hides this card again, so any later room or camera update closes it
            // until the next planet click.
            this.destinationWidget.SetActive(true);
        }

        public void SetActive(bool isActive)
        {
            curLocationWidget.SetActive(isActive);
            destinationWidget.SetActive(false);

            if (isActive)
            {
                locationName.SetText(Sim.CurSystem.Def.Description.Name);

                SimGameTravelStatus travelState = Sim.TravelState;

                // Days remaining show only while moving toward or away from a jump point.
                if (travelState == SimGameTravelStatus.TRANSIT_TO_JUMP || travelState == SimGameTravelStatus.TRANSIT_FROM_JUMP)
                {
                    daysRemainingParent.SetActive(true);
                    daysRemainingName.SetText(Sim.TravelTime.ToString());
                }
                else
                {
                    daysRemainingParent.SetActive(false);
                }

                // Each group is set gold or white on every call, e.g. TRANSIT_TO_JUMP turns the
                // in-transit group and the right arrow gold and everything else white.
                this.SetPanelActive(this.orbitColorRefs, travelState == SimGameTravelStatus.IN_SYSTEM);
                this.SetPanelActive(this.jumpShipColorRefs, this.AtJumpPoint(travelState));
                this.SetPanelActive(this.inTransitColorRefs, travelState == SimGameTravelStatus.TRANSIT_FROM_JUMP || travelState == SimGameTravelStatus.TRANSIT_TO_JUMP);

                this.SetPanelActive(this.leftArrow, travelState == SimGameTravelStatus.TRANSIT_FROM_JUMP);
                this.SetPanelActive(this.rightArrow, travelState == SimGameTravelStatus.TRANSIT_TO_JUMP);

                // Restores the remembered notification state, since the group was hidden while the
                // panel was off.
                this.notificationGroup.SetActive(this.notificationsActive);
            }
        }

        private bool AtJumpPoint(SimGameTravelStatus status)
        {
            // Both waiting at the jump point and warming engines light the jump-ship group.
            return status == SimGameTravelStatus.AT_JUMP_POINT || status == SimGameTravelStatus.WARMING_ENGINES;
        }

        private void SetPanelActive(List<UIColorRefTracker> colorRefs, bool active)
        {
            for (int i = 0; i < colorRefs.Count; i++)
            {
                this.SetPanelActive(colorRefs[i], active);
            }
        }

        private void SetPanelActive(UIColorRefTracker colorRef, bool active)
        {
            // Setting an explicit colour in both branches overwrites whatever a previous travel
            // state left.
            if (active)
            {
                colorRef.SetUIColor(UIColor.Gold);
            }
            else
            {
                colorRef.SetUIColor(UIColor.White);
            }
        }

        public void OnEnabledTweenStart()
        {
            // Vector2.one converts to a Vector3 with z of 0 when assigned to localScale.
            travelButton.transform.localScale = Vector2.one;
        }

        public void SetNotification(bool isActive, string text = "", string starSystemID = "")
        {
            this.notificationsActive = isActive;
            // The flag is stored even while the panel is hidden, but the group appears only when
            // the current-location widget is active.
            this.notificationGroup.SetActive(isActive && this.curLocationWidget.activeSelf);
            if (!isActive)
            {
                return;
            }
            // The text goes through Strings.T for localisation and is set only when activating;
            // deactivating leaves the old text in the hidden group.
            this.currentObjectiveValue.SetText(Strings.T(text), Array.Empty<object>());
        }
    }
}
