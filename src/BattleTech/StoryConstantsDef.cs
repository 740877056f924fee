/*
 * Holds story-campaign settings as public fields that other code sets and reads directly: starting
 * assets, reputation, morale, contract, notification and tag-message values. Only
 * GetCampaignStartDate has logic. It works like the one in CareerModeConstantsDef: parse
 * CampaignStartDate once, fall back to DefaultStoryStartDate on failure, and cache the result in
 * privateCampaignStartDate. Fields without initializers start at language defaults, so arrays,
 * lists and strings are null and numbers zero until assigned.
 */
using System;
using System.Collections.Generic;

namespace BattleTech
{
    public class StoryConstantsDef
    {
        public string PrologueStartingSystem;

        public string DefaultStartingSystem;

        public string CommanderPilotDefID;

        public string DefaultCommanderID;

        public string SystemUseTimeTag;

        public string SystemUseEventsTag;

        public string SystemUseMilestoneTag;

        public string SystemMissionCompleteCountStat;

        public int StartingCBills;

        public int StartingMechTechSkill;

        public int StartingMedTechSkill;

        public int DailyUpgradeValue;

        public int ArgoMechTechs;

        public int ArgoMedTechs;

        public int MaxMechWarriorsPerPod;

        public int MaxMechsPerPod;

        public string StartingDropShip;

        public string UpgradedDropShip;

        /// <summary>
        /// StartingPlayerMech, StartingLance and StartingArgoUpgrades are also declared in
        /// CareerModeConstantsDef, but as separate fields, so a value set on one class is not seen
        /// through the other.
        /// </summary>
        public string StartingPlayerMech;

        public string[] StartingLance;

        public string[] StartingMechWarriors;

        public string[] StartingMechWarriorPortraits;

        public string[] StartingCoreSystems;

        public string[] StartingArgoUpgrades;

        public int MechMothballTime;

        public float CompanyEventStartingChance;

        public float PersonalEventStartingChance;

        public float DeadEventStartingChance;

        public float MoraleEventStartingChance;

        public float CompanyEventIncreaseRate;

        public float PersonalEventIncreaseRate;

        public float DeadEventIncreaseRate;

        public float MoraleEventIncreaseRate;

        /// <summary>
        /// Six threshold fields run from Loathed to Honored, with no Indifferent field, followed by
        /// MaxReputation. No code here checks that they ascend.
        /// </summary>
        public float LoathedReputation;

        public float HatedReputation;

        public float DislikedReputation;

        public float LikedReputation;

        public float FriendlyReputation;

        public float HonoredReputation;

        public float MaxReputation;

        public float AllyReputationThreshold;

        public int BreakAllianceReputationChange;

        /// <summary>
        /// Same names and float type as the seven difficulty caps in CareerModeConstantsDef, but
        /// stored separately.
        /// </summary>
        public float LoathedMaxContractDifficulty;

        public float HatedMaxContractDifficulty;

        public float DislikedMaxContractDifficulty;

        public float IndifferentMaxContractDifficulty;

        public float LikedMaxContractDifficulty;

        public float FriendlyMaxContractDifficulty;

        public float HonoredMaxContractDifficulty;

        /// <summary>
        /// Seven payment adjustments, one for each named level from Loathed to Honored, including
        /// Indifferent.
        /// </summary>
        public float LoathedRepPaymentAdjustment;

        public float HatedRepPaymentAdjustment;

        public float DislikedRepPaymentAdjustment;

        public float IndifferentRepPaymentAdjustment;

        public float LikedRepPaymentAdjustment;

        public float FriendlyRepPaymentAdjustment;

        public float HonoredRepPaymentAdjustment;

        /// <summary>
        /// There are six shop adjustments, from Hated to Honored; no Loathed shop field is
        /// declared.
        /// </summary>
        public float HatedRepShopAdjustment;

        public float DislikedRepShopAdjustment;

        public float IndifferentRepShopAdjustment;

        public float LikedRepShopAdjustment;

        public float FriendlyRepShopAdjustment;

        public float HonoredRepShopAdjustment;

        public int StartingMorale;

        public int MaxMorale;

        public string[] MoraleLevelNames;

        public int SpartanMoraleModifier;

        public int RestrictedMoraleModifier;

        public int NormalMoraleModifier;

        public int GenerousMoraleModifier;

        public int ExtravagantMoraleModifier;

        public int BadFaithMoraleModifier;

        public int CatastropheMoraleModifier;

        public string MaxMechTechID;

        public string MaxMedTechID;

        /// <summary>
        /// Declared as float here, while CareerModeConstantsDef declares its field of the same name
        /// as int. Copying this value into the career field needs an explicit cast.
        /// </summary>
        public float StartingGlobalContractDifficulty;

        public float GlobalContractDifficultyMax;

        public int ContractDifficultyVariance;

        public int DefaultPilotsPerSystem;

        public int DefaultMechTechsPerSystem;

        public int DefaultMedTechsPerSystem;

        public int DailyHealValue;

        public int MedTechSkillMod;

        public float TargetRepSuccessMod;

        public float TargetRepGoodFaithMod;

        public float TargetRepBadFaithMod;

        public float EmployerRepSuccessMod;

        public float EmployerRepGoodFaithMod;

        public float EmployerRepBadFaithMod;

        public float MRBSuccessMod;

        public float MRBGoodFaithMod;

        public float MRBFailureMod;

        public float XPGoodFaithMod;

        public float XPFailureMod;

