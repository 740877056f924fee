/*
 * Drives the barracks screen: it hands itself to a roster list and a pilot detail panel, fills the
 * roster asynchronously from a list of pilots, and routes slot clicks and button presses between
 * the two. Init passes this widget to both children, and Initialize then gives them the game
 * state. Opening a roster clears the list, dims the UI root with a fader and shows a loading
 * marker until the roster's completion callback fires. Closing first goes through
 * ValidateModifiedPilot, so edits in the detail panel trigger a confirm popup before both panels
 * are torn down and the barracks room is notified.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.UI;
using Localize;



namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_Barracks-Screen")]
    public class SGBarracksWidget : UIModule
    {
        [SerializeField] SGBarracksRosterList rosterList;
        [SerializeField] SGBarracksMWDetailPanel mechWarriorDetails;
        [SerializeField] HBSDOTweenButton backBtn;
        [SerializeField] GameObject loadingNotification;
        /// <summary>
        /// Last pilot passed to OnPilotSelected, and null until then. The Close and Customize
        /// button paths read it.
        /// </summary>
        Pilot selectedPilot;
        /// <summary>
        /// Set by Initialize. Close and Reset dereference it, so Initialize must run before either
        /// of them.
        /// </summary>
        SimGameState simState;

        public override void Init()
        {
            base.Init();
            rosterList.SetBarracks(this);
            mechWarriorDetails.SetBarracks(this);
        }


        public void Initialize(SimGameState state)
        {
            simState = state;
            mechWarriorDetails.Initialize(state);
            
            rosterList.SetSimState(simState);
        }


        public void OnPilotSelected(Pilot p)
        {
            selectedPilot = p;
            mechWarriorDetails.SetPilot(selectedPilot);
        }

        /// <summary>
        /// The detail panel closes and the roster empties before the room is told the menu closed.
        /// The UI root fader is then reset and the widget hidden.
        /// </summary>
        public void Close()
        {
            mechWarriorDetails.Close();
            rosterList.Clear();
            simState.RoomManager.BarracksRoom.OnMenuClosed();

            UIManager.Instance.ResetFader(UIManagerRootType.UIRoot);
            this.Visible = false;
        }

        /// <summary>
        /// The selectedPilot parameter hides the field of the same name. It only chooses which slot
        /// to select once loading ends, and it does not set the field.
        /// </summary>
        public void OpenBarracks(List<Pilot> pilotRoster, Pilot selectedPilot = null)
        {
            rosterList.Clear();

            // A null or empty list closes the screen at once, so neither the fader nor the loading
            // marker is left showing.
            if (pilotRoster == null || pilotRoster.Count < 1)
            {
                Close();
                return;
            }

            UIManager.Instance.SetFaderColor(UIManager.Instance.UILookAndColorConstants.FadeToHalfBlack, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.UIRoot, true);

            loadingNotification.SetActive(true);

            // The detail panel stays hidden while the loading marker is up. The completion
            // callback below swaps the two back.
            mechWarriorDetails.gameObject.SetActive(false);

            rosterList.PopulateRosterAsync(pilotRoster, PilotClicked, () => {
                loadingNotification.SetActive(false);
                mechWarriorDetails.gameObject.SetActive(true);
                rosterList.SetRosterBerthText();

                // This runs inside the completion callback, after the roster has been populated,
                // so SelectSlot works on the finished list.
                if (selectedPilot != null)
                {
                    rosterList.SelectSlot(selectedPilot);
                }
            }, false);
        }


        public void PilotClicked(SGBarracksRosterSlot slot)
        {
            // This is compared before OnSlotSelected changes SelectedSlot. Clicking the slot that
            // is already selected still passes it to OnSlotSelected, but plays no voice line.
            bool newSlot = rosterList.SelectedSlot != slot;
           
            rosterList.OnSlotSelected(slot);

            if (newSlot)
            {
                mechWarriorDetails.PlayPilotChosenVO(slot.Pilot);
            }
        }

        /// <summary>
        /// Rebuilds the list with the commander first, followed by the simulation's roster, and
        /// reselects p once loading finishes.
        /// </summary>
        public void Reset(Pilot p)
        {
            List<Pilot> pilots = new List<Pilot>();
            pilots.Add(simState.Commander);
            pilots.AddRange(simState.PilotRoster);

            rosterList.Clear();
            OpenBarracks(pilots, p);
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);

            // Without edits the screen closes immediately. With edits, only the popup's Confirm
            // button closes it.
            if (button == "Close")
            { 
                ValidateModifiedPilot(selectedPilot, Close);
                return;
            }

            if (button == "Customize")
            {
                CustomizePilot(selectedPilot);
                return;
            }
        }

        void CustomizePilot(Pilot selectedPilot)
        {

            mechWarriorDetails.CustomizePilot();
        }


        public bool IsCurPilotModified()
        {
            return mechWarriorDetails.IsCurPilotModified();
        }

        /// <summary>
        /// If the detail panel reports no changes, confirmAction runs synchronously. Otherwise a
        /// popup offers Cancel (cancelAction, which may be null) and Confirm. p is only read in the
        /// popup branch, for its callsign.
        /// </summary>
        public void ValidateModifiedPilot(Pilot p, Action confirmAction, Action cancelAction = null)
        {
            bool isModified = IsCurPilotModified();
            if (!isModified)
            {
                confirmAction();
                return;
            }

            var build = GenericPopupBuilder.Create("Cancel Changes?", Strings.T("You have unmodified changes to {0}. Are you sure you want to leave this page?", p.Callsign));
            build.AddButton("Cancel", cancelAction);
            build.AddButton("Confirm", confirmAction);
            build.AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill);
            build.Render();
        }

        /// <summary>
        /// Escape behaves like the Close button, including the unsaved-changes check, and always
        /// reports the key as handled.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("Close");
            return true;
        }
    }
}
