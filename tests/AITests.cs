using System.Collections.Generic;
using BattleTech;
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AITests : IDisposable
    {
        public void Dispose() => SkirmishCombat.Leave();

        // A skirmish at round one (SkirmishCombat.ToRoundOne): the opponent's unit is an AI team's (Player 2's); the
        // player's unit, the target, stands where the test puts it.
        internal static (CombatGameState combat, AITeam team, Mech ai) Combat(Vector3 targetFromAI)
        {
            CombatGameState combat = SkirmishCombat.ToRoundOne();
            var (player, ai) = SkirmishCombat.Units(combat);
            player.TeleportActor(ai.CurrentPosition + targetFromAI);
            return (combat, (AITeam)ai.team, ai);
        }

        // The turn director activates the AI team (at once in an interleaved round one, or once the player's unit is done
        // with its turn in a round without contact): frames run until an order of the AI's goes out on the combat's
        // message center (the invocation handler takes it from there).
        static List<InvocationMessage> TakeTurn(CombatGameState combat, AITeam team)
        {
            AbstractActor player = combat.LocalPlayerTeam.units[0];
            var received = new List<InvocationMessage>();
            foreach (var type in new[] { MessageCenterMessageType.AbstractActorMovementInvocation, MessageCenterMessageType.AttackInvocation, MessageCenterMessageType.ReserveActorInvocation })
                combat.MessageCenter.AddSubscriber(type, m => { if (!(m is ReserveActorInvocation done && done.targetGUID == player.GUID)) received.Add((InvocationMessage)m); });
            int failures = EngineLoop.ExceptionCount;
            bool playerDone = false;
            for (int i = 0; i < 900 && received.Count == 0; i++)
            {
                if (!playerDone && combat.TurnDirector.ActiveTurnActor == combat.LocalPlayerTeam)
                {
                    combat.MessageCenter.PublishMessage(new ReserveActorInvocation(player, ReserveActorAction.DONE, combat.TurnDirector.CurrentRound));
                    playerDone = true;
                }
                EngineLoop.RunFrame();
            }
            Assert.True(EngineLoop.ExceptionCount == failures, EngineLoop.LastException?.ToString());
            return received;
        }

        [Fact]
        public void AITeamTakesItsTurnThroughItsBehaviourTreeAndIssuesAnOrder()
        {
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, -60f));

            var order = Assert.IsType<MechMovementInvocation>(Assert.Single(TakeTurn(combat, team)));

            Assert.Equal(ai.GUID, order.ActorGUID);
            Assert.NotEmpty(order.Waypoints);
            Assert.StartsWith("core_AI_root > free_engage", ai.BehaviorTree.lastOrderDebugString);
        }

        [Fact]
        public void AUnitThatSensesNoEnemyDoesNotEngageButBraces()
        {
            // The enemy stands beyond the AI mech's sensors; with no route to patrol the tree ends in its brace.
            var (combat, team, ai) = Combat(new Vector3(0f, 0f, -500f));

            var brace = Assert.IsType<ReserveActorInvocation>(Assert.Single(TakeTurn(combat, team)));

            Assert.Equal(ai.GUID, brace.targetGUID);
            Assert.Equal(ReserveActorAction.DONE, brace.ReserveAction);
            Assert.Contains("completed brace0004 with Success", team.behaviorTreeLogString);
        }
    }
}
