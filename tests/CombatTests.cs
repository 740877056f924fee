using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using BattleTech.Data;
using BattleTech.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        [Theory]
        [InlineData(EncounterPlayStyle.SinglePlayer, TeamDefinition.Player1TeamDefinitionGuid, TeamDefinition.TargetsTeamDefinitionGuid, Hostility.ENEMY)]
        [InlineData(EncounterPlayStyle.SinglePlayer, TeamDefinition.Player1TeamDefinitionGuid, TeamDefinition.EmployerTeamDefinitionGuid, Hostility.FRIENDLY)]
        [InlineData(EncounterPlayStyle.SinglePlayer, TeamDefinition.TargetsAllyTeamDefinitionGuid, TeamDefinition.NeutralToAllTeamDefinitionGuid, Hostility.NEUTRAL)]
        [InlineData(EncounterPlayStyle.SinglePlayer, TeamDefinition.TargetsTeamDefinitionGuid, TeamDefinition.HostileToAllTeamDefinitionGuid, Hostility.ENEMY)]
        [InlineData(EncounterPlayStyle.MultiPlayerCoOp, TeamDefinition.Player1TeamDefinitionGuid, TeamDefinition.Player2SupportDefinitionGuid, Hostility.FRIENDLY)]
        [InlineData(EncounterPlayStyle.MultiPlayerVersus, TeamDefinition.Player1SupportDefinitionGuid, TeamDefinition.Player2TeamDefinitionGuid, Hostility.ENEMY)]
        public void TeamsStandAsTheEncounterPlayStyleSetsThem(EncounterPlayStyle style, string a, string b, Hostility expected)
        {
            var matrix = new HostilityMatrix(null, style);
            Assert.Equal(expected, matrix.GetHostility(a, b));
            Assert.Equal(expected, matrix.GetHostility(b, a));
        }

        [Fact]
        public void ShippedLaserBuiltAsMechInitBuildsItRefusesTargetsBeyondItsMaxRange()
        {
            EngineLoop.Reset();
            var go = new GameObject("UnityGameInstance");
            go.AddComponent<OnGameShutdown>();
            go.AddComponent<UnityGameInstance>();
            EngineLoop.RunFrames(5);
            DataManager dm = UnityGameInstance.BattleTechGame.DataManager;
            MechDef mechDef = null;
            LoadRequest request = dm.CreateLoadRequest(null);
            request.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, "mechdef_trainer_TRN-1", (id, def) => mechDef = def);
            request.ProcessRequests(10u);
            for (int i = 0; i < 20 && mechDef == null; i++) { EngineLoop.RunFrame(); dm.Update(0.1f); }

            MechComponentRef laserRef = mechDef.Inventory[0];
            laserRef.DataManager = mechDef.DataManager;
            laserRef.RefreshComponentDef();
            var laser = new Weapon(null, null, laserRef, "0");
            laser.InitStats();
            laser.EnableWeapon();
            var rules = new ToHit(null);

            Assert.Equal(90f, laser.MaxRange);
            Assert.True(laser.CanFire);
            Assert.True(rules.IsInRange(null, laser, 90f));
            Assert.False(rules.IsInRange(null, laser, 90.5f));
        }

        [Fact]
        public void LaunchedContractBuildsACombatWhoseRulesReadTheShippedConstants()
        {
            EngineLoop.Reset();
            var go = new GameObject("UnityGameInstance");
            go.AddComponent<OnGameShutdown>();
            go.AddComponent<UnityGameInstance>();
            EngineLoop.RunFrames(5);
            GameInstance game = UnityGameInstance.BattleTechGame;
            CombatGameConstants constants = CombatGameConstants.GetInstance(game);
            for (int i = 0; i < 30 && constants.State == CombatGameConstants.SingletonState.LoadingData; i++) { EngineLoop.RunFrame(); game.DataManager.Update(0.1f); }

            game.LaunchContract(new Contract("mapGeneral_combatTest", "mapGeneral_combatTest/mapGeneral_combatTest", "", new ContractTypeValue(), game, null, game.GlobalGameContext));
            CombatGameState combat = game.Combat;
            var cluster = combat.Constants.GetMechClusterTable(ArmorLocation.LeftArm, AttackDirection.FromFront);

            Assert.Equal(0.55f, combat.ToHit.GetUMChance(0.8f, 4f), 3);
            Assert.Equal(0.95f, combat.ToHit.GetUMChance(1.2f, 0f), 3);
            Assert.Equal(40, cluster[ArmorLocation.LeftArm]);
            Assert.Equal(28, cluster[ArmorLocation.LeftTorso]);
            Assert.Equal(10, cluster[ArmorLocation.RightArm]);
            Assert.Equal(1, cluster[ArmorLocation.Head]);
        }

        [Fact]
        public void ASkirmishPlayedFromTheMainMenuSpawnsBothLancesAndBeginsRoundOneByItself()
        {
            RunInTwoLanceCombat((combat, player, opponent) =>
            {
                Assert.Equal(2, combat.AllActors.Count);
                Assert.Equal(TeamDefinition.Player1TeamDefinitionGuid, player.team.GUID);
                Assert.Equal("pilot_skirmish_lead", player.GetPilot().pilotDef.Description.Id);
                Assert.Equal("pilot_skirmish_lead", opponent.GetPilot().pilotDef.Description.Id);
                Assert.True(combat.HostilityMatrix.IsEnemy(player.team, opponent.team));
                Assert.True(combat.TurnDirector.GameHasBegun);
                Assert.Equal(1, combat.TurnDirector.CurrentRound);
                Assert.NotNull(FrontEnd.UI.GetFirstModule<BattleTech.UI.CombatHUD>());
                Assert.NotNull(ZENVORIA.LazySingletonBehavior<FogOfWar.FogOfWarView>.Instance.FowSystem);
                // Escape opens the escape menu; Escape again closes it, and it stays closed.
                bool MenuUp() => FrontEnd.UI.GetFirstModule<SimGameOptionsMenu>()?.Visible == true;
                Input.PressKey(KeyCode.Escape);
                EngineLoop.RunFrames(5);
                Assert.True(MenuUp());
                Input.PressKey(KeyCode.Escape);
                EngineLoop.RunFrames(5);
                Assert.False(MenuUp());
            });
        }

        [Fact]
        public void RoundAfterRoundEachSideActsInItsUnitsPhaseAndTheOpponentsStandOnTheirOwnSpawnPoints()
        {
            try
            {
                CombatGameState combat = OrdersTests.ToRoundOne("lancedef_skirmish_jumper");
                var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
                // The opposing lance's units each stand on a spawn point of their own, half a hex apart on the grid.
                var opponents = combat.AllActors.Where(a => a.team != combat.LocalPlayerTeam).ToList();
                Assert.Equal(24f, Vector3.Distance(opponents[0].CurrentPosition, opponents[1].CurrentPosition), 3);

                // Each unit ends its activation in a phase of its own (the Jumpers are light: the phase after the special
                // one), the AI's by their orders. The player clicks each unit whose phase it is, walks it 72 m aside (far
                // enough to make it evasive) and clicks Done With Mech.
                var done = new List<(AbstractActor unit, int round, int phase)>();
                var acted = new List<AbstractActor>();
                var aiOrders = new List<MessageCenterMessageType>();
                foreach (var type in new[] { MessageCenterMessageType.MechMovementInvocation, MessageCenterMessageType.AttackInvocation })
                    combat.MessageCenter.AddSubscriber(type, m => aiOrders.Add(m.MessageType));
                int failures = EngineLoop.ExceptionCount;
                for (int i = 0; i < 6000 && combat.TurnDirector.CurrentRound <= 3; i++)
                {
                    var unit = combat.LocalPlayerTeam.IsActive ? combat.LocalPlayerTeam.units.FirstOrDefault(u => !u.HasActivatedThisRound && u.Initiative == combat.TurnDirector.CurrentPhase) : null;
                    if (unit != null)
                    {
                        SkirmishCombat.Select(combat, unit);
                        SkirmishCombat.Click(hud.MoveButton);
                        SkirmishCombat.RunUntil(() => unit.Pathing.ArePathGridsComplete);
                        Vector3 aside = unit.CurrentPosition + new Vector3(combat.TurnDirector.CurrentRound % 2 == 1 ? -72f : 72f, 0f, 0f);
                        SkirmishCombat.ClickGround(hud, aside);
                        SkirmishCombat.ClickGround(hud, aside);
                        SkirmishCombat.RunUntil(() => hud.SelectionHandler.ActiveState is SelectionStateFire);
                        SkirmishCombat.Click(hud.MechWarriorTray.DoneWithMechButton);
                    }
                    EngineLoop.RunFrame();
                    // A unit that has just acted, in the round and phase that it acted in.
                    done.AddRange(combat.AllActors.Where(a => a.HasActivatedThisRound && !acted.Contains(a)).Select(a => (a, combat.TurnDirector.CurrentRound, combat.TurnDirector.CurrentPhase)));
                    acted = combat.AllActors.Where(a => a.HasActivatedThisRound).ToList();
                }

                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.Equal(4, combat.TurnDirector.CurrentRound);
                foreach (int round in new[] { 1, 2, 3 })
                    Assert.Equal(combat.AllActors.Select(a => (a.GUID, combat.TurnDirector.FirstPhase + 1)).OrderBy(d => d), done.Where(d => d.round == round).Select(d => (d.unit.GUID, d.phase)).OrderBy(d => d));
                Assert.Contains(MessageCenterMessageType.AttackInvocation, aiOrders);
            }
            finally
            {
                SkirmishCombat.Leave();
            }
        }

        [Fact]
        public void TheSelectedUnitMovesAndFiresThroughTheHUDsSelectionStates()
        {
            RunInTwoLanceCombat((combat, attacker, target) =>
            {
                // The player clicks the unit, the Move button, then the ground twice: once to lock the path, once to go.
                var hud = SkirmishCombat.Select(combat, attacker);
                SkirmishCombat.Click(hud.MoveButton);
                Assert.IsType<BattleTech.UI.SelectionStateMove>(hud.SelectionHandler.ActiveState);
                SkirmishCombat.RunUntil(() => attacker.Pathing.ArePathGridsComplete, 300);
                Vector3 start = attacker.CurrentPosition;
                bool moved = false;
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.MovementPhaseComplete, m => moved = true);
                int failures = EngineLoop.ExceptionCount;
                Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, 24f)));
                Vector3 destination = attacker.Pathing.ResultDestination;
                Assert.True(SkirmishCombat.ClickGround(hud, start + new Vector3(0f, 0f, 24f)));
                SkirmishCombat.RunUntil(() => moved, 600);
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.True(moved && attacker.HasMovedThisRound);
                Assert.True(Vector3.Distance(attacker.CurrentPosition, destination) < 0.5f, attacker.CurrentPosition + " vs " + destination);
                Assert.Equal(Vector3.Distance(start, destination), attacker.DistMovedThisRound, 1);

                // Having moved, the unit may fire: the player clicks the enemy, then presses Return, the fire button's key.
                Assert.IsType<BattleTech.UI.SelectionStateFire>(hud.SelectionHandler.ActiveState);
                Weapon laser = attacker.Weapons[0];
                float startArmor = target.SummaryArmorCurrent, startStructure = target.SummaryStructureCurrent;
                var resolved = new List<WeaponHitInfo>();
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
                SkirmishCombat.Click(target);
                SkirmishCombat.RunUntil(() => hud.SelectedTarget == target, 60);
                Assert.Same(target, hud.SelectedTarget);
                UnityEngine.Random.InitState(5);
                Input.PressKey(KeyCode.Return);
                int heatSeen = 0;
                for (int i = 0; i < 120; i++)
                {
                    EngineLoop.RunFrame();
                    heatSeen = Math.Max(heatSeen, attacker.CurrentHeat + attacker.TempHeat);
                }

                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                WeaponHitInfo shot = Assert.Single(resolved);
                Assert.True(shot.hitLocations[0] != 0, "the seeded roll hits");
                float lost = startArmor - target.SummaryArmorCurrent + startStructure - target.SummaryStructureCurrent;
                Assert.Equal(laser.DamagePerShot, lost);
                Assert.Equal((int)laser.HeatGenerated, heatSeen);
                Assert.Equal(Math.Max(0, heatSeen - attacker.AdjustedHeatsinkCapacity), attacker.CurrentHeat);
            });
        }

        [Fact]
        public void DestroyingTheOtherLanceFulfilsTheObjectiveAndTheMissionEndsOnTheSkirmishAfterActionScreenWhichEnterLeaves()
        {
            RunInTwoLanceCombat((combat, player, opponent) =>
            {
                var objective = (BattleTech.Framework.ContractObjectiveGameLogic)combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.ContractObjective).Single();
                int failures = EngineLoop.ExceptionCount;

                var end = SkirmishCombat.DestroyTheEnemy();
                Assert.Equal(BattleTech.Framework.ObjectiveStatus.Succeeded, objective.CurrentObjectiveStatus);
                Assert.Equal(MissionResult.Victory, combat.ActiveContract.TheMissionResult);
                Assert.True(end != null && end.Visible);

                end.ReceiveButtonPress("Exit");
                SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<BattleTech.UI.AAR_SkirmishResult_Screen>()?.Visible == true && !LoadingCurtain.IsVisible);
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.Equal("MissionResultLauncher", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.NotNull(FrontEnd.UI.GetFirstModule<BattleTech.UI.MissionResults>());
                Assert.True(FrontEnd.UI.GetFirstModule<BattleTech.UI.AAR_SkirmishResult_Screen>().Visible);
                // The after-action screen sets the skirmish win's achievement and stat on the store.
                Assert.Equal(new[] { "SKIRMISH_CLASH_WIN" }, AchievementTests.StoredAchievements);
                Assert.Equal(1, AchievementTests.StoredStats["skirmish_win_count"]);
                // Enter leaves it, as its Accept does, for the main menu.
                FrontEnd.Enter();
                SkirmishCombat.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu" && FrontEnd.UI.GetFirstModule<MainMenu>()?.Visible == true);
                Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            });
        }

        [Fact]
        public void AnObjectiveStatusItemAskingNotInProgressHoldsOnceTheObjectiveIsNoLongerInProgress()
        {
            RunInTwoLanceCombat((combat, player, opponent) =>
            {
                var objectives = combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Objective).Cast<BattleTech.Framework.ObjectiveGameLogic>().ToList();
                SkirmishCombat.DestroyTheEnemy();
                Assert.Contains(objectives, o => !o.IsInProgress);
                foreach (var objective in objectives)
                {
                    var item = new BattleTech.Framework.ObjectiveStatusEvaluation { objective = new BattleTech.Framework.ObjectiveRef(objective), objectiveStatus = BattleTech.Framework.ObjectiveStatusEvaluationType.NotInProgress };
                    Assert.Equal(!objective.IsInProgress, item.EvaluateObjectiveStatus(combat));
                }
            });
        }

        [Fact]
        public void ACareerContractDeployedFromItsLanceConfiguratorIsFoughtThroughMissionResultsAndSalvageAndPaysOnTheReturn()
        {
            try
            {
                SimGameState sim = SimGameFront.NewCareer();
                // The contract on offer, listed in the command center, negotiated to 3/4 pay and 1/4 salvage, accepted,
                // and the company's pilot and mech deployed from the lance configurator that opens; then the briefing,
                // the map's SimpleBattle layer with its two lances, round one.
                CombatGameState combat = SimGameFront.TakeContract(sim);
                Contract contract = sim.SelectedContract;

                // The player's unit fires at the enemy through the HUD, and the seeded shot destroys it: the mission ends.
                Assert.Equal(new[] { TeamDefinition.Player1TeamDefinitionGuid, TeamDefinition.TargetsTeamDefinitionGuid }, combat.AllActors.Select(a => a.team.GUID));
                var (player, enemy) = FireTheKillingShot(combat);
                Assert.True(enemy.IsDead && enemy.IsLocationDestroyed(ChassisLocations.CenterTorso));
                Assert.Equal(1, player.GetPilot().MechsKilled);
                Assert.Equal(1, AchievementTests.StoredStats["mech_kill_count"]);
                FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>().ReceiveButtonPress("Exit");
                SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<AAR_ContractResults_Screen>()?.Visible == true && !LoadingCurtain.IsVisible);
                Assert.Equal(MissionResult.Victory, contract.TheMissionResult);
                Assert.NotNull(FrontEnd.UI.GetFirstModule<MissionResults>());
                // The salvage screen, hidden until its turn, shows none of its parts behind the results and units screens.
                var salvage = FrontEnd.UI.GetFirstModule<AAR_SalvageScreen>();
                var selection = FrontEnd.Field<AAR_SalvageSelection>(salvage, "salvageSelection");
                var salvageParts = new GameObject[] { FrontEnd.Field<AAR_SalvageChosen>(salvage, "salvageChosen").gameObject, selection.gameObject,
                    FrontEnd.Field<MechLabInventoryWidget>(selection, "inventoryWidget").gameObject };
                Assert.DoesNotContain(salvageParts, p => p.activeInHierarchy);
                FrontEnd.Enter();
                // The units screen stamps the kill in the pilot's widget.
                var units = FrontEnd.UI.GetFirstModule<AAR_UnitsResult_Screen>();
                EngineLoop.RunFrames(10);
                Assert.DoesNotContain(salvageParts, p => p.activeInHierarchy);
                var widget = FrontEnd.Field<List<AAR_UnitStatusWidget>>(units, "UnitWidgets")[0];
                Assert.Equal("uixPrfIcon_AA_mechKillStamp(Clone)", Assert.Single(FrontEnd.Field<RectTransform>(widget, "KillGridParent").Cast<Transform>()).name);
                FrontEnd.Enter();
                EngineLoop.RunFrames(10);
                Assert.True(salvage.Visible);
                Assert.All(salvageParts, p => Assert.True(p.activeInHierarchy));
                // The enemy, its centre torso destroyed, offers a mech part and its laser: four picks, one of them priority,
                // take both. The part double-clicked into the priority slot and confirmed by Enter; the laser is drawn.
                var chosen = FrontEnd.Field<AAR_SalvageChosen>(salvage, "salvageChosen");
                var offered = FrontEnd.Field<AAR_SalvageSelection>(salvage, "salvageSelection").GetSalvageInventory();
                Assert.Equal((4, 1, 2), (contract.FinalSalvageCount, contract.FinalPrioritySalvageCount, offered.Count));
                var part = offered.First(i => i.controller.salvageDef.Type == SalvageDef.SalvageType.MECH_PART);
                part.OnButtonDoubleClicked();
                Assert.Same(part, Assert.Single(chosen.PriorityInventory));
                FrontEnd.Enter();
                Assert.Equal(2, chosen.LeftoverInventory.Count);
                int lasers = sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL);

                // The salvage confirmed, Enter leaves the screen: the sim game comes back with the contract paid, and days pass again.
                FrontEnd.Enter();
                FrontEnd.RunUntil(() => sim.UXAttached && !LoadingCurtain.IsVisible);
                SimGameFront.Screen<SGTimePlayPause>().ReceiveButtonPress("ToggleTime");
                FrontEnd.RunUntil(() => sim.DaysPassed > 0);
                SimGameFront.AssertNoFaults();
                Assert.Equal(500000 + 80000, sim.Funds);
                // The salvage is in the company's storage.
                Assert.Equal(1, sim.GetItemCount("mechdef_trainer_TRN-1", "MECHPART", SimGameState.ItemCountType.UNDAMAGED_ONLY));
                Assert.Equal(lasers + 1, sim.GetItemCount("Weapon_Laser_SmallLaser", typeof(WeaponDef), SimGameState.ItemCountType.ALL));
                // Back aboard, the deployment and the kill are on the pilot's service record in the barracks.
                Assert.Equal(("1", "1", "0", "0"), SimGameFront.RookiesRecordShown());

                // The ship travels to Beta, whose contract is lost: the pilot ejects (Eject, then Confirm). A second
                // deployment, the one kill and an ejection on his record, read back by a new start's Career → Continue
                // from the save made then.
                SimGameFront.GoTo(DropshipLocation.NAVIGATION, DropshipMenuType.Navigation);
                FrontEnd.RunUntil(() => sim.RoomManager.NavRoom.navigationScreen.Visible);
                sim.Starmap.SetSelectedSystem(sim.StarSystemDictionary["starsystemdef_Beta"]);
                FrontEnd.Click(SimGameFront.Screen<SGNavigationTravelPopup>().BtnSetCourse);
                SimGameFront.PlayUntilTimeStops();
                Assert.Equal(("starsystemdef_Beta", SimGameTravelStatus.IN_SYSTEM), (sim.CurSystem.ID, sim.TravelState));
                combat = SimGameFront.TakeContract(sim);
                contract = sim.SelectedContract;
                var hud = SkirmishCombat.Select(combat, combat.LocalPlayerTeam.units.Single());
                SkirmishCombat.Click(hud.MechWarriorTray.EjectButton);
                EngineLoop.RunFrames(30);
                hud.AttackModeSelector.FireButton.OnClick();
                SimGameFront.ReturnFromContract(sim);
                Assert.Equal(MissionResult.Defeat, contract.TheMissionResult);
                Assert.Equal(("2", "1", "0", "1"), SimGameFront.RookiesRecordShown());
                CareerSaveTests.Save(UnityGameInstance.BattleTechGame);
                SimGameFront.AssertNoFaults();
                SimGameFront.Leave();
                SimGameFront.Continue(SimGameFront.StartToMainMenu(again: true), campaign: false);
                Assert.Equal(("2", "1", "0", "1"), SimGameFront.RookiesRecordShown());
            }
            finally
            {
                SimGameFront.Leave();
                SkirmishCombat.Leave();
            }
        }

        [Fact]
        public void InACareerContractRetreatAsksWithItsTextAndWithdrawEndsTheContractThroughItsAfterActionScreens()
        {
            try
            {
                SimGameState sim = SimGameFront.NewCareer();
                CombatGameState combat = SimGameFront.TakeContract(sim);
                Contract contract = sim.SelectedContract;
                // The escape menu's Retreat, shown and enabled on the player's turn, asks with the text of a withdrawal in
                // bad faith (no enemy destroyed yet); Withdraw ends the mission.
                var menu = SkirmishCombat.Select(combat, combat.LocalPlayerTeam.units.Single()).RetreatEscMenu;
                SkirmishCombat.RunUntil(() => menu.RetreatButton.State == ButtonState.Enabled, 60);
                Assert.True(menu.RetreatButton.gameObject.activeSelf);
                menu.OnRetreatButtonPressed();
                Assert.Equal(combat.Constants.CombatUIConstants.BadFaithRetreatDesc.Details, FrontEnd.UI.GetFirstModule<GenericPopup>().TextContent);
                SimGameFront.Accept();
                SimGameFront.ReturnFromContract(sim, results => Assert.Equal("Withdraw: Bad Faith Effort", FrontEnd.Field<BattleTech.UI.TMProWrapper.LocalizableText>(results, "GoodFaithText").text));
                Assert.Equal((MissionResult.Retreat, Contract.ContractState.Retreated, false), (contract.TheMissionResult, contract.State, contract.IsGoodFaithEffort));
                SimGameFront.AssertNoFaults();
            }
            finally
            {
                SimGameFront.Leave();
                SkirmishCombat.Leave();
            }
        }

        // The seed whose rolls make the player's first shot in the career contract destroy the enemy.
        const int KillingSeed = 4;

        /// <summary>The player's unit fires at the enemy through the HUD, and the seeded shot destroys it: the mission ends.</summary>
        static (Mech player, Mech enemy) FireTheKillingShot(CombatGameState combat)
        {
            var (player, enemy) = SkirmishCombat.Units(combat);
            var hud = SkirmishCombat.Select(combat, player);
            SkirmishCombat.Click(hud.FireButton);
            SkirmishCombat.Click(enemy);
            SkirmishCombat.RunUntil(() => hud.SelectedTarget == enemy, 60);
            EngineLoop.RunFrames(30);
            UnityEngine.Random.InitState(KillingSeed);
            hud.AttackModeSelector.FireButton.OnClick();
            SkirmishCombat.RunUntil(() => FrontEnd.UI.GetFirstModule<CombatHUDMissionEnd>()?.Visible == true);
            return (player, enemy);
        }

        [Fact]
        public void AnAttackOrderWithAWeaponThatHasFiredThisRoundFiresNothing()
        {
            RunInTwoLanceCombat((combat, attacker, target) =>
            {
                var resolved = new List<WeaponHitInfo>();
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
                Weapon laser = attacker.Weapons[0];
                UnityEngine.Random.InitState(7);
                combat.MessageCenter.PublishMessage(new AttackInvocation(attacker, target, new List<Weapon> { laser }));
                SkirmishCombat.RunUntil(() => resolved.Count > 0, 600);
                EngineLoop.RunFrames(60);
                float armor = target.SummaryArmorCurrent, structure = target.SummaryStructureCurrent;
                int failures = EngineLoop.ExceptionCount;

                combat.MessageCenter.PublishMessage(new AttackInvocation(attacker, target, new List<Weapon> { laser }));
                EngineLoop.RunFrames(120);

                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.True(laser.HasFired);
                Assert.Single(resolved);
                Assert.Equal(armor, target.SummaryArmorCurrent);
                Assert.Equal(structure, target.SummaryStructureCurrent);
            });
        }

        [Fact]
        public void TheSpawnedLaserRefusesATargetBeyondItsRangeOrOutsideItsFiringArc()
        {
            RunInTwoLanceCombat((combat, attacker, target) =>
            {
                Weapon laser = attacker.Weapons[0];
                Vector3 toTarget = (target.CurrentPosition - attacker.CurrentPosition).normalized;
                Vector3 atRange = target.CurrentPosition - toTarget * laser.MaxRange;
                Vector3 inRange = target.CurrentPosition - toTarget * (laser.MaxRange - 1f);

                Assert.True(laser.WillFireAtTargetFromPosition(target, inRange, Quaternion.LookRotation(toTarget)));
                Assert.False(laser.WillFireAtTargetFromPosition(target, atRange, Quaternion.LookRotation(toTarget)));
                Assert.False(laser.WillFireAtTargetFromPosition(target, inRange, Quaternion.LookRotation(-toTarget)));
            });
        }

        /// <summary>A skirmish at round one (SkirmishCombat.ToRoundOne), left as the game leaves it when the body is done.</summary>
        internal static void RunInTwoLanceCombat(Action<CombatGameState, Mech, Mech> body)
        {
            try
            {
                CombatGameState combat = SkirmishCombat.ToRoundOne();
                var (player, opponent) = SkirmishCombat.Units(combat);
                body(combat, player, opponent);
            }
            finally
            {
                SkirmishCombat.Leave();
            }
        }
    }
}
