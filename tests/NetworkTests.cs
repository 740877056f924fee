using System.Reflection;
using BattleTech;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.Network.Server;
using BattleTech.Network.Server.Sessions;
using BattleTech.Save;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        public NetworkTests()
        {
            EngineLoop.Reset();
        }

        static SocketConnection Loopback => new SocketConnection { Socket = new LoopbackEndpoint(new ConnectionPool(), new MessageCenter(), null) };

        // A server wired as ServerManager.CreateOrGetServer wires it, started local-only.
        static NetworkServerAuthentication StartServer(string passwordHash, string crc)
        {
            var center = new MessageCenter();
            var resolver = new NetworkMessageResolver();
            var sessions = new NetworkSessionManager(resolver, center);
            var stats = new StatsComparer(sessions);
            var server = new BattleTechServerInstance(sessions, center, new NetworkMessageProcessor(resolver),
                new PendingSynchronizedMessages(sessions, stats), stats, new GameLobbyManager(center));
            var config = new GameServerConfiguration("1.0") { LobbyId = BTLobbyID.CreateLocal("tok", "host"), PasswordHash = passwordHash, CRC = crc, LocalOnly = true };
            config.CompatibleVersions.Add("1.0");
            server.Initialize(config);
            return new NetworkServerAuthentication(sessions, server);
        }

        static ConnectionHandshake Join(string player, string passwordHash, string crc) => new ConnectionHandshake
        {
            PlayerID = player, PlayerHandle = player, ServerToken = "tok", PasswordHash = passwordHash, CRC = crc, Version = "1.0"
        };

        [Fact]
        public void AJoinMissingThePasswordOrDataHashOrRepeatingAPlayerIsRefused()
        {
            var auth = StartServer("pw-hash", "data-hash");

            Assert.Equal("Password authentication failed.", auth.HandleApprovalRequest(Join("p1", null, "data-hash"), null, Loopback).Error);
            Assert.Contains("File mismatch", auth.HandleApprovalRequest(Join("p1", "pw-hash", null), null, Loopback).Error);
            Assert.True(auth.HandleApprovalRequest(Join("p1", "pw-hash", "data-hash"), null, Loopback).IsAccepted);
            Assert.Contains("already joined", auth.HandleApprovalRequest(Join("p1", "pw-hash", "data-hash"), null, Loopback).Error);
        }

        [Fact]
        public void AServerWithoutAPasswordRefusesAJoinThatSendsOneAndAJoinForAnotherLobby()
        {
            var auth = StartServer(null, "data-hash");

            Assert.Equal("Password authentication failed.", auth.HandleApprovalRequest(Join("p1", "pw-hash", "data-hash"), null, Loopback).Error);
            var otherLobby = Join("p1", null, "data-hash");
            otherLobby.ServerToken = "another";
            Assert.Contains("no longer exists", auth.HandleApprovalRequest(otherLobby, null, Loopback).Error);
            Assert.True(auth.HandleApprovalRequest(Join("p1", null, "data-hash"), null, Loopback).IsAccepted);
        }

        // The program started with the store owning the game, the debug settings' offline LAN name giving the
        // local profile (as the game's LAN play takes it), and a local server started as the multiplayer lobby starts it.
        static NetworkGameInstance HostLocalGame()
        {
            Main.ShuttingDown = false;
            FreshProcess.ClearProfileManager();
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);
            }
            finally
            {
                FreshProcess.ClearStore();
            }
            var game = UnityGameInstance.BattleTechGame;
            Assert.True(DebugBridge.LoadSettings("lan.json"));
            game.ProfileManager.LoadSaveData();
            var settings = new MultiplayerLobbySettings { LobbyName = "lobby", LobbyPasswordHash = "pw-hash" };
            game.NetworkGameInstance.StartServer(GameServerConfigurationFactory.Create(settings.LobbyName, "tok", game.ProfileManager.ActiveSession)
                .SetLocalOnly(true).SetPasswordHash(settings.LobbyPasswordHash).ToConfiguration(), settings);
            return game.NetworkGameInstance;
        }

        static void StopHostedGame(NetworkGameInstance net)
        {
            net.Reset();
            net.GameInstance.NetworkServerManager.StopAllServers();
            DebugBridge.LoadDefaultSettings();
        }

        static bool Join(NetworkGameInstance net, NetworkGameInfo info, string passwordHash)
        {
            net.Connect(info, passwordHash);
            // The handshake waits on real time (a one-second timer), so the frames are paced, as the engine paces them.
            for (int frame = 0; frame < 200 && !net.ConnectionController.IsConnected(); frame++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
            return net.ConnectionController.IsConnected();
        }

        [Fact]
        public void AHostedGameTakesAClientOverTheLoopbackEndpointWithTheRightPasswordAndDataHashOnly()
        {
            var net = HostLocalGame();
            try
            {
                Assert.True(net.GameServer.Initialized);
                Assert.False(Join(net, net.GameServer.GetGameInfo(), "wrong"));

                // The client's data hash is the game's own; a server holding another one refuses it.
                string crc = net.GameServer.Configuration.CRC;
                net.GameServer.Configuration.CRC = crc + "x";
                Assert.False(Join(net, net.GameServer.GetGameInfo(), "pw-hash"));
                Assert.Equal(0, net.GameServer.GetGameInfo().PlayerCount);

                net.GameServer.Configuration.CRC = crc;
                Assert.True(Join(net, net.GameServer.GetGameInfo(), "pw-hash"));
                Assert.Equal(1, net.GameServer.GetGameInfo().PlayerCount);
                Assert.Equal(1, net.ActiveSession.Player.PlayerSlot);
            }
            finally
            {
                StopHostedGame(net);
            }
        }

        [Fact]
        public void AClientJoinsTheHostedGameOverUdpOn127001WithTheRightPasswordOnly()
        {
            var net = HostLocalGame();
            try
            {
                net.ConnectionController.DisableConnectionStrategy(AbstractSocketConnectionStrategy.LoopbackConnectionStrategyName);
                net.ConnectionController.EnableConnectionStrategy(AbstractSocketConnectionStrategy.DirectConnectionStrategyName);
                var info = net.GameServer.GetGameInfo();
                info.LocalAddresses = new[] { "127.0.0.1" };

                Assert.False(Join(net, info, "wrong"));
                Assert.True(Join(net, info, "pw-hash"));
                Assert.Equal(AbstractSocketConnectionStrategy.DirectConnectionStrategyName, net.ConnectionController.ActiveStrategy.Name);
                Assert.Equal(1, net.GameServer.GetGameInfo().PlayerCount);
            }
            finally
            {
                StopHostedGame(net);
            }
        }
    }
}
