/*
 * Fills one memorial wall row for a fallen pilot: a display name, a thumbnail portrait, the days
 * served, the cause of death, and veteran and ronin icons with tooltips. It keeps the pilot so
 * that the list can read it back through Pilot. The simulation's data manager and combat constants
 * are read before the icon block's null test, so SetupView needs a running simulation.
 */
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using Localize;
using SVGImporter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Util;

namespace BattleTech.UI
{
    public class SGMemorialWallListItem : ZENVORIAListViewItem, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
    {
        [SerializeField] LocalizableText callsign;
        [SerializeField] LocalizableText expertise;
        [SerializeField] Image portrait;
        [SerializeField] LocalizableText TimeSpentInCompany;
        [SerializeField] LocalizableText CauseOfDeath;
        [SerializeField] SVGImage highlight;

        [SerializeField] SVGImage veteranIcon;
        [SerializeField] SVGImage roninIcon;

        [Header("TooltipReferences")]
        [SerializeField] ZENVORIATooltip VeteranTypeTooltip;
        [SerializeField] ZENVORIATooltip RoninTooltip;

        /// <summary>
        /// Set by SetupView and exposed read-only through Pilot.
        /// </summary>
        Pilot pilot;
        public Pilot Pilot { get { return this.pilot; } }

        public void SetupView(Pilot pilot)
        {
            this.pilot = pilot;
            SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;
            DataManager dataManager = sim.DataManager;

            if (callsign != null)
            {
                callsign.SetAutoLocalize(false);
            }

            // Set up callsign
            if (!string.IsNullOrEmpty(pilot.Callsign))
            {
                callsign.SetText(pilot.Callsign);
            }
            else if (!string.IsNullOrEmpty(pilot.FirstName) || !string.IsNullOrEmpty(pilot.LastName))
            {
                // When there is no callsign, the first and last names are formatted with a space
                // between them. When both are empty as well, the literal "MechWarrior" is used.
                callsign.SetText("{0} {1}", pilot.FirstName, pilot.LastName);
            }
            else
            {
                callsign.SetText("MechWarrior");
            }

            // Rows use the thumbnail variant of the portrait.
            portrait.sprite = pilot.GetPortraitSpriteThumb();

            string diedInSystemID = pilot.pilotDef.DiedInSystemID;
            // This uses the same rule as the detail panel: a death before hire, or day 0 with no
            // death system, is unknown. Otherwise, for example, hire 5 and death 90 shows "Days :
            // 5 - 90".
            if (pilot.pilotDef.DateOfDeath < pilot.pilotDef.DateOfHire)
            {
                TimeSpentInCompany.SetText("Unknown time served");
            }
            else if (pilot.pilotDef.DateOfDeath == 0 && string.IsNullOrEmpty(diedInSystemID))
            {
                TimeSpentInCompany.SetText("Unknown time served");
            }
            else
            {
                string dayOfDeath = pilot.pilotDef.DateOfDeath.ToString();
                TimeSpentInCompany.SetText("Days : {0} - {1}", pilot.pilotDef.DateOfHire, dayOfDeath);
            }

            CauseOfDeath.SetText("{0}", pilot.GetDeathString(UnityGameInstance.BattleTechGame.Simulation.CombatConstants));

            // Both icons start null, so without a simulation the icon objects are hidden below.
            SVGAsset pilotVeteranIcon = null;
            SVGAsset pilotRoninIcon = null;
            if (UnityGameInstance.BattleTechGame.Simulation != null)
            {
                pilotVeteranIcon = sim.GetPilotVeteranIcon(pilot);
                if (VeteranTypeTooltip != null)
                {
                    // The tooltip key uses the rank minus one; for example, rank 1 looks up
                    // "RankMechWarrior0". A missing def leaves the tooltip unchanged.
                    int rank = sim.GetPilotRank(pilot) - 1;
                    string rankDescriptionDefID = $"RankMechWarrior{rank}";
                    if (UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(rankDescriptionDefID))
                    {
                        BaseDescriptionDef typeDefinition = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(rankDescriptionDefID);
                        VeteranTypeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(typeDefinition));
                    }
                }

                pilotRoninIcon = sim.GetPilotRoninIcon(pilot);
                sim.SetupRoninTooltip(RoninTooltip, pilot);
            }
            else
            {
                // The expertise field is only written in this branch, where it is blanked when no
                // simulation exists.
                expertise.SetText("");
            }
            // Icon references are optional, and each is only touched when it is assigned.
            if (veteranIcon != null)
            {
                veteranIcon.gameObject.SetActive(pilotVeteranIcon != null);
                veteranIcon.vectorGraphics = pilotVeteranIcon;
            }

            if (roninIcon != null)
            {
                roninIcon.gameObject.SetActive(pilotRoninIcon != null);
                roninIcon.vectorGraphics = pilotRoninIcon;
            }
        }
    }
}
