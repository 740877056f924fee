using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace BattleTech
{
    public class InclineMeshNode
    {
        public enum Direction
        {
            East,
            North,
            West,
            South
        }

        /// <summary>
        /// Four link slots; a slot can be null when it has no links, and Read leaves slots with a
        /// zero count null.
        /// </summary>
        public List<InclineLinkData>[] NeighborLinks;

        public InclineMeshNode()
        {
            NeighborLinks = new List<InclineLinkData>[4];
        }

        /// <summary>
        /// For each of the four slots in order, writes an Int32 count followed by that many link
        /// records; Read expects exactly this layout.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            for (var i = 0; i < 4; i++)
            {
                var neighborLink = NeighborLinks[i];
                // A null slot is written as count 0, the same as an empty list, so after a round
                // trip both come back as null.
                if (neighborLink == null)
                {
                    bw.Write(0);
                    continue;
                }

                bw.Write(neighborLink.Count);
                foreach (var link in neighborLink)
                {
                    link.Write(bw);
                }
            }
        }

        public void Read(BinaryReader br)
        {
            // Replaces the whole array, so any links held before the call are dropped.
            NeighborLinks = new List<InclineLinkData>[4];
            for (var i = 0; i < 4; i++)
            {
                var count = br.ReadInt32();
                if (count == 0)
                {
                    NeighborLinks[i] = null;
                    continue;
                }

                NeighborLinks[i] = new List<InclineLinkData>(count);
                for (var j = 0; j < count; j++)
                {
                    // Each record is read into a fresh local and only then added to the slot's
                    // list.
                    var link = default(InclineLinkData);
                    link.Read(br);
                    NeighborLinks[i].Add(link);
                }
            }
        }
    }
}
