// Stand-in for the input library's device and manager types (namespace InControl): only what src uses. No device is ever attached.
namespace InControl
{
    public class InputDevice
    {
        public string Name { get; }
    }

    public class InControlManager : UnityEngine.MonoBehaviour
    {
    }
}
