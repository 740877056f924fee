/*
 * Describes a rise in a target unit's visibility. Besides the new level kept by
 * AbstractVisibilityMessage, it carries the level and spotter attribution from before the change.
 * Size, Save and Load each handle the base fields first, then the previous level as an int plus
 * three spotter GUID strings, so the three methods must stay in step.
 */
using ZENVORIA.Util;
using System;
using UnityEngine;

namespace BattleTech
{
    public class VisibilityLevelIncreasedMessage : AbstractVisibilityMessage
    {
        /// <summary>
        /// After a binary round trip, only the level and the team, lance and unit GUIDs keep their
        /// values; the other parts are reset on Load.
        /// </summary>
        public VisibilityLevelAndAttribution PreviousVisibilityLevelAndAttribution;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnVisibilityIncreased;
            }
        }

        public VisibilityLevelIncreasedMessage(
            VisibilityLevelAndAttribution visLevelAndAttribution,
            VisibilityLevelAndAttribution previousVisLevelAndAttribution,
            string targetUnitGUID) : base(visLevelAndAttribution, targetUnitGUID)
        {
            PreviousVisibilityLevelAndAttribution = previousVisLevelAndAttribution;
        }

        /// <summary>
        /// Counts exactly what Save writes after the base fields: one int for the level and the
        /// three GUID strings.
        /// </summary>
        public override int Size()
        {
            return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.StorageSpaceString(PreviousVisibilityLevelAndAttribution.SpottingTeamGUID) + ZENVORIA.Util.Serialization.StorageSpaceString(PreviousVisibilityLevelAndAttribution.SpottingLanceGUID) + ZENVORIA.Util.Serialization.StorageSpaceString(PreviousVisibilityLevelAndAttribution.SpottingUnitGUID);
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt((int)PreviousVisibilityLevelAndAttribution.VisibilityLevel);
            stream.PutString(PreviousVisibilityLevelAndAttribution.SpottingTeamGUID);
            stream.PutString(PreviousVisibilityLevelAndAttribution.SpottingLanceGUID);
            stream.PutString(PreviousVisibilityLevelAndAttribution.SpottingUnitGUID);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Reads the fields back in the order Save wrote them: level first, then the team,
            // lance and unit GUIDs.
            int intVisLevel = stream.GetInt();
            string spottingTeamGUID = stream.GetString();
            string spottingLanceGUID = stream.GetString();
            string spottingUnitGUID = stream.GetString();

            // Line of fire and position were never saved, so they come back as NotSet and
            // Vector3.zero, whatever they held before Save.
            PreviousVisibilityLevelAndAttribution = new VisibilityLevelAndAttribution((VisibilityLevel)intVisLevel, LineOfFireLevel.NotSet,
                Vector3.zero, spottingTeamGUID, spottingLanceGUID, spottingUnitGUID);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<VisibilityLevelIncreasedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<VisibilityLevelIncreasedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The placeholder instance uses Unseen for both the current and the previous level.
            return JSONSerializationUtility.ToJSON<VisibilityLevelIncreasedMessage>(new VisibilityLevelIncreasedMessage(VisibilityLevelAndAttribution.Unseen, VisibilityLevelAndAttribution.Unseen, String.Empty));
        }
    }
}
