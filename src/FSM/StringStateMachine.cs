/*
 * A finite state machine whose states are IStringState objects, found by reference or by
 * StateName, with transitions keyed by event strings. Each state is wrapped in an SMState that
 * holds its outgoing transitions, and a separate table holds transitions that apply from any
 * state. FireEvent and QueueState only record a pending state. Step applies it, calling OnExit on
 * the old state and OnEnter on the new one, around the current state's OnStep. The machine must be
 * running, through Start or a first Step, before anything can be queued.
 */
using System;
using System.Collections.Generic;

namespace FSM {
	public class StringStateMachine {
		/// <summary>
		/// Pairs one registered state with the events that lead out of it; the table is created on
		/// first use, so states without outgoing events allocate none.
		/// </summary>
		private class SMState {
			public IStringState state;

			private Dictionary<string, SMState> transitions;

			public void AddTransition(string evt, SMState state) {
				if (this.transitions == null) {
					this.transitions = new Dictionary<string, SMState>();
				}

				// Dictionary.Add throws if this event is already mapped from this state, so each
				// event leads to one target per state.
				this.transitions.Add(evt, state);
			}

			/// <summary>
			/// Returns null both when the state has no transitions and when the event is unknown,
			/// so callers read null as no transition.
			/// </summary>
			public SMState GetTransition(string eventName) {
				if (this.transitions == null) {
					return null;
				}

				SMState ret = null;
				if (this.transitions.TryGetValue(eventName, out ret)) {
					return ret;
				}

				return null;
			}
		}

		public string Name { get; set; }

		private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("FSM.StateMachine");

		/// <summary>
		/// Fallback transitions that FireEvent checks only when the current state has no transition
		/// of its own for the event.
		/// </summary>
		private Dictionary<string, SMState> anyStateTransitions;
		private SMState currentState;
		private Dictionary<IStringState, SMState> stateMap = new Dictionary<IStringState, SMState>();
		private SMState startState;
		/// <summary>
		/// Set by QueueState and applied by the next Step; a second queue before that Step
		/// overwrites the first.
		/// </summary>
		private SMState nextState;
		private bool debug;

		public bool Debug {
			get {
				return this.debug;
			}
			set {
				this.debug = value;
			}
		}

		public bool IsRunning {
			get {
				return this.currentState != null;
			}
		}
		
		public IStringState CurrentState {
			get {
				if (this.currentState != null)
					return this.currentState.state;

				return null;
			}
		}
		
		public string CurrentStateName {
			get {
				if (this.currentState != null)
					return this.currentState.state.StateName;

				return null;
			}
		}

		public StringStateMachine() {
		}

		private SMState GetState(IStringState state) {
			return this.stateMap[state];
		}

		/// <summary>
		/// Linear search by StateName in which the first match in dictionary enumeration order
		/// wins; an unknown name throws rather than returning null.
		/// </summary>
		private SMState GetState(string name) {
			foreach (KeyValuePair<IStringState, SMState> pair in this.stateMap) {
				if (pair.Key.StateName.Equals(name)) {
					return pair.Value;
				}
			}

			throw new ArgumentException("state not found: " + name, "name");
		}

		public void QueueState(IStringState state) {
			if (state == null) {
				throw new ArgumentNullException("state");
			}

			SMState smState = null;
			if (this.stateMap.TryGetValue(state, out smState)) {
				this.QueueState(smState);
			}
			else {
				throw new ArgumentException("State is not a part of this machine: " + state.StateName, "state");
			}
		}

		private void QueueState(SMState s) {
			if (this.currentState == null) {
				throw new InvalidOperationException("Cannot queue a state when not running");
			}

			this.nextState = s;
		}
		
		public void QueueState(string name) {
			this.QueueState(this.GetState(name));
		}

		/// <summary>
		/// Queuing the state that is already current does nothing, so OnExit and OnEnter are not
		/// repeated; passing null exits the current state and leaves the machine stopped.
		/// </summary>
		private void ActivateState(SMState state) {
			if (this.currentState == state) {
				return;
			}

			if (this.currentState != null) {
				this.currentState.state.OnExit(this);
			}

			this.currentState = state;
			if (this.currentState != null) {
				this.currentState.state.OnEnter(this);
			}
		}

		public IStringState AddState(IStringState state) {
			if (state == null) {
				throw new ArgumentNullException("state");
			}

			if (this.stateMap.ContainsKey(state)) {
				return state;
			}

			SMState s = new SMState();
			s.state = state;
			this.stateMap[state] = s;
			// The first state ever added becomes the start state unless SetStartState picks
			// another.
			if (startState == null) {
				this.startState = s;
			}

			return state;
		}
		
