/*
 * Defines bit flags that mix a removal mode with a selection order; the last three members are
 * preset combinations.
 */
using BattleTech.Serialization;
using System;

namespace BattleTech {
    [SerializableEnum("WeightedListListType")]
    [Flags]
    public enum WeightedListType {
        DontRemove = 1,
        UseOnce = 2,
        UseMultipleTimes = 4,        
        PureRandom = 16,
        WeightedRandom = 32,
        Sequential = 64,
        PingPong = 128,
        /// <summary>
        /// Default is 64|1 = 65, SimpleRandom is 16|2 = 18, and WeightedRandomUseOnce is 32|2 = 34.
        /// </summary>
        Default = Sequential | DontRemove,
        SimpleRandom = PureRandom | UseOnce,
        WeightedRandomUseOnce = WeightedRandom | UseOnce
    }
}
