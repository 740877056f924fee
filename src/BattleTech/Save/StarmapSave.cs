/*
 * Plain holder for a list of path strings and an integer travel index, without serialization
 * attributes.
 */
using System.Collections.Generic;
using BattleTech.Serialization;

namespace BattleTech.Save
{
    public class StarmapSave
    {
        public List<string> ActivePath { get; set; }
        public int TravelIndex { get; set; }
        public StarmapSave()
        {
        }
    }
}
