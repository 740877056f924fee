using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Sits beside the map exporter and builds the incline mesh of a map: one node per cell, row by
    /// row, linked to each neighbour in the four directions with the terrain height change.
    /// </summary>
    public class InclineMeshBuilder : MonoBehaviour
    {
        public InclineMeshData BuildMeshData(MapMetaData mapMetaData)
        {
            MapTerrainDataCell[,] cells = mapMetaData.mapTerrainDataCells;
            InclineMeshData data = new InclineMeshData();
            data.mapMetaData = mapMetaData;
            data.height = cells.GetLength(0);
            data.width = cells.GetLength(1);
            data.nodes = new InclineMeshNode[data.width * data.height];
            // Same order as InclineMeshNode.Direction: East, North, West, South.
            int[] dx = { 1, 0, -1, 0 };
            int[] dz = { 0, 1, 0, -1 };
            for (int z = 0; z < data.height; z++)
            {
                for (int x = 0; x < data.width; x++)
                {
                    InclineMeshNode node = new InclineMeshNode();
                    for (int d = 0; d < 4; d++)
                    {
                        int nx = x + dx[d];
                        int nz = z + dz[d];
                        if (nx < 0 || nx >= data.width || nz < 0 || nz >= data.height)
                        {
                            continue;
                        }
                        InclineLinkData link = new InclineLinkData();
                        link.targetIndex = nz * data.width + nx;
                        link.heightDelta = cells[nz, nx].terrainHeight - cells[z, x].terrainHeight;
                        node.NeighborLinks[d] = new List<InclineLinkData> { link };
                    }
                    data.nodes[z * data.width + x] = node;
                }
            }
            return data;
        }
    }
}
