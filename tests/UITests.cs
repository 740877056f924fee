using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;
using ZENVORIA.Threading;
using Strings = Localize.Strings;

namespace Tests
{
    public class UITests
    {
        public UITests()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
        }

        static void Click(ZENVORIAButton button) => FrontEnd.Click(button);

        [Fact]
        public void ToggleFlipsOnEachClickAndRadioSetKeepsOnlyTheClickedToggleSelected()
        {
            var single = new GameObject("Toggle").AddComponent<ZENVORIAToggle>();
            int clicks = 0;
            single.OnClicked.AddListener(() => clicks++);
            Click(single);
            Assert.True(single.IsToggled());
            Click(single);
            Assert.False(single.IsToggled());
            Assert.Equal(2, clicks);

            var setObject = new GameObject("RadioSet");
            setObject.SetActive(false);
            var set = setObject.AddComponent<ZENVORIARadioSet>();
            var first = new GameObject("First").AddComponent<ZENVORIAToggle>();
            var second = new GameObject("Second").AddComponent<ZENVORIAToggle>();
            first.SetParent(set);
            second.SetParent(set);
            var updates = new List<ZENVORIAButton>();
            set.radioSetUpdateCB = b => updates.Add(b);
            setObject.SetActive(true);
            EngineLoop.RunFrame();
            Assert.True(first.IsToggled());

            Click(second);
            Assert.Same(second, set.SelectedButton);
            Assert.True(second.IsToggled());
            Assert.False(first.IsToggled());

            // Clicking the selected toggle again keeps it selected and tells no one.
            Click(second);
            Assert.True(second.IsToggled());
            Assert.Equal(new ZENVORIAButton[] { first, second }, updates);
        }

