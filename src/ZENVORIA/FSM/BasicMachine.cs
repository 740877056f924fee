/*
 * Runs a state machine over the values of an enum type, with one BasicState per value in
 * stateList, addressed by list position. SetState stores the state being left in previousState and
 * checks the target's CanEnter unless forced. Unless silent, it then fires the old state's OnExit,
 * then OnChange with the new index, then the new state's OnEnter. Save and Load store the previous
 * and active indices in that order, and Load fires no callbacks.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace ZENVORIA.FSM {
    public class BasicMachine : ISaveable {
        public Action<int> OnChange;

        [SerializableMember(SerializationTarget.SaveGame)]
        public BasicState currentState;
        public BasicState previousState;
        public List<BasicState> stateList;

        protected Type enumType;
        
        public bool ForceSilenceWhileLoading { get; set; }

        public T CurrentStateToEnum<T>( ) where T : struct, IConvertible {
            if (null == currentState) {
                throw new NullReferenceException("Current state is NULL");
            }

            return (T)currentState.enumValue;
        }

        /// <summary>
        /// Index i is the position in Enum.GetValues, not the enum's numeric value: for enum { A =
        /// 5, B = 10 }, A gets 0 and B gets 1, and startType picks by that position.
        /// </summary>
        public BasicMachine( Type eType, int startType = 0 ) {
            enumType = eType;
            Array stypes = Enum.GetValues(enumType);
            int count = stypes.Length;
            this.stateList = new List<BasicState>(count);

            for ( int i = 0; i < count; i++ ) {
                object eValue = stypes.GetValue(i);
                stateList.Add(new BasicState(i, eValue, Enum.GetName(enumType, eValue)));
            }

            previousState = stateList[startType];
            currentState = stateList[startType];
        }

        public BasicState this[int i] {
            get => stateList[i];
            set { }
        }

        public void ClearPreviousState( ) {
            // Resets to the first state rather than to null, so SetLastState still has a target.
            previousState = stateList[0];
        }

        public int GetPreviousState( ) {
            return previousState.idx;
        }

        public int GetActiveState( ) {
            return currentState.idx;
        }

        public bool IsState( BasicState state ) {
            return ( currentState == state );
        }

        public bool IsState( int idx ) {
            return ( currentState.idx == idx );
        }

        /// <summary>
        /// From the last state the next index equals stateList.Count, so the call returns false and
        /// nothing changes.
        /// </summary>
        public bool? Advance( bool forced = false ) {
            return SetState(currentState.idx + 1, forced);
        }

        /// <summary>
        /// Returns null if already in the target state, false if idx is at or past Count or
        /// CanEnter refuses, and true after a transition.
        /// </summary>
        public bool? SetState( int idx, bool forced = false, bool silent = false ) {
            return idx < stateList.Count ? SetState(stateList[idx], forced, silent) : false;
        }

        public bool? SetState( BasicState nextState, bool forced = false, bool silent = false ) {
            if (currentState == nextState) {
                return null;
            }

            silent |= ForceSilenceWhileLoading;

            if ( forced || nextState.CanEnter.Invoke() ) {
                // Both fields change before any callback runs, so inside OnExit currentState is
                // already the new state.
                previousState = currentState;
                currentState = nextState;

                if ( !silent ) {
                    if ( null != previousState.OnExit ) {
                        previousState.OnExit.Invoke();
                    }

                    if ( null != OnChange ) {
                        OnChange.Invoke(nextState.idx);
                    }

                    if ( null != nextState.OnEnter ) {
                        nextState.OnEnter.Invoke();
                    }
                }

                return true;
            }

            return false;
        }

        public void SetStateSilently( int idx ) {
            SetState(idx, true, true);
        }

        public bool? SetLastState( ) {
            return SetState(previousState);
        }

        /// <summary>
        /// Replays the exit, change and enter callbacks on the current state without a transition,
        /// ignoring CanEnter and the silence flags.
        /// </summary>
        public void RepeatEnter( ) {
            if ( null != currentState.OnExit ) {
                currentState.OnExit.Invoke();
            }

            if ( null != OnChange ) {
                OnChange.Invoke(currentState.idx);
            }

            if ( null != currentState.OnEnter ) {
                currentState.OnEnter.Invoke();
            }
        }

        public override string ToString( ) {
            return currentState.enumName;
        }

        #region SAVE/LOAD

        public bool ShouldSave( ) {
            return true;
        }

        /// <summary>
        /// Two ints, matching the two PutInt calls in Save.
        /// </summary>
        public int Size( ) {
            return 0 +
                   Serialization.STORAGE_SPACE_INT +
                   Serialization.STORAGE_SPACE_INT;
        }

        public void Save( SerializationStream stream ) {
            stream.PutInt(GetPreviousState());
            stream.PutInt(GetActiveState());
        }

        public void Load( SerializationStream stream ) {
            int oldState = stream.GetInt();
            
            int activeState = stream.GetInt();
            // Forced and silent, so CanEnter and all callbacks are skipped; previousState is
            // assigned afterwards because SetState overwrites it.
            SetStateSilently(activeState);
            previousState = this[oldState];
        }

        public void LoadComplete( ) {
            ForceSilenceWhileLoading = false;
        }
        #endregion
    }
}
