/*
 * Ties a Unity particle system to this encounter object's active state. Entering the active state
 * plays the effect and leaving it stops it. Resuming a loaded encounter replays the effect if the
 * object is already active. Validation reports a missing particle system, because every play,
 * pause and stop call goes straight to that field.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("VFXGameLogic")]
    public class VFXGameLogic : EncounterObjectGameLogic
    {
        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.VisualEffects;
            }
        }

        /// <summary>
        /// Adds one missing-field entry to the base results when no particle system is assigned;
        /// otherwise the base list comes back unchanged.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
            if (this.particleSystemReference == null)
            {
                EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField(this, gameObject.name, "particleSystemReference");
                list.Add(item);
            }
            return list;
        }

        public override void EncounterResume(LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);
            // Only an object whose status is already active replays here; an inactive one starts
            // its effect later through OnEnterActive.
            if (this.IsStatusActive)
            {
                this.PlayEffect();
            }
        }

        public override void OnEnterActive()
        {
            base.OnEnterActive();
            this.PlayEffect();
        }

        public override void OnExitActive()
        {
            base.OnExitActive();
            this.StopEffect();
        }

        public void PlayEffect()
        {
            this.particleSystemReference.Play();
        }

        public void PauseEffect()
        {
            this.particleSystemReference.Pause();
        }

        public void StopEffect()
        {
            // Passing true also stops the particle systems nested under this one.
            this.particleSystemReference.Stop(true);
        }

        /// <summary>
        /// Size, Save and Load only delegate to the base, so this class adds no binary fields; all
        /// three must change together if one is added.
        /// </summary>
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
            return JSONSerializationUtility.ToJSON<VFXGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<VFXGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<VFXGameLogic>(new VFXGameLogic());
        }

        public ParticleSystem particleSystemReference;
    }
}
