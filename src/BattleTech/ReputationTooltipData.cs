/*
 * Collects what a reputation tooltip shows for one reputation level. That covers the level's
 * description def, its shop and payment adjustments and its maximum contract difficulty. It also
 * holds the faction's raw reputation and the range of raw reputation that belongs to the level.
 * The constructor settles which sim state to read and records the faction. InitData then fills the
 * rest from that sim's constants. GetMaxDifficulty picks career or story constants by game mode.
 * Without any sim state, every property keeps its default.
 */
using BattleTech.Data;

namespace BattleTech
{
    public class ReputationTooltipData
    {
        public SimGameReputation reputationLevel { get; private set; }
        public BaseDescriptionDef description { get; private set; }

        public FactionValue faction { get; private set; }
        public float maxContractDifficulty { get; private set; }
        public float storeDiscount { get; private set; }
        public float missionBonuses { get; private set; }
        public float repNumber { get; private set; }
        public float repRequired { get; private set; }
        public float nextRepAmount { get; private set; }
        public bool eliteHires { get; private set; }

        /// <summary>
        /// faction and sim are optional. A missing sim falls back to the global simulation, and a
        /// missing faction becomes the invalid-unset faction value.
        /// </summary>
        public ReputationTooltipData(SimGameReputation rep, FactionValue faction = null, SimGameState sim = null)
        {
            if (faction == null)
            {
                faction = FactionEnumeration.GetInvalidUnsetFactionValue();
            }

            SimGameState currentSim;
            if (sim == null && UnityGameInstance.BattleTechGame.Simulation != null)
            {
                currentSim = UnityGameInstance.BattleTechGame.Simulation;
            }
            else
            {
                currentSim = sim;
            }

            // Returning here leaves reputationLevel and every other property at its default, not
            // at rep.
            if (currentSim == null)
            {
                return;
            }

            // For an unset faction the faction property stays null and repNumber is set to -200.
            // That is below the -100 used as the LOATHED lower bound.
            if (faction.IsInvalidUnset == false)
            {
                this.faction = faction;
                repNumber = currentSim.GetRawReputation(faction);
            }
            else
            {
                repNumber = -200;
            }

            reputationLevel = rep;
            InitData(currentSim);
        }

        /// <summary>
        /// Stops after the description lookup when there is no DataManager or no matching def. The
        /// discounts, difficulty and reputation range then all stay zero.
        /// </summary>
        private void InitData(SimGameState currentSim)
        {
            if (currentSim.DataManager != null)
            {
                description = currentSim.DataManager.GetBaseDescriptionDef(reputationLevel);
            }

            if (description == null)
            {
                return;
            }

            storeDiscount = currentSim.GetReputationShopAdjustment(reputationLevel);
            missionBonuses = currentSim.GetReputationPaymentAdjustment(reputationLevel);
            // The difficulty is computed here for any level. It is zeroed by the switch's default
            // case and then clamped below.
            maxContractDifficulty = GetMaxDifficulty(reputationLevel, currentSim.SimGameMode, currentSim);

            // repRequired and nextRepAmount are the lower and upper raw-reputation bounds of the
            // level. Up to INDIFFERENT, each story threshold is the top of its own level, and the
            // next level starts one above it. From LIKED up, each threshold is the bottom of its
            // level, and the level below ends one under it. Worked case: if LoathedReputation were
            // -75 and HatedReputation -25, HATED would span -74 to -25. Keep these bands in step
            // if thresholds change.
            switch (reputationLevel)
            {
                case SimGameReputation.LOATHED:
                    repRequired = -100;
                    nextRepAmount = currentSim.Constants.Story.LoathedReputation;
                    break;
                case SimGameReputation.HATED:
                    repRequired = currentSim.Constants.Story.LoathedReputation + 1;
                    nextRepAmount = currentSim.Constants.Story.HatedReputation;
                    break;
                case SimGameReputation.DISLIKED:
                    repRequired = currentSim.Constants.Story.HatedReputation + 1;
                    nextRepAmount = currentSim.Constants.Story.DislikedReputation;
                    break;
                case SimGameReputation.INDIFFERENT:
                    repRequired = currentSim.Constants.Story.DislikedReputation + 1;
                    nextRepAmount = currentSim.Constants.Story.LikedReputation - 1;
                    break;
                case SimGameReputation.LIKED:
                    repRequired = currentSim.Constants.Story.LikedReputation;
                    nextRepAmount = currentSim.Constants.Story.FriendlyReputation - 1;
                    break;
                case SimGameReputation.FRIENDLY:
                    repRequired = currentSim.Constants.Story.FriendlyReputation;
                    nextRepAmount = currentSim.Constants.Story.HonoredReputation - 1;
                    break;
                case SimGameReputation.HONORED:
                    repRequired = currentSim.Constants.Story.HonoredReputation;
                    // HONORED has no next threshold, so its upper bound is the fixed 100,
                    // mirroring the -100 floor for LOATHED.
                    nextRepAmount = 100;
                    break;
                default:
                    // Any other level shows zero difficulty and leaves both reputation bounds at
                    // zero.
                    maxContractDifficulty = 0;
                    break;
            }

            // Keeps the displayed difficulty within 0 to 10; for example, a computed 12 shows as
            // 10 and -1 shows as 0.
            maxContractDifficulty = UnityEngine.Mathf.Clamp(maxContractDifficulty, 0, 10);
        }

