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
    }
}
