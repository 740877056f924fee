// Stand-in for the input library's device and manager types (namespace InControl): only what src uses. No device but the engine's keyboard and mouse (its Input).
namespace InControl
{
    public class InputDevice
    {
        public string Name { get; }
    }

    /// <summary>The library's manager in the first scene: each frame, the actions listening for a binding read the keyboard.</summary>
    public class InControlManager : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            foreach (var action in PlayerAction.Listening.ToArray()) if (action.IsListeningForBinding) action.Listen();
        }
    }
}
