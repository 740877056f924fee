/*
 * Shows a difficulty value as a row of pips, where each pip stands for two points of difficulty.
 * SetDifficulty first calls Reset to clear every pip. It then fills whole pips with the active
 * color and lights one more pip partly for an odd value.
 */
using SVGImporter;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
    public class SGDifficultyIndicatorWidget : MonoBehaviour
    {
        [SerializeField]
        private List<UIColorRefTracker> pips;
        [SerializeField]
        private UIColor defaultColor;
        [SerializeField]
        private UIColor activeColor;

        public int Difficulty { get; private set; }

        public void SetDifficulty(int difficulty)
        {
            this.Difficulty = difficulty;
            this.Reset();
            // Halving turns points into pips. Difficulty 5 gives 2.5, so pips 0 and 1 fill fully
            // and pip 2 gets fill 0.5. Difficulty 4 gives 2.0, which fills two pips and returns at
            // the check below. The value must not exceed twice the pip count, or the index runs
            // past the list.
            float pipFill = (float)(difficulty / 2.0);
            int pipIndex = 0;
            for (; pipIndex < Mathf.FloorToInt(pipFill); ++pipIndex)
            {
                UIColorRefTracker pip = this.pips[pipIndex];
                SVGImage component = pip.GetComponent<SVGImage>();
                component.fillAmount = 1f;
                pip.SetUIColor(this.activeColor);
            }
            // A whole-number fill leaves no remainder, so no partial pip is drawn.
            if (pipIndex >= (double)pipFill)
                return;
            UIColorRefTracker partialPip = this.pips[pipIndex];
            SVGImage partialImage = partialPip.GetComponent<SVGImage>();
            partialPip.SetUIColor(this.activeColor);
            partialImage.fillAmount = pipFill - pipIndex;
        }

        public void Reset()
        {
            // With a Custom default color Reset changes nothing, so fills and colors from the
            // previous value stay on the pips.
            if (this.defaultColor == UIColor.Custom)
                return;
            foreach (UIColorRefTracker pip in this.pips)
            {
                pip.SetUIColor(this.defaultColor);
                SVGImage component = pip.GetComponent<SVGImage>();
                if (component != null)
                    component.fillAmount = 0.0f;
            }
        }
    }
}
