/*
 * Pairs a numeric class ID with that object's serialized bytes.
 */
namespace BattleTech.Serialization.Models
{
    public struct SerializedClassResult
    {
        public uint ClassID { get; set; }

        public byte[] ClassData { get; set; }
    }
}
