/*
 * Abstract weighted factor that scores a unit's candidate position and facing against one ally.
 */
using UnityEngine;

namespace BattleTech
{
    public abstract class InfluenceMapAllyFactor : WeightedFactor
    {
        public abstract float EvaluateInfluenceMapFactorAtPositionWithAlly(AbstractActor unit, Vector3 position,
            float angle, ICombatant allyUnit);
    }
}
