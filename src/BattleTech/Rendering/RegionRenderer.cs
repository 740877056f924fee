using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Draws the ground markings of the regions on show. Instance makes the renderer on first use;
    /// hasInstance tells whether one exists without making it.
    /// </summary>
    public class RegionRenderer : MonoBehaviour
    {
        private static RegionRenderer _instance;

        public static bool hasInstance
        {
            get { return _instance != null; }
        }

        public static RegionRenderer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("RegionRenderer").AddComponent<RegionRenderer>();
                }
                return _instance;
            }
        }

        private readonly List<RegionGameLogic> regions = new List<RegionGameLogic>();

        /// <summary>The regions drawn, in the order they were added.</summary>
        public List<RegionGameLogic> Regions
        {
            get { return regions; }
        }

        public void Add(RegionGameLogic region)
        {
            if (region != null && !regions.Contains(region))
            {
                regions.Add(region);
            }
        }

        public void Remove(RegionGameLogic region)
        {
            regions.Remove(region);
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
