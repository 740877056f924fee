// Stand-in for the engine's UnityEngine.StreamingController: only the members that src calls.
namespace UnityEngine
{
    public class StreamingController : Behaviour
    {
    }
}
