/*
 * Base class for behavior-tree nodes. Update drives each node's lifecycle: it calls OnStart
 * whenever the node is not already Running, then Tick, then OnComplete once Tick reports a
 * non-running state. An exception in any of these hooks, or a null Tick result, is logged to Unity
 * and to the team's behavior log and becomes a null return. Reset puts the node back to Ready, so
 * the next Update starts it afresh.
 */
using System;
using BattleTech;

public abstract class BehaviorNode {
	protected string name;
	protected BehaviorTree tree;
	protected BattleTech.AbstractActor unit;
	public int Priority;

	private BehaviorNodeState currentState;

	public BehaviorNode(string name, BehaviorTree tree, AbstractActor unit) {
		this.name = name;
		this.tree = tree;
		this.unit = unit;
	}

	public void LogAI(string info, string loggerName = "AI.BehaviorNodes") {
		LogAI(unit, info, loggerName);
	}

	/// <summary>
	/// Sends the message to three places: the AI logger, the owning AITeam's accumulated log string
	/// and the unit's behavior-trace builder. It expects unit.team to be an AITeam.
	/// </summary>
	public static void LogAI(AbstractActor unit, string info, string loggerName = "AI.BehaviorNodes") {
		AIUtil.LogAI(info, loggerName);
		AITeam aiTeam = unit.team as AITeam;
		string logString = string.Format("Log[{0}] : {1}\n", loggerName, info);
		aiTeam.behaviorTreeLogString += logString;
		unit.BehaviorTree.behaviorTraceStringBuilder.AppendLine(logString);
	}

	public BehaviorTreeResults Update() {
		AITeam aiTeam = unit.team as AITeam;
		BehaviorTreeResults results;
		// do start if needed
		if (currentState != BehaviorNodeState.Running) {
			currentState = BehaviorNodeState.Running;
			aiTeam.behaviorTreeLogString += "starting " + name + ".\n";
			try {
				OnStart();
			} catch (Exception e) {
				UnityEngine.Debug.LogWarning(string.Format("AI Behavior Tree Error in OnStart for {0} : {1}", this.name, e));
				aiTeam.behaviorTreeLogString += "OnStart failed " + name + "\n" + e.ToString();
				return null;
			}
		}
		try {
			results = Tick();
		} catch (Exception e) {
			UnityEngine.Debug.LogWarning(string.Format("AI Behavior Tree Error in Tick for {0} : {1}", this.name, e));
			aiTeam.behaviorTreeLogString += "Tick failed " + name + "\n" + e.ToString();
			return null;
		}
		if (results == null) {
			UnityEngine.Debug.LogWarning("null results from " + name);
			aiTeam.behaviorTreeLogString += "Null results from " + name;
			return null;
		}
		// The state that Tick reports becomes this node's state, and that decides whether the next
		// Update calls OnStart.
		currentState = results.nodeState;
		// do complete if needed
		if (currentState != BehaviorNodeState.Running) {
			try {
				OnComplete();
			} catch (Exception e) {
				UnityEngine.Debug.LogWarning(string.Format("AI Behavior Tree Error in OnComplete for {0} : {1}", this.name, e));
				aiTeam.behaviorTreeLogString += "OnComplete error in " + name + "\n" + e.ToString();
				return null;
			}
			aiTeam.behaviorTreeLogString += "completed " + name + " with " + currentState + " ";
			tree.behaviorTraceStringBuilder.AppendLine(string.Format("in update completed for {0} with result {1}.", name, currentState.ToString()));
			if (results.orderInfo != null) {
				aiTeam.behaviorTreeLogString += "and order info: " + results.orderInfo + "\n";
				tree.behaviorTraceStringBuilder.AppendLine(string.Format("order info {0}. \r\n", results.orderInfo));
			} else {
				aiTeam.behaviorTreeLogString += "and NULL order info.\n";
				tree.behaviorTraceStringBuilder.AppendLine("NULL order info. \r\n");
			}
		}
		return results;
	}

	public virtual void Reset() {
		this.currentState = BehaviorNodeState.Ready;
	}

	protected abstract BehaviorTreeResults Tick();
	protected virtual void OnStart() { }
	protected virtual void OnComplete() { }
}
