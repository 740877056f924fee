using BattleTech.Rendering; // For GameRepresentation
using ZENVORIA.Math; // For NvMath
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech {
  /// <summary>
  /// Sight, sensor and line-of-fire queries over one combat state. In multiplayer, building miss
  /// adjustment, LRM drop-in and stray-shot redirection are skipped.
  /// </summary>
  public class LineOfSight {
    private readonly CombatGameState Combat;
    private readonly bool IsMultiplayer;

    public LineOfSight(CombatGameState combat, bool isMultiplayer) {
      this.Combat = combat;
      this.IsMultiplayer = isMultiplayer;
    }

    // This function is called very frequently, e.g. when a weapon arc preview is drawn
    // Keep memory allocations to a minimum in here!
    public bool HasLineOfFire(Vector3 begin, Vector3 end, string targetedBuildingGuid, float maxDistance, out Vector3 collisionWorldPos) {
      // Past maxDistance nothing is traced, and the collision is reported at begin.
      if (Vector3.Distance(begin, end) > maxDistance) {
        collisionWorldPos = begin;
        return false;
      }

      Point mapBegin = new Point(Combat.MapMetaData.GetXIndex(begin.x), Combat.MapMetaData.GetZIndex(begin.z));
      Point mapEnd = new Point(Combat.MapMetaData.GetXIndex(end.x), Combat.MapMetaData.GetZIndex(end.z));

      Point collisionMapPos;
      // The test also passes when the line reaches the targeted building's cell.
      bool win = this.bresenhamHeightTest(mapBegin, begin.y, mapEnd, end.y, targetedBuildingGuid, out collisionMapPos);
      if (win) {
        collisionWorldPos = end;
        return win;
      }

      collisionWorldPos = Combat.MapMetaData.getWorldPos(collisionMapPos);
      // map back to project onto source->target line
      float xRatio = (collisionWorldPos.x - begin.x) / (end.x - begin.x);
      float zRatio = (collisionWorldPos.z - begin.z) / (end.z - begin.z);
      float ratio = (xRatio + zRatio) * 0.5f;
      float deltaY = end.y - begin.y;
      collisionWorldPos.y = begin.y + (deltaY * ratio);
      return win;

    }
    public LineOfFireLevel GetLineOfFire(AbstractActor source, ICombatant target, out Vector3 collisionWorldPos) {
      return GetLineOfFire(source, source.CurrentPosition, target, target.CurrentPosition, target.CurrentRotation, out collisionWorldPos);
    }

    public LineOfFireLevel GetLineOfFire(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, out Vector3 collisionWorldPos) {
      // Goes through the combat's cache. GetLineOfFireUncached does the actual tracing.
      return Combat.LOFCache.GetLineOfFire(source, sourcePosition, target, targetPosition, targetRotation, out collisionWorldPos);
    }

    public LineOfFireLevel GetLineOfFireUncached(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, out Vector3 collisionWorldPos) {
      // Keep memory allocations to a minimum in here!

      Vector3 vector = targetPosition - sourcePosition;
      vector.y = 0f;
      Quaternion rotation = Quaternion.LookRotation(vector);
      Vector3[] lOSSourcePositions = source.GetLOSSourcePositions(sourcePosition, rotation);
      Vector3[] lOSTargetPositions = target.GetLOSTargetPositions(targetPosition, targetRotation);
      // The source and an actor target cannot block themselves. A non-actor target is matched by
      // GUID instead, so the terrain test stops at that building.
      List<AbstractActor> list = new List<AbstractActor>(this.Combat.AllActors);
      list.Remove(source);
      AbstractActor targetActor = target as AbstractActor;
      string targetGuid = null;
      if (targetActor != null) {
        list.Remove(targetActor);
      } else {
        targetGuid = target.GUID;
      }
      LineSegment lineSegment = new LineSegment(sourcePosition, targetPosition);
      // Backward removal keeps indices valid. What survives stays sorted nearest first, so the
      // nearest blocker is checked first. Dropped are the dead, anything farther than the target,
      // and anything more than 5 radii off the line.
      list.Sort((AbstractActor x, AbstractActor y) => Vector3.SqrMagnitude(x.CurrentPosition - sourcePosition).CompareTo(Vector3.SqrMagnitude(y.CurrentPosition - sourcePosition)));
      float magnitude = Vector3.SqrMagnitude(sourcePosition - targetPosition);
      for (int i = list.Count - 1; i >= 0; i--) {
        if (list[i].IsDead || Vector3.SqrMagnitude(list[i].CurrentPosition - sourcePosition) > magnitude || lineSegment.DistToPoint(list[i].CurrentPosition) > list[i].Radius * 5f) {
          list.RemoveAt(i);
        }
      }
      // num counts clear rays, num2 counts all pairs, num3 counts rays blocked only by actors, and
      // num4 is the nearest collision distance so far.
      float num = 0f;
      float num2 = 0f;
      float num3 = 0f;
      collisionWorldPos = targetPosition;
      float num4 = 999999.9f;
      Weapon longestRangeWeapon = source.GetLongestRangeWeapon(false, false);
      float val = (longestRangeWeapon != null) ? longestRangeWeapon.MaxRange : 0f;
      float adjustedSpotterRange = this.Combat.LOS.GetAdjustedSpotterRange(source, targetActor);
      val = Mathf.Max(val, adjustedSpotterRange);
      // Squared so it compares with SqrMagnitude without a square root.
      float num5 = Mathf.Pow(val, 2f);

      for (int j = 0; j < lOSSourcePositions.Length; j++) {
        for (int k = 0; k < lOSTargetPositions.Length; k++) {
          num2 += 1f;
          if (Vector3.SqrMagnitude(lOSSourcePositions[j] - lOSTargetPositions[k]) <= num5) {
            lineSegment = new LineSegment(lOSSourcePositions[j], lOSTargetPositions[k]);
            bool flag = false;
            // Units are treated as blockers only when the target is an actor.
            if (targetGuid == null) {
              for (int l = 0; l < list.Count; l++) {
                if (lineSegment.DistToPoint(list[l].CurrentPosition) < list[l].Radius) {
                  Vector3 vector2 = NvMath.NearestPointStrict(lOSSourcePositions[j], lOSTargetPositions[k], list[l].CurrentPosition);
                  float num6 = Vector3.Distance(vector2, list[l].CurrentPosition);
                  // A unit blocks when the ray passes within its radius and below its highest
                  // sight point.
                  if (num6< list[l].HighestLOSPosition.y) {
                    flag = true;
                    num3 += 1f;
                    if (num6<num4) {
                      num4 = num6;
                      collisionWorldPos = vector2;
                    }
                    break;
                  }
                }
              }
            }

            Vector3 vector3;
            if (this.HasLineOfFire(lOSSourcePositions[j], lOSTargetPositions[k], targetGuid, val, out vector3)) {
              num += 1f;
              if (targetGuid != null) {
                break;
              }
            } else {
              // A ray stopped by terrain already counts as not clear, so its actor hit is taken
              // back out to avoid counting it twice.
              if (flag) {
                num3 -= 1f;
              }
              float num7 = Vector3.Distance(vector3, sourcePosition);
              if (num7<num4) {
                num4 = num7;
                collisionWorldPos = vector3;
              }
            }
          }
        }
        // For a building one clear ray is enough.
        if (targetGuid != null && num>0.5f) {
          break;
        }
      }
      // For actor targets this is the fraction of all source/target pairs that are clear, with
      // pairs beyond range counted as not clear. For building targets it is a count that the early
      // breaks keep at 0 or 1.
      float num8 = (targetGuid == null) ? (num / num2) : num;
      // Actor blocking lowers the clear ratio but never pushes it below MinRatioFromActors. E.g. 8
      // of 9 rays clear (0.889), 3 actor-blocked (0.333), min 0.2: the cap is 0.689, so 0.333 is
      // subtracted, leaving 0.556. Building targets have no actor-blocked rays, so nothing is
      // subtracted.
      float minRatioFromActors = this.Combat.Constants.Visibility.MinRatioFromActors;
      float num9 = num8 - minRatioFromActors;
      float num10 = Mathf.Min(num3 / num2, num9);
      if (num10> 0.001f) {
        num8-= num10;
      }
      if (num8>= Combat.Constants.Visibility.RatioFullVis) {
        return LineOfFireLevel.LOFClear;
      }
      if (num8 >= Combat.Constants.Visibility.RatioObstructedVis) {
        return LineOfFireLevel.LOFObstructed;
      }
      return LineOfFireLevel.LOFBlocked;
    }


    public bool HasLineOfSight(Vector3 begin, Vector3 end, float maxDistance, string targetGuid) {
      Point mapBegin = new Point(Combat.MapMetaData.GetXIndex(begin.x), Combat.MapMetaData.GetZIndex(begin.z));
      Point mapEnd = new Point(Combat.MapMetaData.GetXIndex(end.x), Combat.MapMetaData.GetZIndex(end.z));
      Vector3 unitDelta = (end - begin).normalized;

      // Sight holds while the weighted cost fits in maxDistance. Same-cell endpoints cost 0.
      return this.bresenhamVisionTest(mapBegin, begin.y, mapEnd, end.y, unitDelta, targetGuid) <= maxDistance;
    }

    /// <summary>
    /// Eye to eye for actors. A non-actor target uses its position unchanged.
    /// </summary>
    public bool HasLineOfSightHeadToHead(AbstractActor unit, Vector3 unitPosition, ICombatant target, Vector3 targetPosition, float maxDistance) {
      Vector3 begin = unitPosition + unit.HighestLOSPosition;
      Vector3 end = targetPosition;
      AbstractActor targetActor = target as AbstractActor;
      if (targetActor != null) {
        end += targetActor.HighestLOSPosition;
      }

      if ((end - begin).magnitude > maxDistance) {
        return false;
      }

      return this.HasLineOfSight(begin, end, maxDistance, target.GUID);
    }

    public VisibilityLevel GetVisibilityToTarget(AbstractActor source, ICombatant livingTarget) {
      return GetVisibilityToTargetWithPositionsAndRotations(source, source.CurrentPosition, livingTarget);
    }
    public VisibilityLevel GetVisibilityToTargetWithPositionsAndRotations(AbstractActor source, Vector3 sourcePosition, ICombatant target) {
      return GetVisibilityToTargetWithPositionsAndRotations(source, sourcePosition, target, target.CurrentPosition, target.CurrentRotation);
    }

    /// <summary>
    /// The reach is the larger of sensor and spotter range. Inside spotter range, one unblocked
    /// sight pair gives full visibility. Otherwise a pilot's tactics or probe decide the level, and
    /// the target's shadowing and ghost state adjust it afterward.
    /// </summary>
    public VisibilityLevel GetVisibilityToTargetWithPositionsAndRotations(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation) {
      AbstractActor targetActor = target as AbstractActor;
      float adjustedSpotterRange = GetAdjustedSpotterRange(source, targetActor);
      float num = GetAdjustedSensorRange(source, targetActor);
      if (num < adjustedSpotterRange) {
        num = adjustedSpotterRange;
      }
      float num2 = Vector3.Distance(sourcePosition, targetPosition);
      if (num2 > num) {
        return VisibilityLevel.None;
      }
      Vector3 vector = targetPosition - sourcePosition;
      vector.y = 0f;
      Quaternion rotation = Quaternion.LookRotation(vector);
      int num3 = 0;
      if (num2 < adjustedSpotterRange) {
        Vector3[] lOSSourcePositions = source.GetLOSSourcePositions(sourcePosition, rotation);
        Vector3[] lOSTargetPositions = target.GetLOSTargetPositions(targetPosition, targetRotation);
        for (int i = 0; i < lOSSourcePositions.Length; i++) {
          for (int j = 0; j < lOSTargetPositions.Length; j++) {
            if (HasLineOfSight(lOSSourcePositions[i], lOSTargetPositions[j], adjustedSpotterRange, target.GUID)) {
              num3 = (int)VisibilityLevel.LOSFull;
              break;
            }
          }
          if (num3 != 0) {
            break;
          }
        }
      }
      if (num3 == 0 && source.IsPilotable) {
        int tactics = source.GetPilot().Tactics;
        bool hasActiveProbe = source.HasActiveProbe;
        num3 = (int)GetVisibilityLevelForTactics(tactics, hasActiveProbe);   //  MOD
      }
      if (targetActor != null && num3 != (int)VisibilityLevel.LOSFull) {
        // A sensor lock overrides both shadowing and ghosting.
        if(targetActor.IsSensorLocked) {
          num3 = (int)VisibilityLevel.Blip4Maximum;
        } else {
          num3 += targetActor.CurrentShadowingResult;
          if (num3 > (int)VisibilityLevel.Blip4Maximum) {
            num3 = (int)VisibilityLevel.Blip4Maximum;
          } else if (num3 < 0) {
            num3 = 0;
          }
          // This downgrade comes after clamping. Blip3ActiveProbe is not below itself, so the
          // hiding rule after this never removes a downgraded target.
          if (num3 == (int)VisibilityLevel.Blip4Maximum && targetActor.IsGhosted) {
            num3 = (int)VisibilityLevel.Blip3ActiveProbe;
          }
          if (num3 < (int)VisibilityLevel.Blip3ActiveProbe && Combat.Constants.Visibility.GhostStateHidesBlips && targetActor.IsGhosted) {
            num3 = (int)VisibilityLevel.None;
          }
        }
      }
      return (VisibilityLevel)num3;
    }

    /// <summary>
    /// 7 or more, or an active probe, gives full detail. 4 to 6 gives Blip1Type. Lower gives
    /// Blip0Minimum.
    /// </summary>
    public VisibilityLevel GetVisibilityLevelForTactics(int tacticsSkill, bool hasActiveProbe) {
      //  MOD get active probe visibility
      if (tacticsSkill >= 7 || hasActiveProbe) {
        return VisibilityLevel.Blip4Maximum;
      }
      if (tacticsSkill >= 4) {
        return VisibilityLevel.Blip1Type;
      }
      return VisibilityLevel.Blip0Minimum;
    }
    /// <summary>
    /// Shutdown is checked before prone. Either one skips multipliers, absolutes and tactics.
    /// </summary>
    public float GetSpotterRange(AbstractActor source) {
      float num = Combat.Constants.Visibility.BaseSpotterDistance;
      if (source.IsShutDown) {
        return num * Combat.Constants.Visibility.ShutdownSpottingDistanceMultiplier;
      }
      if (source.IsProne) {
        return num * Combat.Constants.Visibility.ProneSpottingDistanceMultiplier;
      }
      float allSpotterMultipliers = GetAllSpotterMultipliers(source);
      float allSpotterAbsolutes = GetAllSpotterAbsolutes(source);
      return num * allSpotterMultipliers + allSpotterAbsolutes;
    }

    public float GetAllSpotterMultipliers(AbstractActor source) {
      if (source == null) {
        return 1f;
      }
      float num = 0f;
      float spotterDistanceMultiplier = source.SpotterDistanceMultiplier;
      // MOD
      float num2 = 0f;
      return num + spotterDistanceMultiplier + num2;
    }

    public float GetAllSpotterAbsolutes(AbstractActor source) {
      if (source == null) {
        return 0f;
      }
      float num = 0f;
      // Tactics add a flat distance. A missing pilot adds nothing.
      if (source.IsPilotable) {
        Pilot pilot = source.GetPilot();
        if (pilot != null) {
          num = pilot.Tactics * Combat.Constants.Visibility.SpotterTacticsMultiplier;
        }
      }
      float spotterDistanceAbsolute = source.SpotterDistanceAbsolute;
      float num2 = 0f;
      return num + spotterDistanceAbsolute + num2;
    }

    public float GetTargetVisibility(AbstractActor target) {
      if (target == null) {
        return 1f;
      }
      float allTargetVisibilityMultipliers = this.GetAllTargetVisibilityMultipliers(target);
      float allTargetVisibilityAbsolutes = this.GetAllTargetVisibilityAbsolutes(target);
      return 1f * allTargetVisibilityMultipliers + allTargetVisibilityAbsolutes;
    }

    public float GetAllTargetVisibilityMultipliers(AbstractActor target) {
      if (target == null) {
        return 1f;
      }
      float num = 0f;
      // The shutdown modifier is added to the unit's multiplier, not multiplied with it.
      float num2 = target.IsShutDown ? Combat.Constants.Visibility.ShutDownVisibilityModifier : 0f;
      float spottingVisibilityMultiplier = target.SpottingVisibilityMultiplier;
      float num3 = 0f;
      return num + num2 + spottingVisibilityMultiplier + num3;
    }

    public float GetAllTargetVisibilityAbsolutes(AbstractActor target) {
      if (target == null) {
        return 0f;
      }
      // MOD
      float num = 0f ;
      float spottingVisibilityAbsolute = target.SpottingVisibilityAbsolute;
      float num2 = 0f;
      return num + spottingVisibilityAbsolute + num2;
    }
    public float GetAdjustedSpotterRange(AbstractActor source, ICombatant target = null) {
      float spotterRange = GetSpotterRange(source);
      float num2 = 1f;
      AbstractActor targetUnit = target as AbstractActor;
      if (targetUnit != null) {
        num2 = GetTargetVisibility(targetUnit);
      }

      return spotterRange * num2;
    }

    public float GetSensorRange(AbstractActor source) {
      float num = Combat.Constants.Visibility.BaseSensorDistance;
      float allSensorRangeMultipliers = GetAllSensorRangeMultipliers(source);
      float allSensorRangeAbsolutes = GetAllSensorRangeAbsolutes(source);
      return num * allSensorRangeMultipliers + allSensorRangeAbsolutes;
    }

    public float GetAllSensorRangeMultipliers(AbstractActor source) {
      if (source == null) {
        return 1f;
      }
      float num = source.SensorDistanceMultiplier;
      DesignMaskDef occupiedDesignMask = source.occupiedDesignMask;
      if (occupiedDesignMask != null) {
        num *= occupiedDesignMask.sensorRangeMultiplier;
      }
      return num;
    }

    public float GetAllSensorRangeAbsolutes(AbstractActor source) {
      if (source == null) {
        return 0f;
      }
      return source.SensorDistanceAbsolute;
    }

    public float GetTargetSignature(AbstractActor target) {
      if (target == null) {
        return 1f;
      }
      // Floored at 0.01 so stacked negative modifiers cannot zero or invert the sensor range. E.g.
      // modifier -0.5 and mask 0.5 give 0.25.
      float num = 1f + GetAllTargetSignatureModifiers(target);
      DesignMaskDef occupiedDesignMask = target.occupiedDesignMask;
      if (occupiedDesignMask != null) {
        num *= occupiedDesignMask.signatureMultiplier;
      }
      if (num < 0.01f) {
        num = 0.01f;
      }
      return num;
    }

    public float GetAllTargetSignatureModifiers(AbstractActor target) {
      if (target == null) {
        return 0f;
      }
      var result = target.IsShutDown ? Combat.Constants.Visibility.ShutDownSignatureModifier : 0f;
      // MOD
      result += target.SensorSignatureModifier;
      return result;
    }

    public float GetAdjustedSensorRange(AbstractActor source, AbstractActor target = null) {
      float sensorRange = GetSensorRange(source);
      float targetSignature = GetTargetSignature(target);
      float num2 = sensorRange * targetSignature;
      // A target already seen at any level stays detectable slightly past the range, so detection
      // does not flicker at the edge.
      if (target != null && source.VisibilityToTargetUnit(target) > VisibilityLevel.None) {
        num2 += Combat.Constants.Visibility.SensorHysteresisAdditive;
      }

      return num2;
    }

    public float GetExtendedSensorRange(AbstractActor source, AbstractActor target) {
      return GetAdjustedSensorRange(source, target) * Combat.Constants.Visibility.ExtendedSensorDistanceMultiplier;
    }

    private bool testHeightAt(MapTerrainDataCell terrainCell, MapEncounterLayerDataCell encounterCell, float projectedHeight, string targetedBuildingGuid) {
      bool hasActor = encounterCell != null && !String.IsNullOrEmpty(targetedBuildingGuid) && encounterCell.HasSpecifiedBuilding(targetedBuildingGuid);
      if (hasActor) {
        return false;
      }
      if (terrainCell.cachedHeight > projectedHeight) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// The targeted building's cell counts as reached before its terrain height is tested, so a
    /// tall building never blocks its own shot. Same-cell endpoints pass with no cells tested.
    /// Out-of-bounds endpoints fail, with the collision at p1.
    /// </summary>
    private bool bresenhamHeightTest(Point p0, float height0, Point p1, float height1, string targetedBuildingGuid, out Point collisionWorldPos) {
      collisionWorldPos = p1;
      if (p0.X == p1.X && p0.Z == p1.Z)
        return true;
      bool hasTargetedBuildingGuid = !String.IsNullOrEmpty(targetedBuildingGuid);
      if (!Combat.MapMetaData.IsWithinBounds(p0) || !Combat.MapMetaData.IsWithinBounds(p1)) {
        return false;
      }
      List<Point> pointsOnLine = BresenhamLineUtil.BresenhamLine(p0, p1);
      var stepHeight = (height1 - height0) / pointsOnLine.Count;
      float projectedHeight = height0;
      var mapMetaData = Combat.MapMetaData;
      var encounterData = Combat.EncounterLayerData;
      for (int i = 0; i < pointsOnLine.Count; ++i) {
        // The height is stepped before each test, so the last cell is tested at height1. E.g.
        // heights 10 to 20 over 5 cells are tested at 12, 14, 16, 18, 20.
        projectedHeight += stepHeight;
        var point = pointsOnLine[i];
        if(hasTargetedBuildingGuid && encounterData.mapEncounterLayerDataCells[point.Z, point.X].HasSpecifiedBuilding(targetedBuildingGuid)) {
          collisionWorldPos = pointsOnLine[i];
          return true;
        }
        if (mapMetaData.mapTerrainDataCells[point.Z, point.X].cachedHeight > projectedHeight) {
          collisionWorldPos = pointsOnLine[i];
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// Height after the Chebyshev cell distance from p0. E.g. p0 (0,0), p (3,5), step 0.5 gives
    /// height0 + 2.5.
    /// </summary>
    private float getProjectedHeightAt(Point p0, float height0, Point p1, float stepHeight) {
      var pointsCount = Mathf.Max(Math.Abs(p1.X - p0.X), Math.Abs(p1.Z - p0.Z));
      return height0 + (stepHeight * pointsCount);
    }

    /// <summary>
    /// Returns the sight cost: the distance weighted by each cell's vision multiplier.
    /// Single.MaxValue means blocked or off-map, which fails any finite range. The start cell is
    /// not charged.
    /// </summary>
    private float bresenhamVisionTest(Point p0, float height0, Point p1, float height1, Vector3 unitDelta, string targetGuid) {
      if (p0.X == p1.X && p0.Z == p1.Z)
        return 0f;

      if (!Combat.MapMetaData.IsWithinBounds(p0) || !Combat.MapMetaData.IsWithinBounds(p1)) {
        return Single.MaxValue;  // MOD short circuit for LOS calculation
      }

      // The world length charged for a step along x or along z.
      float num = Mathf.Abs(unitDelta.x) * MapMetaDataExporter.cellSize;
      float num2 = Mathf.Abs(unitDelta.z) * MapMetaDataExporter.cellSize;
      List<Point> pointsOnLine = BresenhamLineUtil.BresenhamLine(p0, p1);

      float dx = p1.X - p0.X;
      float dz = p1.Z - p0.Z;
      // The divisor is the Chebyshev cell distance, the same count getProjectedHeightAt multiplies
      // by, so the last cell sits at height1.
      var stepHeight = (height1 - height0) / (Mathf.Max(Math.Abs(dx), Math.Abs(dz)));
      float num4 = 0f;
      for (int i = 1; i < pointsOnLine.Count; i++) {
        float num5;
        if (pointsOnLine[i].X != pointsOnLine[i - 1].X) {
          num5 = num;
        }
        else {
          num5 = num2;
        }

        float newTileHeight = getProjectedHeightAt(p0, height0, pointsOnLine[i], stepHeight);
        MapTerrainDataCell mapTerrainDataCell = Combat.MapMetaData.mapTerrainDataCells[pointsOnLine[i].Z, pointsOnLine[i].X];
        // Terrain above the sight line blocks it, unless that cell holds the targeted building;
        // then the sight has reached its target and the cost so far stands.
        if (mapTerrainDataCell.cachedHeight > newTileHeight) {
          MapEncounterLayerDataCell mapEncounterLayerDataCell = mapTerrainDataCell.MapEncounterLayerDataCell;
          if (mapEncounterLayerDataCell.HasBuilding) {
            for (int j = 0; j < mapEncounterLayerDataCell.buildingList.Count; j++) {
              if (ObstructionGameLogic.GuidsMatchObjectOrRep(mapEncounterLayerDataCell.buildingList[j].buildingGuid, targetGuid))
                return num4; // MOD: stop when we intersect a targeted building
            }
          }

          // MOD: terrain between units is too tall, break
          return Single.MaxValue;
        }

        float num7 = visCostOfCell(mapTerrainDataCell, newTileHeight);
        num4 += num7 * num5;
      }

      return num4;
    }

    private float visCostOfCell(MapTerrainDataCell cell, float height) {
      float num = 1f;
      var priorityMask = Combat.MapMetaData.GetPriorityDesignMask(cell);
      if (priorityMask != null && !Mathf.Approximately(priorityMask.visibilityMultiplier, 1.0f)) {
        // MOD use visibility height for map designmask
        if ((height - cell.cachedHeight ) < priorityMask.visibilityHeight) {
          num *= priorityMask.visibilityMultiplier;
        }
      }
      return num;
    }

    /// <summary>
    /// hitLocation is read as an ArmorLocation. None or Invalid means a miss.
    /// </summary>
    public Vector3 GetImpactPosition(AbstractActor attacker, ICombatant initialTarget, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation) {
      Vector3 result = initialTarget.CurrentPosition;
      secondaryTargetId = null;
      secondaryHitLocation = 0;
      attackDirection = AttackDirection.FromFront;
      if (initialTarget.GameRep != null) {
        result = initialTarget.GameRep.GetHitPosition(hitLocation);
        ArmorLocation armorLocation = (ArmorLocation)hitLocation;
        if (armorLocation != ArmorLocation.None && armorLocation != ArmorLocation.Invalid) {
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, initialTarget);
          if (initialTarget.UnitType == UnitType.Building) {
            result = this.GetBuildingHitPosition(attacker, (initialTarget as Building), attackPosition, weapon, result);
          } else {
            // Snaps the hit onto the first collider struck along the attacker's sight ray. Without
            // one, the rep's hit position is kept.
            Vector3 position = attackPosition + attacker.HighestLOSPosition;
            Vector3 vector = result - position;
            Ray ray = new Ray(position, vector.normalized);
            foreach (Collider collider in initialTarget.GameRep.AllRaycastColliders) {
              RaycastHit raycastHit;
              if (collider.Raycast(ray, out raycastHit, vector.magnitude)) {
                result = raycastHit.point;
                break;
              }
            }
          }
        } else {
          // A melee miss stays at the hit position with no stray search.
          if (weapon.WeaponCategoryValue.IsMelee) {
            return result;
          }
          Vector3 position2 = attackPosition + attacker.HighestLOSPosition;
          result = initialTarget.GameRep.GetMissPosition(position2, weapon, this.Combat.NetworkRandom);
          if (!this.IsMultiplayer) {
            if (initialTarget.UnitType == UnitType.Building) {
              result = this.GetBuildingHitPosition(attacker, (initialTarget as Building), attackPosition, weapon, result);
            }
            if (weapon.WeaponSubType == WeaponSubType.LRM5 || weapon.WeaponSubType == WeaponSubType.LRM10 || weapon.WeaponSubType == WeaponSubType.LRM15 || weapon.WeaponSubType == WeaponSubType.LRM20) {
              // LRM misses are traced from 100 above the miss point so they come down onto it.
              position2 = result + Vector3.up * 100f;
            }
          }
          Vector3 normalized = (result - position2).normalized;
          Ray ray2 = new Ray(position2, normalized);
          int layerMask = 1 << LayerMask.NameToLayer("Terrain") | 1 << LayerMask.NameToLayer("Obstruction") | 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Combatant");
          // Triggers are included.
          RaycastHit[] array = Physics.RaycastAll(ray2, weapon.MaxRange, layerMask, QueryTriggerInteraction.Collide);
          // 65536 marks a stray hit, the same value a stray onto the targeted building gets.
          if (!this.IsMultiplayer && this.FindSecondaryImpactTarget(array, attacker, initialTarget, attackPosition, out secondaryTargetId, out secondaryHitLocation, out attackDirection, ref result)) {
            hitLocation = 65536;
          } else {
            // With no stray, the shot flies 500 past its origin with no location.
            result = position2 + normalized * 500f;
            hitLocation = 0;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Finds a point on the building the attacker can actually fire at, then snaps it to the
    /// collider surface.
    /// </summary>
    private Vector3 GetBuildingHitPosition(AbstractActor attacker, Building target, Vector3 attackPosition, Weapon weapon, Vector3 origHitPosition) {
      Vector3 result = origHitPosition;
      Vector3 vector = attackPosition + attacker.HighestLOSPosition;
      string guid = target.GUID;
      Vector3 vector2 = Vector3.zero;
      bool flag = false;
      if (target.BuildingRep == null) {
        return result;
      }
      foreach (Collider collider in target.GameRep.AllRaycastColliders) {
        if (this.HasLineOfFire(vector, collider.bounds.center, guid, weapon.MaxRange, out vector2)) {
          result = collider.bounds.center;
          flag = true;
          break;
        }
      }
      for (int i = 0; i < target.LOSTargetPositions.Length; i++) {
        if (this.HasLineOfFire(vector, target.LOSTargetPositions[i], guid, weapon.MaxRange, out vector2)) {
          if (flag) {
            // With a point already found, it nudges up to 15% toward each visible sight point,
            // keeping the nudge only while it stays in line of fire.
            Vector3 position = Vector3.Lerp(result, target.LOSTargetPositions[i], UnityEngine.Random.Range(0f, 0.15f));
            if (this.HasLineOfFire(vector, position, guid, weapon.MaxRange, out vector2)) {
              result = position;
            }
          } else {
            Vector3 position2 = result;
            // Up to 10 random steps toward a visible point. The point itself is the fallback.
            for (int j = 0; j < 10; j++) {
              position2 = Vector3.Lerp(position2, target.LOSTargetPositions[i], UnityEngine.Random.Range(0.1f, 0.6f));
              if (this.HasLineOfFire(vector, position2, guid, weapon.MaxRange, out vector2)) {
                result = position2;
                flag = true;
                break;
              }
            }
            if (!flag) {
              result = target.LOSTargetPositions[i];
              flag = true;
            }
          }
        }
      }
      Ray ray = new Ray(vector, result - vector);
      foreach (Collider collider2 in target.GameRep.AllRaycastColliders) {
        GameObject gameObject = collider2.gameObject;
        bool activeSelf = gameObject.activeSelf;
        // Collider.Raycast does not hit colliders on inactive objects, so each one is activated
        // for the test and then restored.
        gameObject.SetActive(true);
        RaycastHit raycastHit;
        if (collider2.Raycast(ray, out raycastHit, 1000f)) {
          gameObject.SetActive(activeSelf);
          return raycastHit.point;
        }
        gameObject.SetActive(activeSelf);
      }
      return result;
    }

    public bool FindSecondaryImpactTarget(RaycastHit[] rayInfos, AbstractActor attacker, ICombatant initialTarget, Vector3 attackPosition, out string impactTargetId, out int impactHitLocation, out AttackDirection attackDirection, ref Vector3 impactPoint) {
      impactTargetId = null;
      impactHitLocation = 0;
      attackDirection = AttackDirection.FromFront;
      if (!this.Combat.Constants.ToHit.StrayShotsEnabled) {
        return false;
      }
      if (rayInfos.Length < 1) {
        return false;
      }
      RaycastHit raycastHit = rayInfos[0];
      float num = float.MaxValue;
      ICombatant combatant = null;
      // RaycastAll results are not sorted, so the nearest qualifying hit is found by distance.
      for (int i = 0; i < rayInfos.Length; i++) {
        if (rayInfos[i].distance < num) {
          GameRepresentation componentInParent = rayInfos[i].collider.GetComponentInParent<GameRepresentation>();
          ICombatant combatant2 = null;
          if (componentInParent != null) {
            combatant2 = componentInParent.parentCombatant;
            // Hits on the initial target are skipped unless it is a building, which lets the
            // building itself catch the stray.
            if (combatant2 == null || combatant2 == attacker || (combatant2 == initialTarget && initialTarget.UnitType != UnitType.Building)) {
              continue;
            }
            if (!(combatant2 is Building)) {
              if (!this.Combat.Constants.ToHit.StrayShotsHitUnits) {
                continue;
              }
              switch (this.Combat.Constants.ToHit.StrayShotValidTargets) {
                case StrayShotValidTargets.ENEMIES_ONLY:
                  if (!attacker.team.IsEnemy(combatant2.team)) {
                    continue;
                  }
                  break;
                case StrayShotValidTargets.ENEMIES_AND_NEUTRAL:
                  if (!attacker.team.IsEnemy(combatant2.team) && !attacker.team.IsNeutral(combatant2.team)) {
                    continue;
                  }
                  break;
              }
            }
          } else {
            DestructibleObject componentInParent2 = rayInfos[i].collider.GetComponentInParent<DestructibleObject>();
            // Flimsy destructibles let strays through. Other scenery stops the shot without giving
            // a target.
            if ((componentInParent2 != null && componentInParent2.isFlimsy) || rayInfos[i].collider.GetComponentInParent<BattleTech.Rendering.UrbanWarfare.DestructibleUrbanFlimsy>() != null) {
              continue;
            }
          }
          raycastHit = rayInfos[i];
          num = raycastHit.distance;
          combatant = combatant2;
          impactPoint = rayInfos[i].point;
        }
      }
      if (combatant != null) {
        // A stray onto the targeted building stays a hit on it, with no secondary target.
        if (combatant == initialTarget && initialTarget.UnitType == UnitType.Building) {
          impactTargetId = null;
          impactHitLocation = 65536;
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, combatant);
        } else {
          impactTargetId = combatant.GUID;
          impactHitLocation = combatant.GetHitLocation(attacker, this.Combat.NetworkRandom.Float(0f, 1f), 0, 1f);
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, combatant);
        }
      }
      return true;
    }

  }
}
