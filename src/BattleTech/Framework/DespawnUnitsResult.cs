/*
 * Removes each unit that IdentifyUnitsResult's tag matching reaches by queuing a despawn message
 * for it, unless the unit is already dead. The configured floatie choice is passed along as the
 * message's death method. Nothing beyond the base data goes into the stream.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("DespawnUnitsResult")]
    public class DespawnUnitsResult : IdentifyUnitsResult
    {
        [SerializableMember(SerializationTarget.All)]
        public DespawnFloatieMessage despawnMessage;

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

        public override void TriggerUnit(MessageCenterMessage inMessage, AbstractActor unit)
        {
            base.TriggerUnit(inMessage, unit);
            // Dead units are skipped, so no despawn is queued for a unit that has already been
            // destroyed.
            if (!unit.IsDead)
            {
                // The enum cast goes by underlying value, so each DespawnFloatieMessage value must
                // share its number with the matching DeathMethod. The map logic GUID is given as
                // the sender.
                EncounterLayerParent.EnqueueLoadAwareMessage(new DespawnActorMessage(EncounterLayerData.MapLogicGuid, unit.GUID, (DeathMethod)this.despawnMessage));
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
