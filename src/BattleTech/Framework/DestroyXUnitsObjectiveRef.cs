/*
 * Serializable reference typed to DestroyXUnitsObjective, tagged with contract name
 * DestroyXUnitsObjectiveRef, adding no members beyond an empty constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;



namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("DestroyXUnitsObjectiveRef")]
    public class DestroyXUnitsObjectiveRef : EncounterObjectRef<DestroyXUnitsObjective>
    {
        public DestroyXUnitsObjectiveRef()
        {
        }
    }
}
