/*
 * Builds a scrollable, sortable list of mech slots for choosing one mech, and reuses slot objects
 * from a pool. Init returns the previous slots to the pool and takes one slot per MechDef. It
 * marks the entry that matches the current choice and gives each slot a C-Bill budget for its cost
 * colour. It then builds one sort button per MechFilters value and orders the slots by cost. A
 * click on a slot comes back through OnMechSelected: a first click moves the highlight, and a
 * second click on the same slot fires the confirm callback. Sorting reorders curMechs, and
 * SortComplete turns that order into sibling order under the scroll parent.
 */
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{public class LanceMechSelectionList : MonoBehaviour
    {
        [SerializeField] LocalizableText header;
        [SerializeField] LocalizableText filterText;
        [SerializeField] LanceButtonGroup buttonGroup;
        [SerializeField] Transform scrollRectParent;
        [SerializeField] public MechDetails mechDetails;

        [SerializeField] GameObject mechSlotPrefab;
        /// <summary>
        /// Inactive slots kept for reuse. CreateMechSlot takes from the front and Clear appends to
        /// the back, so a slot moves between this list and curMechs.
        /// </summary>
        [SerializeField] List<LanceMechSlot> pooledMechs;
        /// <summary>
        /// The highlighted slot. It is null until Init finds a match or the user clicks a slot. It
        /// stays set after a confirming click, even though its frame is turned off then.
        /// </summary>
        private LanceMechSlot curMech;

        public LanceMechSlot Mech
        {
            get
            {
                return this.curMech;
            }
        }

        /// <summary>
        /// Active slots in their sorted order; SortComplete reads this order to arrange them on
        /// screen.
        /// </summary>
        List<LanceMechSlot> curMechs = new List<LanceMechSlot>();

        private LanceConfigurator LC;
        private Action onConfirmCB;
        private Action onCancelCB;
        private MechFilters currentSort;
        /// <summary>
        /// Display direction read by SortComplete. It stays false until the filter toggle reports
        /// otherwise, so by default the sorted list is laid out reversed.
        /// </summary>
        private bool isAscending;

        public void Init(LanceConfigurator LC, List<MechDef> mechList, MechDef selectedMech, int currentLanceValue, int maxCBills, Action onConfirm, Action onCancel)
        {
            this.LC = LC;
            this.onConfirmCB = onConfirm;
            this.onCancelCB = onCancel;
            this.Clear();
            this.curMech = null;

            // The mech being replaced frees its cost, so that cost is taken out of the lance value
            // before the budget is worked out. Example: maxCBills 20,000,000, a lance value of
            // 15,000,000 and a selected mech costing 5,000,000 give a lance value of 10,000,000
            // and an available budget of 10,000,000.
            if(selectedMech != null)
            {
                currentLanceValue -= selectedMech.Description.Cost;
            }

            // A negative result is not clamped; LanceMechSlot colours a cost red whenever it is
            // above this value.
            int availableCBills = maxCBills - currentLanceValue;
            
            foreach(var mech in mechList)
            {
                // Slots are appended to curMechs in mechList order, so curMechs follows mechList
                // until the cost sort in Initialize.
                LanceMechSlot mechSlot = this.CreateMechSlot();
                // inSelectionList true makes hovering show details; every slot starts as not a
                // favourite.
                mechSlot.Init(mech, LC, availableCBills, true, false, new OnMechSlotSelected(this.OnMechSelected));

                // && binds tighter than ||. A slot is selected when both it and selectedMech are
                // empty, or when their Description.Id values match.
                if(mechSlot.Mech == null && selectedMech == null || (mechSlot.Mech != null && selectedMech != null && mechSlot.Mech.Description.Id == selectedMech.Description.Id))
                {
                    mechSlot.SetMechSelected(true);
                    this.curMech = mechSlot;
                }
                else
                {
                    mechSlot.SetMechSelected(false);
                }
            }

            // Buttons and sorting are set up only after every slot exists, so the first cost sort
            // covers all entries.
            this.Initialize();
        }

        private void Initialize()
        {
            buttonGroup.SetClickCallback(this.OnFilterClick);
            buttonGroup.SetFilterToggleCallback(this.OnFilterButtonToggle);
            buttonGroup.Clear();
            // Only the first enum value, Name, gets isInitial true; every later button gets false.
            bool isInitial = true;

            foreach (var value in Enum.GetValues(typeof(MechFilters)))
            {
                LanceButton button = buttonGroup.CreateButton(value.ToString(), value, isInitial);
                isInitial = false;
            }
            buttonGroup.Refresh();
            buttonGroup.OnButtonClick();
            // Cost is the starting order, whichever button was flagged initial. SortComplete then
            // lays it out in the current direction.
            curMechs.Sort(Mech_SortBy_Cost);
            this.SortComplete();
        }
        public void Clear()
        {
            // Takes slots from the front until curMechs is empty. Each one is parented back under
            // scrollRectParent before it goes to the pool. An empty list does nothing.
            while (curMechs.Count > 0)
            {
                LanceMechSlot mechItem = curMechs[0];
                curMechs.RemoveAt(0);

                mechItem.gameObject.SetActive(false);
                mechItem.transform.SetParent(scrollRectParent);
                pooledMechs.Add(mechItem);
            }
        }

        private LanceMechSlot CreateMechSlot()
        {
            LanceMechSlot mechItem;
            // A pooled slot is already under scrollRectParent from Clear, so it only needs
            // reactivating. A new one is parented here, and its scale is reset to one after
            // parenting.
            if (pooledMechs.Count > 0)
            {
                mechItem = pooledMechs[0];
                pooledMechs.RemoveAt(0);
                mechItem.gameObject.SetActive(true);
            }
            else
            {
                mechItem = GameObject.Instantiate(mechSlotPrefab).GetComponent<LanceMechSlot>();
                mechItem.transform.SetParent(scrollRectParent);
                mechItem.transform.localScale = Vector3.one;
            }

            // put in the list
            curMechs.Add(mechItem);

            return mechItem;
        }

        /// <summary>
        /// Runs when a slot is clicked. A second click on the highlighted slot confirms: the
        /// confirm callback runs first, then the frame is cleared. curMech still refers to that
        /// slot, so Mech still returns it.
        /// </summary>
        private void OnMechSelected(LanceMechSlot mech)
        {
            // if the mech is already selected, it's accepted
            if (this.curMech != null && this.curMech == mech)
            {
                this.OnAccept();
                this.curMech.SetMechSelected(false);
                return;
            }            
            
            // otherwise change the selection
            if (this.curMech != null)
            {
                this.curMech.SetMechSelected(false);
            }

            this.curMech = mech;
            this.curMech.SetMechSelected(true);
        }

        private void OnAccept()
        {
            if(this.onConfirmCB != null)
            {
                this.onConfirmCB();
            }
        }

        /// <summary>
        /// Clears only the highlight frame; curMech keeps its value while the cancel callback runs.
        /// </summary>
        private void OnCancel()
        {
            if (this.curMech != null)
            {
                this.curMech.SetMechSelected(false);
            }

            if (this.onCancelCB != null)
            {
                this.onCancelCB();
            }
        }

        public void Show(bool shouldShow)
        {
            this.gameObject.SetActive(shouldShow);
        }

        /// <summary>
        /// Ignores buttons that have no cached value. A cached value that is not a MechFilters
        /// skips sorting but still lays out the current order again.
        /// </summary>
        private void OnFilterClick(LanceButtonGroup group, LanceButton button)
        {
            if (button.cachedObject == null)
            {
                return;
            }

            if (button.cachedObject.GetType() == typeof(MechFilters))
            {
                MechFilters filter = (MechFilters)button.cachedObject;
                switch (filter)
                {
                    case MechFilters.Name:
                        // name
                        curMechs.Sort(Mech_SortBy_Name);
                        break;
                    case MechFilters.Cost:
                        // cost
                        curMechs.Sort(Mech_SortBy_Cost);
                        break;
                    case MechFilters.Tonnage:
                        // tonnage
                        curMechs.Sort(Mech_SortBy_Tonnage);
                        break;
                }
            }

            this.SortComplete();
        }

        /// <summary>
        /// Changes only the direction. The list keeps its last sort and is just laid out again.
        /// </summary>
        public void OnFilterButtonToggle(bool isToggled)
        {
            this.isAscending = isToggled;
            this.SortComplete();
        }

        /// <summary>
        /// Every comparer puts slots with no mech after slots that have one. Name compares b to a,
        /// so the list holds names in reverse alphabetical order. Cost and tonnage compare a to b,
        /// so they run from low to high.
        /// </summary>
        int Mech_SortBy_Name(LanceMechSlot a, LanceMechSlot b)
        {
            if (a.Mech == null)
            {
                return 1;
            }
            if (b.Mech == null)
            {
                return -1;
            }
            return b.Mech.Description.Name.CompareTo(a.Mech.Description.Name);
        }

        /// <summary>
        /// Puts non-favourites (false) before favourites (true).
        /// </summary>
        int Mech_SortBy_Favorite(LanceMechSlot a, LanceMechSlot b)
        {
            if (a.Mech == null)
            {
                return 1;
            }
            if (b.Mech == null)
            {
                return -1;
            }
            return a.isFavorite.CompareTo(b.isFavorite);
        }

        int Mech_SortBy_Cost(LanceMechSlot a, LanceMechSlot b)
        {
            if (a.Mech == null)
            {
                return 1;
            }
            if (b.Mech == null)
            {
                return -1;
            }
            return a.Mech.Description.Cost.CompareTo(b.Mech.Description.Cost);
        }

        int Mech_SortBy_Tonnage(LanceMechSlot a, LanceMechSlot b)
        {
            if (a.Mech == null)
            {
                return 1;
            }
            if (b.Mech == null)
            {
                return -1;
            }
            return a.Mech.Chassis.Tonnage.CompareTo(b.Mech.Chassis.Tonnage);
        }

        /// <summary>
        /// Walks the list in order. In ascending mode each slot moves to the end, so sibling order
        /// equals list order. Otherwise each moves to the front, which reverses it. Example: a list
        /// A, B, C shows A, B, C when ascending and C, B, A otherwise. Inactive pooled slots under
        /// the same parent are not moved.
        /// </summary>
        void SortComplete()
        {
            for (int i = 0; i < curMechs.Count; i++)
            {
                if (this.isAscending)
                {
                    curMechs[i].transform.SetAsLastSibling();
                }
                else
                {
                    curMechs[i].transform.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// The declaration order sets the button order and decides which button is flagged initial.
        /// </summary>
        enum MechFilters
        {
            Name,
            Cost,
            Tonnage
        }
    }
}
