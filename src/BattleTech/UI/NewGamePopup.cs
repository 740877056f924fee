/*
 * Offers a choice between a standard and a custom new campaign, then starts the sim game.
 * Initialize records which main-menu button opened the popup and selects Standard. The Custom and
 * Standard buttons only change the stored type and the description. On Start, Standard clears any
 * preset difficulty and starts at once. Custom makes sure the difficulty-settings list is loaded,
 * builds a SimGameDifficulty preset, and opens NewGameDifficultySettings; that screen's save
 * callback starts the campaign. StartCampaign creates the sim behind the loading curtain and pools
 * the main menu.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_NewGamePopup")]
    public class NewGamePopup : UIModule
    {
        [SerializeField]
        private HBSDOTweenToggle standardGameBtn;

        [SerializeField]
        private HBSDOTweenToggle customGameBtn;

        [SerializeField]
        private LocalizableText descriptionTextField;

        [SerializeField]
        private UIColorRefTracker descriptionTextColor;

        [SerializeField]
        private HBSDOTweenButton startBtn;

        [SerializeField]
        private ZENVORIARadioSet radioSet;

        /// <summary>
        /// Name of the main-menu button that opened the popup. StartCampaign reads it to choose the
        /// game type and debug flag.
        /// </summary>
        [HideInInspector]
        public string CampaignButton;

        [HideInInspector]
        public MainMenu MainMenuInstance;

        private GameType type;

        private DataManager dm;

        private string difficultySettingsID;

        /// <summary>
        /// dm is set here, before StartCustomizationScreen or CustomizationDataReady can use it.
        /// </summary>
        public override void OnAddedToHierarchy()
        {
            this.dm = UnityGameInstance.BattleTechGame.DataManager;
        }

        public void Initialize(string button, MainMenu mmInstance)
        {
            this.CampaignButton = button;
            this.MainMenuInstance = mmInstance;
            this.standardGameBtn.SetState(ButtonState.Selected);
            this.descriptionTextField.SetText("Play the BATTLETECH campaign with default difficulty settings");
            this.descriptionTextColor.SetUIColor(UIColor.MedGray);
            // Tells the radio set that Standard is selected, so the toggles match the stored type.
            this.radioSet.OnRadioButtonSelected(this.standardGameBtn);
            this.type = GameType.STANDARD;
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            switch (button)
            {
                case "Custom":
                    this.type = GameType.CUSTOM;
                    this.descriptionTextField.SetText("Adjust game and difficulty settings to customize your play experience");
                    this.descriptionTextColor.SetUIColor(UIColor.GoldHalf);
                    break;

                case "Standard":
                    this.type = GameType.STANDARD;
                    this.descriptionTextField.SetText("Play the BATTLETECH campaign with default difficulty settings");
                    this.descriptionTextColor.SetUIColor(UIColor.MedGray);
                    break;

                case "Start":
                    // OnGameStart runs before the popup is pooled. On the custom path the campaign
                    // starts later, from the callback held by the settings screen.
                    OnGameStart();
                    Pool();
                    break;

                case "Back":
                    Pool();
                    break;
            }
        }

        public override bool HandleEnterKeypress()
        {
            ReceiveButtonPress("Start");
            return true;
        }

        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("Back");
            return true;
        }

        private void OnGameStart()
        {
            if (this.type == GameType.CUSTOM)
            {
                StartCustomizationScreen();
                return;
            }
            // Clearing the preset keeps a standard game from picking up a preset left by an
            // earlier customization.
            UnityGameInstance.BattleTechGame.PresetDifficulty = null;
            StartCampaign(CampaignButton);
        }

        /// <summary>
        /// If the list is already in the data manager, the flow continues synchronously. Otherwise
        /// the loading curtain covers a blind load, and the load callback continues the flow and
        /// then hides the curtain.
        /// </summary>
        private void StartCustomizationScreen()
        {
            this.difficultySettingsID = "DifficultySettings";
            if (this.dm.SimGameDifficultySettingLists.Exists(this.difficultySettingsID))
            {
                CustomizationDataReady();
            }
            else
            {
                LoadingCurtain.Show();
                LoadRequest loadRequest = this.dm.CreateLoadRequest((LoadRequest request) =>
                {
                    CustomizationDataReady();
                    LoadingCurtain.Hide();
                });
                loadRequest.AddBlindLoadRequest(BattleTechResourceType.SimGameDifficultySettingList, this.difficultySettingsID, new bool?(false));
                loadRequest.ProcessRequests();
            }
        }

        /// <summary>
        /// Builds the preset from the loaded list and stores it on the game before opening the
        /// settings screen in campaign mode (SetData(false)). Only the screen's save callback
        /// starts the campaign; leaving with Exit keeps the preset but starts nothing.
        /// </summary>
        private void CustomizationDataReady()
        {
            var list = this.dm.SimGameDifficultySettingLists.Get(this.difficultySettingsID);
            var difficulty = new SimGameDifficulty();
            difficulty.Initialize(null, list);
            UnityGameInstance.BattleTechGame.PresetDifficulty = difficulty;
            var module = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<NewGameDifficultySettings>("", true);
            module.SetData(false);
            module.SetSaveCallback(OnCustomizationComplete);
        }

        private void OnCustomizationComplete()
        {
            StartCampaign(CampaignButton);
        }

        private void StartCampaign(string button)
        {
            // The action runs once the curtain is visible. ShowUntil keeps the curtain up until
            // the Simulation exists and its UX is attached.
            LoadingCurtain.ExecuteWhenVisible(() =>
            {
                SimGameState.SimGameType gameType;
                bool isDebug = false;

                // "NonCampaign" gives game type NONE with debug on. "New_Debug_Campaign" gives
                // KAMEA_CAMPAIGN with debug on. Any other name gives KAMEA_CAMPAIGN with debug
                // off.
                if (button == "NonCampaign")
                {
                    gameType = SimGameState.SimGameType.NONE;
                    isDebug = true;
                }
                else
                {
                    gameType = SimGameState.SimGameType.KAMEA_CAMPAIGN;
                    isDebug = button == "New_Debug_Campaign";
                }

                UnityGameInstance.BattleTechGame.CreateSim(gameType, isDebug);
                MainMenuInstance.Pool(false);
            });
            LoadingCurtain.ShowUntil(() => UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.UXAttached);
            Debug.Log("Pooling MainMenu after attaching showing loading curtain");
        }

        private enum GameType
        {
            STANDARD,
            CUSTOM
        }
    }
}
