using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AITests : IDisposable
    {
        public void Dispose() => SkirmishCombat.Leave();

        // A skirmish at round one (SkirmishCombat.ToRoundOne): the opponent's unit is an AI team's (Player 2's), facing
        // +z; the player's unit, the target, stands where the test puts it.
        internal static (CombatGameState combat, AITeam team, Mech ai) Combat(Vector3 targetFromAI)
        {
            CombatGameState combat = SkirmishCombat.ToRoundOne();
            var (player, ai) = SkirmishCombat.Units(combat);
            player.TeleportActor(ai.CurrentPosition + targetFromAI);
            return (combat, (AITeam)ai.team, ai);
        }

        // The turn director activates each team in turn; the player's unit is done with its turn whenever its team is
        // active, and frames run until the AI's orders (with the round each went out in) satisfy `until`. The orders go
        // out on the combat's message center, where the invocation handler takes them.
        static List<(InvocationMessage order, int round)> Play(CombatGameState combat, Func<List<(InvocationMessage order, int round)>, bool> until)
        {
            AbstractActor player = combat.LocalPlayerTeam.units[0];
            var received = new List<(InvocationMessage, int)>();
            foreach (var type in new[] { MessageCenterMessageType.AbstractActorMovementInvocation, MessageCenterMessageType.AttackInvocation, MessageCenterMessageType.ReserveActorInvocation })
                combat.MessageCenter.AddSubscriber(type, m => { if (!(m is ReserveActorInvocation done && done.targetGUID == player.GUID)) received.Add(((InvocationMessage)m, combat.TurnDirector.CurrentRound)); });
            int failures = EngineLoop.ExceptionCount, playerDoneInRound = 0;
            for (int i = 0; i < 3000 && !until(received); i++)
            {
                if (combat.TurnDirector.ActiveTurnActor == combat.LocalPlayerTeam && playerDoneInRound < combat.TurnDirector.CurrentRound)
                {
                    playerDoneInRound = combat.TurnDirector.CurrentRound;
                    combat.MessageCenter.PublishMessage(new ReserveActorInvocation(player, ReserveActorAction.DONE, playerDoneInRound));
                }
                EngineLoop.RunFrame();
            }
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            return received;
        }

        [Fact]
        public void AnAIUnitThatSeesAnEnemyInRangeAttacksItThroughItsTreeAndTheRulesResolveTheShot()
        {
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, 60f));
            Mech target = SkirmishCombat.Units(combat).player;
            float before = target.SummaryArmorCurrent + target.SummaryStructureCurrent;
            var resolved = new List<WeaponHitInfo>();
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, m => resolved.Add(((AttackSequenceResolveDamageMessage)m).hitInfo));
            UnityEngine.Random.InitState(7);

            var attack = Assert.IsType<AttackInvocation>(Assert.Single(Play(combat, orders => resolved.Count > 0 || orders.Count > 0 && !(orders[0].order is AttackInvocation))).order);

            Assert.Equal(ai.GUID, attack.SourceGUID);
            Assert.Equal(target.GUID, Assert.Single(attack.subAttackInvocations).targetGUID);
            Assert.StartsWith("core_AI_root > free_engage", ai.BehaviorTree.lastOrderDebugString);
            Assert.Contains("attack type: Shooting", ai.BehaviorTree.lastOrderDebugString);
            WeaponHitInfo shot = Assert.Single(resolved);
            Assert.Equal(ai.GUID, shot.attackerId);
            Assert.True(shot.hitLocations[0] != 0, "the seeded roll hits");
            Assert.True(target.SummaryArmorCurrent + target.SummaryStructureCurrent < before);
        }

        [Fact]
        public void AnAIUnitOutOfRangeClosesInAndAttacksOnALaterTurn()
        {
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, -250f));
            Mech target = SkirmishCombat.Units(combat).player;
            Weapon laser = ai.Weapons.Single();

            var orders = Play(combat, received => received.Any(o => o.order is AttackInvocation));

            var (first, firstRound) = orders[0];
            Assert.IsType<MechMovementInvocation>(first);
            var (attack, attackRound) = orders.Last();
            Assert.IsType<AttackInvocation>(attack);
            Assert.True(attackRound > firstRound);
            Assert.True(Vector3.Distance(ai.CurrentPosition, target.CurrentPosition) <= laser.MaxRange);
        }

        [Fact]
        public void AUnitThatSensesNoEnemyDoesNotEngageButBraces()
        {
            // The enemy stands beyond the AI mech's sensors; with no route to patrol the tree ends in its brace.
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, -500f));

            var brace = Assert.IsType<ReserveActorInvocation>(Assert.Single(Play(combat, orders => orders.Count > 0)).order);

            Assert.Equal(ai.GUID, brace.targetGUID);
            Assert.Equal(ReserveActorAction.DONE, brace.ReserveAction);
            Assert.Contains("completed brace0004 with Success", team.behaviorTreeLogString);
        }

        // With the enemy in range in front of it, the fighting trees shoot; the others, with no route to follow, brace.
        [Theory]
        [InlineData(BehaviorTreeIDEnum.CoreAITree, typeof(AttackInvocation))]
        [InlineData(BehaviorTreeIDEnum.DoNothingTree, typeof(ReserveActorInvocation))]
        [InlineData(BehaviorTreeIDEnum.FollowRouteAITree, typeof(ReserveActorInvocation))]
        [InlineData(BehaviorTreeIDEnum.FleeAITree, typeof(ReserveActorInvocation))]
        [InlineData(BehaviorTreeIDEnum.PatrolAndShootAITree, typeof(AttackInvocation))]
        [InlineData(BehaviorTreeIDEnum.TutorialSprintAITree, typeof(ReserveActorInvocation))]
        [InlineData(BehaviorTreeIDEnum.FollowRouteOppFireAITree, typeof(AttackInvocation))]
        [InlineData(BehaviorTreeIDEnum.PanzyrAITree, typeof(AttackInvocation))]
        public void EachTreeTheFactoryNamesTakesTheUnitsTurn(BehaviorTreeIDEnum tree, Type order)
        {
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, 60f));
            ai.BehaviorTree = BehaviorTreeFactory.MakeBehaviorTree(UnityGameInstance.BattleTechGame, ai, tree);

            Assert.IsType(order, Assert.Single(Play(combat, orders => orders.Count > 0)).order);
        }

        [Fact]
        public void AnAIJumpersDeathFromAboveLandsBesideItsTarget()
        {
            // The AI fields the Jumper Lance against the player's, whose units stand until an AI jumper strikes from above.
            CombatGameState combat = OrdersTests.ToRoundOne("lancedef_skirmish_jumper");
            MechDFAInvocation dfa = null;
            combat.MessageCenter.AddSubscriber(MessageCenterMessageType.MechDFAInvocation, m => dfa = (MechDFAInvocation)m);
            int failures = EngineLoop.ExceptionCount;

            OrdersTests.StandUntil(combat, () => dfa != null && combat.FindActorByGUID(dfa.SourceGUID).HasActivatedThisRound);

            var (jumper, target) = (combat.FindActorByGUID(dfa.SourceGUID), combat.FindActorByGUID(dfa.TargetGUID));
            Assert.IsType<AITeam>(jumper.team);
            Assert.InRange(Vector3.Distance(jumper.CurrentPosition, target.CurrentPosition), 23f, 25f);
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
        }

        [Fact]
        public void EnableAIForPlayerRefusesAnUnknownPlayerAndMakesPlayerOnesTeamAnAITeamThatPlaysItsRounds()
        {
            var logged = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => logged.Add(message);
            try
            {
                CombatGameState combat = SkirmishCombat.ToRoundOne(() =>
                {
                    // The debug settings' testToolsEnabled; then the console's dbg.EnableAIForPlayer, once for a
                    // player that does not exist and once for player one.
                    DebugBridge.TestToolsEnabled = true;
                    Application.logMessageReceived += onLog;
                    DebugBridge.EnableAIForPlayer(2, true);
                    Application.logMessageReceived -= onLog;
                    Assert.Contains(logged, m => m.Contains("invalid value for parameter 'player'"));
                    Assert.False(DebugBridge.PlayerOneIsAIControlled || DebugBridge.PlayerTwoIsAIControlled);
                    DebugBridge.EnableAIForPlayer(0, true);
                });
                Mech player = SkirmishCombat.Units(combat).player;
                Assert.IsType<AITeam>(player.team);

                // Its unit moves or shoots by its tree in round after round (the follow camera no longer stalls it).
                var rounds = new HashSet<int>();
                foreach (var type in new[] { MessageCenterMessageType.AbstractActorMovementInvocation, MessageCenterMessageType.AttackInvocation })
                    combat.MessageCenter.AddSubscriber(type, m =>
                    {
                        if ((m as AbstractActorMovementInvocation)?.ActorGUID == player.GUID || (m as AttackInvocation)?.SourceGUID == player.GUID)
                            rounds.Add(combat.TurnDirector.CurrentRound);
                    });
                int failures = EngineLoop.ExceptionCount;
                SkirmishCombat.RunUntil(() => rounds.Count >= 2, 3000);
                Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
                Assert.Equal(2, rounds.Count);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                DebugBridge.EnableAIForPlayer(0, false);
                DebugBridge.TestToolsEnabled = false;
            }
        }
    }
}
