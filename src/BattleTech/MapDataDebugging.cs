/*
 * Draws debug wireframes in the Unity scene: square outlines for terrain grid cells or for any
 * world position, a tile plus a vertical line to a chosen height, and a short steepness-coloured
 * stroke pointing along a path node's Angle. The grid-based overloads convert cell indices to
 * world space themselves and read each cell's cached height, while the world-position overload
 * takes its centre and size from the caller. Nothing is stored; each call only issues
 * Debug.DrawLine calls.
 */
using UnityEngine;
using ZENVORIA.Collections;
using Random = System.Random;


namespace BattleTech
{
    public static class MapDataDebugging
    {
        /// <summary>
        /// The cell array is indexed [z, x], so z selects the row. The centre is the cell index
        /// times the cell size, shifted by 1024 on both horizontal axes; with a cell size of 2, x =
        /// 10 gives 10 * 2 - 1024 = -1004.
        /// </summary>
        public static void drawDebugTile(MapMetaData data, int x, int z, Color color)
        {
            float height = data.mapTerrainDataCells[z, x].cachedHeight;
            float cellSize = MapMetaDataExporter.cellSize;
            float halfSize = cellSize * 0.5f;
            Vector3 location = new Vector3((x * cellSize) - 1024f, height, (z * cellSize) - 1024f);
            // The corners run around the square in order, so the four lines below close the
            // outline at the cell's cached height.
            Vector3 p1 = location + new Vector3(-halfSize, 0.0f, -halfSize);
            Vector3 p2 = location + new Vector3(-halfSize, 0.0f, halfSize);
            Vector3 p3 = location + new Vector3(halfSize, 0.0f, halfSize);
            Vector3 p4 = location + new Vector3(halfSize, 0.0f, -halfSize);

            Debug.DrawLine(p1, p2, color);
            Debug.DrawLine(p2, p3, color);
            Debug.DrawLine(p3, p4, color);
            Debug.DrawLine(p4, p1, color);
        }

        public static void drawDebugTile(Vector3 worldPos, Color color, float cellSize)
        {
            float halfSize = cellSize * 0.5f;
            Vector3 p1 = worldPos + new Vector3(-halfSize, 0.0f, -halfSize);
            Vector3 p2 = worldPos + new Vector3(-halfSize, 0.0f, halfSize);
            Vector3 p3 = worldPos + new Vector3(halfSize, 0.0f, halfSize);
            Vector3 p4 = worldPos + new Vector3(halfSize, 0.0f, -halfSize);

            Debug.DrawLine(p1, p2, color);
            Debug.DrawLine(p2, p3, color);
            Debug.DrawLine(p3, p4, color);
            Debug.DrawLine(p4, p1, color);
        }

        public static void drawDebugTileWithLineToHeight(MapMetaData data, int x, int z, float toHeight, Color tileColor, Color lineColor)
        {
            float height = data.mapTerrainDataCells[z, x].cachedHeight;
            float cellSize = MapMetaDataExporter.cellSize;
            Vector3 location = new Vector3((x * cellSize) - 1024f, height, (z * cellSize) - 1024f);

            drawDebugTile(data, x, z, tileColor);
            // Only y changes from the tile centre, so the line is vertical; a toHeight below the
            // terrain draws it downward.
            Vector3 otherEnd = location;
            otherEnd.y = toHeight;
            Debug.DrawLine(location, otherEnd, lineColor);
        }

        /// <summary>
        /// Angle picks one of eight directions clockwise from +z: 0 is +z, 2 is +x, 4 is -z, 6 is
        /// -x, and odd values are the diagonals between them; any other value draws nothing. Each
        /// stroke starts half a unit out from the node, so diagonal strokes are longer than
        /// straight ones.
        /// </summary>
        public static void drawDebugPathNode(PathNode node)
        {
            if (node == null) { return; }

            int dir = node.Angle;
            Vector3 pos = node.Position;

            if (node.Parent != null) //skip start
            {
                // Color.Lerp clamps its factor to 0..1, so a steepness of 30 gives the midway
                // colour and 60 or more gives pure red. A duration of 0 shows the line for one
                // frame, and depthTest false draws it over geometry.
                Color color = Color.Lerp(Color.green, Color.red, node.MapTerrainDataCell.cachedSteepness / 60f);
                switch (dir)
                {
                    case 0:
                        Debug.DrawLine(pos + new Vector3(0.0f, 0f, 0.5f), pos + new Vector3(0, 0, 1.5f), color, 0.0f, false);
                        break;
                    case 1:
                        Debug.DrawLine(pos + new Vector3(0.5f, 0f, 0.5f), pos + new Vector3(1.5f, 0, 1.5f), color, 0.0f, false);
                        break;
                    case 2:
                        Debug.DrawLine(pos + new Vector3(0.5f, 0f, 0.0f), pos + new Vector3(1.5f, 0, 0), color, 0.0f, false);
                        break;
                    case 3:
                        Debug.DrawLine(pos + new Vector3(0.5f, 0f, -0.5f), pos + new Vector3(1.5f, 0, -1.5f), color, 0.0f, false);
                        break;
                    case 4:
                        Debug.DrawLine(pos + new Vector3(0, 0f, -0.5f), pos + new Vector3(0, 0, -1.5f), color, 0.0f, false);
                        break;
                    case 5:
                        Debug.DrawLine(pos + new Vector3(-0.5f, 0f, -0.5f), pos + new Vector3(-1.5f, 0, -1.5f), color, 0.0f, false);
                        break;
                    case 6:
                        Debug.DrawLine(pos + new Vector3(-0.5f, 0f, 0.0f), pos + new Vector3(-1.5f, 0, 0), color, 0.0f, false);
                        break;
                    case 7:
                        Debug.DrawLine(pos + new Vector3(-0.5f, 0f, 0.5f), pos + new Vector3(-1.5f, 0, 1.5f), color, 0.0f, false);
                        break;
                }
            }
        }
    }
}
