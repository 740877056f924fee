using System.IO;

namespace BattleTech
{
    /// <summary>A slope link from one incline mesh node to a neighbouring node.</summary>
    public struct InclineLinkData
    {
        /// <summary>Index of the node the link leads to.</summary>
        public int targetIndex;

        /// <summary>The height change along the link.</summary>
        public float heightDelta;

        public void Write(BinaryWriter bw)
        {
            bw.Write(targetIndex);
            bw.Write(heightDelta);
        }

        public void Read(BinaryReader br)
        {
            targetIndex = br.ReadInt32();
            heightDelta = br.ReadSingle();
        }
    }
}
