/*
 * Leaf node that succeeds at random, with the chance set as a percentage by a behavior variable's
 * float value.
 */
using System;
using BattleTech;

internal class RandomPercentageLessThanBVNode : LeafBehaviorNode
{
    private BehaviorVariableName bvName;

    public RandomPercentageLessThanBVNode(string name, BehaviorTree tree, AbstractActor unit, BehaviorVariableName bvName) : base(name, tree, unit)
    {
        this.bvName = bvName;
    }

    protected override BehaviorTreeResults Tick()
    {
        BehaviorVariableValue bv = tree.GetBehaviorVariableValue(bvName);
        if (bv == null)
        {
            // A missing variable fails rather than being treated as zero.
            return new BehaviorTreeResults(BehaviorNodeState.Failure);
        }
        float randValue = (-1.0f);
        bool keepTrying = true;
        // Unity's float Random.Range can return its upper bound, so exactly 100 is redrawn; with a
        // value of 25, draws in [0, 25) succeed.
        while (keepTrying)
        {
            randValue = UnityEngine.Random.Range(0.0f, 100.0f);
            keepTrying = (randValue == 100.0f);
        }
        return BehaviorTreeResults.BehaviorTreeResultsFromBoolean(randValue < bv.FloatVal);
    }
}
