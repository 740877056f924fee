/*
 * Byte-sized message encoding marker: Uncompressed (1) or GZipCompressed (2); the value 0 has no
 * member.
 */
namespace BattleTech.Network.Models.Messages
{
    public enum NetworkMessageModifier : byte
    {
        Uncompressed = 1,
        GZipCompressed = 2
    }
}
