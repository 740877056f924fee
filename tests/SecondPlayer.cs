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
    /// starts a second player), while an email logs in through the profile popups with that email; "lanmatch" starts as
    /// "lan" does and plays the match of the Jumper Lances (Match). It browses from the main
    /// menu's multiplayer screen and joins the first game listed with each password given in turn. It prints the games listed
    /// (Listed), then "PEER refused: MESSAGE" and the games listed on Refresh, or "PEER joined SLOT", for each join, plays the
    /// lobby that it joined (Lobby), and keeps its game running until its input closes, each line of input a Refresh of its
    /// browser (Browser) whose games it prints.
    /// </summary>
    public static class SecondPlayer
    {
        public static int Run(string[] args)
        {
            bool lan = args[0].StartsWith("lan");
            if (lan)
                DebugBridge.SetDefaultSettingsFile("languest");

            FrontEnd.StartToMainMenu().ReceiveButtonPress("Skirmish_Multiplayer");
            if (!lan)
                LogIn(args[0], "secret");
            RunUntil(() => FrontEnd.UI.GetFirstModule<GameBrowser>() != null);
            var browser = FrontEnd.UI.GetFirstModule<GameBrowser>();
            var games = FrontEnd.Field<ServerListView>(browser, "_gameListView");
            Listed(false);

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
                    Lobby(args[0] == "lanmatch");
                    break;
                }
                Console.WriteLine("PEER refused: " + refusal.TextContent.Replace(Environment.NewLine, " "));
                refusal.Pool(false);
                Listed(true);
            }
            while (true)
            {
                var line = System.Threading.Tasks.Task.Run(() => Console.In.ReadLine());
                RunUntil(() => line.IsCompleted, int.MaxValue);
                if (line.Result == null)
                    return 0;
                Browser();
                Listed(true);
            }
        }

        /// <summary>The game browser, opened by the main menu's multiplayer button where the match's end left the player there.</summary>
        public static GameBrowser Browser()
        {
            if (FrontEnd.UI.GetFirstModule<GameBrowser>()?.Visible != true)
                FrontEnd.UI.GetFirstModule<MainMenu>().ReceiveButtonPress("Skirmish_Multiplayer");
            RunUntil(() => FrontEnd.UI.GetFirstModule<GameBrowser>()?.Visible == true);
            return FrontEnd.UI.GetFirstModule<GameBrowser>();
        }

        /// <summary>
        /// The games that the browser lists, after its Refresh if asked, once the first has come and half a second more:
        /// "PEER listed NAME, ..." and the last frame's exception since the previous listing, if any.
        /// </summary>
        static void Listed(bool refresh)
        {
            var browser = FrontEnd.UI.GetFirstModule<GameBrowser>();
            var games = FrontEnd.Field<ServerListView>(browser, "_gameListView");
            if (refresh)
                browser.ReceiveButtonPress("Refresh");
            RunUntil(() => games.Count > 0);
            Wait(30);
            Console.WriteLine("PEER listed " + string.Join(", ", games.DataSource.Select(g => g.Name)) + (EngineLoop.ExceptionCount > listedExceptions ? " after " + EngineLoop.LastException : ""));
            listedExceptions = EngineLoop.ExceptionCount;
        }

        static int listedExceptions;

        /// <summary>
        /// In the lobby that it joined: once the host's settings are shown, their name, map and lance budget are printed,
        /// and whether the lobby is private ("PEER settings NAME / MAP / BUDGET[ / private]"); the Trainer Lance is picked ("PEER lance N units") and READY pressed ("PEER
        /// ready"); then the match that the host launches is loaded and, once its
        /// first round begins, "PEER round 1" is printed, and where the host's unit stands once it has moved. In a match of
        /// the Jumper Lances, that lance is picked and the match played (Match).
        /// </summary>
        static void Lobby(bool match)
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
            PickLance(lobby, match ? "lancedef_skirmish_jumper" : "lancedef_skirmish_trainer");
            RunUntil(() => lance.LanceValid && ready.State == ButtonState.Enabled);
            Console.WriteLine("PEER lance " + lobby.GetLance().LanceCount() + " units");
            lobby.ReceiveButtonPress("Bottom Button");
            RunUntil(() => UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.Player.IsReady);
            Console.WriteLine("PEER ready");
            RunUntil(() => UnityGameInstance.BattleTechGame.Combat?.TurnDirector?.CurrentRound >= 1, 6000);
            var combat = UnityGameInstance.BattleTechGame.Combat;
            Console.WriteLine("PEER round " + combat.TurnDirector.CurrentRound);
            if (match)
            {
                Match(false, line => Console.WriteLine("PEER " + line));
                return;
            }

            // The host's unit, once it has moved, stands where the host sent it: "PEER saw X Z" (metres, rounded).
            var other = combat.AllActors.Single(a => a.team != combat.LocalPlayerTeam);
            RunUntil(() => other.HasMovedThisRound && !combat.StackManager.IsAnyOrderActive, 6000);
            Console.WriteLine("PEER saw " + Math.Round(other.CurrentPosition.x) + " " + Math.Round(other.CurrentPosition.z));
        }

        /// <summary>
        /// A LAN match of the Jumper Lances, played in each player's process until the mission ends, each order given through
        /// the HUD in the player's turn. Round one: the first unit walks 24 m and fires at an enemy, the second jumps and is
        /// done (Done With Mech). Round two: the player reserves the team to the next phase, where the second unit strikes an
        /// enemy from above and the first in melee. Then the host leaves each turn to time out, and the guest's pilots eject.
        /// Said: "sent TYPE" for each of the player's invocations and "saw TYPE" for each of the other's, "state N: UNITS"
        /// (each unit's place, armor and structure, stability, heat and phase, and whether it is braced, prone or dead) at
        /// the start of each round N and at the end, "result TEXT" (the mission end's title) and "eject_count N" (the
        /// ejection stat on the player's store, "none" if it has none), then, Enter having left the mission end and its
        /// after-action screen, "left for the main menu".
        /// </summary>
        public static void Match(bool host, Action<string> say)
        {
            var combat = UnityGameInstance.BattleTechGame.Combat;
            var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
            var units = combat.LocalPlayerTeam.units.Cast<Mech>().ToArray();
            var enemies = combat.AllActors.Where(a => a.team != combat.LocalPlayerTeam).Cast<Mech>().ToArray();
            void State() => say("state " + combat.TurnDirector.CurrentRound + ": " + string.Join("; ", combat.AllActors.OrderBy(a => a.GUID).Cast<Mech>().Select(m =>
                string.Format("{0:0} {1:0} {2:0} {3:0} {4} {5}{6}{7}{8}", m.CurrentPosition.x, m.CurrentPosition.z, m.SummaryArmorCurrent + m.SummaryStructureCurrent,
                    m.CurrentStability, m.CurrentHeat, m.Initiative, m.IsEntrenched ? " braced" : "", m.IsProne ? " prone" : "", m.IsDead ? " dead" : ""))));
            ReceiveMessageCenterMessage invocations = m => { if (m is InvocationMessage) say((m.WasNetRouted ? "saw " : "sent ") + m.GetType().Name); };
            ReceiveMessageCenterMessage rounds = m => State();
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AllMessages, invocations);
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnRoundBegin, rounds);
            State();
            bool reserved = false;
            try
            {
                while (true)
                {
                    // The player's turn: the team made active by the synchronized turn message, with a unit to give orders to.
                    RunUntil(() => combat.TurnDirector.IsMissionOver || combat.LocalPlayerTeam.IsActive && !combat.TurnDirector.HasPendingTurnActorActivateMessage
                        && !combat.StackManager.IsAnyOrderActive && units.Any(u => u.IsAvailableThisPhase), 6000);
                    if (combat.TurnDirector.IsMissionOver)
                        break;
                    int round = combat.TurnDirector.CurrentRound;
                    if (round == 2 && !reserved)
                    {
                        // Reserve, which the fire button offers while no unit is selected.
                        var reserve = hud.AttackModeSelector.FireButton;
                        RunUntil(() => reserve.CurrentFireMode == CombatHUDFireButton.FireMode.Reserve);
                        Wait(30);
                        reserve.OnClick();
                        reserved = true;
                        RunUntil(() => !units.Any(u => u.IsAvailableThisPhase));
                        continue;
                    }
                    // A blow's target is the nearest enemy that has acted this round, if any, so that no unit is knocked down
                    // before its own turn.
                    var unit = (round == 2 ? Enumerable.Reverse(units) : units).First(u => u.IsAvailableThisPhase);
                    var target = enemies.Where(e => !e.IsDead).OrderBy(e => !e.HasActivatedThisRound).ThenBy(e => Vector3.Distance(e.CurrentPosition, unit.CurrentPosition)).First();
                    SkirmishCombat.Click(unit);
                    RunUntil(() => hud.SelectedActor == unit);
                    if (round == 1 && unit == units[0])
                    {
                        SkirmishCombat.Click(hud.MoveButton);
                        RunUntil(() => unit.Pathing.ArePathGridsComplete);
                        Vector3 ground = unit.CurrentPosition + new Vector3(0f, 0f, 24f);
                        SkirmishCombat.ClickGround(hud, ground);
                        SkirmishCombat.ClickGround(hud, ground);
                        RunUntil(() => unit.HasMovedThisRound && !combat.StackManager.IsAnyOrderActive);
                        SkirmishCombat.Click(hud.FireButton);
                        Click(enemies.First(e => unit.Weapons.All(w => w.WillFireAtTarget(e))));
                        Confirm(hud, 7);
                    }
                    else if (round == 1)
                    {
                        SkirmishCombat.Click(hud.JumpButton);
                        RunUntil(() => unit.Pathing.ArePathGridsComplete);
                        Vector3 ground = unit.CurrentPosition + new Vector3(0f, 0f, -48f);
                        SkirmishCombat.ClickGround(hud, ground);
                        SkirmishCombat.ClickGround(hud, ground);
                        RunUntil(() => hud.SelectionHandler.ActiveState is SelectionStateFire && !combat.StackManager.IsAnyOrderActive);
                        SkirmishCombat.Click(hud.MechWarriorTray.DoneWithMechButton);
                    }
                    else if (round == 2)
                    {
                        // Melee: the target clicked from Move; death from above: from Jump, with a landing spot beside it.
                        if (unit != units[0])
                            SkirmishCombat.Click(hud.JumpButton);
                        RunUntil(() => unit.Pathing.ArePathGridsComplete);
                        hud.SelectionHandler.ActiveState.ProcessMousePos(target.CurrentPosition);
                        Click(target);
                        if (unit != units[0])
                            SkirmishCombat.ClickGround(hud, target.CurrentPosition + new Vector3(0f, 0f, -24f));
                        Confirm(hud, unit == units[0] ? 4 : 7);
                    }
                    else if (!host)
                    {
                        SkirmishCombat.Click(hud.MechWarriorTray.EjectButton);
                        Confirm(hud, 7);
                    }
                    else
                    {
                        // The turn left to time out (the phase clock's penalty ends it), the frames run at once.
                        for (int i = 0; i < 3000 && !unit.HasActivatedThisRound; i++)
                            EngineLoop.RunFrame();
                    }
                    RunUntil(() => unit.HasActivatedThisRound || unit.IsDead);
                    // The turn director takes the activation's end in a later frame.
                    Wait(30);
                }
                State();
                RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
                say("result " + FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>().Text.text);
                say("eject_count " + (AchievementTests.StoredStats.TryGetValue("eject_count", out int ejections) ? ejections.ToString() : "none"));
                // Enter goes on as the screen's Exit does, to the after-action screen, and (below) leaves that as its Accept
                // does, for the main menu (its multiplayer screen while the network game is on).
                Input.PressKey(KeyCode.Return);
                RunUntil(() => FrontEnd.UI.GetFirstModule<AAR_SkirmishResult_Screen>()?.Visible == true && !LoadingCurtain.IsVisible);
            }
            finally
            {
                combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AllMessages, invocations);
                combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnRoundBegin, rounds);
            }
            FrontEnd.Enter();
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu" && (FrontEnd.UI.GetFirstModule<MainMenu>()?.Visible == true || FrontEnd.UI.GetFirstModule<GameBrowser>()?.Visible == true));
            say("left for the main menu");
        }

        static void Click(AbstractActor unit)
        {
            SkirmishCombat.Click(unit);
            Wait(2);
        }

        // The fire button clicked after a player's pause (the HUD takes two clicks within 0.35 s for a double click), with
        // the rolls seeded.
        static void Confirm(CombatHUD hud, int seed)
        {
            Wait(30);
            UnityEngine.Random.InitState(seed);
            hud.AttackModeSelector.FireButton.OnClick();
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
