using System.Collections.Generic;
using BattleTech;
using Xunit;

namespace Tests
{
    public class MessageCenterTests
    {
        [Fact]
        public void PublishedMessageReachesItsSubscribersOnceAndAllMessagesAfterThem()
        {
            var center = new MessageCenter();
            var received = new List<string>();
            center.AddSubscriber(MessageCenterMessageType.OnAppShutdown, m => received.Add("shutdown"));
            center.AddSubscriber(MessageCenterMessageType.AllMessages, m => received.Add("all"));
            center.AddSubscriber(MessageCenterMessageType.OnEnterMainMenu, m => received.Add("begin"));

            var message = new AppShutdownMessage();
            center.PublishMessage(message);
            center.PublishMessage(message);

            Assert.Equal(new[] { "shutdown", "all" }, received);
        }

        [Fact]
        public void FiniteSubscriberLeavesOnceItReturnsTrue()
        {
            var center = new MessageCenter();
            int calls = 0;
            center.AddFiniteSubscriber(MessageCenterMessageType.OnAppShutdown, m => ++calls == 2);

            for (int i = 0; i < 4; i++)
                center.PublishMessage(new AppShutdownMessage());

            Assert.Equal(2, calls);
        }
    }
}
