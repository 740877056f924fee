/*
 * A named state whose enter, exit and step hooks each receive the owning machine.
 */
namespace FSM
{
	public interface IStringState
	{
		string StateName { get; }

		void OnEnter(StringStateMachine fsm);
		void OnExit(StringStateMachine fsm);
		void OnStep(StringStateMachine fsm);
	}
}
