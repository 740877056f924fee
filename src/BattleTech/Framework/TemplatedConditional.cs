/*
 * A template conditional that runs the base evaluation and then always reports false, so a
 * response using it never passes; it writes nothing to the save stream.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [SerializableContract("TemplatedConditional")]
    public class TemplatedConditional : DesignConditional {
        public override bool Evaluate(MessageCenterMessage message, string responseName) {
            // The base result is discarded; only whatever the base call does along the way
            // remains.
            base.Evaluate(message, responseName);
            return false;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName) {
            return base.Validate(encounterObjectDict, containingObject, containingObjectName);
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            base.ReattachReferences(encounterObjectDictionary);
        }

        /// <summary>
        /// Zero matches Save and Load, which write and read nothing.
        /// </summary>
        public override int Size() {
            return 0;
        }

        public override void Save(SerializationStream stream) {
        }

        public override void Load(SerializationStream stream) {
        }
    }
}
