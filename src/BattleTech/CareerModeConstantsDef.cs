/*
 * Holds career-mode settings as public fields that other code sets and reads directly; the class
 * itself reads only CampaignStartDate. Fields without initializers start at language defaults, so
 * arrays and strings are null and numbers zero until assigned. GetCampaignStartDate parses
 * CampaignStartDate into a DateTime on its first call, falls back to DefaultCareerStartDate if
 * parsing fails, and caches the result in privateCampaignStartDate.
 */
using System;

namespace BattleTech
{
    public class CareerModeConstantsDef
    {
        public int StartingGlobalContractDifficulty;

        public int GlobalContractDifficultyIncreasePerMRBRating;

        public string[] CareerStartingTags;

        public string[] StartingSystems;

        public string StartingPlayerMech;

        public string[] StartingRandomMechLists;

        public float MinimumStartingWeight;

        public float MaximumStartingWeight;

        public string[] StartingLance;

        public int GameLength;

        public int DaysLeftBeforeWarning;

        public int StartingMechWarriorCount;

        public int MaxStartingPilotSkill;

        public int[] FlashpointStartRange;

        /// <summary>
        /// From here through MaxMRBScorePerUnit, every float field is in a pair: a target followed
        /// by a per-unit value. No code in this class links the two fields of a pair.
        /// </summary>
        public float CBillScoreTarget;

        public float CBillPointsPerUnit;

        public float ContractScoreTarget;

        public float ContractPointsPerUnit;

        public float ChassisScoreTarget;

        public float ChassisPointsPerUnit;

        public float WeightScoreTarget;

        public float WeightScorePerUnit;

        public float AllChassisTarget;

        public float AllChassisScorePerUnit;

        public float PilotExperienceTarget;

        public float PilotExperienceScorePerUnit;

        public float SystemsVisitedTarget;

        public float SystemsVisitedScorePerUnit;

        public float AllSystemsTarget;

        public float AllSystemsScorePerUnit;

        public float PositiveReputationTarget;

        public float PositiveReputationScorePerUnit;

        public float NegativeReputationTarget;

        public float NegativeReputationScorePerUnit;

        public float MaxedReputationTarget;

        public float MaxedReputationScorePerUnit;

        public float ArgoUpgradeTarget;

        public float ArgoUpgradeScorePerUnit;

        public float AllArgoUpgradeTarget;

        public float AllArgoUpgradeScorePerUnit;

        public float MoraleScoreTarget;

        public float MoraleScorePerUnit;

        public float MRBScoreTarget;

        public float MRBScorePerUnit;

        public float MaxMRBScoreTarget;

        public float MaxMRBScorePerUnit;

        public int[] CareerRankScoreMinimums;

        public string[] CareerRankNames;

        public string[] CareerRankRewards;

        public string[] ConversationCharacters;

        public string[] StartingArgoUpgrades;

        public float LoathedMaxContractDifficulty;

        public float HatedMaxContractDifficulty;

        public float DislikedMaxContractDifficulty;

        public float IndifferentMaxContractDifficulty;

        public float LikedMaxContractDifficulty;

        public float FriendlyMaxContractDifficulty;

        public float HonoredMaxContractDifficulty;

        public bool StartWithRandomMechs;

        /// <summary>
        /// When the instance is created, this is set from the static default formatted in the
        /// current culture, so the default text parses back to that date. Changing
        /// DefaultCareerStartDate later does not update strings already built.
        /// </summary>
        public string CampaignStartDate = CareerModeConstantsDef.DefaultCareerStartDate.ToString();

        public static DateTime DefaultCareerStartDate = new DateTime(3025, 1, 1);

        private DateTime? privateCampaignStartDate;
        public DateTime GetCampaignStartDate()
        {
            if (this.privateCampaignStartDate == null)
            {
                DateTime campaignStartDate = CareerModeConstantsDef.DefaultCareerStartDate;
                // TryParse overwrites its out argument with DateTime.MinValue on failure, so the
                // default assigned above is lost and must be set again below. A null or
                // unparseable string takes that path and yields DefaultCareerStartDate.
                if (!DateTime.TryParse(this.CampaignStartDate, out campaignStartDate))
                {
                    campaignStartDate = CareerModeConstantsDef.DefaultCareerStartDate;
                }
                // Once cached, later edits to CampaignStartDate are ignored. The cast on return
                // cannot throw because this branch fills the field whenever it was null.
                this.privateCampaignStartDate = campaignStartDate;
            }
            return (DateTime)this.privateCampaignStartDate;
        }
    }
}
