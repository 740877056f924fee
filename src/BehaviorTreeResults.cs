/*
 * Holds the result of one node update: its state, an optional order and debug strings.
 * BehaviorTreeResultsFromBoolean maps true to Success and false to Failure.
 */
using BattleTech;
using UnityEngine;

public class BehaviorTreeResults {
	public BehaviorNodeState nodeState;
	public OrderInfo orderInfo;
	public string debugOrderString;
	public string behaviorTrace;

	public BehaviorTreeResults(BehaviorNodeState nodeState) {
		this.nodeState = nodeState;
		this.behaviorTrace = "";
	}

	public static BehaviorTreeResults BehaviorTreeResultsFromBoolean(bool success) {
		return new BehaviorTreeResults(success ? BehaviorNodeState.Success : BehaviorNodeState.Failure);
	}
}
