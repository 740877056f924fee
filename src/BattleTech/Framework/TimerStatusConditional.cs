/*
 * Passes when a referenced timer objective is currently in the configured status. On each
 * evaluation the timer is looked up by GUID in combat's item registry, and its timerStatus is
 * compared for equality. Validate reports a bad timer reference and a status still left at
 * INVALID_UNSET.
 */
using System.Collections.Generic;
using BattleTech.Designed;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("TimerStatusConditional")]
    public class TimerStatusConditional : DesignConditional {
        [SerializableMember(SerializationTarget.All)]
        public TimerObjectiveRef timerObjective = new TimerObjectiveRef();

        /// <summary>
        /// Starts as INVALID_UNSET, which Validate reports as an error.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TimerStatusType timerStatus = TimerStatusType.INVALID_UNSET;

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            base.Evaluate(message, responseName);
            // The looked-up timer is read directly, so the reference must resolve to a
            // TimerObjective in the registry.
            TimerObjective actualTimer =
                combat.ItemRegistry.GetItemByGUID<TimerObjective>(timerObjective.EncounterObjectGuid);

            // Exact match only: the configured status and the live status must be the same value
            // for this to return true.
            if (timerStatus == actualTimer.timerStatus) {
                return true;
            }

            return false;
        }


        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);
            results.AddRange(timerObjective.Validate(encounterObjectDict, containingObject, containingObjectName,
                "TimerStatusConditional.TimerObjective"));

            if (timerStatus == TimerStatusType.INVALID_UNSET) {
                var statusError = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject,
                    containingObjectName, "TimerStatusConditional.timerStatus");
                results.Add(statusError);
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            timerObjective.ReattachReference(encounterObjectDictionary);
        }

        public override int Size() {
            return 0;
        }

        public override void Save(SerializationStream stream) { }


        public override void Load(SerializationStream stream) { }
    }
}
