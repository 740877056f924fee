/*
 * Serializable reference typed to DestroyLanceObjective, tagged with contract name
 * DestroyLanceObjectiveRef, adding no members beyond an empty constructor.
 */
using BattleTech.Designed;
using BattleTech.Serialization;
using System;

namespace BattleTech.Framework
{

    [Serializable]
    [SerializableContract("DestroyLanceObjectiveRef")]
    public class DestroyLanceObjectiveRef : EncounterObjectRef<DestroyLanceObjective>
    {
        public DestroyLanceObjectiveRef()
        {
        }
    }

}
