using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Amazon.S3;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class OnlineTests
    {
        /// <summary>
        /// The second player's game in a process of its own (Peer.exe runs SecondPlayer, with an empty persistent-data folder
        /// of its own, as the README starts a second player); the lines it prints for the test are added to the list as they
        /// come.
        /// </summary>
        static Process StartSecondPlayer(string arguments, List<string> said)
        {
            var peer = Process.Start(new ProcessStartInfo("mono", "Peer.exe " + arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                Environment = { ["UNITY_PERSISTENT_DATA"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "second-player-" + Guid.NewGuid())).FullName }
            });
            peer.OutputDataReceived += (sender, line) =>
            {
                if (line.Data != null && line.Data.StartsWith("PEER "))
                    lock (said) said.Add(line.Data.Substring(5));
            };
            peer.BeginOutputReadLine();
            return peer;
        }

        [Fact]
        public void ALanLobbyIsJoinedByASecondProcessUnderItsOwnNameWithItsPasswordOnlyAndTheirMatchIsPlayedOnBothSides()
        {
            DebugBridge.SetDefaultSettingsFile("lan");
            Process peer = null;
            try
            {
                FrontEnd.StartToMainMenu().ReceiveButtonPress("Skirmish_Multiplayer");
                FrontEnd.UI.GetFirstModule<GameBrowser>().ReceiveButtonPress("Host");
                var lobby = FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>();
                var panel = FrontEnd.Field<SkirmishLobbyConfigurationPanel>(lobby, "_lobbyConfigurationPanel");
                string Refusal()
                {
                    var popup = FrontEnd.UI.GetFirstModule<GenericPopup>();
                    popup.Pool(false);
                    return popup.TextContent;
                }

                // A lobby made live and left: hosting again reuses the screen, which offers the map's moods again.
                panel.LobbyName = "Thursday";
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.WaitingForOpponent, lobby.LobbyState);
                lobby.ReceiveButtonPress("Back");
                FrontEnd.UI.GetFirstModule<GameBrowser>().ReceiveButtonPress("Host");
                Assert.Same(lobby, FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>());
                Assert.NotNull(panel.SelectedMood);

                // An empty name, and a private lobby without a password, are refused as the screen codes it.
                panel.LobbyName = "";
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal("A lobby name is required.", Refusal());
                panel.LobbyName = "Friday";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_privateLobbyToggle"));
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal("A lobby password is required for private lobbies.", Refusal());
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.LobbyNotLive, lobby.LobbyState);

                // The shipped skirmish lances are one mech: the host switches the full lance off.
                FrontEnd.Field<ZENVORIA_InputField>(panel, "_passwordField").text = "secret";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_fullLanceToggle"));
                Assert.False(panel.RequireFullLance);
                lobby.ReceiveButtonPress("Bottom Button");
                var net = UnityGameInstance.BattleTechGame.NetworkGameInstance;
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.WaitingForOpponent, lobby.LobbyState);
                Assert.Equal(1, net.ActiveSession.PlayerSlot);

                // In the live lobby the host asks for full lances and then no longer does: the one-mech lances are offered again.
                var fullLance = FrontEnd.Field<ZENVORIAToggle>(panel, "_fullLanceToggle");
                bool Offered() => FrontEnd.Field<List<LanceDef>>(FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview"), "allLanceDefs")?.Exists(l => l.Description.Id == "lancedef_skirmish_trainer") == true;
                SecondPlayer.RunUntil(Offered);
                FrontEnd.Click(fullLance);
                SecondPlayer.RunUntil(() => !Offered());
                FrontEnd.Click(fullLance);
                SecondPlayer.RunUntil(Offered);

                // The second player's process, started with the LAN guest's settings, browses the local network and joins with no
                // password and a wrong one, each refused with its message and the lobby listed again on Refresh, then with the
                // right one, under its own name.
                var said = new List<string>();
                peer = StartSecondPlayer("lan \"\" wrong secret", said);
                SecondPlayer.RunUntil(() => { lock (said) return lobby.LobbyState == MultiplayerSkirmishLobby.SkirmishLobbyState.HaveOpponent && said.Exists(l => l.StartsWith("joined")) || peer.HasExited; });
                Assert.Equal(new[] { "listed Friday", "refused: A password is required for private lobbies.", "listed Friday",
                    "refused: ComStar connection has been rejected: Password authentication failed.", "listed Friday", "joined 2" }, said);
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.HaveOpponent, lobby.LobbyState);
                Assert.Equal(2, net.GameServer.GetGameInfo().PlayerCount);
                Assert.Equal("LanGuest", FrontEnd.Field<LocalizableText>(FrontEnd.Field<SkirmishLobbyHeader>(lobby, "_lobbyHeader"), "_guestNameText").text);

                // The guest is shown the host's settings, picks a lance under them and goes ready; then the host does.
                SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("ready")) || peer.HasExited; });
                Assert.Equal(new[] { "settings LOBBY: Friday / " + panel.SelectedMap.Map.FriendlyName + " / " + panel.MaxLanceSize.DisplayName + " / private", "lance 1 units", "ready" }, said.Skip(6));
                SecondPlayer.PickLance(lobby, "lancedef_skirmish_trainer");
                var ready = FrontEnd.Field<ZENVORIAButton>(lobby, "_bottomButton");
                SecondPlayer.RunUntil(() => FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview").LanceValid && ready.State == ButtonState.Enabled);
                lobby.ReceiveButtonPress("Bottom Button");

                // Both ready, the host's server launches the match: both load the map, and round one begins on both sides.
                SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("round")) || peer.HasExited; }, 6000);
                var combat = UnityGameInstance.BattleTechGame.Combat;
                SecondPlayer.RunUntil(() => combat.TurnDirector.CurrentRound == 1 && combat.LocalPlayerTeam.IsActive);
                Assert.Contains("round 1", said);

                // The host's unit acts first (both lances' units are light, and the host's team comes first in the phase); the
                // host moves it through the HUD, and the guest's process sees it walk there.
                var unit = combat.LocalPlayerTeam.units.Single();
                var hud = SkirmishCombat.Select(combat, unit);
                SkirmishCombat.Click(hud.MoveButton);
                SkirmishCombat.RunUntil(() => unit.Pathing.ArePathGridsComplete, 300);
                Vector3 start = unit.CurrentPosition;
                Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, 24f)));
                Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, 24f)));
                SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("saw")) || peer.HasExited; });
                // The host's own view may still be walking the unit there.
                SkirmishCombat.RunUntil(() => !combat.StackManager.IsAnyOrderActive);
                Assert.True(unit.HasMovedThisRound && Vector3.Distance(start, unit.CurrentPosition) > 20f);
                Assert.Equal("saw " + Math.Round(unit.CurrentPosition.x) + " " + Math.Round(unit.CurrentPosition.z), said.Last());
            }
            finally
            {
                if (peer != null && !peer.HasExited) peer.Kill();
                DebugBridge.SetDefaultSettingsFile();
                // The prefs may have reached the disk meanwhile, where the next start would read the LAN settings' choice again.
                PlayerPrefs.Save();
                UnityGameInstance.BattleTechGame?.NetworkGameInstance.Reset();
                UnityGameInstance.BattleTechGame?.NetworkServerManager.StopAllServers();
                SkirmishCombat.Leave();
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void InALanMatchEachPlayersOrdersAreCarriedOutInTheOtherProcessATurnTimesOutOnBothSidesAndBothSeeTheResult()
        {
            DebugBridge.SetDefaultSettingsFile("lan");
            Process peer = null;
            try
            {
                // The host's private lobby without the full lance, its phases timed to 30 seconds.
                FrontEnd.StartToMainMenu().ReceiveButtonPress("Skirmish_Multiplayer");
                FrontEnd.UI.GetFirstModule<GameBrowser>().ReceiveButtonPress("Host");
                var lobby = FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>();
                var panel = FrontEnd.Field<SkirmishLobbyConfigurationPanel>(lobby, "_lobbyConfigurationPanel");
                panel.LobbyName = "Friday";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_privateLobbyToggle"));
                FrontEnd.Field<ZENVORIA_InputField>(panel, "_passwordField").text = "secret";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_fullLanceToggle"));
                FrontEnd.Field<ZENVORIADropdown>(panel, "_timerDropdown").SetSelectedItem(0);
                lobby.ReceiveButtonPress("Bottom Button");

                // The guest joins and goes ready with the Jumper Lance; the host picks it too, and round one begins.
                var said = new List<string>();
                peer = StartSecondPlayer("lanmatch secret", said);
                SecondPlayer.RunUntil(() => { lock (said) return said.Contains("ready") || peer.HasExited; });
                SecondPlayer.PickLance(lobby, "lancedef_skirmish_jumper");
                var ready = FrontEnd.Field<ZENVORIAButton>(lobby, "_bottomButton");
                SecondPlayer.RunUntil(() => FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview").LanceValid && ready.State == ButtonState.Enabled);
                lobby.ReceiveButtonPress("Bottom Button");
                SecondPlayer.RunUntil(() => UnityGameInstance.BattleTechGame.Combat?.TurnDirector.CurrentRound == 1, 6000);
                var combat = UnityGameInstance.BattleTechGame.Combat;

                // Both play the match (SecondPlayer.Match) to its end.
                var mine = new List<string>();
                var timedOut = combat.LocalPlayerTeam.units[0];
                SecondPlayer.Match(true, mine.Add);
                SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("left")) || peer.HasExited; });
                string[] Lines(List<string> lines, string kind) { lock (lines) return lines.Where(l => l.StartsWith(kind)).Select(l => l.Substring(kind.Length)).ToArray(); }

                // Each player's orders are carried out in the other's process: each invocation is seen there, and the units stand
                // alike on both sides at each round's start and at the end.
                Assert.Equal(Lines(mine, "sent "), Lines(said, "saw "));
                Assert.Equal(Lines(said, "sent "), Lines(mine, "saw "));
                foreach (var side in new[] { mine, said })
                    Assert.Subset(new HashSet<string>(Lines(side, "sent ")), new HashSet<string> { "MechMovementInvocation", "AttackInvocation", "MechJumpInvocation", "ReserveActorInvocation", "MechMeleeInvocation", "MechDFAInvocation" });
                Assert.Contains("EjectInvocation", Lines(said, "sent "));
                Assert.Equal(Lines(mine, "state "), Lines(said, "state "));
                Assert.True(Lines(mine, "state ").Length >= 4, string.Join("\n", mine));

                // The host's first unit, left to time out in round three, was braced by the penalty; the guest's pilots ejected,
                // and the match ended in the host's victory and the guest's defeat. The two ejections count on the guest's store
                // only.
                Assert.True(Lines(mine, "state ").Last().StartsWith("3:") && timedOut.IsEntrenched && !timedOut.HasMovedThisRound);
                Assert.Equal(new[] { "MISSION SUCCESSFUL" }, Lines(mine, "result "));
                Assert.Equal(new[] { "MISSION FAILED" }, Lines(said, "result "));
                Assert.Equal(new[] { "none" }, Lines(mine, "eject_count "));
                Assert.Equal(new[] { "2" }, Lines(said, "eject_count "));
                // Each left the result and the after-action screen by Enter, for the main menu.
                Assert.Equal(new[] { "for the main menu", "for the main menu" }, Lines(mine, "left ").Concat(Lines(said, "left ")));

                // Back in their game browsers, the host refreshes its own and hosts its next lobby, which the guest's Refresh
                // lists; neither Refresh throws.
                int failures = EngineLoop.ExceptionCount;
                var browser = SecondPlayer.Browser();
                browser.ReceiveButtonPress("Refresh");
                browser.ReceiveButtonPress("Host");
                lobby = FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>();
                FrontEnd.Field<SkirmishLobbyConfigurationPanel>(lobby, "_lobbyConfigurationPanel").LobbyName = "Saturday";
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.WaitingForOpponent, lobby.LobbyState);
                peer.StandardInput.WriteLine();
                SecondPlayer.RunUntil(() => { lock (said) return said.Last().StartsWith("listed") || peer.HasExited; });
                Assert.Equal("listed Saturday", said.Last());
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            }
            finally
            {
                if (peer != null && !peer.HasExited) peer.Kill();
                DebugBridge.SetDefaultSettingsFile();
                // The prefs may have reached the disk meanwhile, where the next start would read the LAN settings' choice again.
                PlayerPrefs.Save();
                UnityGameInstance.BattleTechGame?.NetworkGameInstance.Reset();
                UnityGameInstance.BattleTechGame?.NetworkServerManager.StopAllServers();
                SkirmishCombat.Leave();
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void WithTheServicesStandInTheGameGoesOnlineLogsInHostsALobbyThatASecondPlayerJoinsThroughPlayByPostToRoundOneAndReportsAnalytics()
        {
            Process peer = null;
            using (var services = Services.Server.StartFromSettings())
            {
                try
                {
                    // The connectivity check finds the services; closing the privacy notice turns analytics on.
                    FrontEnd.StartToMainMenu().ReceiveButtonPress("Skirmish_Multiplayer");
                    Assert.True(UnityGameInstance.Instance.InternetAvailable);
                    SecondPlayer.LogIn("pilot@example.com", "secret");
                    SecondPlayer.RunUntil(() => FrontEnd.UI.GetFirstModule<GameBrowser>() != null);
                    var profile = UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession;
                    Assert.True(profile.IsOnline());
                    Assert.Equal("pilot", profile.Callsign);
                    var channels = FrontEnd.Field<ChannelListView>(FrontEnd.UI.GetFirstModule<GameBrowser>(), "_channelListView");
                    SecondPlayer.RunUntil(() => channels.Count > 0);

                    // An online lobby is registered with the matchmaking, and its play-by-post mailbox is read, again and again
                    // after answers that hold nothing.
                    FrontEnd.UI.GetFirstModule<GameBrowser>().ReceiveButtonPress("Host");
                    var lobby = FrontEnd.UI.GetFirstModule<MultiplayerSkirmishLobby>();
                    var panel = FrontEnd.Field<SkirmishLobbyConfigurationPanel>(lobby, "_lobbyConfigurationPanel");
                    panel.LobbyName = "Friday";
                    FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_fullLanceToggle"));
                    FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_privateLobbyToggle"));
                    FrontEnd.Field<ZENVORIA_InputField>(panel, "_passwordField").text = "secret";
                    lobby.ReceiveButtonPress("Bottom Button");
                    SecondPlayer.RunUntil(() => { lock (services.Answered) return services.Answered.Count(a => a == "POST /playbypost/read") >= 4; });

                    // A second player logs in, finds the lobby among the games and joins it with its password through the
                    // play-by-post mailboxes.
                    var said = new List<string>();
                    peer = StartSecondPlayer("second@example.com secret", said);
                    SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("joined") || l.StartsWith("refused")) || peer.HasExited; });
                    Assert.Equal(new[] { "listed Friday", "joined 2" }, said);
                    Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.HaveOpponent, lobby.LobbyState);
                    Assert.Equal("second", FrontEnd.Field<LocalizableText>(FrontEnd.Field<SkirmishLobbyHeader>(lobby, "_lobbyHeader"), "_guestNameText").text);

                    // The guest is shown the lobby's budget and sees it private; both go ready (the host's budget now read only)
                    // and round one begins on both sides.
                    SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("ready")) || peer.HasExited; });
                    Assert.Equal("settings LOBBY: Friday / " + panel.SelectedMap.Map.FriendlyName + " / " + panel.MaxLanceSize.DisplayName + " / private", said[2]);
                    SecondPlayer.PickLance(lobby, "lancedef_skirmish_trainer");
                    SecondPlayer.RunUntil(() => FrontEnd.Field<LancePreviewPanel>(lobby, "_lancePreview").LanceValid && FrontEnd.Field<ZENVORIAButton>(lobby, "_bottomButton").State == ButtonState.Enabled);
                    lobby.ReceiveButtonPress("Bottom Button");
                    Assert.Equal(panel.MaxLanceSize.DisplayName, FrontEnd.Field<LocalizableText>(panel, "_lanceSizeText").text);
                    SecondPlayer.RunUntil(() => { lock (said) return said.Exists(l => l.StartsWith("round")) || peer.HasExited; }, 6000);
                    Assert.Contains("round 1", said);
                    var combat = UnityGameInstance.BattleTechGame.Combat;
                    SecondPlayer.RunUntil(() => combat.TurnDirector.CurrentRound == 1 && combat.LocalPlayerTeam.IsActive);

                    // The first player's session start was reported.
                    lock (services.AnalyticsEvents)
                        Assert.Contains(services.AnalyticsEvents, e => e.eventName == "start_game");
                    lock (services.Answered)
                        Assert.Subset(new HashSet<string>(services.Answered), new HashSet<string> { "GET /network_reachable.txt", "POST /accounts/sessions", "GET /profiles/battletech", "POST /login", "POST /lobby/channels", "POST /games", "POST /lobby/create", "POST /playbypost/send", "POST /v2/battletech/events" });
                }
                finally
                {
                    if (peer != null && !peer.HasExited) peer.Kill();
                    UnityGameInstance.BattleTechGame?.NetworkGameInstance.Reset();
                    UnityGameInstance.BattleTechGame?.NetworkServerManager.StopAllServers();
                    SkirmishCombat.Leave();
                    BattleTech.Save.ProfileManager.ClearProfiles();
                    FreshProcess.ClearStore();
                    FreshProcess.ClearQuit();
                }
            }
        }

        [Fact]
        public void TheMarketingPopupShowsWhatTheStorageHoldsAndNothingWhenItHoldsNothing()
        {
            string bucket = Path.Combine(AmazonS3Client.RootFolder, "marketing-bucket.example");
            MarketingPopup Popup() => UnityEngine.Object.FindObjectOfType<MarketingPopupController>() is MarketingPopupController c ? FrontEnd.Field<MarketingPopup>(c, "marketingPopup") : null;
            try
            {
                FrontEnd.StartToMainMenu();
                UnityGameInstance.BattleTechGame.SaveManager.Delete("marketing.sav");
                Assert.False(Popup().gameObject.activeSelf);

                // The storage holds one news item in English: the next start fetches it, shows it and keeps a copy.
                var data = new MarketingData();
                var part = new MarketingData.MarketingDataPart("News", false, default, false, default, false);
                part.AddOrUpdateDisplayData(new MarketingData.DescriptionURLCombo("A new season", "https://news.example/"));
                data.dataParts.Add(part);
                Directory.CreateDirectory(bucket);
                File.WriteAllText(Path.Combine(bucket, "MarketingData.json"), data.ToJSON());
                FrontEnd.StartToMainMenu();
                Assert.True(Popup().IsActive);
                Assert.Equal("A new season", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(Popup(), "marketingText").text);
                Assert.True(UnityGameInstance.BattleTechGame.SaveManager.FileExists("marketing.sav"));
            }
            finally
            {
                if (Directory.Exists(bucket)) Directory.Delete(bucket, true);
                UnityGameInstance.BattleTechGame?.SaveManager.Delete("marketing.sav");
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
            }
        }
    }
}
