using System.Reflection;
using BattleTech;
using BattleTech.UI;
using Host;
using Steamworks;
using UnityEngine;
using ZENVORIA;

namespace Tests
{
    /// <summary>The program started as a player starts it, behind the store's launch check, and its screens used as a player uses them.</summary>
    static class FrontEnd
    {
        /// <summary>
        /// Starts the program as the host does, with the store owning the game (the test's own call; the test clears it with
        /// FreshProcess.ClearStore when it ends), and runs frames until the main menu is up.
        /// </summary>
        public static MainMenu StartToMainMenu()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
            FreshProcess.ClearQuit();
            SteamAPI.SimulateRunningClient(637090);
            MainScene.Load();
            MainScene.Run(120, realTime: false);
            return LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>();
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

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
