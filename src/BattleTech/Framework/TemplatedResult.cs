/*
 * A template design result whose overrides mostly hand the call straight to the base result. It
 * always asks to be saved, and its LoadComplete does not call the base.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [SerializableContract("TemplatedResult")]
    public class TemplatedResult : DesignResult {
        public override void Trigger(MessageCenterMessage inMessage, string triggeringName) {
            base.Trigger(inMessage, triggeringName);
        }

        public override void SaveSerialBoxData() {
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData() {
            base.LoadSerialBoxData();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName) {
            return base.Validate(encounterObjectDict, containingObject, containingObjectName);
        }

        public override int Size() {
            return base.Size();
        }

        /// <summary>
        /// Returns true whatever the base would decide.
        /// </summary>
        public override bool ShouldSave() {
            return true;
        }

        public override void Save(SerializationStream stream) {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream) {
            base.Load(stream);
        }

        /// <summary>
        /// Unlike the other overrides, this one does not call the base method, so any base
        /// post-load step is not run here.
        /// </summary>
        public override void LoadComplete() {
        }

        public TemplatedResult() {
        }
    }
}
