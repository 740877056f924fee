/*
 * Maps each value of enum T to a BasicMachine state index by its position in Enum.GetValues, and
 * the enum-typed calls forward to the index-based ones. The Assign methods set the callbacks of a
 * single index.
 */
using System;

namespace ZENVORIA.FSM
{
    /// <summary>
    /// A BasicMachine over the values of the enum T, with the callbacks set per state index.
    /// </summary>
    public class GenericMachine<T> : BasicMachine where T : struct
    {
        public GenericMachine(int startType = 0)
            : base(typeof(T), startType)
        {
        }

        public GenericMachine(T startState)
            : base(typeof(T), IndexOf(startState))
        {
        }

        public static int IndexOf(T state)
        {
            // Enum.GetValues sorts by underlying value, so for an enum { A = 5, B = 1 } B has
            // index 0. A value not in the array gives -1.
            return Array.IndexOf(Enum.GetValues(typeof(T)), state);
        }

        public bool IsState(T state)
        {
            return IsState(IndexOf(state));
        }

        public bool? SetState(T state, bool forced = false, bool silent = false)
        {
            return SetState(IndexOf(state), forced, silent);
        }

        public bool CanEnter(int idx)
        {
            return stateList[idx].CanEnter();
        }

        public void AssignCanEnter(int idx, Func<bool> canEnter)
        {
            // A null condition becomes one that always allows entry, so CanEnter never invokes
            // null.
            stateList[idx].CanEnter = canEnter ?? (() => true);
        }

        public void AssignOnEnter(int idx, Action onEnter)
        {
            stateList[idx].OnEnter = onEnter;
        }

        public void AssignOnExit(int idx, Action onExit)
        {
            stateList[idx].OnExit = onExit;
        }

        public void AssignOnChange(Action<int> onChange)
        {
            OnChange = onChange;
        }
    }
}
