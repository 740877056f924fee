/*
 * Runs a tag query on demand. With ExecuteInEditMode, Update also runs outside play mode, and each
 * time runQuery is set it asks MetadataDatabase for lance definitions that match requiredTags and
 * not excludedTags, then lists their IDs in results.
 */
using ZENVORIA;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;
using BattleTech.Data;

namespace BattleTechApp.Assets.Scripts.BattleTech.Encounter
{
    [ExecuteInEditMode]
    public class TagSetQueryTester : MonoBehaviour
    {
        public enum TagQueryType
        {
            Lance,
            Unit
        }

        public TagQueryType tagQueryType;
        public ZENVORIA.Collections.TagSet requiredTags = new ZENVORIA.Collections.TagSet();
        public ZENVORIA.Collections.TagSet excludedTags = new ZENVORIA.Collections.TagSet();

        public bool runQuery;

        public List<string> results;

        // Update is called once per frame
        void Update()
        {
            if (this.runQuery)
            {
                // Cleared first, so setting the flag once runs the query once rather than on every
                // frame.
                this.runQuery = false;

                switch (this.tagQueryType)
                {
                    case TagQueryType.Lance:
                        List<LanceDef_MDD> lances = MetadataDatabase.Instance.GetMatchingLanceDefs(this.requiredTags, this.excludedTags, false);
                        // A fresh list on each run, holding one LanceDefID per match in the order
                        // returned; the Unit case leaves results as it was.
                        this.results = new List<string>();
                        for (int i=0;i<lances.Count;i++)
                        {
                            this.results.Add(lances[i].LanceDefID);
                        }
                        break;
                    case TagQueryType.Unit:
                        break;
                }
            }
        }
    }
}
