/*
 * Holds two designer-placed results. CameraResult queues a camera-focus message on a referenced
 * encounter object. CameraShakeResult plays an audio event and shakes the camera, using settings
 * read from a referenced camera-shake object. A negative focus time or radius means "use the
 * default", resolved at trigger time either from map-logic constants or from the fog-of-war
 * default radius; the constants are loaded from JSON and cached in a static field shared by all
 * CameraResult instances. Each class validates its reference and always reports that it should be
 * saved, but CameraResult writes no fields of its own to the binary stream, while
 * CameraShakeResult appends its shake reference after the base data.
 */
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("CameraInterruptResult")]
    public class CameraResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)] [Tooltip("What object should the camera focus on?")]
        public EncounterObjectRef cameraFocus = new EncounterObjectRef();

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("How far from the object should the camera sit? (lance/building/facility)")]
        public DialogCameraDistance cameraDistance;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("How high up should the camera sit? (current height/near ground/up high)")]
        public DialogCameraHeight cameraHeight;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("How long should we look at it? Values < 0 will use the default in MapLogicConstants.json")]
        public float cameraFocusTime = -1;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("How much area should we reveal? Values < 0 will use the default in MapLogicConstants.json")]
        public float cameraFocusRadius = -1;

        [SerializableMember(SerializationTarget.All)]
        [Tooltip("When true, gameplay is stopped until the focustime completes.")]
        public bool isInterrupt = true;

        /// <summary>
        /// Shared by every CameraResult instance and filled lazily by the property below on first
        /// read.
        /// </summary>
        private static MapLogicConstants mapLogicConstants;

        private static MapLogicConstants MapLogicConstants
        {
            get
            {
                // Loads at most once while the cache holds a non-null value; a null from
                // LoadFromJson means the load is tried again on the next read.
                if (mapLogicConstants == null)
                {
                    mapLogicConstants = MapLogicConstants.LoadFromJson();
                }
                return mapLogicConstants;
            }
        }

        public float GetCameraFocusTime()
        {
            // Example: a cameraFocusTime of -1 yields the constant's default, while 0 or 2.5 are
            // used as given, because only values below zero fall back.
            return (cameraFocusTime < 0) ? MapLogicConstants.DefaultInterruptCameraFocusTime : cameraFocusTime;
        }

        public float GetCameraFocusRadius()
        {
            // Same rule as the focus time, but the fallback is
            // FogOfWarRevealatron.defaultRadiusMeters rather than a JSON constant.
            return (cameraFocusRadius < 0) ? FogOfWarRevealatron.defaultRadiusMeters : cameraFocusRadius;
        }

        public override void ListenToMessages(MessageCenter messageCenter)
        {
            base.ListenToMessages(messageCenter);
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }


        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // Passes the target's GUID rather than a resolved object, together with the
            // fallback-resolved time and radius; isInterrupt controls whether gameplay waits for
            // the focus time.
            TriggerCameraFocus triggerCameraFocus = new TriggerCameraFocus(cameraFocus.EncounterObjectGuid, cameraDistance, cameraHeight, GetCameraFocusTime(), GetCameraFocusRadius(), isInterrupt);
            // The message goes through the encounter layer parent's queue rather than moving the
            // camera directly here.
            EncounterLayerParent.EnqueueLoadAwareMessage(triggerCameraFocus);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> runningList = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            runningList.AddRange(cameraFocus.Validate(encounterObjectDict, containingObject, containingObjectName, "CameraResult.CameraFocus"));

            return runningList;
        }

        /// <summary>
        /// Adds nothing beyond the base size because Save and Load write no CameraResult fields, so
        /// the focus target and camera settings are not part of the binary stream.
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

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }

    [SerializableContract("CameraShakeResult")]
    public class CameraShakeResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public CameraShakeRef cameraShakeRef = new CameraShakeRef();

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // Both lookups run on every trigger. The layer supplies the audio event def id, and
            // the shake object supplies the event text, the audio object override, the strength
            // and the duration.
            EncounterLayerData encounterLayerData = combat.ItemRegistry.GetObjectOfType<EncounterLayerData>(TaggedObjectType.Layer);
            CameraShakeGameLogic cameraShakeGameLogic = cameraShakeRef.GetEncounterObject(combat.ItemRegistry);

            AudioEventManager.PlayAudioEvent(encounterLayerData.audioEventDefId, cameraShakeGameLogic.audioEventEntryText, cameraShakeGameLogic.overrideAudioObject, null);
            // The shake is centred on the camera's own current position.
            CameraControl.Instance.AddCameraShake(cameraShakeGameLogic.cameraShakeStrength, cameraShakeGameLogic.cameraShakeDuration, CameraControl.Instance.transform.position);
        }

        public bool HasAudioEvent()
        {
            // Reports only whether the shake reference holds a GUID, not whether the resolved
            // object has any audio text.
            return cameraShakeRef.HasGuid;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> runningList = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            runningList.AddRange(cameraShakeRef.Validate(encounterObjectDict, containingObject, containingObjectName, "CameraShakeResult.CameraShakeRef"));

            return runningList;
        }

        public override int Size()
        {
            // Must match Save: base data followed by the shake reference.
            return base.Size() + cameraShakeRef.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            cameraShakeRef.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            cameraShakeRef.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Rebinds the shake reference after load so Trigger can resolve it through the item
            // registry.
            cameraShakeRef.ReattachReference(encounterObjectDictionary);
        }
    }

}
