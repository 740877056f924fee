/*
 * Passes when the combatant named as destroyed in an ActorDestroyedMessage carries every tag in
 * killedUnitTagSet. Evaluate looks up the destroyed GUID in the combat item registry and fails
 * with a log entry if nothing is found. Otherwise it logs and returns the result of the tag test.
 * Validate requires a non-empty tag set.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Framework
{
    [SerializableContract("WhoDiedConditional")]
    public class WhoDiedConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public TagSet killedUnitTagSet = new TagSet();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            // The base result is not used. Only the lookup and tag test below decide the outcome.
            base.Evaluate(message, responseName);

            // Uses DestroyedGuid, the side that died, whereas WhoKilliedConditional reads
            // DestroyedByGUID.
            ActorDestroyedMessage actorDestroyedMessage = message as ActorDestroyedMessage;

            ICombatant destroyedCombatant = combat.ItemRegistry.GetItemByGUID(actorDestroyedMessage.DestroyedGuid) as ICombatant;

            // A GUID missing from the registry and an item that is not an ICombatant both end up
            // here as null.
            if (destroyedCombatant == null)
            {
                LogEvaluationFailed(string.Format("oneWhoDied unit was not found. GUID[{0}]", actorDestroyedMessage.DestroyedGuid), responseName);
                return false;
            }

            if (destroyedCombatant.EncounterTags.ContainsAll(killedUnitTagSet))
            {
                LogEvaluationPassed($"oneWhoDied unit matches tagset.", responseName);
                return true;
            }
            else
            {
                LogEvaluationFailed($"oneWhoDied unit did NOT match tagset.", responseName);
                return false;
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            if (this.killedUnitTagSet.Count == 0)
            {
                EncounterObjectValidationEntry validation = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, "WhoDiedConditional.requiredTagsForKillingUnit");
                validationErrorMessages.Add(validation);
            }

            return validationErrorMessages;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
        }

        public override int Size()
        {
            // Zero matches the empty Save and Load below, so this conditional adds nothing to the
            // stream and reads nothing back.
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
