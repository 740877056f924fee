/*
 * Names the key controls and approves guarded transitions from a source to a destination.
 */
namespace ZENVORIA.Animation.StateMachine
{
	public interface TransitionHandler
	{
		string[] KeyControls();
		bool CanTransitionTo(string guard, string source, string destination);
	}
}
