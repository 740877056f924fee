/*
 * Computes line of fire, line of sight, visibility levels, spotter and sensor ranges, and weapon
 * impact points for combat on a grid map. Terrain tests walk the grid cells between two points
 * with a Bresenham line and compare each cell's cached height against a height interpolated along
 * the ray. Line of fire grades many source/target point pairs and then lowers the clear ratio for
 * rays that pass through other actors. Visibility is full when any point pair has sight within
 * spotter range; otherwise a sensor blip level is built from pilot tactics, active probe, sensor
 * lock and shadowing. Impact resolution uses Unity physics raycasts against the target's colliders
 * and, for misses, a scene raycast that may pick a stray-shot target.
 */
using BattleTech.Rendering; // For GameRepresentation
using ZENVORIA.Math; // For NvMath
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech {
  public class LineOfSight {
    /// <summary>
    /// Supplies the map metadata, encounter layer, actor list, constants, LOF cache and network
    /// random used by every method here.
    /// </summary>
    private readonly CombatGameState Combat;
    /// <summary>
    /// When true, GetImpactPosition skips refining building miss points, skips the LRM miss-origin
    /// lift, and never looks for stray-shot targets.
    /// </summary>
    private readonly bool IsMultiplayer;

    public LineOfSight(CombatGameState combat, bool isMultiplayer) {
      this.Combat = combat;
      this.IsMultiplayer = isMultiplayer;
    }

    // This function is called very frequently, e.g. when a weapon arc preview is drawn
    // Keep memory allocations to a minimum in here!
    public bool HasLineOfFire(Vector3 begin, Vector3 end, string targetedBuildingGuid, float maxDistance, out Vector3 collisionWorldPos) {
      if (Vector3.Distance(begin, end) > maxDistance) {
        collisionWorldPos = begin;
        return false;
      }

      // Only x and z become grid indices; the y values travel separately as the ray's start and
      // end heights.
      Point mapBegin = new Point(Combat.MapMetaData.GetXIndex(begin.x), Combat.MapMetaData.GetZIndex(begin.z));
      Point mapEnd = new Point(Combat.MapMetaData.GetXIndex(end.x), Combat.MapMetaData.GetZIndex(end.z));

      Point collisionMapPos;
      // A true result means either no cell rose above the ray or the walk reached a cell holding
      // the targeted building.
      bool win = this.bresenhamHeightTest(mapBegin, begin.y, mapEnd, end.y, targetedBuildingGuid, out collisionMapPos);
      if (win) {
        collisionWorldPos = end;
        return win;
      }

      collisionWorldPos = Combat.MapMetaData.getWorldPos(collisionMapPos);
      // map back to project onto source->target line
      float xRatio = (collisionWorldPos.x - begin.x) / (end.x - begin.x);
      float zRatio = (collisionWorldPos.z - begin.z) / (end.z - begin.z);
      // The x and z fractions are averaged to get one fraction along the segment, and y is
      // interpolated with it. Example: begin (0,10,0), end (100,30,100), collision cell centre
      // (50,?,50) gives ratios 0.5 and 0.5, so y = 10 + 20 * 0.5 = 20.
      float ratio = (xRatio + zRatio) * 0.5f;
      float deltaY = end.y - begin.y;
      collisionWorldPos.y = begin.y + (deltaY * ratio);
      return win;

    }
    public LineOfFireLevel GetLineOfFire(AbstractActor source, ICombatant target, out Vector3 collisionWorldPos) {
      // Uses the live positions and rotation of both units.
      return GetLineOfFire(source, source.CurrentPosition, target, target.CurrentPosition, target.CurrentRotation, out collisionWorldPos);
    }

    public LineOfFireLevel GetLineOfFire(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, out Vector3 collisionWorldPos) {
      // Answers come from the combat's LOF cache; GetLineOfFireUncached holds the direct
      // computation.
      return Combat.LOFCache.GetLineOfFire(source, sourcePosition, target, targetPosition, targetRotation, out collisionWorldPos);
    }

    public LineOfFireLevel GetLineOfFireUncached(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, out Vector3 collisionWorldPos) {
      // Keep memory allocations to a minimum in here!

      Vector3 toTarget = targetPosition - sourcePosition;
      // Flattening y makes the source face the target horizontally when its LOS source points are
      // built.
      toTarget.y = 0f;
      Quaternion rotation = Quaternion.LookRotation(toTarget);
      Vector3[] losSourcePositions = source.GetLOSSourcePositions(sourcePosition, rotation);
      Vector3[] losTargetPositions = target.GetLOSTargetPositions(targetPosition, targetRotation);
      // A copy is made so the removals and sort below leave Combat.AllActors untouched.
      List<AbstractActor> blockers = new List<AbstractActor>(this.Combat.AllActors);
      blockers.Remove(source);
      AbstractActor targetActor = target as AbstractActor;
      // targetGuid stays null for actor targets and holds the GUID for any other target, such as a
      // building; that choice switches the ray loop between graded counting and stopping at the
      // first clear ray.
      string targetGuid = null;
      if (targetActor != null) {
        blockers.Remove(targetActor);
      } else {
        targetGuid = target.GUID;
      }
      LineSegment lineSegment = new LineSegment(sourcePosition, targetPosition);
      // Sorting nearest first means the per-ray blocker loop meets the closest blocker first.
      blockers.Sort((AbstractActor x, AbstractActor y) => Vector3.SqrMagnitude(x.CurrentPosition - sourcePosition).CompareTo(Vector3.SqrMagnitude(y.CurrentPosition - sourcePosition)));
      float magnitude = Vector3.SqrMagnitude(sourcePosition - targetPosition);
      // Iterating backwards keeps RemoveAt from skipping entries. Dead actors, actors farther from
      // the source than the target, and actors more than five radii from the centre line are
      // dropped before any per-ray work.
      for (int i = blockers.Count - 1; i >= 0; i--) {
        if (blockers[i].IsDead || Vector3.SqrMagnitude(blockers[i].CurrentPosition - sourcePosition) > magnitude || lineSegment.DistToPoint(blockers[i].CurrentPosition) > blockers[i].Radius * 5f) {
          blockers.RemoveAt(i);
        }
      }
      // rayCount counts all source/target pairs, actorBlockedRays the rays blocked only by actors,
      // and nearestCollisionDistance is the nearest collision distance so far.
      float clearRays = 0f;
      float rayCount = 0f;
      float actorBlockedRays = 0f;
      collisionWorldPos = targetPosition;
      float nearestCollisionDistance = 999999.9f;
      Weapon longestRangeWeapon = source.GetLongestRangeWeapon(false, false);
      // The test range is the larger of the longest weapon range and the adjusted spotter range.
      // Example: weapon 600 and spotter 300 give 600, compared as 360000 against squared pair
      // distances to avoid square roots.
      float maxRange = (longestRangeWeapon != null) ? longestRangeWeapon.MaxRange : 0f;
      float adjustedSpotterRange = this.Combat.LOS.GetAdjustedSpotterRange(source, targetActor);
      maxRange = Mathf.Max(maxRange, adjustedSpotterRange);
      float maxRangeSquared = Mathf.Pow(maxRange, 2f);

      for (int j = 0; j < losSourcePositions.Length; j++) {
        for (int k = 0; k < losTargetPositions.Length; k++) {
          rayCount += 1f;
          // Pairs beyond range still add to rayCount, so they lower the ratio without ever
          // counting as clear.
          if (Vector3.SqrMagnitude(losSourcePositions[j] - losTargetPositions[k]) <= maxRangeSquared) {
            lineSegment = new LineSegment(losSourcePositions[j], losTargetPositions[k]);
            bool blockedByActor = false;
            // Actor blocking is only tested for actor targets.
            if (targetGuid == null) {
              for (int l = 0; l < blockers.Count; l++) {
                if (lineSegment.DistToPoint(blockers[l].CurrentPosition) < blockers[l].Radius) {
                  Vector3 nearestPoint = NvMath.NearestPointStrict(losSourcePositions[j], losTargetPositions[k], blockers[l].CurrentPosition);
                  float distanceToActor = Vector3.Distance(nearestPoint, blockers[l].CurrentPosition);
                  // The radius test is a coarse filter; the ray counts as actor-blocked only when
                  // the nearest point on it is closer to the actor than the actor's
                  // HighestLOSPosition.y.
                  if (distanceToActor< blockers[l].HighestLOSPosition.y) {
                    blockedByActor = true;
                    actorBlockedRays += 1f;
                    if (distanceToActor<nearestCollisionDistance) {
                      nearestCollisionDistance = distanceToActor;
                      collisionWorldPos = nearestPoint;
                    }
                    // Each ray adds at most one actor block, and because of the sort it is the
                    // nearest qualifying actor.
                    break;
                  }
                }
              }
            }

            Vector3 collisionPoint;
            if (this.HasLineOfFire(losSourcePositions[j], losTargetPositions[k], targetGuid, maxRange, out collisionPoint)) {
              clearRays += 1f;
              if (targetGuid != null) {
                // For non-actor targets one clear ray is enough; this ends the inner loop and the
                // check below ends the outer loop.
                break;
              }
            } else {
              if (blockedByActor) {
                // A ray that terrain already blocks is not clear, so its actor block is taken back
                // to avoid counting the same ray twice in the reduction.
                actorBlockedRays -= 1f;
              }
              // Distances are measured from sourcePosition rather than from the ray's own start
              // point, so collisions from all pairs compare on one scale.
              float collisionDistance = Vector3.Distance(collisionPoint, sourcePosition);
              if (collisionDistance<nearestCollisionDistance) {
                nearestCollisionDistance = collisionDistance;
                collisionWorldPos = collisionPoint;
              }
            }
          }
        }
        if (targetGuid != null && clearRays>0.5f) {
          break;
        }
      }
      // Because of the early breaks, clearRays for a non-actor target is 0 or 1, which is used
      // directly as the ratio.
      float clearRatio = (targetGuid == null) ? (clearRays / rayCount) : clearRays;
      float minRatioFromActors = this.Combat.Constants.Visibility.MinRatioFromActors;
      // Actors can only pull the ratio down to MinRatioFromActors. Example: 16 rays, 12 clear, 4
      // actor-blocked, minimum 0.6: clearRatio 0.75, cap 0.15, reduction min(0.25, 0.15) = 0.15,
      // final 0.6. A negative cap gives a negative reduction, which the threshold check ignores.
      float actorReductionCap = clearRatio - minRatioFromActors;
      float actorReduction = Mathf.Min(actorBlockedRays / rayCount, actorReductionCap);
      if (actorReduction> 0.001f) {
        clearRatio-= actorReduction;
      }
      // Thresholds are tested from best to worst, so RatioFullVis is expected to be the higher
      // constant.
      if (clearRatio>= Combat.Constants.Visibility.RatioFullVis) {
        return LineOfFireLevel.LOFClear;
      }
      if (clearRatio >= Combat.Constants.Visibility.RatioObstructedVis) {
        return LineOfFireLevel.LOFObstructed;
      }
      return LineOfFireLevel.LOFBlocked;
    }


    public bool HasLineOfSight(Vector3 begin, Vector3 end, float maxDistance, string targetGuid) {
      Point mapBegin = new Point(Combat.MapMetaData.GetXIndex(begin.x), Combat.MapMetaData.GetZIndex(begin.z));
      Point mapEnd = new Point(Combat.MapMetaData.GetXIndex(end.x), Combat.MapMetaData.GetZIndex(end.z));
      // The normalized direction gives the world length of one grid step along each axis in
      // bresenhamVisionTest.
      Vector3 unitDelta = (end - begin).normalized;

      // bresenhamVisionTest returns a weighted distance, or Single.MaxValue when terrain blocks,
      // so maxDistance works as a budget that visibility-cost cells use up faster.
      return this.bresenhamVisionTest(mapBegin, begin.y, mapEnd, end.y, unitDelta, targetGuid) <= maxDistance;
    }

    public bool HasLineOfSightHeadToHead(AbstractActor unit, Vector3 unitPosition, ICombatant target, Vector3 targetPosition, float maxDistance) {
      // The eye point is the position plus the HighestLOSPosition offset; a non-actor target is
      // aimed at its raw position.
      Vector3 begin = unitPosition + unit.HighestLOSPosition;
      Vector3 end = targetPosition;
      AbstractActor targetActor = target as AbstractActor;
      if (targetActor != null) {
        end += targetActor.HighestLOSPosition;
      }

      // A cheap straight-line rejection before walking the grid.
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

    public VisibilityLevel GetVisibilityToTargetWithPositionsAndRotations(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation) {
      AbstractActor targetActor = target as AbstractActor;
      // The effective range is the larger of sensor and spotter range; anything farther is not
      // detected at all.
      float adjustedSpotterRange = GetAdjustedSpotterRange(source, targetActor);
      float range = GetAdjustedSensorRange(source, targetActor);
      if (range < adjustedSpotterRange) {
        range = adjustedSpotterRange;
      }
      float distance = Vector3.Distance(sourcePosition, targetPosition);
      if (distance > range) {
        return VisibilityLevel.None;
      }
      Vector3 toTarget = targetPosition - sourcePosition;
      toTarget.y = 0f;
      Quaternion rotation = Quaternion.LookRotation(toTarget);
      // Kept as an int so the shadowing result can be added and clamped before casting back.
      int visibilityLevel = 0;
      // Direct sight is only tried inside spotter range, and the first point pair with sight sets
      // LOSFull and ends both loops.
      if (distance < adjustedSpotterRange) {
        Vector3[] losSourcePositions = source.GetLOSSourcePositions(sourcePosition, rotation);
        Vector3[] losTargetPositions = target.GetLOSTargetPositions(targetPosition, targetRotation);
        for (int i = 0; i < losSourcePositions.Length; i++) {
          for (int j = 0; j < losTargetPositions.Length; j++) {
            if (HasLineOfSight(losSourcePositions[i], losTargetPositions[j], adjustedSpotterRange, target.GUID)) {
              visibilityLevel = (int)VisibilityLevel.LOSFull;
              break;
            }
          }
          if (visibilityLevel != 0) {
            break;
          }
        }
      }
      // Without direct sight, a pilotable source falls back to a sensor blip level; a
      // non-pilotable source stays at 0.
      if (visibilityLevel == 0 && source.IsPilotable) {
        int tactics = source.GetPilot().Tactics;
        bool hasActiveProbe = source.HasActiveProbe;
        visibilityLevel = (int)GetVisibilityLevelForTactics(tactics, hasActiveProbe);   //  MOD
      }
      // Target modifiers never touch a full-LOS result. A sensor lock forces the maximum blip.
      if (targetActor != null && visibilityLevel != (int)VisibilityLevel.LOSFull) {
        if(targetActor.IsSensorLocked) {
          visibilityLevel = (int)VisibilityLevel.Blip4Maximum;
        } else {
          // Shadowing shifts the level, which is then clamped to the range 0 to Blip4Maximum.
          visibilityLevel += targetActor.CurrentShadowingResult;
          if (visibilityLevel > (int)VisibilityLevel.Blip4Maximum) {
            visibilityLevel = (int)VisibilityLevel.Blip4Maximum;
          } else if (visibilityLevel < 0) {
            visibilityLevel = 0;
          }
          // These two checks run in order: a ghosted target at maximum first drops to
          // Blip3ActiveProbe, and any ghosted level below Blip3ActiveProbe becomes None when
          // GhostStateHidesBlips is set.
          if (visibilityLevel == (int)VisibilityLevel.Blip4Maximum && targetActor.IsGhosted) {
            visibilityLevel = (int)VisibilityLevel.Blip3ActiveProbe;
          }
          if (visibilityLevel < (int)VisibilityLevel.Blip3ActiveProbe && Combat.Constants.Visibility.GhostStateHidesBlips && targetActor.IsGhosted) {
            visibilityLevel = (int)VisibilityLevel.None;
          }
        }
      }
      return (VisibilityLevel)visibilityLevel;
    }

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
    public float GetSpotterRange(AbstractActor source) {
      float baseRange = Combat.Constants.Visibility.BaseSpotterDistance;
      // Shutdown is checked before prone, and both return a fixed fraction of the base range that
      // ignores all other spotter modifiers.
      if (source.IsShutDown) {
        return baseRange * Combat.Constants.Visibility.ShutdownSpottingDistanceMultiplier;
      }
      if (source.IsProne) {
        return baseRange * Combat.Constants.Visibility.ProneSpottingDistanceMultiplier;
      }
      float allSpotterMultipliers = GetAllSpotterMultipliers(source);
      float allSpotterAbsolutes = GetAllSpotterAbsolutes(source);
      // Example: base 300, multiplier 1, tactics 5 with a tactics multiplier of 10 gives 300 * 1 +
      // 50 = 350.
      return baseRange * allSpotterMultipliers + allSpotterAbsolutes;
    }

    public float GetAllSpotterMultipliers(AbstractActor source) {
      // A null source yields the neutral multiplier 1.
      if (source == null) {
        return 1f;
      }
      // The terms are added, not multiplied; with the two zero terms the result equals
      // SpotterDistanceMultiplier.
      float baseMultiplier = 0f;
      float spotterDistanceMultiplier = source.SpotterDistanceMultiplier;
      // MOD
      float extraMultiplier = 0f;
      return baseMultiplier + spotterDistanceMultiplier + extraMultiplier;
    }

    public float GetAllSpotterAbsolutes(AbstractActor source) {
      if (source == null) {
        return 0f;
      }
      float tacticsAbsolute = 0f;
      if (source.IsPilotable) {
        Pilot pilot = source.GetPilot();
        if (pilot != null) {
          // Pilot tactics add a flat distance scaled by SpotterTacticsMultiplier.
          tacticsAbsolute = pilot.Tactics * Combat.Constants.Visibility.SpotterTacticsMultiplier;
        }
      }
      float spotterDistanceAbsolute = source.SpotterDistanceAbsolute;
      float extraAbsolute = 0f;
      return tacticsAbsolute + spotterDistanceAbsolute + extraAbsolute;
    }

    public float GetTargetVisibility(AbstractActor target) {
      if (target == null) {
        return 1f;
      }
      float allTargetVisibilityMultipliers = this.GetAllTargetVisibilityMultipliers(target);
      float allTargetVisibilityAbsolutes = this.GetAllTargetVisibilityAbsolutes(target);
      // A neutral base of 1 is scaled by the summed multipliers and shifted by the summed
      // absolutes.
      return 1f * allTargetVisibilityMultipliers + allTargetVisibilityAbsolutes;
    }

    public float GetAllTargetVisibilityMultipliers(AbstractActor target) {
      if (target == null) {
        return 1f;
      }
      float baseMultiplier = 0f;
      // Shutdown adds to the multiplier sum rather than scaling it.
      float shutdownModifier = target.IsShutDown ? Combat.Constants.Visibility.ShutDownVisibilityModifier : 0f;
      float spottingVisibilityMultiplier = target.SpottingVisibilityMultiplier;
      float extraMultiplier = 0f;
      return baseMultiplier + shutdownModifier + spottingVisibilityMultiplier + extraMultiplier;
    }

    public float GetAllTargetVisibilityAbsolutes(AbstractActor target) {
      if (target == null) {
        return 0f;
      }
      // MOD
      float baseAbsolute = 0f ;
      float spottingVisibilityAbsolute = target.SpottingVisibilityAbsolute;
      float extraAbsolute = 0f;
      return baseAbsolute + spottingVisibilityAbsolute + extraAbsolute;
    }
    /// <summary>
    /// Only actor targets change the range; any other target uses a visibility of 1.
    /// </summary>
    public float GetAdjustedSpotterRange(AbstractActor source, ICombatant target = null) {
      float spotterRange = GetSpotterRange(source);
      float targetVisibility = 1f;
      AbstractActor targetUnit = target as AbstractActor;
      if (targetUnit != null) {
        targetVisibility = GetTargetVisibility(targetUnit);
      }

      // Example: spotter range 350 against a target visibility of 0.8 gives 280.
      return spotterRange * targetVisibility;
    }

    public float GetSensorRange(AbstractActor source) {
      float baseRange = Combat.Constants.Visibility.BaseSensorDistance;
      float allSensorRangeMultipliers = GetAllSensorRangeMultipliers(source);
      float allSensorRangeAbsolutes = GetAllSensorRangeAbsolutes(source);
      // Same base-times-multiplier-plus-absolute shape as the spotter range.
      return baseRange * allSensorRangeMultipliers + allSensorRangeAbsolutes;
    }

    public float GetAllSensorRangeMultipliers(AbstractActor source) {
      if (source == null) {
        return 1f;
      }
      float multiplier = source.SensorDistanceMultiplier;
      DesignMaskDef occupiedDesignMask = source.occupiedDesignMask;
      if (occupiedDesignMask != null) {
        // The design mask of the cell the source occupies scales the source's own multiplier.
        multiplier *= occupiedDesignMask.sensorRangeMultiplier;
      }
      return multiplier;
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
      // Signature is 1 plus summed modifiers, scaled by the occupied cell's design mask and
      // floored at 0.01 so the sensor range never collapses to zero or below. Example: modifiers
      // -0.5 and mask 0.5 give 0.25.
      float signature = 1f + GetAllTargetSignatureModifiers(target);
      DesignMaskDef occupiedDesignMask = target.occupiedDesignMask;
      if (occupiedDesignMask != null) {
        signature *= occupiedDesignMask.signatureMultiplier;
      }
      if (signature < 0.01f) {
        signature = 0.01f;
      }
      return signature;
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
      float range = sensorRange * targetSignature;
      // A target the source already sees above None gets extra range, so it stays detected a
      // little past the distance at which it was first found.
      if (target != null && source.VisibilityToTargetUnit(target) > VisibilityLevel.None) {
        range += Combat.Constants.Visibility.SensorHysteresisAdditive;
      }

      return range;
    }

    public float GetExtendedSensorRange(AbstractActor source, AbstractActor target) {
      return GetAdjustedSensorRange(source, target) * Combat.Constants.Visibility.ExtendedSensorDistanceMultiplier;
    }

    /// <summary>
    /// Returns true when terrain rises above the ray; a cell holding the targeted building never
    /// counts as blocking.
    /// </summary>
    private bool testHeightAt(MapTerrainDataCell terrainCell, MapEncounterLayerDataCell encounterCell, float projectedHeight, string targetedBuildingGuid) {
      bool holdsTargetedBuilding = encounterCell != null && !String.IsNullOrEmpty(targetedBuildingGuid) && encounterCell.HasSpecifiedBuilding(targetedBuildingGuid);
      if (holdsTargetedBuilding) {
        return false;
      }
      if (terrainCell.cachedHeight > projectedHeight) {
        return true;
      }
      return false;
    }

    private bool bresenhamHeightTest(Point p0, float height0, Point p1, float height1, string targetedBuildingGuid, out Point collisionWorldPos) {
      // The collision point defaults to p1, and a ray within one cell passes.
      collisionWorldPos = p1;
      if (p0.X == p1.X && p0.Z == p1.Z)
        return true;
      bool hasTargetedBuildingGuid = !String.IsNullOrEmpty(targetedBuildingGuid);
      // An endpoint outside the map counts as blocked, reported at p1.
      if (!Combat.MapMetaData.IsWithinBounds(p0) || !Combat.MapMetaData.IsWithinBounds(p1)) {
        return false;
      }
      List<Point> pointsOnLine = BresenhamLineUtil.BresenhamLine(p0, p1);
      // The height rises before each cell is checked, so the last point on the line is tested at
      // height1. Example: heights 10 to 20 over 5 points test at 12, 14, 16, 18, 20.
      var stepHeight = (height1 - height0) / pointsOnLine.Count;
      float projectedHeight = height0;
      var mapMetaData = Combat.MapMetaData;
      var encounterData = Combat.EncounterLayerData;
      for (int i = 0; i < pointsOnLine.Count; ++i) {
        projectedHeight += stepHeight;
        var point = pointsOnLine[i];
        // Reaching the targeted building ends the walk as a success before that cell's terrain
        // height is checked.
        if(hasTargetedBuildingGuid && encounterData.mapEncounterLayerDataCells[point.Z, point.X].HasSpecifiedBuilding(targetedBuildingGuid)) {
          collisionWorldPos = pointsOnLine[i];
          return true;
        }
        // Cell arrays are indexed [Z, X].
        if (mapMetaData.mapTerrainDataCells[point.Z, point.X].cachedHeight > projectedHeight) {
          collisionWorldPos = pointsOnLine[i];
          return false;
        }
      }
      return true;
    }
    private float getProjectedHeightAt(Point p0, float height0, Point p1, float stepHeight) {
      // The step count is the larger axis offset from p0, matching the divisor in
      // bresenhamVisionTest, so p1 lands exactly at height1. Example: offset (3, 5) with
      // stepHeight 2 from height 10 gives 20.
      var pointsCount = Mathf.Max(Math.Abs(p1.X - p0.X), Math.Abs(p1.Z - p0.Z));
      return height0 + (stepHeight * pointsCount);
    }

    private float bresenhamVisionTest(Point p0, float height0, Point p1, float height1, Vector3 unitDelta, string targetGuid) {
      // Same-cell sight costs nothing, and out-of-bounds returns the maximum so it always exceeds
      // maxDistance.
      if (p0.X == p1.X && p0.Z == p1.Z)
        return 0f;

      if (!Combat.MapMetaData.IsWithinBounds(p0) || !Combat.MapMetaData.IsWithinBounds(p1)) {
        return Single.MaxValue;  // MOD short circuit for LOS calculation
      }

      // A step along one axis is weighted by the direction's component on that axis. Example: a
      // diagonal direction (0.707, 0, 0.707) makes each step about 0.707 cell sizes.
      float xStepLength = Mathf.Abs(unitDelta.x) * MapMetaDataExporter.cellSize;
      float zStepLength = Mathf.Abs(unitDelta.z) * MapMetaDataExporter.cellSize;
      List<Point> pointsOnLine = BresenhamLineUtil.BresenhamLine(p0, p1);

      float dx = p1.X - p0.X;
      float dz = p1.Z - p0.Z;
      var stepHeight = (height1 - height0) / (Mathf.Max(Math.Abs(dx), Math.Abs(dz)));
      float totalCost = 0f;
      // Starts at 1 because each step is compared with the previous point; any step that changes X
      // uses the x length even if Z also changed.
      for (int i = 1; i < pointsOnLine.Count; i++) {
        float stepLength;
        if (pointsOnLine[i].X != pointsOnLine[i - 1].X) {
          stepLength = xStepLength;
        }
        else {
          stepLength = zStepLength;
        }

        float newTileHeight = getProjectedHeightAt(p0, height0, pointsOnLine[i], stepHeight);
        MapTerrainDataCell mapTerrainDataCell = Combat.MapMetaData.mapTerrainDataCells[pointsOnLine[i].Z, pointsOnLine[i].X];
        // Terrain above the ray ends the walk: a cell whose building matches the target returns
        // the cost so far as a reached target, and any other cell returns the maximum as blocked.
        if (mapTerrainDataCell.cachedHeight > newTileHeight) {
          MapEncounterLayerDataCell mapEncounterLayerDataCell = mapTerrainDataCell.MapEncounterLayerDataCell;
          if (mapEncounterLayerDataCell.HasBuilding) {
            for (int j = 0; j < mapEncounterLayerDataCell.buildingList.Count; j++) {
              if (ObstructionGameLogic.GuidsMatchObjectOrRep(mapEncounterLayerDataCell.buildingList[j].buildingGuid, targetGuid))
                return totalCost; // MOD: stop when we intersect a targeted building
            }
          }

          // MOD: terrain between units is too tall, break
          return Single.MaxValue;
        }

        // Each cell adds its step length scaled by its visibility multiplier, making the total a
        // weighted distance.
        float cellCost = visCostOfCell(mapTerrainDataCell, newTileHeight);
        totalCost += cellCost * stepLength;
      }

      return totalCost;
    }

    private float visCostOfCell(MapTerrainDataCell cell, float height) {
      float multiplier = 1f;
      var priorityMask = Combat.MapMetaData.GetPriorityDesignMask(cell);
      // A priority design mask only applies while the ray is lower than visibilityHeight above the
      // cell's terrain. Example: multiplier 2, ray 3 above terrain, visibilityHeight 5: the cell
      // costs double.
      if (priorityMask != null && !Mathf.Approximately(priorityMask.visibilityMultiplier, 1.0f)) {
        // MOD use visibility height for map designmask
        if ((height - cell.cachedHeight ) < priorityMask.visibilityHeight) {
          multiplier *= priorityMask.visibilityMultiplier;
        }
      }
      return multiplier;
    }

    public Vector3 GetImpactPosition(AbstractActor attacker, ICombatant initialTarget, Vector3 attackPosition, Weapon weapon, ref int hitLocation, ref AttackDirection attackDirection, ref string secondaryTargetId, ref int secondaryHitLocation) {
      // Defaults: the target's position, no secondary target, and a frontal attack.
      Vector3 result = initialTarget.CurrentPosition;
      secondaryTargetId = null;
      secondaryHitLocation = 0;
      attackDirection = AttackDirection.FromFront;
      if (initialTarget.GameRep != null) {
        result = initialTarget.GameRep.GetHitPosition(hitLocation);
        ArmorLocation armorLocation = (ArmorLocation)hitLocation;
        // None and Invalid locations are treated as a miss; any other location is a hit.
        if (armorLocation != ArmorLocation.None && armorLocation != ArmorLocation.Invalid) {
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, initialTarget);
          if (initialTarget.UnitType == UnitType.Building) {
            result = this.GetBuildingHitPosition(attacker, (initialTarget as Building), attackPosition, weapon, result);
          } else {
            // The ray runs from the attacker's eye to the representation's hit point, and the
            // first collider in the list that intersects within that length snaps the result onto
            // its surface.
            Vector3 position = attackPosition + attacker.HighestLOSPosition;
            Vector3 toHit = result - position;
            Ray ray = new Ray(position, toHit.normalized);
            foreach (Collider collider in initialTarget.GameRep.AllRaycastColliders) {
              RaycastHit raycastHit;
              if (collider.Raycast(ray, out raycastHit, toHit.magnitude)) {
                result = raycastHit.point;
                break;
              }
            }
          }
        } else {
          // Melee misses keep the representation's hit position for the given location.
          if (weapon.WeaponCategoryValue.IsMelee) {
            return result;
          }
          Vector3 missOrigin = attackPosition + attacker.HighestLOSPosition;
          // NetworkRandom draws the miss position, so every client resolving the same attack gets
          // the same point.
          result = initialTarget.GameRep.GetMissPosition(missOrigin, weapon, this.Combat.NetworkRandom);
          if (!this.IsMultiplayer) {
            if (initialTarget.UnitType == UnitType.Building) {
              result = this.GetBuildingHitPosition(attacker, (initialTarget as Building), attackPosition, weapon, result);
            }
            if (weapon.WeaponSubType == WeaponSubType.LRM5 || weapon.WeaponSubType == WeaponSubType.LRM10 || weapon.WeaponSubType == WeaponSubType.LRM15 || weapon.WeaponSubType == WeaponSubType.LRM20) {
              // LRM misses cast from 100 units above the miss point, so the ray comes down steeply
              // instead of along the firing line.
              missOrigin = result + Vector3.up * 100f;
            }
          }
          Vector3 missDirection = (result - missOrigin).normalized;
          Ray missRay = new Ray(missOrigin, missDirection);
          // Terrain, obstruction, default and combatant layers are hit, trigger colliders
          // included.
          int layerMask = 1 << LayerMask.NameToLayer("Terrain") | 1 << LayerMask.NameToLayer("Obstruction") | 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Combatant");
          RaycastHit[] hits = Physics.RaycastAll(missRay, weapon.MaxRange, layerMask, QueryTriggerInteraction.Collide);
          // ArmorLocation.Invalid marks a stray hit, the same value a stray onto the targeted building gets.
          if (!this.IsMultiplayer && this.FindSecondaryImpactTarget(hits, attacker, initialTarget, attackPosition, out secondaryTargetId, out secondaryHitLocation, out attackDirection, ref result)) {
            hitLocation = (int)ArmorLocation.Invalid;
          } else {
            // With no stray target, the shot is sent 500 units along the miss direction and
            // hitLocation is reset to 0.
            result = missOrigin + missDirection * 500f;
            hitLocation = 0;
          }
        }
      }
      return result;
    }

    private Vector3 GetBuildingHitPosition(AbstractActor attacker, Building target, Vector3 attackPosition, Weapon weapon, Vector3 origHitPosition) {
      Vector3 result = origHitPosition;
      // First tries each collider centre with line of fire, then adjusts towards the building's
      // LOS target points, and finally projects the chosen point onto the colliders.
      Vector3 sightOrigin = attackPosition + attacker.HighestLOSPosition;
      string guid = target.GUID;
      Vector3 collisionPoint = Vector3.zero;
      bool foundHitPoint = false;
      // Without a building representation the caller's position is returned unchanged.
      if (target.BuildingRep == null) {
        return result;
      }
      foreach (Collider collider in target.GameRep.AllRaycastColliders) {
        if (this.HasLineOfFire(sightOrigin, collider.bounds.center, guid, weapon.MaxRange, out collisionPoint)) {
          result = collider.bounds.center;
          foundHitPoint = true;
          break;
        }
      }
      // Every LOS target point with line of fire is considered, so later points can keep moving
      // the result.
      for (int i = 0; i < target.LOSTargetPositions.Length; i++) {
        if (this.HasLineOfFire(sightOrigin, target.LOSTargetPositions[i], guid, weapon.MaxRange, out collisionPoint)) {
          if (foundHitPoint) {
            // Once a point is found, it is nudged at most 15% towards this LOS point, and only if
            // the nudged point keeps line of fire.
            Vector3 position = Vector3.Lerp(result, target.LOSTargetPositions[i], UnityEngine.Random.Range(0f, 0.15f));
            if (this.HasLineOfFire(sightOrigin, position, guid, weapon.MaxRange, out collisionPoint)) {
              result = position;
            }
          } else {
            Vector3 steppedPosition = result;
            // Each try moves 10% to 60% of the remaining way from the previous try, so the point
            // closes in on the LOS point over at most 10 tries; if none has line of fire, the LOS
            // point itself is used.
            for (int j = 0; j < 10; j++) {
              steppedPosition = Vector3.Lerp(steppedPosition, target.LOSTargetPositions[i], UnityEngine.Random.Range(0.1f, 0.6f));
              if (this.HasLineOfFire(sightOrigin, steppedPosition, guid, weapon.MaxRange, out collisionPoint)) {
                result = steppedPosition;
                foundHitPoint = true;
                break;
              }
            }
            if (!foundHitPoint) {
              result = target.LOSTargetPositions[i];
              foundHitPoint = true;
            }
          }
        }
      }
      Ray ray = new Ray(sightOrigin, result - sightOrigin);
      foreach (Collider targetCollider in target.GameRep.AllRaycastColliders) {
        GameObject colliderObject = targetCollider.gameObject;
        bool activeSelf = colliderObject.activeSelf;
        // Each collider object is switched on for the raycast and restored to its prior active
        // state on both the hit and the no-hit path.
        colliderObject.SetActive(true);
        RaycastHit raycastHit;
        if (targetCollider.Raycast(ray, out raycastHit, 1000f)) {
          colliderObject.SetActive(activeSelf);
          return raycastHit.point;
        }
        colliderObject.SetActive(activeSelf);
      }
      return result;
    }

    public bool FindSecondaryImpactTarget(RaycastHit[] rayInfos, AbstractActor attacker, ICombatant initialTarget, Vector3 attackPosition, out string impactTargetId, out int impactHitLocation, out AttackDirection attackDirection, ref Vector3 impactPoint) {
      impactTargetId = null;
      impactHitLocation = 0;
      attackDirection = AttackDirection.FromFront;
      // Returns false when stray shots are disabled or the ray hit nothing.
      if (!this.Combat.Constants.ToHit.StrayShotsEnabled) {
        return false;
      }
      if (rayInfos.Length < 1) {
        return false;
      }
      RaycastHit raycastHit = rayInfos[0];
      float nearestDistance = float.MaxValue;
      ICombatant combatant = null;
      for (int i = 0; i < rayInfos.Length; i++) {
        // RaycastAll returns hits in no guaranteed order, so the nearest eligible hit is kept by
        // comparing distances.
        if (rayInfos[i].distance < nearestDistance) {
          GameRepresentation hitRep = rayInfos[i].collider.GetComponentInParent<GameRepresentation>();
          ICombatant hitCombatant = null;
          if (hitRep != null) {
            hitCombatant = hitRep.parentCombatant;
            // The attacker, representations without a combatant, and the initial target are
            // skipped; the initial target is kept only when it is a building.
            if (hitCombatant == null || hitCombatant == attacker || (hitCombatant == initialTarget && initialTarget.UnitType != UnitType.Building)) {
              continue;
            }
            // Non-building units must pass the StrayShotsHitUnits switch and the team filter;
            // other filter values accept any team.
            if (!(hitCombatant is Building)) {
              if (!this.Combat.Constants.ToHit.StrayShotsHitUnits) {
                continue;
              }
              switch (this.Combat.Constants.ToHit.StrayShotValidTargets) {
                case StrayShotValidTargets.ENEMIES_ONLY:
                  if (!attacker.team.IsEnemy(hitCombatant.team)) {
                    continue;
                  }
                  break;
                case StrayShotValidTargets.ENEMIES_AND_NEUTRAL:
                  if (!attacker.team.IsEnemy(hitCombatant.team) && !attacker.team.IsNeutral(hitCombatant.team)) {
                    continue;
                  }
                  break;
              }
            }
          } else {
            // Hits without a representation, such as terrain, are accepted unless flimsy; they
            // move the impact point while leaving combatant null.
            DestructibleObject destructible = rayInfos[i].collider.GetComponentInParent<DestructibleObject>();
            if ((destructible != null && destructible.isFlimsy) || rayInfos[i].collider.GetComponentInParent<BattleTech.Rendering.UrbanWarfare.DestructibleUrbanFlimsy>() != null) {
              continue;
            }
          }
          raycastHit = rayInfos[i];
          nearestDistance = raycastHit.distance;
          combatant = hitCombatant;
          impactPoint = rayInfos[i].point;
        }
      }
      if (combatant != null) {
        // A stray onto the targeted building keeps no secondary id and marks the location as
        // Invalid.
        if (combatant == initialTarget && initialTarget.UnitType == UnitType.Building) {
          impactTargetId = null;
          impactHitLocation = (int)ArmorLocation.Invalid;
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, combatant);
        } else {
          impactTargetId = combatant.GUID;
          // The secondary unit's hit location comes from a roll on NetworkRandom.
          impactHitLocation = combatant.GetHitLocation(attacker, this.Combat.NetworkRandom.Float(0f, 1f), 0, 1f);
          attackDirection = this.Combat.HitLocation.GetAttackDirection(attackPosition, combatant);
        }
      }
      // Once past the early checks the result is true, whether or not a combatant was chosen.
      return true;
    }

  }
}
