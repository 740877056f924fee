/*
 * Carries one outgoing signal from an encounter object to a destination object. Transmit picks the
 * signal type, counts the activation and queues a SignalGameLogic message addressed to the
 * destination's guid. AlwaysInit must supply the combat state first; without it Transmit logs an
 * error and queues nothing. Save and Load write and read the destination, the source guid and the
 * signal type in the same order, and Size sums the space of those same three pieces.
 */
using BattleTech.Data;
using BattleTech.Framework.Save;
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("SignalResult")]
    public class SignalResult : ISaveable, IFrameworkSave {
        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef destination = new EncounterObjectRef();

        [SerializableMember(SerializationTarget.All)]
        public SignalType signalType;

        [SerializableMember(SerializationTarget.All)]
        public string sourceGuid;

        /// <summary>
        /// ContractInitialize resets this to zero and each Transmit call adds one. Save and Load do
        /// not touch it, so the stream never carries it.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int activationCount = 0;

        [NonSerialized, JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");
        
        /// <summary>
        /// Only AlwaysInit sets this. Transmit treats null as "not initialized" and returns before
        /// queueing.
        /// </summary>
        private CombatGameState combat;

        public string destinationGuid {
            get {
                return this.destination.EncounterObjectGuid;
            }
        }

        /// <summary>
        /// A result that is not configured otherwise sends Activate.
        /// </summary>
        public SignalResult() {
            this.signalType = SignalType.Activate;
        }

        public virtual void AlwaysInit(CombatGameState combat) {
            this.combat = combat;
        }

        public virtual void BeforeSave() {
        }

        public virtual void WillLoadFromSave() {
        }

        public virtual void EncounterResume(LoadRequest loadRequest) {
        }

        public void ContractInitialize() {
            this.activationCount = 0;
        }

        public void Transmit(SignalType originalSignalType, string transmittingName) {
            string message = string.Format("Transmitting Signal - {0}", originalSignalType);
            LogMessage(transmittingName, message);
            
            // A Relay signal passes through unchanged. Any other incoming type is replaced by this
            // result's own signalType, so an incoming Activate leaves as whatever type is
            // configured here.
            var outgoingSignalType = originalSignalType;
            if (outgoingSignalType != SignalType.Relay) {
                outgoingSignalType = this.signalType;
            }

            // The count rises before the combat check, so a call that returns early is still
            // counted.
            this.activationCount++;
            if (this.combat == null) {
                logger.LogError("Result is not contract initialized " + this);
                return;
            }
            
            EncounterLayerParent.EnqueueLoadAwareMessage(new SignalGameLogic(this.destinationGuid, outgoingSignalType));
        }

        public static void LogMessage(string name, string message) {
            string text = string.Format("{0} - {1}", name, message);
            SignalResult.logger.Log(text);
        }

        public virtual List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName) {
            List<EncounterObjectValidationEntry> list = new List<EncounterObjectValidationEntry>();
            list.AddRange(this.destination.Validate(encounterObjectDict, containingObject, containingObjectName, "SignalResult.Destination"));
            return list;
        }

        public virtual int Size() {
            // The three terms match the three writes in Save: the destination, sourceGuid as a
            // string, and signalType stored as an int.
            return 0 + this.destination.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.sourceGuid) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public virtual bool ShouldSave() {
            return true;
        }

        public virtual void Save(SerializationStream stream) {
            this.destination.Save(stream);
            stream.PutString(this.sourceGuid);
            stream.PutInt((int)this.signalType);
        }

        public virtual void Load(SerializationStream stream) {
            this.destination.Load(stream);
            this.sourceGuid = stream.GetString();
            this.signalType = (SignalType)stream.GetInt();
        }

        public virtual void LoadComplete() {
        }
    }
}
