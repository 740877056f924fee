using BattleTech;
using InControl;
using Xunit;

namespace Tests
{
    public class InputTests
    {
        [Fact]
        public void RebindingSavedWithTheDefaultsLoadsBackIntoNewActions()
        {
            var actions = DynamicActions.CreateWithDefaultBindings();
            actions.CameraZoomIn.AddBinding(new KeyBindingSource(Key.Z));
            string saved = actions.Save();

            var loaded = DynamicActions.CreateWithDefaultBindings();
            loaded.Load(saved);

            Assert.True(loaded.CameraZoomIn.HasBinding(new KeyBindingSource(Key.Z)));
            Assert.True(loaded.CameraPanForward.HasBinding(new KeyBindingSource(Key.W)));
            Assert.False(DynamicActions.CreateWithDefaultBindings().CameraZoomIn.HasBinding(new KeyBindingSource(Key.Z)));
        }
    }
}
