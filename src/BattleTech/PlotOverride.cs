/*
 * Holds plot override entries and returns the first whose plotName equals the requested name, or
 * null if none does. PlotParent uses the result to choose which variant each plot shows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public class PlotOverride : MonoBehaviour
    {
        [HideInInspector]
        public List<PlotOverrideEntry> plotOverrideEntryList = new List<PlotOverrideEntry>();

        public PlotOverrideEntry GetPlotOverrideEntryByName(string plotName)
        {
            PlotOverrideEntry plotOverrideEntry = null;

            for (int i = 0; i < plotOverrideEntryList.Count; i++)
            {
                if (plotOverrideEntryList[i].plotName == plotName)
                {
                    plotOverrideEntry = plotOverrideEntryList[i];
                    break;
                }
            }

            return plotOverrideEntry;
        }
    }
}
