/*
 * Orders network game listings by Name, ascending, using Name's own CompareTo with no tie-breaker.
 */
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class LobbyNameComparer : IComparer<EnhancedNetworkGameInfo>
{
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        // Equal names return zero, so their relative order is left to the sort.
        return x.Name.CompareTo(y.Name);
    }
}
