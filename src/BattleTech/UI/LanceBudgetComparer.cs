using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI;

/// <summary>
/// Orders lobbies by spending budget, smallest first.
/// </summary>
public class LanceBudgetComparer : IComparer<EnhancedNetworkGameInfo>
{
    public int Compare(EnhancedNetworkGameInfo x, EnhancedNetworkGameInfo y)
    {
        // The definition's MaxCBills is compared only when both games have a definition.
        if (x.LanceBudgetDef != null && y.LanceBudgetDef != null)
        {
            return x.LanceBudgetDef.MaxCBills.CompareTo(y.LanceBudgetDef.MaxCBills);
        }
        // If either definition is null, both sides fall back to the plain LanceBudget value, so
        // the two scales are never mixed in one comparison.
        return ((NetworkGameSettings)x).LanceBudget.CompareTo(((NetworkGameSettings)y).LanceBudget);
    }
}
