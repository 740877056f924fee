using System.Linq;
using System.Reflection;
using BattleTech;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;
using ZENVORIA;

namespace Tests
{
    public class CampaignTests : System.IDisposable
    {
        public void Dispose()
        {
            FreshProcess.ClearStore();
            // A new process has loaded no scene through the level loader.
            typeof(LevelLoader).GetField("loadTarget", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            typeof(LevelLoader).GetField("activeScene", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        }

        // The program started with the store owning the game (its client runs until the test ends), up to its main menu
        // when asked, then a career as the main menu starts one.
        internal static SimGameState NewCareer(bool toMainMenu = false)
        {
            if (toMainMenu) FrontEnd.StartToMainMenu();
            else
            {
                EngineLoop.Reset();
                Main.ShuttingDown = false;
                // A new process hasn't seen a quit: the thread pool that writes saves takes work.
                FreshProcess.ClearQuit();
                SteamAPI.SimulateRunningClient(637090);
                MainScene.Load();
                MainScene.Run(120, realTime: false);
            }
            int failures = EngineLoop.ExceptionCount;
            UnityGameInstance.BattleTechGame.CreateSim(SimGameState.SimGameType.CAREER);
            EngineLoop.RunFrames(5);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            return UnityGameInstance.BattleTechGame.Simulation;
        }

        [Fact]
        public void NewCareerStartsWithTheCompanyFundsRosterAndSystem()
        {
            var sim = NewCareer();
            Assert.Equal(500000, sim.Funds);
            Assert.Equal("starsystemdef_Alpha", sim.CurSystem.ID);
            Assert.Equal(3, sim.StarSystems.Count);
            Assert.Equal("pilot_sim_starter_rookie", Assert.Single(sim.PilotRoster).pilotDef.Description.Id);
            Assert.Equal("mechdef_trainer_TRN-1", Assert.Single(sim.ActiveMechs).Value.Description.Id);
        }

        internal static void RunDays(SimGameState sim, int days)
        {
            int end = sim.DaysPassed + days;
            for (int frame = 0; sim.DaysPassed < end && frame < days * 100; frame++) EngineLoop.RunFrame();
        }

        [Fact]
        public void DaysPassAsTimeRunsAndTheQuarterEndPaysTheCompanyExpenses()
        {
            var sim = NewCareer();
            int funds = sim.Funds;
            sim.SetTimeMoving(true);

            RunDays(sim, 1);
            Assert.Equal(1, sim.DaysPassed);
            Assert.Equal(funds, sim.Funds);

            RunDays(sim, 29);
            // Ship upkeep 40,000, one mech 10,000, the rookie's salary 10 points x 500.
            Assert.Equal(funds - 55000, sim.Funds);
            Assert.Equal(30, sim.DayRemainingInQuarter);
        }

        [Fact]
        public void TravelIsRefusedWhenTheJumpsCostMoreThanTheFundsAndOtherwiseFliesTheRoute()
        {
            var sim = NewCareer();
            var map = new GameObject("Starmap").AddComponent<Starmap>();
            sim.SetStarmap(map);
            map.PopulateMap(sim);
            var gamma = sim.StarSystemDictionary["starsystemdef_Gamma"];
            int funds = sim.Funds;

            sim.AddFunds(39999 - funds);
            map.SetSelectedSystem(gamma);
            map.SetActivePath();
            Assert.Null(map.ActivePath);
            Assert.Equal(39999, sim.Funds);
            Assert.Equal(SimGameTravelStatus.IN_SYSTEM, sim.TravelState);

            sim.AddFunds(funds - 39999);
            map.SetSelectedSystem(gamma);
            map.SetActivePath();
            Assert.Equal(funds - 40000, sim.Funds);
            RunDays(sim, 2 + 3 + 3 + 2);
            Assert.Same(gamma, sim.CurSystem);
            Assert.Equal(SimGameTravelStatus.IN_SYSTEM, sim.TravelState);
            Assert.Contains("starsystemdef_Beta", sim.VisitedStarSystems);
        }

        [Fact]
        public void HiringAPilotChargesTheHiringCostAndIsRefusedWhenTheFundsFallShort()
        {
            var sim = NewCareer();
            var veteran = sim.DataManager.PilotDefs.Get("pilot_campaign_veteran");
            int funds = sim.Funds;

            Assert.True(sim.HirePilot(veteran));
            Assert.Equal(funds - 20000, sim.Funds);
            Assert.Equal(2, sim.PilotRoster.Count);

            sim.AddFunds(19999 - sim.Funds);
            Assert.False(sim.HirePilot(veteran));
            Assert.Equal(19999, sim.Funds);
            Assert.Equal(2, sim.PilotRoster.Count);
        }

        [Fact]
        public void BuyingAPartInTheSystemShopPaysItsPriceAndIsRefusedWhenTheFundsFallShort()
        {
            var sim = NewCareer();
            var shop = sim.CurSystem.SystemShop;
            int funds = sim.Funds;

            Assert.True(shop.Purchase("Weapon_Laser_SmallLaser", Shop.PurchaseType.Normal, ShopItemType.Weapon));
            Assert.Equal(funds - 10000, sim.Funds);
            Assert.Equal(1, sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL));

            sim.AddFunds(9999 - sim.Funds);
            Assert.False(shop.Purchase("Weapon_Laser_SmallLaser", Shop.PurchaseType.Normal, ShopItemType.Weapon));
            Assert.Equal(9999, sim.Funds);
            Assert.Equal(1, sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL));
        }

