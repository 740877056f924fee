/*
 * Decorator that passes its child's results through, but turns the child's Running into Failure
 * once the child has reported Running MaxCalls times in a row. Any result other than Running
 * resets the count, as does OnStart.
 */
using BattleTech;

public class TimerNode : DecoratorBehaviorNode {
	public int MaxCalls;
	private int currentCalls;

	public TimerNode(string name, BehaviorTree tree, AbstractActor unit, int MaxCalls) : base(name, tree, unit) {
		this.MaxCalls = MaxCalls;
		this.currentCalls = 0;
	}

	protected override void OnStart() {
		base.OnStart();
		this.currentCalls = 0;
	}

	protected override BehaviorTreeResults Tick() {
		BehaviorTreeResults results = ChildNode.Update();
		switch (results.nodeState) {
			case BehaviorNodeState.Running:
				++currentCalls;
				// Example: with MaxCalls 3, the third Running in a row becomes Failure. Because
				// the count is incremented before the equality test, a MaxCalls of 0 or less never
				// matches.
				if (currentCalls == MaxCalls) {
					results.nodeState = BehaviorNodeState.Failure;
					return results;
				}
				return new BehaviorTreeResults(BehaviorNodeState.Running) { debugOrderString = "Timer > " + results.debugOrderString };
			default:
				this.currentCalls = 0;
				return results;
		}
	}
}
