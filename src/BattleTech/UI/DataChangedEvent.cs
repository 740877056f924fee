/*
 * Declares a serializable UnityEvent that hands one reference-type value to each listener.
 */
using System;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [Serializable]
    public class DataChangedEvent<TData> : UnityEvent<TData> where TData: class
    {
        
    }
}
