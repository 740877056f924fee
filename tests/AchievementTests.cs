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

        [Fact]
        public void ASkirmishLostByEjectionsCountsEachEjectionAndNoKill()
        {
            try
            {
                // Each of the player's two units ejects in its turn (Eject, then Confirm after a pause): the mission is lost.
                CombatGameState combat = OrdersTests.ToRoundOne("lancedef_skirmish_trainer");
                var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
                foreach (var unit in combat.LocalPlayerTeam.units.ToList())
                {
                    // The unit clicked until its turn has come (the AI's may come between) and the HUD selects it.
                    SkirmishCombat.RunUntil(() => { SkirmishCombat.Click(unit); return hud.SelectedActor == unit; }, 3000);
                    SkirmishCombat.Click(hud.MechWarriorTray.EjectButton);
                    EngineLoop.RunFrames(30);
                    hud.AttackModeSelector.FireButton.OnClick();
                    SkirmishCombat.RunUntil(() => unit.IsDead, 300);
                }
                SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
                Assert.Equal(MissionResult.Defeat, combat.ActiveContract.TheMissionResult);
                Assert.Equal(2, StoredStats["eject_count"]);
                Assert.False(StoredStats.ContainsKey("mech_kill_count"));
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
