/*
 * Collects every Plot beneath this object, active or not, and sets each one's variant. Plots with
 * a matching override entry get the variant named there, and all others get variant 0.
 */
using UnityEngine;

namespace BattleTech
{
    public class PlotParent : MonoBehaviour
    {
        public Plot[] GetPlotList()
        {
            return GetComponentsInChildren<Plot>(true);
        }

        public void OverridePlots(PlotOverride plotOverride)
        {
            Plot[] plotList = GetPlotList();
            for (int i = 0; i < plotList.Length; i++)
            {
                Plot plot = plotList[i];
                PlotOverrideEntry plotOverrideEntry = null;
                // A null override is allowed and resets every plot to its first variant.
                if (plotOverride != null)
                {
                    plotOverrideEntry = plotOverride.GetPlotOverrideEntryByName(plot.name);
                }

                if (plotOverrideEntry == null)
                {
                    plot.SelectPlotVariantByIndex(0);
                }
                else
                {
                    // If the entry names a variant the plot lacks, that plot ends with index -1
                    // and no active variant.
                    plot.SelectPlotVariantByName(plotOverrideEntry.plotVariant);
                }
            }
        }

        public Plot GetPlotByName(string plotName)
        {
            return GetPlotByName(GetPlotList(), plotName);
        }

        /// <summary>
        /// Returns the first plot whose GameObject name matches, or null.
        /// </summary>
        protected Plot GetPlotByName(Plot[] plotList, string plotName)
        {
            Plot reqPlot = null;
            for (int i = 0; i < plotList.Length; i++)
            {
                if (plotList[i].name == plotName)
                {
                    reqPlot = plotList[i];
                    break;
                }
            }

            return reqPlot;
        }
    }
}
