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
        // A game without a definition sorts before one with a definition; when neither has one, the
        // plain LanceBudget values are compared, so the two scales are never mixed in one comparison.
        if (x.LanceBudgetDef != null || y.LanceBudgetDef != null)
        {
            return x.LanceBudgetDef == null ? -1 : 1;
        }
        return x.LanceBudget.CompareTo(y.LanceBudget);
    }
}
