/*
 * A template objective that passes each call to the base objective. The success and failure checks
 * still run the base logic, but they always answer false, so the objective never completes or
 * fails through them. The JSON methods serialize it under its own type.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [SerializableContract("TemplatedObjective")]
    public class TemplatedObjective : ObjectiveGameLogic {
        public override void AlwaysInit(CombatGameState combat) {
            base.AlwaysInit(combat);
        }

        protected override void SubscribeToMessages(bool shouldAdd) {
            base.SubscribeToMessages(shouldAdd);
        }

        public override bool CheckForSuccess() {
            // The base result is ignored; the same holds for the failure check below.
            base.CheckForSuccess();
            return false;
        }

        public override bool CheckForFailure() {
            base.CheckForFailure();
            return false;
        }

        public override void UpdateCounts() {
            base.UpdateCounts();
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict) {
            return base.Validate(encounterObjectDict);
        }

        public override int Size() {
            return base.Size();
        }

        public override void Save(SerializationStream stream) {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream) {
            base.Load(stream);
        }

        public override string ToJSON() {
            return JSONSerializationUtility.ToJSON<TemplatedObjective>(this);
        }

        public override void FromJSON(string json) {
            JSONSerializationUtility.FromJSON<TemplatedObjective>(this, json);
        }

        public override string GenerateJSONTemplate() {
            // The template is the JSON of a newly built instance, so it shows the default field
            // values.
            return JSONSerializationUtility.ToJSON<TemplatedObjective>(new TemplatedObjective());
        }
    }
}
