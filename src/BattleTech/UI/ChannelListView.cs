/*
 * Keeps a scrolling list of lobby channels in step with game listings. Once created, it listens
 * for games responses, regroups the received games under each channel whose id they list, and
 * redraws the rows, with each row filled by its item view.
 */
using System.Linq;
using RectTransform = UnityEngine.RectTransform;
using BattleTech.Common.Events;
using BattleTech.Common.Messages;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Types;
using ZENVORIA.Util;
using ZENVORIA;
using BattleTech.Common.Events.Types;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI;
using UnityEngine;

namespace BattleTech.UI
{
    public class ChannelListView : ZENVORIABufferedLoopScrollRect<ChannelListViewItem, LobbyChannelInfo>
    {
        protected override void Awake()
        {
            base.Awake();
            Callback<BattleTech.Common.Events.GetGamesResponse>.Create(new System.Action<BattleTech.Common.Events.GetGamesResponse>(OnGetGames));
        }

        private void OnGetGames(BattleTech.Common.Events.GetGamesResponse response)
        {
            if (!response.Success)
            {
                return;
            }

            // A game tagged with several channels lands in each of those channels' lists; a failed
            // response leaves all lists as they were.
            foreach (LobbyChannelInfo item in DataSource)
            {
                item.Lobbies.Clear();
                item.Lobbies = response.Games.Where(g => g.Channels.Contains(item.Id)).ToList();
            }

            Refresh();
        }

        protected override void SetData(ChannelListViewItem component, LobbyChannelInfo item)
        {
            component.SetData(item);
        }
    }
}
