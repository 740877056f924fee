/*
 * Orders career stat entries by comparing their score types with CompareTo, so a sort follows the
 * score type's own ordering.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.UI {
    /// <summary>
    /// sorts career mode stat entry
    /// </summary>

    public class CareerModeStatEntrySorter : IComparer<CareerModeStatDataObject> {

        public int Compare(CareerModeStatDataObject x, CareerModeStatDataObject y) {
            var aType = x.GetScoreType();
            var bType = y.GetScoreType();

            return aType.CompareTo(bType);
        }
    }

}
