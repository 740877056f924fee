/*
 * Composite nodes that walk their Children in order, starting from index 0 after OnStart. A
 * sequence succeeds only if every child succeeds. A selector returns the result of the first child
 * that does not fail.
 */
using BattleTech;
using UnityEngine;

public class SequenceNode : CompositeBehaviorNode {
	private int currentChildIndex;

	public SequenceNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override void OnStart() {
		currentChildIndex = 0;
	}

	protected override BehaviorTreeResults Tick() {
		OrderInfo orderInfo = null;
		BehaviorTreeResults results;
		// A child returning Running or Failure ends this tick with that result. currentChildIndex
		// is kept, so a Running child is resumed on the next Update. On overall success, the last
		// non-null order seen is carried out.
		do {
			results = Children[currentChildIndex].Update();
			if (results != null && results.orderInfo != null) {
				orderInfo = results.orderInfo;
			}
			if (results.nodeState != BehaviorNodeState.Success) {
				return results;
			} else {
				++currentChildIndex;
			}
		} while (currentChildIndex != Children.Count);
		results.nodeState = BehaviorNodeState.Success;
		results.orderInfo = orderInfo;
		results.debugOrderString = this.name + " > " + results.debugOrderString;
		return results;
	}
}


public class SelectorNode : CompositeBehaviorNode {
	private int currentChildIndex;

	public SelectorNode(string name, BehaviorTree tree, AbstractActor unit) : base(name, tree, unit) { }

	protected override void OnStart() {
		currentChildIndex = 0;
	}

	protected override BehaviorTreeResults Tick() {
		OrderInfo orderInfo = null;
		BehaviorTreeResults results;
		do {
			results = Children[currentChildIndex].Update();
			if (results.orderInfo != null) {
				orderInfo = results.orderInfo;
			}
			// Running or Success from a child is passed up as a new result with this node's name
			// prefixed. The selector fails only when every child has failed.
			if (results.nodeState != BehaviorNodeState.Failure) {
				return new BehaviorTreeResults(results.nodeState) { orderInfo = orderInfo, debugOrderString = this.name + " > " + results.debugOrderString };
			} else {
				++currentChildIndex;
			}
		} while (currentChildIndex != Children.Count);
		results.nodeState = BehaviorNodeState.Failure;
		return results;
	}
}
