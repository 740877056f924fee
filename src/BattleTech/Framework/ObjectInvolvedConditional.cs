/*
 * Passes when an encounter-object message involves a configured object, either as the acting
 * object or as the affected object, and that same object carries the required tags. Evaluate hands
 * the GUID and tag tests to the static helpers on EncounterObjectMessageConditional and applies
 * them to both sides of the message. Any other message type fails at once. Validate requires that
 * at least a reference or a non-empty tag set is configured.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework {
    [SerializableContract("ObjectInvolvedConditional")]
    public class ObjectInvolvedConditional : DesignConditional {
        /// <summary>
        /// Object to look for on either side of the message; its GUID is compared with the acting
        /// and affected GUIDs.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef involvedObject = new EncounterObjectRef();

        /// <summary>
        /// Tags the matching side must carry, checked through the combat state.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TagSet involvedObjectRequiredTags = new TagSet();

        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            // The as-cast yields null for any other message type, which routes to the failing else
            // branch.
            EncounterObjectMessage encounterObjectMessageMessage = message as EncounterObjectMessage;

            if (encounterObjectMessageMessage != null) {
                bool actorGuidMatches = EncounterObjectMessageConditional.GuidMatches(involvedObject,
                    encounterObjectMessageMessage.actingObjectGuid);
                bool actorTagsMatch =
                    EncounterObjectMessageConditional.TagSetMatches(encounterObjectMessageMessage.actingObjectGuid,
                        involvedObjectRequiredTags, combat);
                bool affectedGuidMatches = EncounterObjectMessageConditional.GuidMatches(involvedObject,
                    encounterObjectMessageMessage.affectedObjectGuid);
                bool affectedTagsMatch =
                    EncounterObjectMessageConditional.TagSetMatches(
                        encounterObjectMessageMessage.affectedObjectGuid, involvedObjectRequiredTags, combat);

                // A side counts only if both its GUID test and its tag test hold; tests from
                // different sides are never mixed. Example: if the actor's GUID matches but its
                // tags fail, while the affected object passes both tests, the result is true. If
                // only the actor's GUID and only the affected object's tags match, the result is
                // false.
                bool evaluation = (actorGuidMatches && actorTagsMatch) || (affectedGuidMatches && affectedTagsMatch);
                if (evaluation) {
                    LogEvaluationPassed("The object was involved.", responseName);
                    return evaluation;
                } else {
                    LogEvaluationFailed("The object was NOT involved.", responseName);
                    return evaluation;
                }
            } else {
                LogEvaluationFailed("This was not an EncounterObjectMessage.", responseName);
                return false;
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict,
            EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> results =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            involvedObject.Validate(encounterObjectDict, containingObject, containingObjectName,
                "ObjectInvolvedConditional.InvolvedObject");
            // This rejects only the case where neither a GUID nor any tag is set; setting either
            // one satisfies the check.
            if (!involvedObject.HasGuid && involvedObjectRequiredTags.Count == 0) {
                var validationEntry = new EncounterObjectValidationEntry();
                validationEntry.encounterObject = containingObject;
                validationEntry.validationError =
                    $"{containingObjectName} - You must set a reference or required tagset for one of the following fields: involvedObject, involvedObjectRequiredTags";
                results.Add(validationEntry);
            }

            return results;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            involvedObject.ReattachReference(encounterObjectDictionary);
        }


        public override int Size() {
            return 0;
        }

        public override void Save(SerializationStream stream) { }


        public override void Load(SerializationStream stream) { }
    }
}
