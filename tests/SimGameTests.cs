using System;
using System.Linq;
using BattleTech;
using BattleTech.UI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SimGameTests : IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        [Fact]
        public void CareerNewAndCampaignNewReachTheDifficultyChoiceAndStartASimGameWithItsSceneRoomsAndCharacterCreation()
        {
            foreach (var (start, mode) in new (Func<SimGameState>, SimGameState.SimGameType)[] { (SimGameFront.NewCareer, SimGameState.SimGameType.CAREER), (SimGameFront.NewCampaign, SimGameState.SimGameType.KAMEA_CAMPAIGN) })
            {
                var sim = start();
                Assert.Equal(mode, sim.SimGameMode);
                Assert.Equal("SimGame", SceneManager.GetActiveScene().name);
                Assert.Equal(DropshipLocation.SHIP, sim.CurRoomState);
                Assert.NotNull(SimGameFront.Screen<SGLeftNavDrawer>());
                Assert.NotNull(SimGameFront.Screen<SGTimePlayPause>());
                Assert.NotNull(sim.Starmap);
                Assert.Same(SimGameFront.Screen<SGCharacterCreationWidget>(), sim.CharacterCreation);
                Assert.Equal((500000, "starsystemdef_Alpha"), (sim.Funds, sim.CurSystem.ID));
                if (mode == SimGameState.SimGameType.CAREER) Assert.Equal("mechdef_trainer_TRN-1", Assert.Single(sim.ActiveMechs).Value.Description.Id);
                SimGameFront.Leave();
            }
        }

        [Fact]
        public void PlayOnTheTimeControlPassesDaysWithTheirCostsAndTheBudgetSetAtTheQuarterlyReportChangesThem()
        {
            var sim = SimGameFront.NewCareer();
            int funds = sim.Funds;

            // The quarter's end stops time, which the control shows, and its report comes up.
            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(30, sim.DaysPassed);
            // Ship upkeep 40,000, one mech 10,000, the rookie's salary 10 points x 500.
            Assert.Equal(funds - 55000, sim.Funds);
            Assert.False(SimGameFront.Screen<SGTimePlayPause>().TimeMoving);
            var report = FrontEnd.UI.GetComponentsInChildren<SGCaptainsQuartersStatusScreen>(true).Single(s => s.Visible);

            // Its next page sets the coming quarter's budget: spartan halves the costs.
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(report, "NextButton"));
            FrontEnd.Click(FrontEnd.Field<ZENVORIARadioSet>(report, "BudgetingSelectionButtonSet").RadioButtons[0]);
            FrontEnd.Click(FrontEnd.Field<ZENVORIAButton>(report, "AcceptButton"));
            Assert.Equal(EconomyScale.Spartan, sim.ExpenditureLevel);
            SimGameFront.RunUntil(() => !sim.InterruptQueueOpen);

            SimGameFront.PlayUntilTimeStops();
            Assert.Equal(60, sim.DaysPassed);
            Assert.Equal(funds - 55000 - 27500, sim.Funds);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void TravelSetOnTheNavigationScreenIsPaidAndArrivesAndIsRefusedWithoutTheFunds()
        {
            var sim = SimGameFront.NewCareer();
            var gamma = sim.StarSystemDictionary["starsystemdef_Gamma"];
            int funds = sim.Funds;
            SimGameFront.GoTo(DropshipLocation.NAVIGATION, DropshipMenuType.Navigation);
            SimGameFront.RunUntil(() => sim.RoomManager.NavRoom.navigationScreen.Visible);

            // Gamma picked on the map: two jumps of 20,000; one C-bill short, Set Course does nothing.
            sim.AddFunds(39999 - funds);
            sim.Starmap.SetSelectedSystem(gamma);
            var popup = SimGameFront.Screen<SGNavigationTravelPopup>();
            Assert.True(popup.Visible);
            FrontEnd.Click(popup.BtnSetCourse);
            Assert.Equal((39999, SimGameTravelStatus.IN_SYSTEM), (sim.Funds, sim.TravelState));
            Assert.Null(sim.Starmap.ActivePath);
            FrontEnd.Click(popup.BtnBack);

            sim.AddFunds(funds - 39999);
            sim.Starmap.SetSelectedSystem(gamma);
            FrontEnd.Click(popup.BtnSetCourse);
            Assert.Equal((funds - 40000, DropshipLocation.SHIP), (sim.Funds, sim.CurRoomState));
            SimGameFront.RunUntil(() => !SimGameCameraController.TransitionInProgress);
            SimGameFront.PlayUntilTimeStops();
            Assert.Same(gamma, sim.CurSystem);
            Assert.Equal((10, SimGameTravelStatus.IN_SYSTEM), (sim.DaysPassed, sim.TravelState));
            Assert.Contains("starsystemdef_Beta", sim.VisitedStarSystems);
            SimGameFront.AssertNoFaults();
        }

        [Fact]
        public void APilotInTheHiringHallIsHiredOnceAtHisPriceAndRefusedWithoutTheFunds()
        {
            var sim = SimGameFront.NewCareer();
            int funds = sim.Funds;
            var hall = SimGameFront.Screen<SG_HiringHall_Screen>();
            var hire = FrontEnd.Field<HBSDOTweenButton>(hall, "hireButton");

            sim.AddFunds(19999 - funds);
            SimGameFront.GoTo(DropshipLocation.HIRING, DropshipMenuType.HiringHall);
            SimGameFront.RunUntil(() => FrontEnd.Field<Pilot>(hall, "selectedPilot") != null);
            FrontEnd.Click(hire);
            Assert.Equal((19999, 1), (sim.Funds, sim.PilotRoster.Count));

            sim.AddFunds(funds - 19999);
            SimGameFront.GoTo(DropshipLocation.SHIP, DropshipMenuType.INVALID_UNSET);
            SimGameFront.GoTo(DropshipLocation.HIRING, DropshipMenuType.HiringHall);
            SimGameFront.RunUntil(() => FrontEnd.Field<Pilot>(hall, "selectedPilot") != null);
            FrontEnd.Click(hire);
            Assert.Equal(funds - 20000, sim.Funds);
            Assert.Equal(new[] { "pilot_sim_starter_rookie", "pilot_campaign_veteran" }, sim.PilotRoster.Select(p => p.pilotDef.Description.Id));
            Assert.Empty(sim.CurSystem.AvailablePilots);
            SimGameFront.AssertNoFaults();
        }
    }
}
