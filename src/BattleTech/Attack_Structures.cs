/*
 * Records the outcome of one weapon's attack as parallel per-shot arrays, answers per-shot
 * questions about which target each shot struck, and folds those shots into per-location damage or
 * total instability. A shot whose primary location is Invalid is resolved through the
 * secondary-target arrays at the same index. Persistence runs along two paths: Save and Load write
 * a fixed binary layout whose length Size must predict, while the attribute-marked position
 * property and the Dehydrate/Hydrate pair serve another serializer. Dehydrate must fill the int
 * lists before Hydrate can rebuild the enum arrays from them. InstabilityModifier is a separate
 * small value bundle.
 */
using ZENVORIA.Util;
using JetBrains.Annotations;
using TMPro;

namespace BattleTech {
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using BattleTech.Serialization;
    using UnityEngine;

    /// <summary>
    /// Every array is indexed by shot number, so per-shot queries need an index below the array
    /// lengths, and Save and Load need those arrays to hold at least numberOfShots entries.
    /// </summary>
    public struct WeaponHitInfo : ISaveable {
        public int stackItemUID;
        public int attackSequenceId;
        public int attackGroupIndex;
        public int attackWeaponIndex;
        public string attackerId;
        public string targetId;
        public int numberOfShots;

        public string[] secondaryTargetIds;
        public int[] secondaryHitLocations;

        public float[] toHitRolls;
        public float[] locationRolls;
        public float[] dodgeRolls;
        public bool[] dodgeSuccesses;
        public int[] hitLocations;
        public int[] hitVariance;
        public AttackImpactQuality[] hitQualities;
        public AttackDirection[] attackDirections;
        public Vector3[] hitPositions;
        /// <summary>
        /// Integer copies of hitQualities and attackDirections; Dehydrate writes them and Hydrate
        /// reads them back.
        /// </summary>
        List<int> hitQualitiesInt;
        List<int> attackDirectionsInt;

        // gets the id of the shot target
        public string ShotTargetId(int hitIndex) {
            // An Invalid primary location marks a shot that went to a secondary target, so the id
            // is read from secondaryTargetIds at the same index.
            if (hitLocations[hitIndex] == (int) ArmorLocation.Invalid)
                return secondaryTargetIds[hitIndex];
            else
                return targetId;
        }

        /// <summary>
        /// A primary location of 0 counts as no hit; every other value counts as a hit on
        /// something, Invalid included.
        /// </summary>
        public bool DidShotHitAnything(int hitIndex) {
            return !(hitLocations[hitIndex] == 0);
        }

        /// <summary>
        /// True only when the primary location is neither 0 nor Invalid.
        /// </summary>
        public bool DidShotHitChosenTarget(int hitIndex) {
            return hitLocations[hitIndex] != 0 && hitLocations[hitIndex] != (int) ArmorLocation.Invalid;
        }

