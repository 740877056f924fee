/*
 * Serializable reference typed to GoToObjective under contract name GoToObjectiveRef, adding
 * nothing to its base class.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;



namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("GoToObjectiveRef")]
    public class GoToObjectiveRef : EncounterObjectRef<GoToObjective>
    {
        public GoToObjectiveRef()
        {
        }
    }
}
