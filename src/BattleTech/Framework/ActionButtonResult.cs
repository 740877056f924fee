/*
 * When fired, queues one message carrying the configured button and action instead of acting
 * directly, and every other member only delegates to DesignResult. Size, Save and Load add nothing
 * beyond the base, so button and action are not written by this class's stream methods and travel
 * only through their SerializableMember attributes.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("ActionButtonResult")]
    public class ActionButtonResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public ActionButtonIdentifier button;

        [SerializableMember(SerializationTarget.All)]
        public ActionButtonAction action;

        /// <summary>
        /// Does not call base.Trigger, so the queued ActionButtonResultMessage is the whole effect.
        /// The message goes through EncounterLayerParent's load-aware queue rather than being
        /// published at once.
        /// </summary>
        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            EncounterLayerParent.EnqueueLoadAwareMessage(new ActionButtonResultMessage(this.button, this.action));
        }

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

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            return base.Validate(encounterObjectDict, containingObject, containingObjectName);
        }
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            // Always true, so this result is saved even though its Save writes only base data.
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
