/*
 * Builds the skirmish lobby's lance picker and shows the chosen lance in its loadout slots.
 * SetData loads stock and custom mechs, filters custom lances against the value cap, even-lance
 * and stock-only rules, then fills the dropdown and picks a starting entry. The dropdown list is
 * the random entry, an optional "Last Used" lance, then custom and stock lances; dropdown indices
 * map straight into that list. Picking an entry goes through OnLanceSelected to SetLance or
 * SetRandomLance, which fill the slots, recompute the cost and raise the change callback. Edits go
 * through a pooled LanceConfiguratorPanel, whose confirm saves the lance to cloud settings,
 * rebuilds the list and reselects it.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using Localize;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_LobbyLance-Panel")]
    public class LancePreviewPanel : UIModule
    {

        private const string MECH_SLOT_PREFAB = "uixPrfPanl_LC_MechSlot";

        private const string PILOT_SLOT_PREFAB = "uixPrfPanl_SIM_mechWarriorSlot-Element";

        [SerializeField]
        private GameObject unavailableOverlay;

        [SerializeField]
        private LocalizableText lanceName;

        [SerializeField]
        private Image lanceIcon;

        [SerializeField]
        private ZENVORIADropdown lanceDropdown;

        [SerializeField]
        private LocalizableText lanceValue;

        [SerializeField]
        private UIColorRefTracker lanceValueColor;

        [SerializeField]
        public LanceLoadoutSlot[] loadoutSlots;

        [SerializeField]
        private GameObject randomLanceOverlay;

        [SerializeField]
        private LocalizableText randomLanceText;

        [SerializeField]
        private GameObject lobbyNotLiveOverlay;

        [SerializeField]
        private HBSDOTweenButton editLanceBtn;

        /// <summary>
        /// Stock lances as passed in; RefreshLanceList reuses this list unchanged while re-reading
        /// the custom ones.
        /// </summary>
        private List<LanceDef> stockLances;

        private List<LanceDef> customLances;

        /// <summary>
        /// The dropdown's backing list. Dropdown index i is entry i here, so anything that inserts
        /// into it must be followed by PopulateDropdown.
        /// </summary>
        private List<LanceDef> allLanceDefs;

        private List<MechDef> allMechDefs;

        private List<MechDef> stockMechDefs;

        public List<MechDef> customMechDefs;

        private List<PilotDef> allPilotDefs;

        private List<Pilot> allPilots;

        /// <summary>
        /// Entry currently shown. It is compared by reference against RANDOM_LANCE to decide
        /// whether the cost is masked.
        /// </summary>
        private LanceDef curLanceDef;

        /// <summary>
        /// Lance rebuilt from the saved configuration with the id "LASTLANCE". It is kept even when
        /// it fails validation, so RefreshLanceList can check it again.
        /// </summary>
        private LanceDef lastUsedLanceDef;

        public string playerGUID;

        /// <summary>
        /// A negative value means no cost cap. Every cost comparison first checks for &gt;= 0.
        /// </summary>
        public int maxLanceValue;

        /// <summary>
        /// How many leading slots SetLance may fill and LanceValid inspects.
        /// </summary>
        private int maxUnits;

        /// <summary>
        /// Cached total from the last RefreshLanceValue call; LanceValid reads this cache rather
        /// than recomputing it.
        /// </summary>
        private int currentLanceValue;

        private bool allowUnevenLances;

        private bool stockMechsOnly;

        private UnityAction<LanceDef> OnLanceChanged;

        private DataManager dataManager;

        /// <summary>
        /// Open configurator, or null when none is open; OnLanceConfiguratorCancel pools it and
        /// resets this field.
        /// </summary>
        private LanceConfiguratorPanel LC;

        /// <summary>
        /// Id that the confirmed configurator lance will be saved under. It is the existing id when
        /// editing a custom lance, otherwise a fresh one.
        /// </summary>
        private string editLanceId;

        /// <summary>
        /// Id of the last shown entry, or "RANDOMLANCE" after a random pick. SelectInitialLance and
        /// SetLobbyNotLiveOverlay read it back.
        /// </summary>
        public string lastLanceId = "";

        /// <summary>
        /// Shared sentinel entry with no units. Code finds it by reference and also by its
        /// "RANDOMLANCE" id.
        /// </summary>
        public static readonly LanceDef RANDOM_LANCE = new LanceDef(new DescriptionDef("RANDOMLANCE", Strings.T("Random"), null, null, 0, 0.0f, false, "", "", ""), 0, new ZENVORIA.Collections.TagSet(), null);

        /// <summary>
        /// Dropdown indices excluded from the next random picks, either already shown or over the
        /// cost bracket, so repeated random picks cycle through the list.
        /// </summary>
        private List<int> randomlySelectedIndices = new List<int>();

        public override void Init()
        {
            base.Init();
            this.lanceIcon.enabled = false;
        }

        public void SetData(string title, string randomText, DataManager dataManager, string playerGUID, string heraldryId, List<LanceDef> stockLances, List<MechDef> stockMechs, List<PilotDef> pilots,
            LanceConfiguration lastLanceConfiguration, int maxUnits, int maxValue, bool allowUnevenLances, bool stockMechsOnly, UnityAction<LanceDef> OnLanceChanged, string initialLanceId)
        {
            this.lanceName.SetText(title);
            this.randomLanceText.SetText(randomText);
            this.dataManager = dataManager;
            this.playerGUID = playerGUID;
            this.lastLanceId = initialLanceId;
            this.maxUnits = maxUnits;
            this.maxLanceValue = maxValue;
            this.allowUnevenLances = allowUnevenLances;
            this.stockMechsOnly = stockMechsOnly;
            this.OnLanceChanged = OnLanceChanged;
            this.SetRandomLanceOverlay(false);

            HeraldryDef.SetHeraldryImage(dataManager, heraldryId, lanceIcon);

            stockMechDefs = stockMechs;

            allMechDefs = new List<MechDef>();
            allMechDefs.AddRange(stockMechs);

            Dictionary<string, Localize.Text> errors = new Dictionary<string, Localize.Text>();

            customMechDefs = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.GetValidatedMechs(dataManager, out errors);
            if (errors != null)
            {
                DisplayErrorPopup(errors);
            }

            foreach (var mech in customMechDefs)
            {
                mech.DataManager = dataManager;
                mech.Refresh();
            }

            allMechDefs.AddRange(customMechDefs);

            //
            // Lance def mapping
            // 
            this.stockLances = stockLances;

            customLances = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.GetValidLances();

            // Walks backwards so RemoveAt does not shift entries that have not been checked yet. A
            // lance is dropped if it costs more than the cap, fails the skirmish check or, in
            // stock-only mode, has non-stock mechs.
            for (int i = customLances.Count - 1; i >= 0; i--)
            {
                LanceDef lanceDef = customLances[i];

                if ((this.maxLanceValue >= 0 && lanceDef.Description.Cost > this.maxLanceValue)
                    || !MechValidationRules.LanceIsValidForSkirmish(lanceDef, !allowUnevenLances, true)
                    || (stockMechsOnly && !MechValidationRules.LanceHasStockMechs(lanceDef)))
                {
                    customLances.RemoveAt(i);
                }
            }

            allLanceDefs = new List<LanceDef>();

            allLanceDefs.AddRange(customLances);
            allLanceDefs.AddRange(stockLances);

            // Default choice: the first stock lance, overridden by the first custom lance unless
            // stock-only mode is on. It stays empty when both lists are empty.
            string defaultLance = "";

            if (stockLances.Count > 0)
            {
                defaultLance = stockLances[0].Description.Id;
            }

            if (customLances.Count > 0 && !stockMechsOnly)
            {
                defaultLance = customLances[0].Description.Id;
            }

            //
            // Pilot Defs
            // 
            this.allPilotDefs = new List<PilotDef>(pilots);
            // Wraps each PilotDef in a Pilot named "Pilot_{id}" for the configurator. SetLance
            // makes its own Pilot instances.
            this.allPilots = new List<Pilot>();
            foreach (PilotDef pilotDef in allPilotDefs)
            {
                Pilot pilot = new Pilot(pilotDef, string.Format("Pilot_{0}", pilotDef.Description.Id), true);
                allPilots.Add(pilot);
            }


            //
            // Last Lance saved configuration
            //
            lastUsedLanceDef = null;

            // May insert the "Last Used" lance at index 0 before the random entry goes in front of
            // it, so it ends up at index 1.
            if (lastLanceConfiguration != null)
            {
                LoadPreviousLance(lastLanceConfiguration);
            }

            allLanceDefs.Insert(0, RANDOM_LANCE);

            // The dropdown must be rebuilt after every insert above, or its indices would not
            // match allLanceDefs.
            PopulateDropdown();

            SelectInitialLance(defaultLance);

            // Closes any configurator still open from an earlier use of this panel.
            OnLanceConfiguratorCancel();

            // A new data set starts the random rotation fresh.
            this.randomlySelectedIndices.Clear();
        }

        private void DisplayErrorPopup(Dictionary<string, Localize.Text> errorsToDisplay)
        {
            Localize.Text errors = new Localize.Text();

            errors.AppendLine("The following 'Mechs were found to exceed legal values possibly due to game modifications:");
            errors.AppendLine("");
            foreach (var k in errorsToDisplay.Keys)
            {
                errors.AppendLine(errorsToDisplay[k]);
            }
            errors.AppendLine("");
            errors.AppendLine("You can choose to permanently Delete these 'Mechs or Archive them so that they will appear when the game returns to the modded state they were created in");

            // Both buttons close the popup and call OnArchive or OnDelete; neither changes the
            // lists already loaded into this panel.
            GenericPopupBuilder
                        .Create("The Following 'Mechs are Invalid", errors.ToString(true))
                        .IsNestedPopupWithBuiltInFader()
                        .AddButton("Archive", OnArchive, true)
                        .AddButton("Delete", OnDelete, true)
                        .Render();
        }

        public void OnDelete()
        {
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.ClearArchivedMechs();

            //we saved changed removing entries in GetValidatedMechs()
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.TriggerSave(dataManager);
        }

        public void OnArchive()
        {
            //we saved changed removing entries in GetValidatedMechs()
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.TriggerSave(dataManager);
        }

        private void RefreshLanceList()
        {
            // Rebuilds the list from current cloud settings with the same filter as SetData, so a
            // just-saved lance over the cap or invalid stays out.
            customLances = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.GetValidLances();

            allLanceDefs = new List<LanceDef>();

            for (int i = customLances.Count - 1; i >= 0; i--)
            {
                LanceDef lanceDef = customLances[i];
                if ((this.maxLanceValue >= 0 && lanceDef.Description.Cost > this.maxLanceValue)
                    || !MechValidationRules.LanceIsValidForSkirmish(lanceDef, !allowUnevenLances, true)
                    || (stockMechsOnly && !MechValidationRules.LanceHasStockMechs(lanceDef)))
                {
                    customLances.RemoveAt(i);
                }
            }

            allLanceDefs.AddRange(customLances);
            allLanceDefs.AddRange(stockLances);

            // Re-adds "Last Used" when it passes the skirmish and stock-only checks. Unlike custom
            // lances, its cost is not compared with the cap here.
            if (lastUsedLanceDef != null && MechValidationRules.LanceIsValidForSkirmish(lastUsedLanceDef, !allowUnevenLances, true) && ((stockMechsOnly && MechValidationRules.LanceHasStockMechs(lastUsedLanceDef)) || !stockMechsOnly))
            {
                allLanceDefs.Insert(0, lastUsedLanceDef);
            }

            // The random entry always goes in last at index 0, so it heads the list.
            allLanceDefs.Insert(0, RANDOM_LANCE);

            PopulateDropdown();
        }

        private void SelectInitialLance(string fallbackLanceId)
        {
            // Priority: random entry if it was last used, then a "LASTLANCE" entry, then an entry
            // matching lastLanceId, then the fallback id, else index 0, which is the random entry.
            bool useLastLance = !string.IsNullOrEmpty(this.lastLanceId);
            int fallBackIndex = 0;

            if (useLastLance && lastLanceId == "RANDOMLANCE")
            {
                for (int i = 0; i < allLanceDefs.Count; i++)
                {
                    if (allLanceDefs[i].Description.Id == "RANDOMLANCE")
                    {
                        this.lanceDropdown.SetSelectedItem(i);
                        return;
                    }
                }
            }


            // In stock-only mode, lances with non-stock mechs are skipped, even if they match the
            // last id.
            for (int i = 0; i < allLanceDefs.Count; i++)
            {
                LanceDef currLance = allLanceDefs[i];
                if (!stockMechsOnly || MechValidationRules.LanceHasStockMechs(currLance))
                {
                    // "Last Used" sits at index 1, ahead of custom and stock lances, so when it
                    // exists it wins before any lastLanceId match further down.
                    if (currLance.Description.Id == "LASTLANCE")
                    {
                        this.lanceDropdown.SetSelectedItem(i);
                        return;
                    }
                    else if (useLastLance && (currLance.Description.Id == lastLanceId))
                    {
                        this.lanceDropdown.SetSelectedItem(i);
                        return;
                    }
                    else if (currLance.Description.Id == fallbackLanceId)
                    {
                        // No early return here, so if several entries share the fallback id, the
                        // last one wins.
                        fallBackIndex = i;
                    }
                }
            }

            // If nothing matched, fallBackIndex is still 0 and the random entry is selected.
            this.lanceDropdown.SetSelectedItem(fallBackIndex);
        }

        public void SetPlayerTeamGuid(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                UnityEngine.Debug.LogError("Attempted to set an invalid player team GUID.");
            }

            this.playerGUID = guid;
        }

        private void PopulateDropdown()
        {
            // Clears items and listeners first, so repeated calls don't stack OnLanceSelected
            // handlers.
            this.lanceDropdown.Clear();
            this.lanceDropdown.ValueSelectionChanged.RemoveAllListeners();
            this.lanceDropdown.ValueSelectionChanged.AddListener(new UnityAction(this.OnLanceSelected));

            List<Localize.Text> availableLances = new List<Localize.Text>();
            if (allLanceDefs != null)
            {
                foreach (LanceDef lanceDef in allLanceDefs)
                {
                    Localize.Text lanceName = new Localize.Text();

                    // Stock lances get an "[ST]" prefix and custom-tagged ones a "(Custom)"
                    // suffix. Item order follows allLanceDefs exactly.
                    if (MechValidationRules.LanceHasStockMechs(lanceDef))
                    {
                        lanceName.Append("[{0}] ", "ST");
                    }

                    lanceName.Append(lanceDef.Description.Name);

                    if (lanceDef.LanceTags.Contains("lance_type_custom"))
                    {
                        lanceName.Append("  (Custom)");
                    }

                    availableLances.Add(lanceName);
                }
            }
            else
            {
                // This placeholder has no matching allLanceDefs entry; OnLanceSelected returns
                // early when the list is null.
                availableLances.Add(new Localize.Text("No Preset Lances"));
            }
            this.lanceDropdown.AddRange(availableLances);
        }

        public bool RefreshLanceValue()
        {
            // Sums the cost of every slot's mech, not only the first maxUnits.
            this.currentLanceValue = 0;
            foreach (LanceLoadoutSlot loadoutSlot in loadoutSlots)
            {
                if (!(loadoutSlot.SelectedMech == null))
                {
                    this.currentLanceValue += loadoutSlot.SelectedMech.MechDef.Description.Cost;
                }
            }

            // The random entry shows a masked cost, but the total is still compared with the cap
            // below.
            if (curLanceDef == RANDOM_LANCE)
            {
                lanceValue.SetText("{0}??? M", '¢');
            }
            else
            {
                lanceValue.SetText(UIHelpers.GetMoneyString(currentLanceValue));
            }

            // Example: cap 10,000,000 with two mechs at 6,000,000 each gives 12,000,000, so the
            // text turns red and the method returns false.
            if (this.maxLanceValue >= 0 && this.currentLanceValue > this.maxLanceValue)
            {
                this.lanceValueColor.SetUIColor(UIColor.Red);
                return false;
            }

            this.lanceValueColor.SetUIColor(UIColor.White);
            return true;
        }

        private void LoadPreviousLance(LanceConfiguration lastLanceConfiguration)
        {
            List<LanceDef.Unit> unitsList = null;

            // Handle skirmishes where playerGUID is not known to state
            if (lastLanceConfiguration.Lances.Count == 1)
            {
                // A single-lance configuration is read with the empty-string key instead of the
                // player GUID.
                unitsList = GetUnitDefList(lastLanceConfiguration.GetLanceUnits(""));
            }
            else
            {
                unitsList = GetUnitDefList(lastLanceConfiguration.GetLanceUnits(this.playerGUID));
            }

            if (unitsList != null)
            {
                if (unitsList.Count > 0)
                {
                    // Cost 0 and tags for skirmish and release, so the lance can pass the skirmish
                    // checks and bracket lookups.
                    lastUsedLanceDef = new LanceDef(new DescriptionDef("LASTLANCE", Strings.T("Last Used"), "", "", 0, 0, false, "", "", ""), 0, new ZENVORIA.Collections.TagSet(new string[2] { "lance_bracket_skirmish", "lance_release" }), unitsList.ToArray());

                    // Inserted only when valid, but lastUsedLanceDef is set either way, so
                    // RefreshLanceList can try again later.
                    if (MechValidationRules.LanceIsValidForSkirmish(lastUsedLanceDef, !allowUnevenLances, true) && (!stockMechsOnly || MechValidationRules.LanceHasStockMechs(lastUsedLanceDef)))
                    {
                        this.allLanceDefs.Insert(0, lastUsedLanceDef);
                    }
                }
            }
        }

        public void OnLanceSelected()
        {
            if (this.allLanceDefs == null)
            {
                return;
            }

            //
            // Get the selected Lance
            // 
            int selectedIndex = this.lanceDropdown.SelectedIndex;
            // Guards against a dropdown index beyond the list, for example the "No Preset Lances"
            // placeholder.
            if (selectedIndex < 0 || selectedIndex >= this.allLanceDefs.Count)
            {
                return;
            }

            curLanceDef = this.allLanceDefs[selectedIndex];

            if (curLanceDef == RANDOM_LANCE)
            {
                this.SetRandomLance();
            }
            else
            {
                this.SetLance(selectedIndex);
            }
        }

        private void SetRandomLance()
        {
            // When exclusions cover every non-random entry, the rotation starts over before
            // picking.
            if (randomlySelectedIndices.Count >= allLanceDefs.Count - 1)
            {
                randomlySelectedIndices.Clear();
            }
            // Position of the random entry, normally 0. That index is never a valid pick.
            var randomIndex = allLanceDefs.IndexOf(RANDOM_LANCE);
            var newIndex = randomIndex;
            var smallReset = false;
            // Keeps drawing until it finds an index that is neither the random entry nor excluded.
            // Entries over the cost bracket get excluded as they are drawn.
            while (newIndex == randomIndex || randomlySelectedIndices.Contains(newIndex))
            {
                // reset list if we've selected all entries
                if (randomlySelectedIndices.Count >= allLanceDefs.Count - 1)
                {
                    // if we've reset too, and still don't have a valid loadout, we should bail with failure.
                    if (smallReset == false)
                    {
                        Debug.LogWarning("Random lance couldn't find any valid entries! Resetting.");
                        smallReset = true;
                        randomlySelectedIndices.Clear();
                    }
                    else
                    {
                        // we couldn't find *anything*, something's very strange!
                        Debug.LogError("Random lance couldn't find any valid entries in the entire list! Picking one without constraints.");
                        // Second exhaustion: pick uniformly among non-random entries. Example:
                        // Count 5 with the random entry at 0 gives Range(0,4) = 0..3, each shifted
                        // up to 1..4.
                        newIndex = UnityEngine.Random.Range(0, allLanceDefs.Count - 1);
                        if (newIndex >= randomIndex)
                        {
                            newIndex++;
                        }
                        break;
                    }
                }

                // The upper bound is exclusive, so any index can be drawn, including the random
                // entry, which the loop condition rejects.
                newIndex = UnityEngine.Random.Range(0, allLanceDefs.Count);

                // ignore if loadout is above maximum lancev
                if (MechValidationRules.LanceWithinBracket(allLanceDefs[newIndex], maxLanceValue) == false)
                {
                    randomlySelectedIndices.Add(newIndex);
                }
            }

            // mark for exclusion
            randomlySelectedIndices.Add(newIndex);
            Debug.Log("Choosing random lance: " + newIndex + " out of " + allLanceDefs.Count + ", lance chosen: " + allLanceDefs[newIndex].Description.Name);
            // SetLance sets lastLanceId to the real lance's id, so it is set back to "RANDOMLANCE"
            // after the overlay is applied.
            this.SetLance(newIndex);
            this.SetRandomLanceOverlay(true);
            // Overwrites the real cost that SetLance just displayed, keeping the choice hidden.
            this.lanceValue.SetText("{0}??? M", '¢');
            lastLanceId = "RANDOMLANCE";
        }

        private void SetLance(int idx)
        {
            // Out-of-range indices do nothing: no slots are cleared and no callback is raised.
            if (idx < 0 || idx >= this.allLanceDefs.Count)
            {
                return;
            }

            this.curLanceDef = this.allLanceDefs[idx];
            this.lastLanceId = curLanceDef.Description.Id;
            // Also hides the random overlay; SetRandomLance turns it back on afterwards.
            this.ClearLance();

            // Pilots already placed. A unit whose pilot is taken leaves its slot empty.
            List<PilotDef> alreadyAdded = new List<PilotDef>();
            for (int i = 0; i < this.curLanceDef.LanceUnits.Length; i++)
            {
                LanceDef.Unit unit = this.curLanceDef.LanceUnits[i];
                if (unit != null)
                {
                    // Matches by unit id, and also by GUID when unitSimGameID is set.
                    MechDef mechDef = GetMechDef(unit.unitId, unit.unitSimGameID);

                    PilotDef pilotDef = null;
                    if (!string.IsNullOrEmpty(unit.pilotId))
                    {
                        pilotDef = this.GetPilotDef(unit.pilotId);
                    }
                    else
                    {
                        // Units without a pilot id get a rotating default. Example: with 3 pilots,
                        // unit 0 gets pilot 1 and unit 2 gets pilot 0.
                        pilotDef = this.allPilotDefs[(i + 1) % this.allPilotDefs.Count];
                    }

                    // Units whose index is maxUnits or more are skipped, as are units whose mech
                    // or pilot can't be found.
                    if (mechDef != null && pilotDef != null && i < maxUnits && alreadyAdded.Contains(pilotDef) == false)
                    {
                        alreadyAdded.Add(pilotDef);
                        LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
                        // Each filled slot takes a mech and a pilot element from the data
                        // manager's pool. If either is missing, the slot stays empty.
                        GameObject mechSlotObject = this.dataManager.PooledInstantiate("uixPrfPanl_LC_MechSlot", BattleTechResourceType.UIModulePrefabs, null, null, null);
                        GameObject pilotSlotObject = this.dataManager.PooledInstantiate("uixPrfPanl_SIM_mechWarriorSlot-Element", BattleTechResourceType.UIModulePrefabs, null, null, null);
                        if (mechSlotObject != null && pilotSlotObject != null)
                        {
                            LanceLoadoutMechItem mechItem = mechSlotObject.GetComponent<LanceLoadoutMechItem>();
                            SGBarracksRosterSlot rosterSlot = pilotSlotObject.GetComponent<SGBarracksRosterSlot>();

                            // A fresh Pilot per slot, named from the lance id and slot index.
                            Pilot pilot = new Pilot(pilotDef, string.Format("{0}_pilot_{1}", curLanceDef.Description.Id, i), true);

                            // Resets the slot before SetLockedData places the non-draggable mech
                            // and pilot in it.
                            lanceLoadoutSlot.SetData(null, null, this.dataManager, false, false, -1f, -1f);
                            mechItem.SetData(null, this.dataManager, mechDef, false, false);
                            // Mechs without the "unit_custom" tag get the stock icon.
                            mechItem.mechElement.ShowStockIcon(!mechDef.MechTags.Contains("unit_custom"));
                            rosterSlot.InitNoDrag(pilot, null, null, false, false, false);
                            lanceLoadoutSlot.SetLockedData(mechItem, rosterSlot, false);
                            mechItem.SetInteractable(true);
                            rosterSlot.SetInteractable(true);
                        }
                    }
                }
            }

            // Updates the cached cost that LanceValid later reads.
            this.RefreshLanceValue();

            if (OnLanceChanged != null)
            {
                this.OnLanceChanged(this.curLanceDef);
            }
            else
            {
                Debug.LogWarning("OnLanceChanged not set");
            }
        }

        private void ClearLance()
        {
            this.SetRandomLanceOverlay(false);
            // Empties every slot, not just the first maxUnits.
            for (int i = 0; i < this.loadoutSlots.Length; i++)
            {
                this.loadoutSlots[i].SetData(null, null, dataManager, false, false, -1f, -1f);
            }
        }

        public bool LanceValid
        {
            get
            {
                int filledSlots = 0;
                int stockMechCount = 0;
                // Only the first maxUnits slots count.
                for (int i = 0; i < maxUnits; i++)
                {
                    LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
                    // A slot with a mech but no pilot, or a pilot but no mech, makes the lance
                    // invalid.
                    if (lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedPilot == null)
                    {
                        return false;
                    }
                    if (lanceLoadoutSlot.SelectedMech == null && lanceLoadoutSlot.SelectedPilot != null)
                    {
                        return false;
                    }
                    if (lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedPilot != null)
                    {
                        filledSlots++;
                    }
                    // A mech counts as stock when it lacks the "unit_custom" tag.
                    if (lanceLoadoutSlot.SelectedMech != null && !lanceLoadoutSlot.SelectedMech.MechDef.MechTags.Contains("unit_custom"))
                    {
                        stockMechCount++;
                    }
                }
                // An empty lance is never valid.
                if (filledSlots < 1)
                {
                    return false;
                }
                // In stock-only mode, every filled slot must hold a stock mech.
                if (this.stockMechsOnly && stockMechCount < filledSlots)
                {
                    return false;
                }
                // Example: maxUnits 4 with uneven lances off and 3 filled slots gives false.
                if (!this.allowUnevenLances && filledSlots < this.maxUnits)
                {
                    return false;
                }
                // Uses the cost cached by the last RefreshLanceValue, so that must run after any
                // slot change.
                return this.maxLanceValue < 0 || this.currentLanceValue <= this.maxLanceValue;
            }
        }

        public void SetRandomLanceOverlay(bool shouldShow)
        {
            // Slots are hidden while the overlay shows, so a random pick stays unseen, and editing
            // is disabled.
            this.randomLanceOverlay.SetActive(shouldShow);
            for (int i = 0; i < loadoutSlots.Length; i++)
            {
                this.loadoutSlots[i].gameObject.SetActive(!shouldShow);
            }

            this.editLanceBtn.SetState(shouldShow ? ButtonState.Disabled : ButtonState.Enabled);
        }

        public void SetLobbyNotLiveOverlay(bool shouldShow)
        {
            this.lobbyNotLiveOverlay.SetActive(shouldShow);
            for (int i = 0; i < loadoutSlots.Length; i++)
            {
                this.loadoutSlots[i].gameObject.SetActive(!shouldShow);
            }

            // On hide, the slots are re-shown above, then the random overlay is re-applied if the
            // last pick was random.
            if (!shouldShow)
            {
                this.SetRandomLanceOverlay(lastLanceId == "RANDOMLANCE");
            }
        }

        public void OnEditLance()
        {
            // The module is stored in LC so confirm and cancel can find and pool it.
            LC = uiManager.GetOrCreateUIModule<LanceConfiguratorPanel>("", true);

            string title = "";
            // No lance yields a new lance. A custom-tagged lance is edited under its own id, so
            // saving overwrites it. Any other lance, including the random and "Last Used" entries,
            // becomes a copy with a new id.
            if (curLanceDef == null)
            {
                title = Strings.T("New Custom Lance");
                editLanceId = GenerateLanceID();
            }
            else if (curLanceDef.LanceTags.Contains("lance_type_custom"))
            {
                title = curLanceDef.Description.Name;
                editLanceId = curLanceDef.Description.Id;
            }
            else
            {
                title = Strings.T("{0} - Copy", curLanceDef.Description.Name);
                editLanceId = GenerateLanceID();
            }


            // In stock-only mode, the configurator only offers stock mechs. It opens with the
            // slots as currently shown.
            this.LC.SetData(null, null, "bf40fd39-ccf9-47c4-94a6-061809681140", (stockMechsOnly ? stockMechDefs : allMechDefs), allPilots, allowUnevenLances, true, maxLanceValue, maxUnits, true, null, GenerateLanceConfigurationFromSelectedLance(),
                title, new UnityAction(OnLanceConfiguratorConfirm), new UnityAction(OnLanceConfiguratorCancel));
        }

        private LanceConfiguration GenerateLanceConfigurationFromSelectedLance()
        {
            LanceConfiguration config = new LanceConfiguration();

            // Only slots holding both a mech and a pilot become units, under the same literal team
            // key passed to the configurator above.
            for (int i = 0; i < loadoutSlots.Length; i++)
            {
                LanceLoadoutSlot lanceLoadoutSlot = loadoutSlots[i];
                MechDef mechDef = null;
                PilotDef pilotDef = null;

                if (lanceLoadoutSlot.SelectedMech != null)
                {
                    mechDef = lanceLoadoutSlot.SelectedMech.MechDef;
                }

                if (lanceLoadoutSlot.SelectedPilot != null)
                {
                    pilotDef = lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef;
                }

                if (mechDef != null && pilotDef != null)
                {
                    config.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", mechDef, pilotDef);
                }
            }

            return config;
        }

        private string GenerateLanceID()
        {
            // Example result: "lancedef_CUSTOM_" followed by a new GUID string, so each copy or
            // new lance gets a distinct id.
            string id = "lancedef_CUSTOM_" + Guid.NewGuid().ToString();

            return id;
        }

        private void SetCustomLanceTags(LanceDef lance)
        {
            // Replaces all tags with the custom, release and skirmish tags, plus a bracket tag
            // derived from the lance cost.
            lance.LanceTags.Clear();

            List<string> tags = new List<string>();

            tags.Add("lance_type_custom");
            tags.Add("lance_release");
            tags.Add("lance_bracket_skirmish");
            tags.Add(MechValidationRules.GetLanceBracketTag(lance.Description.Cost));

            lance.LanceTags.AddRange(tags);
        }

        public void OnLanceConfiguratorConfirm()
        {
            // Uses editLanceId, so editing a custom lance replaces the saved entry rather than
            // adding a second one.
            LanceDef lance = LC.CreateLanceDef(editLanceId);

            SaveLance(lance);

            // Must run before the search below, because the new or changed lance only appears in
            // allLanceDefs after the rebuild.
            RefreshLanceList();

            // If the filter drops the saved lance, for example because it is over the cap, nothing
            // is reselected.
            for (int i = 0; i < allLanceDefs.Count; i++)
            {
                if (allLanceDefs[i].Description.Id == editLanceId)
                {
                    lanceDropdown.SetSelectedItem(i);

                    break;
                }
            }

            // Closes the configurator on both the confirm and the cancel path.
            OnLanceConfiguratorCancel();
        }

        public void OnLanceConfiguratorCancel()
        {
            // Returns early when no configurator is open, so SetData and repeat calls are
            // harmless.
            if (LC == null)
                return;

            LC.Pool(false);
            LC = null;
        }

        void SaveLance(LanceDef lanceToSave, bool applySave = true)
        {

            // Adds or replaces the lance by id in cloud settings. It is only written to storage
            // when applySave is true.
            ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.AddOrUpdateLanceDef(lanceToSave);

            if (applySave)
            {
                ActiveOrDefaultSettings.SaveUserSettings();
            }
        }

        bool DeleteLance(string lanceId, bool applySave = true)
        {
            // Settings are saved only when removal succeeded and applySave is true.
            bool success = ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.RemoveLanceDef(lanceId);

            if (success && applySave)
            {
                ActiveOrDefaultSettings.SaveUserSettings();
            }

            return success;
        }

        MechDef GetMechDef(string mechID, string uniqueID = null)
        {
            if (allMechDefs == null)
            {
                return null;
            }

            // Returns the first mech whose id matches. A non-empty uniqueID must also equal the
            // mech's GUID.
            for (int i = 0; i < this.allMechDefs.Count; i++)
            {
                MechDef mechDef = allMechDefs[i];
                if (mechDef != null)
                {
                    if (string.Compare(mechID, mechDef.Description.Id) == 0)
                    {
                        if (string.IsNullOrEmpty(uniqueID) || string.Compare(uniqueID, mechDef.GUID) == 0)
                        {
                            return mechDef;
                        }
                    }
                }
            }

            return null;
        }

        PilotDef GetPilotDef(string id)
        {
            if (this.allPilotDefs == null)
            {
                return null;
            }

            // Returns the first pilot with a matching id, or null.
            for (int i = 0; i < this.allPilotDefs.Count; i++)
            {
                if (this.allPilotDefs[i] != null && string.Compare(id, this.allPilotDefs[i].Description.Id) == 0)
                {
                    return this.allPilotDefs[i];
                }
            }


            return null;
        }


        List<LanceDef.Unit> GetUnitDefList(SpawnableUnit[] units)
        {
            List<LanceDef.Unit> list = new List<LanceDef.Unit>();
            // Copies each unit's type, unit id and pilot id. Null entries are logged and skipped,
            // so the result can be shorter than the input.
            for (int i = 0; i < units.Length; i++)
            {
                if (units[i] != null)
                {
                    LanceDef.Unit unit = new LanceDef.Unit()
                    {
                        unitType = units[i].unitType,
                        unitId = units[i].UnitId,
                        pilotId = units[i].PilotId
                    };

                    list.Add(unit);
                }
                else
                {
                    Debug.LogError("Error: null entry in GetUnitDefList");
                }
            }

            return list;
        }

        public void LockMenu(bool shouldLock)
        {
            // When unlocking, the edit button stays disabled if the random overlay is active.
            this.editLanceBtn.SetState(shouldLock ? ButtonState.Unavailable : (this.randomLanceOverlay.activeInHierarchy ? ButtonState.Disabled : ButtonState.Enabled));
            this.unavailableOverlay.SetActive(shouldLock);
        }

        public LanceConfiguration GetLanceConfiguration()
        {
            LanceConfiguration lanceConfiguration = new LanceConfiguration();
            // Only slots with both a mech and a pilot become units, keyed by playerGUID.
            for (int i = 0; i < loadoutSlots.Length; i++)
            {
                LanceLoadoutSlot lanceLoadoutSlot = loadoutSlots[i];
                MechDef mechDef = null;
                PilotDef pilotDef = null;
                if (lanceLoadoutSlot.SelectedMech != null)
                {
                    mechDef = lanceLoadoutSlot.SelectedMech.MechDef;
                }
                if (lanceLoadoutSlot.SelectedPilot != null)
                {
                    pilotDef = lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef;
                }
                if (mechDef != null && pilotDef != null)
                {
                    lanceConfiguration.AddUnit(this.playerGUID, mechDef, pilotDef);
                }
            }
            return lanceConfiguration;
        }

        public override void OnPooled()
        {
            // Clears the slots and icon before pooling, so a reused panel starts empty.
            this.ClearLance();
            this.lanceIcon.sprite = null;
            base.OnPooled();

        }

        /// <summary>
        /// Lets the owner check whether the lance dropdown is currently open.
        /// </summary>
        public bool anyOpenDropdowns { get { return this.lanceDropdown.DropdownVisible; } }

        public void HideAllDropdowns()
        {
            this.lanceDropdown.HideDropdown();
        }
    }
}
