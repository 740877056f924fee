/*
 * Memoizes two line-of-fire queries for the current round and phase: whether a shooter has line of
 * fire to a target, and the line-of-fire level together with its collision point. Each public
 * query first compares the turn director's round and phase with the last recorded pair and, on any
 * change, discards both dictionaries, so cached answers never outlive a phase. Keys hold every
 * input the query takes, including positions and rotations, so a unit that moves produces new
 * entries instead of reusing old ones. Misses fall through to the actor's own LOF check or the
 * combat's uncached line-of-fire query, and the result is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech;

public class LOFCache
{
    private CombatGameState Combat;

    /// <summary>
    /// Round and phase the dictionaries belong to; the constructor starts both at -1.
    /// </summary>
    private int lastWrittenRound;

    private int lastWrittenPhase;

    /// <summary>
    /// Each query adds one call and exactly one hit or miss; only the constructor zeroes these
    /// counters, so they run across resets.
    /// </summary>
    private int numCacheHits;

    private int numCacheMisses;

    private int numCacheCalls;

    /// <summary>
    /// Boolean answers keyed on shooter, target, range, both poses and the indirect-fire flag.
    /// </summary>
    private Dictionary<LOFCache.LOFCacheKey, bool> lofCache;

    /// <summary>
    /// Levels and collision points, keyed on both units, their positions and the target rotation
    /// only.
    /// </summary>
    private Dictionary<LOFCache.LOFLevelCacheKey, LOFCache.LOFCachedData> lofLevelCache;

    public LOFCache(CombatGameState combat)
    {
        this.Combat = combat;
        this.numCacheHits = 0;
        this.numCacheMisses = 0;
        this.numCacheCalls = 0;
        // -1 stands for no round or phase yet, so the first query whose round or phase differs
        // triggers a reset.
        this.ResetCache(-1, -1);
    }

    /// <summary>
    /// Allocates new dictionaries rather than clearing the old ones, and records which round and
    /// phase they now belong to.
    /// </summary>
    private void ResetCache(int lastWrittenRound, int lastWrittenPhase)
    {
        this.lastWrittenRound = lastWrittenRound;
        this.lastWrittenPhase = lastWrittenPhase;
        this.lofCache = new Dictionary<LOFCache.LOFCacheKey, bool>();
        this.lofLevelCache = new Dictionary<LOFCache.LOFLevelCacheKey, LOFCache.LOFCachedData>();
    }

    public bool UnitHasLOFToTarget(AbstractActor shootingUnit, ICombatant targetUnit, Weapon weapon)
    {
        // Takes range and indirect fire from the weapon, and both poses from the units' current
        // state.
        return this.UnitHasLOFToTargetAtTargetPosition(shootingUnit, targetUnit, weapon.MaxRange, shootingUnit.CurrentPosition, shootingUnit.CurrentRotation, targetUnit.CurrentPosition, targetUnit.CurrentRotation, weapon.IndirectFireCapable);
    }

    public bool UnitHasLOFToTarget(AbstractActor shootingUnit, ICombatant targetUnit, float weaponMaxRange, Vector3 shootingUnitPosition, Quaternion shootingUnitRotation, bool weaponIndirectFireCapable)
    {
        // The caller supplies the shooter's pose; the target's pose is its current position and
        // rotation.
        return this.UnitHasLOFToTargetAtTargetPosition(shootingUnit, targetUnit, weaponMaxRange, shootingUnitPosition, shootingUnitRotation, targetUnit.CurrentPosition, targetUnit.CurrentRotation, weaponIndirectFireCapable);
    }

    public bool UnitHasLOFToTargetAtTargetPosition(AbstractActor shootingUnit, ICombatant targetUnit, float weaponMaxRange, Vector3 shootingUnitPosition, Quaternion shootingUnitRotation, Vector3 targetUnitPosition, Quaternion targetRotation, bool weaponIndirectFireCapable)
    {
        int currentRound = this.Combat.TurnDirector.CurrentRound;
        int currentPhase = this.Combat.TurnDirector.CurrentPhase;
        // Checked on every call; for example, an entry made in round 3, phase 2 is dropped by the
        // first call made in phase 3.
        if (currentRound != this.lastWrittenRound || currentPhase != this.lastWrittenPhase)
        {
            this.ResetCache(currentRound, currentPhase);
        }
        this.numCacheCalls++;
        LOFCache.LOFCacheKey key = new LOFCache.LOFCacheKey(shootingUnit, targetUnit, weaponMaxRange, shootingUnitPosition, shootingUnitRotation, targetUnitPosition, targetRotation, weaponIndirectFireCapable);
        // A hit skips the actor's LOF computation, and a cached false is returned just like a
        // cached true.
        if (this.lofCache.ContainsKey(key))
        {
            this.numCacheHits++;
            return this.lofCache[key];
        }
        this.numCacheMisses++;
        bool result = shootingUnit.HasLOFToTargetUnitAtTargetPosition(targetUnit, weaponMaxRange, shootingUnitPosition, shootingUnitRotation, targetUnitPosition, targetRotation, weaponIndirectFireCapable);
        this.lofCache[key] = result;
        return result;
    }

    public LineOfFireLevel GetLineOfFire(AbstractActor source, Vector3 sourcePosition, ICombatant target, Vector3 targetPosition, Quaternion targetRotation, out Vector3 collisionWorldPos)
    {
        int currentRound = this.Combat.TurnDirector.CurrentRound;
        int currentPhase = this.Combat.TurnDirector.CurrentPhase;
        if (currentRound != this.lastWrittenRound || currentPhase != this.lastWrittenPhase)
        {
            this.ResetCache(currentRound, currentPhase);
        }
        this.numCacheCalls++;
        LOFCache.LOFLevelCacheKey key = new LOFCache.LOFLevelCacheKey(source, sourcePosition, target, targetPosition, targetRotation);
        if (this.lofLevelCache.ContainsKey(key))
        {
            this.numCacheHits++;
            LOFCache.LOFCachedData lofcachedData = this.lofLevelCache[key];
            // On a hit, the out parameter is the cached collision point, so callers get the same
            // point as the first query.
            collisionWorldPos = lofcachedData.CollisionWorldPos;
            return lofcachedData.Level;
        }
        this.numCacheMisses++;
        // This call fills collisionWorldPos, which is then stored with the level.
        LineOfFireLevel lineOfFireUncached = this.Combat.LOS.GetLineOfFireUncached(source, sourcePosition, target, targetPosition, targetRotation, out collisionWorldPos);
        LOFCache.LOFCachedData value = new LOFCache.LOFCachedData(lineOfFireUncached, collisionWorldPos);
        this.lofLevelCache[key] = value;
        return lineOfFireUncached;
    }

    /// <summary>
    /// Equality compares all eight fields with ==, and the hash mixes the same eight fields.
    /// </summary>
    private class LOFCacheKey : IEquatable<LOFCache.LOFCacheKey>
    {
        public LOFCacheKey(AbstractActor shootingUnit, ICombatant targetUnit, float weaponMaxRange, Vector3 shootingUnitPosition, Quaternion shootingUnitRotation, Vector3 targetUnitPosition, Quaternion targetRotation, bool weaponIndirectFireCapable)
        {
            this.shootingUnit = shootingUnit;
            this.targetUnit = targetUnit;
            this.weaponMaxRange = weaponMaxRange;
            this.shootingUnitPosition = shootingUnitPosition;
            this.shootingUnitRotation = shootingUnitRotation;
            this.targetUnitPosition = targetUnitPosition;
            this.targetRotation = targetRotation;
            this.weaponIndirectFireCapable = weaponIndirectFireCapable;
        }

        public override int GetHashCode()
        {
            // Folds each field in as hash = 19 * hash + field hash, wrapping on overflow; the last
            // step is 3 * hash plus 1 for indirect fire, or 0 without it.
            int hash = 1;
            hash = 19 * hash + this.shootingUnit.GetHashCode();
            hash = 19 * hash + this.targetUnit.GetHashCode();
            hash = 19 * hash + this.weaponMaxRange.GetHashCode();
            hash = 19 * hash + this.shootingUnitPosition.GetHashCode();
            hash = 19 * hash + this.shootingUnitRotation.GetHashCode();
            hash = 19 * hash + this.targetUnitPosition.GetHashCode();
            hash = 19 * hash + this.targetRotation.GetHashCode();
            return 3 * hash + (this.weaponIndirectFireCapable ? 1 : 0);
        }

        public override bool Equals(object otherObj)
        {
            LOFCache.LOFCacheKey lofcacheKey = otherObj as LOFCache.LOFCacheKey;
            return otherObj != null && this.Equals(lofcacheKey);
        }

        public bool Equals(LOFCache.LOFCacheKey other)
        {
            return this.shootingUnit == other.shootingUnit && this.targetUnit == other.targetUnit && this.weaponMaxRange == other.weaponMaxRange && this.shootingUnitPosition == other.shootingUnitPosition && this.shootingUnitRotation == other.shootingUnitRotation && this.targetUnitPosition == other.targetUnitPosition && this.targetRotation == other.targetRotation && this.weaponIndirectFireCapable == other.weaponIndirectFireCapable;
        }

        private AbstractActor shootingUnit;

        private ICombatant targetUnit;

        private float weaponMaxRange;

        private Vector3 shootingUnitPosition;

        private Quaternion shootingUnitRotation;

        private Vector3 targetUnitPosition;

        private Quaternion targetRotation;

        private bool weaponIndirectFireCapable;
    }

    /// <summary>
    /// Uses the same hashing and equality scheme as LOFCacheKey, applied to the five inputs
    /// GetLineOfFire takes.
    /// </summary>
    private class LOFLevelCacheKey : IEquatable<LOFCache.LOFLevelCacheKey>
    {
        public LOFLevelCacheKey(AbstractActor shootingUnit, Vector3 shootingUnitPosition, ICombatant targetUnit, Vector3 targetUnitPosition, Quaternion targetRotation)
        {
            this.shootingUnit = shootingUnit;
            this.shootingUnitPosition = shootingUnitPosition;
            this.targetUnit = targetUnit;
            this.targetUnitPosition = targetUnitPosition;
            this.targetRotation = targetRotation;
        }

        public override int GetHashCode()
        {
            int hash = 1;
            hash = 19 * hash + this.shootingUnit.GetHashCode();
            hash = 19 * hash + this.shootingUnitPosition.GetHashCode();
            hash = 19 * hash + this.targetUnit.GetHashCode();
            hash = 19 * hash + this.targetUnitPosition.GetHashCode();
            return 19 * hash + this.targetRotation.GetHashCode();
        }

        public override bool Equals(object otherObj)
        {
            LOFCache.LOFLevelCacheKey lofLevelCacheKey = otherObj as LOFCache.LOFLevelCacheKey;
            // An object of any other type gives false.
            return lofLevelCacheKey != null && this.Equals(lofLevelCacheKey);
        }

        public bool Equals(LOFCache.LOFLevelCacheKey other)
        {
            return this.shootingUnit == other.shootingUnit && this.shootingUnitPosition == other.shootingUnitPosition && this.targetUnit == other.targetUnit && this.targetUnitPosition == other.targetUnitPosition && this.targetRotation == other.targetRotation;
        }

        private AbstractActor shootingUnit;

        private Vector3 shootingUnitPosition;

        private ICombatant targetUnit;

        private Vector3 targetUnitPosition;

        private Quaternion targetRotation;
    }

    /// <summary>
    /// One cached GetLineOfFire answer: the level, and the collision point handed back through the
    /// out parameter.
    /// </summary>
    private class LOFCachedData
    {
        public LOFCachedData(LineOfFireLevel level, Vector3 CollisionWorldPos)
        {
            this.Level = level;
            this.CollisionWorldPos = CollisionWorldPos;
        }

        public LineOfFireLevel Level;

        public Vector3 CollisionWorldPos;
    }
}
