using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Base for factors that score a candidate spot from the moving unit alone, with no other
    /// combatant involved.
    /// </summary>
    public abstract class InfluenceMapPositionFactor : WeightedFactor
    {
        public abstract float EvaluateInfluenceMapFactorAtPosition(AbstractActor unit, Vector3 position, float angle,
            MoveType moveType, PathNode pathNode);
    }
}
