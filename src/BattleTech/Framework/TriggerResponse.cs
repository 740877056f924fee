/*
 * A base response that, when fired, sends its signal transmissions and then triggers its design
 * results with the message that caused it. It owns a message memory bound to the combat message
 * center and passes each lifecycle call (init, before save, will-load, resume, contract start) on
 * to both lists. AlwaysInit must run before BeforeSave or EncounterResume, because both use the
 * memory without a null check. Save and Load handle only the two lists, in the same order.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework.Save;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Text;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("TriggerResponse")]
    public class TriggerResponse : ISaveable, IReferenceHolder, IFrameworkSave {
        [NonSerialized, JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");
        
        /// <summary>
        /// The constructor replaces this value with "Response " plus a random name.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string designName = "Response";

        [SerializableMember(SerializationTarget.All)]
        public bool designExpand = true;

        [SerializableMember(SerializationTarget.All)]
        public SignalResultList transmissionList = new SignalResultList();

        [SerializableMember(SerializationTarget.All)]
        public DesignResultList resultList = new DesignResultList();

        /// <summary>
        /// Serialized only for save games. AlwaysInit creates it if it is still null, then binds it
        /// to the combat message center under the design name.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        protected MessageMemory messageMemory;

        [JsonIgnore]
        public CombatGameState Combat { get; set; }

        public TriggerResponse() {
            this.designName = "Response " + TextRandomizer.GetRandomMilName();
        }

        public virtual void AlwaysInit(CombatGameState combat) {
            this.Combat = combat;
            if (this.messageMemory == null) {
                this.messageMemory = new MessageMemory();
            }
            // Initialize runs on every AlwaysInit call, including for a memory restored from a
            // save.
            this.messageMemory.Initialize(combat.MessageCenter, this.designName);
            for (int i = 0; i < this.transmissionList.contents.Count; i++) {
                this.transmissionList[i].AlwaysInit(this.Combat);
            }
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].AlwaysInit(this.Combat);
            }
        }

        public virtual void BeforeSave() {
            this.messageMemory.PrepareForSave();
            for (int i = 0; i < this.transmissionList.contents.Count; i++) {
                this.transmissionList[i].BeforeSave();
            }
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].BeforeSave();
            }
        }

        public virtual void WillLoadFromSave() {
            for (int i = 0; i < this.transmissionList.contents.Count; i++) {
                this.transmissionList[i].WillLoadFromSave();
            }
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].WillLoadFromSave();
            }
        }

        public virtual void EncounterResume(LoadRequest loadRequest) {
            this.messageMemory.UpdateAfterLoad();
            for (int i = 0; i < this.transmissionList.contents.Count; i++) {
                this.transmissionList[i].EncounterResume(loadRequest);
            }
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].EncounterResume(loadRequest);
            }
        }

        /// <summary>
        /// Each transmission's activation count is reset and its sourceGuid set to the owning
        /// object's guid, so later signals carry that guid. source must not be null.
        /// </summary>
        public virtual void ContractInitialize(EncounterObjectGameLogic source) {
            for (int i = 0; i < this.transmissionList.contents.Count; i++) {
                this.transmissionList[i].ContractInitialize();
                this.transmissionList[i].sourceGuid = source.encounterObjectGuid;
            }
            for (int i = 0; i < this.resultList.Count; i++) {
                this.resultList[i].ContractInitialize();
            }
        }

        /// <summary>
        /// The default lets every message pass; subclasses supply their own test.
        /// </summary>
        protected virtual bool Evaluate(MessageCenterMessage message) {
            return true;
        }

        /// <summary>
        /// Transmissions go out before results are triggered. The transmissions are tagged with
        /// transmittingName, while each result receives designName.
        /// </summary>
        public virtual void Transmit(MessageCenterMessage message, SignalType originalSignalType, string transmittingName) {
            TriggerResponse.logger.Log("Transmitting " + this.designName + " from " + message.MessageType);
            if (this.transmissionList != null) {
                this.transmissionList.Transmit(originalSignalType, transmittingName);
            }
            if (this.resultList != null) {
                for (int i = 0; i < this.resultList.Count; i++) {
                    this.resultList[i].Trigger(message, this.designName);
                }
            }
        }

        public virtual List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject) {
            List<EncounterObjectValidationEntry> list = new List<EncounterObjectValidationEntry>();
            list.AddRange(this.transmissionList.Validate(encounterObjectDict, this.designName, containingObject));
            for (int i = 0; i < this.resultList.Count; i++) {
                // A null result entry is reported with its index, such as "resultList Entry #0",
                // instead of being validated.
                if (this.resultList[i] == null) {
                    EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, this.designName, string.Format("resultList Entry #{0}", i));
                    list.Add(item);
                } else {
                    list.AddRange(this.resultList[i].Validate(encounterObjectDict, containingObject, this.designName));
                }
            }
            return list;
        }

        public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            // Only the result list is reattached; the transmission list is left as it is.
            if (this.resultList != null) {
                this.resultList.ReattachReferences(encounterObjectDictionary);
            }
        }

        public bool ShouldSave() {
            return true;
        }

        /// <summary>
        /// The sum of both list sizes, matching the two lists that Save writes; designName is not
        /// part of the stream.
        /// </summary>
        public virtual int Size() {
            return 0 + this.transmissionList.Size() + this.resultList.Size();
        }

        public virtual void Save(SerializationStream stream) {
            // An empty name gets a new random one before saving, though this method does not write
            // the name itself.
            if (string.IsNullOrEmpty(this.designName)) {
                this.designName = "Response " + TextRandomizer.GetRandomMilName();
            }
            this.transmissionList.Save(stream);
            this.resultList.Save(stream);
        }

        public virtual void Load(SerializationStream stream) {
            this.transmissionList.Load(stream);
            this.resultList.Load(stream);
        }

        public void LoadComplete() {
        }
    }
}