        [Fact]
        public void StartPlaysTheIntroThenOpensTheMainMenuAndShowsTheGDPRAndFirstLaunchMessages()
        {
            try
            {
                // A first launch: neither message has been closed yet.
                FirstRun.ClearFirstRunVars();
                var menu = FrontEnd.StartToMainMenu();

                Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.True(menu.Visible);
                // The intro played to its end, which published CinematicEnd.
                Assert.Equal("Complete", typeof(IntroCinematicLauncher).GetField("state", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null).ToString());
                // Both messages came up after it and were closed with their own buttons.
                Assert.False(FirstRun.FirstGDPRRun);
                Assert.False(FirstRun.FirstLaunchMessageRun);
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }

        static GameObject Part(object owner, string name) => FrontEnd.Field<GameObject>(owner, name);

        /// <summary>
        /// Each button pressed on the menu of a new start, which shows no submenu until its button is pressed: its screen
        /// is up or its action done, with no exception then or in the frames after.
        /// </summary>
        [Fact]
        public void EachMainMenuButtonOpensItsScreenOrDoesItsActionWithoutAnException()
        {
            bool Up<T>() where T : UIModule => FrontEnd.UI.GetFirstModule<T>() is T module && module.Visible;
            string[] Submenus(MainMenu m) => new[] { "_campaignMenu", "_careerMenu", "_skirmishMenu" }.Where(s => Part(m, s).activeSelf).ToArray();
            var buttons = new (string, System.Func<MainMenu, bool>)[]
            {
                ("Campaign", m => Submenus(m).SequenceEqual(new[] { "_campaignMenu" })),
                ("Career", m => Submenus(m).SequenceEqual(new[] { "_careerMenu" })),
                ("Skirmish", m => Submenus(m).SequenceEqual(new[] { "_skirmishMenu" })),
                ("New_Campaign", m => Up<NewGamePopup>() && FrontEnd.UI.GetFirstModule<NewGamePopup>().MainMenuInstance == m),
                ("Load_Campaign", m => Up<SGLoadSavedGameScreen>()),
                ("Career_Load", m => Up<SGLoadSavedCareerScreen>()),
                // The difficulty screen shows a control for each of its settings and no other.
                ("Career_New", m => Up<NewGameDifficultySettings>() && !LoadingCurtain.IsVisible && FrontEnd.UI.GetFirstModule<SimGameDifficultySettingsModule>()
                    .GetComponentsInChildren<SGDifficultySettingObject>().Select(c => c.Setting?.ID).OrderBy(id => id)
                    .SequenceEqual(UnityGameInstance.BattleTechGame.DifficultySettings.GetSettings().Where(s => s.Visible).Select(s => s.ID).OrderBy(id => id))),
                ("Skirmish_Singleplayer", m => Up<SkirmishSettings_Beta>()),
                // Offline (nothing answers the online services here) it says so; online it asks for a profile or opens the browser.
                ("Skirmish_Multiplayer", m => Up<GenericPopup>() || Up<ProfileSwitchPopup>() || Up<GameBrowser>()),
                ("Skirmish_Load", m => FrontEnd.UI.GetFirstModule<SGLoadSavedGameScreen>()?.GetType().Name == "SGLoadSavedSkirmishScreen"),
                ("Dev_MechLab", m => Up<DebugMechSelectorElement>()),
                ("Settings", m => Up<SettingsMenu>() && Up<GameSettingsModule>()),
                ("Mods", m => Up<ModManagerScreen>()),
                ("Credits", m => Up<CreditsModule>()),
                ("Quit", m => Up<GenericPopup>()),
            };
            foreach (var (button, done) in buttons)
            {
                try
                {
                    var menu = FrontEnd.StartToMainMenu();
                    Assert.Empty(Submenus(menu));
                    menu.ReceiveButtonPress(button);
                    EngineLoop.RunFrames(30);
                    Assert.True(done(menu), button);
                    Assert.True(EngineLoop.ExceptionCount == 0, button + ": " + EngineLoop.LastException);
                }
                finally
                {
                    FreshProcess.ClearStore();
                }
            }
        }

        [Fact]
        public void SettingsOpenEveryTabButDifficultyOutsideACampaign()
        {
            try
            {
                FrontEnd.StartToMainMenu().ReceiveButtonPress("Settings");
                var settings = FrontEnd.UI.GetFirstModule<SettingsMenu>();
                var tabs = new[] { ("Audio", typeof(AudioSettingsModule)), ("Controls", typeof(ControlSettingsModule)), ("Keybindings", typeof(KeybindingMenu)),
                    ("Multiplayer", typeof(MultiplayerSettingsModule)), ("Privacy", typeof(PrivacySettingsModule)), ("Video", typeof(VideoSettingsModule)), ("Game", typeof(GameSettingsModule)) };
                foreach (var (tab, module) in tabs)
                {
                    settings.ReceiveButtonPress(tab);
                    EngineLoop.RunFrames(5);
                    Assert.True(FrontEnd.UI.GetFirstModule(module)?.Visible == true, tab);
                    // The key bindings' rows show on their own tab only.
                    Assert.True(FrontEnd.UI.GetFirstModule<KeybindingMenu>()?.GetComponentsInChildren<KeyBindElement>().Length > 0 == (tab == "Keybindings"), tab);
                }
                Assert.Equal(ButtonState.Disabled, FrontEnd.Field<ZENVORIAButton>(settings, "difficultyButton").State);
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }

        // The settings opened from the main menu on the given tab.
        static SettingsMenu Settings(string tab)
        {
            FrontEnd.UI.GetFirstModule<MainMenu>().ReceiveButtonPress("Settings");
            var settings = FrontEnd.UI.GetFirstModule<SettingsMenu>();
            settings.ReceiveButtonPress(tab);
            EngineLoop.RunFrames(2);
            return settings;
        }

        // The text of the Confirm button that the settings' Restore Defaults asks with, the question then cancelled.
        static string ConfirmButtonText()
        {
            var settings = Settings("Game");
            settings.ReceiveButtonPress("Restore Defaults");
            var buttons = FrontEnd.PopupButtons();
            string text = buttons[1].GetText();
            Click(buttons[0]);
            settings.ReceiveButtonPress("Exit");
            return text;
        }

        [Fact]
        public void GermanChosenAndSavedInTheSettingsShowsGermanStringsAtOnceAndAfterANewStart()
        {
            try
            {
                FrontEnd.StartToMainMenu();
                Assert.Equal("Confirm", ConfirmButtonText());
                var settings = Settings("Game");
                FrontEnd.Field<ZENVORIA_Dropdown>(FrontEnd.Field<LanguageSelect>(settings, "languageSelection"), "_dropdown").value = (int)Strings.Culture.CULTURE_DE_DE;
                settings.ReceiveButtonPress("Save");
                Assert.Equal("Bestätigen", ConfirmButtonText());

                FrontEnd.RunUntilSaved();
                FrontEnd.StartToMainMenu(again: true);
                Assert.Equal("Bestätigen", ConfirmButtonText());
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                ActiveOrDefaultSettings.ResetSavedSettings();
                Strings.Provider?.LoadCulture(Strings.Culture.CULTURE_EN_US);
                FreshProcess.ClearStore();
            }
        }

        // The key binding tab's rows, one for each action, and the texts of the row's two buttons.
        static KeyBindElement[] Rows() => FrontEnd.UI.GetFirstModule<KeybindingMenu>().GetComponentsInChildren<KeyBindElement>();
        static KeyBindElement Row(string action) => Rows().Single(r => r.actionLabel.OriginalText == action);
        static string[] Keys(string action) => Row(action).actionKeyBindButtons.Select(b => b.GetComponentInChildren<LocalizableText>().text).ToArray();

        [Fact]
        public void KeyReboundThroughItsRowAsksBeforeTakingAnotherActionsKeyAndIsReadBackAtTheNextStart()
        {
            try
            {
                FrontEnd.StartToMainMenu();
                var settings = Settings("Keybindings");
                Assert.Equal(BTInput.Instance.DynamicActions.Actions.Select(a => a.Name), Rows().Select(r => r.actionLabel.OriginalText));
                Assert.Equal(new[] { "R", "" }, Keys("Camera Zoom In"));

                // The first button listens for the key that takes the place of the first binding.
                Row("Camera Zoom In").ReceiveButtonPress("Keybind 1");
                Input.PressKey(KeyCode.G);
                EngineLoop.RunFrames(2);
                Assert.Equal(new[] { "G", "" }, Keys("Camera Zoom In"));

                // The second adds one; W is Camera Pan Forward's, so the row asks, and Cancel leaves both as they were.
                Row("Camera Zoom Out").ReceiveButtonPress("Keybind 2");
                Input.PressKey(KeyCode.W);
                EngineLoop.RunFrame();
                Assert.Equal("W is currently bound to Camera Pan Forward.", FrontEnd.UI.GetFirstModule<GenericPopup>().TextContent);
                Click(FrontEnd.PopupButtons()[0]);
                EngineLoop.RunFrame();
                Assert.Equal(new[] { "F", "" }, Keys("Camera Zoom Out"));
                Row("Camera Zoom Out").ReceiveButtonPress("Keybind 2");
                Input.PressKey(KeyCode.W);
                EngineLoop.RunFrame();
                Click(FrontEnd.PopupButtons()[1]);
                EngineLoop.RunFrame();
                Assert.Equal(new[] { "F", "W" }, Keys("Camera Zoom Out"));
                Assert.Equal(new[] { "UpArrow", "" }, Keys("Camera Pan Forward"));
                settings.ReceiveButtonPress("Save");

                FrontEnd.RunUntilSaved();
                FrontEnd.StartToMainMenu(again: true);
                Settings("Keybindings");
                Assert.Equal(new[] { "G", "" }, Keys("Camera Zoom In"));
                Assert.Equal(new[] { "F", "W" }, Keys("Camera Zoom Out"));
                Assert.Equal(new[] { "UpArrow", "" }, Keys("Camera Pan Forward"));
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                ActiveOrDefaultSettings.ResetSavedSettings();
                BTInput.Instance.LoadDefaultBindings();
                FreshProcess.ClearStore();
            }
        }

        [Fact]
        public void EachVideoToggleClicksOnAndOffAndTheSavedChangesAreReadBackAtTheNextStartAndLeftUnchangedAskNothing()
        {
            var toggles = new[] { "windowedToggle", "noUrbanCarsToggle", "unsuportedResToggle" };
            bool Checked(string toggle) => FrontEnd.Field<HBSDOTweenToggle>(FrontEnd.UI.GetFirstModule<VideoSettingsModule>(), toggle).IsChecked();
            // A click on the toggle, and the handler that its press calls.
            void Press(string toggle)
            {
                var video = FrontEnd.UI.GetFirstModule<VideoSettingsModule>();
                Click(FrontEnd.Field<HBSDOTweenToggle>(video, toggle));
                if (toggle == "windowedToggle") video.ReceiveButtonPress("WindowedToggle");
                if (toggle == "unsuportedResToggle") video.ToggleUnsupportedRes();
            }
            // The overall quality's caption and the advanced options' choices, and a quality chosen from its list.
            string[] Quality()
            {
                var video = FrontEnd.UI.GetFirstModule<VideoSettingsModule>();
                return FrontEnd.Field<List<AdvQualityOptionEntry>>(video, "advancedOptionsSettings").Select(e => e.dropdown.selectedOption.text)
                    .Prepend(FrontEnd.Field<ZENVORIA_Dropdown>(video, "qualityDropdown").selectedOption.text).ToArray();
            }
            void Choose(string quality)
            {
                var dropdown = FrontEnd.Field<ZENVORIA_Dropdown>(FrontEnd.UI.GetFirstModule<VideoSettingsModule>(), "qualityDropdown");
                dropdown.value = dropdown.options.FindIndex(o => o.text == quality);
            }
            // An advanced option's row set to one of its choices.
            void ChooseOption(string option, string choice)
            {
                var dropdown = FrontEnd.Field<List<AdvQualityOptionEntry>>(FrontEnd.UI.GetFirstModule<VideoSettingsModule>(), "advancedOptionsSettings")
                    .Single(e => e.titleText.OriginalText == option).dropdown;
                dropdown.value = dropdown.options.FindIndex(o => o.text == choice);
            }
            // Saved, the game quit by the main menu's Quit, and the tab opened at the next process's start.
            SettingsMenu SaveQuitAndStartAgain(SettingsMenu settings)
            {
                settings.ReceiveButtonPress("Save");
                FrontEnd.RunUntilSaved();
                FrontEnd.UI.GetFirstModule<MainMenu>().ReceiveButtonPress("Quit");
                Click(FrontEnd.PopupButtons()[1]);
                Assert.True(EngineLoop.QuitRequested);
                FrontEnd.StartToMainMenu(again: true);
                return Settings("Video");
            }
            try
            {
                FrontEnd.StartToMainMenu();
                var settings = Settings("Video");
                var was = toggles.Select(Checked).ToArray();
                foreach (var toggle in toggles.Concat(toggles)) Press(toggle);
                Assert.Equal(was, toggles.Select(Checked));
                foreach (var toggle in toggles) Press(toggle);
                Assert.Equal(was.Select(c => !c), toggles.Select(Checked));
                // The overall quality, which the engine keeps: MEDIUM with MEDIUM's advanced options.
                Choose("MEDIUM");
                var medium = Quality();
                Assert.Equal("MEDIUM", medium[0]);

                settings = SaveQuitAndStartAgain(settings);
                Assert.Equal(was.Select(c => !c), toggles.Select(Checked));
                Assert.Equal(medium, Quality());
                // The window's mode back the same way, and HIGH with HIGH's advanced options.
                Press("windowedToggle");
                Choose("HIGH");
                var high = Quality();
                Assert.Equal("HIGH", high[0]);
                settings = SaveQuitAndStartAgain(settings);
                Assert.Equal(was[0], Checked("windowedToggle"));
                Assert.Equal(high, Quality());
                // On HIGH, options chosen one by one in the Advanced view (which Basic hides again) come back as chosen, the overall quality CUSTOM.
                var video = FrontEnd.UI.GetFirstModule<VideoSettingsModule>();
                var rows = FrontEnd.Field<List<AdvQualityOptionEntry>>(video, "advancedOptionsSettings");
                Assert.DoesNotContain(rows, r => r.gameObject.activeInHierarchy);
                video.ReceiveButtonPress("Advanced");
                Assert.All(rows, r => Assert.True(r.gameObject.activeInHierarchy));
                ChooseOption("SHADOW QUALITY", "LOW");
                ChooseOption("MOTION BLUR", "DISABLED");
                video.ReceiveButtonPress("Basic");
                Assert.DoesNotContain(rows, r => r.gameObject.activeInHierarchy);
                var custom = Quality().Skip(1).Prepend("CUSTOM").ToArray();
                // Saved and opened again in the same run: still CUSTOM, the options as chosen.
                settings.ReceiveButtonPress("Save");
                FrontEnd.RunUntilSaved();
                settings = Settings("Video");
                Assert.Equal(custom, Quality());
                settings = SaveQuitAndStartAgain(settings);
                Assert.Equal(custom, Quality());
                settings.ReceiveButtonPress("Exit");
                Assert.Null(FrontEnd.UI.GetFirstModule<GenericPopup>());
                Assert.False(settings.Visible);
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                ActiveOrDefaultSettings.ResetSavedSettings();
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void EachLinkOpensItsOwnAddressAndQuitAsksBeforeTheGameShutsDown()
        {
            var opened = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (message.StartsWith("Application.OpenURL: ")) opened.Add(message.Substring(21)); };
            Application.logMessageReceived += onLog;
            try
            {
                var menu = FrontEnd.StartToMainMenu();
                foreach (var link in new[] { "Help", "Support", "ZENVORIA", "Paradox", "Facebook", "Twitter", "Forum", "BattleTech Website", "SeasonPass" })
                    menu.ReceiveButtonPress(link);
                Assert.Equal(new[] { "https://support.publisher.example/help", "https://support.publisher.example", "https://www.studio.example",
                    "https://www.publisher.example", "https://social.example/studio", "https://microblog.example/studio", "https://forum.publisher.example",
                    "https://game.studio.example", "https://store.example/season-pass" }, opened);

                // The Quit popup shows its two buttons and no input field. Escape cancels it (its NO), Enter takes its last
                // button (YES).
                menu.ReceiveButtonPress("Quit");
                var popup = FrontEnd.UI.GetFirstModule<GenericPopup>();
                Assert.Equal(new[] { "NO", "YES" }, popup.GetComponentsInChildren<ZENVORIAButton>().Select(b => b.GetText()));
                Assert.Empty(popup.GetComponentsInChildren<ZENVORIA_InputField>());
                Input.PressKey(KeyCode.Escape);
                EngineLoop.RunFrame();
                Assert.Null(FrontEnd.UI.GetFirstModule<GenericPopup>());
                Assert.False(EngineLoop.QuitRequested);
                menu.ReceiveButtonPress("Quit");
                Input.PressKey(KeyCode.Return);
                EngineLoop.RunFrame();
                Assert.True(EngineLoop.QuitRequested);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void ProfilePopupsOpenFromTheBreadcrumbAndTheLoginRefusesAnEmptyEmail()
        {
            try
            {
                FrontEnd.StartToMainMenu();
                FrontEnd.UI.GetFirstModule<ProfileBreadcrumb>().ReceiveButtonPress("Profiles");
                FrontEnd.UI.GetFirstModule<ProfileSwitchPopup>().ReceiveButtonPress("Register");
                Assert.Null(FrontEnd.UI.GetFirstModule<ProfileSwitchPopup>());
                FrontEnd.UI.GetFirstModule<ProfileRegistrationPopup>().ReceiveButtonPress("Login");
                var login = FrontEnd.UI.GetFirstModule<ProfileLoginPopup>();
                Assert.True(login.Visible);

                login.passwordField.text = "secret";
                login.ReceiveButtonPress("Login");
                EngineLoop.RunFrames(5);
                Assert.Equal("Please enter your email and password.", login.statusText.OriginalText);
                Assert.Null(UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession);
                Assert.True(login.Visible);
                Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }

        [Fact]
        public void ProfileMadeAtTheLoginIsSavedToProfilesDatAndItsHeraldryMadeFromTheProfilesPopupToItsAccountBothReadBackOnTheNextStart()
        {
            using (Services.Server.StartFromSettings())
            {
                try
                {
                    var menu = FrontEnd.StartToMainMenu();
                    FrontEnd.UI.GetFirstModule<ProfileBreadcrumb>().ReceiveButtonPress("Profiles");
                    SecondPlayer.LogIn("pilot@example.com", "secret");
                    var made = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession;
                    // The services sign the profile in and the popup closes; the profile manager saved it on that news.
                    SecondPlayer.RunUntil(() => FrontEnd.UI.GetFirstModule<ProfileLoginPopup>() == null);
                    Assert.True(made.IsOnline());

                    // Signed in, Profiles → Heraldry opens the heraldry screen alone, under the profile's callsign: its accent
                    // colour (red) and its crest changed and saved, the profile's popup and the main menu show again.
                    FrontEnd.UI.GetFirstModule<ProfileBreadcrumb>().ReceiveButtonPress("Profiles");
                    var info = FrontEnd.UI.GetFirstModule<ProfileInfoPopup>();
                    info.ReceiveButtonPress("Heraldry");
                    FrontEnd.RunUntil(() => FrontEnd.UI.GetFirstModule<HeraldryCreatorPanel>() != null);
                    var (panel, colours, crests, name) = SimGameTests.Heraldry("profileNameWidget");
                    Assert.Equal(("pilot", false, false), (name.text, info.Visible, menu.Visible));
                    SimGameTests.ClickColour(colours, "accentColorPicker", 4);
                    crests[2].OnClicked();
                    panel.OnSaveClicked();
                    SecondPlayer.RunUntil(() => FrontEnd.UI.GetFirstModule<HeraldryCreatorPanel>() == null);
                    Assert.Equal(("pilot", true, true), (made.Callsign, info.Visible, menu.Visible));
                    Assert.True(EngineLoop.ExceptionCount == 0, EngineLoop.LastException?.ToString());

                    FrontEnd.StartToMainMenu(again: true);
                    var read = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession;
                    // Signed in again, the profile reads its heraldry from its account.
                    SecondPlayer.RunUntil(() => read.IsOnline() && read.MultiplayerHeraldry?.Description.Id == "customHeraldry_pilot");
                    var heraldry = read.MultiplayerHeraldry;
                    Assert.Equal(("pilot", "envTxrHrld_set01_03", "Heraldry_Red", "Heraldry_Blue"), (heraldry.Description.Name, heraldry.textureLogoID, heraldry.primaryMechColorID, heraldry.tertiaryMechColorID));
                    Assert.Equal("pilot@example.com", read.Email);
                    // The saved password is keyed on the creation time: read back, the two still give it.
                    Assert.Equal(BattleTech.Save.Profiles.LoginCrypto.ParadoxSHA256("secret"), BattleTech.Save.Profiles.LoginCrypto.DeobfuscateString(read.CreationDate, read.Pepper));
                    Assert.True(System.Math.Abs((read.CreationDate - made.CreationDate).TotalMilliseconds) < 1);
                    Assert.Equal(BattleTech.Save.Profiles.ProfileType.Online, read.ProfileType);
                }
                finally
                {
                    BattleTech.Save.ProfileManager.ClearProfiles();
                    FreshProcess.ClearStore();
                }
            }
        }
    }
}
