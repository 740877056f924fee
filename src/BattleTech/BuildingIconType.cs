/*
 * Enumerates building icon kinds, with Building as the zero default.
 */
namespace BattleTech
{
    using BattleTech;
    using UnityEngine;

    public enum BuildingIconType
    {
        Building,
        LeopardDropship,
        UnionDropship,
    }
}
