using System.Linq;
using BattleTech;
using BattleTech.UI;
using Xunit;

namespace Tests
{
    /// <summary>The sim game's events, conversations and flashpoints, as a player meets them on the ship's screens.</summary>
    public class EventTests : System.IDisposable
    {
        public void Dispose() => SimGameFront.Leave();

        /// <summary>
        /// A career whose company has completed a contract (the broker's event asks for one), played until an event
        /// stops time: its popup, showing the broker's event.
        /// </summary>
        static SGEventPanel PlayUntilTheBrokerCalls(SimGameState sim)
        {
            sim.CompanyStats.ModifyStat<int>("Test", -1, SimGameState.STAT_CONTRACTS_COMPLETED, StatCollection.StatOperation.Set, 1);
            SimGameFront.PlayUntilTimeStops();
            var popup = SimGameFront.Screen<SGEventPanel>();
            Assert.True(popup.gameObject.activeInHierarchy && sim.InterruptQueueOpen);
            Assert.Equal(new[] { "event_co_broker.hear", "event_co_broker.refuse" }, popup.GetComponentsInChildren<SGEventOption>().Select(o => o.Option.Description.Id));
            return popup;
        }

        /// <summary>The option's button clicked; the popup shows its result, then Enter dismisses it.</summary>
        static void Choose(SGEventPanel popup, string option)
        {
            FrontEnd.Click(FrontEnd.Field<HBSDOTweenButton>(popup.GetComponentsInChildren<SGEventOption>().Single(o => o.Option.Description.Id == option), "button"));
            SimGameFront.RunUntil(() => FrontEnd.Field<UnityEngine.GameObject>(popup, "eventResultsSection").activeSelf);
            popup.HandleEnterKeypress();
            UnityEngine.EngineLoop.RunFrames(5);
        }

        [Fact]
        public void AnEventFiresAsDaysPassAndTheOptionChosenAppliesItsResultAndThePopupClosesWithTheQueue()
        {
            var sim = SimGameFront.NewCareer();
            var popup = PlayUntilTheBrokerCalls(sim);
            int morale = sim.Morale;

            Choose(popup, "event_co_broker.refuse");

            Assert.Equal(morale - 1, sim.Morale);
            Assert.False(popup.gameObject.activeInHierarchy);
            Assert.False(sim.InterruptQueueOpen);
            SimGameFront.AssertNoFaults();
        }
    }
}
