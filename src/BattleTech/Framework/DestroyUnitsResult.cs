/*
 * Destroys each unit that IdentifyUnitsResult's tag matching reaches by queuing a
 * DestroyActorMessage from the map logic GUID, skipping units that are already dead. The result
 * holds no data of its own, so all validation, sizing and stream work is done by the base.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("DestroyUnitsResult")]
    public class DestroyUnitsResult : IdentifyUnitsResult
    {
        public override void SaveSerialBoxData()
        {
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData()
        {
            base.LoadSerialBoxData();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
        }

        /// <summary>
        /// The base call logs the unit first. The message then goes through EncounterLayerParent's
        /// load-aware queue instead of destroying the actor here, so destruction happens when the
        /// queue delivers it.
        /// </summary>
        public override void TriggerUnit(MessageCenterMessage inMessage, AbstractActor unit)
        {
            base.TriggerUnit(inMessage, unit);
            // Skips dead units, so matching tags on a wreck queue nothing.
            if (!unit.IsDead)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new DestroyActorMessage(EncounterLayerData.MapLogicGuid, unit.GUID));
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            return validationErrorMessages;
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
