/*
 * Leaf nodes for a BattleTech AI behavior tree, all sharing state held on the tree: the
 * `enemyUnits` list and the `movementCandidateLocations` list. The filter and find nodes narrow or
 * rebuild `enemyUnits`, in some cases from the team's cache of last-detected enemy positions. The
 * move nodes walk `enemyUnits` in list order and return a `MovementOrderInfo` for the first enemy
 * they can path toward. The generate nodes append `MoveDestination` candidates and drop sampled
 * nodes outside the unit's stay-inside region. The sprint generator looks at candidates already in
 * the list, so it has to run after the walking, backward and jump generators for its duplicate-hex
 * check to have anything to compare against.
 */
using BattleTech;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MechEngineer.Features.BehaviorTreeFixes
{
  /// <summary>
  /// When the behavior variable is set, removes every enemy with a priority above zero. It returns
  /// Success even if that leaves `enemyUnits` empty, so later nodes must handle an empty list.
  /// </summary>
  class MaybeFilterOutPriorityTargetsNode : LeafBehaviorNode
  {
    public MaybeFilterOutPriorityTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      if (tree.GetBehaviorVariableValue(BehaviorVariableName.Bool_ProhibitTargetingPriorityTargetsAfterBeingTargeted).BoolVal)
      {
        // `RemoveAll` edits the shared list in place, so any other holder of this same list object
        // sees the removal too.
        tree.enemyUnits.RemoveAll(x => tree.TargetPriorityForUnit(x) > 0);
      }

      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Narrows `enemyUnits` to enemies that targeted this unit recently, but only when at least one
  /// such enemy exists; otherwise the list is left as it was. Succeeds exactly when the list still
  /// has entries.
  /// </summary>
  class FilterKeepingRecentAttackersNode : LeafBehaviorNode
  {
    public FilterKeepingRecentAttackersNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    /// <summary>
    /// Returns on the first recent attacker found, so the cost is at most one check per enemy.
    /// </summary>
    private bool hasRecentAttacker()
    {
      for (int i = 0; i < tree.enemyUnits.Count; i++)
      {
        ICombatant iCombatant = tree.enemyUnits[i];
        if (didUnitAttackRecently(iCombatant))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Only `AbstractActor` attackers can count; buildings and other non-actor combatants always
    /// give false.
    /// </summary>
    private bool didUnitAttackRecently(ICombatant attacker)
    {
      var attackerActor = attacker as AbstractActor;
      if (attackerActor == null)
      {
        return false;
      }
      // Threshold in phases, read fresh from the behavior variables on each call.
      int intVal = tree.GetBehaviorVariableValue(BehaviorVariableName.Int_RecentTargetThresholdPhases).IntVal;
      // Recent means the unit has a record for this attacker's GUID and the phases elapsed since
      // then are at or under the threshold. Example: 10 elapsed phases, last targeted at 8 and a
      // threshold of 2 gives 2 <= 2, so recent; one phase later it is 3 and the attacker no longer
      // counts.
      return unit.LastTargetedPhaseNumberByAttackerGUID.ContainsKey(attackerActor.GUID) && unit.Combat.TurnDirector.TotalElapsedPhases - unit.LastTargetedPhaseNumberByAttackerGUID[attackerActor.GUID] <= intVal;
    }
    protected override BehaviorTreeResults Tick()
    {
      // Without this guard, `FindAll` would empty the list whenever nobody attacked recently, and
      // the node would fail instead of keeping all enemies.
      if (hasRecentAttacker())
      {
        // Unlike `RemoveAll` above, `FindAll` builds a new list and replaces the tree's reference.
        tree.enemyUnits = tree.enemyUnits.FindAll(x => didUnitAttackRecently(x));
      }
      return new BehaviorTreeResults((tree.enemyUnits.Count > 0) ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Rebuilds `enemyUnits` from the team's last-detected enemy positions. Dead actors and those
  /// last seen outside the map bounds are dropped. Fails when no enemy is left.
  /// </summary>
  class FindPreviouslySeenEnemiesNode : LeafBehaviorNode
  {
    public FindPreviouslySeenEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      // A fresh list discards whatever earlier nodes put in `enemyUnits`.
      this.tree.enemyUnits = new List<ICombatant>();
      foreach (AbstractActor abstractActor in this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations.Keys)
      {
        if (!abstractActor.IsDead)
        {
          Vector3 lastSeenLocation = this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations[abstractActor];
          if (this.unit.Combat.MapMetaData.IsWithinBounds(lastSeenLocation) && !this.tree.enemyUnits.Contains(abstractActor))
          {
            this.tree.enemyUnits.Add(abstractActor);
          }
        }
      }

      return new BehaviorTreeResults((this.tree.enemyUnits.Count > 0) ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Same rebuild as `FindPreviouslySeenEnemiesNode`, except it also leaves out targets the tree
  /// reports as ignored.
  /// </summary>
  class FindPreviouslySeenNonHackedEnemiesNode : LeafBehaviorNode
  {
    public FindPreviouslySeenNonHackedEnemiesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      this.tree.enemyUnits = new List<ICombatant>();
      foreach (AbstractActor abstractActor in this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations.Keys)
      {
        if (!abstractActor.IsDead && !this.tree.IsTargetIgnored(abstractActor)) // skip ignored units
        {
          Vector3 lastSeenLocation = this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations[abstractActor];
          if (this.unit.Combat.MapMetaData.IsWithinBounds(lastSeenLocation) && !this.tree.enemyUnits.Contains(abstractActor))
          {
            this.tree.enemyUnits.Add(abstractActor);
          }
        }
      }

      return new BehaviorTreeResults((this.tree.enemyUnits.Count > 0) ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Delegates the attack decision to `AttackEvaluator.MakeAttackOrder` with its flag set to true.
  /// A failure is logged, but the result is passed back unchanged.
  /// </summary>
  class ExecuteStationaryAttackNode : LeafBehaviorNode
  {
    public ExecuteStationaryAttackNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      BehaviorTreeResults behaviorTreeResults = AttackEvaluator.MakeAttackOrder(this.unit, true);
      if (behaviorTreeResults.nodeState == BehaviorNodeState.Failure)
      {
        LogAI(this.unit, "Failed to make stationary attack!!", "AI.BehaviorNodes");
      }

      return behaviorTreeResults;
    }
  }

  /// <summary>
  /// Succeeds when any living enemy is within 20% of the unit's ideal weapon distance, on either
  /// side.
  /// </summary>
  class CloseToIdealRangeNode : LeafBehaviorNode
  {
    public CloseToIdealRangeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      float idealDistance = AppetitivePreferInIdealWeaponRangeHostileFactor.CalcIdealDistance(unit);
      // An ideal distance under 1 is treated as no usable range, which also keeps the division
      // below away from zero.
      if (idealDistance < 1f)
      {
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
      }

      for (int i = 0; i < this.unit.BehaviorTree.enemyUnits.Count; i++)
      {
        ICombatant cbt = this.unit.BehaviorTree.enemyUnits[i];
        if (!cbt.IsDead)
        {
          // Example: with an ideal of 300, an enemy at 330 gives 1.1 and one at 250 gives about
          // 0.83, and both succeed. One at 360 gives exactly 1.2 and fails, because both bounds
          // are strict.
          float distanceRatio = (cbt.CurrentPosition - this.unit.CurrentPosition).magnitude / idealDistance;
          if ((distanceRatio < 1.2f) && (distanceRatio > 0.8f))
          {
            return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(true);
          }
        }
      }

      return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
  }

  /// <summary>
  /// Only mechs can pass. Succeeds on the first enemy the unit can engage. While the unit has a
  /// weapon that can fire, enemy mechs that would win the melee exchange by more than the
  /// behavior-variable cap are skipped. Non-mech enemies go straight to the engage check.
  /// </summary>
  class CanMeleeHostileTargetsNode : LeafBehaviorNode
  {
    public CanMeleeHostileTargetsNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      var myMech = unit as Mech;

      if (myMech == null)
      {
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
      }

      bool foundWeapon = false;
      for (int j = 0; j < this.unit.Weapons.Count; j++)
      {
        if (unit.Weapons[j].CanFire)
        {
          foundWeapon = true;
          break;
        }
      }

      // With no fireable weapon, melee is the only way to deal damage, so the damage-ratio cap is
      // not applied.
      var preferMeleeWithWeapons = foundWeapon;
      for (int i = 0; i < unit.BehaviorTree.enemyUnits.Count; i++)
      {
        ICombatant cbt = unit.BehaviorTree.enemyUnits[i];
        var enemyMech = cbt as Mech;

        if (enemyMech != null)
        {
          float enemyDamageTotal = AIUtil.ExpectedDamageForMeleeAttackUsingUnitsBVs(enemyMech, unit, enemyMech.CurrentPosition, myMech.CurrentPosition, false, unit);
          float ourDamageTotal = AIUtil.ExpectedDamageForMeleeAttackUsingUnitsBVs(myMech, enemyMech, myMech.CurrentPosition, enemyMech.CurrentPosition, false, unit);
          // This also prevents dividing by zero below. Note that an enemy mech we can't damage is
          // skipped before the engage check, so it can never make the node succeed.
          if (ourDamageTotal <= 0f)
          {
            continue; // we couldn't damage them, so don't count the ratio math
          }
          // Example: an expected 40 damage from the enemy against 20 from us gives a ratio of 2.
          // With a cap of 1.5, that enemy is skipped while we still have fireable weapons.
          float ratio = enemyDamageTotal/ourDamageTotal;
          if (preferMeleeWithWeapons && ratio > unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_MeleeDamageRatioCap).FloatVal)
          {
            continue; // the enemy will do too much damage to us, don't melee it
          }
        }
        if (unit.CanEngageTarget(cbt))
        {
          return new BehaviorTreeResults(BehaviorNodeState.Success);
        }
      }

      return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Tries two passes over `enemyUnits` and returns the first order found; otherwise Failure. The
  /// first pass considers only enemies detectable from the current position. It plans a point that
  /// stops standoff distance short of the enemy, requires some weapon to fire from there, and paths
  /// with 80% of the cost budget. The second pass is a fallback for any enemy: no firing check, the
  /// full budget, and a sprinting order that faces the enemy.
  /// </summary>
  class MoveTowardsHighestPriorityEnemyNode : LeafBehaviorNode
  {
    public MoveTowardsHighestPriorityEnemyNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }
 
    /// <summary>
    /// Returns the shortest `LongRange` among weapons that can fire, or `float.MaxValue` with
    /// `foundWeapon` false when none can fire.
    /// </summary>
    private float getMinWeaponRange(out bool foundWeapon)
    {
      float result = float.MaxValue;
      foundWeapon = false;
      for (int j = 0; j < this.unit.Weapons.Count; j++)
      {
        Weapon weapon = unit.Weapons[j];
        if (weapon.CanFire)
        {
          result = Mathf.Min(result, weapon.LongRange);
          foundWeapon = true;
        }
      }
      return result;
    }

    protected override BehaviorTreeResults Tick()
    {
      Vector3 currentPosition = this.unit.CurrentPosition;
      // Standoff is at least 20 and is raised to the largest `MinRange` of any weapon, including
      // weapons that can't fire. Example: weapons with `MinRange` 90 and 0 give 90.
      float standoffDistance = 20f;
      foreach (Weapon weapon in this.unit.Weapons)
      {
        float minRange = weapon.MinRange;
        standoffDistance = Mathf.Max(standoffDistance, minRange);
      }
      // The foreach casts each `ICombatant` to `AbstractActor`, so this loop requires `enemyUnits`
      // to hold only actors; any other entry would throw `InvalidCastException`.
      foreach (AbstractActor abstractActor in this.tree.enemyUnits)
      {
        if (AIUtil.UnitHasDetectionToTargetFromCurrentPosition(unit, abstractActor))
        {
          this.LogAI("Considering moving towards " + abstractActor.Description.Name, "AI.BehaviorNodes");
          Vector3 toEnemy = abstractActor.CurrentPosition - currentPosition;
          float magnitude = toEnemy.magnitude;
          // An enemy already inside standoff distance is passed over; this node never backs away
          // from it.
          if (magnitude < standoffDistance)
          {
            this.LogAI("trying to attack, but too close", "AI.BehaviorNodes");
          }
          else
          {
            // Example: an enemy 200 away with a standoff of 90 clamps the move vector to 110, so
            // the destination lands 90 short of the enemy.
            float moveDistance = magnitude - standoffDistance;
            toEnemy = Vector3.ClampMagnitude(toEnemy, moveDistance);
            Vector3 destination = currentPosition + toEnemy;

            destination = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, destination);
            destination = AIUtil.MaybeClipMovementDestinationToStayWithinLanceSpread(unit, destination);

            // If region and lance-spread clipping leave less than 1 unit of movement, this enemy
            // offers no real move, so the next one is tried.
            if ((destination - this.unit.CurrentPosition).magnitude < 1f) continue;

            this.LogAI("Found a path to my target", "AI.BehaviorNodes");
            List<Weapon> firingWeapons = new List<Weapon>();
            for (int l = 0; l < this.unit.Weapons.Count; l++)
            {
              Weapon weapon = this.unit.Weapons[l];
              // Each weapon is tested as if the unit stood at the destination facing the enemy.
              if (weapon.CanFire && weapon.WillFireAtTargetFromPosition(abstractActor, destination, Quaternion.LookRotation(abstractActor.CurrentPosition - destination)))
              {
                this.LogAI("Found a weapon that will shoot at my target", "AI.BehaviorNodes");
                firingWeapons.Add(weapon);
              }
            }
            if (firingWeapons.Count > 0)
            {
              bool foundWeapon = false;
              float minWeaponRange = getMinWeaponRange(out foundWeapon);
              // `minWeaponRange` is passed to the pathfinder below; for ghosted targets it is
              // capped at the unit's walk distance.
              if (abstractActor?.IsGhosted == true)
              {
                //  if we have a weapon, don't go straight to max range, because ranges can be reduced by weather and we might not have line of fire at max
                minWeaponRange = Mathf.Min(minWeaponRange,unit.MaxWalkDistance);
              }
              // Only 80% of the unit's path cost budget is used for this pass; the fallback pass
              // uses all of it.
              float maxCost = this.unit.Pathing.MaxCost * 0.8f;
              // The order faces the planned destination point, not the enemy's position.
              Vector3 lookAtDirection = destination;
              List<Vector3> pathToDestination = DynamicLongRangePathfinder.GetPathToDestination(destination, maxCost, this.unit, false, minWeaponRange);
              if (pathToDestination == null || pathToDestination.Count == 0)
              {
                continue;
              }
              PathNodeGrid patherGrid = this.unit.Pathing.CurrentGrid;
              PathNode path = this.unit.Pathing.UpdateAIPath(destination, lookAtDirection, MoveType.Walking);
              // Takes the closest valid node along the long-range path within the budget. A null
              // result means no usable node, and the next enemy is tried.
              path = AIUtil.GetPrunedClosestValidPathNode(this.unit, patherGrid, this.unit.Combat, maxCost, pathToDestination);
              if (path == null)
              {
                continue;
              }
              Vector3 position = path.Position;
              Vector3 unitPosition = this.unit.CurrentPosition;
              AIUtil.LogAI(string.Format("issuing order from [{0} {1} {2}] to [{3} {4} {5}] looking at [{6} {7} {8}]", new object[]
                 {
                    unitPosition.x,
                    unitPosition.y,
                    unitPosition.z,
                    position.x,
                    position.y,
                    position.z,
                    lookAtDirection.x,
                    lookAtDirection.y,
                    lookAtDirection.z
                 }), "AI.DecisionMaking");
              // The unit moves to the pruned node, which can fall short of the planned
              // destination.
              return new BehaviorTreeResults(BehaviorNodeState.Success)
              {
                orderInfo = new MovementOrderInfo(position, lookAtDirection),
                debugOrderString = string.Format("{0} moving toward target: {1} dest: {2}", name, abstractActor.DisplayName, destination)
              };
            }
            this.LogAI("But cannot find firing solution to my target", "AI.BehaviorNodes");
          }
        }
      }
      // Fallback pass, reached only when no detected enemy produced a firing-solution order.
      foreach (AbstractActor enemy in this.tree.enemyUnits)
      {
        bool foundWeapon = false;
        var minWeaponRange = getMinWeaponRange(out foundWeapon);
        // With no fireable weapon, a substitute range is used: the jump distance for a mech with
        // working jumpjets, or one hex width otherwise.
        if (!foundWeapon)
        {
          // there's no real sencical way to know how to close distance of your melee attack and specialization is the troublelsome part
          // instead of rewriting the behavior tree to do this, just increase the target loop to base off the leg attack and just validate that
          // the potential path moving is more than 1 hex.
          var myMech = unit as Mech;
          if (myMech != null && unit.WorkingJumpjets > 0)
          {
            minWeaponRange = myMech.JumpDistance;
          }
          else
          {
            minWeaponRange = unit.Combat.HexGrid.HexWidth;
          }
        }
        // Applied after the substitute range as well, so a ghosted target caps even the jump
        // distance at the walk distance.
        if (enemy?.IsGhosted == true)
        {
          //  if we have a weapon, don't go straight to max range, because ranges can be reduced by weather and we might not have line of fire at max
          minWeaponRange = Mathf.Min(minWeaponRange,unit.MaxWalkDistance);
        }

        this.LogAI("Considering moving towards " + enemy.Description.Name, "AI.BehaviorNodes");
        Vector3 enemyPosition = enemy.CurrentPosition;
        Vector3 toEnemy = enemyPosition - currentPosition;
        float magnitude = toEnemy.magnitude;
        if (magnitude < standoffDistance)
        {
          this.LogAI("trying to attack, but too close", "AI.BehaviorNodes");
        }
        else
        {
          float moveDistance = magnitude - standoffDistance;
          toEnemy = Vector3.ClampMagnitude(toEnemy, moveDistance);
          Vector3 destination = currentPosition + toEnemy;

          destination = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, destination);
          destination = AIUtil.MaybeClipMovementDestinationToStayWithinLanceSpread(unit, destination);
          // This pass uses the full path cost budget.
          float maxCost = this.unit.Pathing.MaxCost;
          List<Vector3> pathToDestination = DynamicLongRangePathfinder.GetPathToDestination(destination, maxCost, this.unit, false, minWeaponRange);
          if (pathToDestination != null && pathToDestination.Count != 0)
          {
            // Here `UpdateAIPath` runs before `CurrentGrid` is read, the reverse of the order used
            // in the first pass.
            unit.Pathing.UpdateAIPath(destination, enemyPosition, MoveType.Walking);
            PathNodeGrid patherGrid = unit.Pathing.CurrentGrid;
            PathNode pathNode = AIUtil.GetPrunedClosestValidPathNode(unit, patherGrid, unit.Combat, maxCost, pathToDestination);
            if (pathNode != null)
            {
              Vector3 position = pathNode.Position;
              Vector3 unitPosition = unit.CurrentPosition;
              AIUtil.LogAI(string.Format("issuing order from [{0} {1} {2}] to [{3} {4} {5}]", new object[]
              {
									unitPosition.x,
                 unitPosition.y,
                 unitPosition.z,
                 position.x,
                 position.y,
                 position.z
              }), "AI.DecisionMaking");
              this.LogAI("Found a path to my target", "AI.BehaviorNodes");
              // The fallback order sprints and faces the enemy's current position.
              return new BehaviorTreeResults(BehaviorNodeState.Success)
              {
                orderInfo = new MovementOrderInfo(position, enemyPosition)
                {
                  IsSprinting = true
                },
                debugOrderString = string.Format("{0} (no firing solution) moving toward target: {1} dest: {2}", name, enemy.DisplayName, position)
              };
            }
          }
        }
      }
      this.LogAI("Can not find anywhere to move.", "AI.BehaviorNodes");
      return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Moves toward the first enemy in list order that has a usable location. Buildings use their
  /// current position; actors use their last-detected position from the team cache. Actors never
  /// detected, or last seen out of bounds, are skipped. A target already close enough gets a
  /// turn-in-place order; otherwise the unit sprints along a long-range path to a pruned node
  /// facing the target. Fails when no enemy yields an order.
  /// </summary>
  class MoveTowardsHighestPriorityEnemyLastSeenLocationNode : LeafBehaviorNode
  {
    public MoveTowardsHighestPriorityEnemyLastSeenLocationNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      for (int i = 0; i < this.tree.enemyUnits.Count; i++)
      {
        ICombatant cbt = this.tree.enemyUnits[i];
        this.LogAI("Considering moving towards " + cbt.Description.Name, "AI.BehaviorNodes");
        if (!cbt.IsDead)
        {
          // Despite its name, this holds the target's location, not this unit's.
          Vector3 currentPosition;
          if (cbt.UnitType == UnitType.Building)
          {
            currentPosition = cbt.CurrentPosition;
          }
          else
          {
            AbstractActor abstractActor = cbt as AbstractActor;
            if (abstractActor == null || !this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations.ContainsKey(abstractActor) || !this.unit.Combat.MapMetaData.IsWithinBounds(this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations[abstractActor]))
            {
              continue;
            }
            currentPosition = this.unit.team.VisibilityCache.previouslyDetectedEnemyLocations[abstractActor];
          }

          // Clipping to the stay-inside region can shift the target point, and the distance check
          // below uses the clipped point.
          currentPosition = RegionUtil.MaybeClipMovementDestinationToStayInsideRegion(unit, currentPosition);

          // Inside the game's rotate-in-place threshold, the order keeps the unit where it is and
          // only turns it toward the target.
          if (((currentPosition - this.unit.CurrentPosition).magnitude) < unit.Combat.Constants.MoveConstants.RotateInPlaceThreshold)
          {
            BehaviorTreeResults result = new BehaviorTreeResults(BehaviorNodeState.Success);
            result.orderInfo = new MovementOrderInfo(unit.CurrentPosition, currentPosition)
            {
              IsSprinting = false
            };
            result.debugOrderString = string.Format("{0} turning toward target: {1} dest: {2}", name, cbt.DisplayName, currentPosition);
            return result;
          }

          this.unit.Pathing.UpdateAIPath(currentPosition, currentPosition, MoveType.Walking);
          Vector3 targetPosition = currentPosition;
          float maxCost = this.unit.Pathing.MaxCost;
          // The unit's absolute spotter distance is passed as the last pathfinder argument, in
          // place of the weapon range used by the other move node.
          List<Vector3> pathToDestination = DynamicLongRangePathfinder.GetPathToDestination(currentPosition, maxCost, this.unit, false, this.unit.SpotterDistanceAbsolute);
          if (pathToDestination != null && pathToDestination.Count != 0)
          {
            PathNodeGrid patherGrid = unit.Pathing.CurrentGrid;
            PathNode pathNode = AIUtil.GetPrunedClosestValidPathNode(unit, patherGrid, unit.Combat, maxCost, pathToDestination);
            if (pathNode != null)
            {
              Vector3 position = pathNode.Position;
              Vector3 unitPosition = this.unit.CurrentPosition;
              this.LogAI(string.Format("issuing order from [{0} {1} {2}] to [{3} {4} {5}] looking at [{6} {7} {8}]", new object[]
              {
                unitPosition.x,
                unitPosition.y,
                unitPosition.z,
                position.x,
                position.y,
                position.z,
                targetPosition.x,
                targetPosition.y,
                targetPosition.z
              }), "AI.BehaviorNodes");
              this.LogAI("Found a path to my target", "AI.BehaviorNodes");
              return new BehaviorTreeResults(BehaviorNodeState.Success)
              {
                orderInfo = new MovementOrderInfo(position, targetPosition)
                {
                  IsSprinting = true
                },
                debugOrderString = string.Format("{0} (no firing solution) moving toward target: {1} dest: {2}", name, cbt.DisplayName, position)
              };
            }
          }
        }
      }

      this.LogAI("Can not find anywhere to move.", "AI.BehaviorNodes");
      return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
  }

  /// <summary>
  /// Appends every sampled walking node as a candidate; earlier candidates are kept, since the list
  /// is not cleared here. When the unit has a stay-inside region, nodes in cells whose region list
  /// lacks that GUID are dropped. Cells without layer data or without a region list are kept.
  /// </summary>
  class GenerateForwardMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateForwardMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      var nodes = this.unit.Pathing.getGrid(MoveType.Walking).GetSampledPathNodes();
      // A null GUID means no region constraint, and every sampled node is added.
      string regionGuid = RegionUtil.GetStayInsideRegionGUID(unit);

      for (int i = 0; i < nodes.Count; i++)
      {
        if (regionGuid != null)
        {
          var mapCell = unit.Combat.MapMetaData.GetCellAt(nodes[i].Position);
          if (mapCell != null)
          {
            var cell = mapCell.MapEncounterLayerDataCell;
            if (cell != null && cell.regionGuidList != null && !cell.regionGuidList.Contains(regionGuid))
            {
              continue;
            }
          }
        }

        this.tree.movementCandidateLocations.Add(new MoveDestination(nodes[i], MoveType.Walking));
      }
      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Same region filtering as the forward generator, applied to the backward grid, and candidates
  /// are tagged `Backward`.
  /// </summary>
  class GenerateReverseMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateReverseMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      var nodes = this.unit.Pathing.getGrid(MoveType.Backward).GetSampledPathNodes();
      string regionGuid = RegionUtil.GetStayInsideRegionGUID(unit);

      for (int i = 0; i < nodes.Count; i++)
      {
        // Nodes within 1 unit of the current position, measured in 2D, are not real moves and are
        // skipped.
        if (AIUtil.Get2DDistanceBetweenVector3s(nodes[i].Position, unit.CurrentPosition) < 1f) continue;
        if (regionGuid != null)
        {
          var mapCell = unit.Combat.MapMetaData.GetCellAt(nodes[i].Position);
          if (mapCell != null)
          {
            var cell = mapCell.MapEncounterLayerDataCell;
            if (cell != null && cell.regionGuidList != null && !cell.regionGuidList.Contains(regionGuid))
            {
              continue;
            }
          }
        }

        // there isn't a consistent way to validate we can get somewhere in reverse, so just do it if regardless.
        tree.movementCandidateLocations.Add(new MoveDestination(nodes[i], MoveType.Backward));
      }

      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Non-mech units succeed without adding anything. For each enemy actor the mech can engage,
  /// every melee destination that passes the region filter is added, tagged with that enemy as the
  /// melee target.
  /// </summary>
  class GenerateMeleeMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateMeleeMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      var myMech = this.unit as Mech;


      if (myMech == null)
      {
        return new BehaviorTreeResults(BehaviorNodeState.Success);
      }

      string regionGuid = RegionUtil.GetStayInsideRegionGUID(unit);

      for (int i = 0; i < this.unit.BehaviorTree.enemyUnits.Count; i++)
      {
        ICombatant cbt = this.unit.BehaviorTree.enemyUnits[i];
        if (myMech.CanEngageTarget(cbt))
        {
          var enemyActor = cbt as AbstractActor;
          if (enemyActor != null)
          {
            List<PathNode> meleeDestsForTarget = myMech.Pathing.GetMeleeDestsForTarget(enemyActor);
            for (int k = 0; k < meleeDestsForTarget.Count; k++)
            {
              PathNode pathNode = meleeDestsForTarget[k];
              if (regionGuid != null)
              {
                var mapCell = unit.Combat.MapMetaData.GetCellAt(pathNode.Position);
                if (mapCell != null)
                {
                  var cell = mapCell.MapEncounterLayerDataCell;
                  if (cell != null && cell.regionGuidList != null && !cell.regionGuidList.Contains(regionGuid))
                  {
                    continue;
                  }
                }
              }
              this.tree.movementCandidateLocations.Add(new MeleeMoveDestination(pathNode, enemyActor));
            }
          }
        }
      }

      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Adds jump candidates only for mechs with working jumpjets; other units succeed with nothing
  /// added. Nodes that are not real moves, that would push heat past the acceptable level, or that
  /// fall outside the region are dropped.
  /// </summary>
  class GenerateJumpMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateJumpMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      var myMech = this.unit as Mech;

      if (myMech != null && myMech.WorkingJumpjets > 0)
      {
        string regionGuid = RegionUtil.GetStayInsideRegionGUID(unit);
        var nodes = this.unit.JumpPathing.GetSampledPathNodes();

        for (int i = 0; i < nodes.Count; i++)
        {
          if (AIUtil.Get2DDistanceBetweenVector3s(nodes[i].Position, unit.CurrentPosition) < 1f) continue;
          // don't send the MeCH anywhere that will give it too much heat
          if (((float)myMech.CalcJumpHeat((nodes[i].Position - unit.CurrentPosition).magnitude) + myMech.CurrentHeat) > AIUtil.GetAcceptableHeatLevelForMech(myMech))
          {
            continue;
          }

          if (regionGuid != null)
          {
            var mapCell = unit.Combat.MapMetaData.GetCellAt(nodes[i].Position);
            if (mapCell != null)
            {
              var cell = mapCell.MapEncounterLayerDataCell;
              if (cell != null && cell.regionGuidList != null && !cell.regionGuidList.Contains(regionGuid))
              {
                continue;
              }
            }
          }

          this.tree.movementCandidateLocations.Add(new MoveDestination(nodes[i], MoveType.Jumping));
        }
      }

      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Adds a single candidate for standing still: the walking grid's start cell at the unit's
  /// current position, with its current heading reduced to one of eight directions, tagged
  /// `MoveType.None`.
  /// </summary>
  class GenerateStationaryMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateStationaryMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      Point startPoint = this.unit.Pathing.getGrid(MoveType.Walking).Start;
      float y = this.unit.CurrentRotation.eulerAngles.y;
      MoveDestination item = new MoveDestination(new PathNode(null, startPoint.X, startPoint.Z, this.unit.CurrentPosition, PathingUtil.FloatAngleTo8Angle(y), null, null, this.unit), MoveType.None);
      this.tree.movementCandidateLocations.Add(item);
      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }
  }

  /// <summary>
  /// Adds sprint candidates, falling back to the walking grid and tag when the unit can't sprint.
  /// Unless `Bool_SprintToRegularLocations` is set, a node is skipped when its hex already holds a
  /// walking, backward or jump candidate. This relies on those generators having run first.
  /// </summary>
  class GenerateSprintMoveCandidatesNode : LeafBehaviorNode
  {
    public GenerateSprintMoveCandidatesNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit)
    {
    }

    protected override BehaviorTreeResults Tick()
    {
      // When the unit can't sprint and the flag is off, walking nodes are checked against
      // candidates the forward generator may already have added for the same hexes.
      MoveType theMoveType = ((this.unit.CanSprint) ? MoveType.Sprinting : MoveType.Walking);
      var nodes = this.unit.Pathing.getGrid(theMoveType).GetSampledPathNodes();
      string regionGuid = RegionUtil.GetStayInsideRegionGUID(unit);
      bool slideToRegularLocations = this.unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Bool_SprintToRegularLocations).BoolVal;

      for (int i = 0; i < nodes.Count; i++)
      {
        var node = nodes[i];
        if (slideToRegularLocations || !nodeHasRegularMove(node))
        {
          if (regionGuid != null)
          {
            var mapCell = unit.Combat.MapMetaData.GetCellAt(nodes[i].Position);
            if (mapCell != null)
            {
              var cell = mapCell.MapEncounterLayerDataCell;
              if (cell != null && cell.regionGuidList != null && !cell.regionGuidList.Contains(regionGuid))
              {
                continue;
              }
            }
          }

          this.tree.movementCandidateLocations.Add(new MoveDestination(nodes[i], theMoveType));
        }
      }

      return new BehaviorTreeResults(BehaviorNodeState.Success);
    }

    /// <summary>
    /// Rounds both positions to axial hex coordinates and compares them by linear scan, so the cost
    /// grows with candidates times sampled nodes. Candidates of other move types, such as the
    /// stationary `None` entry, never block a hex.
    /// </summary>
    private bool nodeHasRegularMove(PathNode node)
    {
      Vector2 hexAxial = unit.Combat.HexGrid.HexAxialRound(unit.Combat.HexGrid.CartesianToHexAxial(node.Position));
      for (int i = 0; i < this.tree.movementCandidateLocations.Count; i++)
      {
        var itr = this.tree.movementCandidateLocations[i];
        if (unit.Combat.HexGrid.HexAxialRound(unit.Combat.HexGrid.CartesianToHexAxial(itr.PathNode.Position)) == hexAxial)
        {
          if (itr.MoveType == MoveType.Walking || itr.MoveType == MoveType.Backward || itr.MoveType == MoveType.Jumping)
          {
            return true;
          }
        }
      }

      return false;
    }
  }
}
