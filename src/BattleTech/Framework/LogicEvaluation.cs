/*
 * Serializable enum with All (0, the default), Any (1) and None (2).
 */
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [SerializableEnum("LogicEvaluation")]
    public enum LogicEvaluation
    {
        All,
        Any,
        None
    }
}
