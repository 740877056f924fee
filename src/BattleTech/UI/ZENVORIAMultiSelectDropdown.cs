using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// This is the derived class that uses the ZENVORIADropdownCustom logic that was created to handle multi-select lists.
    /// </summary>
    public class ZENVORIAMultiSelectDropdown : ZENVORIADropdownCustom<ZENVORIANamedCheckboxListViewItem, ZENVORIADropdownToggleOptionData>
    {
        /// <summary>
        /// Positions in Items, kept in selection order without duplicates. They are positions, so
        /// reordering or removing Items changes what they point at.
        /// </summary>
        private readonly List<int> _selectedIndexes = new List<int>();

        /// <summary>
        /// Gets an array of indexes of all selected items.
        /// </summary>
        public int[] SelectedIndexes => _selectedIndexes.ToArray();

        /// <summary>
        /// Gets an array of all the ZENVORIAListViewItemData objects that have been selected.
        /// </summary>
        public ZENVORIADropdownToggleOptionData[] SelectedItems =>
            _selectedIndexes.Select(i => this.Items[i]).ToArray();


        public int SelectedCount => _selectedIndexes.Count;

        /// <summary>
        /// The most recently selected index, or -1 when nothing is selected.
        /// </summary>
        public override int SelectedIndex => _selectedIndexes.Count == 0 ? -1 : _selectedIndexes.Last();


        public override ZENVORIADropdownToggleOptionData SelectedItem
            => _selectedIndexes.Count == 0 ? null : Items[SelectedIndex];

        protected override void SetData(ZENVORIANamedCheckboxListViewItem item, ZENVORIADropdownToggleOptionData data)
        {
            item.SetData(data.DisplayText, data.Toggled);
        }

        public void AddRange(IEnumerable<string> options)
        {
            // Each option's Data is its own text. Select is lazy and is enumerated by
            // base.AddRange.
            var opts = options.Select(o => new ZENVORIADropdownToggleOptionData(o));
            base.AddRange(opts);
            
            foreach (var view in Views)
            {
                // This resets the position of the selected ZENVORIADropdownItem if it gets elevated during a move.
                var viewComponent = (Component) view;
                var pos = viewComponent.transform.position;
                pos.z = 0;
                viewComponent.transform.position = pos;
                
                ResetTweens();
            }
        }
        
        
        /// <summary>
        /// A click toggles: a selected option is deselected, and any other is selected.
        /// </summary>
        protected override void SelectItem(ZENVORIADropdownToggleOptionData dataObject)
        {
            if (dataObject == null) return;

            // Get the index of the dataobject in the Items list.
            var index = Items.IndexOf(dataObject);
            if (index < 0) return; // Return if the dataIndex is not found in the itemList.

            // If the dataIndex, selected item, is already found in the indexList.
            if (_selectedIndexes.Contains(index))
                SelectItem(dataObject, false);
            else
                SelectItem(dataObject, true);
        }

        /// <summary>
        /// This method has been overridden to handle multiple selection logic.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="forcedSelectState"></param>
        protected virtual void SelectItem(ZENVORIADropdownToggleOptionData dataObject, bool forcedSelectState)
        {
            // Find the index of the data in the items list.
            var dataIndex = Items.IndexOf(dataObject);
            if (dataIndex < 0) return; // Return if the data wasn't found in the index.

            // Get data reflecting the current state
            var item = Items[dataIndex];
            var view = Views[item];

            // If the selection state is off for a multi-select dropdown
            if (!forcedSelectState)
            {
                // If the data is contained in the index, and the forced select state is not turned on:
                // Remove the item's index from the selectedIndexes
                if (_selectedIndexes.Contains(dataIndex)) _selectedIndexes.Remove(dataIndex);

                // Update the data to flip the toggled state
                item.Toggled = false;

                // OnSelectionChanged handles what to do when an item is selected through the dropdown menu.
                OnSelectionChanged(view, item);

                // This triggers the event that will get picked up to listen for the selection changes.
                this.ValueSelectionChanged.Invoke();

                // This refreshes the UI data so that the icon matches the toggled state above.
                SetData(view, item);

                // Listeners of ValueSelectionChanged already see the new Toggled value, while the
                // checkbox keeps its old look until SetData runs.
                return;
            }
            
            // The Contains check stops an index from being listed twice when an already selected
            // option is forced on.
            if (!_selectedIndexes.Contains(dataIndex)) _selectedIndexes.Add(dataIndex);

            // Update the data to flip the toggled state
            item.Toggled = true;

            // OnSelectionChanged handles what to do when an item is selected through the dropdown menu.
            this.OnSelectionChanged(view, item);

            // This triggers the event that will get picked up to listen for the selection changes.
            this.ValueSelectionChanged.Invoke();

            // This refreshes the UI data so that the icon matches the toggled state above.
            SetData(view, item);
        }


        public override void HideDropdown()
        {
            base.HideDropdown();
        }

        /// <summary>
        /// Left empty so that ticking an option neither closes the list nor builds the base class's
        /// single selected-item display.
        /// </summary>
        protected override void OnSelectionChanged(ZENVORIANamedCheckboxListViewItem item, ZENVORIADropdownToggleOptionData data)
        {
            
        }

        /// <summary>
        /// Clears all the existing selections.
        /// </summary>
        public void ClearSelections()
        { 
            // Copied because deselecting removes each index from _selectedIndexes while this loop
            // runs.
            foreach (var index in _selectedIndexes.ToArray())
            {
                var item = Items[index];
                SelectItem(item, false);
            }

            _selectedIndexes.Clear();
        }
        
        /// <summary>
        /// Selects all the available items, must be a multi-select.
        /// </summary>
        public void SelectAll()
        {
            // Skips options already Toggled, even ones missing from _selectedIndexes. New indexes
            // are appended in Items order.
            foreach (var item in Items.Where(i => !i.Toggled).ToArray()) 
                SelectItem(item, true);
        }
    }
}
