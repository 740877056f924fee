/*
 * Publishes the name of a faction that has been added as an ally in the sim game, with JSON
 * conversion through the shared serialization utility.
 */
using System;
using ZENVORIA.Util;

namespace BattleTech
{
    public class SimGameAllyFactionAddedMessage : MessageCenterMessage
    {
        /// <summary>
        /// Holds the faction as its name string, not as a faction value.
        /// </summary>
        public String AlliedFaction;

        public SimGameAllyFactionAddedMessage(String allyFaction)
        {
            this.AlliedFaction = allyFaction;
        }

        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameAllyFactionAdded; } }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameAllyFactionAddedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameAllyFactionAddedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template takes the name of the enumeration's invalid, unset faction, so the JSON
            // shape carries a placeholder faction name instead of an empty field.
            return JSONSerializationUtility.ToJSON<SimGameAllyFactionAddedMessage>(new SimGameAllyFactionAddedMessage(FactionEnumeration.GetInvalidUnsetFactionValue().Name));
        }
    }
}
