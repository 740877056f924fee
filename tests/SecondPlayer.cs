using System;
using System.Collections.Generic;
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
    /// "lan" makes the shipped LAN guest settings its default (the console's SetDefaultSettingsFile languest, as the README
    /// starts a second player), while an email logs in through the profile popups with that email. It browses from the main
    /// menu's multiplayer screen and joins the first game listed with each password given in turn. It prints "PEER listed
    /// NAME", then "PEER refused: MESSAGE" or "PEER joined SLOT" for each join, plays the lobby that it joined (Lobby), and
    /// keeps its game running until its input closes.
    /// </summary>
    public static class SecondPlayer
    {
        public static int Run(string[] args)
        {
            if (args[0] == "lan")
                DebugBridge.SetDefaultSettingsFile("languest");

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
                    Lobby();
                    break;
                }
                Console.WriteLine("PEER refused: " + refusal.TextContent.Replace(Environment.NewLine, " "));
                refusal.Pool(false);
            }
            var end = System.Threading.Tasks.Task.Run(() => Console.In.ReadLine());
            RunUntil(() => end.IsCompleted, int.MaxValue);
            return 0;
        }

        /// <summary>
        /// In the lobby that it joined: once the host's settings are shown, their name, map and lance budget are printed,
        /// and whether the lobby is private ("PEER settings NAME / MAP / BUDGET[ / private]"); the Trainer Lance is picked ("PEER lance N units") and READY pressed ("PEER
        /// ready"); then the match that the host launches is loaded and, once its
        /// first round begins, "PEER round 1" is printed, and where the host's unit stands once it has moved.
        /// </summary>
        static void Lobby()
        {
            var lobby = FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>();
            var title = FrontEnd.Field<SkirmishLobbyTitle>(lobby, "_lobbyTitle");
            var panel = FrontEnd.Field<SkirmishLobbyConfigurationPanel>(lobby, "_lobbyConfigurationPanel");
            var lance = FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview");
            var ready = FrontEnd.Field<ZENVORIAButton>(lobby, "_bottomButton");
            RunUntil(() => title.Header != "LOBBY: CREATE NEW" && ready.State == ButtonState.Enabled);
            // The player looks the lobby over for a second, then picks the Trainer Lance and presses READY.
            Wait(60);
            Console.WriteLine("PEER settings " + title.Header + " / " + panel.SelectedMap.Map.FriendlyName + " / " + FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(panel, "_lanceSizeText").text + (panel.IsPrivateLobby ? " / private" : ""));
            PickLance(lobby, "lancedef_skirmish_trainer");
            RunUntil(() => lance.LanceValid && ready.State == ButtonState.Enabled);
            Console.WriteLine("PEER lance " + lobby.GetLance().LanceCount() + " units");
            lobby.ReceiveButtonPress("Bottom Button");
            RunUntil(() => UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.Player.IsReady);
            Console.WriteLine("PEER ready");
            RunUntil(() => UnityGameInstance.BattleTechGame.Combat?.TurnDirector?.CurrentRound >= 1, 6000);
            var combat = UnityGameInstance.BattleTechGame.Combat;
            Console.WriteLine("PEER round " + combat.TurnDirector.CurrentRound);

            // The host's unit, once it has moved, stands where the host sent it: "PEER saw X Z" (metres, rounded).
            var other = combat.AllActors.Single(a => a.team != combat.LocalPlayerTeam);
            RunUntil(() => other.HasMovedThisRound && !combat.StackManager.IsAnyOrderActive, 6000);
            Console.WriteLine("PEER saw " + Math.Round(other.CurrentPosition.x) + " " + Math.Round(other.CurrentPosition.z));
        }

        /// <summary>The lance picked from the lobby's list of lances, as a player picks it.</summary>
        public static void PickLance(MultiplayerSkirmishLobby lobby, string lanceId)
        {
            var panel = FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview");
            var lances = FrontEnd.Field<List<LanceDef>>(panel, "allLanceDefs");
            FrontEnd.Field<ZENVORIADropdown>(panel, "lanceDropdown").SetSelectedItem(lances.FindIndex(l => l.Description.Id == lanceId));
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

        /// <summary>Runs the given number of frames at the engine's pace.</summary>
        public static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(16);
            }
        }

        /// <summary>Runs frames at the engine's pace until the condition holds (the other process answers in its own frames).</summary>
        public static void RunUntil(Func<bool> done, int frames = 1200)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(16);
            }
            if (!done()) throw new TimeoutException("not reached; last exception: " + EngineLoop.LastException);
        }
    }
}
