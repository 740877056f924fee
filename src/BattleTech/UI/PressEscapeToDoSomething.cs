/*
 * Holds a UnityEvent and a flag for clearing its listeners on invoke.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class PressEscapeToDoSomething : MonoBehaviour
    {
        public UnityEvent something;
        
        public bool clearListenersOnInvoke = true;
    }
}
