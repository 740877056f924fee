using System;

namespace ZENVORIA.FSM
{
    /// <summary>
    /// One state of a BasicMachine: its index and enum value, whether it may be entered, and what
    /// runs on entering and leaving it.
    /// </summary>
    public class BasicState
    {
        public readonly int idx;
        public readonly object enumValue;
        public readonly string enumName;

        public Func<bool> CanEnter = () => true;
        public Action OnEnter;
        public Action OnExit;

        public BasicState(int idx, object enumValue, string enumName)
        {
            this.idx = idx;
            this.enumValue = enumValue;
            this.enumName = enumName;
        }

        public override string ToString()
        {
            return enumName;
        }
    }
}
