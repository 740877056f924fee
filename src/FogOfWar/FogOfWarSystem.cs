/*
 * Tracks which map cells friendly units and revealatrons can see, and turns that into a fog
 * texture for the combat renderer. Each viewer owns a FogOfWarLayer keyed by GUID. Spawn and
 * destroy messages add or drop unit viewers, and EnableRevealatron toggles revealatrons.
 * UpdateViewers moves each layer to its viewer, grows a world-space dirty rectangle around every
 * layer that changed, and ORs all layers inside it into mergedVisibility. pushMergedVisibility
 * then advances each cell's FogOfWarState, writes colors and uploads the texture. Reset nulls all
 * state, so it must be the last call.
 */
using BattleTech;
using System.Collections.Generic;
using UnityEngine;

namespace FogOfWar {

  public class FogOfWarSystem {
    /// <summary>
    /// Each fog cell covers this many terrain cells along each axis, so the fog grid is a quarter
    /// of the terrain grid's width and depth.
    /// </summary>
    private static int FOG_DOWNSAMPLE_FACTOR = 4;
    /// <summary>
    /// Each FogOfWarState gets a distinct color in the texture the renderer reads, and
    /// getTextureColor picks among them.
    /// </summary>
    private static Color32 unknownFogColor = new Color32(255, 0, 0, 255);
    private static Color32 surveyedFogColor = new Color32(0, 255, 0, 255);
    private static Color32 revealedFogColor = new Color32(0, 0, 255, 255);
    private static Color32 observedFogColor = new Color32(0, 0, 0, 255);
    public CombatGameState Combat;

    private int visArraySizeX;
    private int visArraySizeZ;

    /// <summary>
    /// True where at least one layer saw the cell in the last merge, indexed [x, z] on the fog
    /// grid.
    /// </summary>
    internal bool[,] mergedVisibility;

    private UnityEngine.Texture2D displayTexture;
    private Color32[] colorBuffer;
    /// <summary>
    /// Persistent per-cell state. Unlike mergedVisibility it keeps history, so a cell that was seen
    /// once stays Revealed after sight is lost.
    /// </summary>
    internal FogOfWarState[,] mergedFogOfWar;

    /// <summary>
    /// Holds one layer per unit viewer and per revealatron. Entries are added and removed together
    /// with the matching list entry.
    /// </summary>
    private Dictionary<string, FogOfWarLayer> guidToLayerMap;
    private List<AbstractActor> viewers;
    private List<FogOfWarRevealatron> revealatrons;

    /// <summary>
    /// Set at construction and whenever a viewer is removed, so the next UpdateViewers remerges the
    /// whole map instead of a dirty rectangle.
    /// </summary>
    private bool systemDirty;

    private HostilityMatrix HostilityMatrix { get { return Combat.HostilityMatrix; } }

    /// <summary>
    /// Unit viewers come first, then revealatrons; FogOfWarLayerByIndex uses the same ordering.
    /// </summary>
    internal int ViewerCount { get { return viewers.Count + revealatrons.Count; } }

    /// <summary>
    /// Indexes across both lists. With 3 viewers and 2 revealatrons, i = 4 gives revealatrons[1]
    /// and i = 5 returns null.
    /// </summary>
    internal FogOfWarLayer FogOfWarLayerByIndex(int i) {
      if (i < viewers.Count) {
        AbstractActor unit = viewers[i];
        return guidToLayerMap[unit.GUID];
      }
      i -= viewers.Count;
      if (i < revealatrons.Count) {
        FogOfWarRevealatron revealatron = revealatrons[i];
        return guidToLayerMap[revealatron.GUID];
      }
      return null;
    }

    /// <summary>
    /// World size of one fog cell: the terrain cell size times the downsample factor.
    /// </summary>
    public float FogResolution { get { return MapMetaDataExporter.cellSize * FOG_DOWNSAMPLE_FACTOR; } }

    public FogOfWarSystem(CombatGameState combat) {
      this.Combat = combat;
      this.viewers = new List<AbstractActor>();
      this.revealatrons = new List<FogOfWarRevealatron>();
      this.guidToLayerMap = new Dictionary<string, FogOfWarLayer>();
      // Unit viewers come from these subscriptions plus a scan of units already registered.
      // ProcessAllExistingUnits only builds layers, so it can run before the grid arrays exist.
      combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(OnUnitSpawn));
      combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(OnUnitDestroyed));
      ProcessAllExistingUnits();