        [Fact]
        public void TheCurrentSystemOffersAContractAndAcceptingItRecordsTheChoiceAndTheNegotiatedShares()
        {
            var sim = NewCareer();
            var contract = Assert.Single(sim.CurSystem.SystemContracts);
            Assert.Equal("Hold the Ridge", contract.Name);
            Assert.Equal(("Locals", "Pirates"), (contract.GetTeamFaction(SimGameState.EMPLOYER_TEAM_GUID).Name, contract.GetTeamFaction(SimGameState.TARGET_TEAM_GUID).Name));
            Assert.Equal(("starsystemdef_Alpha", "b5a6e3c2-4f1d-4c8e-9a7b-1e2f3a4b5c6d", 1), (contract.TargetSystem, contract.encounterObjectGuid, contract.Difficulty));

            // What the contracts screen does when the contract is picked and then accepted with its sliders at 3/4 pay,
            // 1/4 salvage, and what the command center does next.
            sim.SetSelectedContract(contract, contract.Override.travelOnly);
            contract.SetNegotiatedValues(0.75f, 0.25f);
            sim.SetSelectedContractSimulated(false);
            sim.StartLanceConfiguration();

            Assert.Same(contract, sim.SelectedContract);
            Assert.Null(sim.ActiveTravelContract);
            Assert.Equal((0.75f, 0.25f, 0f), (contract.PercentageContractValue, contract.PercentageContractSalvage, contract.PercentageContractReputation));
            Assert.Equal(DropshipLocation.CMD_CENTER, sim.CurRoomState);
        }

        [Fact]
        public void ASystemWhoseDifficultyNoContractIsWithinTheVarianceOfOffersNone()
        {
            var sim = NewCareer();
            var gamma = sim.StarSystemDictionary["starsystemdef_Gamma"];

            // As the command center asks on a first visit: Gamma's difficulty 3 is two above the only contract's.
            gamma.GenerateInitialContracts(null);

            Assert.Empty(gamma.SystemContracts);
            Assert.Single(sim.CurSystem.SystemContracts);
        }

        [Fact]
        public void CareerSavedToASlotIsResumedFromTheMainMenuWithItsDayFundsSystemRosterAndMechs()
        {
            var sim = NewCareer(toMainMenu: true);
            var game = UnityGameInstance.BattleTechGame;
            sim.SetTimeMoving(true);
            RunDays(sim, 3);
            sim.SetTimeMoving(false);
            sim.HirePilot(sim.DataManager.PilotDefs.Get("pilot_campaign_veteran"));
            int funds = sim.Funds, failures = EngineLoop.ExceptionCount;

            game.Save(BattleTech.Save.SaveGameStructure.SaveReason.MANUAL);
            // The save is written on a worker thread; frames run while it works.
            for (int i = 0; i < 500 && game.SaveManager.GameInstanceSaves.Saving; i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }
            FrontEnd.UI.GetFirstModule<BattleTech.UI.MainMenu>().ReceiveButtonPress("Career_Continue");
            for (int i = 0; i < 500 && (game.Simulation == sim || game.Simulation == null || !game.Simulation.UXAttached); i++) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(10); }

            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            var loaded = game.Simulation;
            Assert.NotSame(sim, loaded);
            Assert.Equal(3, loaded.DaysPassed);
            Assert.Equal(funds, loaded.Funds);
            Assert.Equal("starsystemdef_Alpha", loaded.CurSystem.ID);
            Assert.Equal(new[] { "pilot_sim_starter_rookie", "pilot_campaign_veteran" }, loaded.PilotRoster.Select(p => p.pilotDef.Description.Id));
            Assert.Equal("pilot_campaign_commander", loaded.Commander.pilotDef.Description.Id);
            Assert.Equal("mechdef_trainer_TRN-1", Assert.Single(loaded.ActiveMechs).Value.Description.Id);
        }
    }
}
