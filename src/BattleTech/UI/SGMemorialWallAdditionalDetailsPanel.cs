/*
 * Fills a memorial popup with the details of one fallen pilot: names, portrait, veteran and ronin
 * icons with their tooltips, expertise, the star system where the pilot died, ability icons, the
 * four skill values, tags, and a biography ending in a death line. SetData stores the pilot and a
 * completion callback and renders at once. Initialize only clears the stored pilot. Parts that
 * depend on the simulation are skipped or blanked when none exists. The Done and Back buttons,
 * Escape and Enter only invoke the stored callback, leaving it to the caller to close the panel;
 * Close returns the panel to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Localize;
using ZENVORIA.Util;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MemorialWallAdditionalDetails-popup")]
    public class SGMemorialWallAdditionalDetailsPanel : UIModule
    {
        [Header("===== Upper Area =====")]
        [SerializeField] private Image portrait;
        [SerializeField] private SVGImage veteranIcon;
        [SerializeField] private SVGImage roninIcon;

        [SerializeField] private LocalizableText callsignText;
        [SerializeField] private LocalizableText firstNameText;
        [SerializeField] private LocalizableText lastNameText;
        [SerializeField] private LocalizableText specializationText;
        [SerializeField] private LocalizableText diedInText;

        [SerializeField] private System.Collections.Generic.List<SVGImage> abilities;
        [SerializeField] private System.Collections.Generic.List<GameObject> abilityFrames;
        [SerializeField] private System.Collections.Generic.List<GameObject> emptyAbilityObjs;
        [SerializeField] private System.Collections.Generic.List<GameObject> activeAbilityObjs;

        [SerializeField] private LocalizableText gunneryText;
        [SerializeField] private LocalizableText pilotingText;
        [SerializeField] private LocalizableText tacticsText;
        [SerializeField] private LocalizableText gutsText;

        [Header("TooltipReferences")]
        [SerializeField] ZENVORIATooltip ExpertiseTooltip;
        [SerializeField] ZENVORIATooltip TypeTooltip;
        [SerializeField] ZENVORIATooltip RoninTooltip;
        [SerializeField] List<ZENVORIATooltip> AbilityReferences;

        [Header("===== Lower Scroll Area =====")]
        [SerializeField] private LocalizableText biographyText;
        [SerializeField] private ZENVORIATagView tagViewer;
        [SerializeField] private ScrollRect biographyScrollbar;


        private Pilot curPilot;
        /// <summary>
        /// Set by SetData and may be null. In that case every dismiss input does nothing, although
        /// Escape and Enter are still reported as handled.
        /// </summary>
        private UnityAction DoneCB;


        /// <summary>
        /// Stores the pilot and callback, then renders immediately through ShowAdditionalDetails.
        /// </summary>
        public void SetData(SimGameState sim, SGMemorialWallWidget parentWidget, Pilot p, UnityAction CompleteCB = null)
        {
            curPilot = p;
            DoneCB = CompleteCB;

            ShowAdditionalDetails();
        }

        public void Initialize(SimGameState state, SGMemorialWallWidget parentWidget)
        {
            curPilot = null;
        }

        public void ShowAdditionalDetails()
        {
            DisplayPilot(curPilot);
        }

        public void DisplayPilot(Pilot pilot)
        {
            // A null pilot leaves every field showing whatever it showed before.
            if (pilot == null)
            {
                return;
            }

            // Auto-localization is switched off on the three name fields, so each SetText below
            // shows the pilot's names as given.
            firstNameText.SetAutoLocalize(false);
            lastNameText.SetAutoLocalize(false);
            callsignText.SetAutoLocalize(false);

            // An empty callsign falls back to the literal "MechWarrior". Empty first or last names
            // blank their field, so text from an earlier pilot is not left behind.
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
                firstNameText.SetText("{0}", pilot.FirstName);
            }
            else
            {
                firstNameText.SetText("");
            }

            if (!string.IsNullOrEmpty(pilot.LastName))
            {
                lastNameText.SetText("{0}", pilot.LastName);
            }
            else
            {
                lastNameText.SetText("");
            }

            portrait.sprite = pilot.GetPortraitSprite();

            // The simulation is read once here. The null test that follows decides whether the
            // icons, tooltips and expertise are filled.
            SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;
            if (UnityGameInstance.BattleTechGame.Simulation != null)
            {
                SVGAsset pilotVetereanIcon = sim.GetPilotVeteranIcon(pilot);
                // Each icon object is hidden whenever the simulation returns no asset for it.
                veteranIcon.gameObject.SetActive(pilotVetereanIcon != null);
                veteranIcon.vectorGraphics = pilotVetereanIcon;

                SVGAsset pilotRoninIcon = sim.GetPilotRoninIcon(pilot);
                roninIcon.gameObject.SetActive(pilotRoninIcon != null);
                roninIcon.vectorGraphics = pilotRoninIcon;
                if (TypeTooltip != null)
                {
                    // The rank tooltip key uses the simulation's rank minus one; for example, rank
                    // 2 looks up "RankMechWarrior1". If no def has that key, the tooltip keeps its
                    // previous data.
                    int rank = sim.GetPilotRank(pilot) - 1;
                    string rankDescriptionDefID = $"RankMechWarrior{rank}";
                    if (UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Exists(rankDescriptionDefID))
                    {
                        BaseDescriptionDef typeDefinition = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(rankDescriptionDefID);
                        TypeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(typeDefinition));
                    }
                }
                sim.SetupRoninTooltip(RoninTooltip, pilot);

                string expertiseString = sim.GetPilotFullExpertise(pilot);
                specializationText.SetText(expertiseString);
                if (ExpertiseTooltip != null)
                {
                    // The key here uses the "Spec" prefix, so expertise "X" looks up
                    // "SpecMechWarriorX". A miss is only logged.
                    string specDefID = $"SpecMechWarrior{expertiseString}";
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
                // Without a simulation only the expertise line is blanked. The icons and tooltips
                // keep whatever they showed before.
                specializationText.SetText("");
            }

            string diedInSystemID = pilot.pilotDef.DiedInSystemID;
            // The system name is looked up only when there is a death system ID, a simulation and
            // a starmap. Otherwise the literal "UNKNOWN" is shown.
            if (!string.IsNullOrEmpty(diedInSystemID) && sim != null && sim.Starmap != null)
            {
                StarSystem starSystem = sim.Starmap.GetSystemByID(diedInSystemID).System;
                diedInText.SetText(starSystem.Def.Description.Name);
            }
            else
            {
                diedInText.SetText("UNKNOWN");
            }

            // The loop runs over the prefab's ability slots. Slot i shows ability i if the pilot
            // has one, and otherwise its empty object; for example, 3 slots and 2 abilities give
            // two active slots and one empty slot. Tooltip references may be fewer or null and are
            // then skipped. The empty and active object lists are indexed the same way as the
            // slots, so each needs at least as many entries.
            List<AbilityDef> pilotAbilities = SimGameState.GetPrimaryPilotAbilities(pilot.pilotDef);
            for (int i = 0; i < abilities.Count; i++)
            {
                bool showAbility = i < pilotAbilities.Count;
                if (showAbility)
                {
                    abilities[i].vectorGraphics = pilotAbilities[i].AbilityIcon;
                    if (i < AbilityReferences.Count && AbilityReferences[i] != null)
                    {
                        AbilityReferences[i].SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(pilotAbilities[i].Description));
                    }
                }

                emptyAbilityObjs[i].SetActive(showAbility == false);
                activeAbilityObjs[i].SetActive(showAbility);
            }

            pilotingText.SetText(pilot.Piloting.ToString());
            gunneryText.SetText(pilot.Gunnery.ToString());
            gutsText.SetText(pilot.Guts.ToString());
            tacticsText.SetText(pilot.Tactics.ToString());

            if (sim != null)
            {
                // Tags are only shown when a simulation exists. The value 4 is passed to the tag
                // view unchanged.
                tagViewer.Initialize(pilot.pilotDef.PilotTags, sim.Context, sim.DebugMode, 4);
            }

            // A death day earlier than the hire day, or day 0 with no death system, gives the
            // undated line. Otherwise the day is prefixed; for example, day 120 gives "On day 120,
            // <callsign> was <death string>". Without a simulation the line stays empty.
            string diedString = "";
            if (sim == null)
            {
                // Without the simulation no death line is built: diedString stays empty.
            }
            else if (pilot.pilotDef.DateOfDeath < pilot.pilotDef.DateOfHire)
            {
                diedString = Strings.T("{0} was {1}", pilot.Callsign, pilot.GetDeathString(UnityGameInstance.BattleTechGame.Simulation.CombatConstants));
            }
            else if (pilot.pilotDef.DateOfDeath == 0 && string.IsNullOrEmpty(diedInSystemID))
            {
                diedString = Strings.T("{0} was {1}", pilot.Callsign, pilot.GetDeathString(UnityGameInstance.BattleTechGame.Simulation.CombatConstants));
            }
            else
            {
                string dayOfDeath = pilot.pilotDef.DateOfDeath.ToString();
                diedString = Strings.T("On day {0}, {1} was {2}", dayOfDeath, pilot.Callsign, pilot.GetDeathString(UnityGameInstance.BattleTechGame.Simulation.CombatConstants));
            }

            biographyText.SetText(pilot.pilotDef.Description.GetLocalizedDetails());
            // The death line is appended after a blank line without a refresh, so the single
            // RefreshText call below applies both pieces of text at once.
            biographyText.AppendTextWithoutRefresh("\n\n {0}", diedString);

            biographyText.RefreshText(false);

            // The layout is rebuilt in the same call, straight after the text changes.
            RefreshPanel();
        }

        /// <summary>
        /// Runs the same rebuild after the current frame ends, through a coroutine started on this
        /// component.
        /// </summary>
        public void RefeshDelayed()
        {
            StartCoroutine(RefreshPanelDelayed());
        }

        IEnumerator RefreshPanelDelayed()
        {
            yield return new WaitForEndOfFrame();
            RefreshPanel();
        }


        private void RefreshPanel()
        {
            // 1 is the top in normalized scroll units, so each refresh returns the biography to
            // its start.
            biographyScrollbar.verticalNormalizedPosition = 1f;

            // GetComponentsInChildren includes this object's own RectTransform. Each transform
            // found is rebuilt immediately, one after another.
            RectTransform[] rects = gameObject.GetComponentsInChildren<RectTransform>();
            for (int i = 0; i < rects.Length; i++)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(rects[i]);
            }
        }

        public void Close()
        {
            this.Pool(false);
        }

        public override void ReceiveButtonPress(string button)
        {
            // Only "Done" and "Back" react. The panel does not close itself here; that is left to
            // the callback.
            if (button == "Done" || button == "Back")
            {
                if (DoneCB != null)
                    DoneCB();
            }
        }


        public override bool HandleEscapeKeypress()
        {
            if (DoneCB != null)
                DoneCB();
            return true;
        }

        public override bool HandleEnterKeypress()
        {
            if (DoneCB != null)
                DoneCB();
            return true;
        }
    }
}
