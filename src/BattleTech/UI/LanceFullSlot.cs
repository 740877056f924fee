/*
 * Pairs one mech slot and one pilot slot into a single lance position, keeping the current MechDef
 * and PilotDef. Clicks from either child slot are forwarded to the owner's callbacks, with this
 * whole slot passed as the argument. Init stores LC and the callbacks before calling SetMech and
 * SetPilot, because those pass LC into the child slots' Init. initialized is true only while both
 * a mech and a pilot are set, and clearing the mech also clears the pilot.
 */
using ZENVORIA;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class LanceFullSlot : MonoBehaviour
    {
        [SerializeField]
        private LanceMechSlot mechSlot;
        [SerializeField]
        private LanceMechWarriorSlot mechwarriorSlot;
        [SerializeField]
        private GameObject selectedFrame;
        /// <summary>
        /// Recomputed by Init, SetMech and SetPilot; it is true exactly when both curMech and
        /// curPilot are non-null.
        /// </summary>
        public bool initialized;
        private bool mechSelected;
        private bool pilotSelected;
        private MechDef curMech;
        private PilotDef curPilot;
        private LanceConfigurator LC;
        private OnLanceSlotSelected onMechSelectedCB;
        private OnLanceSlotSelected onPilotSelectedCB;

        public MechDef Mech
        {
            get
            {
                return this.curMech;
            }
        }

        public PilotDef Pilot
        {
            get
            {
                return this.curPilot;
            }
        }

        /// <summary>
        /// mechCB and pilotCB are optional. Without them, clicks on the child slots are ignored.
        /// </summary>
        public void Init(MechDef mech, PilotDef pilot, LanceConfigurator LC, int availableCBills, bool mechSelected, bool pilotSelected, OnLanceSlotSelected mechCB = null, OnLanceSlotSelected pilotCB = null)
        {
            this.LC = LC;
            this.mechSelected = mechSelected;
            this.pilotSelected = pilotSelected;
            this.onMechSelectedCB = mechCB;
            this.onPilotSelectedCB = pilotCB;
            this.SetMech(mech, availableCBills);
            this.SetPilot(pilot);
            this.initialized = mech != null && pilot != null;
            this.SetMechSelected(mechSelected);
            this.SetPilotSelected(pilotSelected);
        }

        private void OnMechButtonClick()
        {
            if (this.onMechSelectedCB == null)
                return;
            this.onMechSelectedCB(this);
        }

        private void OnPilotButtonClick()
        {
            if (this.onPilotSelectedCB == null)
                return;
            this.onPilotSelectedCB(this);
        }

        public void SetMech(MechDef mech, int availableCBills)
        {
            this.curMech = mech;
            // Rebuilds the child mech slot with the given availableCBills and routes its selection
            // to OnMechSlotSelected.
            this.mechSlot.Init(this.curMech, this.LC, availableCBills, false, false, new OnMechSlotSelected(this.OnMechSlotSelected));
            // A null mech also empties the pilot slot, so after this call the slot never holds a
            // pilot without a mech.
            if (this.curMech == null)
                this.SetPilot(null);
            this.initialized = this.curMech != null && this.curPilot != null;
        }

        /// <summary>
        /// Returns 0 for an empty slot, otherwise the mech description's Cost.
        /// </summary>
        public int GetMechValue()
        {
            if (this.curMech == null)
                return 0;
            return this.curMech.Description.Cost;
        }

        public void SetPilot(PilotDef pilot)
        {
            this.curPilot = pilot;
            this.mechwarriorSlot.Init(this.curPilot, this.LC, false, false, new OnMechWarriorSlotSelected(this.OnMechWarriorSlotSelected));
            this.initialized = this.curMech != null && this.curPilot != null;
        }

        public void SetRandomLanceData(bool isRandom)
        {
            this.mechSlot.SetRandomOverlay(isRandom);
            this.mechwarriorSlot.SetRandomOverlay(isRandom);
        }

        /// <summary>
        /// Ignores which child slot fired and reports this full slot to the owner's mech callback
        /// instead.
        /// </summary>
        public void OnMechSlotSelected(LanceMechSlot mechSlot)
        {
            if (this.onMechSelectedCB == null)
                return;
            this.onMechSelectedCB(this);
        }

        /// <summary>
        /// Ignores which child slot fired and reports this full slot to the owner's pilot callback
        /// instead.
        /// </summary>
        public void OnMechWarriorSlotSelected(LanceMechWarriorSlot mechWarriorSlot)
        {
            if (this.onPilotSelectedCB == null)
                return;
            this.onPilotSelectedCB(this);
        }

        public void SetMechSelected(bool isSelected)
        {
            this.mechSelected = isSelected;
            this.mechSlot.SetMechSelected(this.mechSelected);
        }

        public void SetPilotSelected(bool isSelected)
        {
            this.pilotSelected = isSelected;
            this.mechwarriorSlot.SetPilotSelected(this.pilotSelected);
        }
    }
}
