/*
 * Concrete UnityEvent type that carries the SimGameEventOption a response button chose.
 */
using UnityEngine.Events;
using BattleTech;

namespace BattleTech.UI {
    public class SimgameEventOptionEvent : UnityEvent<SimGameEventOption> {
        
    }
}
