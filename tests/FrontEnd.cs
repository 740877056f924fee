using System;
using System.Collections.Generic;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    /// <summary>The program started as a player starts it, behind the store's launch check, and its screens used as a player uses them.</summary>
    static class FrontEnd
    {
        /// <summary>
        /// Starts the program as the host does, with the store owning the game (the test's own call; the test clears it with
        /// FreshProcess.ClearStore when it ends), and runs frames until the main menu that the start opens is up, the intro
        /// over and the messages that follow it (GDPR, first launch, minimum spec) closed with their own buttons.
        /// </summary>
        /// <param name="again">A later start on the same machine, after a process that ended, by Quit or not (see Start).</param>
        public static MainMenu StartToMainMenu(bool again = false)
        {
            Start(again);
            RunUntil(() => LazySingletonBehavior<UIManager>.HasInstance && UI.GetFirstModule<MainMenu>() != null && !IntroCinematicLauncher.HoldForIntroVideo);
            EngineLoop.RunFrames(5);
            var gdpr = UI.GetFirstModule<GDPRFirstLaunchMessage>();
            gdpr?.ReceiveButtonPress("Close");
            var first = UI.GetFirstModule<FirstLaunchMessage>();
            first?.ReceiveButtonPress("Close");
            var warning = UI.GetFirstModule<GenericPopup>();
            FirstLaunchShown = gdpr != null || first != null || warning != null;
            if (warning != null) Click(PopupButtons(warning)[0]);
            EngineLoop.RunFrames(5);
            return UI.GetFirstModule<MainMenu>();
        }

        /// <summary>Whether the last StartToMainMenu closed a first launch's messages.</summary>
        public static bool FirstLaunchShown;

        /// <summary>
        /// Lays out the first scene as the host does, which wakes its objects (the game instance among them). A new user's
        /// cloud and user stats are empty; a start again reads what the last process left on disk, and nothing that it held
        /// in memory.
        /// </summary>
        public static void Start(bool again = false)
        {
            if (again) FreshProcess.ClearSettings();
            else FreshProcess.ClearCloud();
            EngineLoop.Reset();
            Main.ShuttingDown = false;
            // A new process has not read the debug settings when the first scene's console reads their test-tools flag (a LAN
            // test's settings left it set, and the next start's console came up unlocked).
            DebugBridge.TestToolsEnabled = false;
            FreshProcess.ClearQuit();
            FreshProcess.ClearIntro();
            FreshProcess.ClearPools();
            FreshProcess.ClearPortraits();
            FreshProcess.ClearServices();
            FreshProcess.ClearProfileManager();
            FreshProcess.ClearStore();
            SteamAPI.SimulateRunningClient(637090);
            MainScene.Load();
            // The services' Override entry takes its host from the debug settings when its class is first used: in a new
            // process that is after the first scene's DebugBridge loaded them, not in a test that made a bare game instance.
            BattleTech.Network.Services.BattleTechClientAPI._servicesInfo["Override"].Hostname = DebugBridge.ComStarOverride;
        }

        /// <summary>Runs frames until the condition holds (at most the given number).</summary>
        public static void RunUntil(Func<bool> done, int frames = 1000)
        {
            for (int i = 0; i < frames && !done(); i++) EngineLoop.RunFrame();
            Assert.True(done(), "not reached in " + frames + " frames; last exception: " + EngineLoop.LastException);
        }

        /// <summary>
        /// Runs frames until the save system has done what it was asked: the files that it writes are on disk. The local files are
        /// written on the runtime's thread pool, which a first launch's minimum-spec check (MainMenu.CPUKill) fills for a second
        /// of real time, so the frames are paced, as the engine paces them.
        /// </summary>
        public static void RunUntilSaved()
        {
            var saves = Field<BattleTech.Save.Core.SaveSystem>(UnityGameInstance.BattleTechGame.SaveManager, "saveSystem");
            RunUntil(() => { System.Threading.Thread.Sleep(10); return !saves.IsProcessingRequests; });
        }

        public static UIManager UI => LazySingletonBehavior<UIManager>.Instance;

        /// <summary>A pointer passing over the button, pressing and releasing on it, as the event system sends it.</summary>
        public static void Click(ZENVORIAButton button)
        {
            button.OnPointerEnter(null);
            button.OnPointerDown(null);
            button.OnPointerUp(null);
            button.OnPointerExit(null);
        }

        /// <summary>Enter pressed through the engine's input, and the frame that reads it run.</summary>
        public static void Enter()
        {
            Input.PressKey(KeyCode.Return);
            EngineLoop.RunFrame();
        }

        /// <summary>The popup's buttons, in order (the popup showing, unless one is given).</summary>
        public static List<ZENVORIAButton> PopupButtons(GenericPopup popup = null) => Field<List<ZENVORIAButton>>(popup ?? UI.GetFirstModule<GenericPopup>(), "buttons");

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
