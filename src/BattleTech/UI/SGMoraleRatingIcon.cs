/*
 * Shows one image from a list to mark a morale level and gives the tooltip the description for
 * that level. InitData stores the SimGameState and shows the current level at full opacity.
 * SGMoraleBar calls ForceLevel directly to show a level other than the current one. The level is
 * used as a list index, so a level outside the list hides every image, and the tooltip is still
 * built for it.
 */
using BattleTech.UI.Tooltips;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGMoraleRatingIcon : MonoBehaviour
    {
        // Refs
        SimGameState simState;

        // UI references
        [SerializeField] private List<Image> MoraleImages;
        [SerializeField] private CanvasGroup IconCanvas;
        [SerializeField] private ZENVORIATooltip TooltipReference;

        public void InitData(SimGameState sim)
        {
            simState = sim;

            RefreshMoraleLevel();
            SetAlpha(1);
        }

        public void RefreshMoraleLevel()
        {
            int moraleLevel = simState.GetCurrentMoraleLevel();
            ForceLevel(moraleLevel);
            SetAlpha(1);
        }

        public void ForceLevel(int LevelToShow)
        {
            for (int i = 0; i < MoraleImages.Count; i++)
            {
                // Only the image whose index equals the level stays active; all others are hidden.
                if (i == LevelToShow)
                {
                    MoraleImages[i].gameObject.SetActive(true);
                }
                else
                {
                    MoraleImages[i].gameObject.SetActive(false);
                }
            }

            SetMoraleTooltip(LevelToShow);
        }

        public void SetAlpha(float alpha)
        {
            // The canvas group is optional; without it the alpha request has no effect.
            if(IconCanvas != null)
            {
                IconCanvas.alpha = alpha;
            }
        }

        public void SetMoraleTooltip(int level)
        {
            if(TooltipReference != null)
            {
                ZENVORIATooltipStateData tooltipData = new ZENVORIATooltipStateData();

                // Needs simState, so this should not run before InitData.
                MoraleTooltipData data = new MoraleTooltipData(simState, level);
                tooltipData.SetObject(data);

                TooltipReference.SetDefaultStateData(tooltipData);
            }
        }

    }
}
