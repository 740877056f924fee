/*
 * Chains an escort objective to a defend phase in an encounter layer: once the layer is active, it
 * listens for objective-succeeded messages. When the succeeded objective is the one referenced by
 * escortChunk, it queues activation signals for the defend-units and destroy-units chunks. The
 * three chunk references are serialized fields. Validate, Size, Save and Load each walk them in
 * the same fixed order after the base layer data, so the stream layout stays consistent between
 * saving and loading.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Designed
{
    [SerializableContract("EscortAndDefendLayerGameLogic")]
    public class EscortAndDefendLayerGameLogic : EncounterLayerData
    {
        /// <summary>
        /// Each guid property reads through to the referenced chunk's EncounterObjectGuid, so it
        /// reflects whatever the serialized reference currently holds.
        /// </summary>
        public string escortObjectiveGuid => this.escortChunk.EncounterObjectGuid;

        public string defendUnitChunkGuid => this.defendXUnitsChunk.EncounterObjectGuid;
        
        public string destroyXUnitChunkGuid => this.destroyXUnitsChunk.EncounterObjectGuid;
        
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            // TrackMethod records the handler during initialization, while the subscription itself
            // is added in OnEnterActive.
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnEscortCompleted));
        }
        
        public override void OnEnterActive()
        {
            base.OnEnterActive();
            this.messageMemory.AddSubscription(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnEscortCompleted));
        }

        private void OnEscortCompleted(MessageCenterMessage message)
        {
            ObjectiveSucceeded objectiveSucceeded = message as ObjectiveSucceeded;
            // Any objective-succeeded message reaches this handler, so anything other than the
            // escort objective is ignored; for example, a side objective succeeding activates
            // nothing.
            if (objectiveSucceeded.ObjectiveGuid != this.escortObjectiveGuid) 
                return;
            
            logger.Log($"Escort completed. Activating defend objective.");
            
            // Both chunks are activated together through queued load-aware signals, the defend
            // chunk first and the destroy chunk second.
            EncounterLayerParent.EnqueueLoadAwareMessage(new SignalGameLogic(this.defendUnitChunkGuid, SignalType.Activate));
            EncounterLayerParent.EnqueueLoadAwareMessage(new SignalGameLogic(this.destroyXUnitChunkGuid, SignalType.Activate));
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            // Base layer entries come first, then one group per chunk reference, each tagged with
            // its field name so a broken reference points back to that field.
            List<EncounterObjectValidationEntry> objectValidationEntries = base.Validate(encounterObjectDict);
            
            objectValidationEntries.AddRange(
                this.escortChunk.Validate(encounterObjectDict, this, this.DisplayName, "escortChunk"));
            objectValidationEntries.AddRange(
                this.defendXUnitsChunk.Validate(encounterObjectDict, this, this.DisplayName, "defendXUnitsChunk"));
            objectValidationEntries.AddRange(
                this.destroyXUnitsChunk.Validate(encounterObjectDict, this, this.DisplayName, "destroyXUnitsChunk"));
            
            return objectValidationEntries;
        }

        public override int Size()
        {
            // Adds the same four parts that Save writes, in the same order.
            return base.Size() + 
                   escortChunk.Size() + 
                   defendXUnitsChunk.Size() +
                   destroyXUnitsChunk.Size();
        }

        public override bool ShouldSave()
        {
            // Saving is always requested because the chunk references form part of this layer's
            // state.
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            // Load reads in exactly this order: base data, then the escort, defend and destroy
            // chunk refs; reordering either method alone would misread the stream.
            base.Save(stream);
            escortChunk.Save(stream);
            defendXUnitsChunk.Save(stream);
            destroyXUnitsChunk.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            escortChunk.Load(stream);
            defendXUnitsChunk.Load(stream);
            destroyXUnitsChunk.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<EscortAndDefendLayerGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<EscortAndDefendLayerGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from a fresh instance, so it shows the default empty chunk
            // references.
            return JSONSerializationUtility.ToJSON<EscortAndDefendLayerGameLogic>(new EscortAndDefendLayerGameLogic());
        }

        [SerializableMember(SerializationTarget.All)]
        public EscortChunkRef escortChunk = new EscortChunkRef();
        
        [SerializableMember(SerializationTarget.All)]
        public DefendXUnitsChunkRef defendXUnitsChunk = new DefendXUnitsChunkRef();
        
        [SerializableMember(SerializationTarget.All)]
        public DestroyXUnitsChunkRef destroyXUnitsChunk = new DestroyXUnitsChunkRef();
        
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic");
    }
}