        /// <summary>
        /// Checks the primary pair (valid location and matching targetId), then the secondary pair
        /// at the same index. Example: with hitLocations[i] Invalid, a valid
        /// secondaryHitLocations[i] and secondaryTargetIds[i] equal to testId, the result is true,
        /// while testId equal to targetId gives false.
        /// </summary>
        public bool DidShotHitTarget(string testId, int hitIndex) {
            if (this.DidShotHitAnything(hitIndex)) {
                if ((hitLocations[hitIndex] != (int) ArmorLocation.Invalid && targetId == testId) || (secondaryHitLocations[hitIndex] != (int) ArmorLocation.Invalid && secondaryTargetIds[hitIndex] == testId))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first shot that hit testId, not an armor location; returns -1
        /// when no shot did or numberOfShots is 0.
        /// </summary>
        public int GetFirstHitLocationForTarget(string testId) {
            for (int i = 0; i < numberOfShots; i++) {
                if (this.DidShotHitAnything(i)) {
                    if (this.DidShotHitTarget(testId, i)) {
                        return i;    
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses secondaryHitLocations whenever the primary target did not take the hit, a primary
        /// value of 0 included.
        /// </summary>
        public int ShotHitLocation(int hitIndex) {
            if (!DidShotHitChosenTarget(hitIndex))
                return secondaryHitLocations[hitIndex];
            else
                return hitLocations[hitIndex];
        }

        /// <summary>
        /// Builds a flat key/value dump where array entries are keyed by name and index, for
        /// example "toHitRoll 0". Only hit locations print text in place of None or Invalid values.
        /// </summary>
        public StatsGatherer GetStats() {
            StatsGatherer stats = new StatsGatherer();
            stats.Add("Group", attackGroupIndex);
            stats.Add("Weapon", attackWeaponIndex);
            stats.Add("attackerID", attackerId);
            stats.Add("targetId", targetId);
            stats.Add("numberOfShots", numberOfShots);
            AddToStatsGatherer(stats, "toHitRoll", toHitRolls);
            AddToStatsGatherer(stats, "locationRoll", locationRolls);
            AddToStatsGatherer(stats, "dodgeRoll", dodgeRolls);
            AddToStatsGatherer(stats, "dodgeSuccess", dodgeSuccesses);
            for (int i = 0; i < hitLocations.Length; i++) {
                int value = hitLocations[i];
                if (value == (int)ArmorLocation.None || value == (int)ArmorLocation.Invalid) {
                    stats.Add("hitLocation " + i.ToString(), "NONE OR INVALID");
                    continue;
                }
                stats.Add("hitLocation " + i.ToString(), value);
            }
            AddToStatsGatherer(stats, "hitVariance", hitVariance);
            AddToStatsGatherer(stats, "hitQuality", hitQualities);
            AddToStatsGatherer(stats, "secondaryTargetIds", secondaryTargetIds);
            AddToStatsGatherer(stats, "secondaryHitLocations", secondaryHitLocations);
            return stats;
        }

        /// <summary>
        /// Reading values.Length throws when an array is null.
        /// </summary>
        private void AddToStatsGatherer<T>(StatsGatherer statsGatherer, string key, T[] values) {
            for (int i = 0; i < values.Length; i++) {
                statsGatherer.Add(string.Format("{0} {1}", key, i), values[i]);
            }
        }

        /// <summary>
        /// Keeps the caller's array references without copying, so later edits to those arrays show
        /// through here; both int lists start empty.
        /// </summary>
        public WeaponHitInfo(int stackItemUID, int attackSequenceId, int attackGroupIndex, int attackWeaponIndex, string attackerId, string targetId, int numberOfShots, float[] toHitRolls, float[] locationRolls, float[] dodgeRolls, bool[] dodgeSuccesses, int[] hitLocations, int[] hitVariance, AttackImpactQuality[] hitQualities, AttackDirection[] attackDirections, Vector3[] hitPositions, string[] secondaryTargetIds, int[] secondaryHitLocations) {
            this.stackItemUID = stackItemUID;
            this.attackSequenceId = attackSequenceId;
            this.attackGroupIndex = attackGroupIndex;
            this.attackWeaponIndex = attackWeaponIndex;
            this.attackerId = attackerId;
            this.targetId = targetId;
            this.numberOfShots = numberOfShots;
            this.toHitRolls = toHitRolls;
            this.locationRolls = locationRolls;
            this.dodgeRolls = dodgeRolls;
            this.dodgeSuccesses = dodgeSuccesses;
            this.hitLocations = hitLocations;
            this.attackDirections = attackDirections;
            this.hitPositions = hitPositions;
            this.hitVariance = hitVariance;
            this.hitQualities = hitQualities;
            this.secondaryTargetIds = secondaryTargetIds;
            this.secondaryHitLocations = secondaryHitLocations;
            this.hitQualitiesInt = new List<int>();
            this.attackDirectionsInt = new List<int>();
        }

        /// <summary>
        /// Adds damage once per shot that hit targetGUID, grouped by ShotHitLocation; TryGetValue
        /// leaves previousDamage at 0 for a new key. Example: damage 10 with two hits on one
        /// location and one hit on another gives 20 and 10.
        /// </summary>
        public Dictionary<int, float> ConsolidateCriticalHitInfo(string targetGUID, float damage) {
            Dictionary<int, float> criticalHitMap = new Dictionary<int, float>();
            for (int i = 0; i < numberOfShots; i++) {
                if (this.DidShotHitTarget(targetGUID, i)) {
                    int location = this.ShotHitLocation(i);
                    float previousDamage;
                    criticalHitMap.TryGetValue(location, out previousDamage);
                    previousDamage += damage;
                    criticalHitMap[location] = previousDamage;
                }
            }
            return criticalHitMap;
        }

        /// <summary>
        /// Adds the instability once per shot that hit the target, scaled by that hit's quality:
        /// glancing (or weaker) and solid hits take their own multiplier, others the normal one.
        /// Example: 4 shots, 3 normal hits, instability 5 and a normal multiplier of 1 give 15.
        /// </summary>
        public float ConsolidateInstability(string targetGUID, float instability, float glancingMultiplier, float normalMultiplier, float solidMultiplier) {
            float totalInstability = 0;
            for (int i = 0; i < numberOfShots; i++) {
                if (this.DidShotHitTarget(targetGUID, i)) {
                    if (hitQualities[i] <= AttackImpactQuality.Glancing)
                        totalInstability += instability * glancingMultiplier;
                    else if (hitQualities[i] == AttackImpactQuality.Solid)
                        totalInstability += instability * solidMultiplier;
                    else
                        totalInstability += instability * normalMultiplier;
                }
            }
            return totalInstability;
        }

        /// <summary>
        /// Must equal the byte count Save writes, term for term. Example: 3 shots add 3 floats for
        /// each of the two roll arrays, 3 ints for each of the two int arrays, and 3 Vector3
        /// values.
        /// </summary>
        public int Size() {
            return 0 + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + //attackSequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // attackGroupIndex
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // attackWeaponIndex
                ZENVORIA.Util.Serialization.StorageSpaceString(attackerId) + // attackerId
                ZENVORIA.Util.Serialization.StorageSpaceString(targetId) + // targetId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // numberOfShots
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT * numberOfShots + // toHitRolls
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT * numberOfShots + // locationRolls
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT * numberOfShots + // hitLocations
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT * numberOfShots + // hitVariance
                ZENVORIA.Util.Serialization.STORAGE_SPACE_VECTOR3 * numberOfShots; // hitPositions
        }

        public bool ShouldSave() {
            return true;
        }

        /// <summary>
        /// Writes the ids, the shot count and five per-shot arrays in this order; dodge data,
        /// qualities, directions and secondary-target data are not part of this stream.
        /// </summary>
        public void Save(SerializationStream stream) {
            stream.PutInt(this.stackItemUID);
            stream.PutInt(this.attackSequenceId);
            stream.PutInt(this.attackGroupIndex);
            stream.PutInt(this.attackWeaponIndex);
            stream.PutString(this.attackerId);
            stream.PutString(this.targetId);
            stream.PutInt(this.numberOfShots);
            for (int i = 0; i < numberOfShots; i++) {
                stream.PutFloat(this.toHitRolls[i]);
            }

            for (int i = 0; i < numberOfShots; i++) {
                stream.PutFloat(this.locationRolls[i]);
            }

            for (int i = 0; i < numberOfShots; i++) {
                stream.PutInt(this.hitLocations[i]);
            }

            for (int i = 0; i < numberOfShots; i++) {
                stream.PutInt(this.hitVariance[i]);
            }

            for (int i = 0; i < numberOfShots; i++) {
                stream.PutVector3(this.hitPositions[i]);
            }
        }

        /// <summary>
        /// Reads in Save's order and sizes each array from the stored shot count. Fields absent
        /// from the stream keep the values the struct already held.
        /// </summary>
        public void Load(SerializationStream stream) {
            this.stackItemUID = stream.GetInt();
            this.attackSequenceId = stream.GetInt();
            this.attackGroupIndex = stream.GetInt();
            this.attackWeaponIndex = stream.GetInt();
            this.attackerId = stream.GetString();
            this.targetId = stream.GetString();
            this.numberOfShots = stream.GetInt();
            this.toHitRolls = new float[numberOfShots];
            for (int i = 0; i < numberOfShots; i++) {
                this.toHitRolls[i] = (stream.GetFloat());
            }

            this.locationRolls = new float[numberOfShots];
            for (int i = 0; i < numberOfShots; i++) {
                this.locationRolls[i] = (stream.GetFloat());
            }

            this.hitLocations = new int[numberOfShots];
            for (int i = 0; i < numberOfShots; i++) {
                this.hitLocations[i] = (stream.GetInt());
            }

            this.hitVariance = new int[numberOfShots];
            for (int i = 0; i < numberOfShots; i++) {
                this.hitVariance[i] = (stream.GetInt());
            }

            this.hitPositions = new Vector3[numberOfShots];
            for (int i = 0; i < numberOfShots; i++) {
                this.hitPositions[i] = (stream.GetVector3());
            }
        }

        public void LoadComplete() {
        }

        /// <summary>
        /// Attribute-driven path for hit positions: the getter packs each Vector3 into its own
        /// factory, and the setter rebuilds the array with the incoming length.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private Serialization.Factories.VectorSerializationFactory[] serializedHitPositions {
            get {
                // Select only produces one new factory per position so the lengths match; the loop
                // then packs each value.
                Serialization.Factories.VectorSerializationFactory[] vector = 
                    this.hitPositions.Select((h) =>
                        new Serialization.Factories.VectorSerializationFactory()).ToArray();
                for( int i=0; i<hitPositions.Length; i++ )
                {
                     vector[i].Pack( typeof( Vector3 ), hitPositions[i] );
                }

                return vector;
            }
            set {
                this.hitPositions = new Vector3[value.Length];
                for( int i=0; i<value.Length; i++ )
                {
                    hitPositions[i] = (Vector3)value[i].Unpack( typeof( Vector3 ) );
                }
            }
        }

        /// <summary>
        /// Rebuilds both enum arrays at their current lengths from the int lists. Both arrays must
        /// therefore be non-null and already sized, and each list must hold at least that many
        /// values from an earlier Dehydrate.
        /// </summary>
        public void Hydrate() {
            if (this.hitQualities == null || this.attackDirections == null) {
                Debug.LogError("HitInfo failed to hydrate, hitQualities or attackDirections was null!");
                return;
            }

            hitQualities = new AttackImpactQuality[hitQualities.Length]; 
            for (int i = 0; i <  this.hitQualities.Length; i++) {
                hitQualities[i] = (AttackImpactQuality) this.hitQualitiesInt[i];
            }

            this.attackDirections = new AttackDirection[this.attackDirections.Length];
            for (int i = 0; i < this.attackDirections.Length; i++) {
                this.attackDirections[i] = (AttackDirection) this.attackDirectionsInt[i];
            }
        }

        /// <summary>
        /// Copies both enum arrays into new int lists. If either array is null, it logs an error
        /// and returns with the lists unchanged.
        /// </summary>
        public void Dehydrate() {
            if (this.hitQualities == null || this.attackDirections == null) {
                Debug.LogError("HitInfo failed to dehydrate, hitQualities or attackDirections was null!");
                return;
            }

            this.hitQualitiesInt = new List<int>();
            for (int i = 0; i < this.hitQualities.Length; i++) {
                this.hitQualitiesInt.Add((int) this.hitQualities[i]);
            }

            this.attackDirectionsInt = new List<int>();
            for (int i = 0; i < this.attackDirections.Length; i++) {
                this.attackDirectionsInt.Add((int) this.attackDirections[i]);
            }
        }
    }


    /// <summary>
    /// A strength value paired with an InstabilitySource and an InstabilityRelativity.
    /// </summary>
    public struct InstabilityModifier {
        public float strength;
        public InstabilitySource source;
        public InstabilityRelativity relativity;

        public InstabilityModifier(InstabilitySource source, InstabilityRelativity relativity, float strength) {
            this.source = source;
            this.relativity = relativity;
            this.strength = strength;
        }
    }
}
