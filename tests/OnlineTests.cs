using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
        /// <summary>The program quit and started again: a new process starts with the store's state cleared.</summary>
        static BattleTech.UI.MainMenu Restart()
        {
            FreshProcess.ClearStore();
            return FrontEnd.StartToMainMenu();
        }

        [Fact]
        public void ALobbyHostedThroughTheLobbyScreenIsFoundOnTheLanByASecondProcessThatJoinsWithItsPasswordOnly()
        {
            DebugBridge.SetDefaultSettingsFile("lan");
            FreshProcess.ClearProfileManager();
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

                // An empty name, and a private lobby without a password, are refused as the screen codes it.
                panel.LobbyName = "";
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal("A lobby name is required.", Refusal());
                panel.LobbyName = "Friday";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_privateLobbyToggle"));
                lobby.ReceiveButtonPress("Bottom Button");
                Assert.Equal("A lobby password is required for private lobbies.", Refusal());
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.LobbyNotLive, lobby.LobbyState);

                // The shipped skirmish lance is one mech: the host takes lances that are not full.
                FrontEnd.Field<ZENVORIA_InputField>(panel, "_passwordField").text = "secret";
                FrontEnd.Click(FrontEnd.Field<ZENVORIAToggle>(panel, "_fullLanceToggle"));
                lobby.ReceiveButtonPress("Bottom Button");
                var net = UnityGameInstance.BattleTechGame.NetworkGameInstance;
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.WaitingForOpponent, lobby.LobbyState);
                Assert.Equal(1, net.ActiveSession.PlayerSlot);

                // The second player's process browses the local network and joins with a wrong password, then the right one.
                var lines = new ConcurrentQueue<string>();
                peer = Process.Start(new ProcessStartInfo("mono", "Peer.exe wrong secret")
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    Environment = { ["UNITY_PERSISTENT_DATA"] = Path.Combine(Path.GetTempPath(), "lan-peer-" + Guid.NewGuid()) }
                });
                peer.OutputDataReceived += (sender, line) => { if (line.Data != null && line.Data.StartsWith("PEER ")) lines.Enqueue(line.Data.Substring(5)); };
                peer.BeginOutputReadLine();
                var said = new List<string>();
                for (int i = 0; i < 3000 && (lobby.LobbyState != MultiplayerSkirmishLobby.SkirmishLobbyState.HaveOpponent || !said.Exists(l => l.StartsWith("joined"))) && !peer.HasExited; i++)
                {
                    EngineLoop.RunFrame();
                    Thread.Sleep(16);
                    while (lines.TryDequeue(out string line)) said.Add(line);
                }
                Assert.Equal(new[] { "listed Friday", "refused: ComStar connection has been rejected: Password authentication failed.", "joined 2" }, said);
                Assert.Equal(MultiplayerSkirmishLobby.SkirmishLobbyState.HaveOpponent, lobby.LobbyState);
                Assert.Equal(2, net.GameServer.GetGameInfo().PlayerCount);
            }
            finally
            {
                if (peer != null && !peer.HasExited) peer.Kill();
                DebugBridge.SetDefaultSettingsFile();
                UnityGameInstance.BattleTechGame?.NetworkGameInstance.Reset();
                UnityGameInstance.BattleTechGame?.NetworkServerManager.StopAllServers();
                FreshProcess.ClearStore();
                FreshProcess.ClearQuit();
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
                Restart();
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
