using ZENVORIA.FSM;
using ZENVORIA.Util;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        enum Phase { Idle, Moving, Firing, Done }

        [Fact]
        public void StateMachineSavedThroughSerializationStreamLoadsBackItsStates()
        {
            var machine = new BasicMachine(typeof(Phase));
            machine.SetState((int)Phase.Moving);
            machine.SetState((int)Phase.Firing);
            var bytes = new byte[machine.Size()];
            machine.Save(new SerializationStream(bytes));

            var loaded = new BasicMachine(typeof(Phase));
            loaded.Load(new SerializationStream(bytes));

            Assert.Equal((int)Phase.Firing, loaded.GetActiveState());
            Assert.Equal((int)Phase.Moving, loaded.GetPreviousState());
        }
    }
}
