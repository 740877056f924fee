/*
 * Defines the message announcing that a combatant switched teams. The constructor puts the
 * combatant GUID in the base's acting slot and the team GUID in the affected slot, and the two
 * getters read them back from there. It adds no fields of its own, so binary saving stays with the
 * base, and JSON goes through the shared utility.
 */
namespace BattleTech
{
    /// <summary>
    /// For when a combatant switches teams.
    /// </summary>
    public class CombatantSwitchedTeams : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnCombatantSwitchedTeams;
            }
        }

        public string CombatantGuid
        {
            get { return this.actingObjectGuid; }
        }

        public string TeamGuid
        {
            get { return this.affectedObjectGuid; }
        }

        public CombatantSwitchedTeams(string combatantGuid, string teamGuid)
            : base(combatantGuid, teamGuid)
        {
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CombatantSwitchedTeams>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CombatantSwitchedTeams>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template comes from a throwaway instance with both GUIDs set to "0".
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CombatantSwitchedTeams>(new CombatantSwitchedTeams("0", "0"));
        }

    }
}
