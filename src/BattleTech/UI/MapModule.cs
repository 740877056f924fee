/*
 * A map and mood picker built on two dropdowns. LoadMultiplayerMaps fills the map dropdown with
 * released maps, selects the configured default map, builds the mood list for its biome and loads
 * its preview sprite. UpdateMoodList rebuilds the mood dropdown only when the biome skin changes
 * or the list is empty, falling back to the "Baseline" mood. SetBattleMoods picks a random mood
 * unless selectDefaultMood is set, which holds only during LoadMultiplayerMaps.
 * DropdownSelectionChanged raises OnSelectionChanged, reloads the preview when the map changed,
 * then refreshes moods. OnPooled empties both dropdowns, the listeners and the preview.
 */
using BattleTech.Data;
using BattleTech.Rendering.Mood;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_mapModule")]
    public class MapModule : UIModule
    {
        /// <summary>
        /// The biome whose moods are currently listed; UpdateMoodList compares against it to skip
        /// needless rebuilds.
        /// </summary>
        private Biome.BIOMESKIN currentBiomeSkin;

        [Header("Map Module")]
        [SerializeField]
        public UnityEvent OnSelectionChanged;

        [SerializeField]
        private Sprite defaultMapPreviewImage;

        [SerializeField]
        private Image mapPreviewImage;

        [SerializeField]
        private LocalizableText previewUnavailableText;

        [SerializeField]
        private ZENVORIA_Dropdown mapDropdown;

        [SerializeField]
        private ZENVORIA_Dropdown mapMoodDropdown;

        /// <summary>
        /// Id of the most recently requested preview sprite; the load-failure callback compares
        /// against it.
        /// </summary>
        private string targetMapImage;

        /// <summary>
        /// True only inside LoadMultiplayerMaps, so the configured default mood is chosen instead
        /// of a random one.
        /// </summary>
        private bool selectDefaultMood;

        /// <summary>
        /// The getter returns null without a dropdown or selection. The setter matches by MapName,
        /// not by reference, and refreshes moods whether or not a match is found.
        /// </summary>
        public MapAndEncounters SelectedMap
        {
            get
            {
                if (mapDropdown == null || mapDropdown.selectedOption == null)
                {
                    return null;
                }
                return mapDropdown.selectedOption.data as MapAndEncounters;
            }
            set
            {
                if (mapDropdown == null || mapDropdown.options.Count == 0 || value == null)
                {
                    UpdateMoodList();
                }
                else
                {
                    // Assumes every map option carries a MapAndEncounters.
                    ZENVORIA_Dropdown.OptionData optionData = mapDropdown.options.FirstOrDefault((ZENVORIA_Dropdown.OptionData o) => ((MapAndEncounters)o.data).Map.MapName == value.Map.MapName);
                    if (optionData == null)
                    {
                        UpdateMoodList();
                        return;
                    }
                    mapDropdown.value = mapDropdown.options.IndexOf(optionData);
                    UpdateMoodList();
                }
            }
        }

        public BattleMood SelectedMood
        {
            get
            {
                if (mapMoodDropdown == null || mapMoodDropdown.selectedOption == null)
                {
                    return null;
                }
                return mapMoodDropdown.selectedOption.data as BattleMood;
            }
            set
            {
                if (mapMoodDropdown == null || mapMoodDropdown.options.Count == 0 || value == null)
                {
                    return;
                }
                // Matches by mood Name. An unknown or null mood leaves the current selection
                // unchanged.
                ZENVORIA_Dropdown.OptionData optionData = mapMoodDropdown.options.FirstOrDefault((ZENVORIA_Dropdown.OptionData o) => ((BattleMood)o.data).Name.Equals(value.Name));
                if (!(optionData == null))
                {
                    mapMoodDropdown.value = mapMoodDropdown.options.IndexOf(optionData);
                }
            }
        }

        private void UpdateMoodList()
        {
            // With no map selected the skin stays generic, which sends the list to the Baseline
            // fallback.
            Biome.BIOMESKIN bIOMESKIN = Biome.BIOMESKIN.generic;
            MapAndEncounters selectedMap = SelectedMap;
            if (selectedMap != null)
            {
                bIOMESKIN = selectedMap.Map.BiomeSkinEntry.BiomeSkin;
            }
            // When the biome is unchanged and moods are already listed, the current mood choice is
            // kept. Switching between two maps of the same biome therefore keeps the chosen mood.
            if (currentBiomeSkin == bIOMESKIN && mapMoodDropdown != null && mapMoodDropdown.options.Count > 0)
            {
                return;
            }
            currentBiomeSkin = bIOMESKIN;
            TagSet tagSet = new TagSet();
            if (UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive())
            {
                // Network games add the arena tag, which is passed with the biome to the mood
                // query.
                tagSet.Add("mood_mapTypeArena");
            }
            List<Mood_MDD> moods = new List<Mood_MDD>();
            // Fetched up front because both fallbacks below use it.
            Mood_MDD baselineMood = MetadataDatabase.Instance.GetMood("Baseline");
            if (currentBiomeSkin == Biome.BIOMESKIN.UNDEFINED || currentBiomeSkin == Biome.BIOMESKIN.generic)
            {
                Debug.LogWarning($"Invalid biome skin [{currentBiomeSkin}]. Populating mood list with [Baseline].", this);
                moods.Add(baselineMood);
            }
            else
            {
                moods = MetadataDatabase.Instance.GetSupportedMoodsForBiome(currentBiomeSkin, tagSet);
            }
            // Second fallback, covering a valid biome whose query returns no moods.
            if (moods.Count == 0)
            {
                Debug.LogWarning($"No valid moods were found for biome [{currentBiomeSkin}]. Populating mood list with [Baseline].", this);
                moods.Add(baselineMood);
            }
            List<BattleMood> battleMoods = new List<BattleMood>();
            foreach (Mood_MDD item in moods)
            {
                BattleMood battleMood = new BattleMood
                {
                    Name = item.Name,
                    FriendlyName = item.FriendlyName,
                    Path = "MOOD_PATH_UNSET"
                };
                battleMoods.Add(battleMood);
            }
            SetBattleMoods(battleMoods.ToArray());
        }

        public void SetInteractable(bool interactable)
        {
            mapDropdown.interactable = interactable;
            mapMoodDropdown.interactable = interactable;
        }

        /// <summary>
        /// Listeners are invoked before the mood list is rebuilt. Only the string "Map" reloads the
        /// preview; any other value only refreshes moods.
        /// </summary>
        public void DropdownSelectionChanged(string dropdown)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged.Invoke();
            }
            if (dropdown == "Map")
            {
                UpdateMapImage();
            }
            UpdateMoodList();
        }

        public override void Init()
        {
            base.Init();
            UpdateMoodList();
            // Replaces the event after the first mood refresh, dropping any listeners attached
            // before Init.
            OnSelectionChanged = new UnityEvent();
        }

        public void LoadMultiplayerMaps()
        {
            selectDefaultMood = true;
            if (mapDropdown == null)
            {
                return;
            }
            mapDropdown.ClearOptions();
            List<MapAndEncounters> releasedMapsAndEncounters = MetadataDatabase.Instance.GetReleasedMapsAndEncounters(false, true, true);
            mapDropdown.AddOptions(releasedMapsAndEncounters.Select((MapAndEncounters map) => new ZENVORIA_Dropdown.OptionData(map.Map.FriendlyName, map)).ToList());
            if (mapDropdown.options.Count > 0)
            {
                // Passing 0 makes the first map the fallback when the default name is not found.
                int defaultSelection = GetDefaultMapSelection(0);
                mapDropdown.value = defaultSelection;
            }
            UpdateMoodList();
            UpdateMapImage();
            selectDefaultMood = false;
        }

        /// <summary>
        /// Returns the index of the first option whose MapName equals the single-player or
        /// multiplayer default, chosen by whether a network game is active. For options [A, B, C]
        /// with default B it returns 1; otherwise it returns the passed value.
        /// </summary>
        public int GetDefaultMapSelection(int defaultSelection)
        {
            int optionIndex = 0;
            ApplicationConstants applicationConstants = UnityGameInstance.BattleTechGame.ApplicationConstants;
            string value = ((!UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive()) ? applicationConstants.DefaultSinglePlayerMapName : applicationConstants.DefaultMultiplayerMapName);
            foreach (ZENVORIA_Dropdown.OptionData option in mapDropdown.options)
            {
                if ((option.data as MapAndEncounters).Map.MapName == value)
                {
                    defaultSelection = optionIndex;
                    break;
                }
                optionIndex++;
            }
            return defaultSelection;
        }

        public bool HasOptions()
        {
            // Both dropdowns need at least one option for this to return true.
            if (mapDropdown.options.Count > 0)
            {
                return mapMoodDropdown.options.Count > 0;
            }
            return false;
        }

        public void SetBattleMoods(BattleMood[] moods)
        {
            if (mapMoodDropdown == null)
            {
                return;
            }
            mapMoodDropdown.ClearOptions();
            mapMoodDropdown.AddOptions(moods.Select((BattleMood m) => new ZENVORIA_Dropdown.OptionData(m.FriendlyName, m)).ToList());
            if (mapMoodDropdown.options.Count > 0)
            {
                // The integer Random.Range excludes its upper bound, so 4 options give an index
                // from 0 to 3.
                int moodIndex = UnityEngine.Random.Range(0, mapMoodDropdown.options.Count);
                if (selectDefaultMood)
                {
                    // The random index is kept if the default mood name is not among the options.
                    moodIndex = GetDefaultMoodSelection(moodIndex);
                }
                mapMoodDropdown.value = moodIndex;
            }
        }

        /// <summary>
        /// Same lookup as GetDefaultMapSelection, but it matches the mood Name against the default
        /// mood constants.
        /// </summary>
        public int GetDefaultMoodSelection(int defaultSelection)
        {
            int optionIndex = 0;
            ApplicationConstants applicationConstants = UnityGameInstance.BattleTechGame.ApplicationConstants;
            string value = ((!UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive()) ? applicationConstants.DefaultSinglePlayerMoodName : applicationConstants.DefaultMultiplayerMoodName);
            foreach (ZENVORIA_Dropdown.OptionData option in mapMoodDropdown.options)
            {
                if ((option.data as BattleMood).Name == value)
                {
                    defaultSelection = optionIndex;
                    break;
                }
                optionIndex++;
            }
            return defaultSelection;
        }

        private void UpdateMapImage()
        {
            // Cleared first. With no map selected nothing is requested and the current preview
            // stays as it is.
            targetMapImage = null;
            MapAndEncounters selectedMap = SelectedMap;
            if (selectedMap != null)
            {
                targetMapImage = selectedMap.Map.MapName + "_icon";
                // Success is handled by the per-sprite callback, and this completion callback
                // handles only failure. A map named Foo requests the sprite "Foo_icon".
                LoadRequest loadRequest = uiManager.dataManager.CreateLoadRequest(delegate (LoadRequest request)
                {
                    // Compares against the field at callback time, so if another map was selected
                    // in the meantime, a failure of the earlier sprite is ignored.
                    if (request.FailedRequests.Find((VersionManifestEntry x) => x.Id == targetMapImage) != null)
                    {
                        SetMapPreview(null);
                    }
                }, synchronous: false);
                loadRequest.AddLoadRequest(BattleTechResourceType.Sprite, targetMapImage, delegate (string id, Sprite sprite)
                {
                    SetMapPreview(sprite);
                }, allowRequestOverrides: false);
                loadRequest.ProcessRequests();
            }
        }

        private void SetMapPreview(Sprite previewImage)
        {
            if (previewImage == null)
            {
                // A null sprite shows the default image and the unavailable message.
                mapPreviewImage.sprite = defaultMapPreviewImage;
                previewUnavailableText.enabled = true;
                previewUnavailableText.SetText("SURVEILLANCE DATA UNAVAILABLE");
            }
            else
            {
                mapPreviewImage.sprite = previewImage;
                previewUnavailableText.enabled = false;
            }
            // Resetting to white undoes the black tint that SetMapPreviewLoading applies.
            mapPreviewImage.color = Color.white;
        }

        private void SetMapPreviewLoading()
        {
            mapPreviewImage.sprite = null;
            mapPreviewImage.color = Color.black;
            previewUnavailableText.enabled = true;
            previewUnavailableText.SetText("SURVEILLANCE DATA LOADING");
        }

        private Sprite LoadSpriteFromPng_EDITOR(string pngPath)
        {
            return null;
        }

        /// <summary>
        /// Empties options, listeners and the sprite so a pooled instance starts blank when reused.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            mapMoodDropdown.ClearOptions();
            mapDropdown.ClearOptions();
            OnSelectionChanged.RemoveAllListeners();
            mapPreviewImage.sprite = null;
        }

        public bool anyOpenDropdowns
        {
            get
            {
                // True when either dropdown's list is open.
                if (!mapDropdown.DropdownVisible)
                {
                    return mapMoodDropdown.DropdownVisible;
                }
                return true;
            }
        }

        public void HideAllDropdowns()
        {
            mapDropdown.Hide();
            mapMoodDropdown.Hide();
        }
    }
}
