/*
 * Drives the skirmish map panel, where three dropdowns pick a map, one of that map's encounters
 * and a lighting mood, and holds the result in selected and selectedMood. PopulateLocalMaps or
 * PopulateMultiplayerMaps loads maps from the metadata database and fills mapOptions in step with
 * the dropdown, so an option index can be turned back into a MapAndEncounters. Choosing a map
 * rebuilds the encounter dropdown and selects its first entry. Each change raises
 * OnMapSettingsUpdated, and encounter changes also refresh the attached SkirmishMenu.
 * DisplayContract copies a session contract onto the controls and needs the maps populated first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SK_MapPanel")]
    public class SkirmishMapModule : UIModule
    {
        [SerializeField] private Image mapImage;
        [SerializeField] private LocalizableText mapImageTxt;
        [SerializeField] private Dropdown mapList;
        [SerializeField] private Image mapArrow;
        [SerializeField] private Dropdown dropList;
        [SerializeField] private Image dropArrow;
        [SerializeField] private Dropdown moodList;
        [SerializeField] private Image moodListArrow;
        [SerializeField] private GameObject disabledOverlay;
        [SerializeField] public UnityEvent OnMapSettingsUpdated;

        /// <summary>
        /// Internal map names in dropdown order, one per playableLevels entry, used to turn an
        /// option index into a map.
        /// </summary>
        private List<string> mapOptions = new List<string>();
        private List<MapAndEncounters> playableLevels;
        /// <summary>
        /// Encounters of the selected map, in the same order as the encounter dropdown options, so
        /// an option index picks the encounter.
        /// </summary>
        private List<EncounterLayer_MDD> validEncounters = new List<EncounterLayer_MDD>();
        private MapAndEncounters selected;
        private string selectedMood;
        public int selectedMoodIndex;
        /// <summary>
        /// With one entry, the mood dropdown has one option and Init's random pick is always index
        /// 0.
        /// </summary>
        public static readonly string[] BattleMoods = new[] {"Baseline"};


        public MapAndEncounters SelectedEncounter => selected;
        public string SelectedMood => selectedMood;

        SkirmishMenu skirmishMenu;
        bool settingsPopulated;
        bool mapPopulated;

        /// <summary>
        /// True only after Init has run and one of the populate methods has filled the map list.
        /// </summary>
        public bool Ready => settingsPopulated && mapPopulated;
        /// <summary>
        /// False when nothing is selected or the map has no active encounter, so the contract type
        /// is never read from null.
        /// </summary>
        public bool IsSkirmish => selected != null && selected.HasActiveEncounter && selected.ActiveEncounter.ContractTypeValue.IsSkirmish;

        public static string GetMoodName(int val)
        {
            // Out-of-range values return null rather than throwing: GetMoodName(0) gives
            // "Baseline" and GetMoodName(1) gives null.
            if (val >= BattleMoods.Length || val < 0)
            {
                return null;
            }
            
            return BattleMoods[val].Replace("_", "");
        }
        
        public override void Init()
        {
            // A fresh event here drops any listeners that were added before Init.
            OnMapSettingsUpdated = new UnityEvent();
            settingsPopulated = false;
            mapPopulated = false;
            base.Init();
            moodList.ClearOptions();
            List<string> moods = new List<string>();
            for (int i = 0; i < BattleMoods.Length; i++)
            {
                moods.Add(BattleMoods[i].Replace("_", " "));
            }
            moodList.AddOptions(moods);
            // The integer Range excludes its upper bound, so x is a valid index from 0 to
            // Length-1.
            int x = UnityEngine.Random.Range(0, BattleMoods.Length);
            moodList.value = x;
            OnMoodSelected(x);
            // Replacing the listeners rather than adding one keeps repeated Init calls from
            // stacking OnMoodSelected.
            moodList.onValueChanged.RemoveAllListeners();
            moodList.onValueChanged.AddListener(OnMoodSelected);
            
            var session = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
            if (session != null && session.ActiveContract != null)
            {
                // Clients get the overlay so only the host can change the map settings.
                if (!session.IsHost)
                {
                    SetInteractable(false);
                }
                DisplayContract(session.ActiveContract);
            }

            settingsPopulated = true;
        }

        public void PopulateLocalMaps()
        {
            mapList.ClearOptions();
            playableLevels = MetadataDatabase.Instance.GetReleasedMapsAndEncounters(true, false, true);
            // The local list holds the results of the first query followed by those of the second,
            // so index 0 comes from the first query.
            playableLevels.AddRange(MetadataDatabase.Instance.GetReleasedMapsAndEncounters(false, true, true));
            PopulateMap();
        }

        public void PopulateMultiplayerMaps()
        {
            mapList.ClearOptions();
            playableLevels = MetadataDatabase.Instance.GetReleasedMapsAndEncounters(false, true, true);
            PopulateMap();
        }

        private void PopulateMap()
        {
            // Clearing first keeps mapOptions indices aligned with the options being added to the
            // dropdown.
            mapOptions.Clear();
            List<string> levels = new List<string>();
            foreach (var level in playableLevels)
            {
                levels.Add(level.Map.FriendlyName);
                mapOptions.Add(level.Map.MapName);
            }
            mapList.AddOptions(levels);


            mapList.onValueChanged.RemoveAllListeners();
            mapList.onValueChanged.AddListener(OnMapSelected);
            // Selects the first map in code, which fills the encounter list and picks encounter 0
            // before the encounter listener is attached below.
            OnMapSelected(0);
            dropList.onValueChanged.RemoveAllListeners();
            dropList.onValueChanged.AddListener(OnEncounterSelected);
            mapPopulated = true;
        }

        public void SetInteractable(bool isInteractable)
        {
            if (isInteractable)
            {
                disabledOverlay.SetActive(false);
                return;
            }
            disabledOverlay.SetActive(true);
            
        }

        public void DisplayContract(Contract contract)
        {
            // A contract whose map is not in the current list is ignored, and the existing
            // selection stays.
            int index = mapOptions.IndexOf(contract.mapName);
            if (index < 0)
            {
                return;
            }
            OnMapSelected(index);
            mapList.value = index;
            OnMoodSelected(contract.mapMoodIndex);
            moodList.value = contract.mapMoodIndex;
            // Selects the first dropdown option whose text matches the active encounter's friendly
            // name. If none matches, the encounter stays as OnMapSelected left it.
            for (int i = 0; i < dropList.options.Count; i++)
            {
                if (dropList.options[i].text == selected.ActiveEncounter.FriendlyName)
                {
                    dropList.value = i;
                    OnEncounterSelected(i);
                    return;
                }
            }
        }

        public bool CanPlay()
        {
            return selected != null;
        }

        private void OnMoodSelected(int val)
        {
            // Indexes BattleMoods without GetMoodName's range check, so val must lie from 0 to
            // Length-1.
            selectedMood = BattleMoods[val].Replace("_", "");
            selectedMoodIndex = val;
            OnMapSettingsUpdated?.Invoke();
        }

        private void OnMapSelected(int res)
        {
            // Takes the first level whose MapName equals the chosen option's name.
            selected = playableLevels.FirstOrDefault(x => x.Map.MapName == mapOptions[res]);
            dropList.ClearOptions();
            List<string> encounters = new List<string>();
            validEncounters.Clear();
            foreach (var enc in selected.Encounters)
            {
                // Shows Name when FriendlyName is null or empty.
                encounters.Add(string.IsNullOrEmpty(enc.FriendlyName) ? enc.Name : enc.FriendlyName);
                validEncounters.Add(enc);
            }

            selected.ActiveEncounter = validEncounters[0];
            if (encounters.Count > 0)
            {
                dropList.AddOptions(encounters);
            }
            
            // The dropdown is usable only when there is a choice, so a map with one encounter
            // shows it disabled in the inactive colors.
            dropList.enabled = encounters.Count > 1;
            dropList.captionText.color = encounters.Count > 1 ? SkirmishMenu.ACTIVE_COLOR : SkirmishMenu.INACTIVE_COLOR;
            dropArrow.color = encounters.Count > 1 ? SkirmishMenu.ACTIVE_ARROW_COLOR : SkirmishMenu.INACTIVE_COLOR;
            
            dropList.value = 0;
            OnEncounterSelected(0);

            mapImage.sprite = null;

            OnMapSettingsUpdated?.Invoke();
        }

        private void OnEncounterSelected(int res)
        {
            // res is a dropdown index and maps straight into validEncounters.
            selected.ActiveEncounter = validEncounters[res];
            if (skirmishMenu != null)
            {
                skirmishMenu.UpdateAllMenus();
            }
            OnMapSettingsUpdated?.Invoke();
        }        

        public void SetSkirmishMenu(SkirmishMenu menu)
        {
            skirmishMenu = menu;
        }
        
        /// <summary>
        /// Dropping the level list means a pooled module must be populated again before it can be
        /// used.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            playableLevels = null;
            mapPopulated = false;
            mapPopulated = false;

        }
        
        /// <summary>
        /// Called with no argument, this makes all three dropdowns interactable. It works
        /// separately from the overlay that SetInteractable toggles.
        /// </summary>
        public void SetDisabled(bool isDisabled = false)
        {
            dropList.interactable = !isDisabled;
            mapList.interactable = !isDisabled;
            moodList.interactable = !isDisabled;
        }
    }

}
