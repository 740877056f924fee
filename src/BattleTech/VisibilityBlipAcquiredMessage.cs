/*
 * Defines the message for a target unit first being seen as a blip. It adds no data to
 * AbstractVisibilityMessage: it only reports its message type and passes JSON conversion to
 * JSONSerializationUtility with its own concrete type.
 */
using ZENVORIA.Util;
using System;
using UnityEngine;

namespace BattleTech
{
    public class VisibilityBlipAcquiredMessage : AbstractVisibilityMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnVisibilityAcquiredBlip;
            }
        }

        public VisibilityBlipAcquiredMessage(
            VisibilityLevelAndAttribution visLevelAndAttribution,
            string targetUnitGUID) : base(visLevelAndAttribution, targetUnitGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<VisibilityBlipAcquiredMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<VisibilityBlipAcquiredMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from a placeholder instance at the Unseen level, so the JSON
            // shape can be produced without a real target unit.
            return JSONSerializationUtility.ToJSON<VisibilityBlipAcquiredMessage>(new VisibilityBlipAcquiredMessage(VisibilityLevelAndAttribution.Unseen, String.Empty));
        }
    }
}
