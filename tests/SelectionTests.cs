using System.Collections.Generic;
using System.Reflection;
using BattleTech;
using BattleTech.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SelectionTests
    {
        [Fact]
        public void TheDoneWithMechStateIssuesTheBraceOrderOfTheSelectedUnit()
        {
            var (combat, _, _) = AITests.Combat(Vector3.zero, new Vector3(0f, 0f, 60f));
            // The audio manager the first scene holds (host/Host.cs): the unit's voice lines queue on its global object.
            new GameObject("WwiseManager").AddComponent<WwiseManager>();
            EngineLoop.RunFrames(5);
            AbstractActor player = combat.FindActorByGUID("unit_player");
            // The UI manager gets the two layers of the first scene (host/Host.cs) whose raycasters the selection handler
            // reads; the combat HUD is built in its plainest form (no prefab).
            var manager = ZENVORIA.LazySingletonBehavior<UIManager>.Instance;
            foreach (var layer in new[] { "uiRoot", "uiInWorldRoot" })
                typeof(UIManager).GetField(layer, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, new GameObject(layer, typeof(Canvas), typeof(GraphicRaycaster)).GetComponent<Canvas>());
            var hud = UIManager.BuildWithoutPrefab("uixPrfPanl_HUD", typeof(CombatHUD)).GetComponent<CombatHUD>();
            // The first step of the HUD's Init: its selection handler, started on the combat (the rest of the HUD's
            // trays and panels take no part in a selection state's order).
            var handler = hud.GetComponent<CombatSelectionHandler>();
            typeof(CombatHUD).GetField("selectionHandler", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hud, handler);
            handler.Init(combat, hud);
            // The first round starts as the turn director starts it: the mechs see each other, so turns are interleaved.
            combat.TurnDirector.StartFirstRound();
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
            // The voice queue made on this scene's audio object is dropped, as a new process starts without it.
            AudioEventManager.ClearAllQueues();
        }
    }
}
