/*
 * Shows the end-of-career score popup. SetData stores the SimGameState and an optional close
 * callback, sets up the two tooltips from description defs, then calls Display to fill every
 * section from that state. Display sets the company crest, the header totals and difficulty
 * multiplier, eight labelled score rows, and the rank, MRB, morale, ally and enemy widgets, so
 * simState must be set before any Fill method runs. Closing by button, Escape or Enter runs the
 * callback, hides the module and pools it. The Details button opens the in-game tracker popup on
 * the same state.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_CareerEnd-Popup_V2")]
    public class SG_CareerModeEndScoreDisplay : UIModule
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
        private LocalizableText scoreCompleteText;

        [SerializeField]
        private LocalizableText totalPointsTitleText;

        [SerializeField]
        private LocalizableText totalPointsValueText;

        [SerializeField]
        private LocalizableText maxTotalPointsValueText;

        [SerializeField]
        private LocalizableText difficultyScoreModifierText;

        /// <summary>
        /// FillInUpperArea switches this on whenever the unclamped overall difficulty mod is above
        /// 1.
        /// </summary>
        [SerializeField]
        private GameObject aboveMaxModifierWarningObj;

        /// <summary>
        /// SetupDiffTooltip gives this its content from the TooltipScoreTotalMultiplier description
        /// def.
        /// </summary>
        [SerializeField]
        private ZENVORIATooltip difficultyModTooltip;

        /// <summary>
        /// Filled from the TooltipScoreModifierAboveMaxValueWarning def. It stays unset if
        /// difficultyModTooltip is missing, because SetupDiffTooltip returns before it gets here.
        /// </summary>
        [SerializeField]
        private ZENVORIATooltip aboveMaxModifierWarningTip;

        /// <summary>
        /// Each stat group has a Top and a Bottom row, each made of a title, a value and a max
        /// value. FillInStats ties each row to one score type, so money Top is CBillScore and money
        /// Bottom is ContractScore.
        /// </summary>
        [Header("===== Stat Pieces =====")]
        [SerializeField]
        private LocalizableText moneyTitleTextTop;

        [SerializeField]
        private LocalizableText moneyValueTextTop;

        [SerializeField]
        private LocalizableText moneyMaxValueTextTop;

        [SerializeField]
        private LocalizableText moneyTitleTextBottom;

        [SerializeField]
        private LocalizableText moneyValueTextBottom;

        [SerializeField]
        private LocalizableText moneyMaxValueTextBottom;

        [SerializeField]
        private LocalizableText argoTitleTextTop;

        [SerializeField]
        private LocalizableText argoValueTextTop;

        [SerializeField]
        private LocalizableText argoMaxValueTextTop;

        [SerializeField]
        private LocalizableText argoTitleTextBottom;

        [SerializeField]
        private LocalizableText argoValueTextBottom;

        [SerializeField]
        private LocalizableText argoMaxValueTextBottom;

        [SerializeField]
        private LocalizableText crewTitleTextTop;

        [SerializeField]
        private LocalizableText crewValueTextTop;

        [SerializeField]
        private LocalizableText crewMaxValueTextTop;

        [SerializeField]
        private LocalizableText crewTitleTextBottom;

        [SerializeField]
        private LocalizableText crewValueTextBottom;

        [SerializeField]
        private LocalizableText crewMaxValueTextBottom;

        [SerializeField]
        private LocalizableText mechTitleTextTop;

        [SerializeField]
        private LocalizableText mechValueTextTop;

        [SerializeField]
        private LocalizableText mechMaxValueTextTop;

        [SerializeField]
        private LocalizableText mechTitleTextBottom;

        [SerializeField]
        private LocalizableText mechValueTextBottom;

        [SerializeField]
        private LocalizableText mechMaxValueTextBottom;

        [SerializeField]
        private LocalizableText planetTitleTextTop;

        [SerializeField]
        private LocalizableText planetValueTextTop;

        [SerializeField]
        private LocalizableText planetMaxValueTextTop;

        [SerializeField]
        private LocalizableText planetTitleTextBottom;

        [SerializeField]
        private LocalizableText planetValueTextBottom;

        [SerializeField]
        private LocalizableText planetMaxValueTextBottom;

        /// <summary>
        /// FillInOtherWidgets initialises each of these with simState and then passes in
        /// career-specific values.
        /// </summary>
        [Header("===== Other Parts =====")]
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
        private HBSDOTweenButton closeButton;

        [SerializeField]
        private HBSDOTweenButton detailsButton;

        /// <summary>
        /// SetData assigns this, and every Fill method and SetupDiffTooltip dereference it, so it
        /// must be set before any of them runs.
        /// </summary>
        protected SimGameState simState;

        /// <summary>
        /// This is optional, and Close calls it only when it is non-null.
        /// </summary>
        private UnityAction OnCloseCB;

        /// <summary>
        /// The tooltips are set up before Display because SetupDiffTooltip reads
        /// simState.DataManager, which needs the state stored just above.
        /// </summary>
        public void SetData(SimGameState sim, UnityAction CloseCB = null)
        {
            this.simState = sim;
            this.OnCloseCB = CloseCB;
            SetupDiffTooltip();
            
            this.Display();
        }
        
        /// <summary>
        /// This re-reads every value from simState each time rather than caching, so calling it
        /// again after SetData refreshes the whole popup.
        /// </summary>
        public void Display()
        {
            this.Visible = true;
            // The crest comes from the player's heraldry logo ID, and SetCompanyCrest falls back
            // to a fixed icon name when that lookup fails.
            SetCompanyCrest(simState.Player1sMercUnitHeraldryDef.textureLogoID);
            FillInUpperArea();
            FillInStats();
            FillInOtherWidgets();
        }

        public void FillInUpperArea()
        {
            // The commander's callsign is put into the title, giving text such as "Callsign :
            // Career Score".
            titleText.SetText("{0} : Career Score", simState.Commander.Callsign);
            totalPointsTitleText.SetText("POINTS EARNED: ");
            // The n0 format gives whole numbers with group separators, so a score of 12345 shows
            // as 12,345 under an en-US culture.
            totalPointsValueText.SetText("{0:n0}", simState.GetCurrentCareerModeScore());
            maxTotalPointsValueText.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore());

            // The raw mod decides only whether the warning shows, and the clamped mod is what gets
            // printed. The warning test here is a plain check for a value above 1, while the
            // tracker's bar also hides it when the mod is approximately 1.
            float baseDiffMod = simState.GetCareerModeOverallDifficultyMod();
            float diffMod = simState.GetClampedCareerModeDifficultyMod();
            
            //turn on the above max warning object, if above 1
            aboveMaxModifierWarningObj.SetActive(baseDiffMod > 1);
            
            // The n2 format rounds to two decimals, so a clamped mod of 0.8734 shows as 0.87.
            difficultyScoreModifierText.SetText("{0:n2}", diffMod);
        }

        /// <summary>
        /// Each of the eight rows takes its title from the BaseDescriptionDef keyed by its score
        /// type, its value from GetCareerModeScore and its max from GetMaxModifiedCareerModeScore.
        /// The rows are wired by hand, so showing another score type needs a new set of three
        /// fields and a block here.
        /// </summary>
        public void FillInStats()
        {
            DataManager dataManager = simState.DataManager;
            moneyTitleTextTop.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.CBillScore).Name);
            moneyValueTextTop.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore));
            moneyMaxValueTextTop.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.CBillScore));

            moneyTitleTextBottom.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.ContractScore).Name);
            moneyValueTextBottom.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.ContractScore));
            moneyMaxValueTextBottom.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.ContractScore));

            argoTitleTextTop.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.ArgoUpgrade).Name);
            argoValueTextTop.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.ArgoUpgrade));
            argoMaxValueTextTop.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.ArgoUpgrade));

            // The Argo Bottom row shows AllArgoUpgrade, next to the single-upgrade score on the
            // Top row.
            argoTitleTextBottom.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.AllArgoUpgrade).Name);
            argoValueTextBottom.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.AllArgoUpgrade));
            argoMaxValueTextBottom.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.AllArgoUpgrade));
            
            crewTitleTextTop.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.PilotExperience).Name);
            crewValueTextTop.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.PilotExperience));
            crewMaxValueTextTop.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.PilotExperience));

            crewTitleTextBottom.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.MoraleScore).Name);
            crewValueTextBottom.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.MoraleScore));
            crewMaxValueTextBottom.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.MoraleScore));

            // The mech rows pair ChassisScore with AllChassis. WeightScore, the reputation types
            // and the MRB types appear in the tracker list but not on this screen.
            mechTitleTextTop.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.ChassisScore).Name);
            mechValueTextTop.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.ChassisScore));
            mechMaxValueTextTop.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.ChassisScore));

            mechTitleTextBottom.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.AllChassis).Name);
            mechValueTextBottom.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.AllChassis));
            mechMaxValueTextBottom.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.AllChassis));

            planetTitleTextTop.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.SystemsVisited).Name);
            planetValueTextTop.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.SystemsVisited));
            planetMaxValueTextTop.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.SystemsVisited));

            planetTitleTextBottom.SetText(dataManager.GetBaseDescriptionDef(SimGameState.CareerModeScoreTypes.AllSystems).Name);
            planetValueTextBottom.SetText("{0:n0}", simState.GetCareerModeScore(SimGameState.CareerModeScoreTypes.AllSystems));
            planetMaxValueTextBottom.SetText("{0:n0}", simState.GetMaxModifiedCareerModeScore(SimGameState.CareerModeScoreTypes.AllSystems));
        }

        //This lil area fills in a ton of the widgets from other spots, which include the Rank, MRB, Morale, Allies and Enemies, I'm extremely similar to the other tracker I made
        public void FillInOtherWidgets()
        {
            //Rank setup
            rankDisplayWidget.Init(simState);
            // Every widget here gets Init with simState before it is asked to show anything.
            rankDisplayWidget.ShowRank();
            
            //MRB Rating setup, we'll have to fill in manually for this bad boy
            theMRBWidget.InitData(null, simState);
            // InitData receives null as its first argument, and the career MRB rating is then
            // passed in through FillInDataForSpecificRepValue.
            theMRBWidget.FillInDataForSpecificRepValue(simState.GetCareerMRBRating());

            //Morale Widget as well, we'll also have to fill in manually since the morale is hot garbage
            moraleWidget.Init(simState);
            // The morale shown is the value passed in from GetCareerMorale through
            // ShowForcedMoraleValue.
            moraleWidget.ShowForcedMoraleValue(simState.GetCareerMorale());

            alliesWidget.Init(simState);
            List<string> allAllies = simState.GetAllCareerAllies();
            // The ally and enemy lists come from the career records and are handed whole to each
            // relationship widget; an empty list is passed on as it is.
            alliesWidget.DisplaySpecificListOfFactions(allAllies);
            
            enemiesWidget.Init(simState);
            List<string> allEnemies = simState.GetAllCareerEnemies();
            enemiesWidget.DisplaySpecificListOfFactions(allEnemies);
        }

        /// <summary>
        /// Only "Close" and "Details" do anything, and any other button name is ignored.
        /// </summary>
        public override void ReceiveButtonPress(string button)
        {
            if (button == "Close")
            {
                this.Close();
            }
            else if (button == "Details")
            {
                OpenDetailsMenu();
            }
        }

        /// <summary>
        /// The callback runs first, while the popup is still visible; hiding and Pool come after
        /// it.
        /// </summary>
        public void Close()
        {
            if (this.OnCloseCB != null)
            {
                this.OnCloseCB();
            }

            this.Visible = false;
            Pool();
        }
        
        /// <summary>
        /// The tracker opens as a separate popup on the same simState with no close callback, and
        /// this popup is not closed here.
        /// </summary>
        public void OpenDetailsMenu()
        {
            UIManager uiManager = LazySingletonBehavior<UIManager>.Instance;
            SG_CareerModeInGameTracker equipScreen = uiManager.GetOrCreatePopupModule<SG_CareerModeInGameTracker>("", true);
            // The tracker's SetData fills it in straight away from the shared state.
            equipScreen.SetData(simState);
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
			// Both image components are turned off first, so an old crest cannot stay on screen if
			// the new lookup fails.
			this.DisableIcon();
			if (!this.SetIcon(crestId))
			{
				// This is the fallback name. If it also fails, both components stay disabled and
				// no crest shows.
				this.SetIcon("uixTxrIcon_atlas");
			}
		}

		//The special setup set I used to fix up the stupid crest stuff.
		private bool SetIcon(string icon)
		{
			// A null or empty ID fails at once, which sends SetCompanyCrest to the fallback.
			if (string.IsNullOrEmpty(icon))
			{
				return false;
			}
			// The ID is looked up in both the SVG cache and the sprite cache of the game's
			// DataManager.
			DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
			SVGAsset asset = dataManager.SVGCache.GetAsset(icon);
			Sprite sprite = dataManager.SpriteCache.GetSprite(icon);
			if (asset != null && sprite != null)
			{
				// When both are found this is only logged, and the SVG branch below still wins.
				Debug.LogError(string.Format("SGHeaderWidget found a SVGAsset and Sprite using icon {0} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.", icon));
			}
			// The SVG path needs both an asset and an SVGImage; otherwise control falls through to
			// the sprite path.
			if (asset != null && this.svgImageComponent != null)
			{
				this.svgImageComponent.enabled = true;
				this.svgImageComponent.vectorGraphics = asset;
			}
			else
			{
				// This returns false when there is no sprite or no Image to hold it. For example,
				// an ID with an SVG asset but no SVGImage and no sprite fails here.
				if (!(sprite != null) || !(this.imageComponent != null))
				{
					return false;
				}
				this.imageComponent.enabled = true;
				this.imageComponent.sprite = sprite;
			}
			return true;
		}

		/// <summary>
		/// The null checks let a prefab leave out either image component.
		/// </summary>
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
		//This is how we'll sort out the tooltip that was messing with me D:<, has to be here since we use sim so late with it
		public void SetupDiffTooltip()
		{
			// A missing multiplier tooltip logs an error and returns, which also skips the warning
			// tooltip setup below.
			if (difficultyModTooltip == null)
			{
				Debug.LogError("Difficulty Mode Tooltip Ref for the Career Mode endgame score popup, let Jordan know if you see this");
				return;
			}
			BaseDescriptionDef multiplierDef = simState.DataManager.BaseDescriptionDefs.Get("TooltipScoreTotalMultiplier");
			difficultyModTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(multiplierDef));
			
			if (aboveMaxModifierWarningTip == null)
			{
				Debug.LogError("Modifier Above Max Warning Tooltip Ref for the Career Mode ingame score tracker diff bar, let Jordan know if you see this");
				return;
			}
			// The warning tooltip is set up only after the multiplier tooltip has been set up.
			BaseDescriptionDef warningDef = simState.DataManager.BaseDescriptionDefs.Get("TooltipScoreModifierAboveMaxValueWarning");
			aboveMaxModifierWarningTip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(warningDef));
		}
    }
}
