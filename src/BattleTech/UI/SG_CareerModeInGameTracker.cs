/*
 * Shows the mid-career score tracker popup, which the end screen's Details button also opens.
 * SetData stores the state and callback, gives the stat list its sorter and initialises the
 * difficulty bar. Display then fills the crest, header, stat list, the rank, MRB, morale, ally and
 * enemy widgets, and the bar. The header shows either the days remaining or a completed state,
 * depending on the career lock. Continue, Back, Escape and Enter all close it, which runs the
 * callback, empties the stat list and pools the module.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_CareerMidGameScoreTracker-Popup")]
    public class SG_CareerModeInGameTracker : UIModule
    {
        private const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [Header("===== Upper Area =====")]
        [SerializeField]
        private LocalizableText titleText;

        [SerializeField]
        private SVGImage svgImageComponent;

        [SerializeField]
        private Image imageComponent;
        
        [SerializeField]
        private LocalizableText daysRemainingText;
        
        [SerializeField]
        private LocalizableText maxDaysText;
        
        [SerializeField]
        private LocalizableText totalPointsTitleText;

        [SerializeField]
        private LocalizableText totalPointsValueText;

        [SerializeField]
        private LocalizableText maxTotalPointsValueText;

        /// <summary>
        /// FillInUpperArea recolours this: MedGray once the career is locked, Gold while it is
        /// still running.
        /// </summary>
        [SerializeField]
        private UIColorRefTracker totalPointsValueTextColor;
        
        [SerializeField]
        private LocalizableText descriptionText;

        [Header("===== Separate Parts =====")]
        [SerializeField]
        private ZENVORIACareerModeStatListView statList;

        /// <summary>
        /// SetData initialises this and FillInDifficultyBarArea refreshes it. Its RefreshInfo hides
        /// the warning when the raw mod is approximately 1, even if it is slightly above 1.
        /// </summary>
        [SerializeField]
        private SG_CareerModeTotalScoreDescAndBar difficultyBarAndMod;
        
        [SerializeField]
        private SGCareerRankDisplay rankDisplayWidget;

        [SerializeField]
        private AAR_MercBoardReputationWidget theMRBWidget;

        [SerializeField]
        private SGMoraleBar moraleWidget;

        [SerializeField]
        private SGFactionRelationshipDisplay alliesWidget;

        [SerializeField]
        private SGFactionRelationshipDisplay enemiesWidget;

        [Header("===== Buttons =====")]
        [SerializeField]
        private HBSDOTweenButton confirmButton;

        [SerializeField]
        private HBSDOTweenButton backButton;

        /// <summary>
        /// SetData assigns this, and every Fill method reads it.
        /// </summary>
        protected SimGameState simState;

        private UnityAction OnCloseCB;

        public void SetData(SimGameState sim, UnityAction CloseCB = null)
        {
            this.simState = sim;
            this.OnCloseCB = CloseCB;
            // The sorter is set before Display so that the Sort call in FillInStats uses it.
            statList.ListViewItemSorter = new CareerModeStatEntrySorter();
            // The bar's Init already calls RefreshInfo once, and Display refreshes it again
            // through FillInDifficultyBarArea.
            difficultyBarAndMod.Init(simState);
            this.Display();
        }
        
        public void Display()
        {
            this.Visible = true;
            SetCompanyCrest(simState.Player1sMercUnitHeraldryDef.textureLogoID);
            FillInUpperArea();
            FillInStats();
            FillInRightArea();
            FillInDifficultyBarArea();
        }

        public void FillInUpperArea()
        {
            titleText.SetText("{0} : Career Score", simState.Commander.Callsign);
            
            //If lock is on, change it to let the player know the game is done
            if (simState.IsCareerModeLocked())
            {
                // A locked career shows completion text instead of a day count, and the points
                // value turns MedGray. The max-days text below is set either way, from the
                // CareerMode GameLength constant.
                daysRemainingText.SetText("Career Completed");
                totalPointsValueTextColor.SetUIColor(UIColor.MedGray);
            }
            else
            {
                // While the career is open this reads, for example, "Days Remaining: 42".
                daysRemainingText.SetText("Days Remaining: {0}", simState.GetCareerModeDaysRemaining());
                totalPointsValueTextColor.SetUIColor(UIColor.Gold);
            }
            
            //Get max days from the constants
            maxDaysText.SetText(simState.Constants.CareerMode.GameLength.ToString());
            
            totalPointsTitleText.SetText("Points Earned ");
            totalPointsValueText.SetText("{0:n0}", simState.GetCurrentCareerModeScore());
            // The totals use the same n0 formatting as the end screen, so they show as whole
            // numbers with group separators.
            maxTotalPointsValueText.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore());
        }

        //Fills in the big list thing area
        public void FillInStats()
        {
            // Sixteen score types are added. The order of these calls does not decide the display
            // order, because Sort reorders them with the sorter from SetData and ScrollToTop then
            // resets the view.
            statList.PrepareForBulkAdd();
            AddStat(SimGameState.CareerModeScoreTypes.CBillScore);
            AddStat(SimGameState.CareerModeScoreTypes.ContractScore);
            AddStat(SimGameState.CareerModeScoreTypes.ChassisScore);
            AddStat(SimGameState.CareerModeScoreTypes.WeightScore);
            AddStat(SimGameState.CareerModeScoreTypes.AllChassis);
            AddStat(SimGameState.CareerModeScoreTypes.PilotExperience);
            AddStat(SimGameState.CareerModeScoreTypes.SystemsVisited);
            AddStat(SimGameState.CareerModeScoreTypes.AllSystems);
            AddStat(SimGameState.CareerModeScoreTypes.PositiveReputation);
            AddStat(SimGameState.CareerModeScoreTypes.NegativeReputation);
            AddStat(SimGameState.CareerModeScoreTypes.MaxedReputation);
            AddStat(SimGameState.CareerModeScoreTypes.ArgoUpgrade);
            AddStat(SimGameState.CareerModeScoreTypes.AllArgoUpgrade);
            AddStat(SimGameState.CareerModeScoreTypes.MoraleScore);
            AddStat(SimGameState.CareerModeScoreTypes.MRBScore);
            AddStat(SimGameState.CareerModeScoreTypes.MaxMRBScore);
            statList.Sort();
            statList.ScrollToTop();
        }
        
        //This lil area fills in a ton of the widgets from other spots, which include the Rank, MRB, Morale, Allies and Enemies
	    public void FillInRightArea()
	    {
		    //Rank setup
		    rankDisplayWidget.Init(simState);
		    rankDisplayWidget.ShowRank();
		    
		    //MRB Rating setup, we'll have to fill in manually for this bad boy
		    theMRBWidget.InitData(null, simState);
		    theMRBWidget.FillInDataForSpecificRepValue(simState.GetCareerMRBRating());

		    //Morale Widget as well, we'll also have to fill in manually since the morale is hot garbage
		    moraleWidget.Init(simState);
		    moraleWidget.ShowForcedMoraleValue(simState.GetCareerMorale());

		    alliesWidget.Init(simState);
		    List<string> allAllies = simState.GetAllCareerAllies();
		    alliesWidget.DisplaySpecificListOfFactions(allAllies);
		    
		    enemiesWidget.Init(simState);
		    List<string> allEnemies = simState.GetAllCareerEnemies();
		    enemiesWidget.DisplaySpecificListOfFactions(allEnemies);
	    }

		//Fills in the difficulty score mod bit
	    public void FillInDifficultyBarArea()
	    {
		    // The refresh is skipped when the bar reference is null.
		    if (difficultyBarAndMod != null)
		    {
			    difficultyBarAndMod.RefreshInfo();
		    }
	    }

	    /// <summary>
	    /// Each stat is a new CareerModeStatDataObject, initialised with its score type before it
	    /// is added to statList.
	    /// </summary>
	    public void AddStat(SimGameState.CareerModeScoreTypes scoreType)
	    {
		    CareerModeStatDataObject newStat = new CareerModeStatDataObject();
		    newStat.Init(scoreType);
		    statList.Add(newStat);
	    }

        /// <summary>
        /// Continue and Back both simply close the popup, and any other button name is ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Continue")
            {
                this.Close();
            }
            else if (button == "Back")
            {
                this.Close();
            }
        }

        /// <summary>
        /// The callback runs before hiding. statList.Clear then removes the entries FillInStats
        /// added before the module is pooled.
        /// </summary>
        public void Close()
        {
            if (this.OnCloseCB != null)
            {
                this.OnCloseCB();
            }

            this.Visible = false;
            statList.Clear();
            Pool();
        }

        //Use the Escape key to close the popup
        public override bool HandleEscapeKeypress()
        {
            // Escape always closes the popup and returns true.
            this.Close();
            return true;
        }
		
        //Use the Enter Key to close the popup in case Escape is broken
        public override bool HandleEnterKeypress()
        {
            // Enter closes the popup the same way as Escape.
            this.Close();
            return true;
        }

        //Just to reset stuff, same as before
        public void SetCompanyCrest(string crestId)
        {
            // This uses the same crest logic as the end screen: disable both images, try the
            // heraldry ID, and if that fails use the fallback name.
            this.DisableIcon();
            if (!this.SetIcon(crestId))
            {
                this.SetIcon("uixTxrIcon_atlas");
            }
        }

        //The special setup set I used to fix up the stupid crest stuff.
        private bool SetIcon(string icon)
        {
            // A null or empty ID fails at once, which triggers the fallback in SetCompanyCrest.
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }
            DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
            SVGAsset asset = dataManager.SVGCache.GetAsset(icon);
            Sprite sprite = dataManager.SpriteCache.GetSprite(icon);
            if (asset != null && sprite != null)
            {
                // When both are found this is only logged, and the SVG asset is still the one used
                // below.
                Debug.LogError(string.Format("SGHeaderWidget found a SVGAsset and Sprite using icon {0} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.", icon));
            }
            if (asset != null && this.svgImageComponent != null)
            {
                this.svgImageComponent.enabled = true;
                this.svgImageComponent.vectorGraphics = asset;
            }
            else
            {
                // This returns false when there is no sprite or no Image component to hold it.
                if (!(sprite != null) || !(this.imageComponent != null))
                {
                    return false;
                }
                this.imageComponent.enabled = true;
                this.imageComponent.sprite = sprite;
            }
            return true;
        }

        private void DisableIcon()
        {
            if (this.svgImageComponent != null)
            {
                this.svgImageComponent.enabled = false;
            }
            if (this.imageComponent != null)
            {
                this.imageComponent.enabled = false;
            }
        }
    }
}
