/*
 * Shows a roster of pilot slots, either in the barracks or the hiring hall, and keeps them sorted
 * by name with one selected. Slots are pooled: GetSlot takes a parked slot or creates one, and
 * CacheSlot parks it again under cacheParent, while currentRoster maps each visible pilot's GUID
 * to its slot. PopulateRosterAsync waits on a coroutine until the pilots' portraits have rendered,
 * then adds, sorts and selects the pilots and calls the caller back. Selection is passed on to the
 * barracks and hiring-hall screens, and drag-and-drop events are passed on to parentDropTarget,
 * whose drag item and sim state this list shares.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechWarriorList-Barracks")]
    public class SGBarracksRosterList : UIModule, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
    {
        /// <summary>
        /// A fixed PilotList type, which ApplicationFocusChange matches against the dragged item's
        /// drop parent.
        /// </summary>
        public MechLabDropTargetType dropTargetType
        {
            get { return MechLabDropTargetType.PilotList; }
        }

        /// <summary>
        /// The item being dragged is held by the parent target, so this list reads it from there
        /// and keeps none of its own.
        /// </summary>
        public IMechLabDraggableItem DragItem
        {
            get { return ParentDropTarget.DragItem; }
        }

        public IMechLabDropTarget ParentDropTarget
        {
            get { return parentDropTarget; }
        }

        public SGBarracksRosterSlot SelectedSlot { get; private set; }

        public bool Initialized
        {
            get { return initialized; }
        }

        public bool StackQuantities
        {
            get { return false; }
        }

        public bool IsSimGame
        {
            get { return ParentDropTarget.IsSimGame; }
        }

        public SimGameState Sim
        {
            get { return GetSim(); }
        }

        /// <summary>
        /// A sim given through SetSimState takes priority; otherwise the parent target's sim is
        /// used.
        /// </summary>
        private SimGameState GetSim()
        {
            if (simState != null)
            {
                return simState;
            }

            return ParentDropTarget.Sim;
        }

        public void SetSimState(SimGameState theSim)
        {
            simState = theSim;
        }

        private void Awake()
        {
            // The runner may already exist, and PopulateRosterAsync makes one the same way if
            // OnPooled has destroyed it.
            if (coroutineRunner == null)
            {
                coroutineRunner = CoroutineRunner.GetNewCoroutineRunner(nameof(SGBarracksRosterList), true);
            }

            List<string> sortBy = new List<string>()
                { "Name", "Piloting", "Gunnery", "Guts", "Tactics" };
            List<string> sortByKey = new List<string>()
                { "Name", "Piloting", "Gunnery", "Guts", "Tactics" };
            List<ZENVORIA_Dropdown.OptionData> optionDataList = new List<ZENVORIA_Dropdown.OptionData>();
            for (int i = 0; i < sortBy.Count; i++)
            {
                ZENVORIA_Dropdown.OptionData option = new ZENVORIA_Dropdown.OptionData(sortBy[i], sortByKey[i]);
                optionDataList.Add(option);
            }

            SetSorting(0);
        }

        public override void OnPooled()
        {
            base.OnPooled();
            // Destroying the runner also ends any portrait wait still running on it; the next
            // populate call makes a new runner.
            Destroy(coroutineRunner.gameObject);
            coroutineRunner = null;
        }

        public void SetBarracks(SGBarracksWidget widget)
        {
            barracks = widget;
        }

        public void SetHiringHall(SG_HiringHall_Screen widget)
        {
            HireHall = widget;
        }

        public void SelectSlot(Pilot p)
        {
            // Pilots not shown in this list are ignored, not added.
            if (!currentRoster.ContainsKey(p.GUID))
            {
                return;
            }

            OnSlotSelected(currentRoster[p.GUID]);
        }

        public void OnSlotSelected(SGBarracksRosterSlot slot)
        {
            // Choosing the slot that is already selected does nothing, so the screens are not told
            // twice.
            if (SelectedSlot == slot)
            {
                return;
            }

            ConfirmedPilotClick(slot);
        }

        private void ConfirmedPilotClick(SGBarracksRosterSlot slot)
        {
            // The old slot is cleared before the new one is marked, so only one slot shows as
            // selected.
            if (SelectedSlot != null)
            {
                SelectedSlot.SetSelected(false);
            }

            SelectedSlot = slot;
            SelectedSlot.SetSelected(true);
            // Either screen may be unset, depending on where the list is used; each one that is
            // set hears of the pilot.
            if (barracks != null)
            {
                barracks.OnPilotSelected(slot.Pilot);
            }

            if (HireHall != null)
            {
                HireHall.OnPilotSelected(slot.Pilot);
            }
        }

        public SGBarracksRosterSlot GetSlot()
        {
            SGBarracksRosterSlot sgbarracksRosterSlot;
            // Takes the first parked slot when one exists and only creates a new one from
            // slotPrefab when none are left.
            if (cachedSlots.Count == 0)
            {
                sgbarracksRosterSlot = Instantiate<SGBarracksRosterSlot>(slotPrefab);
            }
            else
            {
                sgbarracksRosterSlot = cachedSlots[0];
                cachedSlots.Remove(sgbarracksRosterSlot);
            }

            sgbarracksRosterSlot.gameObject.SetActive(true);
            sgbarracksRosterSlot.transform.SetParent(listParent);
            // The slot moves here from cacheParent, so scale and position are reset to keep its
            // old values from carrying over.
            sgbarracksRosterSlot.transform.localScale = Vector3.one;
            sgbarracksRosterSlot.transform.localPosition = Vector3.zero;
            return sgbarracksRosterSlot;
        }

        /// <summary>
        /// Parks a slot for reuse; callers remove it from currentRoster themselves.
        /// </summary>
        private void CacheSlot(SGBarracksRosterSlot slot)
        {
            slot.SetSelected(false);
            slot.gameObject.SetActive(false);
            slot.transform.SetParent(cacheParent);
            cachedSlots.Add(slot);
        }

        public void SetButtonStateForSlots(ButtonState state, bool isLocked)
        {
            foreach (SGBarracksRosterSlot sgbarracksRosterSlot in currentRoster.Values)
            {
                sgbarracksRosterSlot.SetButtonState(state, isLocked);
            }
        }

        public void Clear()
        {
            // Every visible slot goes back to the pool before the map is emptied, so none are
            // lost.
            foreach (SGBarracksRosterSlot slot in currentRoster.Values)
            {
                CacheSlot(slot);
            }

            currentRoster.Clear();
            listRadioSet.Reset();
            SelectedSlot = null;
        }

        public void PopulateRosterAsync(List<Pilot> pilotList, UnityAction<SGBarracksRosterSlot> pilotSelectedOnClick,
            Action populateComplete, bool isInHireHall = false)
        {
            if (coroutineRunner == null)
            {
                coroutineRunner = CoroutineRunner.GetNewCoroutineRunner(nameof(SGBarracksRosterList), true);
            }

            // While this is true, HandleEscapeKeypress will not pool the list.
            populating = true;
            coroutineRunner.StartCoroutine(WaitForPortraitRender(pilotList, delegate
            {
                populating = false;
                // AddPilot skips GUIDs already listed, so repeats in pilotList add nothing.
                foreach (Pilot pilot in pilotList)
                {
                    AddPilot(pilot, pilotSelectedOnClick, isInHireHall);
                }

                SetSorting(0);
                if (pilotList.Count > 0)
                {
                    // Selects the first pilot of the list as given, not the first one after
                    // sorting.
                    OnSlotSelected(currentRoster[pilotList[0].GUID]);
                }
                ForceRefreshImmediate();
                Action onPopulateComplete = populateComplete;
                if (onPopulateComplete != null)
                {
                    onPopulateComplete();
                }
            }));
        }

        /// <summary>
        /// Asks for a portrait for each pilot that has portrait settings and counts the render
        /// callbacks. With three pilots, two of them with settings, requested is 2 and the loop
        /// waits until both callbacks have added to rendered. Because the loop is do-while, at
        /// least one frame passes even when nothing was asked for.
        /// </summary>
        private IEnumerator WaitForPortraitRender(List<Pilot> pilotList, Action complete)
        {
            int requested = 0;

            int rendered = 0;

            SimGameState sim = GetSim();

            for (int i = 0; i < pilotList.Count; i++)
            {
                PilotDef pilotDef = pilotList[i].pilotDef;
                if (pilotDef.PortraitSettings != null)
                {
                    requested++;
                    pilotDef.PortraitSettings.RenderPortrait(sim.DataManager, delegate { rendered++; },
                        PortraitManager.PortraitSizes.VERYSMALL, PortraitManager.PortraitSizes.MEDIUM);
                }
            }

            do
            {
                yield return null;
            }
            while (rendered < requested);

            // One more frame passes before complete runs.
            yield return null;
            complete();
            yield break;
        }

        public void AddPilot(Pilot pilot, UnityAction<SGBarracksRosterSlot> pilotSelectedOnClick, bool isInHireHall)
        {
            // A pilot already in the list keeps its current slot.
            if (currentRoster.ContainsKey(pilot.GUID))
            {
                return;
            }

            SGBarracksRosterSlot slot = GetSlot();
            // In the hiring hall, slots are set up from the sim with no drop parent and cannot be
            // dragged; in the barracks this list is their drop parent.
            if (isInHireHall)
            {
                slot.InitNoDrag(pilot, Sim, pilotSelectedOnClick, true, false, true);
                slot.SetDraggable(false);
            }
            else
            {
                slot.Init(pilot, this, pilotSelectedOnClick, false, false);
            }

            currentRoster.Add(pilot.GUID, slot);
            slot.AddToRadioSet(listRadioSet);
            ForceRefreshImmediate();
        }

        public void RemovePilot(Pilot pilot)
        {
            if (!currentRoster.ContainsKey(pilot.GUID))
            {
                return;
            }

            SGBarracksRosterSlot slot = currentRoster[pilot.GUID];
            // The slot is taken out of the radio set before it is parked, so the set does not keep
            // a hidden button.
            slot.RemoveFromRadioSet(listRadioSet);
            currentRoster.Remove(pilot.GUID);
            CacheSlot(slot);
            // Only the local selection is cleared here; the screens are not told.
            if (SelectedSlot == slot)
            {
                SelectedSlot = null;
            }
        }

        public void RefreshAllSlots()
        {
            foreach (SGBarracksRosterSlot sgbarracksRosterSlot in currentRoster.Values)
            {
                sgbarracksRosterSlot.Refresh();
            }
        }

        public void SetRosterBerthText()
        {
            // The two placeholders take the roster count and the maximum, so 5 pilots out of 8
            // reads "5 / 8 Berths".
            mechWarriorCount.SetText("{0} / {1} Berths", Sim.PilotRoster.Count, Sim.GetMaxMechWarriors());
        }

        public void ForceClearRadioSet()
        {
            foreach (SGBarracksRosterSlot sgbarracksRosterSlot in currentRoster.Values)
            {
                sgbarracksRosterSlot.RemoveFromRadioSet(listRadioSet);
            }

            // Clears the list of buttons outright, so none are left, even ones not tied to a slot
            // in currentRoster.
            listRadioSet.RadioButtons.Clear();
        }

        /// <summary>
        /// Searches the slots one by one by pilot def ID, not by GUID, and returns the first match
        /// or null.
        /// </summary>
        public SGBarracksRosterSlot GetPilot(string id)
        {
            foreach (SGBarracksRosterSlot sgbarracksRosterSlot in currentRoster.Values)
            {
                if (sgbarracksRosterSlot.Pilot.pilotDef.Description.Id == id)
                {
                    return sgbarracksRosterSlot;
                }
            }

            return null;
        }

        public int GetEntryCount()
        {
            return currentRoster.Count;
        }

        public void SelectFirstSlot()
        {
            // Finds the first slot child under listParent in hierarchy order, so after sorting
            // this is the slot shown at the top.
            SGBarracksRosterSlot slot = listParent.GetComponentInChildren<SGBarracksRosterSlot>();
            OnSlotSelected(slot);
            slot.SetButtonState(ButtonState.Selected, false);
        }

        public override bool HandleEscapeKeypress()
        {
            // The list can't be closed while the roster is still loading pilots
            if (!populating)
            {
                Pool(false);
            }

            // Reports the key as handled even while populating, so it does not reach anything
            // else.
            return true;
        }

        public bool OnAddItem(IMechLabDraggableItem item, bool validate)
        {
            if (item.ItemType != MechLabDraggableItemType.Pilot)
            {
                return false;
            }

            SGBarracksRosterSlot slot = item as SGBarracksRosterSlot;

            // A pilot already listed is shown as available again and the add is refused.
            if (currentRoster.ContainsKey(slot.Pilot.GUID))
            {
                currentRoster[slot.Pilot.GUID].SetAvailable(true);
                return false;
            }

            // The dragged slot itself joins the list, and from now on this list is its drop
            // parent.
            currentRoster.Add(slot.Pilot.GUID, slot);
            slot.DropParent = this;
            slot.SetSelected(false);
            slot.ShowLCNotch(false);
            item.GameObject.transform.SetParent(listParent);
            item.GameObject.transform.localScale = Vector3.one;
            item.GameObject.transform.localPosition = Vector3.zero;
            SetSorting(0);
            ForceRefreshImmediate();
            return true;
        }

        public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
        {
            if (item.ItemType != MechLabDraggableItemType.Pilot)
            {
                return false;
            }

            SGBarracksRosterSlot slot = item as SGBarracksRosterSlot;
            if (!currentRoster.ContainsKey(slot.Pilot.GUID))
            {
                return false;
            }

            // When removing is not allowed, the slot is marked unavailable and stays listed.
            if (!allowRemovingItems)
            {
                slot.SetAvailable(false);
                return false;
            }

            // The slot is removed from the map but not parked, since the drag still holds it.
            bool removed = currentRoster.Remove(slot.Pilot.GUID);
            SetSorting(0);
            ForceRefreshImmediate();
            return removed;
        }

        public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
        {
            // Drag events go to the parent only once it exists and is initialized; otherwise the
            // grab is refused.
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return false;
            }

            return parentDropTarget.OnItemGrab(item, eventData);
        }

        public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return;
            }

            parentDropTarget.OnItemHoverEnter(item, eventData);
        }

        public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
        {
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return;
            }

            parentDropTarget.OnItemHoverExit(item, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return;
            }

            ParentDropTarget.OnDrag(eventData);
        }

        public void OnDrop(PointerEventData eventData)
        {
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return;
            }

            // A drop on the list is handled as a drop onto a pilot list.
            OnMechLabDrop(eventData, MechLabDropTargetType.PilotList);
        }

        public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
        {
            if (parentDropTarget == null || !parentDropTarget.Initialized)
            {
                return;
            }

            parentDropTarget.OnMechLabDrop(eventData, addToType);
        }

        public void OrderItemRepair(IMechLabDraggableItem item)
        {
        }

        public void OnButtonClicked(IMechLabDraggableItem item)
        {
            // Button clicks need only a parent, not an initialized one.
            if (parentDropTarget == null)
            {
                return;
            }

            parentDropTarget.OnButtonClicked(item);
        }

        public void OnButtonDoubleClicked(IMechLabDraggableItem item)
        {
            if (parentDropTarget == null)
            {
                return;
            }

            parentDropTarget.OnButtonDoubleClicked(item);
        }

        public void SetRaycastBlockerActive(bool isActive)
        {
        }

        /// <summary>
        /// Unity calls this when the app gains or loses focus.
        /// </summary>
        public void OnApplicationFocus(bool focus)
        {
            ApplicationFocusChange(focus);
        }

        public void ApplicationFocusChange(bool isFocus)
        {
            // If a pilot is being dragged from a pilot list when focus changes, it is ended as a
            // drop with no event data.
            if (ParentDropTarget != null && DragItem != null && DragItem.DropParent != null &&
                DragItem.DropParent.dropTargetType == dropTargetType)
            {
                OnDrop(null);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }

        public void SetSorting(int val)
        {
            string text = "Name";
            // Copies the slots, sorts the copy by name, and ApplySort then orders them on screen.
            List<SGBarracksRosterSlot> list = new List<SGBarracksRosterSlot>(currentRoster.Values);
            if (text == "Name")
            {
                list.Sort(Pilot_SortBy_Name);
            }
            else if (text == "Piloting")
            {
                list.Sort(Pilot_SortBy_Piloting);
            }
            else if (text == "Gunnery")
            {
                list.Sort(Pilot_SortBy_Gunnery);
            }
            else if (text == "Guts")
            {
                list.Sort(Pilot_SortBy_Guts);
            }
            else if (text == "Tactics")
            {
                list.Sort(Pilot_SortBy_Tactics);
            }

            ApplySort(list);
        }

        /// <summary>
        /// Sorts names from Z to A, because b is compared with a; ApplySort reverses that, so names
        /// show from A to Z. A slot with no pilot sorts after any slot that has one.
        /// </summary>
        private int Pilot_SortBy_Name(SGBarracksRosterSlot a, SGBarracksRosterSlot b)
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
        /// Sorts by gunnery, lowest first, and a slot with no pilot goes last; the tactics,
        /// piloting and guts comparers below work the same way.
        /// </summary>
        private int Pilot_SortBy_Gunnery(SGBarracksRosterSlot a, SGBarracksRosterSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }

            if (b.Pilot == null)
            {
                return -1;
            }

            return a.Pilot.Gunnery.CompareTo(b.Pilot.Gunnery);
        }

        private int Pilot_SortBy_Tactics(SGBarracksRosterSlot a, SGBarracksRosterSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }

            if (b.Pilot == null)
            {
                return -1;
            }

            return a.Pilot.Tactics.CompareTo(b.Pilot.Tactics);
        }

        private int Pilot_SortBy_Piloting(SGBarracksRosterSlot a, SGBarracksRosterSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }

            if (b.Pilot == null)
            {
                return -1;
            }

            return a.Pilot.Piloting.CompareTo(b.Pilot.Piloting);
        }

        private int Pilot_SortBy_Guts(SGBarracksRosterSlot a, SGBarracksRosterSlot b)
        {
            if (a.Pilot == null)
            {
                return 1;
            }

            if (b.Pilot == null)
            {
                return -1;
            }

            return a.Pilot.Guts.CompareTo(b.Pilot.Guts);
        }

        /// <summary>
        /// Moves each slot to the first sibling place in turn, which reverses the list on screen.
        /// For the list [C, B, A], C moves to the top, then B goes above it, then A, leaving A, B,
        /// C.
        /// </summary>
        private void ApplySort(List<SGBarracksRosterSlot> inventory)
        {
            bool placeLast = false;
            for (int i = 0; i < inventory.Count; i++)
            {
                if (placeLast)
                {
                    inventory[i].GameObject.transform.SetAsLastSibling();
                }
                else
                {
                    inventory[i].GameObject.transform.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// Parent of the slots on show; SelectFirstSlot reads its children.
        /// </summary>
        [SerializeField]
        private RectTransform listParent;

        [SerializeField]
        public ZENVORIARadioSet listRadioSet;

        /// <summary>
        /// Parent of parked, inactive slots waiting to be reused.
        /// </summary>
        [SerializeField]
        private RectTransform cacheParent;

        [SerializeField]
        private SGBarracksRosterSlot slotPrefab;

        public IMechLabDropTarget parentDropTarget;

        [SerializeField]
        private LocalizableText mechWarriorCount;

        /// <summary>
        /// Slots on show, keyed by Pilot.GUID; this map is the one used for lookups, sorting and
        /// the entry count.
        /// </summary>
        private Dictionary<string, SGBarracksRosterSlot> currentRoster = new Dictionary<string, SGBarracksRosterSlot>();

        /// <summary>
        /// Pool of parked slots that GetSlot takes from before it creates any.
        /// </summary>
        private List<SGBarracksRosterSlot> cachedSlots = new List<SGBarracksRosterSlot>();

        private CoroutineRunner coroutineRunner;

        private SGBarracksWidget barracks;

        private SG_HiringHall_Screen HireHall;

        /// <summary>
        /// Decides whether OnRemoveItem lets a dragged pilot leave this list.
        /// </summary>
        public bool allowRemovingItems;

        private bool initialized;

        /// <summary>
        /// When set, this sim is used instead of the parent's.
        /// </summary>
        public SimGameState simState;

        private bool populating;
    }
}
