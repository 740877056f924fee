/*
 * Builds a sortable, pooled list of MechWarrior slots for choosing one pilot, in the same way as
 * the mech list. Init returns the old slots to the pool and builds one sort button per
 * PilotFilters value. Only then does it take one slot per PilotDef and highlight the slot whose Id
 * matches the current pilot. A first click on a slot moves the highlight, and a second click on
 * the same slot fires the confirm callback. Sort buttons reorder curPilots by name or by one of
 * four skills, and SortComplete applies that order, forward or reversed, to the siblings under the
 * scroll parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{public class LanceMechWarriorSelectionList : MonoBehaviour
    {
        [SerializeField] LocalizableText header;
        [SerializeField] LocalizableText filterText;
        [SerializeField] LanceButtonGroup buttonGroup;
        [SerializeField] Transform scrollRectParent;
        [SerializeField] public MechWarriorDetails mechWarriorDetails;

        [SerializeField] GameObject mechWarriorSlotPrefab;
        [SerializeField] List<LanceMechWarriorSlot> pooledMechWarriors;
        /// <summary>
        /// The highlighted slot. It stays set after a confirming click turns its frame off.
        /// </summary>
        private LanceMechWarriorSlot curPilot;

        /// <summary>
        /// Active slots in their sorted order; SortComplete arranges them on screen in this order.
        /// </summary>
        List<LanceMechWarriorSlot> curPilots = new List<LanceMechWarriorSlot>();

        private LanceConfigurator LC;
        private Action onConfirmCB;
        private Action onCancelCB;
        private PilotFilters currentSort;
        /// <summary>
        /// Stays false until toggled, so by default SortComplete reverses the sorted order on
        /// screen.
        /// </summary>
        private bool isAscending;

        public LanceMechWarriorSlot Pilot
        {
            get
            {
                return this.curPilot;
            }
        }

        public void Init(LanceConfigurator LC, List<PilotDef> pilotList, PilotDef selectedPilot, Action onConfirm, Action onCancel)
        {
            this.LC = LC;
            this.onConfirmCB = onConfirm;
            this.onCancelCB = onCancel;
            // Clear runs before Initialize, so curPilots is empty while the buttons are rebuilt.
            this.Clear();
            this.curPilot = null;

            // Here the buttons are built before the slots exist, and no sort or SortComplete
            // follows the loop. New slots stay in creation order in curPilots, and this class does
            // not rearrange them until a sort button or the direction toggle is used.
            this.Initialize();
            
            foreach (var pilot in pilotList)
            {
                LanceMechWarriorSlot pilotSlot = this.CreateMechWarriorSlot();
                // inSelectionList true turns on hover details; no pilot starts as a favourite.
                pilotSlot.Init(pilot, LC, true, false, new OnMechWarriorSlotSelected(this.OnPilotSelected));

                // && binds tighter than ||. An empty slot matches a null selectedPilot; otherwise
                // the Description.Id values must match.
                if(pilotSlot.Pilot == null && selectedPilot == null || (pilotSlot.Pilot != null && selectedPilot != null && pilotSlot.Pilot.Description.Id == selectedPilot.Description.Id))
                {
                    pilotSlot.SetPilotSelected(true);
                    this.curPilot = pilotSlot;
                }
                else
                {
                    pilotSlot.SetPilotSelected(false);
                }
            }            
        }

        private void Initialize()
        {
            buttonGroup.SetClickCallback(this.OnFilterClick);
            buttonGroup.SetFilterToggleCallback(this.OnFilterButtonToggle);
            buttonGroup.Clear();
            bool isInitial = true;
            // Buttons follow the PilotFilters declaration order, so Name comes first and is the
            // only one flagged initial.
            foreach (var value in Enum.GetValues(typeof(PilotFilters)))
            {
                LanceButton button = buttonGroup.CreateButton(value.ToString(), value, isInitial);
                isInitial = false;
            }
            buttonGroup.Refresh();
            buttonGroup.OnButtonClick();
        }
        
        public void Clear()
        {
            // Moves slots from the front of curPilots to the back of the pool, deactivating each
            // one and parenting it under scrollRectParent.
            while(curPilots.Count > 0)
            {
                LanceMechWarriorSlot mechWarriorItem = curPilots[0];
                curPilots.RemoveAt(0);

                mechWarriorItem.gameObject.SetActive(false);
                mechWarriorItem.transform.SetParent(scrollRectParent);
                pooledMechWarriors.Add(mechWarriorItem);
            }
        }

        private LanceMechWarriorSlot CreateMechWarriorSlot()
        {
            LanceMechWarriorSlot mechWarriorItem;
            // A pooled slot is already parented from Clear and only needs reactivating. A new one
            // is parented here, and its scale is reset after parenting.
            if (pooledMechWarriors.Count > 0)
            {
                mechWarriorItem = pooledMechWarriors[0];
                pooledMechWarriors.RemoveAt(0);
                mechWarriorItem.gameObject.SetActive(true);
            }
            else
            {
                mechWarriorItem = GameObject.Instantiate(mechWarriorSlotPrefab).GetComponent<LanceMechWarriorSlot>();
                mechWarriorItem.transform.SetParent(scrollRectParent);
                mechWarriorItem.transform.localScale = Vector3.one;
            }

            // put in the list
            curPilots.Add(mechWarriorItem);

            return mechWarriorItem;
        }

        /// <summary>
        /// A second click on the highlighted slot runs the confirm callback and then clears its
        /// frame; curPilot keeps pointing at it.
        /// </summary>
        private void OnPilotSelected(LanceMechWarriorSlot pilot)
        {
            // if the pilot is already selected, it's accepted
            if (this.curPilot != null && this.curPilot == pilot)
            {
                this.OnAccept();
                this.curPilot.SetPilotSelected(false);
                return;
            }

            // otherwise change the selection
            if (this.curPilot != null)
            {
                this.curPilot.SetPilotSelected(false);
            }

            this.curPilot = pilot;
            this.curPilot.SetPilotSelected(true);
        }

        private void OnAccept()
        {
            if (this.onConfirmCB != null)
            {
                this.onConfirmCB();
            }
        }

        /// <summary>
        /// Turns the frame off but leaves curPilot set while the cancel callback runs.
        /// </summary>
        private void OnCancel()
        {
            if (this.curPilot != null)
            {
                this.curPilot.SetPilotSelected(false);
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
        /// A cached value that is not a PilotFilters skips sorting but still lays out the current
        /// order again.
        /// </summary>
        private void OnFilterClick(LanceButtonGroup group, LanceButton button)
        {
            if (button.cachedObject == null)
            {
                return;
            }
            
            if (button.cachedObject.GetType() == typeof(PilotFilters))
            {
                PilotFilters filter = (PilotFilters)button.cachedObject;
                switch (filter)
                {
                    case PilotFilters.Name:
                        // name
                        curPilots.Sort(Pilot_SortBy_Name);
                        break;
                    case PilotFilters.Gunnery:
                        // gunnery
                        curPilots.Sort(Pilot_SortBy_Gunnery);
                        break;
                    case PilotFilters.Tactics:
                        // tactics
                        curPilots.Sort(Pilot_SortBy_Tactics);
                        break;
                    case PilotFilters.Piloting:
                        // piloting
                        curPilots.Sort(Pilot_SortBy_Piloting);
                        break;
                    case PilotFilters.Guts:
                        // guts
                        curPilots.Sort(Pilot_SortBy_Guts);
                        break;
                }
            }

            this.SortComplete();
        }


        /// <summary>
        /// Changes only the direction; the last sort stays and is laid out again.
        /// </summary>
        public void OnFilterButtonToggle(bool isToggled)
        {
            this.isAscending = isToggled;
            this.SortComplete();
        }

        /// <summary>
        /// Every comparer puts empty slots after filled ones. Name compares b to a, so the list
        /// holds display names in reverse alphabetical order.
        /// </summary>
        int Pilot_SortBy_Name(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return b.Pilot.Description.DisplayName.CompareTo(a.Pilot.Description.DisplayName);
        }

        /// <summary>
        /// Puts false (not a favourite) before true.
        /// </summary>
        int Pilot_SortBy_Favorite(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return a.isFavorite.CompareTo(b.isFavorite);
        }

        /// <summary>
        /// Skill comparers sort from lowest to highest. For example, gunnery values 3, 7, 5 become
        /// 3, 5, 7 in the list, and show as 7, 5, 3 while isAscending is false.
        /// </summary>
        int Pilot_SortBy_Gunnery(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return a.Pilot.SkillGunnery.CompareTo(b.Pilot.SkillGunnery);
        }

        int Pilot_SortBy_Tactics(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return a.Pilot.SkillTactics.CompareTo(b.Pilot.SkillTactics);
        }

        int Pilot_SortBy_Piloting(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return a.Pilot.SkillPiloting.CompareTo(b.Pilot.SkillPiloting);
        }

        int Pilot_SortBy_Guts(LanceMechWarriorSlot a, LanceMechWarriorSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }
            if (b.Pilot == null)
            {
                return -1;
            }
            return a.Pilot.SkillGuts.CompareTo(b.Pilot.SkillGuts);
        }

        /// <summary>
        /// In ascending mode each slot moves to the end, so the screen follows list order.
        /// Otherwise each moves to the front, which reverses it. Pooled inactive slots are not
        /// touched.
        /// </summary>
        void SortComplete()
        {
            for (int i = 0; i < curPilots.Count; i++)
            {
                if (this.isAscending)
                {
                    curPilots[i].transform.SetAsLastSibling();
                }
                else
                {
                    curPilots[i].transform.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// The declaration order sets the button order, which matches the order of the GUN, PIL,
        /// GUT and TAC bars in LanceMechWarriorSlot.
        /// </summary>
        enum PilotFilters
        {
            Name,
            Gunnery,
            Piloting,
            Guts,
            Tactics
        }
    }
}
