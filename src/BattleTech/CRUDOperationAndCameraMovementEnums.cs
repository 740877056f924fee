/*
 * Defines two unrelated enums: an added, removed or edited operation kind, and camera movement
 * modes.
 */
namespace BattleTech
{
    using Localize;
    using UnityEngine;
    using BattleTech.Serialization;

    public enum CRUDOperationType
    {
        Added,
        Removed,
        Edited,
    }

    public enum CameraMovementType
    {
        Default,
        SnapToStart,
        SlowStart,
        SmoothDamp,
    }
}
