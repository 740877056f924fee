using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Data;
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
            var laser = new Weapon((Mech)null, null, laserRef, "0");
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
        public void TwoLancesFromTheLaunchedContractSpawnAUnitMovesAndItsLaserShotIsResolvedByTheRules()
        {
            RunInTwoLanceCombat((combat, attacker, target) =>
            {
                Assert.Equal(2, combat.AllActors.Count);
                Assert.Equal(TeamDefinition.Player1TeamDefinitionGuid, attacker.team.GUID);
                Assert.Equal("pilot_skirmish_lead", attacker.GetPilot().pilotDef.Description.Id);
                Assert.Equal("pilot_skirmish_lead", target.GetPilot().pilotDef.Description.Id);
                Assert.True(combat.HostilityMatrix.IsEnemy(attacker.team, target.team));
                Assert.True(combat.TurnDirector.GameHasBegun);
                Assert.Equal(1, combat.TurnDirector.CurrentRound);
                Assert.NotNull(ZENVORIA.LazySingletonBehavior<FogOfWar.FogOfWarView>.Instance.FowSystem);

                // The move the selection state orders (SelectionStateMoveBase.CreateMoveOrders): the path its pathing
                // gives to the clicked ground, sent as a movement invocation whose sequence plays over frames.
                Vector3 start = attacker.CurrentPosition, ground = start + new Vector3(24f, 0f, 0f);
                for (int i = 0; i < 300 && !attacker.Pathing.ArePathGridsComplete; i++) EngineLoop.RunFrame();
                attacker.Pathing.Update(ground, true);
                Vector3 destination = attacker.Pathing.ResultDestination;
                bool moved = false;
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.MovementPhaseComplete, m => moved = true);
                int failures = EngineLoop.ExceptionCount;
                combat.MessageCenter.PublishMessage(new MechMovementInvocation(attacker, false));
                for (int i = 0; i < 600 && !moved; i++) EngineLoop.RunFrame();
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.True(moved && attacker.HasMovedThisRound);
                Assert.True(Vector3.Distance(destination, ground) < 0.5f, destination + " vs " + ground);
                Assert.True(Vector3.Distance(attacker.CurrentPosition, destination) < 0.5f, attacker.CurrentPosition + " vs " + destination);
                Assert.Equal(Vector3.Distance(start, destination), attacker.DistMovedThisRound, 1);

                Weapon laser = attacker.Weapons[0];
                float startArmor = target.SummaryArmorCurrent, startStructure = target.SummaryStructureCurrent;
                var resolved = new List<WeaponHitInfo>();
                combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
                UnityEngine.Random.InitState(7);
                combat.MessageCenter.PublishMessage(new AttackInvocation(attacker, target, new List<Weapon> { laser }));
                int heatSeen = 0;
                for (int i = 0; i < 120; i++)
                {
                    EngineLoop.RunFrame();
                    heatSeen = Math.Max(heatSeen, attacker.CurrentHeat + attacker.TempHeat);
                }

                WeaponHitInfo shot = Assert.Single(resolved);
                ChassisLocations struckLocation = MechStructureRules.GetChassisLocationFromArmorLocation((ArmorLocation)shot.hitLocations[0]);
                Assert.True(shot.hitLocations[0] != 0, "the seeded roll hits");
                Assert.True(target.IsLocationDestroyed(struckLocation));
                float lost = startArmor - target.SummaryArmorCurrent + startStructure - target.SummaryStructureCurrent;
                Assert.Equal(laser.DamagePerShot, lost);
                Assert.Equal((int)laser.HeatGenerated, heatSeen);
                Assert.Equal(Math.Max(0, heatSeen - attacker.AdjustedHeatsinkCapacity), attacker.CurrentHeat);
            });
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
                for (int i = 0; i < 600 && resolved.Count == 0; i++) EngineLoop.RunFrame();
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
