using System.Linq;
using BattleTech;
using BattleTech.Save;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    /// <summary>A career saved with its mechs and work orders, listed on the load screen and loaded back; saves the loader refuses.</summary>
    public class CareerSaveTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        /// <summary>Saves through the options menu's Save, its name as offered; the save is written on a worker thread while frames run.</summary>
        internal static void Save(GameInstance game)
        {
            SimGameFront.Screen<SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
            SimGameFront.Screen<SimGameOptionsMenu>().ReceiveButtonPress("Save");
            SimGameFront.Accept();
            SimGameFront.WaitForSave();
        }

        /// <summary>The options menu's Load: the career load screen, its newest save selected.</summary>
        static SGLoadSavedCareerScreen OpenLoadScreen()
        {
            SimGameFront.Screen<SGOptionsMenuWidget>().ReceiveButtonPress("Settings");
            SimGameFront.Screen<SimGameOptionsMenu>().ReceiveButtonPress("Load_Campaign");
            return SimGameFront.Screen<SGLoadSavedCareerScreen>();
        }

        /// <summary>Enter on the load screen loads the selected save: the running sim game's scene is left for the load, and the loaded one runs.</summary>
        internal static SimGameState LoadSelected(SGLoadSavedGameScreen screen, SimGameState running)
        {
            var game = UnityGameInstance.BattleTechGame;
            screen.HandleEnterKeypress();
            for (int i = 0; i < 1000 && (game.Simulation == running || game.Simulation == null || !game.Simulation.UXAttached || LoadingCurtain.IsVisible); i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(5); }
            SimGameFront.AssertNoFaults();
            return game.Simulation;
        }

        [Fact]
        public void ACareerWithMechsAndOpenWorkOrdersIsListedOnTheLoadScreenAndLoadedBackWithThem()
        {
            var sim = SimGameFront.NewCareer();
            var game = UnityGameInstance.BattleTechGame;
            // Open work orders, as the mech lab and the bay make them: the trainer's left arm repaired (3 of 8 structure)
            // and its laser moved there (55 tech points), then a stored chassis readied in bay 1 (200).
            var mech = sim.ActiveMechs[0];
            mech.GetLocationLoadoutDef(ChassisLocations.LeftArm).CurrentInternalStructure = 3;
            var refit = new WorkOrderEntry_MechLab(WorkOrderType.MechLabGeneric, "MechLab-BaseWorkOrder", "Modify", mech.GUID, 0);
            refit.AddSubEntry(sim.CreateMechRepairWorkOrder(mech.GUID, ChassisLocations.LeftArm, 5));
            refit.AddSubEntry(sim.CreateComponentInstallWorkOrder(mech.GUID, mech.Inventory.Single(), ChassisLocations.LeftArm, ChassisLocations.RightArm));
            sim.MechLabQueue.Add(refit);
            sim.AddItemStat("chassisdef_trainer_TRN-1", typeof(MechDef), false);
            sim.ReadyMech(1, "chassisdef_trainer_TRN-1");
            Save(game);

            var screen = OpenLoadScreen();
            var slot = FrontEnd.Field<SGSaveGameSlotsPanel>(screen, "selectedInstanceSlotsPanel").SelectedSlot;
            Assert.Equal(sim.InstanceGUID, slot.InstanceGUID);
            Assert.Equal(sim.Commander.Callsign + "'s Career", slot.CompanyName);
            // Enter loads the selected save: the running sim game's scene is left for the load.
            var loaded = LoadSelected(screen, sim);
            Assert.NotSame(sim, loaded);
            Assert.Equal("mechdef_trainer_TRN-1", loaded.ActiveMechs[0].Description.Id);
            Assert.Equal(sim.ActiveMechs[0].Inventory.Select(c => c.ComponentDefID), loaded.ActiveMechs[0].Inventory.Select(c => c.ComponentDefID));
            var trainer = loaded.ActiveMechs[0];
            Assert.Equal(3, trainer.GetLocationLoadoutDef(ChassisLocations.LeftArm).CurrentInternalStructure);
            Assert.Equal(new[] { typeof(WorkOrderEntry_MechLab), typeof(WorkOrderEntry_ReadyMech) }, loaded.MechLabQueue.Select(o => o.GetType()));
            Assert.Equal(new[] { typeof(WorkOrderEntry_RepairMechStructure), typeof(WorkOrderEntry_InstallComponent) }, loaded.MechLabQueue[0].SubEntries.Select(o => o.GetType()));
            var readying = (WorkOrderEntry_ReadyMech)loaded.MechLabQueue[1];
            Assert.Same(loaded.ReadyingMechs[1], readying.Mech);
            // The orders go on where they stopped: the first day does the refit, the third puts the new mech in its bay.
            SimGameFront.RunDays(loaded, 1);
            Assert.Equal(8, trainer.GetLocationLoadoutDef(ChassisLocations.LeftArm).CurrentInternalStructure);
            Assert.Equal("LeftArm", trainer.Inventory.Single().MountedLocation.ToString());
            SimGameFront.RunDays(loaded, 2);
            Assert.Same(readying.Mech, loaded.ActiveMechs[1]);
            Assert.Empty(loaded.MechLabQueue);
        }

        [Fact]
        public void ACareerSavedWithTheBrokersFlashpointTakenAndHimHeardAgainIsContinuedByANewStartWithItAndItCanBeStartedAndCompleted()
        {
            var sim = SimGameFront.NewCareer();
            var game = UnityGameInstance.BattleTechGame;
            EventTests.Choose(EventTests.PlayUntilTheBrokerCalls(sim), "event_co_broker.hear");
            EventTests.ConfirmFlashpoint();
            var taken = sim.ActiveFlashpoint;
            Assert.NotNull(taken);
            // Heard again while his job stands, he adds no second one of its kind, and the career still saves.
            EventTests.Choose(EventTests.PlayUntilTheBrokerCalls(sim), "event_co_broker.hear");
            Assert.Same(taken, Assert.Single(sim.FlashpointPool));
            Save(game);
            SimGameFront.AssertNoFaults();

            // A new start's Continue resumes that save, the newest.
            SimGameFront.Leave();
            var loaded = SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
            Assert.Equal(sim.DaysPassed, loaded.DaysPassed);
            var flashpoint = Assert.Single(loaded.FlashpointPool);
            Assert.Same(flashpoint, loaded.ActiveFlashpoint);
            Assert.Equal((taken.GUID, "flashpoint_convoy", Flashpoint.Status.AVAILABLE), (flashpoint.GUID, flashpoint.Def.Description.Id, flashpoint.CurStatus));
            Assert.Same(loaded.CurSystem, flashpoint.CurSystem);
            Assert.NotNull(flashpoint.MilestoneSet);

            // Confirmed on the loaded ship's location, it starts and its one milestone completes it.
            int funds = loaded.Funds;
            EventTests.ConfirmFlashpoint();
            EngineLoop.RunFrames(5);
            Assert.Equal(new[] { "flashpoint_convoy" }, loaded.CompletedFlashpoints);
            Assert.Empty(loaded.FlashpointPool);
            Assert.Equal(funds + 50000, loaded.Funds);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void ADamagedOrMissingSaveIsRefusedWithTheLoadFailedMessageAndTheCareerGoesOn()
        {
            var sim = SimGameFront.NewCareer();
            var game = UnityGameInstance.BattleTechGame;
            Save(game);
            string file = Enumerable.Range(0, SteamRemoteStorage.GetFileCount()).Select(i => SteamRemoteStorage.GetFileNameAndSize(i, out _))
                .Single(name => name.Contains(game.SaveManager.GameInstanceSaves.MostRecentCareerSave.FileID));

            foreach (bool damaged in new[] { true, false })
            {
                if (damaged) SteamRemoteStorage.FileWriteAsync(file, new byte[] { 1, 2, 3 }, 3);
                else SteamRemoteStorage.FileDelete(file);
                bool? loadedOk = null;
                LazySingletonBehavior<LoadTransitioning>.Instance.OnLoadResult += (ok, _) => loadedOk = ok;
                OpenLoadScreen().HandleEnterKeypress();
                for (int i = 0; i < 200 && loadedOk == null; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(5); }

                Assert.False(loadedOk);
                var popup = SimGameFront.Screen<GenericPopup>();
                Assert.Equal("FAILED TO LOAD", FrontEnd.Field<LocalizableText>(popup, "_titleText").text);
                Assert.Same(sim, game.Simulation);
                popup.Pool(false);
                SimGameFront.Screen<SGLoadSavedCareerScreen>().ReceiveButtonPress("cancel");
            }
        }
    }
}
