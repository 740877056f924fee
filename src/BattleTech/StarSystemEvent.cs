/*
 * A UnityEvent whose listeners receive a StarSystem, given as a named non-generic type.
 */
using UnityEngine.Events;

namespace BattleTech
{
    public class StarSystemEvent : UnityEvent<StarSystem>
    {
    }
}
