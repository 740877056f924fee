/*
 * Fills the campaign list from the save structure and keeps one selected campaign in step with the
 * slot panel. InitializeList clears the list, resets the sort, stores the structure and slot
 * panel, and selects the campaign of the most recent save. Every later selection reloads that
 * panel and points it at its newest slot. When a campaign is deleted or loses its last slot, the
 * neighbour at the same list index is selected. Sorting swaps between two comparers picked from a
 * dropdown value.
 */
using System;
using System.Collections.Generic;
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_Campaigns - Panel")]
    public class SGSaveGameInstancesPanel : UIModule
    {
        [SerializeField] private SGSaveGameCampaignListView instancesList;
        [SerializeField] ZENVORIA_Dropdown sortMethod;

        SaveGameStructure saveStructure;
        SGSaveGameSlotsPanel slotPanel;

        public InstanceModel selectedInstance { get; private set; }

        /// <summary>
        /// Indexed by (int)SortBy: SaveTime is 0 and Duration is 1.
        /// </summary>
        private IComparer<InstanceModel>[] sorts = new IComparer<InstanceModel>[] {
            new InstanceSaveTimeComparer(),
            new InstanceDurationComparer(),
        };

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
        }

        public override void OnPooled()
        {
            base.OnPooled();
        }

        /// <summary>
        /// Returns false when there is no most recent save of the chosen kind, or when its instance
        /// cannot be found. The caller uses this to show the no-saves popup.
        /// </summary>
        public bool InitializeList(SaveGameStructure saveStructure, SGSaveGameSlotsPanel slotPanel, bool isCareer = false)
        {
            Clear();
            // Resets to dropdown option 0 before the list is filled.
            SetSort(0);
            this.saveStructure = saveStructure;
            this.slotPanel = slotPanel;

            if (isCareer)
            {
                instancesList.AddRange(saveStructure.GetAllCareerInstances());
                return SelectMostRecentInstance(isCareer: true);
            }
            else
            {
                instancesList.AddRange(saveStructure.GetAllCampaignInstances());
                return SelectMostRecentInstance(isCareer: false);
            }
        }

        private bool SelectMostRecentInstance(bool isCareer)
        {
            SlotModel recentSave = null;

            if (isCareer)
                recentSave = saveStructure.MostRecentCareerSave;
            else
                recentSave = saveStructure.MostRecentCampaignSave;

            if (recentSave == null) return false;

            // The most recent save is looked up across the whole structure, and its owning
            // campaign is what gets selected.
            var instance = saveStructure.GetInstance(recentSave.InstanceGUID);
            if (instance == null)
            {
                Debug.LogError("no instance found for slot");
                return false;
            }

            SelectInstance(instance);
            instancesList.ScrollToTop();
            return true;
        }

        public void SelectInstance(InstanceModel instance)
        {
            // A null instance clears the selection and the slot panel. This is used when the list
            // has become empty.
            if (instance == null)
            {
                this.selectedInstance = null;
                this.slotPanel.Clear();
                this.instancesList.SelectInstance(this.selectedInstance);
                return;
            }

            // Reference comparison. Selecting the same campaign again skips the list highlight and
            // the slot reload, but still resorts and reselects the newest slot.
            var changed = this.selectedInstance != instance;

            this.selectedInstance = instance;

            if (changed)
                this.instancesList.SelectInstance(this.selectedInstance);

            if (this.slotPanel == null)
            {
                Debug.LogError("NO SLOT PANEL!");
                return;
            }

            if (changed)
                this.slotPanel.LoadSlotsList(instance);

            // The slot panel always ends up sorted newest first with the newest slot selected and
            // scrolled into view.
            this.slotPanel.SetSort(SGSaveGameSlotsPanel.SortBy.SaveTime, SortOrder.Descending);
            this.slotPanel.SelectMostRecentSlot();
            this.slotPanel.ScrollToTop();
        }

        public bool DeleteInstance(InstanceModel instance)
        {
            // The index is read before removal so the neighbour at the same position can be
            // selected afterwards.
            var selectedIndex = this.instancesList.SelectedIndex;
            this.saveStructure.Delete(instance);
            this.instancesList.Remove(instance);

            // Deleting a campaign that is not selected leaves the current selection and slots
            // untouched.
            if (selectedInstance != instance) return true;

            slotPanel.Clear();
            SelectNearestIndex(selectedIndex);

            return true;
        }

        private void SelectNearestIndex(int index)
        {
            var count = this.instancesList.Count;

            //data may be empty
            if (this.instancesList.Count <= 0)
            {
                SelectInstance(null);
                return;
            }

            // Clamps to the list bounds. For example, with three rows and the last one (index 2)
            // deleted, count becomes 2 and index 2 becomes 1. An index of -1 becomes 0.
            if (index >= count)
                index = count - 1;
            else if (index < 0)
                index = 0;

            this.instancesList.SetSelectedItem(index);
            SelectInstance(this.instancesList.SelectedItem);
        }

        void Clear()
        {
            this.selectedInstance = null;
            instancesList.Clear();
        }

        #region SORTING

        public enum SortBy { SaveTime, Duration }

        private SortBy _sortField = SortBy.SaveTime;
        public SortBy sortField {
            get { return _sortField; }
            set
            {
                _sortField = value;
                // Each setter resorts the list on its own.
                instancesList.ListViewItemSorter = sorts[(int)sortField];
                instancesList.Sort();
            }
        }

        public SortOrder sortOrder
        {
            get { return instancesList.SortOrder; }
            set
            {
                instancesList.SortOrder = value;
                instancesList.Sort();
            }
        }

        public void SetSort (SortBy sortField, SortOrder sortOrder) {
            this.sortField = sortField;
            this.sortOrder = sortOrder;
            instancesList.Sort();
        }

        public void SetSort (int sortOptions) {
            // Bit 1 picks the field and bit 0 flips the order. Dropdown 0 gives SaveTime with
            // order value 1, 1 gives SaveTime with 0, 2 gives Duration with 1, and 3 gives
            // Duration with 0.
            SetSort((SortBy)((sortOptions & 0x2) >> 1), (SortOrder)(1 - (sortOptions & 0x1)));
        }
        public void UpdateSortFromDropdown () {
            SetSort(sortMethod.value);
        }

        #endregion

        /// <summary>
        /// Removes the selected campaign from this list only, not from the save structure, once its
        /// last slot is gone, and then selects the nearest remaining campaign.
        /// </summary>
        public void SlotRemoved()
        {
            if (selectedInstance == null)
                return;

            if (selectedInstance.HasSlots())
                return;

            var selectedIndex = instancesList.SelectedIndex;

            instancesList.Remove(selectedInstance);
            SelectNearestIndex(selectedIndex);
        }
    }
}
