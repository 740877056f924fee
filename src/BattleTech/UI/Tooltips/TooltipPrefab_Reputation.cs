/*
 * Fills the reputation tooltip from ReputationTooltipData: the level name and current faction
 * value, the faction icon, the range to the next level, the job pay and store price modifiers, the
 * highest contract difficulty and a description. SetData writes the plain text fields itself and
 * hands the two modifier rows to SetPayModifiers and SetStoreModifiers. Each of those picks a
 * color and a wording from the sign of its value and applies the same color to the icon and the
 * text.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI.Tooltips
{
    /// <summary>
    /// A custom tooltip for displaying reputation level info
    /// </summary>
    public class TooltipPrefab_Reputation : TooltipPrefab
    {
        private SimGameState sim => UnityGameInstance.BattleTechGame.Simulation;

        private const string REPUTATION_HEADER = "Reputation = ";
        private const string JOB_PAY = "Job Payouts";
        private const string DISCOUNT = "Store Discount";
        private const string MARK_UP = "Store Mark-Up";

        [SerializeField] private LocalizableText repName;
        [SerializeField] private LocalizableText repLevel;
        [SerializeField] private SGReputationRatingIcon repIcon;
        [SerializeField] private LocalizableText repReq;

        [SerializeField] private UIColorRefTracker payIcon;
        [SerializeField] private LocalizableText payModifier;
        [SerializeField] private UIColorRefTracker payTextColor;

        [SerializeField] private UIColorRefTracker storeIcon;
        [SerializeField] private LocalizableText storeModifier;
        [SerializeField] private UIColorRefTracker storeTextColor;

        [SerializeField] private SGDifficultyIndicatorWidget maxRepDifficulty;

        [SerializeField] private LocalizableText repDescription;

        public override bool SetData(object data)
        {
            // The as-cast makes null and any other type return false before anything is shown.
            ReputationTooltipData tipData = (data as ReputationTooltipData);

            if (tipData == null)
            {
                return false;
            }

            repName.SetText(tipData.reputationLevel.ToString());

            // Exactly -200 leaves the current value field empty; any other value is printed.
            if(tipData.repNumber == -200f)
            {
                repLevel.SetText("");
            }
            else
            {
                repLevel.SetText("(Current Faction Reputation = {0})", tipData.repNumber.ToString());
            }
            // The icon is initialized for the faction and simulation before its level is set.
            repIcon.InitData(tipData.faction, sim, false);
            repIcon.SetFactionRepLevel(tipData.reputationLevel, true, true);
            repReq.SetText("({0} -> {1})", tipData.repRequired.ToString(), tipData.nextRepAmount.ToString());

            SetPayModifiers(tipData);
            SetStoreModifiers(tipData);

            // The difficulty value is truncated to an int for the widget.
            maxRepDifficulty.SetDifficulty((int)tipData.maxContractDifficulty);
            repDescription.SetText(tipData.description.Details);
            return true;
        }

        /// <summary>
        /// Zero or more shows green with a plus sign; below zero shows orange with a minus sign.
        /// The percentage is the absolute value of the fraction times 100, rounded: 0.15 gives +15%
        /// Job Payouts and -0.1 gives -10% Job Payouts.
        /// </summary>
        private void SetPayModifiers(ReputationTooltipData tipData)
        {
            if (tipData.missionBonuses >= 0)
            {
                payIcon.SetUIColor(UIColor.Green);
                payTextColor.SetUIColor(UIColor.Green);
                payModifier.SetText("+{0}% {1}", Mathf.Abs(Mathf.RoundToInt(tipData.missionBonuses * 100)), JOB_PAY);
            }
            else if (tipData.missionBonuses < 0)
            {
                payIcon.SetUIColor(UIColor.Orange);
                payTextColor.SetUIColor(UIColor.Orange);
                payModifier.SetText("-{0}% {1}", Mathf.Abs(Mathf.RoundToInt(tipData.missionBonuses * 100)), JOB_PAY);
            }
        }

        /// <summary>
        /// A LOATHED level ignores the discount value and returns early. Otherwise zero or less
        /// reads as a green discount and above zero as an orange mark-up, and neither text has a
        /// sign: -0.2 shows 20% Store Discount, 0.1 shows 10% Store Mark-Up, and 0 shows 0% Store
        /// Discount.
        /// </summary>
        private void SetStoreModifiers(ReputationTooltipData tipData)
        {
            if(tipData.reputationLevel == SimGameReputation.LOATHED)
            {
                //hostile will NOT SELL
                storeIcon.SetUIColor(UIColor.Orange);
                storeTextColor.SetUIColor(UIColor.Orange);
                storeModifier.SetText("Will Not Sell");

                return;
            }

            if (tipData.storeDiscount <= 0)
            {
                storeIcon.SetUIColor(UIColor.Green);
                storeTextColor.SetUIColor(UIColor.Green);
                storeModifier.SetText("{0}% {1}", Mathf.Abs(Mathf.RoundToInt(tipData.storeDiscount * 100)), DISCOUNT);
            }
            else
            {
                storeIcon.SetUIColor(UIColor.Orange);
                storeTextColor.SetUIColor(UIColor.Orange);
                storeModifier.SetText("{0}% {1}", Mathf.Abs(Mathf.RoundToInt(tipData.storeDiscount * 100)), MARK_UP);
            }
        }
    }
}
