/*
 * Extends the base response with a message-driven condition. It listens for one message type, and
 * when such a message arrives and its conditional box approves it, it marks itself triggered and
 * fires its transmissions and results as Activate. AlwaysInit sets up the message memory through
 * the base and registers OnMessage, and ListenToMessages adds the subscription. In once-only mode
 * the first pass removes that subscription. The lifecycle hooks forward to the box's conditional
 * when both exist, and Save and Load append the flags, message type and box after the base data.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("SmartTriggerResponse")]
    public class SmartTriggerResponse : TriggerResponse {
        /// <summary>
        /// Stores the message center, subscribes OnMessage to inputMessage through the message
        /// memory, then lets each design result subscribe. The memory is created in AlwaysInit, so
        /// that call must come first.
        /// </summary>
        public void ListenToMessages(MessageCenter messageCenter) {
            this.messageCenter = messageCenter;
            this.messageMemory.AddSubscription(inputMessage, this.OnMessage);
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].ListenToMessages(this.messageCenter);
            }
        }

        /// <summary>
        /// triggered is set and the subscription dropped before Transmit. Any message raised while
        /// the results run then fails the once-only check in Evaluate.
        /// </summary>
        private void OnMessage(MessageCenterMessage message) {
            if (this.Evaluate(message)) {
                SmartTriggerResponse.logger.Log(string.Format("{0} - Conditional passed, sending {1} transmission(s) and firing {2} result(s)", this.designName, this.transmissionList.Count, this.resultList.Count));
                this.triggered = true;
                if (this.onlyTriggerOnce) {
                    SmartTriggerResponse.logger.Log(string.Format("{0} - Only triggering once.", this.designName));
                    this.messageMemory.RemoveSubscription(this.inputMessage, this.OnMessage);
                }
                this.Transmit(message, SignalType.Activate, this.designName);
            }
        }

        /// <summary>
        /// In once-only mode an already fired response is rejected; otherwise the decision goes to
        /// the box's conditional. A missing box or any other exception is logged with the response
        /// name and rethrown to the caller.
        /// </summary>
        protected override bool Evaluate(MessageCenterMessage message) {
            try {
                if (this.onlyTriggerOnce && this.triggered) {
                    return false;
                }
                if (!this.conditionalbox.CargoVTwo.Evaluate(message, this.designName)) {
                    return false;
                }
            } catch (Exception ex) {
                SmartTriggerResponse.logger.LogError(string.Format("SmartTrigger [{0}] caught an exception while trying to evaluate.", this.designName));
                SmartTriggerResponse.logger.LogException(ex);
                throw;
            }
            return true;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject) {
            List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict, containingObject);
            EncounterObjectValidationEntry item;
            // Reports an unset input type, a missing box, or a box without a conditional. Only a
            // complete box has its conditional validated.
            if (this.inputMessage == MessageCenterMessageType.INVALID_UNSET) {
                item = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, string.Format("SmartTriggerResponse [{0}]", this.designName), "inputMessage");
                list.Add(item);
            }
            if (this.conditionalbox == null) {
                item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, string.Format("SmartTriggerResponse [{0}]", this.designName), "Conditional");
                list.Add(item);
            } else if (this.conditionalbox.CargoVTwo == null) {
                item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, string.Format("SmartTriggerResponse [{0}]", this.designName), "conditionalbox - conditional data");
                list.Add(item);
            } else {
                list.AddRange(this.conditionalbox.CargoVTwo.Validate(encounterObjectDict, containingObject, this.designName));
            }
            return list;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
            if (this.conditionalbox != null) {
                this.conditionalbox.ReattachReferences(encounterObjectDictionary);
            }
        }

        public override void AlwaysInit(CombatGameState combat) {
            base.AlwaysInit(combat);
            // Each forwarding hook checks both the box and its conditional, because either may be
            // absent.
            if (this.conditionalbox != null && this.conditionalbox.CargoVTwo != null) {
                this.conditionalbox.CargoVTwo.AlwaysInit(this.Combat);
            }
            // Registers OnMessage for inputMessage with the memory by TrackMethod. This is
            // separate from the AddSubscription call in ListenToMessages.
            this.messageMemory.TrackMethod(this.inputMessage, this.OnMessage);
        }

        public override void WillLoadFromSave() {
            base.WillLoadFromSave();
            if (this.conditionalbox != null && this.conditionalbox.CargoVTwo != null) {
                this.conditionalbox.CargoVTwo.WillLoadFromSave();
            }
        }

        public override void BeforeSave() {
            base.BeforeSave();
            if (this.conditionalbox != null && this.conditionalbox.CargoVTwo != null) {
                this.conditionalbox.CargoVTwo.BeforeSave();
            }
        }

        public override void EncounterResume(LoadRequest loadRequest) {
            base.EncounterResume(loadRequest);
            if (this.conditionalbox != null && this.conditionalbox.CargoVTwo != null) {
                this.conditionalbox.CargoVTwo.EncounterResume(loadRequest);
            }
        }

        public override void ContractInitialize(EncounterObjectGameLogic source) {
            base.ContractInitialize(source);
            if (this.conditionalbox != null && this.conditionalbox.CargoVTwo != null) {
                this.conditionalbox.CargoVTwo.ContractInitialize();
            }
        }

        /// <summary>
        /// The three bools are onlyTriggerOnce, triggered and the box-present flag; with the enum
        /// they mirror Save. The box adds its own size only when present.
        /// </summary>
        public override int Size() {
            int size = base.Size();
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum<MessageCenterMessageType>(this.inputMessage);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            if (this.conditionalbox != null) {
                size += this.conditionalbox.Size();
            }
            return size;
        }

        public override void Save(SerializationStream stream) {
            base.Save(stream);
            stream.PutBool(this.onlyTriggerOnce);
            stream.PutBool(this.triggered);
            stream.PutEnum<MessageCenterMessageType>(this.inputMessage);
            // This presence flag tells Load whether box data follows.
            stream.PutBool(this.conditionalbox != null);
            if (this.conditionalbox != null) {
                this.conditionalbox.Save(stream);
            }
        }

        public override void Load(SerializationStream stream) {
            base.Load(stream);
            this.onlyTriggerOnce = stream.GetBool();
            this.triggered = stream.GetBool();
            this.inputMessage = stream.GetEnum<MessageCenterMessageType>();
            // If the flag is false nothing more is read and any existing box is kept. If it is
            // true a new box replaces the current one.
            if (stream.GetBool()) {
                this.conditionalbox = new DesignConditionalBox();
                this.conditionalbox.Load(stream);
            }
        }

        /// <summary>
        /// True by default, so a response fires once unless it is configured otherwise.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool onlyTriggerOnce = true;

        /// <summary>
        /// Set on the first pass and saved, so a once-only response stays spent after a reload.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool triggered = false;

        [SerializableMember(SerializationTarget.All)]
        [MessageTypeEnumOrder]
        public MessageCenterMessageType inputMessage = MessageCenterMessageType.INVALID_UNSET;

        [SerializableMember(SerializationTarget.All)]
        public DesignConditionalBox conditionalbox;
        
        private MessageCenter messageCenter;

        [NonSerialized, JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");
    }
}
