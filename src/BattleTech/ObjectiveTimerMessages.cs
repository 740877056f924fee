/*
 * Defines the messages for timer updates and timer completion, each built from one timer GUID.
 * TimerUpdatedMessage fills both encounter object slots with that GUID. TimerCompleteMessage goes
 * through the ObjectiveMessage base class. Both serialize to JSON under their concrete type and
 * build templates from the placeholder GUID "0".
 */
using UnityEngine;
using ZENVORIA;
using ZENVORIA.Util;

namespace BattleTech
{
    using fastJSON;
    using BattleTech.Serialization;

    public class TimerUpdatedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnTimerUpdated;



        /// <summary>
        /// A timer acts on itself, so the same GUID fills both the acting and the affected slot.
        /// </summary>
        public TimerUpdatedMessage(string timerGuid) : base(timerGuid, timerGuid)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TimerUpdatedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            TimerUpdatedMessage emptyMessage = new TimerUpdatedMessage("0");
            return JSONSerializationUtility.ToJSON<TimerUpdatedMessage>(emptyMessage);
        }
    }

    /// <summary>
    /// Unlike the update message, completion derives from ObjectiveMessage and passes a single
    /// GUID.
    /// </summary>
    public class TimerCompleteMessage : ObjectiveMessage
    {
        public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnTimerComplete;


        public TimerCompleteMessage(string timerGuid) : base(timerGuid)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TimerCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template passes "0" as the GUID, only to produce sample JSON.
            TimerCompleteMessage emptyMessage = new TimerCompleteMessage("0");
            return JSONSerializationUtility.ToJSON<TimerCompleteMessage>(emptyMessage);
        }
    }
}
