/*
 * Serializable reference typed to RoutePointGameLogic under contract name RoutePointRef, adding
 * nothing to its base class.
 */
using System;
using Newtonsoft.Json.Serialization;
using BattleTech.Serialization;

namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("RoutePointRef")]
    public class RoutePointRef : EncounterObjectRef<RoutePointGameLogic>
    {
        public RoutePointRef()
        {

        }

    }
}
