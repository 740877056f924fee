/*
 * Orders network game listings by ascending CreationTime, so smaller creation values sort first.
 */
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class LobbyAgeComparer : IComparer<EnhancedNetworkGameInfo>
{
    /// <summary>
    /// Neither game may be null, and equal times compare as zero.
    /// </summary>
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        return x.CreationTime.CompareTo(y.CreationTime);
    }
}
