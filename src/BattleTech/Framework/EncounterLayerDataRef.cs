/*
 * Typed reference to an EncounterLayerData object, saved under the EncounterLayerDataRef contract.
 * It can be built empty, from layer data, or copied from another reference through the generic
 * base.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("EncounterLayerDataRef")]
    public class EncounterLayerDataRef : BattleTech.EncounterObjectRef<EncounterLayerData>
    {
        public EncounterLayerDataRef()
        {
        }

        public EncounterLayerDataRef(EncounterLayerData eld) : base(eld)
        {
        }

        public EncounterLayerDataRef(EncounterLayerDataRef eldr) : base(eldr)
        {
        }
    }
}
