/*
 * A serialized record of one blocked player, holding ID and callsign, kept in PlayerProfile's ban
 * list.
 */
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("Blocked Player")]
    public class PlayerBlockModel
    {
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string PlayerId { get; set; }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string PlayerCallsign { get; set; }
    }
}
