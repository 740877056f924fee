using System.Collections.Generic;
using System.Linq;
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
    public class SkirmishTests
    {
        public SkirmishTests()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
        }

        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);

        static string[] Units(LanceConfiguration lances, string team) => lances.GetLanceUnits(team).Select(u => u.UnitId + "/" + u.PilotId).ToArray();

        [Fact]
        public void LanceChosenInSkirmishSetupIsTheLanceThatLaunches()
        {
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);
                var manager = LazySingletonBehavior<UIManager>.Instance;
                var menu = manager.GetOrCreateUIModule<MainMenu>();
                menu.ReceiveButtonPress("Skirmish");
                menu.ReceiveButtonPress("Skirmish_Singleplayer");
                EngineLoop.RunFrames(60);
                var setup = manager.GetFirstModule<SkirmishSettings_Beta>();
                var player = Field<LancePreviewPanel>(setup, "playerLancePreview");
                var opponent = Field<LancePreviewPanel>(setup, "opponentLancePreview");

                // The player picks the pair from the lance list; the opponent keeps the first stock lance.
                var lances = Field<List<LanceDef>>(player, "allLanceDefs");
                Field<ZENVORIADropdown>(player, "lanceDropdown").SetSelectedItem(lances.FindIndex(l => l.Description.Id == "lancedef_skirmish_trainerPair"));
                Assert.Equal(new[] { "pilot_skirmish_wing", "pilot_skirmish_lead", null, null },
                    player.loadoutSlots.Select(s => s.SelectedPilot?.Pilot.pilotDef.Description.Id).ToArray());

                setup.ReceiveButtonPress("Play");
                EngineLoop.RunFrames(60);
                var launched = UnityGameInstance.BattleTechGame.Combat.ActiveContract;
                Assert.Equal("mapGeneral_combatTest", launched.mapName);
                Assert.Equal(new[] { "mechdef_trainer_TRN-1/pilot_skirmish_wing", "mechdef_trainer_TRN-1/pilot_skirmish_lead" }, Units(launched.Lances, player.playerGUID));
                Assert.Equal(new[] { "mechdef_trainer_TRN-1/pilot_skirmish_lead" }, Units(launched.Lances, opponent.playerGUID));
            }
            finally
            {
                SteamAPI.SimulateRunningClient();
                typeof(SteamManager).GetField("s_EverInialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                typeof(LazySingletonBehavior<ThreadPoolManager>).GetField("appShuttingDown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            }
        }
    }
}
