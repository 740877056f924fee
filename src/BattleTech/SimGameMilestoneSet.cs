/*
 * Holds a set of milestone definitions plus the Id of the starting milestone, read from JSON.
 * After each FromJSON it rebuilds a lookup from each milestone's description Id to the milestone
 * itself.
 */
using System.Collections.Generic;
using ZENVORIA.Util;
using fastJSON;

namespace BattleTech
{
    public class SimGameMilestoneSet : ZENVORIA.Util.IJsonTemplated
    {
        #region Variables/Properties
        public string StartingMilestoneID;
        public List<SimGameMilestoneDef> Milestones;
        /// <summary>
        /// This field is not serialized and is filled only by FromJSON. A set built in code, or one
        /// whose Milestones list changes after loading, keeps an empty or stale dictionary.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, SimGameMilestoneDef> MilestoneDictionary = new Dictionary<string, SimGameMilestoneDef>();
        #endregion

        #region Constructors
        public SimGameMilestoneSet()
        {
            this.Milestones = new List<SimGameMilestoneDef>();
        }
        #endregion

        #region Methods
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameMilestoneSet>(this, json);

            // Cycle through and populate dictionary
            this.MilestoneDictionary = new Dictionary<string, SimGameMilestoneDef>();
            // If two milestones share an Id, Add throws and leaves the dictionary partly filled. A
            // null Id also throws.
            foreach (SimGameMilestoneDef milestone in Milestones)
            {
                this.MilestoneDictionary.Add(milestone.Description.Id, milestone);
            }
        }
        
        public string GenerateJSONTemplate()
        {
            // The template comes from a fresh set: an empty Milestones list and a null
            // StartingMilestoneID.
            SimGameMilestoneSet milestoneSet = new SimGameMilestoneSet();
            return milestoneSet.ToJSON();
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameMilestoneSet>(this);
        }
        #endregion
    }
}
