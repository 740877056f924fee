/*
 * Filters EncounterObjectMessage events by which object acted and which object was affected. Each
 * side can be constrained by an object reference, a required tag set, both or neither, and an
 * unset constraint matches anything. Evaluate computes all four matches first and logs the first
 * failure, in the order acting GUID, acting tags, affected GUID, affected tags. It returns true
 * only when all four hold. Validate checks only the references that are set and rejects a
 * conditional with all four constraints empty.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech.Framework
{
    [SerializableContract("EncounterObjectMessageConditional")]
    public class EncounterObjectMessageConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef actingObject = new EncounterObjectRef();

        [SerializableMember(SerializationTarget.All)]
        public TagSet actingObjectRequiredTags = new TagSet();

        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef affectedObject = new EncounterObjectRef();

        [SerializableMember(SerializationTarget.All)]
        public TagSet affectedObjectRequiredTags = new TagSet();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);

            // Any other message type, including null, returns false without writing a log line.
            var encounterMessage = message as EncounterObjectMessage;
            if (encounterMessage != null)
            {
                // All four tests run before any branching, so the tag lookups happen even when a
                // GUID test has already failed.
                bool actingGuidMatches = GuidMatches(this.actingObject, encounterMessage.actingObjectGuid);
                bool actingRequiredTagsMatches = TagSetMatches(encounterMessage.actingObjectGuid, this.actingObjectRequiredTags, this.combat);
                bool affectedGuidMatches = GuidMatches(this.affectedObject, encounterMessage.affectedObjectGuid);
                bool affectedRequiredTagsMatches = TagSetMatches(encounterMessage.affectedObjectGuid, this.affectedObjectRequiredTags, this.combat);

                if (!actingGuidMatches)
                {
                    this.LogEvaluationFailed("Acting guid didn't match.", responseName);
                }
                else if (!actingRequiredTagsMatches)
                {
                    this.LogEvaluationFailed("Acting tag set didn't match.", responseName);
                }
                else if (!affectedGuidMatches)
                {
                    this.LogEvaluationFailed("Affected guid didn't match.", responseName);
                }
                else if (!affectedRequiredTagsMatches)
                {
                    this.LogEvaluationFailed("Affected tag set didn't match.", responseName);
                }
                else
                {
                    this.LogEvaluationPassed("Acting and affected ", responseName);
                }

                // The if-else chain above only chooses what to log; this conjunction alone decides
                // the result.
                return actingGuidMatches && actingRequiredTagsMatches && affectedGuidMatches && affectedRequiredTagsMatches;
            }
            return false;
        } //End function: Evaluate

        /// <summary>
        /// An unset reference matches any GUID, even null. A set reference rejects a null or empty
        /// GUID and otherwise accepts a GUID that equals it or begins with it. For example,
        /// reference "abc" matches "abc" and "abc-2" but not "x-abc".
        /// </summary>
        public static bool GuidMatches(EncounterObjectRef encounterObjectRef, string guid)
        {
            bool returnValue = false;
            if (!encounterObjectRef.HasGuid)
            {
                returnValue = true;
            }
            else if (!string.IsNullOrEmpty(guid))
            {
                if (guid == encounterObjectRef.EncounterObjectGuid || guid.StartsWith(encounterObjectRef.EncounterObjectGuid))
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// An empty required set matches anything. Otherwise the GUID must be non-empty, resolve to
        /// a registry item and carry all required tags. For example, required {a, b} passes for an
        /// item tagged {a, b, c} and fails for one tagged {a}.
        /// </summary>
        public static bool TagSetMatches(string objectGuid, TagSet objectRequiredTags, CombatGameState combat)
        {
            bool returnValue = false;
            if (objectRequiredTags.Count == 0)
            {
                returnValue = true;
            }
            else if (!string.IsNullOrEmpty(objectGuid))
            {
                ITaggedItem taggedObject = combat.ItemRegistry.GetItemByGUID(objectGuid);
                // A GUID that the registry does not resolve leaves the result false.
                if (taggedObject != null)
                {
                    if (taggedObject.EncounterTags.ContainsAll(objectRequiredTags))
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            var errors = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // Either reference may be left unset, so only a set one reports what its check finds.
            if (this.actingObject.HasGuid)
            {
                errors.AddRange(this.actingObject.Validate(encounterObjectDict, containingObject, containingObjectName, "EncounterObjectMessageConditional.ActingObject"));
            }
            if (this.affectedObject.HasGuid)
            {
                errors.AddRange(this.affectedObject.Validate(encounterObjectDict, containingObject, containingObjectName, "EncounterObjectMessageConditional.AffectedObject"));
            }

            // With all four constraints empty, every EncounterObjectMessage would pass, so this
            // case is reported as an error.
            if (!this.actingObject.HasGuid && this.actingObjectRequiredTags.Count == 0
                && !this.affectedObject.HasGuid && this.affectedObjectRequiredTags.Count == 0)
            {
                var error = new EncounterObjectValidationEntry();
                error.encounterObject = containingObject;
                error.validationError = string.Format("{0} - You must set a reference or required tagset for one of the following fields: actingObject, actingObjectRequiredTags, affectedObject, or affectedObjectRequiredTags", containingObjectName);
                errors.Add(error);
            }

            return errors;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Both references are relinked whether or not they hold a GUID.
            this.actingObject.ReattachReference(encounterObjectDictionary);
            this.affectedObject.ReattachReference(encounterObjectDictionary);
        } //End function: ReattachReferences

        /// <summary>
        /// Zero matches the empty Save and Load bodies below.
        /// </summary>
        public override int Size()
        {
            return 0;
        }

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }
    }
}
