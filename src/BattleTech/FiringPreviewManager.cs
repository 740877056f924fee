/*
 * Builds a firing preview for an attacker at a possible position and facing, so callers can ask
 * whether each target could be hit directly, indirectly, only after turning, or not at all. The
 * public Recalc clears the cached dictionary. It then gets the tab targets and allies from the
 * CombatGameState, takes the longest direct and indirect weapon ranges, and has the private Recalc
 * classify each target and store a PreviewInfo for it. Every query member reads only that
 * dictionary, so results reflect the last Recalc until ClearAllInfo or the next Recalc. Targets
 * that are dead, not seen in detail, or without line of sight get no entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleTech {
    public class FiringPreviewManager {

        private CombatGameState combat;
        /// <summary>
        /// Holds one entry per classified target and is filled only with Add. The public Recalc
        /// clears it first, so a target from an earlier pass never collides with a new entry.
        /// </summary>
        private Dictionary<ICombatant, PreviewInfo> fireInfo = new Dictionary<ICombatant, PreviewInfo>();

        public FiringPreviewManager(CombatGameState combat) {
            this.combat = combat;
        }

        /// <summary>
        /// Returns the cached entry, or a NotSet/NotSet/Vector3.zero PreviewInfo when the target is
        /// null or has no entry, so callers never index a missing key.
        /// </summary>
        public PreviewInfo GetPreviewInfo(ICombatant target) {
            if (IsValidTarget(target)) {
                return fireInfo[target];
            } else {
                return new PreviewInfo(TargetAvailability.NotSet, LineOfFireLevel.NotSet, Vector3.zero);
            }
        }

        /// <summary>
        /// The NeedRotation states mean the target is outside the current firing arc but the
        /// attacker could turn to face it. BeyondRotation and BeyondMaxRange are set only when line
        /// of fire is above Blocked. NotSet appears only in the fallback from GetPreviewInfo.
        /// </summary>
        public enum TargetAvailability {
            NotSet,
            NeedRotationIndirect,
            NeedRotationDirect,
            PossibleIndirect,
            PossibleDirect,
            BeyondMaxRange,
            BeyondRotation
        }

        public struct PreviewInfo {
            public TargetAvailability availability;
            public LineOfFireLevel LOFLevel;
            public Vector3 collisionPoint;

            public PreviewInfo(TargetAvailability availability, LineOfFireLevel LOFLevel, Vector3 collisionPoint) {
                this.availability = availability;
                this.LOFLevel = LOFLevel;
                this.collisionPoint = collisionPoint;
            }

            /// <summary>
            /// True only for the two Possible states, meaning the target can be fired on from the
            /// previewed facing without turning.
            /// </summary>
            public bool IsCurrentlyAvailable {
                get { return availability == TargetAvailability.PossibleDirect || availability == TargetAvailability.PossibleIndirect; }
            }

            /// <summary>
            /// Reads availability rather than LOFLevel: true for the two Direct states, which
            /// Recalc assigns only when LOFLevel is above Blocked.
            /// </summary>
            public bool HasLOF {
                get { return availability == TargetAvailability.PossibleDirect || availability == TargetAvailability.NeedRotationDirect; }
            }

        }

        /// <summary>
        /// Lists every target that has an entry, whatever its availability, so BeyondMaxRange and
        /// BeyondRotation targets are included; a new list is built on each read.
        /// </summary>
        public List<ICombatant> AllPossibleTargets {
            get {
                List<ICombatant> targets = new List<ICombatant>();
                foreach (KeyValuePair<ICombatant, PreviewInfo> entry in fireInfo) {
                    targets.Add(entry.Key);
                }
                return targets;
            }
        }

        public List<ICombatant> AllImmediateTargets {
            get {
                List<ICombatant> targets = new List<ICombatant>();
                foreach(KeyValuePair<ICombatant, PreviewInfo> entry in fireInfo) {
                    if(entry.Value.IsCurrentlyAvailable) {
                        targets.Add(entry.Key);
                    }
                }
                return targets;
            }
        }

        /// <summary>
        /// The null check comes first because Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public bool IsValidTarget(ICombatant target) {
            return target != null && fireInfo.ContainsKey(target);
        }

        public bool IsValidImmediateTarget(ICombatant target) {
            return (fireInfo.ContainsKey(target) &&
                (fireInfo[target].availability == TargetAvailability.PossibleDirect ||
                fireInfo[target].availability == TargetAvailability.PossibleIndirect));
        }

        /// <summary>
        /// True when the target needs a turn first, in either the direct or the indirect mode.
        /// </summary>
        public bool IsValidRotationTarget(ICombatant target) {
            return (fireInfo.ContainsKey(target) &&
                (fireInfo[target].availability == TargetAvailability.NeedRotationDirect ||
                fireInfo[target].availability == TargetAvailability.NeedRotationIndirect));
        }

        public void ClearAllInfo() {
            fireInfo.Clear();
        }

        /// <summary>
        /// Weapon ranges are found once per pass. A missing weapon gives a range of 0, so the
        /// strict dist &lt; range tests fail and no target can be in range for that mode. The
        /// second lookup, called with (false, true), supplies the indirect range.
        /// </summary>
        public void Recalc(AbstractActor attacker, Vector3 position, Quaternion rotation, bool canRotate, bool isJump = false) {
            ClearAllInfo();
            List<ICombatant> targets = combat.GetAllTabTargets(attacker);
            List<AbstractActor> allies = combat.GetAllAlliesOf(attacker);
            Weapon longestDirectFireWeapon = attacker.GetLongestRangeWeapon();
            float maxDirectRange = longestDirectFireWeapon == null ? 0f : longestDirectFireWeapon.MaxRange;
            Weapon indirectFireWeapon = attacker.GetLongestRangeWeapon(false, true);
            float maxIndirectRange = indirectFireWeapon == null ? 0f : indirectFireWeapon.MaxRange;

            // The allies list and both ranges are shared by every per-target call.
            for (int i = 0; i < targets.Count; i++) {
                Recalc(attacker, targets[i], allies, position, rotation, canRotate, isJump, maxDirectRange, maxIndirectRange);
            }
        }

        /// <summary>
        /// Classification: with line of fire above Blocked, a target within maxRange becomes
        /// PossibleDirect if in arc, NeedRotationDirect if the attacker can turn, and
        /// BeyondRotation otherwise; out of range it becomes BeyondMaxRange. Without line of fire,
        /// only non-immune targets within maxIndirectRange get an entry, PossibleIndirect if in
        /// arc, NeedRotationIndirect if the attacker can turn, and none otherwise. For example,
        /// with maxRange 500, dist 600 and clear fire, the result is BeyondMaxRange even in arc.
        /// </summary>
        private void Recalc(AbstractActor attacker, ICombatant target, List<AbstractActor> allies, Vector3 position, Quaternion rotation, bool canRotate, bool isJump, float maxRange, float maxIndirectRange) {
            if (target.IsDead) {
                return;
            }
            if (attacker.VisibilityToTargetUnit(target) < VisibilityLevel.DetailedInfo) {
                return;
            }
            // Distance runs from the previewed position, not the attacker's current one, to the
            // target's current position; a target exactly at max range counts as out.
            float dist = (position - target.CurrentPosition).magnitude;
            if (!HasLOS(attacker, target, position, allies)) {
                return;
            }
            Vector3 collisionPoint;
            LineOfFireLevel LOFLevel = combat.LOS.GetLineOfFire(attacker, position, target, target.CurrentPosition, target.CurrentRotation, out collisionPoint);
            // Any level above Blocked counts as line of fire, which relies on the enum's ordering.
            bool LOF = LOFLevel > LineOfFireLevel.Blocked;
            bool inArc = attacker.IsInFiringArc(target, position, rotation);
            // When canRotate is false, the turning check is skipped and the answer is no.
            bool canRot = canRotate ? CanRotateToFace(attacker, target, position, rotation, isJump) : false;

            if (LOF) {
                if (dist < maxRange) {
                    if (inArc) {
                        fireInfo.Add(target, new PreviewInfo(TargetAvailability.PossibleDirect, LOFLevel, collisionPoint));
                    } else if (canRot) {
                        fireInfo.Add(target, new PreviewInfo(TargetAvailability.NeedRotationDirect, LOFLevel, collisionPoint));
                    } else {
                        fireInfo.Add(target, new PreviewInfo(TargetAvailability.BeyondRotation, LOFLevel, collisionPoint));
                    }
                } else {
                    fireInfo.Add(target, new PreviewInfo(TargetAvailability.BeyondMaxRange, LOFLevel, collisionPoint));
                }
            } else {
                // Only AbstractActor targets can carry indirect fire immunity; any other combatant
                // is treated as not immune.
                bool hasIndirectImmunity = false;
                if(target is AbstractActor) {
                    hasIndirectImmunity = (target as AbstractActor).HasIndirectFireImmunity;
                }

                if (dist < maxIndirectRange && !hasIndirectImmunity) {
                    if (inArc) {
                        fireInfo.Add(target, new PreviewInfo(TargetAvailability.PossibleIndirect, LOFLevel, collisionPoint));
                    } else if (canRot) {
                        fireInfo.Add(target, new PreviewInfo(TargetAvailability.NeedRotationIndirect, LOFLevel, collisionPoint));
                    }
                }
            }
        }

        /// <summary>
        /// A positive stealth preview from the previewed position denies sight outright, before
        /// allies are checked. Otherwise a living ally with LOSFull to the target is enough. Only
        /// after that is the attacker's own view from the previewed position tested.
        /// </summary>
        private bool HasLOS(AbstractActor attacker, ICombatant target, Vector3 position, List<AbstractActor> allies) {
            AbstractActor targetActor = target as AbstractActor;
            if (targetActor != null && targetActor.StealthPipsPreviewFromActorMovement(attacker, position) > 0) return false;

            for (int i = 0; i < allies.Count; i++) {
                if (allies[i].IsDead) continue;
                if (allies[i].VisibilityCache.VisibilityToTarget(target).VisibilityLevel == VisibilityLevel.LOSFull) {
                    return true;
                }
            }
            return combat.LOS.GetVisibilityToTargetWithPositionsAndRotations(attacker, position, target) == VisibilityLevel.LOSFull;
        }

        /// <summary>
        /// Jumps always allow turning. Otherwise the shortest angle between the locked angle and
        /// the bearing to the target must be less than FiringArcDegrees plus AngleAvailable. For
        /// example, locked 0 and bearing 150 with arc 60 and 100 available gives 150 &lt; 160, so
        /// true. DeltaAngle wraps, so 350 against 10 counts as 20.
        /// </summary>
        private bool CanRotateToFace(AbstractActor attacker, ICombatant target, Vector3 position, Quaternion rotation, bool isJump) {
            if (isJump) return true;
            var lockedAngle = attacker.Pathing.lockedAngle;
            var targetAngle = PathingUtil.GetAngle(target.CurrentPosition - position);
            return Mathf.Abs(Mathf.DeltaAngle(lockedAngle, targetAngle)) < combat.Constants.ToHit.FiringArcDegrees + attacker.Pathing.AngleAvailable;
        }
    }
}
