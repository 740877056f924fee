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
    public class HostStartTests
    {
        public HostStartTests()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
        }

        [Fact]
        public void WithTheStoreOwningNothingStartUpStopsAtTheLaunchCheckAndTheGameQuitsByItsOwnCode()
        {
            try
            {
                MainScene.Load();
                MainScene.Run(600, realTime: false);

                Assert.True(DebugBridge.Initialized);
                Assert.True(Main.ShuttingDown);
                Assert.True(EngineLoop.QuitRequested);
                Assert.False(SteamManager.Initialized);
                Assert.False(LazySingletonBehavior<UIManager>.HasInstance);
            }
            finally
            {
                FreshProcess.ClearQuit();
            }
        }

        [Fact]
        public void WithTheStoreOwningTheGameMainActivatesTheRestAndTheGameHasItsDataLoaded()
        {
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);

                Assert.False(EngineLoop.QuitRequested);
                Assert.True(SteamManager.Initialized);
                Assert.True(LazySingletonBehavior<UIManager>.HasInstance);
                var game = UnityGameInstance.BattleTechGame;
                Assert.NotNull(game.DataManager.ResourceLocator.EntryByID("CombatGameConstants", BattleTechResourceType.CombatGameConstants));
                Assert.True(game.ApplicationConstants.Loaded);
                Assert.True(game.AudioConstants.Ready && game.MechStatisticsConstants.Ready);
                Assert.NotNull(MechStatisticsRules.Combat.MoraleConstants);
                Assert.True(SimGameConstants.GetInstance(game).Ready);
                Assert.True(Localize.Strings.Provider.GetTranslationFor("Confirm", out _));
            }
            finally
            {
                FreshProcess.ClearStore();
            }
        }
    }
}
