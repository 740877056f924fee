/*
 * Displays one blocked player's callsign and, when the unblock button is clicked, raises OnUnblock
 * with the block record last given to SetData.
 */
using UnityEngine;
using ZENVORIA;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class PlayerBlockListViewItem : ZENVORIAListViewItem
    {
        [SerializeField]
        public UnblockEvent OnUnblock = new UnblockEvent();

        [SerializeField]
        private LocalizableText _handleText;

        [SerializeField]
        private ZENVORIAButton _unblockButton;

        private PlayerBlockModel _model;

        protected PlayerBlockListView _parent;

        /// <summary>
        /// The handle text is optional; the model and parent are stored even when it is missing.
        /// </summary>
        public void SetData(PlayerBlockListView parent, PlayerBlockModel item)
        {
            _model = item;
            _parent = parent;
            if (_handleText != null)
            {
                _handleText.SetText(item.PlayerCallsign);
            }
        }

        public void OnUnblockClick()
        {
            if (OnUnblock != null)
            {
                OnUnblock.Invoke(_model);
            }
        }
    }
}
