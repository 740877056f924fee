using System;
using System.Collections.Generic;
using System.Reflection;
using BattleTech;
using BattleTech.Data;
using BattleTech.Rendering;
using Host;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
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
            RunInTwoLanceCombat((game, combat, attacker, target) =>
            {
                Assert.Equal(2, combat.AllActors.Count);
                Assert.Equal(TeamDefinition.Player1TeamDefinitionGuid, attacker.team.GUID);
                Assert.Equal("pilot_sim_starter_rookie", attacker.GetPilot().pilotDef.Description.Id);
                Assert.Equal("pilot_campaign_veteran", target.GetPilot().pilotDef.Description.Id);
                Assert.True(combat.HostilityMatrix.IsEnemy(attacker.team, target.team));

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
            RunInTwoLanceCombat((game, combat, attacker, target) =>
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
            RunInTwoLanceCombat((game, combat, attacker, target) =>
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

        /// <summary>
        /// A combat with two lances, reached the way the game gets there: the host's first scene, a contract with one
        /// unit per side launched through GameInstance.LaunchContract, the level loader taking it through its scenes,
        /// and the briefing's two steps (initialize the contract once the level is in; begin the encounter once that is
        /// done). The combat is ended as the game leaves it (GameInstance.ClearCombat), so its handlers stop listening
        /// on the game's message center. The scenes' contents, which the engine would load from scene files, are laid out here: the Loading
        /// scene's loader and the map's encounter layer with one player lance spawner per team; the mech's model and
        /// its weapon effects are plain prefabs registered as assets.
        /// </summary>
        internal static void RunInTwoLanceCombat(Action<GameInstance, CombatGameState, Mech, Mech> body)
        {
            EngineLoop.Reset();
            Main.ShuttingDown = false;
            Action<Scene, LoadSceneMode> sceneContents = (scene, mode) =>
            {
                if (scene.name == "mapGeneral_combatTest") LayOutCombatTestMap();
            };
            SceneManager.sceneLoaded += sceneContents;
            SteamAPI.SimulateRunningClient(637090);
            try
            {
                MainScene.Load();
                MainScene.Run(120, realTime: false);
                RegisterTrainerPrefabs();
                GameInstance game = UnityGameInstance.BattleTechGame;
                var contract = new Contract("mapGeneral_combatTest", "mapGeneral_combatTest/mapGeneral_combatTest", CombatTestLayerGuid, new ContractTypeValue(), game, null, game.GlobalGameContext);
                contract.Lances.AddUnit(TeamDefinition.Player1TeamDefinitionGuid, "mechdef_trainer_TRN-1", "pilot_sim_starter_rookie", UnitType.Mech);
                contract.Lances.AddUnit(TeamDefinition.Player2TeamDefinitionGuid, "mechdef_trainer_TRN-1", "pilot_campaign_veteran", UnitType.Mech);
                game.MessageCenter.AddSubscriber(MessageCenterMessageType.LevelLoadComplete, m => game.MessageCenter.PublishMessage(new InitializeContractMessage(game.Combat)));
                game.MessageCenter.AddSubscriber(MessageCenterMessageType.OnInitializeContractComplete, m =>
                {
                    LevelLoader.SetInterstitialComplete();
                    game.MessageCenter.PublishMessage(new EncounterBeginMessage());
                });
                contract.Accept(false);
                game.LaunchContract(contract);
                MainScene.Run(120, realTime: false);

                CombatGameState combat = game.Combat;
                body(game, combat, (Mech)combat.FindActorByGUID("point-0.0"), (Mech)combat.FindActorByGUID("point-1.0"));
                game.ClearCombat();
                UnityEngine.Object.DestroyImmediate(GameObject.Find("EncounterLayerParent"));
            }
            finally
            {
                SceneManager.sceneLoaded -= sceneContents;
                FreshProcess.ClearStore();
            }
        }

        const string CombatTestLayerGuid = "b5a6e3c2-4f1d-4c8e-9a7b-1e2f3a4b5c6d";

        static void LayOutCombatTestMap()
        {
            var parent = new GameObject("EncounterLayerParent");
            parent.SetActive(false);
            parent.AddComponent<EncounterLayerParent>();
            parent.AddComponent<MapMetaDataExporter>();
            var layer = Child(parent, "SimpleBattle").AddComponent<EncounterLayerData>();
            layer.encounterObjectGuid = CombatTestLayerGuid;
            GameObject chunk = Child(layer.gameObject, "Chunk_Battle");
            chunk.AddComponent<EmptyCustomChunkGameLogic>().encounterObjectGuid = "chunk-battle";
            string[] teams = { TeamDefinition.Player1TeamDefinitionGuid, TeamDefinition.Player2TeamDefinitionGuid };
            for (int t = 0; t < teams.Length; t++)
            {
                var lance = Child(chunk, "Lance" + t).AddComponent<PlayerLanceSpawnerGameLogic>();
                lance.transform.position = new Vector3(0f, 0f, t * 60f);
                lance.encounterObjectGuid = "lance-" + t;
                lance.teamDefinitionGuid = teams[t];
                lance.spawnMethod = SpawnUnitMethodType.InstantlyAtSpawnPoint;
                Child(lance.gameObject, "UnitSpawnPoint" + t).AddComponent<UnitSpawnPointGameLogic>().encounterObjectGuid = "point-" + t;
            }
            new GameObject("BlipManager").AddComponent<BlipManager>();
            new GameObject("CameraControl").AddComponent<CameraControl>();
            parent.SetActive(true);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>The trainer's model (a representation with every part it names) and its weapons' prefabs.</summary>
        internal static void RegisterTrainerPrefabs()
        {
            var mech = new GameObject("chrPrfMech_trainer");
            mech.AddComponent<Animator>();
            mech.AddComponent<CapsuleCollider>();
            mech.AddComponent<PropertyBlockManager>();
            mech.AddComponent<MechEdgeSelection>();
            var rep = mech.AddComponent<MechRepresentation>();
            for (Type t = typeof(MechRepresentation); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    bool part = f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform) || f.FieldType == typeof(CapsuleCollider);
                    if (!part || f.Name.StartsWith("this") || f.Name == "parentTransform") continue;
                    GameObject go = Child(mech, f.Name);
                    go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("BattleTech Mech Standard"));
                    f.SetValue(rep, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? (object)go.transform : go.AddComponent<CapsuleCollider>());
                }
            rep.enabled = false;
            var melee = new GameObject("chrPrfWeap_generic_melee");
            melee.AddComponent<WeaponRepresentation>().enabled = false;
            foreach (GameObject prefab in new[] { mech, melee, new GameObject("WeaponEffect-Weapon_Laser_Small"), new GameObject("WeaponEffect-Weapon_Melee") })
            {
                UnityEngine.Object.DontDestroyOnLoad(prefab);
                Resources.Add("prefabs/" + prefab.name, prefab);
            }
        }
    }
}