		public IStringState AddState(string name, Action<StringStateMachine> onStep) {
			return this.AddState(new StringState(name, onStep));
		}
		
		public IStringState AddState(string name, Action<StringStateMachine> onStep, Action<StringStateMachine> onEnter, Action<StringStateMachine> onExit) {
			return this.AddState(new StringState(name, onStep, onEnter, onExit));
		}

		public void RemoveState(IStringState state) {
			throw new NotSupportedException();
		}
		
		public void SetStartState(IStringState state) {
			this.startState = this.GetState(state);
		}
		
		public void SetStartState(string name) {
			this.startState = this.GetState(name);
		}
		
		/// <summary>
		/// A null fromState registers an any-state transition, which replaces an earlier any-state
		/// entry for the same event; both states must already be added, or the dictionary lookup
		/// throws.
		/// </summary>
		public void AddTransition(IStringState fromState, IStringState toState, string eventName) {
			if (string.IsNullOrEmpty(eventName)) {
				throw new ArgumentNullException("eventName");
			}

			if (fromState == null) {
				// "Any"
				if (this.anyStateTransitions == null) {
					this.anyStateTransitions = new Dictionary<string, SMState>();
				}
				this.anyStateTransitions[eventName] = this.stateMap[toState];
			}
			else {
				this.stateMap[fromState].AddTransition(eventName, this.stateMap[toState]);
			}
		}
		
		public void AddTransition(string fromState, string toState, string eventName) {
			if (string.IsNullOrEmpty(eventName)) {
				throw new ArgumentNullException("eventName");
			}

			// Null or "*" as the source name means any state.
			if (fromState == null || "*".Equals(fromState)) {
				// "Any"
				if (this.anyStateTransitions == null) {
					this.anyStateTransitions = new Dictionary<string, SMState>();
				}
				this.anyStateTransitions[eventName] = this.GetState(toState);
			}
			else {
				this.GetState(fromState).AddTransition(eventName, this.GetState(toState));
			}
		}

		/// <summary>
		/// Order of a step: start if needed, apply a state queued since the last Step, run OnStep,
		/// then apply a state queued during OnStep. Example: with A current, FireEvent("go")
		/// mapping to B makes the next Step exit A, enter B and run B's OnStep.
		/// </summary>
		public void Step() {
			if (this.currentState == null) {
				this.Start();
			}

			if (this.nextState != null) {
				SMState state = this.nextState;
				this.nextState = null;
				this.ActivateState(state);
			}

			this.currentState.state.OnStep(this);
			if (this.nextState != null) {
				SMState state = this.nextState;
				this.nextState = null;
				this.ActivateState(state);
			}
		}

		public void Start() {
			if (this.currentState != null) {
				return; // Already running...
			}

			if (this.startState == null) {
				throw new InvalidOperationException("no start state specified");
			}

			this.ActivateState(this.startState);
		}

		public void Finish() {
			if (this.currentState != null) {
				this.ActivateState(null);
			}
		}

		/// <summary>
		/// Returns true when a transition was found and queued, and nothing switches until the next
		/// Step. The current state's own transitions take precedence over any-state ones; on a miss
		/// in both, nextState stays null and false is returned.
		/// </summary>
		public bool FireEvent(string eventName) {
			if (this.currentState == null) {
				return false;
			}

			SMState nextState = this.currentState.GetTransition(eventName);
			if (nextState != null) {
				if (this.debug && logger.IsDebugEnabled)
					logger.LogDebug("FSM " + this.Name + " transitioning from " + this.currentState.state.StateName + " -> " + nextState.state.StateName + " because of '" + eventName + "'");
				
				this.QueueState(nextState);
			}
			else if (this.anyStateTransitions != null) {
				if (this.anyStateTransitions.TryGetValue(eventName, out nextState)) {
					if (this.debug && logger.IsDebugEnabled)
						logger.LogDebug("FSM " + this.Name + " transitioning from " + this.currentState.state.StateName + " -> " + nextState.state.StateName + " (via Any state) because of '" + eventName + "'");
					
					this.QueueState(nextState);
				}
			}

			return nextState != null;
		}

		/// <summary>
		/// Sets the current state directly, without OnExit or OnEnter and without touching the
		/// pending state; if several states share the name, the last one enumerated wins, and an
		/// unknown name changes nothing.
		/// </summary>
		public void SetState(string name) {
			foreach (KeyValuePair<IStringState, SMState> pair in this.stateMap) {
				if (pair.Key.StateName == name) {
					this.currentState = pair.Value;
				}
			}
		}
	}
}
