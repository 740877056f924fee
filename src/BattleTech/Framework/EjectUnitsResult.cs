/*
 * Ejects each living unit picked by IdentifyUnitsResult's tag matching by queuing an
 * EjectActorMessage from the map logic GUID. The floatie choice and the animation flag are the two
 * settings passed along with it. Neither setting is written by Save, which adds nothing to the
 * base data.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("EjectUnitsResult")]
    public class EjectUnitsResult : IdentifyUnitsResult
    {
        /// <summary>
        /// Defaults to ActorDisabled. When the message is built it is cast to DeathMethod by
        /// underlying value, so the numbers in the two enums must line up.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public EjectionFloatieMessage floatieMessage = EjectionFloatieMessage.ActorDisabled;

        /// <summary>
        /// Defaults to true and is passed unchanged as the message's last argument.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool showEjectionAnimation = true;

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
            // Dead units are skipped, so only living units are queued for ejection.
            if (!unit.IsDead)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new EjectActorMessage(EncounterLayerData.MapLogicGuid, unit.GUID, (DeathMethod)this.floatieMessage, showEjectionAnimation));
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
