/// <summary>
/// Four node states valued 0 to 3; a default value reads as Failure.
/// </summary>
public enum BehaviorNodeState
{
	Failure,
	Success,
	Running,
	Ready
}
