using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Row of faction markers on the navigation screen: a faction's marker is lit when it hires
    /// in the routed system, and the owner's marker carries the owner highlight.
    /// </summary>
    public class SGNavigationActiveFactionWidget : MonoBehaviour
    {
        [Serializable]
        public class FactionMarker
        {
            public string factionName;
            public GameObject activeObj;
            public GameObject ownerObj;
        }

        [SerializeField]
        private List<FactionMarker> markers = new List<FactionMarker>();

        private SimGameState simState;

        public void Init(SimGameState sim)
        {
            simState = sim;
        }

        public void DeactivateAllFactions()
        {
            ActivateFactions(new List<string>(), null);
        }

        /// <summary>
        /// Names are faction names as in the system def; the owner is lit even when it does not
        /// hire there.
        /// </summary>
        public void ActivateFactions(List<string> activeFactions, string ownerName)
        {
            foreach (FactionMarker marker in markers)
            {
                bool isOwner = !string.IsNullOrEmpty(ownerName) && marker.factionName == ownerName;
                if (marker.activeObj != null)
                {
                    marker.activeObj.SetActive(isOwner || activeFactions.Contains(marker.factionName));
                }
                if (marker.ownerObj != null)
                {
                    marker.ownerObj.SetActive(isOwner);
                }
            }
        }
    }
}
