using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using ZENVORIA;

namespace Tests
{
    /// <summary>
    /// The second player's game in the LAN and online tests, run in a process of its own by Peer.exe (with a persistent-data
    /// folder of its own). It starts as the test starts the program, with the store owning the game (the test's own call);
    /// "lan" makes the LAN settings its default, under a LAN name of its own, while an email logs in through the profile
    /// popups with that email. It browses from the main menu's multiplayer screen and joins the first game listed with each
    /// password given in turn. It prints "PEER listed NAME", then "PEER refused: MESSAGE" or "PEER joined SLOT" for each join,
    /// and keeps its game running until its input closes.
    /// </summary>
    public static class SecondPlayer
    {
        public static int Run(string[] args)
        {
            if (args[0] == "lan")
            {
                string settings = Path.Combine(Application.persistentDataPath, "debug");
                Directory.CreateDirectory(settings);
                File.WriteAllText(Path.Combine(settings, "lan.json"), File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "data/debug/lan.json")).Replace("LanHost", "LanGuest"));
                DebugBridge.SetDefaultSettingsFile("lan");
            }

            FrontEnd.StartToMainMenu().ReceiveButtonPress("Skirmish_Multiplayer");
            if (args[0] != "lan")
                LogIn(args[0], "secret");
            RunUntil(() => FrontEnd.UI.GetFirstModule<GameBrowser>() != null);
            var browser = FrontEnd.UI.GetFirstModule<GameBrowser>();
            var games = FrontEnd.Field<ServerListView>(browser, "_gameListView");
            RunUntil(() => games.Count > 0);
            Console.WriteLine("PEER listed " + games.DataSource[0].Name);

            foreach (string password in args.Skip(1))
            {
                games.SetSelectedItem(0);
                browser.OnGameDoubleClick();
                var prompt = FrontEnd.UI.GetFirstModule<GenericPopup>();
                FrontEnd.Field<BattleTech.UI.TMProWrapper.ZENVORIA_InputField>(prompt, "_inputField").text = password;
                FrontEnd.Click(FrontEnd.PopupButtons(prompt)[1]);
                RunUntil(() => FrontEnd.UI.GetFirstModule<GenericPopup>() != null || FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>() != null);
                var refusal = FrontEnd.UI.GetFirstModule<GenericPopup>();
                if (refusal == null)
                {
                    Console.WriteLine("PEER joined " + UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.PlayerSlot);
                    break;
                }
                Console.WriteLine("PEER refused: " + refusal.TextContent.Replace(Environment.NewLine, " "));
                refusal.Pool(false);
            }
            var end = Console.In.ReadLineAsync();
            RunUntil(() => end.IsCompleted);
            return 0;
        }

        /// <summary>The profile popups' login, opened by the multiplayer button as a player who is not logged in opens them.</summary>
        public static void LogIn(string email, string password)
        {
            FrontEnd.UI.GetFirstModule<ProfileSwitchPopup>().ReceiveButtonPress("Login");
            var login = FrontEnd.UI.GetFirstModule<ProfileLoginPopup>();
            login.emailField.text = email;
            login.passwordField.text = password;
            login.ReceiveButtonPress("Login");
        }

        /// <summary>Runs frames at the engine's pace until the condition holds (the other process answers in its own frames).</summary>
        public static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 1200 && !done(); i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(16);
            }
            if (!done()) throw new TimeoutException("not reached; last exception: " + EngineLoop.LastException);
        }
    }
}
