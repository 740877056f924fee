/*
 * Shows the player's career-mode rank: a fixed heading, the rank name from SimGameState, one
 * active rank icon, and a tooltip explaining that rank. Init must store the SimGameState before
 * ShowRank or SetRankTooltip is called; otherwise the tooltip step logs an error and stops.
 * ShowIconForLevel clamps the level to the icon list and passes the clamped value on, so the
 * tooltip matches the visible icon.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGCareerRankDisplay : MonoBehaviour
    {
        [SerializeField] private LocalizableText titleText;
        [SerializeField] private LocalizableText rankNameText;
        [SerializeField] private List<Image> rankIcons;

        [Header("TooltipReferences")]
        [SerializeField] private BattleTech.UI.Tooltips.ZENVORIATooltip RankMeaningTooltip;

        private SimGameState simState;

        private const string RANK_ID_STARTER = "TooltipScoreRank";


        // Use this for initialization
        public void Init(SimGameState sim)
        {
            simState = sim;
        }

        public void ShowRank()
        {
            // The heading text is set literally.
            titleText.SetText("Your Rank");

            int roundedScore = Mathf.FloorToInt(simState.GetCurrentCareerModeScore());

            rankNameText.SetText(simState.GetCurrentCareerModeRankLevelString());

            // Show the current rank
            ShowIconForLevel(simState.GetCurrentCareerModeRankLevel());
        }

        public void ShowIconForLevel(int level)
        {
            // Example: with 5 icons, level 7 becomes 4 and level -1 becomes 0.
            int lastLevelIndex = rankIcons.Count - 1;

            // Cap the level off at the available icons
            int finalLevel = Mathf.Min(level, lastLevelIndex);

            // but don't let it go below zero (just in case)
            finalLevel = Mathf.Max(0, finalLevel);

            // When the list has any icons, exactly one is active afterwards.
            for (int i = 0; i < rankIcons.Count; i++)
            {
                if (i == finalLevel)
                {
                    rankIcons[i].gameObject.SetActive(true);
                }
                else
                {
                    rankIcons[i].gameObject.SetActive(false);
                }
            }

            SetRankTooltip(finalLevel);
        }

        public void SetRankTooltip(int level)
        {
            if (simState == null)
            {
                Debug.LogError("Simstate is null in SGCareerRankDisplay when setting Tooltip");
                return;
            }

            if (RankMeaningTooltip == null)
            {
                Debug.LogError("RankMeaningTooltip ref is null in SGCareerRankDisplay, let Morgan know if you see this");
                return;
            }

            // Example: level 3 gives "TooltipScoreRank3".
            string fullIDText = $"{RANK_ID_STARTER}{level.ToString()}";

            // Each failed check logs an error and returns, leaving the previous tooltip data in
            // place.
            if (!simState.DataManager.BaseDescriptionDefs.Exists(fullIDText))
            {
                Debug.LogError($"Unable to retrieve DescriptionDef for {fullIDText}");
                return;
            }

            BaseDescriptionDef def = simState.DataManager.BaseDescriptionDefs.Get(fullIDText);

            // Converts the description into the tooltip's default state.
            RankMeaningTooltip.SetDefaultStateData(
                BattleTech.UI.Tooltips.TooltipUtilities.GetStateDataFromObject(def) );
        }


    }
}
