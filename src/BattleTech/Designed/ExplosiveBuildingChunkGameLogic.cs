/*
 * Activates an artillery objective when one particular building is destroyed. It listens for
 * actor-destroyed messages and compares each destroyed guid with the guid of the building behind
 * the explosiveBuilding reference. On a match it publishes an Activate signal addressed to the
 * artillery objective's guid.
 */
using System;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("ExplosiveBuildingChunkGameLogic")]
    public class ExplosiveBuildingChunkGameLogic : EncounterChunkGameLogic
    {
        public ObstructionRef explosiveBuilding = new ObstructionRef();
        public ArtilleryObjectiveRef artilleryObjective = new ArtilleryObjectiveRef();

	    public void Awake()
        {
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed, shouldAdd);
        }

        #region Messages
        private void OnActorDestroyed(MessageCenterMessage message)
        {
            ActorDestroyedMessage actorDestroyed = message as ActorDestroyedMessage;
            // The obstruction is resolved through the item registry on every destroyed message,
            // and its BuildingRepGuid, not its own encounter guid, is what gets compared.
            if (actorDestroyed.DestroyedGuid == explosiveBuilding.GetEncounterObject(this.Combat.ItemRegistry).BuildingRepGuid)
            {
                artilleryObjective.GetEncounterObject(this.Combat.ItemRegistry);

                SignalGameLogic signalGameLogic = new SignalGameLogic(artilleryObjective.EncounterObjectGuid, SignalType.Activate);
                // Published straight to the message center rather than queued through the
                // encounter layer parent; the receiver is picked by guid alone.
                Combat.MessageCenter.PublishMessage(signalGameLogic);
            }
        }
        #endregion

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

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ExplosiveBuildingChunkGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ExplosiveBuildingChunkGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Serializes a freshly constructed instance, so the field initializers above become
            // the template defaults.
            return JSONSerializationUtility.ToJSON<ExplosiveBuildingChunkGameLogic>(new ExplosiveBuildingChunkGameLogic());
        }
    }
}