        public float XPBadFaithMod;

        /// <summary>
        /// These array fields carry no fixed lengths, and nothing here checks that MRBRepCap,
        /// MRBRepMod, MRBLevelNames and the limit arrays line up entry by entry.
        /// </summary>
        public float[] MRBRepCap;

        public float MRBRepMaxCap;

        public float[] MRBRepMod;

        public string[] MRBLevelNames;

        public float[] MRBRepHiringPowerLevelLimits;

        public float[] MoraleHiringThresholds;

        public float[] MaxMoralePowerLevelLimits;

        public int MaxContractsPerSystem;

        public float ContractRenewalPerWeek;

        public float ContractSuccessReduction;

        public int ContractLifetime;

        public int ContractLifetimeVariance;

        public int MaxBreadcrumbsPerSystem;

        public int MissionsForFirstBreadcrumb;

        public int MissionsForAdditionalBreadcrumb;

        public string StartingTargetSystem;

        public int StartingPassiveXPGainCap;

        public int StartingPassiveXPGain;

        public int MechReadyTime;

        public int DefaultMechPartMax;

        public string DefaultMechPartName;

        public string DefaultFullMechName;

        public int DefaultContractRefreshRate;

        public bool ExternalMilestones;

        public string MilestonePath;

        public string TimeStartTag;

        public string EventStartTag;

        public string MechBayPodsID;

        public string BarracksPodsID;

        public string DriveTravelID;

        public int StartingMechPods;

        public int StartingBarrackPods;

        public float StartingDriveMod;

        public int MaximumDebt;

        public int DebtWarningValue;

        public float DefaultRoninHiringChance;

        /// <summary>
        /// These are the only List&lt;string&gt; fields; every other collection here is an array.
        /// Both are null until assigned, so reading Count before then throws.
        /// </summary>
        public List<string> CrewConversationNames;

        public List<string> CrewConversationList;

        public int NotifArgoUpgradesCutoffThreshold;

        public int NotifArgoUpgradesRecurrence;

        public int NotifLowFundsQtrRemainThreshold;

        public int NotifLowFundsRecurrence;

        public int NotifDangerLowFundsQtrRemainThreshold;

        public int NotifDangerLowFundsRecurrence;

        public int NotifMechRepairsNeededRecurrence;

        public float DiscardPileToActiveRatio;

        public int CommanderStartingExperience;

        public string MedBayWorkOrderCompletedText;

        public string GeneralMechWorkOrderCompletedText;

        public string MechReadiedWorkOrderCompletedText;

        /// <summary>
        /// The tag message strings form a grid: Added and Removed, each for MW, Mech, System and
        /// Company. Both have Temp variants, and only Added has TempEnd variants.
        /// </summary>
        public string TagAddedMW;

        public string TagAddedMech;

        public string TagAddedSystem;

        public string TagAddedCompany;

        public string TagAddedMWTemp;

        public string TagAddedMechTemp;

        public string TagAddedSystemTemp;

        public string TagAddedCompanyTemp;

        public string TagAddedMWTempEnd;

        public string TagAddedMechTempEnd;

        public string TagAddedSystemTempEnd;

        public string TagAddedCompanyTempEnd;

        public string TagRemovedMW;

        public string TagRemovedMech;

        public string TagRemovedSystem;

        public string TagRemovedCompany;

        public string TagRemovedMWTemp;

        public string TagRemovedMechTemp;

        public string TagRemovedSystemTemp;

        public string TagRemovedCompanyTemp;

        public string AARCompleteNotificationsDisabled;

        public string[] CampaignCommanderUpdateTags;

        /// <summary>
        /// These flags have no initializer, so IronmanMode and SkipTutorial are false unless set.
        /// </summary>
        public bool IronmanMode;

        public int ContractDifficultyMod;

        public bool SkipTutorial;

        public string BlackMarketTag;

        public int AllianceBreakCooldown;

        public int DaysBetweenFactionRepUpdateNotifications;

        public int LowRepNotificationValue;

        public int HighRepNotificationValue;

        public float FactionEnemyRepChangeMod;

        /// <summary>
        /// Set from DefaultStoryStartDate formatted in the current culture when the instance is
        /// created, so the default text parses back to that date. Later changes to the static field
        /// do not reach strings already built.
        /// </summary>
        public string CampaignStartDate = StoryConstantsDef.DefaultStoryStartDate.ToString();

        /// <summary>
        /// Public, static and writable, so a change applies to the fallback in GetCampaignStartDate
        /// for every instance.
        /// </summary>
        public static DateTime DefaultStoryStartDate = new DateTime(3025, 1, 1);

        private DateTime? privateCampaignStartDate;
        public DateTime GetCampaignStartDate()
        {
            if (privateCampaignStartDate == null)
            {
                DateTime campaignStartDate = StoryConstantsDef.DefaultStoryStartDate;
                // On failure TryParse still overwrites campaignStartDate, with DateTime.MinValue,
                // so the default is assigned again below. A null string or text such as "soon"
                // takes that path.
                if (!DateTime.TryParse(this.CampaignStartDate, out campaignStartDate))
                {
                    campaignStartDate = StoryConstantsDef.DefaultStoryStartDate;
                }
                // Once cached, later edits to CampaignStartDate are not seen. The cast on return
                // cannot throw because this branch always fills the field.
                this.privateCampaignStartDate = campaignStartDate;
            }
            return (DateTime)this.privateCampaignStartDate;
        }
    }
}
