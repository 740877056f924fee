/*
 * Unity component that owns the FogOfWarSystem for one combat. InitializeCombat builds the system,
 * Update advances every viewer once per frame, and ShutdownCombat or OnDestroy resets it and drops
 * it. When SHOW_DEBUG_VIS is set, Draw plots the merged fog states and, optionally, each viewer's
 * layer as short debug rays above the terrain.
 */
using UnityEngine;
using ZENVORIA;
using BattleTech;

namespace FogOfWar {
  public class FogOfWarView : LazySingletonBehavior<FogOfWarView> {

    /// <summary>
    /// Static switches for Draw; while SHOW_DEBUG_VIS is false, Update never draws.
    /// </summary>
    static bool SHOW_DEBUG_VIS = false;
    static bool DRAW_MERGED = true;
    static bool DRAW_LAYERS = false;

    public FogOfWarSystem FowSystem;

    public FogOfWarView() {
      Update();
    }

    protected override void Awake() {
      base.Awake();
      base.SingletonInit(false);
    }

    public void InitializeCombat(CombatGameState combat) {
      FowSystem = new FogOfWarSystem(combat);
    }

    /// <summary>
    /// Clearing the reference keeps Update from driving a system whose lists Reset has nulled.
    /// </summary>
    public void ShutdownCombat() {
      if (FowSystem != null) {
        FowSystem.Reset();
      }
      FowSystem = null;
    }

    protected override void OnDestroy() {
      base.OnDestroy();
      ShutdownCombat();
    }

    public void Update() {
      if (FowSystem != null) {
        FowSystem.UpdateAllViewers();
      }
      if (SHOW_DEBUG_VIS) {
        Draw();
      }
    }

    public void Reset() {
      if (FowSystem != null) {
        FowSystem.Reset();
      }
    }

    /// <summary>
    /// Cycles through eight colors, so layer index 9 reuses green.
    /// </summary>
    private Color colorForIndex(int i) {
      Color[] theColor = {
        Color.red,
        Color.green,
        Color.blue,
        Color.yellow,
        Color.cyan,
        Color.gray,
        Color.magenta,
        Color.white,
      };
      return theColor[i % theColor.Length];
    }

    private void Draw() {
      if (FowSystem == null) { return; }
      if (DRAW_MERGED) {
        bool[,] visArray = FowSystem.mergedVisibility;
        if (visArray != null) {
          Vector3 start = new Vector3();
          int n = visArray.GetLength(0); //sizeX
          int m = visArray.GetLength(1); //sizeZ
          for (int i = 0; i < n; i++) {
            // Inverse of the system's world-to-grid mapping, taken at cell centres. With n = 256,
            // column i = 128 sits at x = FogResolution / 2.
            float x = ((-n / 2 + i) * FowSystem.FogResolution) + (FowSystem.FogResolution / 2f);
            start.x = x;
            for (int j = 0; j < m; j++) {
              float z = ((-m / 2 + j) * FowSystem.FogResolution) + (FowSystem.FogResolution / 2f);
              start.z = z;
              // Needs an active terrain; rays start at its surface height.
              start.y = Terrain.activeTerrain.SampleHeight(start);
              FogOfWarState state = FowSystem.mergedFogOfWar[i, j];
              Color colour = Color.black;
              // These debug colors differ from the texture colors, and only Observed and Revealed
              // cells get rays.
              switch (state) {
                case FogOfWarState.Unknown:
                  colour = Color.black;
                  break;
                case FogOfWarState.Surveyed:
                  colour = Color.white;
                  break;
                case FogOfWarState.Observed:
                  colour = Color.green;
                  break;
                case FogOfWarState.Revealed:
                  colour = Color.yellow;
                  break;
                default:
                  Debug.LogError("illegal fog of war state: " + state);
                  break;
              }
              if (state == FogOfWarState.Observed || state == FogOfWarState.Revealed) {
                Debug.DrawRay(start, Vector3.up, colour);
                Debug.DrawRay(start, Vector3.left, colour);
                Debug.DrawRay(start, Vector3.forward, colour);
              }
            }
          }
        }
      }
      if (DRAW_LAYERS) {
        // Walks layers in FogOfWarLayerByIndex order: unit viewers, then revealatrons.
        for (int layer = 0; layer < FowSystem.ViewerCount; layer++) {
          Color tmpColor = colorForIndex(layer);
          FogOfWarLayer curLayer = FowSystem.FogOfWarLayerByIndex(layer);
          Vector3 start = new Vector3();
          int n = curLayer.isVisible.GetLength(0); //sizeX
          int m = curLayer.isVisible.GetLength(1); //sizeZ
          for (int i = 0; i < n; i++) {
            float x = ((-n / 2 + i) * FowSystem.FogResolution) + (FowSystem.FogResolution / 2f);
            start.x = x;
            for (int j = 0; j < m; j++) {
              float z = ((-m / 2 + j) * FowSystem.FogResolution) + (FowSystem.FogResolution / 2f);
              start.z = z;
              // Each layer is lifted by 4 * (layer + 5) above the terrain, so layer 0 draws at +20
              // and layer 1 at +24, which keeps the layers apart.
              start.y = Terrain.activeTerrain.SampleHeight(start) + (4 * (layer + 5));
              if (curLayer.isVisible[i, j]) {
                Debug.DrawRay(start, Vector3.up, tmpColor);
                Debug.DrawRay(start, Vector3.left, tmpColor);
                Debug.DrawRay(start, Vector3.forward, tmpColor);
              }
            }
          }
        }
      }
    }
  }
}
