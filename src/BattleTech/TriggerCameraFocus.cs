/*
 * Defines two camera messages: one carrying a focus target with camera settings, and one carrying
 * the guid of a focused object. TriggerCameraFocus passes null as the base's first argument and
 * the target as the second, exposing the target as CameraFocusGuid. It also holds distance,
 * height, time, radius and an interrupt flag. CameraFocusComplete passes its guid as both base
 * arguments and reads it back from affectedObjectGuid.
 */
using ZENVORIA.Util;
using BattleTech;
using Newtonsoft.Json;

namespace BattleTech
{
    public class TriggerCameraFocus : EncounterObjectMessage
    {

        public string CameraFocusGuid
        {
            get
            {
                return this.affectedObjectGuid;
            }
        }

        /// <summary>
        /// These five settings have private setters, and within this class only the constructor
        /// assigns them.
        /// </summary>
        public DialogCameraDistance CameraDistance
        {
            get;
            private set;
        }

        public DialogCameraHeight CameraHeight
        {
            get;
            private set;
        }

        public float CameraFocusTime
        {
            get;
            private set;
        }

        public float CameraFocusRadius
        {
            get;
            private set;
        }

        public bool IsInterrupt
        {
            get;
            private set;
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnTriggerCameraFocus;
            }
        }

        /// <summary>
        /// The base's first argument is null. The five settings are stored exactly as given, with
        /// no range check on time or radius.
        /// </summary>
        public TriggerCameraFocus(string cameraFocusGuid, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float cameraFocusTime, float cameraFocusRadius, bool isInterrupt) : base(null, cameraFocusGuid)
        {
            this.CameraDistance = cameraDistance;
            this.CameraHeight = cameraHeight;
            this.CameraFocusTime = cameraFocusTime;
            this.CameraFocusRadius = cameraFocusRadius;
            this.IsInterrupt = isInterrupt;
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// Only base state goes through the save stream: this override writes none of the five
        /// camera settings, and Load reads none back.
        /// </summary>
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

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TriggerCameraFocus>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TriggerCameraFocus>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses Far distance, Default height, zero time, zero radius and no
            // interrupt, with an empty focus guid.
            return JSONSerializationUtility.ToJSON<TriggerCameraFocus>(new TriggerCameraFocus(string.Empty, DialogCameraDistance.Far, DialogCameraHeight.Default, 0f, 0f, false));
        }

    }

    public class CameraFocusComplete : EncounterObjectMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnCameraFocusComplete;
            }
        }

        /// <summary>
        /// Reads affectedObjectGuid. The constructor passes the same guid as both base arguments,
        /// so this returns the guid it was given.
        /// </summary>
        public string FocusObjectGuid
        {
            get
            {
                return this.affectedObjectGuid;
            }
        }

        public CameraFocusComplete(string focusObjectGuid) : base(focusObjectGuid, focusObjectGuid)
        {
        }

        /// <summary>
        /// Like the overrides in TriggerCameraFocus, these only defer to the base.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<CameraFocusComplete>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<CameraFocusComplete>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The completion template uses an empty focus guid.
            return JSONSerializationUtility.ToJSON<CameraFocusComplete>(new CameraFocusComplete(string.Empty));
        }

    }
}
