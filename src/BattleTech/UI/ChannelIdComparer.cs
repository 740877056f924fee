/*
 * Orders lobby channel entries by ascending Id, for use with sorts that accept an IComparer.
 */
using BattleTech.Common.Models;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class ChannelIdComparer : IComparer<LobbyChannelInfo>
{
    public int Compare(LobbyChannelInfo x, LobbyChannelInfo y)
    {
        return x.Id.CompareTo(y.Id);
    }
}
