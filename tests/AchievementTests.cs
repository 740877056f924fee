using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Achievements raised by the game's own code, as the store's user stats record them.</summary>
    public class AchievementTests : IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        static T Store<T>(string name) => (T)typeof(SteamUserStats).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        internal static HashSet<string> StoredAchievements => Store<HashSet<string>>("Achieved");
        internal static Dictionary<string, int> StoredStats => Store<Dictionary<string, int>>("Stats");

        static SimGameState NewCareer() => SimGameFront.NewCareer();

        [Fact]
        public void CareerFundsOverAThresholdSetItsAchievementsOnTheStoreAndTheStartingPilotIsNoHire()
        {
            var sim = NewCareer();
            // The starting pilot joined the roster, but isn't counted as a hire; 5,000,000 is no more than the first threshold.
            sim.AddFunds(5000000 - sim.Funds, null, false);
            Assert.Empty(StoredAchievements);
            Assert.Empty(StoredStats);

            sim.AddFunds(6000000, null, false);
            Assert.Equal(new[] { "SIM_10_MIL", "SIM_5_MIL" }, StoredAchievements.OrderBy(a => a));

            PilotDef veteran = sim.DataManager.PilotDefs.Get("pilot_campaign_veteran");
            Assert.True(sim.HirePilot(veteran));
            Assert.Equal(1, StoredStats["mw_hire_count"]);

            // The store's client stops: nothing more is sent.
            SteamAPI.SimulateRunningClient();
            sim.AddFunds(10000000, null, false);
            Assert.Empty(StoredAchievements);
        }

        [Fact]
        public void ARefitMadeInTheSimsMechLabSetsItsAchievementsOnTheStoreWhenTheTechsCompleteIt()
        {
            var sim = NewCareer();
            // The small laser moved from the right arm to the left, confirmed on the lab's receipt: a work order.
            var (bay, lab) = WorkOrderTests.OpenMechLab();
            MechLabTests.Drag(MechLabTests.Mounted(lab.rightArmWidget, "Weapon_Laser_SmallLaser"), lab.leftArmWidget);
            lab.OnConfirmClicked();
            SimGameFront.Screen<MechLabWorkReceiptWidget>().OnConfirm();
            Assert.Single(sim.MechLabQueue);
            Assert.Empty(StoredStats);

            SimGameFront.RunDays(sim, 1);
            Assert.Empty(sim.MechLabQueue);
            Assert.Equal(1, StoredStats["ml_refit_count"]);
            // Its only weapon is a laser.
            Assert.Contains("MECHLAB_ENERGY_WEAPONS", StoredAchievements);
        }

        [Fact]
        public void MilestonesCompletedAsThePlayerHearsTheBrokerOutSetTheirAchievementsOnTheStore()
        {
            var sim = NewCareer();
            var popup = EventTests.PlayUntilTheBrokerCalls(sim);
            int morale = sim.Morale;
            Assert.Empty(sim.ConsumedMilestones);

            // The option's result checks the milestones: the company is founded (no requirements), and its results check
            // them again, which completes Argo Rising (the founded company's tag and a completed contract).
            EventTests.Choose(popup, "event_co_broker.hear");
            Assert.Equal(new[] { "story_argo_rising", "story_character_creation" }, sim.ConsumedMilestones.OrderBy(m => m));
            Assert.True(sim.CompanyTags.Contains("story_argo_acquired"));
            Assert.Equal(morale + 5, sim.Morale);
            Assert.Equal(new[] { "STORY_ARGO_RISING", "STORY_CHARACTER_CREATION" }, StoredAchievements.OrderBy(a => a));
            SimGameFront.AssertNoFaults();
        }

        /// <summary>
        /// The given number of the player's units eject, each in its turn (Eject, then Confirm after a pause); frames run
        /// until the mission-end screen shows once none is left.
        /// </summary>
        internal static void Eject(CombatGameState combat, int count)
        {
            var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
            foreach (var unit in combat.LocalPlayerTeam.units.Take(count).ToList())
            {
                // The unit clicked until its turn has come (the AI's may come between) and the HUD selects it.
                SkirmishCombat.RunUntil(() => { SkirmishCombat.Click(unit); return hud.SelectedActor == unit; }, 3000);
                SkirmishCombat.Click(hud.MechWarriorTray.EjectButton);
                EngineLoop.RunFrames(30);
                hud.AttackModeSelector.FireButton.OnClick();
                SkirmishCombat.RunUntil(() => unit.IsDead, 300);
            }
            if (combat.LocalPlayerTeam.units.All(u => u.IsDead))
                SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
        }

        [Fact]
        public void ThePlayersEjectionsCountAcrossStartsAndNoKillTowardTheirAchievement()
        {
            try
            {
                // A new user's skirmish lost by its two pilots' ejections: each counts, and no kill.
                CombatGameState combat = OrdersTests.ToRoundOne("lancedef_skirmish_trainer");
                Eject(combat, 2);
                Assert.Equal(MissionResult.Defeat, combat.ActiveContract.TheMissionResult);
                Assert.Equal(2, StoredStats["eject_count"]);
                Assert.False(StoredStats.ContainsKey("mech_kill_count"));

                // Exit, and the after-action screen's Continue (once it is enabled) back to the main menu; a third pilot ejects
                // in the next skirmish, and the process ends.
                FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>().ReceiveButtonPress("Exit");
                SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<AAR_SkirmishResult_Screen>()?.Visible == true);
                var results = FrontEnd.UI.GetFirstModule<AAR_SkirmishResult_Screen>();
                SkirmishCombat.RunUntil(() => FrontEnd.Field<HBSDOTweenButton>(results, "AcceptButton").State == ButtonState.Enabled);
                results.ReceiveButtonPress("Continue");
                combat = OrdersTests.ToRoundOne("lancedef_skirmish_trainer", () =>
                {
                    FrontEnd.RunUntil(() => FrontEnd.UI.GetFirstModule<MainMenu>()?.Visible == true);
                    return FrontEnd.UI.GetFirstModule<MainMenu>();
                });
                Eject(combat, 1);
                Assert.Equal(3, StoredStats["eject_count"]);
                SkirmishCombat.Leave();

                // The next process reads back the three: two more make five, and "Saved the Meat!" is achieved.
                combat = OrdersTests.ToRoundOne("lancedef_skirmish_trainer", () => FrontEnd.StartToMainMenu(again: true));
                Eject(combat, 2);
                Assert.Equal(5, StoredStats["eject_count"]);
                Assert.Contains("COMBAT_PILOT_EJECT", StoredAchievements);
            }
            finally
            {
                SkirmishCombat.Leave();
            }
        }

        [Fact]
        public void CreditsPlayedToTheirEndFromTheMainMenuSetTheirAchievementButSkippedCreditsDoNot()
        {
            var menu = FrontEnd.StartToMainMenu();
            menu.ReceiveButtonPress("Credits");
            var credits = FrontEnd.UI.GetFirstModule<CreditsModule>();
            EngineLoop.RunFrames(10);
            credits.HandleEscapeKeypress();
            Assert.Empty(StoredAchievements);

            menu.ReceiveButtonPress("Credits");
            SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<CreditsModule>() == null, 4000);
            Assert.Equal(new[] { "SECRET_CREDITS" }, StoredAchievements);
        }
    }
}
