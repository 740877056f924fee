/*
 * Typed reference to a DropshipLandingSpotGameLogic encounter object, saved under the
 * DropshipLandingSpotRef contract. It can be built empty or from a landing spot.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("DropshipLandingSpotRef")]
    public class DropshipLandingSpotRef : BattleTech.EncounterObjectRef<DropshipLandingSpotGameLogic>
    {
        public DropshipLandingSpotRef()
        {
        }

        public DropshipLandingSpotRef(DropshipLandingSpotGameLogic dls) : base(dls)
        {
        }
    }
}
