/*
 * Fills one channel row from a channel record, showing its name and the number of lobbies grouped
 * under it, and hides the lock image whenever one is assigned.
 */
using BattleTech.Network.Client;
using BattleTech.Network.Services.Types;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    public class ChannelListViewItem : ZENVORIAAlphaListViewItem
    {
        [UnityEngine.SerializeField]
        private LocalizableText _channelName;

        [UnityEngine.SerializeField]
        private LocalizableText _lobbyCount;

        [UnityEngine.SerializeField]
        private GameObject _lockImage;

        public void SetData(LobbyChannelInfo item)
        {
            _channelName.SetText(item.Name);
            // The count reads item.Lobbies, so it reflects the grouping last done by the channel
            // list view before its refresh.
            _lobbyCount.SetText(item.Lobbies.Count.ToString());
            if (_lockImage != null)
            {
                _lockImage.SetActive(false);
            }
        }
    }
}
