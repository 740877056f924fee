/*
 * Orders network game listings by MapName, ascending, so games on one map compare equal.
 */
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class MapComparer : IComparer<EnhancedNetworkGameInfo>
{
    /// <summary>
    /// Neither argument may be null, since MapName is read directly.
    /// </summary>
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        return x.MapName.CompareTo(y.MapName);
    }
}
