/*
 * Completes one referenced objective with a configured completion type. Trigger passes straight to
 * CompleteObjective with force and silent both false, while other callers can set those flags. The
 * objective is found in the combat item registry by the GUID of objectiveRef, which
 * ReattachReferences resolves. The stream holds the base data, then the reference, then the
 * completion type.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [Serializable]
    [SerializableContract("CompleteObjectiveResult")]
    public class CompleteObjectiveResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public CompleteObjectiveType completeObjectiveType;

        [SerializableMember(SerializationTarget.All)]
        public ObjectiveRef objectiveRef = new ObjectiveRef();

        public CompleteObjectiveResult()
        {
        }

        public override void Trigger(MessageCenterMessage inMessage, string responseName)
        {
            // No base.Trigger call is made. The objective's own CompleteObjective does all the
            // work.
            this.CompleteObjective(responseName, false, false);
        }

        /// <summary>
        /// Public so that callers can force or silence completion. The flags and the response name
        /// pass unchanged to the objective.
        /// </summary>
        public void CompleteObjective(string responseName, bool forceCompleteObjective, bool completeSilently)
        {
            ObjectiveGameLogic objectiveGameLogic = combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(this.objectiveRef.EncounterObjectGuid);
            objectiveGameLogic.CompleteObjective(responseName, this.completeObjectiveType, forceCompleteObjective, completeSilently);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            validationErrorMessages.AddRange(this.objectiveRef.Validate(encounterObjectDict, containingObject, containingObjectName, "CompleteObjectiveResult.objectiveRef"));

            return validationErrorMessages;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            // Resolves the objective reference whose GUID CompleteObjective later uses for its
            // registry lookup.
            this.objectiveRef.ReattachReference(encounterObjectDictionary);
        }

        public override int Size()
        {
            // Sums the same three parts that Save writes. Save and Load must keep the reference
            // before the enum.
            return base.Size() + this.objectiveRef.Size() + ZENVORIA.Util.Serialization.StorageSpaceEnum<CompleteObjectiveType>(this.completeObjectiveType);
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.objectiveRef.Save(stream);
            stream.PutEnum<CompleteObjectiveType>(this.completeObjectiveType);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.objectiveRef.Load(stream);
            this.completeObjectiveType = stream.GetEnum<CompleteObjectiveType>();
        }

        public override void LoadComplete()
        {

        }
    }
}
