namespace BattleTech
{
    /// <summary>
    /// InfluenceMap factor that prefers to be at the ideal weapon range to a hostile.
    /// </summary>
    public class AppetitivePreferInIdealWeaponRangeHostileFactor : InfluenceMapHostileFactor
    {
        // used to cache current ideal distance to hostiles during evaluation
        // this is okay, because this factor has no hostile influence, i.e. that it's free
        // to evaluate hostiles independent of each other.
        float idealDistance;

        public override string Name
        {
            get { return "Prefer to approach the ideal weapon range to targets"; }
        }

        public override void InitEvaluationForPhaseForUnit(AbstractActor unit)
        {
            // Cached once per phase per unit; the per-position evaluation reads this value, so it
            // must be set first.
            this.idealDistance = CalcIdealDistance(unit);
        }

        /// <summary>
        /// Samples distances across the usable weapon range and returns the one with the highest
        /// summed expected damage, or 0 when no weapon can fire.
        /// </summary>
        public static float CalcIdealDistance(AbstractActor unit)
        {
            // The start values are inverted so that, with no firing weapon, max stays below min
            // and the check below catches it.
            float minWeaponRange = float.MaxValue;
            float maxWeaponRange = float.MinValue;
            for (int i = 0; i < unit.Weapons.Count; i++)
            {
                Weapon weapon = unit.Weapons[i];
                if (!weapon.CanFire) continue;
                minWeaponRange = UnityEngine.Mathf.Min(minWeaponRange, weapon.MinRange);
                maxWeaponRange = UnityEngine.Mathf.Max(maxWeaponRange, weapon.MaxRange);
            }

            // if no weapon can fire, there is no ideal distance
            if (maxWeaponRange < minWeaponRange)
            {
                return 0.0f;
            }

            // enforce at least 24m distance
            minWeaponRange = UnityEngine.Mathf.Max(24.0f, minWeaponRange);
            // Raising min to 24 could pass max, so max is lifted too; this keeps the sampling loop
            // running at least once.
            maxWeaponRange = UnityEngine.Mathf.Max(minWeaponRange, maxWeaponRange);

            const int sampleCount = 10;
            const float minimumSampleStepDistance = 6.0f;
            // About ten steps, never under 6: range 24..240 steps by 21.6, while 24..60 steps by 6
            // instead of 3.6, giving fewer samples.
            float sampleStepDistance = UnityEngine.Mathf.Max((maxWeaponRange - minWeaponRange) / sampleCount, minimumSampleStepDistance);
            float maxExpectedDamage = float.MinValue;
            float distanceOfMaxExpectedDamage = 0.0f;
            for(float distance = minWeaponRange; distance <= maxWeaponRange; distance += sampleStepDistance)
            {
                // assume full damage from each weapon at that range and hit chance related to range, then compare with the other distances
                float totalExpectedDamage = 0.0f;
                for (int i = 0; i < unit.Weapons.Count; i++)
                {
                    Weapon weapon = unit.Weapons[i];
                    if (!weapon.CanFire) continue;
                    float baseToHitChance = unit.Combat.ToHit.GetBaseToHitChance(unit);
                    float rangeModifier = unit.Combat.ToHit.GetRangeModifierForDist(weapon, distance);
                    // Each range modifier point costs 5% hit chance: base 0.75 with modifier 2
                    // gives 0.65.
                    float adjustedHitChance = baseToHitChance - rangeModifier * 0.05f;
                    float baseWeaponDamage = weapon.DamagePerShot * weapon.ShotsWhenFired;
                    float weaponExpectedDamage = adjustedHitChance * baseWeaponDamage;
                    totalExpectedDamage += weaponExpectedDamage;
                }

                // and remember the distance that had the highest expected damage 
                if (totalExpectedDamage > maxExpectedDamage)
                {
                    maxExpectedDamage = totalExpectedDamage;
                    distanceOfMaxExpectedDamage = distance;
                }
            }

            return distanceOfMaxExpectedDamage;
        }

        public override float EvaluateInfluenceMapFactorAtPositionWithHostile(AbstractActor unit, UnityEngine.Vector3 position, float angle, MoveType moveType, ICombatant hostileUnit)
        {
            AbstractActor hostileActor = hostileUnit as AbstractActor;
            if (hostileActor == null) { return 0.0f; }

            float currentDistance = (unit.CurrentPosition - hostileActor.CurrentPosition).magnitude;

            // if the current distance is already within one move of the ideal distance, there is no need to move
            float walkDistance = moveType == MoveType.Sprinting && unit.CanSprint ? unit.MaxSprintDistance : unit.MaxWalkDistance;
            if (currentDistance > this.idealDistance - walkDistance &&
                currentDistance < this.idealDistance + walkDistance)
            {
                return 0.0f;    // already there, so no need to move
            }

            // if we can't move far enough, then no need to guess
            float maxCurrentMoveDistance = UnityEngine.Mathf.Max(unit.MaxSprintDistance, unit.MaxWalkDistance);
            // Units whose longer move is under 24 always score 0 here.
            if (maxCurrentMoveDistance < 24.0f) { return 0.0f; }

            float positionToHostileDistance = (position - hostileActor.CurrentPosition).magnitude;
            // Score is the distance gained in the wanted direction divided by the longer move:
            // current 100, position 80, move 40 gives 0.5 when closing in; moving the other way
            // scores negative.
            if (currentDistance < this.idealDistance)
            {
                // if the current distance is smaller than the optimal range, prefer moving away from the hostile
                return (positionToHostileDistance - currentDistance) / maxCurrentMoveDistance;
            }
            else
            {
                // otherwise prefer moving closer to the hostile
                return (currentDistance - positionToHostileDistance) / maxCurrentMoveDistance;
            }
        }

        public override BehaviorVariableName GetRegularMoveWeightBVName()
        {
            return BehaviorVariableName.Float_AppetitivePreferIdealWeaponRangeToHostileFactorWeight;
        }

        public override BehaviorVariableName GetSprintMoveWeightBVName()
        {
            return BehaviorVariableName.Float_SprintAppetitivePreferIdealWeaponRangeToHostileFactorWeight;
        }
    }
}
