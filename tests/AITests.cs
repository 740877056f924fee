using System.Collections.Generic;
using BattleTech;
using BattleTech.Data;
using BattleTech.Rendering;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AITests
    {
        // A launched contract whose encounter layer builds the teams; a player mech and an AI mech (Player 2's team, an
        // AITeam) stand on the test map as a spawner places them, and the encounter has begun (sight is known).
        internal static (CombatGameState combat, AITeam team, Mech ai) Combat(Vector3 aiAt, Vector3 targetAt)
        {
            EngineLoop.Reset();
            new GameObject("DataCaches").AddComponent<PrefabCache>();
            var go = new GameObject("UnityGameInstance");
            go.AddComponent<OnGameShutdown>();
            go.AddComponent<UnityGameInstance>();
            EngineLoop.RunFrames(5);
            GameInstance game = UnityGameInstance.BattleTechGame;
            CombatGameConstants constants = CombatGameConstants.GetInstance(game);
            MechDef mechDef = null;
            PilotDef pilotDef = null;
            LoadRequest request = game.DataManager.CreateLoadRequest(null);
            request.AddLoadRequest<MechDef>(BattleTechResourceType.MechDef, "mechdef_trainer_TRN-1", (id, def) => mechDef = def);
            request.AddLoadRequest<PilotDef>(BattleTechResourceType.PilotDef, "pilot_sim_starter_rookie", (id, def) => pilotDef = def);
            request.ProcessRequests(10u);
            for (int i = 0; i < 30 && (constants.State == CombatGameConstants.SingletonState.LoadingData || mechDef == null || pilotDef == null); i++) { EngineLoop.RunFrame(); game.DataManager.Update(0.1f); }
            game.LaunchContract(new Contract("mapGeneral_combatTest", "mapGeneral_combatTest/mapGeneral_combatTest", "", new ContractTypeValue(), game, null, game.GlobalGameContext));
            CombatGameState combat = game.Combat;
            for (int i = 0; i < 30 && !combat.MapMetaData.Loaded; i++) { EngineLoop.RunFrame(); game.DataManager.Update(0.1f); }

            // The map scene's encounter layer: its cells as the map export gives them (no regions, no buildings).
            var layerParent = new GameObject("EncounterLayerParent");
            layerParent.AddComponent<EncounterLayerParent>();
            var layerObject = new GameObject("EncounterLayer");
            layerObject.transform.SetParent(layerParent.transform);
            var layer = layerObject.AddComponent<EncounterLayerData>();
            layer.encounterObjectGuid = "layer_ai";
            layer.BuildItemRegistry(combat);
            MapTerrainDataCell[,] terrain = combat.MapMetaData.mapTerrainDataCells;
            layer.mapEncounterLayerDataCells = new MapEncounterLayerDataCell[terrain.GetLength(0), terrain.GetLength(1)];
            for (int z = 0; z < terrain.GetLength(0); z++)
                for (int x = 0; x < terrain.GetLength(1); x++)
                {
                    var cell = layer.mapEncounterLayerDataCells[z, x] = new MapEncounterLayerDataCell();
                    cell.ConnectReferences(terrain[z, x], combat.ItemRegistry);
                    cell.UpdateRelatedTerrainCell();
                }

            CombatTests.RegisterTrainerPrefabs();
            new GameObject("BlipManager").AddComponent<BlipManager>();

            // As a lance spawner makes its lance and a unit spawner places a unit in it (UnitSpawnPointGameLogic.initializeActor).
            Mech Spawn(string teamGuid, string guid, Vector3 at)
            {
                var team = combat.ItemRegistry.GetItemByGUID<Team>(teamGuid);
                var lance = new Lance(team) { lanceGuid = "lance_" + guid };
                combat.ItemRegistry.AddItem(lance);
                team.lances.Add(lance);
                Mech mech = ActorFactory.CreateMech(mechDef, pilotDef, null, combat, guid, guid, null);
                mech.Init(at, 0f, true);
                mech.InitGameRep(null);
                team.AddUnit(mech);
                lance.AddUnitGUID(mech.GUID);
                mech.AddToLance(lance);
                return mech;
            }
            Spawn(TeamDefinition.Player1TeamDefinitionGuid, "unit_player", targetAt);
            Mech ai = Spawn(TeamDefinition.Player2TeamDefinitionGuid, "unit_ai", aiAt);
            ai.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(game, ai, BehaviorTreeIDEnum.CoreAITree);
            ai.UpdateVisibilityCache(combat.GetAllLivingCombatants());
            return (combat, (AITeam)ai.team, ai);
        }

        // The turn director's activation of a team: the sequences the team gives are pushed on the combat's stack,
        // frames run until an order goes out on the combat's message center (the invocation handler takes it from there).
        static List<InvocationMessage> TakeTurn(CombatGameState combat, AITeam team)
        {
            var received = new List<InvocationMessage>();
            foreach (var type in new[] { MessageCenterMessageType.AbstractActorMovementInvocation, MessageCenterMessageType.AttackInvocation, MessageCenterMessageType.ReserveActorInvocation })
                combat.MessageCenter.AddSubscriber(type, m => received.Add((InvocationMessage)m));
            int failures = EngineLoop.ExceptionCount;
            foreach (IStackSequence sequence in team.TurnActorProcessActivation())
                combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(sequence));
            for (int i = 0; i < 300 && received.Count == 0; i++) EngineLoop.RunFrame();
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            return received;
        }

        [Fact]
        public void AITeamTakesItsTurnThroughItsBehaviourTreeAndIssuesAnOrder()
        {
            var (combat, team, ai) = Combat(Vector3.zero, new Vector3(0f, 0f, 60f));

            var order = Assert.IsType<MechMovementInvocation>(Assert.Single(TakeTurn(combat, team)));

            Assert.Equal(ai.GUID, order.ActorGUID);
            Assert.NotEmpty(order.Waypoints);
            Assert.StartsWith("core_AI_root > free_engage", ai.BehaviorTree.lastOrderDebugString);
        }

        [Fact]
        public void AUnitThatSensesNoEnemyDoesNotEngageButBraces()
        {
            // The enemy stands beyond the AI mech's sensors; with no route to patrol the tree ends in its brace.
            var (combat, team, ai) = Combat(Vector3.zero, new Vector3(0f, 0f, 500f));

            var brace = Assert.IsType<ReserveActorInvocation>(Assert.Single(TakeTurn(combat, team)));

            Assert.Equal(ai.GUID, brace.targetGUID);
            Assert.Equal(ReserveActorAction.DONE, brace.ReserveAction);
            Assert.Contains("completed brace0004 with Success", team.behaviorTreeLogString);
        }
    }
}
