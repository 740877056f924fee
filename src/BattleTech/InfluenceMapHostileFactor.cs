/*
 * Abstract weighted factor that scores a unit's candidate position, facing and move type against
 * one hostile unit.
 */
using UnityEngine;

namespace BattleTech
{
    public abstract class InfluenceMapHostileFactor : WeightedFactor
    {
        public abstract float EvaluateInfluenceMapFactorAtPositionWithHostile(AbstractActor unit, Vector3 position,
            float angle, MoveType moveType, ICombatant hostileUnit);
    }
}
