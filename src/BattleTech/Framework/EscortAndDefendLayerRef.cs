/*
 * Typed reference to an EscortAndDefendLayerGameLogic, saved under its own contract name. It only
 * has a parameterless constructor.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Designed;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("EscortAndDefendLayerRef")]
    public class EscortAndDefendLayerRef : BattleTech.EncounterObjectRef<EscortAndDefendLayerGameLogic>
    {
        public EscortAndDefendLayerRef()
        {
        }
    }
}
