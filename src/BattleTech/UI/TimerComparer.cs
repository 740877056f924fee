/*
 * Orders network game listings by PhaseTimeLimit, ascending, so smaller limits come first when
 * sorted.
 */
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

public class TimerComparer : IComparer<EnhancedNetworkGameInfo>
{
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        // Neither game may be null, and no secondary key breaks ties.
        return x.PhaseTimeLimit.CompareTo(y.PhaseTimeLimit);
    }
}
