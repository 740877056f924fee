using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// A candidate destination and facing for a move, with the path node and value for each way of getting there.
    /// </summary>
    public class WorkspaceEvaluationEntry
    {
        public Vector3 Position;
        public float Angle;
        /// <summary>The enemy a melee candidate attacks, else null.</summary>
        public AbstractActor Target;
        public readonly Dictionary<MoveType, PathNode> PathNodes = new Dictionary<MoveType, PathNode>();
        public readonly Dictionary<MoveType, float> Values = new Dictionary<MoveType, float>();

        /// <summary>The way of getting here that scores highest; standing still wins a tie, as a move that gains nothing is not made.</summary>
        public MoveType GetBestMoveType()
        {
            MoveType best = MoveType.None;
            float bestValue = float.MinValue;
            foreach (KeyValuePair<MoveType, float> pair in Values)
            {
                if (pair.Value > bestValue || (pair.Value == bestValue && pair.Key == MoveType.None))
                {
                    bestValue = pair.Value;
                    best = pair.Key;
                }
            }
            return best;
        }

        public float GetHighestValue()
        {
            float best = float.MinValue;
            foreach (float value in Values.Values)
            {
                best = Mathf.Max(best, value);
            }
            return best;
        }
    }

    /// <summary>
    /// Scores a unit's move candidates: the weighted sum of every position factor at the spot, of every hostile
    /// factor over the unit's known enemies, and of every ally factor over its allies. Candidates are pushed into the
    /// workspace, evaluated, and sorted best first.
    /// </summary>
    public class InfluenceMapEvaluator
    {
        private static readonly InfluenceMapPositionFactor[] positionFactors =
        {
            new PreferHigherHeatSinkPositionFactor(), new PreferHigherMovementBonusPositionFactor(), new PreferHigherHigherMeleeToHitPenaltyPositionFactor(),
            new PreferHigherHeatPerTurnPositionFactor(), new PreferHigherRangedDefenseBonusPositionFactor(), new PreferLessTargetablePositionFactor(),
            new PreferProximityToTaggedTargetFactor(), new PreferHigherSensorRangeMultiplierPositionFactor(), new PreferHigherVisibilityCostPositionFactor()
        };

        private static readonly InfluenceMapHostileFactor[] hostileFactors =
        {
            new AppetitivePreferInIdealWeaponRangeHostileFactor(), new PreferOptimalDistanceToHostileFactor(), new PreferInsideSprintExclusionRadiusHostileFactor()
        };

        private static readonly InfluenceMapAllyFactor[] allyFactors =
        {
            new PreferNoCloserThanPersonalSpaceToAllyFactor()
        };

        private AbstractActor unit;

        public List<WorkspaceEvaluationEntry> WorkspaceEvaluationEntries { get; private set; }

        public InfluenceMapEvaluator()
        {
            WorkspaceEvaluationEntries = new List<WorkspaceEvaluationEntry>();
        }

        public void InitializeEvaluationForUnit(AbstractActor unit)
        {
            this.unit = unit;
            WorkspaceEvaluationEntries.Clear();
            foreach (WeightedFactor factor in positionFactors)
                factor.InitEvaluationForPhaseForUnit(unit);
            foreach (WeightedFactor factor in hostileFactors)
                factor.InitEvaluationForPhaseForUnit(unit);
            foreach (WeightedFactor factor in allyFactors)
                factor.InitEvaluationForPhaseForUnit(unit);
        }

        /// <summary>Adds a candidate, merging it into an entry at the same spot and facing.</summary>
        public void WorkspacePushPathNodeAngle(PathNode pathNode, float angle, MoveType moveType, AbstractActor target = null)
        {
            WorkspaceEvaluationEntry entry = WorkspaceEvaluationEntries.Find(x => (x.Position - pathNode.Position).sqrMagnitude < 0.01f && Mathf.Approximately(x.Angle, angle) && x.Target == target);
            if (entry == null)
            {
                entry = new WorkspaceEvaluationEntry { Position = pathNode.Position, Angle = angle, Target = target };
                WorkspaceEvaluationEntries.Add(entry);
            }
            entry.PathNodes[moveType] = pathNode;
        }

        /// <summary>Scores every workspace entry and sorts the workspace best first.</summary>
        public void EvaluateWorkspace()
        {
            for (int i = 0; i < WorkspaceEvaluationEntries.Count; i++)
            {
                WorkspaceEvaluationEntry entry = WorkspaceEvaluationEntries[i];
                entry.Values.Clear();
                foreach (KeyValuePair<MoveType, PathNode> pair in entry.PathNodes)
                {
                    entry.Values[pair.Key] = Evaluate(entry.Position, entry.Angle, pair.Key, pair.Value);
                }
            }
            WorkspaceEvaluationEntries.Sort((a, b) => b.GetHighestValue().CompareTo(a.GetHighestValue()));
        }

        public float GetEvaluationAtPositionOrientation(Vector3 position, int rotationIndex, MoveType moveType, PathNode pathNode)
        {
            return Evaluate(position, PathingUtil.FloatAngleFrom8Angle(rotationIndex), moveType, pathNode);
        }

        private float Evaluate(Vector3 position, float angle, MoveType moveType, PathNode pathNode)
        {
            float total = 0f;
            foreach (InfluenceMapPositionFactor factor in positionFactors)
            {
                float weight = factor.GetWeight(unit, moveType);
                if (weight != 0f)
                    total += weight * factor.EvaluateInfluenceMapFactorAtPosition(unit, position, angle, moveType, pathNode);
            }
            List<ICombatant> hostiles = unit.BehaviorTree.enemyUnits;
            foreach (InfluenceMapHostileFactor factor in hostileFactors)
            {
                float weight = factor.GetWeight(unit, moveType);
                if (weight == 0f)
                    continue;
                for (int i = 0; i < hostiles.Count; i++)
                    total += weight * factor.EvaluateInfluenceMapFactorAtPositionWithHostile(unit, position, angle, moveType, hostiles[i]);
            }
            List<AbstractActor> allies = unit.BehaviorTree.GetAllyUnits();
            foreach (InfluenceMapAllyFactor factor in allyFactors)
            {
                float weight = factor.GetWeight(unit, moveType);
                if (weight == 0f)
                    continue;
                for (int i = 0; i < allies.Count; i++)
                    total += weight * factor.EvaluateInfluenceMapFactorAtPositionWithAlly(unit, position, angle, allies[i]);
            }
            return total;
        }
    }
}
