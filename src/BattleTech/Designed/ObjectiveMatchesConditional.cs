/*
 * Passes a design conditional only when the triggering message is an ObjectiveMessage whose
 * objective GUID equals the referenced objective's GUID. Messages of any other type fail through
 * the null check. The objective reference is the only state that is validated, sized, saved and
 * loaded, and ReattachReferences resolves it after loading.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech.Designed
{
    [SerializableContract("ObjectiveMatchesConditional")]
    public class ObjectiveMatchesConditional : DesignConditional
    {
        public string objectiveGuid
        {
            get
            {
                return objective.EncounterObjectGuid;
            }
        }

        [SerializableMember(SerializationTarget.All)]
        public ObjectiveRef objective = new ObjectiveRef();

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            // The base result is ignored; the GUID match alone decides the outcome.
            base.Evaluate(message, responseName);

            var hackMessage = message as ObjectiveMessage;

            if (hackMessage != null && hackMessage.ObjectiveGuid == objectiveGuid)
            {
                LogEvaluationPassed("Objective matches guid of message.", responseName);
                return true;
            }

            LogEvaluationFailed("Objective did NOT match guid of message.", responseName);
            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            // The reference's entries come before the base entries in the returned list.
            var val = new List<EncounterObjectValidationEntry>();
            val.AddRange(objective.Validate(encounterObjectDict, containingObject, containingObjectName, "ObjectiveMatchesConditional.Objective"));
            val.AddRange(base.Validate(encounterObjectDict, containingObject, containingObjectName));
            return val;
        }

        public override int Size()
        {
            // Must match Save, where the reference is written right after the base data.
            return base.Size() + objective.Size();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            objective.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            objective.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Rebinds the objective reference so objectiveGuid reads the resolved target.
            objective.ReattachReference(encounterObjectDictionary);
        }
    }
}
