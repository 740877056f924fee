/*
 * Runs hiring for the current system. InitData must come first: it gives the sim to the roster
 * list and detail panel and connects the hire button. AddPeople wraps each available PilotDef in a
 * new Pilot with a fresh sim UID, fills the roster asynchronously and selects the first slot when
 * done. Selections come back through OnPilotSelected, which updates the detail panel and hire
 * button. A successful hire rebuilds the whole list from the system's current pilots.
 */
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Hiring hall: the MechWarriors for hire in the current system on one side, the selected
    /// one's details, hiring cost and hire button on the other.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_HiringHall-Screen")]
    public class SG_HiringHall_Screen : UIModule
    {
        [SerializeField] SGBarracksRosterList rosterList;
        [SerializeField] SGBarracksMWDetailPanel mechWarriorDetails;
        [SerializeField] HBSDOTweenButton hireButton;
        [SerializeField] LocalizableText hireCostText;
        [SerializeField] GameObject loadingNotification;

        SimGameState simState;
        Pilot selectedPilot;

        public void InitData(SimGameState sim)
        {
            simState = sim;
            rosterList.SetSimState(sim);
            rosterList.SetHiringHall(this);
            mechWarriorDetails.Initialize(sim);
            // Removing old listeners first keeps repeated InitData calls from stacking handlers,
            // which would run several hires per click.
            hireButton.OnClicked.RemoveAllListeners();
            hireButton.OnClicked.AddListener(OnHireClicked);
        }

        /// <summary>
        /// Fills the list with the current system's pilots for hire; the first is selected once
        /// the list is built.
        /// </summary>
        public void AddPeople()
        {
            rosterList.Clear();
            // Clearing the selection before the refresh disables the button and blanks the cost
            // while the list rebuilds.
            selectedPilot = null;
            RefreshHireButton();
            List<Pilot> forHire = new List<Pilot>();
            if (simState.CurSystem != null && simState.CurSystem.AvailablePilots != null)
            {
                foreach (PilotDef def in simState.CurSystem.AvailablePilots)
                {
                    // Every call creates new Pilot objects and new UIDs, so a rebuild never reuses
                    // pilots from the previous list.
                    forHire.Add(new Pilot(def, simState.GenerateSimGameUID(), true));
                }
            }
            if (forHire.Count == 0)
            {
                // With no one for hire, the details panel is hidden and nothing is selected.
                mechWarriorDetails.gameObject.SetActive(false);
                return;
            }
            SetLoading(true);
            // Slots report selection through the roster's own handler. The completion callback
            // hides the loading marker and selects the first slot, which reaches OnPilotSelected.
            rosterList.PopulateRosterAsync(forHire, rosterList.OnSlotSelected, () =>
            {
                SetLoading(false);
                mechWarriorDetails.gameObject.SetActive(true);
                rosterList.SelectFirstSlot();
            }, true);
        }

        void SetLoading(bool isLoading)
        {
            if (loadingNotification != null)
            {
                loadingNotification.SetActive(isLoading);
            }
        }

        public void OnPilotSelected(Pilot p)
        {
            selectedPilot = p;
            mechWarriorDetails.SetPilot(p);
            RefreshHireButton();
        }

        /// <summary>
        /// Hiring needs a free berth and enough funds for the pilot's cost.
        /// </summary>
        void RefreshHireButton()
        {
            // With no selection the cost is 0 and the cost text is blanked.
            int cost = selectedPilot != null ? simState.GetMechWarriorHiringCost(selectedPilot.pilotDef) : 0;
            if (hireCostText != null)
            {
                hireCostText.SetText(selectedPilot != null ? SimGameState.GetCBillString(cost) : "");
            }
            if (hireButton != null)
            {
                // Funds equal to the cost are enough. Example: with 10 berths and 10 pilots on the
                // roster, the button stays disabled even with enough funds.
                bool canHire = selectedPilot != null && simState.Funds >= cost && simState.PilotRoster.Count < simState.GetMaxMechWarriors();
                hireButton.SetState(canHire ? ButtonState.Enabled : ButtonState.Disabled, false);
            }
        }

        public void OnHireClicked()
        {
            if (selectedPilot == null)
            {
                return;
            }
            int cost = simState.GetMechWarriorHiringCost(selectedPilot.pilotDef);
            // Funds are checked again here, not only through the button state. If HirePilot
            // returns false, the list is left as it is.
            if (simState.Funds < cost || !simState.HirePilot(selectedPilot.pilotDef))
            {
                return;
            }
            AddPeople();
        }

        public override void OnPooled()
        {
            rosterList.Clear();
            selectedPilot = null;
            base.OnPooled();
        }
    }
}
