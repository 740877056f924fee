/*
 * Ushort channel ids in which each ChannelN has the value N + 1, for example Channel4 = 5. The
 * named channels follow as 11 to 13, and the value 0 is unnamed.
 */
namespace BattleTech.Network.Services.Pipeline {
    public enum ChannelEnum : ushort {
        Channel0 = 1,
        Channel1 = 2,
        Channel2 = 3,
        Channel3 = 4,
        Channel4 = 5,
        Channel5 = 6,
        Channel6 = 7,
        Channel7 = 8,
        Channel8 = 9,
        Channel9 = 10,
        PlayByPostRead = 11,
        PlayByPostSend = 12,
        BattleTechChannel = 13,
    }
}
