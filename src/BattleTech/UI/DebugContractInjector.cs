/*
 * Debug form for building a contract by hand. ResetContract finds the dropdowns and mood field by
 * object name and fills them in dependency order: contract types, then contracts and maps for the
 * selected type, then encounters for the selected map, then factions and difficulty. Changing the
 * type or map reloads the lists below it. The Generate and Accept buttons run Validate and then
 * call the callbacks given to Init. GetContract turns the selections into a prepared Contract or
 * hands back the one GenerateUnits built, and Update exports that contract's unit data once its
 * unit request finishes.
 */
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr( "DebugContractInjector")]
    public class DebugContractInjector : UIModule
    {
        /// <summary>
        /// Turns a list item, passed as object, into the label shown in a dropdown.
        /// </summary>
        public delegate string GetTextFunction(object theobject);

        /// <summary>
        /// Prefab that btn_ReportsClicked instantiates when no reports panel exists in the scene.
        /// </summary>
        public SGDebugReportsPanel sgDebugReportsPanel;

        /// <summary>
        /// Callbacks set by Init and invoked by the Accept, Cancel and Generate buttons; they must
        /// be set before those buttons are used.
        /// </summary>
        Action onContractInjectComplete;
        Action onContractInjectCancel;
        Action onContractGenerateUnits;

        /// <summary>
        /// Assigned in ResetContract by matching child object names; a dropdown whose name is not
        /// found stays null.
        /// </summary>
        ZENVORIADropdown contractTypeDropdown;
        ZENVORIADropdown contractDropdown;
        ZENVORIADropdown mapDropdown;
        ZENVORIADropdown encounterDropdown;
        InputField moodText;

        ZENVORIADropdown employerDropdown;
        ZENVORIADropdown employersAllyDropdown;
        ZENVORIADropdown targetDropdown;
        ZENVORIADropdown targetsAllyDropdown;
        ZENVORIADropdown neutralToAllDropdown;
        ZENVORIADropdown hostileToAllDropdown;
        ZENVORIADropdown difficultyDropdown;

        /// <summary>
        /// The map entries behind mapDropdown, each carrying its own encounter layers.
        /// </summary>
        List<BattleTech.Data.MapAndEncounters> mapAndEncounterList = new List<MapAndEncounters>();
        /// <summary>
        /// Non-null while units from GenerateUnits are still pending; Update polls it and clears it
        /// once the data is exported.
        /// </summary>
        Framework.ContractOverride generatingContractOverride = null;
        /// <summary>
        /// Contract built by GenerateUnits, which the next GetContract call returns once.
        /// </summary>
        Contract generatedContract = null;

        /// <summary>
        /// Source for the random faction picked when a faction dropdown is left unset.
        /// </summary>
        System.Random random = new System.Random();

        internal void Init(Action onContractInjectComplete, Action onContractInjectCancel, Action onGenerateUnits)
        {
            this.onContractInjectComplete = onContractInjectComplete;
            this.onContractInjectCancel = onContractInjectCancel;
            this.onContractGenerateUnits = onGenerateUnits;

            // Builds the lists straight away, so Init must run after the child dropdowns exist.
            ResetContract();
        }

        public void ResetContract()
        {
            // Passing true includes inactive children, so the form can be wired up while its panel
            // is hidden.
            foreach (ZENVORIADropdown dropdown in GetComponentsInChildren<ZENVORIADropdown>( true ))
            {
                if (dropdown.name == "drp_ContractType")
                {
                    contractTypeDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Contract" )
                {
                    contractDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Map" )
                {
                    mapDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Encounter")
                {
                    encounterDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Employer" )
                {
                    employerDropdown = dropdown;
                }
                else if( dropdown.name == "drp_EmployersAlly" )
                {
                    employersAllyDropdown = dropdown;
                } 
                else if (dropdown.name == "drp_NeutralToAll")
                {
                    neutralToAllDropdown = dropdown;
                }
                else if (dropdown.name == "drp_HostileToAll")
                {
                    hostileToAllDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Target" )
                {
                    targetDropdown = dropdown;
                }
                else if( dropdown.name == "drp_TargetsAlly")
                {
                    targetsAllyDropdown = dropdown;
                }
                else if( dropdown.name == "drp_Difficulty")
                {
                    difficultyDropdown = dropdown;
                }
            }

            foreach (InputField inputField in GetComponentsInChildren<InputField>( true ))
            {
                if (inputField.name == "txt_Mood")
                {
                    moodText = inputField;
                }
            }

            // Order matters: contracts and maps read the selected contract type, and encounters
            // read the selected map, so each list must be loaded after the one it depends on.
            LoadContractTypes();
            LoadContracts();
            LoadMaps();
            LoadEncounters();
            LoadConfigDropdowns();
        }

        public void LoadContractTypes()
        {
            // The change handler is detached while the list is rebuilt and its index reset, and
            // attached again at the end.
            contractTypeDropdown.SelectionChanged.RemoveListener( OnContractTypeChanged );

            List<ContractType_MDD> allContractTypes = Enums_MDDExtensions.SelectAllContractTypes( MetadataDatabase.Instance );

            // Remove any contract types that are not published, keeping the unset entry.
            allContractTypes.RemoveAll( contractType => !contractType.IsPublished && contractType.ContractTypeID != 0);

            LoadDropdown<ContractType_MDD>(
                contractTypeDropdown,
                allContractTypes,
                delegate(object x) { return (x as ContractType_MDD).Name; }
            );
            // Validate requires a contract type index of at least 1, so this default selection
            // does not pass until another entry is picked.
            contractTypeDropdown.SelectedIndex = 0;

            contractTypeDropdown.SelectionChanged.AddListener( OnContractTypeChanged );
        }

        private void LoadContracts()
        {
            // Uses whatever type is selected, so LoadContractTypes must have filled the dropdown
            // first.
            ContractType_MDD contractType = contractTypeDropdown.SelectedItem.Data as ContractType_MDD;
            List<Contract_MDD> allContracts = SimGame_QueryExstensions.GetContractsByTypeAndOwnership(MetadataDatabase.Instance, (int)contractType.ContractTypeID, false);
            LoadDropdown<Contract_MDD>(
                contractDropdown,
                allContracts,
                delegate (object contract) { return EmptyFallback((contract as Contract_MDD).Name, "NO CONTRACT NAME"); }
            );
            contractDropdown.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the fallback for null or empty text, otherwise the original unchanged.
        /// </summary>
        private string EmptyFallback(string original, string fallback)
        {
            if(string.IsNullOrEmpty(original))
            {
                return fallback;
            }
            return original;
        }

        private void LoadMaps()
        {
            mapDropdown.SelectionChanged.RemoveListener( OnMapChanged );

            ContractType_MDD contractType = contractTypeDropdown.SelectedItem.Data as ContractType_MDD;
            // The result is kept in mapAndEncounterList as well as shown in the dropdown.
            mapAndEncounterList = MapsAndEncounters_MDDExtensions.GetReleasedMapsAndEncountersByContractTypeAndOwnership(MetadataDatabase.Instance, (int)contractType.ContractTypeID, true);
            LoadDropdown<MapAndEncounters>(
                mapDropdown,
                mapAndEncounterList,
                delegate(object x) { return EmptyFallback((x as MapAndEncounters).Map.FriendlyName, "NO MAP FRIENDLY NAME"); }
            );

            mapDropdown.SelectedIndex = 0;
            mapDropdown.SelectionChanged.AddListener( OnMapChanged );
        }

        private void LoadEncounters()
        {
            List<EncounterLayer_MDD> entryEncounters = new List<EncounterLayer_MDD>();

            MapAndEncounters selectedMapAndEncounter = null;
            // With no map selected, entryEncounters stays empty and the encounter dropdown is
            // cleared, which makes Validate fail its empty check.
            if (mapDropdown.SelectedItem != null) { selectedMapAndEncounter = mapDropdown.SelectedItem.Data as MapAndEncounters; }
            if (selectedMapAndEncounter != null)
            {
                entryEncounters = selectedMapAndEncounter.Encounters.ToList();
            }

            LoadDropdown<EncounterLayer_MDD>(
                encounterDropdown,
                entryEncounters,
                delegate (object encounter) { return EmptyFallback((encounter as EncounterLayer_MDD).FriendlyName, "NO ENCOUNTER FRIENDLY NAME"); }
            );
            encounterDropdown.SelectedIndex = 0;
        }

        private void LoadConfigDropdowns()
        {
            List<FactionValue> factionValues = FactionEnumeration.FactionList;
            // Difficulty options run from 1 through 10; index 0 selects 1.
            List<int> contractDifficulties = new List<int>(new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });

            // The same faction list fills all six faction dropdowns, and each starts on the first
            // faction.
            LoadDropdown<FactionValue>(
                employerDropdown,
                factionValues,
                delegate (object employer) { return employer.ToString(); }
            );
            LoadDropdown<FactionValue>(
                employersAllyDropdown,
                factionValues,
                delegate (object employersAlly) { return employersAlly.ToString(); }
            );
            LoadDropdown<FactionValue>(
                neutralToAllDropdown,
                factionValues,
                delegate (object neutralToAll) { return neutralToAll.ToString(); }
            );
            LoadDropdown<FactionValue>(
                hostileToAllDropdown,
                factionValues,
                delegate (object hostileToAll) { return hostileToAll.ToString(); }
            );
            LoadDropdown<FactionValue>(
                targetDropdown,
                factionValues,
                delegate (object target) { return target.ToString(); }
            );
            LoadDropdown<FactionValue>(
                targetsAllyDropdown,
                factionValues,
                delegate (object targetsAlly) { return targetsAlly.ToString(); }
            );
            LoadDropdown<int>(
                difficultyDropdown,
                contractDifficulties,
                delegate (object difficulty) { return difficulty.ToString(); }
            );

            employerDropdown.SelectedIndex = 0;
            employersAllyDropdown.SelectedIndex = 0;
            targetDropdown.SelectedIndex = 0;
            targetsAllyDropdown.SelectedIndex = 0;
            neutralToAllDropdown.SelectedIndex = 0;
            hostileToAllDropdown.SelectedIndex = 0;
            difficultyDropdown.SelectedIndex = 0;
        }

        public static void LoadDropdown<DropdownType>(ZENVORIADropdown dropdown, List<DropdownType> dropdownContentList, GetTextFunction getTextFunction)
        {
            // Any previous options are removed, so a reload replaces the list rather than
            // appending to it.
            dropdown.Clear();

            List<ZENVORIADropdownOptionData> optionDataList = new List<ZENVORIADropdownOptionData>();

            foreach (DropdownType dropdownContent in dropdownContentList)
            {
                // The item itself is stored as the option's Data and cast back by readers; for
                // example, difficulty 3 is labelled "3" and unboxed with (int) in GetContract.
                ZENVORIADropdownOptionData option = new ZENVORIADropdownOptionData(getTextFunction(dropdownContent), dropdownContent);
                optionDataList.Add(option);
            }

            dropdown.AddRange(optionDataList);
        }

        // Dropdown Event Listeners
        #region Dropdown Event Listeners
        private void OnContractTypeChanged( ZENVORIADropdownOptionData data )
        {
            // Reloads in dependency order: contracts and maps for the new type, encounters for the
            // first map via OnMapChanged, then the mood from the newly selected contract.
            LoadContracts();
            LoadMaps();
            // OnMapChanged does not read its argument, so the contract type option is passed only
            // to fill the parameter.
            OnMapChanged( data );
            UpdateMoodText();
            Validate();
        }

        private void UpdateMoodText()
        {
            if (contractDropdown.SelectedItem == null) { return; }
            Contract_MDD contract = contractDropdown.SelectedItem.Data as Contract_MDD;
            // Seeds the mood field with the selected contract's mapMood; GetContract later writes
            // the field's text back into the override it builds.
            Framework.ContractOverride contractOverride = UnityGameInstance.BattleTechGame.DataManager.ContractOverrides.Get(contract.ContractID).Copy();
            moodText.text = contractOverride.mapMood;
        }

        private void OnMapChanged( ZENVORIADropdownOptionData data )
        {
            LoadEncounters();
            Validate();
        }
        #endregion

        protected override void Update()
        {
            base.Update();
            // Polled each frame after GenerateUnits until the override reports it is no longer
            // requesting units.
            if(generatingContractOverride != null)
            {
                if (!generatingContractOverride.IsRequestingUnits())
                {
                    DateTime now = DateTime.UtcNow;
                    // The name carries the UTC time as year_month_day_hour_minute_second, and
                    // because it is a relative path the file is written to the process's current
                    // directory.
                    string outputFilename = string.Format("UnitData_{0}.txt", now.ToString("yyyy_MM_dd_HH_mm_ss"));
                    CompatDebug.Log("Exporting data to: " + outputFilename);

                    StringBuilder sb = new StringBuilder();
                    Framework.ContractOverride.AppendLine(sb, "----------------------- Unit Data -----------------------", 0);
                    generatingContractOverride.GetSelectedUnitData(sb, 0);
                    

                    string output = sb.ToString();
                    UnityEngine.Debug.Log(output);
                    File.WriteAllText(outputFilename, output);

                    // Cleared so the export happens once per GenerateUnits call.
                    generatingContractOverride = null;
                }
            }
        }
        public void OnCombatGameDestroyed()
        {

        }
        public void DEBUG_InjectContract()
        {
            // Shows the child layout group named "ContractPanel" and then rebuilds every list.
            foreach (VerticalLayoutGroup vlg in GetComponentsInChildren<VerticalLayoutGroup>( true ))
            {
                if (vlg.name == "ContractPanel")
                {
                    vlg.gameObject.SetActive( true );
                }
            }
            ResetContract();
        }

        public void GenerateUnits(SimGameState simGameState, GameContext gameContext, GameInstance gameInstance, BattleTech.Data.DataManager dataManager)
        {
            // Cleared first so that GetContract builds a fresh contract from the current
            // selections instead of returning an earlier one.
            generatedContract = null;
            generatedContract = GetContract(simGameState, gameContext, gameInstance, dataManager);
            generatedContract.Override.SetupContract(generatedContract);
            generatedContract.Override.GenerateUnits(dataManager, simGameState.CurrentDate, simGameState.CompanyTags);
            // The contract stays in generatedContract as well, so the next GetContract returns
            // this same contract with its generated units.
            generatingContractOverride = generatedContract.Override;
        }

        internal Contract GetContract( SimGameState simGameState, GameContext gameContext, GameInstance gameInstance, BattleTech.Data.DataManager dataManager)
        {
            // A contract from GenerateUnits is handed out once and then forgotten; later calls
            // build new contracts.
            if (generatedContract != null)
            {
                Contract returnContract = generatedContract;
                generatedContract = null;
                return returnContract;
            }

            ContractTypeValue contractTypeValue = ContractTypeEnumeration.GetContractTypeByInt((contractTypeDropdown.SelectedItem.Data as ContractType_MDD).ContractTypeID);

            Contract_MDD contract = contractDropdown.SelectedItem.Data as Contract_MDD;
            // The selected contract's override is fetched by ID, and its mapMood and difficulty
            // are then set from the form.
            Framework.ContractOverride contractOverride = dataManager.ContractOverrides.Get( contract.ContractID ).Copy();
            contractOverride.mapMood = moodText.text;

            // Each unset faction gets its own random pick, so two unset dropdowns can end up with
            // different factions.
            FactionValue employerFaction = GetFaction(employerDropdown);
            FactionValue employersAllyFaction = GetFaction(employersAllyDropdown);
            FactionValue targetFaction = GetFaction(targetDropdown);
            FactionValue targetsAllyFaction = GetFaction(targetsAllyDropdown);
            FactionValue neutralToAllFaction = GetFaction(neutralToAllDropdown);
            FactionValue hostileToAllFaction = GetFaction(hostileToAllDropdown);

            Map_MDD map = (mapDropdown.SelectedItem.Data as MapAndEncounters).Map;

            EncounterLayer_MDD encounterLayer = encounterDropdown.SelectedItem.Data as EncounterLayer_MDD;

            // The difficulty option's Data is the boxed int stored by LoadConfigDropdowns.
            contractOverride.difficulty = (int)difficultyDropdown.SelectedItem.Data;

            Contract contractInstance =
                new Contract( 
                    map.MapName, 
                    map.MapPath, 
                    encounterLayer.EncounterLayerGUID, 
                    contractTypeValue, 
                    gameInstance, 
                    contractOverride, 
                    gameContext, 
                    true
                );
            // Applies the six factions, the map's biome skin and the current star system to the
            // new contract.
            simGameState.PrepContract(contractInstance, employerFaction, employersAllyFaction, targetFaction, targetsAllyFaction, neutralToAllFaction, hostileToAllFaction, map.BiomeSkinEntry.BiomeSkin, 0, simGameState.CurSystem);

            return contractInstance;
        }

        private FactionValue GetFaction(ZENVORIADropdown factionDropdown)
        {
            FactionValue faction = (FactionValue)factionDropdown.SelectedItem.Data;
            // A null or unset faction falls back to a random procedural contract faction.
            if (faction == null || faction.IsInvalidUnset)
            {
                faction = GetRandomFaction();
            }
            return faction;
        }

        private FactionValue GetRandomFaction()
        {
            List<FactionValue> proceduralContractFactionList = FactionEnumeration.ProceduralContractFactionList;
            // Next(Count) returns 0 to Count-1, so any entry of the list can be chosen.
            return proceduralContractFactionList[random.Next(proceduralContractFactionList.Count)];
        }

        /// <summary>
        /// Requires a contract type other than index 0 and non-empty contract, map and encounter
        /// lists; every check runs even after one fails.
        /// </summary>
        public bool Validate()
        {
            bool isValid = true;
            if(!ValidateDropDownSelection( contractTypeDropdown, 1 ))
            {
                isValid = false;
            }
            if (!ValidateDropDownSelection( contractDropdown, 0 ))
            {
                isValid = false;
            }
            if (!ValidateDropDownSelection( mapDropdown, 0 ))
            {
                isValid = false;
            }
            if (!ValidateDropDownSelection( encounterDropdown, 0 ))
            {
                isValid = false;
            }
            return isValid;
        }

        public bool ValidateDropDownSelection( ZENVORIADropdown dropdown, int minValue )
        {
            bool isValid = true;
            // For example, contract type index 0 against a minimum of 1 fails, as does any
            // dropdown with no options.
            if (dropdown.Count == 0 || dropdown.SelectedIndex < minValue)
            {
                isValid = false;
            }
            return isValid;
        }

        // Button Event Listeners
        #region Button Event Listeners
        public void btn_GenerateClicked()
        {
            bool isValid = Validate();
            if (isValid)
            {
                // The Generate callback runs only when the selections validate.
                onContractGenerateUnits.Invoke();
            }
        }

        public void btn_AcceptClicked()
        {
            bool isValid = Validate();
            if (isValid)
            {
                onContractInjectComplete.Invoke();
            }
        }

        public void btn_CancelClicked()
        {
            // The form is rebuilt before the cancel callback runs.
            ResetContract();
            onContractInjectCancel.Invoke();
        }
        public void btn_ReportsClicked()
        {
            SGDebugReportsPanel reportPanel = FindObjectOfType<SGDebugReportsPanel>();
            // An existing reports panel anywhere in the scene is reused; otherwise a new one is
            // created beside this form and anchored at its parent's origin.
            if (reportPanel == null)
            {
                reportPanel = Instantiate(sgDebugReportsPanel);
                reportPanel.transform.SetParent(transform.parent);
                reportPanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
        }

        #endregion
    }
}