        /// <summary>
        /// Career games use the career-mode table. Every other game type uses the story table.
        /// </summary>
        private int GetMaxDifficulty(SimGameReputation reputation, SimGameState.SimGameType type, SimGameState currentSim)
        {
            if (type == SimGameState.SimGameType.CAREER)
            {
                return GetMaxDifficulty_Career(reputation, currentSim);
            }
            else
            {
                return GetMaxDifficulty_Campaign(reputation, currentSim);
            }
        }

        /// <summary>
        /// Adds the sim's GlobalDifficulty to the level's story constant and rounds to an integer.
        /// For example, a constant of 4 plus a global difficulty of 1.6 gives 5.6, which returns 6.
        /// Levels outside the seven named ones give 0.
        /// </summary>
        private int GetMaxDifficulty_Campaign(SimGameReputation reputation, SimGameState currentSim)
        {
            float value;
            switch (reputation)
            {
                case SimGameReputation.LOATHED:
                    value = currentSim.Constants.Story.LoathedMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.HATED:
                    value = currentSim.Constants.Story.HatedMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.DISLIKED:
                    value = currentSim.Constants.Story.DislikedMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.INDIFFERENT:
                    value = currentSim.Constants.Story.IndifferentMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.LIKED:
                    value = currentSim.Constants.Story.LikedMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.FRIENDLY:
                    value = currentSim.Constants.Story.FriendlyMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                case SimGameReputation.HONORED:
                    value = currentSim.Constants.Story.HonoredMaxContractDifficulty + currentSim.GlobalDifficulty;
                    break;
                default:
                    value = 0;
                    break;
            }

            return UnityEngine.Mathf.RoundToInt(value);
        }

        /// <summary>
        /// Career mode reads the level's career constant as is, without adding GlobalDifficulty,
        /// then rounds it. Levels outside the seven named ones give 0.
        /// </summary>
        private int GetMaxDifficulty_Career(SimGameReputation reputation, SimGameState currentSim)
        {
            float value;
            switch (reputation)
            {
                case SimGameReputation.LOATHED:
                    value = currentSim.Constants.CareerMode.LoathedMaxContractDifficulty;
                    break;
                case SimGameReputation.HATED:
                    value = currentSim.Constants.CareerMode.HatedMaxContractDifficulty;
                    break;
                case SimGameReputation.DISLIKED:
                    value = currentSim.Constants.CareerMode.DislikedMaxContractDifficulty;
                    break;
                case SimGameReputation.INDIFFERENT:
                    value = currentSim.Constants.CareerMode.IndifferentMaxContractDifficulty;
                    break;
                case SimGameReputation.LIKED:
                    value = currentSim.Constants.CareerMode.LikedMaxContractDifficulty;
                    break;
                case SimGameReputation.FRIENDLY:
                    value = currentSim.Constants.CareerMode.FriendlyMaxContractDifficulty;
                    break;
                case SimGameReputation.HONORED:
                    value = currentSim.Constants.CareerMode.HonoredMaxContractDifficulty;
                    break;
                default:
                    value = 0;
                    break;
            }

            return UnityEngine.Mathf.RoundToInt(value);
        }
    }
}
