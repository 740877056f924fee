/*
 * Defines the message for line of sight being gained on a target unit. Like the blip message, it
 * adds no fields to AbstractVisibilityMessage and only sets its own message type and the concrete
 * type used for JSON conversion.
 */
using ZENVORIA.Util;
using System;

namespace BattleTech
{
    public class VisibilityLOSAcquiredMessage : AbstractVisibilityMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnVisibilityAcquiredLOS;
            }
        }

        public VisibilityLOSAcquiredMessage(
            VisibilityLevelAndAttribution visLevelAndAttribution,
            string targetUnitGUID) : base(visLevelAndAttribution, targetUnitGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<VisibilityLOSAcquiredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<VisibilityLOSAcquiredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template comes from a placeholder instance at the Unseen level rather than from
            // a real visibility event.
            return JSONSerializationUtility.ToJSON<VisibilityLOSAcquiredMessage>(new VisibilityLOSAcquiredMessage(VisibilityLevelAndAttribution.Unseen, String.Empty));
        }
    }
}
