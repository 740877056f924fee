/*
 * Shows the Mercenary Review Board rating in the after-action report: a score, a row of star
 * badges, and a three-layer bar of the reputation change within the current tier. FillInData reads
 * the board's raw reputation from the sim and passes it to FillInDataForSpecificRepValue. That
 * method adds the contract's board reputation result, sets the stars from the starting level and
 * draws the bars through SetupBars. SetupBars turns reputation into a fill fraction through
 * CalculatePercentBarFillForRep, using the tier caps in the story constants.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    public class AAR_MercBoardReputationWidget : MonoBehaviour
    {

        [SerializeField]
        private LocalizableText TitleText;
        [SerializeField]
        private LocalizableText RatingText;
        [SerializeField]
        private LocalizableText RatingScore;

        [SerializeField]
        private Image MainRepFill;
        [SerializeField]
        private Image NegRepChangeFill;
        [SerializeField]
        private Image PosRepChangeFill;



        private Contract theContract;
        private SimGameState simState;

        // managing badges and reputation stars
        [SerializeField]
        private List<Image> HighlightedBadges;
        [SerializeField]
        private List<Image> UnHighlightedBadges;





        public void InitData(Contract contract, SimGameState theSim)
        {
            simState = theSim; 
            theContract = contract;
        }

        public void FillInData()
        {
            // precalc stuffs for this
            FactionValue factionValue = FactionEnumeration.GetMercenaryReviewBoardFactionValue();
            int repValue = simState.GetRawReputation(factionValue);

            FillInDataForSpecificRepValue(repValue);
        }

        public void FillInDataForSpecificRepValue(int Rep)
        {
            TitleText.SetText("Mercenary Review Board");
            int repChange = 0;
            // Without a contract the change is zero, so the bar shows only the given reputation.
            if (theContract != null)
            {
                repChange = theContract.MercenaryReviewboardReputationResults;
            }


            // The stars use the level before the change, while the score shows the value after it.
            int MRB_Level = simState.GetMRBLevelFromRep(Rep);
            int repFinal = Rep + repChange;
            // The score is clamped to MRBRepMaxCap; with a cap of 1000, a reputation of 950 and a
            // change of 100 show 1000.
            repFinal = Mathf.Min(repFinal, (int)simState.Constants.Story.MRBRepMaxCap);

            // number
            RatingScore.SetText("{0}", repFinal);
            RatingText.SetText("RATED");

            this.SetStars(MRB_Level);

            SetupBars(Rep, repChange, MRB_Level);
        }

        public void SetStars(int stars)
        {
            // A star count below zero or above the number of tier caps shows no stars at all.
            // UnHighlightedBadges is indexed in step with HighlightedBadges, so it needs at least
            // as many entries.
            int maxStars = simState.Constants.Story.MRBRepCap.Length;
            if(stars < 0 || stars > maxStars)
            {
                stars = 0;
            }

            for (int i = 0; i < HighlightedBadges.Count; i++)
            {
                if (i < stars)
                {
                    HighlightedBadges[i].gameObject.SetActive(true);
                    UnHighlightedBadges[i].gameObject.SetActive(false);
                }
                else
                {
                    HighlightedBadges[i].gameObject.SetActive(false);
                    UnHighlightedBadges[i].gameObject.SetActive(true);
                }
            }
        }






        public void SetupBars(int startingRep, int repChange, int currentLevel)
        {
            float startFill = 0f;
            float posChangeFill = 0f;
            float negChangeFill = 0f;

            // On a gain the main layer shows the start and the positive layer the end. If the gain
            // crosses into a higher tier, the end fraction can fall below the start, so the
            // positive layer is shown full instead.
            if (repChange > 0)
            {
                startFill = CalculatePercentBarFillForRep(startingRep);
                posChangeFill = CalculatePercentBarFillForRep(startingRep + repChange);
                if (posChangeFill < startFill)
                {
                    posChangeFill = 1f;
                }

                negChangeFill = 0f;

                MainRepFill.fillAmount = startFill;
                PosRepChangeFill.fillAmount = posChangeFill;
                NegRepChangeFill.fillAmount = negChangeFill;
            }
            else if(repChange < 0)
            {
                // A loss swaps the roles: the main layer shows the end and the negative layer the
                // start. With caps 50 and 200, 60 minus 20 ends at 40 with a fill of 0.8, above
                // the start's 0.067, so the negative layer becomes full.
                startFill = CalculatePercentBarFillForRep(startingRep);
                negChangeFill = CalculatePercentBarFillForRep(startingRep + repChange);
                if(negChangeFill > startFill)
                {
                    startFill = 1f;
                }

                posChangeFill = 0f;

                MainRepFill.fillAmount = negChangeFill;
                NegRepChangeFill.fillAmount = startFill;
                PosRepChangeFill.fillAmount = posChangeFill;
            } else
            {
                startFill = CalculatePercentBarFillForRep(startingRep);
                MainRepFill.fillAmount = startFill;

                PosRepChangeFill.fillAmount = 0f;
                NegRepChangeFill.fillAmount = 0f;
            }
            
        }

        /// <summary>
        /// Returns how far repTotal sits through its tier, after clamping it to MRBRepMaxCap. The
        /// first floored cap at or above the value is the tier top, and the previous cap is its
        /// bottom, or 0 for the first tier. With caps 50, 200 and 500, 30 gives 30/50 = 0.6 and 120
        /// gives (120-50)/150 ≈ 0.47.
        /// </summary>
        public float CalculatePercentBarFillForRep(int repTotal)
        {
            int maxRep = (int)simState.Constants.Story.MRBRepMaxCap;
            repTotal = Mathf.Min(repTotal, maxRep);

            int levelMax = 0;
            int levelMin = 0;

            for(int i = 0; i < simState.Constants.Story.MRBRepCap.Length; i++)
            {
                int thisLevelMax = (int)Mathf.Floor(simState.Constants.Story.MRBRepCap[i]);
                if (repTotal <= thisLevelMax)
                {
                    levelMax = thisLevelMax;
                    if(i <= 0)
                    {
                        break;
                    } else
                    {
                        levelMin = (int)Mathf.Floor(simState.Constants.Story.MRBRepCap[i - 1]);
                        break;
                    }
                }
            }

            // top tier case
            if(levelMax == 0)
            {
                // A value above every cap runs from the last cap to MRBRepMaxCap; with caps ending
                // at 500 and a maximum of 1000, 700 gives (700-500)/500 = 0.4.
                levelMax = maxRep;
                levelMin = (int)Mathf.Floor(Enumerable.Last(simState.Constants.Story.MRBRepCap));
            }
            int rankCardinality = levelMax - levelMin;
            return (repTotal - levelMin) / (float)rankCardinality;
        }
    }
}
