/*
 * Typed reference to a TimerObjective encounter object, saved under the TimerObjectiveRef
 * contract. It can be built empty, from a timer objective, or copied from another reference
 * through the generic base.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Designed;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("TimerObjectiveRef")]
    public class TimerObjectiveRef : BattleTech.EncounterObjectRef<TimerObjective>
    {
        public TimerObjectiveRef()
        {
        }

        public TimerObjectiveRef(TimerObjective to) : base(to)
        {
        }

        public TimerObjectiveRef(TimerObjectiveRef tor) : base(tor)
        {
        }
    }
}
