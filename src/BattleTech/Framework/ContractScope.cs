/*
 * Flags enum of campaign stages that uses one bit per stage, from TUTORIAL (1) to POST_CAMPAIGN
 * (16).
 */
using System;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    [Flags]
    [SerializableEnum("ContractScope")]
    public enum ContractScope
    {
        UNKNOWN = 0,
        TUTORIAL = 1,
        EARLY_CAMPAIGN = 2,
        MID_CAMPAIGN = 4,
        LATE_CAMPAIGN = 8,
        POST_CAMPAIGN = 16,
        /// <summary>
        /// 30 is 2|4|8|16, so STANDARD covers every stage except TUTORIAL.
        /// </summary>
        STANDARD = 30
    }
}
