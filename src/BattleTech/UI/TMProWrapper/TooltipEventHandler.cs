using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleTech.UI.TMProWrapper
{
    /// <summary>
    /// Passes the pointer entering, leaving and clicking a text element on to its listeners, so
    /// links in the text can open tooltips. It carries the id of the text element it serves.
    /// </summary>
    public class TooltipEventHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [Serializable]
        public class PointerEvent : UnityEvent<PointerEventData> { }

        public PointerEvent onPointerEnter { get; private set; }

        public PointerEvent onPointerExit { get; private set; }

        public PointerEvent onPointerClick { get; private set; }

        public ulong ObjectID { get; private set; }

        /// <summary>Starts with no listeners.</summary>
        public void Init()
        {
            onPointerEnter = new PointerEvent();
            onPointerExit = new PointerEvent();
            onPointerClick = new PointerEvent();
        }

        public void SetObjectID(ulong id)
        {
            ObjectID = id;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter?.Invoke(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.Invoke(eventData);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onPointerClick?.Invoke(eventData);
        }
    }
}
