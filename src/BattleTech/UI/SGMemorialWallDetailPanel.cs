/*
 * Shows one fallen pilot in the memorial wall's side panel: names, portrait, ability icons,
 * service days, cause of death, veteran and ronin icons with tooltips, expertise, and five
 * lifetime counters taken from the pilot def. An overlay marks the state where no pilot is shown.
 * Initialize raises it, and SetPilot lowers it only after a non-null pilot has been drawn.
 * DisplayPilot reads the simulation's data manager and combat constants outside its own null test,
 * so a simulation must exist whenever it runs.
 */
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Localize;
using SVGImporter;
using ZENVORIA.Util;
using BattleTech.UI.TMProWrapper;


namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_mwDetails-Widget")]
    public class SGMemorialWallDetailPanel : UIModule
    {

        [SerializeField] HBSDOTweenButton detailsButton;
        [SerializeField] GameObject nobodyDeadOverlay;

        
        [Header("===== NAME AND DATA =====")]
        [SerializeField] LocalizableText firstNameText;
        [SerializeField] LocalizableText lastNameText;
        [SerializeField] LocalizableText callsignText;
        [SerializeField] LocalizableText expertiseText;
        [SerializeField] LocalizableText timeServedText;
        [SerializeField] LocalizableText causeOfDeathText;

        [Header("===== BATTLE STATS =====")]
        [SerializeField] LocalizableText deploymentsText;
        [SerializeField] LocalizableText injuriesText;
        [SerializeField] LocalizableText mechKillsText;
        [SerializeField] LocalizableText otherKillsText;
        [SerializeField] LocalizableText ejectionsText;


        [Header("===== PORTRAIT PARTS =====")]
        [SerializeField] Image portrait;
        [SerializeField] SVGImage veteranIcon;
        [SerializeField] SVGImage roninIcon;
        [SerializeField] System.Collections.Generic.List<SVGImage> abilities;
        [SerializeField] System.Collections.Generic.List<GameObject> abilityFrames;

        [Header("TooltipReferences")]
        [SerializeField] ZENVORIATooltip ExpertiseTooltip;
        [SerializeField] ZENVORIATooltip TypeTooltip;
        [SerializeField] ZENVORIATooltip RoninTooltip;
        [SerializeField] List<ZENVORIATooltip> AbilityReferences;


        /// <summary>
        /// Last non-null pilot passed to SetPilot. A null call keeps this pilot and covers the
        /// panel with the overlay.
        /// </summary>
        Pilot curPilot = null;

        public void Initialize(SimGameState state)
        {
            nobodyDeadOverlay.SetActive(true);
        }

        public void SetPilot(Pilot p)
        {
            // The fields of the previous pilot remain under the overlay. Only the overlay changes.
            if (p == null)
            {
                nobodyDeadOverlay.SetActive(true);
                return;
            }

            curPilot = p;
            DisplayPilot(curPilot);
            nobodyDeadOverlay.SetActive(false);
        }

        public void DisplayPilot(Pilot pilot)
        {
            DataManager dataMgr = UnityGameInstance.BattleTechGame.Simulation.DataManager;

            // Name fields take raw text. An empty callsign shows "MechWarrior" and empty names
            // blank their field.
            firstNameText.SetAutoLocalize(false);
            lastNameText.SetAutoLocalize(false);
            callsignText.SetAutoLocalize(false);

            if (!string.IsNullOrEmpty(pilot.Callsign))
            {
                callsignText.SetText(pilot.Callsign);
            }
            else
            {
                callsignText.SetText("MechWarrior");
            }

            if (!string.IsNullOrEmpty(pilot.FirstName))
            {
                firstNameText.SetText(pilot.FirstName);
            }
            else
            {
                firstNameText.SetText("");
            }

            if (!string.IsNullOrEmpty(pilot.LastName))
            {
                lastNameText.SetText(pilot.LastName);
            }
            else
            {
                lastNameText.SetText("");
            }

            List<AbilityDef> pilotAbilities = SimGameState.GetPrimaryPilotAbilities(pilot.pilotDef);
            // Unlike the memorial popup, slots the pilot has no ability for hide their whole
            // frame, and the icon inside keeps its old graphic. The frame list needs at least as
            // many entries as the ability slots.
            for (int i = 0; i < abilities.Count; i++)
            {
                if (i < pilotAbilities.Count)
                {
                    abilities[i].vectorGraphics = pilotAbilities[i].AbilityIcon;
                    abilityFrames[i].SetActive(true);
                    if (i < AbilityReferences.Count && AbilityReferences[i] != null)
                    {
                        AbilityReferences[i].SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(pilotAbilities[i].Description));
                    }
                }
                else
                {
                    abilityFrames[i].SetActive(false);
                }
            }

            portrait.sprite = pilot.GetPortraitSprite();


            //Memorial associates the timeServed/death with a system.
            string diedInSystemID = pilot.pilotDef.DiedInSystemID;
            // A death day before the hire day, or day 0 with no death system, counts as an unknown
            // service span. Otherwise, for example, hire 10 and death 250 shows "Days : 10 - 250".
            if (pilot.pilotDef.DateOfDeath < pilot.pilotDef.DateOfHire)
            {
                timeServedText.SetText("Unknown time served");
            }
            else if (pilot.pilotDef.DateOfDeath == 0 && string.IsNullOrEmpty(diedInSystemID))
            {
                timeServedText.SetText("Unknown time served");
            }
            else
            {
                string dayOfDeath = pilot.pilotDef.DateOfDeath.ToString();
                timeServedText.SetText("Days : {0} - {1}", pilot.pilotDef.DateOfHire, dayOfDeath);
            }
            // The cause of death is written for every pilot, whichever service-span branch was
            // taken.
            causeOfDeathText.SetText($"{pilot.GetDeathString(UnityGameInstance.BattleTechGame.Simulation.CombatConstants)}");


            // Both icons start null, so without a simulation the two icon objects are hidden
            // below.
            SVGAsset pilotVeteranIcon = null;
            SVGAsset pilotRoninIcon = null;
            if (UnityGameInstance.BattleTechGame.Simulation != null)
            {
                SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;
                pilotVeteranIcon = sim.GetPilotVeteranIcon(pilot);
                if (TypeTooltip != null)
                {
                    // The rank key is the simulation's rank minus one; for example, rank 3 looks
                    // up "RankMechWarrior2". A missing def leaves the tooltip unchanged.
                    int rank = sim.GetPilotRank(pilot) - 1;
                    string rankDescriptionDefID = $"RankMechWarrior{rank}";
                    if (UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(rankDescriptionDefID))
                    {
                        BaseDescriptionDef typeDefinition = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(rankDescriptionDefID);
                        TypeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(typeDefinition));
                    }
                }

                pilotRoninIcon = sim.GetPilotRoninIcon(pilot);
                sim.SetupRoninTooltip(RoninTooltip, pilot);

                string expertiseString = sim.GetPilotFullExpertise(pilot);
                expertiseText.SetText(expertiseString);
                if (ExpertiseTooltip != null)
                {
                    // This panel builds the expertise key with the "Type" prefix, so expertise "X"
                    // looks up "TypeMechWarriorX". A miss is only logged.
                    string specDefID = $"TypeMechWarrior{expertiseString}";
                    if (string.IsNullOrEmpty(specDefID) == false && UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(specDefID))
                    {
                        BaseDescriptionDef expertiseDefinition = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(specDefID);
                        ExpertiseTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(expertiseDefinition));
                    }
                    else
                    {
                        Debug.Log($"Could not find {specDefID} in DataManager");
                    }
                }
            }
            else
            {
                expertiseText.SetText("");
            }
            // Either icon reference may be left unassigned in the prefab, and each is only touched
            // when it is present.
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

            // The lifetime counters are shown exactly as the pilot def holds them, as plain
            // numbers.
            deploymentsText.SetText(pilot.pilotDef.MissionsPiloted.ToString());
            injuriesText.SetText(pilot.pilotDef.LifetimeInjuries.ToString());
            mechKillsText.SetText(pilot.pilotDef.MechKills.ToString());
            otherKillsText.SetText(pilot.pilotDef.OtherKills.ToString());
            ejectionsText.SetText(pilot.pilotDef.MissionsEjected.ToString());
        }
    }
}
