/*
 * Typed reference to a RouteGameLogic, saved under the RouteRef contract. It only has a
 * parameterless constructor.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("RouteRef")]
    public class RouteRef : BattleTech.EncounterObjectRef<RouteGameLogic>
    {
        public RouteRef()
        {
        }
    }
}
