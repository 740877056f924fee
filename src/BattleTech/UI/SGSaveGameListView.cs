/*
 * Shows save slots in a buffered scrolling list, fills each row from its SlotModel and passes row
 * clicks on to the enclosing slots panel. It can also select a slot by its file ID. The comparers
 * order instances or slots ascending by save time, duration or display text.
 */
using BattleTech.Save.SaveGameStructure;
using BattleTech.Save;
using System;
using System.Collections.Generic;

namespace BattleTech.UI
{
    public class InstanceSaveTimeComparer : IComparer<InstanceModel>
    {
        public int Compare(InstanceModel a, InstanceModel b)
        {
            // Earlier save times sort first.
            return DateTime.Compare(a.LastSaveTime, b.LastSaveTime);
        }
    }

    public class InstanceDurationComparer : IComparer<InstanceModel>
    {
        public int Compare(InstanceModel a, InstanceModel b)
        {
            // To sort in increasing order
            return a.Duration.CompareTo(b.Duration);
        }
    }

    public class SGSaveGameListView : ZENVORIABufferedLoopScrollRect<SGSaveGameListViewItem, SlotModel>
    {
        private SGSaveGameSlotsPanel _slotsPanel;

        private SGSaveGameSlotsPanel slotsPanel
        {
            get
            {
                // The panel is looked up in the parent hierarchy on first use and cached for later
                // calls.
                if (!_slotsPanel)
                {
                    _slotsPanel = GetComponentInParent<SGSaveGameSlotsPanel>();
                }

                return _slotsPanel;
            }
        }

        protected override void SetData(SGSaveGameListViewItem component, SlotModel item)
        {
            component.SetData(item);
        }

        protected override void OnRowClicked(SGSaveGameListViewItem row, SlotModel data)
        {
            // Base row handling runs first, then the panel is told which slot was clicked.
            base.OnRowClicked(row, data);
            slotsPanel.OnSlotSelected(data);
        }

        public SlotModel SelectByFileId(string fileId)
        {
            // Linear scan: the first slot with a matching FileID is selected and returned. If none
            // match, it returns null and selects nothing.
            foreach (SlotModel m in DataSource)
            {
                if (m.FileID == fileId)
                {
                    SelectItem(m);
                    return m;
                }
            }
            return null;
        }
    }

    public class SlotSaveTimeComparer : IComparer<SlotModel>
    {
        public int Compare(SlotModel a, SlotModel b)
        {

            return DateTime.Compare(a.SaveTime, b.SaveTime);
        }
    }

    public class SlotDurationComparer : IComparer<SlotModel>
    {
        public int Compare(SlotModel a, SlotModel b)
        {
            // To sort in increasing order
            return a.Duration.CompareTo(b.Duration);
        }
    }

    public class SlotNameComparer : IComparer<SlotModel>
    {
        public int Compare(SlotModel a, SlotModel b)
        {
            // The culture-sensitive string.CompareTo orders the names alphabetically.
            return a.GetDisplayText().CompareTo(b.GetDisplayText());
        }
    }
}
