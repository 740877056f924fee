using BattleTech.Data;
using BattleTech.Network;
using BattleTech.Network.Models;
using BattleTech.Rendering.Mood;
 using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static BattleTech.UI.TMProWrapper.ZENVORIA_Dropdown;
using ZENVORIAEventTrigger = UnityEngine.EventSystems.EventTrigger;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_lobbySettingsPanel")]
    public class SkirmishLobbyConfigurationPanel : UIModule
    {

        [Header("Lobby Creation Fields")]
        [SerializeField] private ZENVORIA_InputField _lobbyNameField;
        [SerializeField] private ZENVORIADropdown _lanceSizeDropdown;
        [SerializeField] private GameObject _lanceSizeContainer;
        [SerializeField] private ZENVORIADropdown _timerDropdown;
        [SerializeField] private ZENVORIAToggle _stockMechsToggle;
        [SerializeField] private ZENVORIAToggle _fullLanceToggle;

        [Header("Map Module")]
        [SerializeField] private Sprite defaultMapPreviewImage;
        [SerializeField] private Image mapPreviewImage;
        [SerializeField] private ZENVORIADropdown _mapDropdown;
        [SerializeField] private ZENVORIADropdown _moodDropdown;

        [Header("Password Fields")]
        [SerializeField] private GameObject _passwordFieldInputContainer;
        [SerializeField] private ZENVORIA_InputField _passwordField;
        [SerializeField] private ZENVORIAToggle _privateLobbyToggle;

        [Header("Stateful Objects")]
        [SerializeField] private GameObject _lobbyAgeContainer;
        [SerializeField] private GameObject _passwordFieldContainer;
        [SerializeField] private LocalizableText _lobbyAgeText;
        [SerializeField] private LocalizableText _lobbyStatusText;

        [SerializeField] private GameObject _lanceSizeReadOnlyContainer;
        [SerializeField] private LocalizableText _lanceSizeText;
        [SerializeField] private GameObject _requireFullLanceReadOnlyContainer;
        [SerializeField] private GameObject _stockMechsReadOnlyContainer;

        [SerializeField] private GameObject _stockMechsContainer;
        [SerializeField] private GameObject _requireFullLanceContainer;
        [SerializeField] private LocalizableText _requireFullLanceText;
        [SerializeField] private LocalizableText _stockMechsOnlyText;

        [Header("Events")]
        [SerializeField] public UnityEvent OnSettingsChanged;
        private MultiplayerSkirmishLobby.SkirmishLobbyState _lobbyState;
        private bool _isLobbyEditable;
        private bool _isMatchEditable;
        private string targetMapImage;
        private Biome.BIOMESKIN currentBiomeSkin;
        private bool selectDefaultMood;

        public MultiplayerSkirmishLobby.SkirmishLobbyState LobbyState
        {
            get => _lobbyState;
            set => SetState(value);
        }

        public string LobbyName
        {
            get => _lobbyNameField.text;
            set => _lobbyNameField.SetText(value);
        }

        public bool IsPrivateLobby => _privateLobbyToggle.IsToggled();
        public string Password => _passwordField.text;

        public LanceSizeDef MaxLanceSize
        {
            get => _lanceSizeDropdown.SelectedItem == null ? null : _lanceSizeDropdown.SelectedItem.Data as LanceSizeDef;

            set => _lanceSizeText.SetText(value.DisplayName);
        }

        public int TurnTimer
        {
            get => (int)_timerDropdown.SelectedItem.Data;
            set
            {
                var option = _timerDropdown.DataSource.FirstOrDefault(ds => (int)ds.Data == value);
                if (option == null)
                {
                    return;
                }

                _timerDropdown.SetSelectedItem(option);
            }
        }

        public bool StockMechsOnly
        {
            get => _stockMechsToggle.IsToggled();
            set
            {
                _stockMechsToggle.SetState(value ? ButtonState.Selected : ButtonState.Enabled);
                _stockMechsOnlyText.SetText(value ? "Stock Mechs Only" : "Custom Mechs Allowed");
            }
        }

        public bool RequireFullLance
        {
            get => _fullLanceToggle.IsToggled();

            set
            {
                _fullLanceToggle.SetState(value ? ButtonState.Selected : ButtonState.Enabled);
                _requireFullLanceText.SetText(value ? "Full Lance" : "Partial Lance");
            }
        }

        public string LobbyAge => _lobbyAgeText.text;

        public void SetLobbyAgeText(string value, params object[] args)
        {
            _lobbyAgeText.SetText(value, args);
        }
        
        public bool IsLobbyEditable
        {
            get => _isLobbyEditable;
            set => SetLobbyEditable(value);
        }

        public bool IsMatchEditable
        {
            get => _isMatchEditable;
            set => SetMatchEditable(value);
        }

        public override void Init()
        {
            base.Init();
            _lobbyNameField.Select();
            OnSettingsChanged = new UnityEvent();
            SetState(MultiplayerSkirmishLobby.SkirmishLobbyState.LobbyNotLive, true);
        }

        public void SetLobbyEditable(bool isEditable)
        {
            _isLobbyEditable = isEditable;
            _passwordFieldContainer.SetActive(isEditable);
            _lobbyAgeContainer.SetActive(!isEditable);
            _lobbyNameField.readOnly = !isEditable;
        }

        public void SetMatchEditable(bool isEditable)
        {
            _isMatchEditable = isEditable;
            _timerDropdown.SetReadOnly(!isEditable);
            _moodDropdown.SetReadOnly(!isEditable);
            _mapDropdown.SetReadOnly(!isEditable);

            _lanceSizeContainer.SetActive(isEditable);
            _lanceSizeReadOnlyContainer.SetActive(!isEditable);

            _stockMechsContainer.SetActive(isEditable);
            _stockMechsReadOnlyContainer.SetActive(!isEditable);

            _requireFullLanceContainer.SetActive(isEditable);
            _requireFullLanceReadOnlyContainer.SetActive(!isEditable);
        }

        private void SetDropdownComparer()
        {
            _mapDropdown.ListViewItemSorter = new ZENVORIADropdownDataComparer();
            _moodDropdown.ListViewItemSorter = new ZENVORIADropdownDataComparer();
        }

        public void UpdateBattleValueList()
        {
            _lanceSizeDropdown.Clear();
            _lanceSizeDropdown.AddRange(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions
                .Select(d => new ZENVORIADropdownOptionData(d.DisplayName, d)));

            _lanceSizeDropdown.SelectedIndex = 0;
        }

        public void UpdateTimerValueList()
        {
            _timerDropdown.Clear();
            _timerDropdown.AddRange(MultiplayerMenuOptions
                .PhaseTimeLimits.Select(ptl => new ZENVORIADropdownOptionData(ptl.text, ptl.data)));
            _timerDropdown.SetSelectedItem(2);
        }

        public void SetState(
            MultiplayerSkirmishLobby.SkirmishLobbyState newState,
            bool forceUpdate = false)
        {
            if (newState == _lobbyState && !forceUpdate)
            {
                return;
            }

            switch (newState)
            {
                case MultiplayerSkirmishLobby.SkirmishLobbyState.LobbyNotLive:
                    // pull in matches and maps first so that we can set the dropdown values in the lobby and match config settings
                    LoadMultiplayerMaps();

                    // primary states
                    SetLobbyEditable(true);
                    SetMatchEditable(true);
                    _lobbyNameField.SetText(string.Empty);
                    _passwordField.SetText(string.Empty);


                    // match setting states
                    // Default to Stock and Full
                    _fullLanceToggle.SetState(ButtonState.Selected);
                    RequireFullLance = true;

                    _stockMechsToggle.SetState(ButtonState.Selected);
                    StockMechsOnly = true;


                    _privateLobbyToggle.SetState(ButtonState.Enabled);

                    UpdateBattleValueList();
                    UpdateTimerValueList();
                    RefreshPasswordVisibility();
                    break;
                case MultiplayerSkirmishLobby.SkirmishLobbyState.WaitingForOpponent:
                    SetLobbyEditable(false);
                    break;
            }

            _lobbyState = newState;
        }

        public void SetLobbyStatusText(string text)
        {
            _lobbyStatusText.SetText(text);
        }

        public void UpdateWithSettings(MultiplayerLobbySettings settings)
        {
            StockMechsOnly = settings.StockMechsOnly;
            RequireFullLance = settings.RequireFullLance;
            MaxLanceSize = settings.MaxLanceSize;
            SelectedMap = settings.Map;
            SelectedMood = settings.Mood;
            LobbyName = settings.LobbyName;
            TurnTimer = settings.PhaseLength;
            _privateLobbyToggle.SetToggled(!string.IsNullOrEmpty(settings.LobbyPasswordHash));
           }

        public void ReceiveToggle(string toggle)
        {
            OnSettingsChanged?.Invoke();

            switch (toggle)
            {
                case "Require Full Lance":
                    RequireFullLance = _fullLanceToggle.IsChecked();
                    OnSettingsChanged?.Invoke();
                    break;
                case "Require Stock Mechs":
                    StockMechsOnly = _stockMechsToggle.IsChecked();
                    OnSettingsChanged?.Invoke();
                    break;
                case "Private Lobby":
                    OnSettingsChanged?.Invoke();
                    RefreshPasswordVisibility();
                    break;
            }
        }

        public void RefreshPasswordVisibility()
        {
            var isPasswordVisible = _privateLobbyToggle.IsToggled();

            _passwordFieldInputContainer.SetActive(isPasswordVisible);
            if (!isPasswordVisible)
            {
                _passwordField.SetText(string.Empty);
            }
        }

        public override void OnPooled()
        {
            base.OnPooled();
            mapPreviewImage.sprite = null;
            _moodDropdown.Clear();
            _mapDropdown.Clear();
            OnSettingsChanged.RemoveAllListeners();
            _privateLobbyToggle.SetState(ButtonState.Enabled);
            RefreshPasswordVisibility();
            _lobbyNameField.SetText(string.Empty);
        }

        #region User Invoked Behaviors

        public void DropdownSelectionChanged(string dropdown)
        {
            OnSettingsChanged?.Invoke();

            if (MaxLanceSize != null)
            {
                MaxLanceSize = MaxLanceSize;
            }

            switch (dropdown)
            {
                case "Map":
                    UpdateMapImage();
                    UpdateMoodList();
                    break;
            }
        }

        public bool anyDropdownsOpen => (_timerDropdown.DropdownVisible |
                _mapDropdown.DropdownVisible |
                _moodDropdown.DropdownVisible |
                _lanceSizeDropdown.DropdownVisible);


        public void HideAllDropdowns() {
            _timerDropdown.HideDropdown();
            _mapDropdown.HideDropdown();
            _moodDropdown.HideDropdown();
            _lanceSizeDropdown.HideDropdown();
        }

        private bool IsBannedChar(char c)
        {
            for (var i = 0; i < bannedChars.Length; i++)
            {
                if (bannedChars[i] == c)
                {
                    return true;
                }
            }
            return false;
        }

        public void FilterLobbyName()
        {
            StringBuilder newString = new StringBuilder();

            for (int i = 0; i < _lobbyNameField.text.Length; i++)
            {
                if (!IsBannedChar(_lobbyNameField.text[i]))
                {
                    newString.Append(_lobbyNameField.text[i]);
                }
            }

            _lobbyNameField.SetText(newString.ToString());
        }

        #endregion

        #region Map/Mood Fun
        public Data.MapAndEncounters SelectedMap
        {
            get => _mapDropdown == null || _mapDropdown.SelectedItem == null
                ? null
                : _mapDropdown.SelectedItem.Data as Data.MapAndEncounters;

            set
            {
                if (_mapDropdown == null || _mapDropdown.Count == 0 || value == null)
                {
                    UpdateMoodList();
                    return;
                }

                var option = _mapDropdown.DataSource.FirstOrDefault(o => ((Data.MapAndEncounters)o.Data).Map.MapName == value.Map.MapName);
                if (option == null)
                {
                    UpdateMoodList();
                    return;
                }

                _mapDropdown.SetSelectedItem(_mapDropdown.DataSource.IndexOf(option));
                UpdateMoodList();
            }
        }

        public BattleMood SelectedMood
        {
            get => _moodDropdown == null || _moodDropdown.SelectedItem == null
                ? null
                : _moodDropdown.SelectedItem.Data as BattleMood;

            set
            {
                if (_moodDropdown == null || _moodDropdown.Count == 0 || value == null)
                {
                    return;
                }

                var option = _moodDropdown.DataSource.FirstOrDefault(o => ((BattleMood)o.Data).Name.Equals(value.Name));
                if (option == null)
                {
                    return;
                }

                _moodDropdown.SetSelectedItem(_moodDropdown.DataSource.IndexOf(option));
            }
        }

        private void UpdateMoodList()
        {
            var selectedBiomeSkin = Biome.BIOMESKIN.generic;
            var selectedMap = SelectedMap;
            if (selectedMap != null)
            {
                selectedBiomeSkin = selectedMap.Map.BiomeSkinEntry.BiomeSkin;
            }

            if (currentBiomeSkin == selectedBiomeSkin && _moodDropdown != null && _moodDropdown.Count > 0)
            {
                return;
            }

            currentBiomeSkin = selectedBiomeSkin;

            var tags = new TagSet();
            tags.Add("mood_mapTypeArena");
            var moodDefs = new List<Mood_MDD>();
            var baseLine = MetadataDatabase.Instance.GetMood("Baseline");
            if (currentBiomeSkin == global::Biome.BIOMESKIN.UNDEFINED || currentBiomeSkin == global::Biome.BIOMESKIN.generic)
            {
                Debug.LogWarning($"Invalid biome skin [{currentBiomeSkin}]. Populating mood list with [Baseline].", this);
                moodDefs.Add(baseLine);
            }
            else
            {
                moodDefs = MetadataDatabase.Instance.GetSupportedMoodsForBiome(currentBiomeSkin, tags);
            }

            if (moodDefs.Count == 0)
            {
                Debug.LogWarning($"No valid moods were found for biome [{currentBiomeSkin}]. Populating mood list with [Baseline].", this);
                moodDefs.Add(baseLine);
            }

            var listMoods = new List<BattleMood>();
            foreach (var mood in moodDefs)
            {
                // Hack/workaround: use the BattleMood object concept when loading. It requires path to be set, but it's not used anymore.
                var battleMood = new BattleMood
                {
                    Name = mood.Name,
                    FriendlyName = mood.FriendlyName,
                    Path = "MOOD_PATH_UNSET"
                };

                listMoods.Add(battleMood);
            }

            SetBattleMoods(listMoods.ToArray());
        }

        public void LoadMultiplayerMaps()
        {
            selectDefaultMood = true;
            if (_mapDropdown == null)
            {
                return;
            }

            _mapDropdown.Clear();
            var onlineMatches = MetadataDatabase.Instance.GetReleasedMapsAndEncounters(false, true, true);

            _mapDropdown.AddRange(onlineMatches.Select(map => new ZENVORIADropdownOptionData(map.Map.FriendlyName, map)).ToList());
            if (_mapDropdown.Count > 0)
            {
                var defaultSelection = GetDefaultMapSelection(0);
                _mapDropdown.SetSelectedItem(defaultSelection);
            }
            UpdateMoodList();
            selectDefaultMood = false;
        }

        public int GetDefaultMapSelection(int defaultSelection)
        {
            var index = 0;
            var defaultMapName = UnityGameInstance.BattleTechGame.ApplicationConstants.DefaultMultiplayerMapName;
            foreach (var map in _mapDropdown.DataSource)
            {
                if ((map.Data as MapAndEncounters).Map.MapName == defaultMapName)
                {
                    defaultSelection = index;
                    break;
                }
                index++;
            }
            return defaultSelection;
        }

        public bool HasOptions()
        {
            return _mapDropdown.Count > 0 && _moodDropdown.Count > 0;
        }

        public void SetBattleMoods(BattleMood[] moods)
        {
            if (_moodDropdown == null)
            {
                return;
            }

            _moodDropdown.Clear();
            _moodDropdown.AddRange(moods.Select(m => new ZENVORIADropdownOptionData(m.FriendlyName, m)).ToList());

            if (_moodDropdown.Count > 0)
            {
                var random = UnityEngine.Random.Range(0, _moodDropdown.Count);
                if (selectDefaultMood)
                {
                    random = GetDefaultMoodSelection(random);
                }
                _moodDropdown.SelectedIndex = random;
            }
        }

        public int GetDefaultMoodSelection(int defaultSelection)
        {
            var index = 0;
            var defaultMoodName = UnityGameInstance.BattleTechGame.ApplicationConstants.DefaultMultiplayerMoodName;
            foreach (var map in _moodDropdown.DataSource)
            {
                if ((map.Data as BattleMood).Name == defaultMoodName)
                {
                    defaultSelection = index;
                    break;
                }
                index++;
            }
            return defaultSelection;
        }

        private void UpdateMapImage()
        {
            targetMapImage = null;
            var selectedMap = SelectedMap;

            if (selectedMap != null)
            {
                targetMapImage = selectedMap.Map.MapName + "_icon";

                var loadRequest = uiManager.dataManager.CreateLoadRequest(request => {
                    if (request.FailedRequests.Find(x => x.Id == targetMapImage) != null)
                    {
                        SetMapPreview(null);
                    }
                }, false);

                loadRequest.AddLoadRequest<Sprite>(BattleTechResourceType.Sprite, targetMapImage, (id, sprite) => {
                    SetMapPreview(sprite);
                }, false);
                loadRequest.ProcessRequests();
            }
        }

        private void SetMapPreview(Sprite previewImage)
        {
            if (previewImage == null)
            {
                mapPreviewImage.sprite = defaultMapPreviewImage;
            }
            else
            {
                mapPreviewImage.sprite = previewImage;
            }

            mapPreviewImage.color = Color.white;
        }

        private void SetMapPreviewLoading()
        {
            mapPreviewImage.sprite = null;
            mapPreviewImage.color = Color.black;
        }


        Sprite LoadSpriteFromPng_EDITOR(string pngPath)
        {
#if UNITY_EDITOR
            UnityEditor.TextureImporter importer = (UnityEditor.TextureImporter)UnityEditor.AssetImporter.GetAtPath(pngPath);
            importer.textureType = UnityEditor.TextureImporterType.Sprite;
            importer.mipmapEnabled = false;
            importer.spriteImportMode = UnityEditor.SpriteImportMode.Single;
            importer.SaveAndReimport();

            return UnityEditor.AssetDatabase.LoadAssetAtPath<Sprite>(pngPath);
#endif
            return null;
        }
        #endregion
        private char[] bannedChars = new[]
        {
            '\r',
            '\n',
            '\t',
            '[',
            ']',
            '<',
            '>'
        };
    }
}
