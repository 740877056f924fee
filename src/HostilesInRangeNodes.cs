/*
 * Four leaf nodes answer yes-or-no questions about the hostiles in the tree's enemyUnits list and
 * give no orders. Each returns Success on the first enemy that passes its test and Failure
 * otherwise. They test whether a visible enemy can be engaged or is within walking or weapon
 * reach, and whether a detected enemy lies within best weapon range plus movement. They also test
 * whether a living enemy is inside this unit's adjusted sensor range, and whether some grid point
 * within walking plus weapon range is within an enemy's direct or indirect fire reach.
 */
using BattleTech;
using InControl;
using System.Collections.Generic;
using UnityEngine;

internal class AreAnyHostilesInWeaponRangeNode : LeafBehaviorNode {
    public AreAnyHostilesInWeaponRangeNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick() {
        // Allies are fetched once, outside the loop, and passed to every visibility check.
        var allAllies = unit.Combat.GetAllAlliesOf(unit);
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant enemy = tree.enemyUnits[i];
            AbstractActor enemyActor = enemy as AbstractActor;
            float distancetoTarget = (enemy.CurrentPosition - unit.CurrentPosition).magnitude;
            // Enemies this unit cannot see from where it stands are skipped, however close they
            // are.
            if (AIUtil.UnitHasVisibilityToTargetFromPosition(unit, enemy, unit.CurrentPosition, allAllies)) {
                // if they're currently within our weapon range add skip this unit; fall through if continuing movement is more appropriate
                if (unit.CanEngageTarget(enemy) || unit.CanDFATargetFromPosition(enemy, unit.CurrentPosition)) {
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
                }
                else if (distancetoTarget <= unit.MaxWalkDistance) {
                    // Being within one walk of an enemy counts as in range even when no weapon
                    // reaches it yet.
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
                } else if (enemyActor?.IsGhosted == true) {
                    // this logic is fairly weird - this also comes into play when the ghosted unit is *not* observable
                    AbstractActor parentECMCarrier = enemyActor.ParentECMCarrier;
                    float scaleFactor = unit.BehaviorTree.GetBehaviorVariableValue(BehaviorVariableName.Float_SignalInWeapRngWhenEnemyGhostedWithinMoveDistance).FloatVal;
                    // The behavior variable blends walk and sprint distance; e.g. walk 120, sprint
                    // 200 and a factor of 0.5 give 160.
                    float moveDistance = Mathf.Lerp(unit.MaxWalkDistance, unit.MaxSprintDistance, scaleFactor);
                    // The jamming radius is read from the first status effect of the carrier's
                    // first aura component.
                    float ecmjammingRadius = parentECMCarrier.AuraComponents[0].componentDef.statusEffects[0].targetingData.range;
                    // Measures to the edge of the carrier's bubble; e.g. a carrier 300 away with
                    // radius 150 leaves 150, so the enemy is dismissed only when the blended move
                    // distance is 150 or less.
                    if (Vector3.Distance(unit.CurrentPosition, parentECMCarrier.CurrentPosition) - ecmjammingRadius >= moveDistance) {
                        // if they're ghosted and the ECM emission radius is farther away than our move distance, dismiss them
                        continue;
                    }
                }

                // Reached for enemies beyond walk distance that are either unghosted or ghosted
                // within reach of the bubble; any firing weapon whose max range covers the
                // distance is enough.
                for (int j = 0; j < unit.Weapons.Count; j++) {
                    Weapon weapon = unit.Weapons[j];
                    if (weapon.CanFire && weapon.MaxRange >= distancetoTarget) {
                        return new BehaviorTreeResults(BehaviorNodeState.Success);
                    }
                }
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}

internal class AreAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode : LeafBehaviorNode {
    public AreAnyDetectedHostilesInWeaponRangePlusSprintDistanceNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick() {
        // find range that is the maximum current weapons range (minus spotting though) plus sprint distance
        float distanceWeCanCover = Mathf.Max(unit.MaxSprintDistance, unit.MaxWalkDistance);
        // Starting from walk distance means a unit without a working weapon still checks walk
        // distance plus movement; e.g. walk 120, sprint 200 and a best weapon range of 600 give a
        // check radius of 800.
        float rangeToCheck = unit.MaxWalkDistance;
        for (int i = 0; i < unit.Weapons.Count; i++) {
            Weapon weapon = unit.Weapons[i];
            if (weapon.CanFire) {
                rangeToCheck = Mathf.Max(weapon.MaxRange, rangeToCheck);
            }
        }
        
        // now see if there are any visible enemies on that range
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant enemy = tree.enemyUnits[i];
            // Uses the team's visibility, so enemies that only allies can see still count.
            if (!enemy.IsDead && unit.team.VisibilityToTarget(enemy) != VisibilityLevel.None) {
                float distanceToTarget = (enemy.CurrentPosition - unit.CurrentPosition).magnitude;
                if (distanceToTarget < (rangeToCheck + distanceWeCanCover)) {
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
                }
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}

internal class AreAnyHostilesInDetectionRangeOfThisUnitNode : LeafBehaviorNode {
    public AreAnyHostilesInDetectionRangeOfThisUnitNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick() {
        for (int i = 0; i < tree.enemyUnits.Count; i++) {
            ICombatant enemy = tree.enemyUnits[i];
            if (!enemy.IsDead) {
                float distanceToTarget = (enemy.CurrentPosition - unit.CurrentPosition).magnitude;

                // The sensor range is adjusted against the enemy only when it is an actor;
                // buildings and other combatants pass null.
                float adjustedSensorRange = unit.Combat.LOS.GetAdjustedSensorRange(unit, enemy is AbstractActor ? enemy as AbstractActor : null);
                bool isObservable = distanceToTarget < adjustedSensorRange;

                if (isObservable) {
                    // Always Success on this branch, since isObservable is true here.
                    return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(isObservable);
                }
            }
        }

        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(false);
    }
}

internal class DoAnyMovesYieldLOFToAnyHostileNode : LeafBehaviorNode {
    public DoAnyMovesYieldLOFToAnyHostileNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

    protected override BehaviorTreeResults Tick() {

        float walkDist = unit.MovementCaps.MaxWalkDistance;
        float maxRange = AIUtil.GetMaxWeaponRange(unit);
        // Radius in hex steps, rounded up; e.g. walk 100 plus weapon range 500 over a hex width of
        // 35 is about 17.1, which rounds up to 18.
        int walkPlusRangeRadius = Mathf.CeilToInt((walkDist + maxRange) / unit.Combat.HexGrid.HexWidth);
        if (walkPlusRangeRadius == 0) {
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        List<Vector3> pointsAroundUnit = unit.Combat.HexGrid.GetGridPointsAroundPointWithinRadius(unit.CurrentPosition, walkPlusRangeRadius);
        // Three lists parallel to enemyUnits, one slot per enemy, so the point loop can read them
        // with the same index m; dead or non-actor enemies keep false and zero.
        List<bool> hasIndirectFireWeapon = new List<bool>();
        List<float> biggestDirectWeapRange = new List<float>();
        List<float> biggestIndirectWeapRange = new List<float>();
        for (int j = 0; j < unit.BehaviorTree.enemyUnits.Count; j++) {
            hasIndirectFireWeapon.Add(false);
            biggestDirectWeapRange.Add(0f);
            biggestIndirectWeapRange.Add(0f);
            AbstractActor enemy = (object)unit.BehaviorTree.enemyUnits[j] as AbstractActor;
            if (enemy != null && !enemy.IsDead) {
                for (int k = 0; k < enemy.Weapons.Count; k++) {
                    Weapon weapon = enemy.Weapons[k];
                    if (weapon.CanFire) {
                        if (weapon.IndirectFireCapable) {
                            hasIndirectFireWeapon[j] = true;
                            biggestIndirectWeapRange[j] = Mathf.Max(biggestIndirectWeapRange[j], weapon.MaxRange);
                        }
                        else {
                            biggestDirectWeapRange[j] = Mathf.Max(biggestDirectWeapRange[j], weapon.MaxRange);
                        }
                    }
                }
            }
        }
        for (int l = 0; l < pointsAroundUnit.Count; l++) {
            Vector3 point = pointsAroundUnit[l];
            for (int m = 0; m < unit.BehaviorTree.enemyUnits.Count; m++) {
                ICombatant targetCombatant = unit.BehaviorTree.enemyUnits[m];
                Vector3 collisionWorldPos = Vector3.zero;
                Vector3 forward = point - targetCombatant.CurrentPosition;
                // Traces line of fire between this unit standing at the candidate point and the
                // enemy; only direct weapons use the result.
                LineOfFireLevel lineOfFire = unit.Combat.LOFCache.GetLineOfFire(unit, point, targetCombatant, targetCombatant.CurrentPosition, Quaternion.LookRotation(forward), out collisionWorldPos);
                float distance = (point - targetCombatant.CurrentPosition).magnitude;
                // Indirect weapons need only range, while direct weapons need both range and an
                // unblocked line; the first point and enemy that pass end the search.
                if ((lineOfFire != LineOfFireLevel.LOFBlocked && distance < biggestDirectWeapRange[m]) || (hasIndirectFireWeapon[m] && distance < biggestIndirectWeapRange[m])) {
                    return new BehaviorTreeResults(BehaviorNodeState.Success);
                }
            }
        }
        return new BehaviorTreeResults(BehaviorNodeState.Failure);
    }
}
