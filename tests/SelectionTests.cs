using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SelectionTests : IDisposable
    {
        public void Dispose() => SkirmishCombat.Leave();

        [Fact]
        public void TheDoneWithMechStateIssuesTheBraceOrderOfTheSelectedUnit()
        {
            CombatGameState combat = SkirmishCombat.ToRoundOne();
            var (player, _) = SkirmishCombat.Units(combat);
            var hud = FrontEnd.UI.GetFirstModule<CombatHUD>();
            var received = new List<InvocationMessage>();
            foreach (var type in new[] { MessageCenterMessageType.AbstractActorMovementInvocation, MessageCenterMessageType.AttackInvocation, MessageCenterMessageType.ReserveActorInvocation })
                combat.MessageCenter.AddSubscriber(type, m => received.Add((InvocationMessage)m));

            // As the Done With Mech button makes its state and the handler passes it the pressed button.
            SelectionState state = SelectionState.GetNewSelectionStateByType(SelectionType.DoneWithMech, combat, hud, null, player);
            Assert.True(state.ProcessPressedButton("BTN_DoneWithMech"));

            var brace = Assert.IsType<ReserveActorInvocation>(Assert.Single(received));
            Assert.Equal(player.GUID, brace.targetGUID);
            Assert.Equal(ReserveActorAction.DONE, brace.ReserveAction);
            // The combat's invocation handler carried it out: the unit's done sequence is the state's orders.
            var orders = Assert.IsType<DoneWithActorSequence>(state.Orders);
            Assert.Same(player, orders.owningActor);
        }
    }
}
