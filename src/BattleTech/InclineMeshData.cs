using System;
using System.IO;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// The incline mesh of an encounter layer: one node per map cell, row by row, each with its
    /// links to the neighbours in the four directions. Kept in a binary file beside the layer.
    /// </summary>
    public class InclineMeshData
    {
        public MapMetaData mapMetaData;

        public int width;

        public int height;

        public InclineMeshNode[] nodes = new InclineMeshNode[0];

        public void SaveToPath(string path)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                bw.Write(width);
                bw.Write(height);
                for (int i = 0; i < nodes.Length; i++)
                {
                    (nodes[i] ?? new InclineMeshNode()).Write(bw);
                }
            }
        }

        /// <summary>False when the file is missing or can't be read.</summary>
        public bool LoadFromPath(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
                {
                    width = br.ReadInt32();
                    height = br.ReadInt32();
                    nodes = new InclineMeshNode[width * height];
                    for (int i = 0; i < nodes.Length; i++)
                    {
                        nodes[i] = new InclineMeshNode();
                        nodes[i].Read(br);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("Failed to read the incline mesh {0}: {1}", path, ex.Message));
                return false;
            }
        }
    }
}
