using System.Linq;
using System.Reflection;
using BattleTech;
using Host;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CampaignTests
    {
        // The program started with the store owning the game, then a career as the main menu starts one.
        static SimGameState NewCareer()
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);
            }
            finally
            {
                SteamAPI.SimulateRunningClient();
                typeof(SteamManager).GetField("s_EverInialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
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
            Assert.Equal("pilot_campaign_rookie", Assert.Single(sim.PilotRoster).pilotDef.Description.Id);
            Assert.Equal("mechdef_trainer_TRN-1", Assert.Single(sim.ActiveMechs).Value.Description.Id);
        }

        static void RunDays(SimGameState sim, int days)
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
        public void SavedCareerLoadsBackWithItsDayFundsSystemAndRoster()
        {
            var sim = NewCareer();
            var game = UnityGameInstance.BattleTechGame;
            sim.SetTimeMoving(true);
            RunDays(sim, 3);
            sim.SetTimeMoving(false);
            sim.HirePilot(sim.DataManager.PilotDefs.Get("pilot_campaign_veteran"));
            int funds = sim.Funds;

            var save = new BattleTech.Save.GameInstanceSave(game, BattleTech.Save.SaveGameStructure.SaveReason.MANUAL);
            save.SimGameSave.Dehydrate(save.GlobalReferences);
            game.Load(save);
            EngineLoop.RunFrames(5);

            var loaded = game.Simulation;
            Assert.NotSame(sim, loaded);
            Assert.True(loaded.UXAttached);
            Assert.Equal(3, loaded.DaysPassed);
            Assert.Equal(funds, loaded.Funds);
            Assert.Equal("starsystemdef_Alpha", loaded.CurSystem.ID);
            Assert.Equal(new[] { "pilot_campaign_rookie", "pilot_campaign_veteran" }, loaded.PilotRoster.Select(p => p.pilotDef.Description.Id));
            Assert.Equal("pilot_campaign_commander", loaded.Commander.pilotDef.Description.Id);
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
    }
}
