/*
 * Fills a pilot detail panel from a PilotDef with the callsign, full name, biography, four stat
 * rows and up to four ability slots. Init stores the pilot and the data manager before the three
 * setters read them.
 */
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class MechWarriorDetails : MonoBehaviour
    {
        [SerializeField]
        private LocalizableText descriptionHeader;
        [SerializeField]
        private LocalizableText statsHeader;
        [SerializeField]
        private LocalizableText abilitiesHeader;

        [SerializeField]
        private LocalizableText pilotCallsign;
        [SerializeField]
        private LocalizableText pilotFullName;
        [SerializeField]
        private LocalizableText pilotDescription;
        [SerializeField]
        private List<LanceMechWarriorStatItem> stats;
        [SerializeField]
        private List<LanceMechWarriorAbilityItem> abilities;

        private PilotDef curPilot;
        private Data.DataManager dataManager;

        public void Init(PilotDef pilotDef, Data.DataManager dataManager)
        {
            this.curPilot = pilotDef;
            this.dataManager = dataManager;

            SetDescription();
            SetStats();
            SetAbilities();
        }

        private void SetDescription()
        {
            pilotCallsign.SetText(curPilot.Description.DisplayName, new object[0]);
            // The full name is the first and last name joined by a single space.
            pilotFullName.SetText("{0} {1}", new object[] { curPilot.Description.FirstName, curPilot.Description.LastName });
            pilotDescription.SetText(curPilot.Description.Details, new object[0]);
        }

        private void SetStats() {
            // The stats list needs at least four rows, and each row gets the pilot plus the name
            // of the stat it shows.
            stats[0].Init(curPilot, "Gunnery");
            stats[1].Init(curPilot, "Piloting");
            stats[2].Init(curPilot, "Guts");
            stats[3].Init(curPilot, "Tactics");
        }

        private void SetAbilities() {
            // The list starts empty so that a pilot with null AbilityDefs simply hides every slot.
            List<AbilityDef> pilotAbilities = new List<AbilityDef>();
            if (curPilot.AbilityDefs != null)
            {
                // Only abilities flagged ShowInMWTRay are listed, kept in their original order.
                pilotAbilities = curPilot.AbilityDefs.FindAll(x => x.DisplayParams == AbilityDef.DisplayParameters.ShowInMWTRay);
            }

            // Example: three listed abilities fill slots 0 to 2 and hide slot 3. Any abilities
            // past the fourth are not shown, and the abilities list needs four entries.
            for (int index = 0; index < 4; index++)
            {
                if (pilotAbilities.Count <= index)
                {
                    abilities[index].gameObject.SetActive(false);
                }
                else
                {
                    abilities[index].gameObject.SetActive(true);
                    abilities[index].Init(pilotAbilities[index], this.dataManager);
                }
            }
        }
    }
}
