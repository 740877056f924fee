/*
 * Typed reference to an ArtilleryObjective encounter object, saved under the contract name
 * ArtilleryObjectiveRef. It can be built empty, from an objective, or copied from another
 * reference.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Designed;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("ArtilleryObjectiveRef")]
    public class ArtilleryObjectiveRef : BattleTech.EncounterObjectRef<ArtilleryObjective>
    {
        public ArtilleryObjectiveRef()
        {
        }

        public ArtilleryObjectiveRef(ArtilleryObjective ao) : base(ao)
        {
        }

        public ArtilleryObjectiveRef(ArtilleryObjectiveRef ar) : base(ar)
        {
        }
    }
}
