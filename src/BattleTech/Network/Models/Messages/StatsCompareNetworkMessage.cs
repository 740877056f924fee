/*
 * Network message used to exchange stats-comparison data. The Payload enum marks which step of the
 * exchange it is, next to a stats type, a comparison object, a trigger flag and ID-reset data, all
 * tagged for networking serialization.
 */
using BattleTech.Serialization;

namespace BattleTech.Network.Models.Messages
{
    [SerializableContract("StatsCompareNetworkMessage")]
    public class StatsCompareNetworkMessage : NetworkMessage
    {
        public StatsCompareNetworkMessage()
        {
            MessageType = NetworkMessageType.StatsCompareMessage;
        }

        [SerializableEnum("StatsCompareNetworkMessage.PayloadType")]
        public enum PayloadType { STATS_COMPARE = 0, TRIGGER_COMPARE = 1, DATA_OK = 2, DATA_BAD = 3, STATS_REQUEST = 4 }

        /// <summary>
        /// Despite its name, this holds only the step kind, and the comparison data itself sits in
        /// StatsCompare.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public PayloadType Payload { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public StatsType StatsCompareType { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public BaseStatsCompare StatsCompare { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool WasFromTrigger { get; set; }

        [SerializableMember(SerializationTarget.Networking)]
        public bool ResetIDs { get; set; }

        /// <summary>
        /// Defaults to 0 when unset.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public int NewID { get; set; }
    }
}
