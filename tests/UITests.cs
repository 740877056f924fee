using System.Collections.Generic;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;
using ZENVORIA.Threading;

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

        [Fact]
        public void MainMenuOpenedThroughUIManagerShowsItsSubmenusAndOpensSettingsAsAPopup()
        {
            try
            {
                var menu = FrontEnd.StartToMainMenu();
                var manager = FrontEnd.UI;
                GameObject Submenu(string name) => (GameObject)typeof(MainMenu).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
                menu.ReceiveButtonPress("Skirmish");
                Assert.True(Submenu("_skirmishMenu").activeSelf);
                Assert.False(Submenu("_campaignMenu").activeSelf);
                menu.ReceiveButtonPress("Back");
                Assert.False(Submenu("_skirmishMenu").activeSelf);

                menu.ReceiveButtonPress("Settings");
                Assert.Same(manager.PopupRoot.transform, manager.GetFirstModule<SettingsMenu>().transform.parent);
                Assert.NotNull(manager.GetFirstModule<GameSettingsModule>());
                Assert.Same(menu, manager.GetFirstModule<MainMenu>());

                menu.ReceiveButtonPress("Quit");
                var popup = manager.GetFirstModule<GenericPopup>();
                var buttons = (List<ZENVORIAButton>)typeof(GenericPopup).GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
                Assert.Equal(2, buttons.Count);
                Assert.False(EngineLoop.QuitRequested);
                Click(buttons[1]);
                Assert.True(EngineLoop.QuitRequested);
            }
            finally
            {
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }
    }
}
