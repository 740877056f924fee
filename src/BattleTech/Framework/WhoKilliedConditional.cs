/*
 * Passes when the combatant that caused a destruction carries every tag in killingUnitTagSet. That
 * combatant is read from an ActorDestroyedMessage's DestroyedByGUID. Evaluate fails with a logged
 * reason when that GUID finds no combatant in the registry, and otherwise logs and returns the tag
 * test. Validate requires a non-empty tag set.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Framework
{
    [SerializableContract("WhoKilliedConditional")]
    public class WhoKilliedConditional : DesignConditional
    {
        [SerializableMember(SerializationTarget.All)]
        public TagSet killingUnitTagSet = new TagSet();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            // Its return value is discarded. The outcome rests on the lookup and tag test below.
            base.Evaluate(message, responseName);

            ActorDestroyedMessage actorDestroyedMessage = message as ActorDestroyedMessage;

            // Looks at the attacker, not the destroyed unit, unlike WhoDiedConditional.
            ICombatant attackerCombatant = combat.ItemRegistry.GetItemByGUID(actorDestroyedMessage.DestroyedByGUID) as ICombatant;

            // Null covers both an unknown GUID and an item that is not an ICombatant.
            if (attackerCombatant == null)
            {
                LogEvaluationFailed(string.Format("oneWhoKilled unit was not found. GUID[{0}]", actorDestroyedMessage.DestroyedByGUID), responseName);
                return false;
            }

            // Every tag in the set must be present, and extra tags on the attacker don't matter. A
            // set {A, B} passes for an attacker tagged {A, B, C} and fails for one tagged only
            // {A}.
            if (attackerCombatant.EncounterTags.ContainsAll(killingUnitTagSet))
            {
                LogEvaluationPassed($"oneWhoKilled - unit matches tagset.", responseName);
                return true;
            }
            else
            {
                LogEvaluationFailed($"oneWhoKilled - unit does NOT match tagset.", responseName);
                return false;
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectiveName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectiveName);

            if (this.killingUnitTagSet.Count == 0)
            {
                EncounterObjectValidationEntry validation = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectiveName, "WhoKilledConditional.requiredTagsForKillingUnit");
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
            // Zero pairs with the empty Save and Load, so nothing from this conditional is in the
            // stream.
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