      // Dimension 1 of the terrain cells is X and dimension 0 is Z. Integer division drops any
      // leftover terrain cells at the edge.
      visArraySizeX = combat.MapMetaData.mapTerrainDataCells.GetLength(1) / FOG_DOWNSAMPLE_FACTOR;
      visArraySizeZ = combat.MapMetaData.mapTerrainDataCells.GetLength(0) / FOG_DOWNSAMPLE_FACTOR;
      // RGBA32 without mipmaps, sized to the fog grid and handed to the renderer, so
      // pushMergedVisibility can overwrite it in place.
      displayTexture = new UnityEngine.Texture2D(visArraySizeX, visArraySizeZ, UnityEngine.TextureFormat.RGBA32, false);
      Combat.FogOfWarRenderer.fogOfWarTexture = displayTexture;
      colorBuffer = new Color32[visArraySizeX * visArraySizeZ];
      mergedFogOfWar = new FogOfWarState[visArraySizeX, visArraySizeZ];
      mergedVisibility = new bool[visArraySizeX, visArraySizeZ];
      // Forces the first UpdateViewers to merge the full map.
      systemDirty = true;
    }

    /// <summary>
    /// Rescans the item registry for units. Revealatrons are left in place, and AddViewer
    /// overwrites the layer of each re-added unit.
    /// </summary>
    public void Rebuild() {
      this.viewers.Clear();
      ProcessAllExistingUnits();
    }

    private void ProcessAllExistingUnits() {
      var units = Combat.ItemRegistry.GetObjectsOfType(TaggedObjectType.Unit);
      for (int i = 0; i < units.Count; i++) {
        var actor = units[i] as AbstractActor;
        if (actor != null) {
          processUnit(actor);
        }
      }
    }

    /// <summary>
    /// Looks the spawned GUID up in the item registry; GUIDs that do not resolve to an
    /// AbstractActor are ignored.
    /// </summary>
    public void OnUnitSpawn(MessageCenterMessage message) {
      var spawnMessage = message as UnitSpawnedMessage;
      var guid = spawnMessage.affectedObjectGuid;
      ITaggedItem item = Combat.ItemRegistry.GetItemByGUID(guid);
      if (item != null) {
        AbstractActor actor = item as AbstractActor;
        if (actor != null) {
          processUnit(actor);
        }
      }
    }

    /// <summary>
    /// Resolves the destroyed GUID the same way. If the registry no longer returns the actor, no
    /// viewer is removed here.
    /// </summary>
    public void OnUnitDestroyed(MessageCenterMessage message) {
      var spawnMessage = message as ActorDestroyedMessage;
      var guid = spawnMessage.DestroyedGuid;
      ITaggedItem item = Combat.ItemRegistry.GetItemByGUID(guid);
      if (item != null) {
        AbstractActor actor = item as AbstractActor;
        if (actor != null) {
          RemoveViewer(actor);
        }
      }
    }

    /// <summary>
    /// Friendly living units become viewers, dead units of any team are dropped, and living hostile
    /// units are ignored.
    /// </summary>
    private void processUnit(AbstractActor unit) {
      if (HostilityMatrix.IsLocalPlayerFriendly(unit.team) && !unit.IsDead) {
        AddViewer(unit);
      } else if (unit.IsDead) {
        RemoveViewer(unit);
      }
    }

    /// <summary>
    /// Duplicate adds are ignored. The starting position is the unit's raw position; UpdateViewers
    /// later raises it to the highest LOS source.
    /// </summary>
    public void AddViewer(AbstractActor unit) {
      if (!viewers.Contains(unit)) {
        this.viewers.Add(unit);
        var newLayer = new FogOfWarLayer(Combat, FOG_DOWNSAMPLE_FACTOR, Combat.LOS.GetSpotterRange(unit));
        newLayer.ViewerWorldPosition = unit.CurrentPosition;
        this.guidToLayerMap[unit.GUID] = newLayer;
        // Dirty starts set. UpdateViewers uses the result of CalcVisibilityIfDirty to decide
        // whether this layer's area is remerged.
        newLayer.Dirty = true;
      }
    }

    public void RemoveViewer(AbstractActor unit) {
      if (viewers.Contains(unit)) {
        this.viewers.Remove(unit);
        this.guidToLayerMap.Remove(unit.GUID);
        // The removed viewer may have been the only one seeing cells anywhere in its range, so the
        // whole map is marked for remerge rather than a rectangle.
        invalidateAll();
      }
    }

    private void invalidateAll() {
      systemDirty = true;
    }

    /// <summary>
    /// Works like AddViewer, but the range is the revealatron's fixed radius and the position is
    /// its transform.
    /// </summary>
    public void AddRevealatronViewer(FogOfWarRevealatron revealatron) {
      if (!this.revealatrons.Contains(revealatron)) {
        this.revealatrons.Add(revealatron);
        var newLayer = new FogOfWarLayer(Combat, FOG_DOWNSAMPLE_FACTOR, revealatron.radiusMeters);
        newLayer.ViewerWorldPosition = revealatron.gameObject.transform.position;
        this.guidToLayerMap[revealatron.GUID] = newLayer;
        newLayer.Dirty = true;
      }
    }

    public void RemoveRevealatronViewer(FogOfWarRevealatron revealatron) {
      if (this.revealatrons.Contains(revealatron)) {
        this.revealatrons.Remove(revealatron);
        this.guidToLayerMap.Remove(revealatron.GUID);
        invalidateAll();
      }
    }

    /// <summary>
    /// Wraps one unit in a list. Passing null revealatrons skips that loop in UpdateViewers.
    /// </summary>
    public void UpdateViewer(AbstractActor unit) {
      var units = new List<AbstractActor>();
      units.Add(unit);
      UpdateViewers(units, null);
    }

    public void UpdateViewers(List<AbstractActor> units, List<FogOfWarRevealatron> revealatrons) {
      bool dirty = false;
      // Starts inverted (min at +infinity, max at -infinity), so the first circle added sets the
      // bounds exactly.
      Rect dirtyRect = Rect.MinMaxRect(float.PositiveInfinity, float.PositiveInfinity, float.NegativeInfinity, float.NegativeInfinity);
      // A pending full invalidation covers the map with a huge rectangle that mergeLayers clamps
      // to the grid. Layer positions are not updated in that call.
      if (systemDirty) {
        dirty = true;
        dirtyRect = Rect.MinMaxRect(-100000000, -100000000, 100000000, 100000000);
        systemDirty = false;
      } else {
        // if any of the given units are dirty, mark us as needing recalculation
        for (int i = 0; i < units.Count; i++) {
          var unit = units[i];
          if (guidToLayerMap.ContainsKey(unit.GUID)) {
            var layer = guidToLayerMap[unit.GUID];
            // Viewer height is the tallest LOS source on the chassis; other actor types fall back
            // to a one-element array.
            FakeVector3[] los_sources;
            var mech = unit as Mech;
            var vehicle = unit as Vehicle;
            var turret = unit as Turret;
            if (unit is Mech) {
              los_sources = mech.MechDef.Chassis.LOSSourcePositions;
            } else if (unit is Vehicle) {
              los_sources = vehicle.VehicleDef.Chassis.LOSSourcePositions;
            } else if (unit is Turret) {
              los_sources = turret.TurretDef.Chassis.LOSSourcePositions;
            } else {
              los_sources = new FakeVector3[1];
            }
            float maxY = los_sources[0].y;
            for (int j = 1; j < los_sources.Length; j++) {
              maxY = Mathf.Max(maxY, los_sources[j].y);
            }
            var oldViewerPos = layer.ViewerWorldPosition;
            // Eye point is the ground position raised by that height. For example, a unit at y 10
            // whose highest source is at 8 sees from y 18.
            var newViewerPos = unit.CurrentPosition + new Vector3(0, maxY, 0);
            var oldRadius = layer.ViewWorldRadius;
            var newRadius = Combat.LOS.GetSpotterRange(unit);
            layer.ViewerWorldPosition = newViewerPos;
            layer.ViewWorldRadius = newRadius;
            // Both the old and the new view circle are added, each padded by one fog cell. Cells
            // under the old circle may lose sight and cells under the new one may gain it.
            if (layer.CalcVisibilityIfDirty()) {
              dirtyRect = intersectDirtyRectWithCircle(dirtyRect, oldViewerPos, oldRadius + FogResolution);
              dirtyRect = intersectDirtyRectWithCircle(dirtyRect, newViewerPos, newRadius + FogResolution);
              dirty = true;
            }
          }
        }
        // This is the parameter, not the field; UpdateViewer passes null here.
        if (revealatrons != null) {
          for (int i = 0; i < revealatrons.Count; i++) {
            var revealatron = revealatrons[i];
            if (guidToLayerMap.ContainsKey(revealatron.GUID)) {
              var layer = guidToLayerMap[revealatron.GUID];
              var newViewerPos = revealatron.gameObject.transform.position;
              var oldViewerPos = layer.ViewerWorldPosition;
              var oldRadius = layer.ViewWorldRadius;
              var newRadius = revealatron.radiusMeters;
              layer.ViewerWorldPosition = newViewerPos;
              layer.ViewWorldRadius = newRadius;
              if (layer.CalcVisibilityIfDirty()) {
                dirtyRect = intersectDirtyRectWithCircle(dirtyRect, oldViewerPos, oldRadius + FogResolution);
                dirtyRect = intersectDirtyRectWithCircle(dirtyRect, newViewerPos, newRadius + FogResolution);
                dirty = true;
              }
            }
          }
        }
      }
      if (dirty) {
        mergeLayers(dirtyRect);
      }
    }
    /// <summary>
    /// Returns the smallest rectangle holding both oldRect and the square that bounds the circle;
    /// the Rect's y holds world z. An empty rectangle plus a circle at x 10, z 20 with radius 5
    /// gives x 5..15 and z 15..25.
    /// </summary>
    private Rect intersectDirtyRectWithCircle(Rect oldRect, Vector3 position, float radius) {
      return Rect.MinMaxRect(Mathf.Min(oldRect.xMin, position.x - radius), Mathf.Min(oldRect.yMin, position.z - radius), Mathf.Max(oldRect.xMax, position.x + radius), Mathf.Max(oldRect.yMax, position.z + radius));
    }

    /// <summary>
    /// FogOfWarView.Update calls this once per frame.
    /// </summary>
    public void UpdateAllViewers() {
      UpdateViewers(viewers, revealatrons);
    }

    /// <summary>
    /// Afterwards every list and array is null, so the instance has to be discarded. The fresh
    /// delegates match the subscribed ones because delegates compare by target and method.
    /// </summary>
    public void Reset() {
      if (Combat != null) {
        Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(OnUnitSpawn));
        Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(OnUnitDestroyed));
      }
      this.Combat = null;
      this.viewers = null;
      this.revealatrons = null;
      this.guidToLayerMap = null;
      this.displayTexture = null;
      this.colorBuffer = null;
      this.mergedFogOfWar = null;
      this.mergedVisibility = null;
    }

    /// <summary>
    /// Sets every cell's state and color to one value and uploads the whole texture.
    /// mergedVisibility is untouched, so the next merge recomputes states only inside its dirty
    /// rectangle.
    /// </summary>
    public void WipeToValue(FogOfWarState fowState) {
      Color32 color = getTextureColor(fowState);
      for (int i = 0; i < visArraySizeX; i++) {
        for (int j = 0; j < visArraySizeZ; j++) {
          colorBuffer[i + j * visArraySizeX] = color;
          mergedFogOfWar[i, j] = fowState;
        }
      }
      displayTexture.SetPixels32(colorBuffer);
      displayTexture.Apply();
    }

    private void mergeLayers(Rect dirtyRect) {
      // World coordinates map to grid indices as floor(world / FogResolution) + size / 2, which
      // puts the world origin at the grid centre. With FogResolution 8 and 256 columns, x = -20
      // gives floor(-2.5) + 128 = 125.
      var minX = Mathf.FloorToInt(dirtyRect.xMin / FogResolution) + visArraySizeX / 2;
      var minZ = Mathf.FloorToInt(dirtyRect.yMin / FogResolution) + visArraySizeZ / 2;
      var maxX = Mathf.CeilToInt(dirtyRect.xMax / FogResolution) + visArraySizeX / 2;
      var maxZ = Mathf.CeilToInt(dirtyRect.yMax / FogResolution) + visArraySizeZ / 2;
      // Bounds are clamped to the grid and max is inclusive. The rectangle is cleared first so
      // that cells no layer sees end up false.
      for (int i = System.Math.Max(0, minX); i < System.Math.Min(visArraySizeX, maxX + 1); i++) {
        for (int j = System.Math.Max(0, minZ); j < System.Math.Min(visArraySizeZ, maxZ + 1); j++) {
          mergedVisibility[i, j] = false;
        }
      }
      // Each unit viewer must have a layer in the map. AddViewer and RemoveViewer keep the list
      // and the map in step.
      for (int layer = 0; layer < viewers.Count; layer++) {
        AbstractActor viewer = viewers[layer];
        FogOfWarLayer fowLayer = guidToLayerMap[viewer.GUID];
        for (int i = System.Math.Max(0, minX); i < System.Math.Min(visArraySizeX, maxX + 1); i++) {
          for (int j = System.Math.Max(0, minZ); j < System.Math.Min(visArraySizeZ, maxZ + 1); j++) {
            mergedVisibility[i, j] |= fowLayer.isVisible[i, j];
          }
        }
      }
      // Revealatron layers are checked before use, then ORed in the same way.
      for (int i = 0; i < revealatrons.Count; i++) {
        FogOfWarRevealatron revealatron = revealatrons[i];
        if (guidToLayerMap.ContainsKey(revealatron.GUID)) {
          var fowLayer = guidToLayerMap[revealatron.GUID];
          for (int x = System.Math.Max(0, minX); x < System.Math.Min(visArraySizeX, maxX + 1); x++) {
            for (int z = System.Math.Max(0, minZ); z < System.Math.Min(visArraySizeZ, maxZ + 1); z++) {
              mergedVisibility[x, z] |= fowLayer.isVisible[x, z];
            }
          }
        }
      }
      pushMergedVisibility(dirtyRect);
    }

    private void pushMergedVisibility(Rect dirtyRect) {
      // Recomputes the same index bounds as mergeLayers from the same rectangle.
      var minX = Mathf.FloorToInt(dirtyRect.xMin / FogResolution) + visArraySizeX / 2;
      var minZ = Mathf.FloorToInt(dirtyRect.yMin / FogResolution) + visArraySizeZ / 2;
      var maxX = Mathf.CeilToInt(dirtyRect.xMax / FogResolution) + visArraySizeX / 2;
      var maxZ = Mathf.CeilToInt(dirtyRect.yMax / FogResolution) + visArraySizeZ / 2;
      for (int x_i = System.Math.Max(0, minX); x_i < System.Math.Min(visArraySizeX, maxX + 1); x_i++) {
        for (int z_i = System.Math.Max(0, minZ); z_i < System.Math.Min(visArraySizeZ, maxZ + 1); z_i++) {
          bool visible = mergedVisibility[x_i, z_i];
          FogOfWarState currentState = mergedFogOfWar[x_i, z_i];
          // Visible cells become Observed, and Observed cells that lost sight drop to Revealed.
          // Unknown, Surveyed and Revealed cells that are not visible keep their state, so nothing
          // here returns a cell to Unknown.
          if (visible) {
            currentState = FogOfWarState.Observed;
          } else if (currentState == FogOfWarState.Observed) {
            currentState = FogOfWarState.Revealed;
          }
          mergedFogOfWar[x_i, z_i] = currentState;
          // Row-major with x varying fastest, matching the pixel order SetPixels32 expects for a
          // texture visArraySizeX wide.
          int arrayIndex = x_i + z_i * visArraySizeX;
          colorBuffer[arrayIndex] = getTextureColor(currentState);
        }
      }
      // The whole buffer is uploaded; cells outside the rectangle keep the colors colorBuffer
      // already held.
      displayTexture.SetPixels32(colorBuffer);
      displayTexture.Apply();
      Combat.FogOfWarRenderer.SetFOWTexture(displayTexture);
    }

    /// <summary>
    /// Unrecognized states are logged and drawn as Observed.
    /// </summary>
    private Color32 getTextureColor(FogOfWarState fowVal) {
      Color32 color;
      switch (fowVal) {
        case FogOfWarState.Unknown:
          color = unknownFogColor;
          break;
        case FogOfWarState.Surveyed:
          color = surveyedFogColor;
          break;
        case FogOfWarState.Observed:
          color = observedFogColor;
          break;
        case FogOfWarState.Revealed:
          color = revealedFogColor;
          break;
        default:
          Debug.LogError("unrecognized fog of war state: " + fowVal);
          color = observedFogColor;
          break;
      }
      return color;
    }
    /// <summary>
    /// Repeated enable or disable calls are ignored by the Contains checks in the add and remove
    /// methods.
    /// </summary>
    public void EnableRevealatron(FogOfWarRevealatron revealatron, bool enable) {
      if (enable) {
        AddRevealatronViewer(revealatron);
      } else {
        RemoveRevealatronViewer(revealatron);
      }
    }
  }

}
