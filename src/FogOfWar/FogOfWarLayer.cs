using BattleTech;
using UnityEngine;

namespace FogOfWar {

  /// <summary>
  /// What one viewer sees on the fog grid: the cells within its radius whose centre is not hidden
  /// behind higher terrain on the straight line from the viewer's eye. The grid has the fog
  /// system's size and origin (centred on the world origin, FogResolution metres per cell).
  /// </summary>
  public class FogOfWarLayer {
    /// <summary>Terrain samples taken per fog cell of distance along each sight line.</summary>
    private const int STEPS_PER_CELL = 1;

    private readonly MapTerrainDataCell[,] terrainCells;
    private readonly int downsample;
    private readonly float resolution;
    private Vector3 viewerWorldPosition;
    private float viewWorldRadius;

    internal bool[,] isVisible;

    public bool Dirty { get; set; }

    public Vector3 ViewerWorldPosition {
      get { return viewerWorldPosition; }
      set {
        if (value != viewerWorldPosition) {
          viewerWorldPosition = value;
          Dirty = true;
        }
      }
    }

    public float ViewWorldRadius {
      get { return viewWorldRadius; }
      set {
        if (value != viewWorldRadius) {
          viewWorldRadius = value;
          Dirty = true;
        }
      }
    }

    public FogOfWarLayer(CombatGameState combat, int downsampleFactor, float radius) {
      terrainCells = combat.MapMetaData.mapTerrainDataCells;
      downsample = downsampleFactor;
      resolution = MapMetaDataExporter.cellSize * downsampleFactor;
      viewWorldRadius = radius;
      // The terrain array is indexed [z, x]; the fog grid is [x, z].
      isVisible = new bool[terrainCells.GetLength(1) / downsampleFactor, terrainCells.GetLength(0) / downsampleFactor];
      Dirty = true;
    }

    /// <summary>Recomputes the grid when the viewer moved or its radius changed; true when it did.</summary>
    public bool CalcVisibilityIfDirty() {
      if (!Dirty) {
        return false;
      }
      Dirty = false;
      int sizeX = isVisible.GetLength(0);
      int sizeZ = isVisible.GetLength(1);
      float radiusSqr = viewWorldRadius * viewWorldRadius;
      for (int i = 0; i < sizeX; i++) {
        for (int j = 0; j < sizeZ; j++) {
          float x = (-sizeX / 2 + i) * resolution + resolution / 2f;
          float z = (-sizeZ / 2 + j) * resolution + resolution / 2f;
          float dx = x - viewerWorldPosition.x;
          float dz = z - viewerWorldPosition.z;
          isVisible[i, j] = dx * dx + dz * dz <= radiusSqr && HasLineOfSight(i, j, x, z);
        }
      }
      return true;
    }

    private bool HasLineOfSight(int i, int j, float x, float z) {
      Vector3 target = new Vector3(x, HeightAt(i, j), z);
      float distance = Vector2.Distance(new Vector2(viewerWorldPosition.x, viewerWorldPosition.z), new Vector2(x, z));
      int steps = Mathf.FloorToInt(distance / resolution) * STEPS_PER_CELL;
      int sizeX = isVisible.GetLength(0);
      int sizeZ = isVisible.GetLength(1);
      for (int s = 1; s < steps; s++) {
        Vector3 point = Vector3.Lerp(viewerWorldPosition, target, (float)s / steps);
        int ci = Mathf.FloorToInt(point.x / resolution) + sizeX / 2;
        int cj = Mathf.FloorToInt(point.z / resolution) + sizeZ / 2;
        if (ci >= 0 && cj >= 0 && ci < sizeX && cj < sizeZ && HeightAt(ci, cj) > point.y) {
          return false;
        }
      }
      return true;
    }

    /// <summary>Terrain height at the centre terrain cell of fog cell (i, j).</summary>
    private float HeightAt(int i, int j) {
      int tx = Mathf.Min(i * downsample + downsample / 2, terrainCells.GetLength(1) - 1);
      int tz = Mathf.Min(j * downsample + downsample / 2, terrainCells.GetLength(0) - 1);
      MapTerrainDataCell cell = terrainCells[tz, tx];
      return cell != null ? cell.terrainHeight : 0f;
    }
  }
}
