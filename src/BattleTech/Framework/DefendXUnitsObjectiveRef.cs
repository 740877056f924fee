/*
 * Serializable reference typed to DefendXUnitsObjective, tagged with contract name
 * DefendXUnitsObjectiveRef, adding no members beyond an empty constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;



namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("DefendXUnitsObjectiveRef")]
    public class DefendXUnitsObjectiveRef : EncounterObjectRef<DefendXUnitsObjective>
    {
        public DefendXUnitsObjectiveRef()
        {

        }
    }
}
