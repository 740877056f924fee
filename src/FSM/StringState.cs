/*
 * Turns up to three delegates into the step, enter and exit callbacks of one named state. Each
 * callback receives the StringStateMachine that invokes it, so one state object can serve any
 * machine.
 */
using System;

namespace FSM
{
	/// <summary>
	/// A named state whose callbacks are delegates; a missing callback does nothing.
	/// </summary>
	public class StringState : IStringState
	{
		private readonly Action<StringStateMachine> onStep;
		private readonly Action<StringStateMachine> onEnter;
		private readonly Action<StringStateMachine> onExit;

		public string StateName { get; private set; }

		/// <summary>
		/// The name and the three delegates are fixed at construction. onStep has no default but
		/// may still be null.
		/// </summary>
		public StringState(string name, Action<StringStateMachine> onStep, Action<StringStateMachine> onEnter = null, Action<StringStateMachine> onExit = null) {
			this.StateName = name;
			this.onStep = onStep;
			this.onEnter = onEnter;
			this.onExit = onExit;
		}

		public void OnEnter(StringStateMachine fsm) {
			if (this.onEnter != null) this.onEnter(fsm);
		}

		public void OnExit(StringStateMachine fsm) {
			if (this.onExit != null) this.onExit(fsm);
		}

		public void OnStep(StringStateMachine fsm) {
			if (this.onStep != null) this.onStep(fsm);
		}
	}
}
