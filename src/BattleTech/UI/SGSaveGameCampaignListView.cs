/*
 * Scrolling list of campaign instances that passes row clicks to the instances panel it sits
 * under.
 */
using BattleTech.Save;
using BattleTech.Save.SaveGameStructure;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGSaveGameCampaignListView : ZENVORIABufferedLoopScrollRect<SGSaveGameCampaignListViewItem, InstanceModel>
    {
        private SGSaveGameInstancesPanel _instancesPanel;

        /// <summary>
        /// Looked up in the parent hierarchy on first use and then cached.
        /// </summary>
        private SGSaveGameInstancesPanel instancesPanel
        {
            get
            {
                if (!_instancesPanel)
                {
                    _instancesPanel = GetComponentInParent<SGSaveGameInstancesPanel>();
                }

                return _instancesPanel;
            }
        }

        protected override void SetData(SGSaveGameCampaignListViewItem component, InstanceModel item)
        {
            component.SetData(item);
        }

        /// <summary>
        /// The instances panel handles the click, which loads that campaign's slots. SelectInstance
        /// below only moves the list's highlight.
        /// </summary>
        protected override void OnRowClicked(SGSaveGameCampaignListViewItem row, InstanceModel data)
        {
            base.OnRowClicked(row, data);
            instancesPanel.SelectInstance(data);
        }

        public void SelectInstance(InstanceModel instance)
        {
            SelectItem(instance);
        }
    }
}
