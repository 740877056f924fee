using System;
using System.Collections.Generic;
using ZENVORIA.Logging;

namespace BattleTech
{
    /// <summary>
    /// The running campaign: company, roster, mechs, inventory, star system, contracts and the
    /// passing of days. Split by area over the SimGameState.*.cs files beside this one.
    /// </summary>
    public partial class SimGameState
    {
        public static readonly ILog logger = Logger.GetLogger("SimGameState", LogLevel.Log);

        public enum SimGameType
        {
            NONE,
            CAMPAIGN,
            CAREER,
            KAMEA_CAMPAIGN
        }

        public enum SimGameCharacterType
        {
            UNSET,
            NONE,
            DEFAULT,
            COMMANDER,
            DARIUS,
            KAMEA,
            YANG,
            SUMIRE,
            FARAH,
            ALEXANDER,
            HERALDRY,
            NAVSCREEN,
            MECHLAB,
            CONTRACTS,
            BREAKDOWN,
            MEMORIAL,
            MECHWARRIORS,
            ARGOUPGRADE,
            HOLOGRAM
        }

        public enum CareerModeScoreTypes
        {
            CBillScore,
            MoraleScore,
            ContractScore,
            PilotExperience,
            SystemsVisited,
            AllSystems,
            ChassisScore,
            AllChassis,
            ArgoUpgrade,
            AllArgoUpgrade,
            WeightScore,
            MRBScore,
            MaxMRBScore,
            PositiveReputation,
            NegativeReputation,
            MaxedReputation
        }

        public enum ItemCountType
        {
            ALL,
            UNDAMAGED_ONLY,
            DAMAGED_ONLY
        }
    }
}
