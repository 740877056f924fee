/*
 * Abstract layer adding no members to ZENVORIADraggableHandle for TData.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public abstract class ZENVORIACustomDragDropZone<TData> : ZENVORIADraggableHandle<TData> where TData : class
    {
    }
}
