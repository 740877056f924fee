/*
 * Orders network game listings by host player name, ascending, through that value's own CompareTo.
 */
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class HostNameComparer : IComparer<EnhancedNetworkGameInfo>
{
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        // Neither game may be null, since its member is read without a check.
        return x.HostPlayerName.CompareTo(y.HostPlayerName);
    }
}
