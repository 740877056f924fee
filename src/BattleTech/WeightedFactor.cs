namespace BattleTech
{
    /// <summary>
    /// One term of the AI's position evaluation. Its weight is a behaviour variable, with a separate one for sprint
    /// moves.
    /// </summary>
    public abstract class WeightedFactor
    {
        public abstract string Name { get; }

        public abstract BehaviorVariableName GetRegularMoveWeightBVName();

        public abstract BehaviorVariableName GetSprintMoveWeightBVName();

        /// <summary>Caches whatever the factor needs for this unit before positions are evaluated.</summary>
        public virtual void InitEvaluationForPhaseForUnit(AbstractActor unit)
        {
        }

        public float GetWeight(AbstractActor unit, MoveType moveType)
        {
            BehaviorVariableName name = moveType == MoveType.Sprinting ? GetSprintMoveWeightBVName() : GetRegularMoveWeightBVName();
            return unit.BehaviorTree.GetBehaviorVariableValue(name).FloatVal;
        }
    }
}
