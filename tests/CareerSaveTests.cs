using System.Linq;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Steamworks;
using Xunit;
using ZENVORIA;

namespace Tests
{
    /// <summary>A career saved with its mechs and work orders, listed on the load screen and loaded back; saves the loader refuses.</summary>
    public class CareerSaveTests : System.IDisposable
    {
        public void Dispose() => new CampaignTests().Dispose();

        /// <summary>Saves to a new slot; the save is written on a worker thread while frames run.</summary>
        internal static void Save(GameInstance game)
        {
            game.Save(BattleTech.Save.SaveGameStructure.SaveReason.MANUAL);
            for (int i = 0; i < 500 && game.SaveManager.GameInstanceSaves.Saving; i++) { UnityEngine.EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>Runs frames (the save is read on a worker thread) until another career than this one is up.</summary>
        internal static SimGameState WaitForLoad(GameInstance game, SimGameState old)
        {
            for (int i = 0; i < 500 && (game.Simulation == old || game.Simulation == null || !game.Simulation.UXAttached); i++) { UnityEngine.EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
            return game.Simulation;
        }

        [Fact]
        public void ACareerWithMechsAndAMechBeingReadiedIsListedOnTheLoadScreenAndLoadedBackWithItsWorkOrder()
        {
            var sim = CampaignTests.NewCareer(toMainMenu: true);
            var game = UnityGameInstance.BattleTechGame;
            sim.AddItemStat("chassisdef_trainer_TRN-1", typeof(MechDef), false);
            sim.ReadyMech(1, "chassisdef_trainer_TRN-1");
            int failures = UnityEngine.EngineLoop.ExceptionCount;
            Save(game);

            FrontEnd.UI.GetFirstModule<MainMenu>().ReceiveButtonPress("Career_Load");
            var screen = FrontEnd.UI.GetFirstModule<SGLoadSavedCareerScreen>();
            var slot = FrontEnd.Field<SGSaveGameSlotsPanel>(screen, "selectedInstanceSlotsPanel").SelectedSlot;
            Assert.Equal(sim.InstanceGUID, slot.InstanceGUID);
            Assert.Equal("Commander's Career", slot.CompanyName);
            screen.HandleEnterKeypress();
            var loaded = WaitForLoad(game, sim);

            Assert.True(UnityEngine.EngineLoop.ExceptionCount == failures, UnityEngine.EngineLoop.LastException?.ToString());
            Assert.NotSame(sim, loaded);
            Assert.Equal("mechdef_trainer_TRN-1", loaded.ActiveMechs[0].Description.Id);
            Assert.Equal(sim.ActiveMechs[0].Inventory.Select(c => c.ComponentDefID), loaded.ActiveMechs[0].Inventory.Select(c => c.ComponentDefID));
            var order = Assert.IsType<WorkOrderEntry_ReadyMech>(Assert.Single(loaded.MechLabQueue));
            Assert.Same(loaded.ReadyingMechs[1], order.Mech);
            // The order goes on where it stopped: two days of the techs' work put the mech in its bay.
            loaded.SetTimeMoving(true);
            CampaignTests.RunDays(loaded, 2);
            Assert.Same(order.Mech, loaded.ActiveMechs[1]);
            Assert.Empty(loaded.MechLabQueue);
        }

        [Fact]
        public void ADamagedOrMissingSaveIsRefusedWithTheLoadFailedMessageAndTheCareerGoesOn()
        {
            var sim = CampaignTests.NewCareer(toMainMenu: true);
            var game = UnityGameInstance.BattleTechGame;
            Save(game);
            string file = Enumerable.Range(0, SteamRemoteStorage.GetFileCount()).Select(i => SteamRemoteStorage.GetFileNameAndSize(i, out _))
                .Single(name => name.Contains(game.SaveManager.GameInstanceSaves.MostRecentCareerSave.FileID));
            var menu = FrontEnd.UI.GetFirstModule<MainMenu>();

            foreach (bool damaged in new[] { true, false })
            {
                if (damaged) SteamRemoteStorage.FileWriteAsync(file, new byte[] { 1, 2, 3 }, 3);
                else SteamRemoteStorage.FileDelete(file);
                bool? loadedOk = null;
                LazySingletonBehavior<LoadTransitioning>.Instance.OnLoadResult += (ok, _) => loadedOk = ok;
                menu.ReceiveButtonPress("Career_Continue");
                for (int i = 0; i < 200 && loadedOk == null; i++) { UnityEngine.EngineLoop.RunFrame(); System.Threading.Thread.Sleep(5); }

                Assert.False(loadedOk);
                Assert.Equal("FAILED TO LOAD", FrontEnd.Field<LocalizableText>(FrontEnd.UI.GetFirstModule<GenericPopup>(), "_titleText").text);
                Assert.Same(sim, game.Simulation);
                FrontEnd.UI.GetFirstModule<GenericPopup>().Pool(false);
            }
        }
    }
}
