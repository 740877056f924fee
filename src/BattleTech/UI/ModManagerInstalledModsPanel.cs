/*
 * Fills a list view with the mod loader's loaded and failed mod definitions, and tracks a selected
 * instance and a sort setting. InitializeList clears the panel, applies the default sort, then
 * appends loaded definitions followed by failed ones. The sort field and order are kept as
 * properties whose setters re-sort the list, and a packed integer from the dropdown is split into
 * those two. When the selected instance is removed or runs out of slots, the selection moves to
 * the nearest valid row.
 */
using System.Collections.Generic;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.TMProWrapper;
using BattleTech.ModSupport;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class ModManagerInstalledModsPanel : UIModule
    {
        public InstanceModel selectedInstance { get; private set; }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
        }

        public override void OnPooled()
        {
            base.OnPooled();
        }

        [SerializeField]
        private ModManagerListView modsList;

        [SerializeField]
        private ZENVORIA_Dropdown sortMethod;

        public enum SortBy
        {
            SaveTime,
            Duration
        }

        private IComparer<InstanceModel>[] sorts = new IComparer<InstanceModel>[]
        {
            new InstanceSaveTimeComparer(),
            new InstanceDurationComparer()
        };

        private ModManagerInstalledModsPanel.SortBy _sortField = ModManagerInstalledModsPanel.SortBy.SaveTime;

        /// <summary>
        /// Returns false and leaves the list empty when no mod loaded, even if some failed to load.
        /// Failed definitions appear only alongside at least one loaded mod.
        /// </summary>
        public bool InitializeList()
        {
            this.Clear();
            this.SetSort(0);
            if (ModLoader.ModDefs.Count > 0)
            {
                this.modsList.AddRange(ModLoader.ModDefs.Values);
                this.modsList.AddRange(ModLoader.FailedToLoadModDefs);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SelectInstance(InstanceModel instance)
        {
            if (instance == null)
            {
                this.selectedInstance = null;
                return;
            }
            this.selectedInstance = instance;
        }

        public void ToggleAllModItems(bool isEnabled)
        {

        }

        public void RefreshListViewItems()
        {
            this.modsList.Refresh();
        }

        /// <summary>
        /// Moves the selection only when instance is the one currently selected, and returns true
        /// either way.
        /// </summary>
        public bool DeleteInstance(InstanceModel instance)
        {
            int selectedIndex = this.modsList.SelectedIndex;
            if (this.selectedInstance != instance)
            {
                return true;
            }
            this.SelectNearestIndex(selectedIndex);
            return true;
        }   

        /// <summary>
        /// Clamps index into the list: with 5 rows, 7 becomes 4 and -1 becomes 0. An empty list
        /// clears the selected instance instead.
        /// </summary>
        private void SelectNearestIndex(int index)
        {
            int count = this.modsList.Count;
            if (count <= 0)
            {
                this.SelectInstance(null);
                return;
            }
            if (index >= count)
            {
                index = count - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }
            this.modsList.SetSelectedItem(index);
        }

        public void SelectNone()
        {
            this.modsList.SelectMod(null);
        }

        private void Clear()
        {
            this.selectedInstance = null;
            this.modsList.Clear();
        }

        /// <summary>
        /// Setting the field re-sorts the list at once.
        /// </summary>
        public ModManagerInstalledModsPanel.SortBy sortField
        {
            get
            {
                return this._sortField;
            }
            set
            {
                this._sortField = value;
                this.modsList.Sort();
            }
        }

        public SortOrder sortOrder
        {
            get
            {
                return this.modsList.SortOrder;
            }
            set
            {
                this.modsList.SortOrder = value;
                this.modsList.Sort();
            }
        }

        public void SetSort(ModManagerInstalledModsPanel.SortBy sortField, SortOrder sortOrder)
        {
            this.sortField = sortField;
            this.sortOrder = sortOrder;
            this.modsList.Sort();
        }

        /// <summary>
        /// Bit 1 of sortOptions picks the SortBy field, and bit 0, inverted, picks the SortOrder
        /// value. So 0 gives SaveTime with order 1, 1 gives SaveTime with order 0, and 2 gives
        /// Duration with order 1.
        /// </summary>
        public void SetSort(int sortOptions)
        {
            this.SetSort((ModManagerInstalledModsPanel.SortBy)((sortOptions >> 1) & 1), (SortOrder)(1 - (sortOptions & 1)));
        }

        public void UpdateSortFromDropdown()
        {
            this.SetSort(this.sortMethod.value);
        }

        /// <summary>
        /// Keeps the current selection while it is null or still has slots; otherwise it reselects
        /// the nearest row at the current index.
        /// </summary>
        public void SlotRemoved()
        {
            if (selectedInstance == null || selectedInstance.HasSlots())
            {
                return;
            }
            int selectedIndex = this.modsList.SelectedIndex;
            this.SelectNearestIndex(selectedIndex);
        }
    }
}
