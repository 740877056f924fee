/*
 * Drives several sim-game UI panels from SimGameState: a three-stage transit indicator, a picker
 * for simulated battle results, a status bar for planet, funds and morale, a detail view for the
 * system routed on the starmap, and a small tag element. The transit indicator and the system view
 * take their colors from the UIManager singleton, and every panel writes its text through
 * LocalizableText. The status widget and the system view keep the SimGameState given to Init in a
 * field, so Init must run before their update methods. The battle widget stores accept and cancel
 * callbacks in Initialize and routes each result button and any other button press back through
 * them. The status widget recolors its funds and morale bars every frame in Update, based on how
 * full each bar is.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using TMPro;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using System;
using System.Collections.Generic;
using System.Linq;
using Localize;
using Newtonsoft.Json;
using ZENVORIA;
using ZENVORIA.Util;
using DG.Tweening;

/* ********************************************************
   Shows transit status
*/
namespace BattleTech.UI {
    /// <summary>
    /// Lights one of three stages (jumpship, transit, orbit) or none, shows a direction arrow, and
    /// writes a header that matches the company's travel state. Every branch sets both arrows and
    /// all six color trackers again, so nothing left over from an earlier call stays visible except
    /// the header, which one branch can leave unchanged.
    /// </summary>
    public class SGShipTransitStatus : MonoBehaviour {
        [SerializeField]
        private DOTweenAnimation leftArrow = null;
        [SerializeField]
        private DOTweenAnimation rightArrow = null;
        [SerializeField]
        private SVGImporter.SVGImage shipIcon = null;
        /// <summary>
        /// The six trackers form an image and frame pair for each stage, and every branch gives
        /// both members of a pair the same enabled or disabled color.
        /// </summary>
        [SerializeField]
        private UIColorRefTracker jumpshipImageColor = null;
        [SerializeField]
        private UIColorRefTracker transitImageColor = null;
        [SerializeField]
        private UIColorRefTracker orbitImageColor = null;
        [SerializeField]
        private UIColorRefTracker jumpshipFrameColor = null;
        [SerializeField]
        private UIColorRefTracker transitFrameColor = null;
        [SerializeField]
        private UIColorRefTracker orbitFrameColor = null;
        [SerializeField]
        private LocalizableText transitHeaderText = null;

        // ---------------------------------------------------

        public void DisplayTransitState(SimGameState SGState) {
            // Because the default is TRANSIT_FROM_JUMP, a null SGState always reaches that branch,
            // and there the header write is guarded so the previous header text stays on screen.
            SimGameTravelStatus travelStatus = SimGameTravelStatus.TRANSIT_FROM_JUMP;

            if (SGState != null) {
                travelStatus = SGState.TravelState;

                // Swap the icon if the player is using the Leopard
                if (this.shipIcon != null) {
                    // Every dropship type other than Leopard gets the Argo icon. With a null
                    // SGState the icon is not touched at all.
                    if (SGState.CurDropship == DropshipType.Leopard) {
                        this.shipIcon.vectorGraphics = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomLeopardIcon;
                    } else {
                        this.shipIcon.vectorGraphics = LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DropshipRoomArgoIcon;
                    }
                }
            }

            // UNKNOWN and the final else disable every stage and hide both arrows in the same way,
            // and they differ only in the header text.
            if (travelStatus == SimGameTravelStatus.UNKNOWN) {
                this.leftArrow.gameObject.SetActive(false);
                this.rightArrow.gameObject.SetActive(false);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitHeaderText.SetText("Unknown STATUS", new object[] { });
            } else if (travelStatus == SimGameTravelStatus.IN_SYSTEM) {
                this.leftArrow.gameObject.SetActive(false);
                this.rightArrow.gameObject.SetActive(false);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                // Being in a system lights only the orbit stage, and the header names the current
                // system.
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                transitHeaderText.SetText("In {0} System", new object[] { SGState.CurSystem.Def.Description.Name });
            } else if (travelStatus == SimGameTravelStatus.TRANSIT_TO_JUMP) {
                this.leftArrow.gameObject.SetActive(false);
                // The right arrow marks travel outward toward the jumpship, while
                // TRANSIT_FROM_JUMP below uses the left arrow for the inbound leg.
                this.rightArrow.gameObject.SetActive(true);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitHeaderText.SetText("Travelling to Jumpship", new object[] { });
            } else if (travelStatus == SimGameTravelStatus.AT_JUMP_POINT || travelStatus == SimGameTravelStatus.WARMING_ENGINES) {
                this.leftArrow.gameObject.SetActive(false);
                this.rightArrow.gameObject.SetActive(false);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                // Only warming engines while simulated time is running names the next system on
                // the starmap route. Warming with time paused, and sitting at the jump point, both
                // name the current system's jump point instead.
                if (travelStatus == SimGameTravelStatus.WARMING_ENGINES && SGState.TimeMoving) {
                    transitHeaderText.SetText("Preparing to Jump to {0}", new object[] { SGState.Starmap.GetNextSystemInTravel().Def.Description.Name });
                } else {
                    transitHeaderText.SetText("{0} System Jump Point", new object[] { SGState.CurSystem.Def.Description.Name });
                }
            } else if (travelStatus == SimGameTravelStatus.TRANSIT_FROM_JUMP) {
                // The inbound leg mirrors TRANSIT_TO_JUMP: the same transit stage is lit, but the
                // left arrow shows and the header names the current system as the destination.
                this.leftArrow.gameObject.SetActive(true);
                this.rightArrow.gameObject.SetActive(false);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconEnabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                if (SGState != null) {
                    transitHeaderText.SetText("Travelling to {0} System", new object[] { SGState.CurSystem.Def.Description.Name });
                }
            } else {
                // Reached by any travel state not matched above, and shows a placeholder header
                // with every stage disabled.
                this.leftArrow.gameObject.SetActive(false);
                this.rightArrow.gameObject.SetActive(false);
                jumpshipImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitImageColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                jumpshipFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                orbitFrameColor.SetUIColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.TransitIconDisabled.UIColor);
                transitHeaderText.SetText("--", new object[] { });
            }
        }
    }
}

/* ********************************************************
   Used for the simulated battle result screen
*/
namespace BattleTech.UI {
    /// <summary>
    /// Lets the player pick the outcome of a simulated battle. Initialize shows how the lance's
    /// cost-based power compares with the contract difficulty and hands each result button its
    /// configured values. The chosen result goes back through the accept callback, and any other
    /// button press through the cancel callback.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_SimBattlePanel")]
    public class SGSimBattleWidget : UIModule {

        [SerializeField]
        private LocalizableText header;
        [SerializeField]
        private LocalizableText difficultyDesc;
        /// <summary>
        /// resultList and buttonList are paired by index, so buttonList needs at least as many
        /// entries as resultList or the loop in Initialize indexes past its end.
        /// </summary>
        [SerializeField]
        private List<SimGameBattleSimulator.Results> resultList;
        [SerializeField]
        private List<SGSimBattleButton> buttonList;
        [SerializeField]
        private HBSDOTweenButton cancelBtn;
        [SerializeField]
        private LocalizableText cancelTxt;
        /// <summary>
        /// Assigned in Initialize before the button loop, which reads it through GetValues for
        /// every result.
        /// </summary>
        private SimDebugConstantsDef def;
        private UnityAction<SimGameBattleSimulator.Results> onAcceptCB;
        private UnityAction onCancelCB;


        public override void OnAddedToHierarchy() {
            // The cancel label is set once, when the module joins the UI hierarchy, and not on
            // each Initialize.
            cancelTxt.SetText("Cancel", new object[] { });
        }

        // ---------------------------------------------------

        public void Initialize(SimDebugConstantsDef def, Contract c, List<MechDef> lance, UnityAction<SimGameBattleSimulator.Results> onAcceptCB, UnityAction onCancelCB) {
            // The callbacks and def are stored first because the buttons set up at the end of this
            // method call back into OnSimButtonPressed.
            this.onAcceptCB = onAcceptCB;
            this.onCancelCB = onCancelCB;
            this.def = def;
            // Strength is the summed cost of every mech in the lance. An empty lance gives 0,
            // which GenerateLancePower then turns into a power value; the fresh StringBuilder
            // passed to it is not kept here.
            float strength = 0f;
            foreach (MechDef mech in lance)
                strength += mech.Description.Cost;
            int generateLancePower = SimGameBattleSimulator.GenerateLancePower(strength, new System.Text.StringBuilder());
            // The two relative values are negatives of each other. Difficulty 5 against lance
            // power 3 gives 2 for the player side and -2 for the enemy side, and each is then
            // mapped to minimum and maximum damage fractions.
            float damageOnPlayerMechs = c.Override.difficulty - (float)generateLancePower;
            float damageOnEnemyMechs = generateLancePower - (float)c.Override.difficulty;
            float minAlly = SimGameBattleSimulator.GetMinDamage(damageOnPlayerMechs);
            float maxAlly = SimGameBattleSimulator.GetMaxDamage(damageOnPlayerMechs);
            float minOpp = SimGameBattleSimulator.GetMinDamage(damageOnEnemyMechs);
            float maxOpp = SimGameBattleSimulator.GetMaxDamage(damageOnEnemyMechs);
            // Every part is appended without a refresh and shown together by the single
            // RefreshText call at the end. {0:P} prints a fraction as a percentage, for example
            // 0.25 as about 25 %, and each average is the midpoint of its minimum and maximum.
            difficultyDesc.AppendTextWithoutRefresh("Difficulty: {0} | ", new object[] { c.Override.difficulty });
            difficultyDesc.AppendTextWithoutRefresh("Lance Strength: {0} | ", new object[] { generateLancePower });
            difficultyDesc.AppendTextWithoutRefresh("Rel. Difficulty: {0}\n", new object[] { damageOnPlayerMechs });
            difficultyDesc.AppendTextWithoutRefresh("MinDmg Ally: {0:P} | ", new object[] { minAlly });
            difficultyDesc.AppendTextWithoutRefresh("MaxDmg Ally: {0:P} | ", new object[] { maxAlly });
            difficultyDesc.AppendTextWithoutRefresh("AvgDmg Ally: {0:P}\n", new object[] { (minAlly + maxAlly) / 2f });
            difficultyDesc.AppendTextWithoutRefresh("MinDmg Opp: {0:P} | ", new object[] { minOpp });
            difficultyDesc.AppendTextWithoutRefresh("MaxDmg Opp: {0:P} | ", new object[] { maxOpp });
            difficultyDesc.AppendTextWithoutRefresh("AvgDmg Opp: {0:P}", new object[] { (minOpp + maxOpp) / 2f });
            difficultyDesc.RefreshText(false);
            // Each button receives the values for its result and OnSimButtonPressed as its
            // callback, so pressing any button returns that button's result to this widget.
            for (int i = 0; i < resultList.Count; i++) {
                SimGameBattleSimulator.Results result = resultList[i];
                string desc;
                float objective;
                float teamDamage;
                float enemyDamage;
                GetValues(result, out desc, out objective, out teamDamage, out enemyDamage);
                buttonList[i].Initialize(result, desc, objective, teamDamage, enemyDamage, new UnityAction<SimGameBattleSimulator.Results>(OnSimButtonPressed));
            }
        }

        /// <summary>
        /// Maps a result to its description, bonus objectives, team damage and enemy damage from
        /// def. The four named results each read their own entries, and any other result value
        /// falls to the Catastrophe entries through default.
        /// </summary>
        private void GetValues(SimGameBattleSimulator.Results result, out string desc, out float objective, out float teamDamage, out float enemyDamage) {
            switch (result) {
                case SimGameBattleSimulator.Results.Complete_Success:
                    desc = def.BattleSimSuccessDesc;
                    objective = def.BattleSimSuccessBonusObjectives;
                    teamDamage = def.BattleSimSuccessDamage;
                    enemyDamage = def.BattleSimSuccessEnemyDamage;
                    break;
                case SimGameBattleSimulator.Results.Partial_Success:
                    desc = def.BattleSimPartialDesc;
                    objective = def.BattleSimPartialBonusObjectives;
                    teamDamage = def.BattleSimPartialDamage;
                    enemyDamage = def.BattleSimPartialEnemyDamage;
                    break;
                case SimGameBattleSimulator.Results.Good_Faith_Retreat:
                    desc = def.BattleSimFaithfulDesc;
                    objective = def.BattleSimFaithfulBonusObjectives;
                    teamDamage = def.BattleSimFaithfulDamage;
                    enemyDamage = def.BattleSimFaithfulEnemyDamage;
                    break;
                case SimGameBattleSimulator.Results.Failure:
                    desc = def.BattleSimFailureDesc;
                    objective = def.BattleSimFailureBonusObjectives;
                    teamDamage = def.BattleSimFailureDamage;
                    enemyDamage = def.BattleSimFailureEnemyDamage;
                    break;
                default:
                    desc = def.BattleSimCatastropheDesc;
                    objective = def.BattleSimCatastropheBonusObjectives;
                    teamDamage = def.BattleSimCatastropheDamage;
                    enemyDamage = def.BattleSimCatastropheEnemyDamage;
                    break;
            }
        }

        private void OnSimButtonPressed(SimGameBattleSimulator.Results result) {
            // Forwards the picked result. If no accept callback was given, the press does nothing.
            if (onAcceptCB != null) {
                onAcceptCB.Invoke(result);
            }
        }

        /// <summary>
        /// Every button press the module receives runs the cancel callback after the base handling,
        /// whatever the button name is.
        /// </summary>
        public override void ReceiveButtonPress(string button) {
            base.ReceiveButtonPress(button);
            if (onCancelCB != null) {
                onCancelCB.Invoke();
            }
        }
    }
}
/*
   Shows the planet, travel status, funds and morale
*/
namespace BattleTech.UI {
    /// <summary>
    /// Shows the current planet and travel status, the funds with a burn bar and the time of burn
    /// left, and the morale with its own bar. Both bars are recolored every frame by interpolating
    /// along the configured status colors.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_StatusWidget")]
    public class SGStatusWidget : UIModule {
        /// <summary>
        /// Set by Init. UpdateMorale and SetFunds read morale and constants from it, so Init must
        /// be called before either of them.
        /// </summary>
        SimGameState Sim;

        [SerializeField]
        private SVGImporter.SVGImage planet;
        [SerializeField]
        private LocalizableText planetName;
        [SerializeField]
        private LocalizableText status;

        [SerializeField]
        private LocalizableText funds;
        [SerializeField]
        private LocalizableText burnRate;
        [SerializeField]
        private LocalizableText monthsRemainingText;
        [SerializeField]
	    [FormerlySerializedAs("burnBar")]
        private Image cBillBurnBar;

        [SerializeField]
        private LocalizableText morale;
        [SerializeField]
        private LocalizableText moraleStatus;
        [SerializeField]
        private Image moraleBurnBar;

        /// <summary>
        /// shipStatusEnums and shipStatusColors are parallel lists. Start pairs them by index, and
        /// SetColors picks colors at positions derived from the enum count, so the color list must
        /// be at least as long as the enum list.
        /// </summary>
        [SerializeField]
        private List<ShipStatus> shipStatusEnums;

        [SerializeField]
        private List<Color> shipStatusColors;

        /// <summary>
        /// Fills the dictionary by pairing the two lists. A repeated enum entry would make
        /// Dictionary.Add throw. Update calls this again while the dictionary is still empty.
        /// </summary>
        private void Start() {
            for (int i = 0; i < shipStatusEnums.Count; i++) {
                shipStatusDict.Add(shipStatusEnums[i], shipStatusColors[i]);
            }
        }

        /// <summary>
        /// Ordered from worst to best, with values 0 through 4.
        /// </summary>
        public enum ShipStatus {
            IN_DEBT = 0,
            CRITICAL = 1,
            TIGHT = 2,
            NORMAL = 3,
            EXCELLENT = 4
        }

        private Dictionary<ShipStatus, Color> shipStatusDict = new Dictionary<ShipStatus, Color>();

        public void Init(SimGameState simGame) {
            Sim = simGame;
        }

        public void SetPlanet(StarSystemDef system) {
            planetName.SetText(system.Description.Name, new object[] { });
        }

        public void SetStatus(SimGameTravelStatus travelStatus) {
            string statusText;
            // Maps each travel state to a fixed label. Any state not listed here, such as UNKNOWN,
            // shows the pending label.
            switch (travelStatus) {
                case SimGameTravelStatus.AT_JUMP_POINT:
                    statusText = "At Jump Point";
                    break;
                case SimGameTravelStatus.IN_SYSTEM:
                    statusText = "In System";
                    break;
                case SimGameTravelStatus.TRANSIT_FROM_JUMP:
                    statusText = "Traveling to System";
                    break;
                case SimGameTravelStatus.TRANSIT_TO_JUMP:
                    statusText = "Traveling to Jump Point";
                    break;
                case SimGameTravelStatus.WARMING_ENGINES:
                    statusText = "Preparing To Jump";
                    break;
                default:
                    statusText = "Pending...";
                    break;
            }
            status.SetText(statusText, new object[] { });
        }

        /// <summary>
        /// Sorts a 0..1 fraction into eleven labels in steps of 0.1. Each test is a strict
        /// less-than, so 0.45 gives Uneasy and exactly 0.5 gives Neutral. Anything below 0.1,
        /// negatives included, gives Mutinous, and 1 or more gives Inspired.
        /// </summary>
        public static string GetMoraleValue(float morale) {
            string text = "";
            if (morale < 0.1f) {
                text = Strings.T("Mutinous");
            } else if (morale < 0.2f) {
                text = Strings.T("Abysmal");
            } else if (morale < 0.3f) {
                text = Strings.T("Angry");
            } else if (morale < 0.4f) {
                text = Strings.T("Disgruntled");
            } else if (morale < 0.5f) {
                text = Strings.T("Uneasy");
            } else if (morale < 0.6f) {
                text = Strings.T("Neutral");
            } else if (morale < 0.7f) {
                text = Strings.T("Nominal");
            } else if (morale < 0.8f) {
                text = Strings.T("Decent");
            } else if (morale < 0.9f) {
                text = Strings.T("Content");
            } else if (morale < 1f) {
                text = Strings.T("Motivated");
            } else {
                text = Strings.T("Inspired");
            }
            return text;
        }

        public void UpdateMorale() {
            int curMorale = Sim.Morale;
            float maxMorale = Sim.Constants.Story.MaxMorale;

            // The float divisor makes this float division: morale 32 with a maximum of 50 gives
            // 0.64, which shows as Nominal. The same raw ratio also becomes the bar fill.
            float moralePercentage = curMorale / maxMorale;
            morale.SetText(curMorale.ToString(), new object[] { });
            moraleStatus.SetText(GetMoraleValue(moralePercentage), new object[] { });
            float clampedPercentage = moralePercentage;
            moraleBurnBar.fillAmount = clampedPercentage;
        }

        public void SetFunds(int money, int burndown, int daysRemaining) {
            // Both raw figures are displayed first. The bar and the time-left text then use funds
            // reduced by the burn already accrued this quarter, following the example in the
            // comment below.
            funds.SetText(money.ToString(), new object[] { });
            burnRate.SetText(burndown.ToString(), new object[] { });

            FinancesConstantsDef financeConstants = Sim.Constants.Finances;
            // windowBurn is the burn over BurndownDayLength days, and it is the divisor for the bar.
            // burnSoFar is the share of the quarter's burndown for the days already gone
            // (QuarterLength - daysRemaining). Example: burndown 90000, QuarterLength 90,
            // daysRemaining 60 gives burnSoFar = 1000 * 30 = 30000.
            float windowBurn = burndown * (financeConstants.BurndownDayLength / (float)financeConstants.QuarterLength);
            float burnSoFar = (burndown / (float)financeConstants.QuarterLength * (financeConstants.QuarterLength - daysRemaining));
          
            // CeilToInt rounds the accrued burn up, so 30000.4 removes 30001 from the funds used
            // for the bar and the time left.
            money -= Mathf.CeilToInt(burnSoFar);

            // money is an int and windowBurn a float, so this is float division. Clamp01 keeps the bar
            // within 0..1 when funds are negative or exceed the window. Example: BurndownDayLength
            // 360 and the numbers above give windowBurn 360000; money 200000 - 30000 = 170000 gives a
            // fill of about 0.47.
            float clampedAmt = Mathf.Clamp01(money / windowBurn);
            cBillBurnBar.fillAmount = clampedAmt;

            // This uses the reduced funds. 170000 against a burndown of 90000 gives about 1.89
            // quarters, which is then scaled by QuarterLength over MonthLength. With 90 and 30
            // that gives about 5.67, floored to 5 MONTHS.
            float monthsRemaining = (money / (float)burndown) * (financeConstants.QuarterLength / financeConstants.MonthLength);
            int floorMonths = Mathf.FloorToInt(monthsRemaining);
            string monthDayStr = Strings.T("MONTHS");

            // Less than one month, show days
            if (monthsRemaining < 1f) {
                // Below one month the fraction becomes days: 0.5 months with MonthLength 30 gives
                // 15 DAYS. A negative balance stays under one month and shows a negative day
                // count, for example -0.2 months gives -6.
                floorMonths = Mathf.FloorToInt(monthsRemaining * financeConstants.MonthLength);
                monthDayStr = Strings.T("DAYS");
            }
            monthsRemainingText.SetText("{0} {1} BURN LEFT!", new object[] { floorMonths, monthDayStr });
        }

        /// <summary>
        /// Picks a color by mapping the bar fill onto the color list and blending the two nearest
        /// entries. With five entries lastIndex is 4, and a fill of 0.6 gives position 2.4, entries
        /// 2 and 3, and a blend 40% of the way toward entry 3. A fill of 1 gives position 4 with
        /// both bounds at 4, so the last color is used unblended.
        /// </summary>
        public void SetColors(Image bar, LocalizableText status) {
            float value = bar.fillAmount;
            int lastIndex = this.shipStatusEnums.Count - 1;
            float position = value * lastIndex;
            int lowerBoundIdx = Mathf.FloorToInt(position);
            int upperBoundIdx = Mathf.CeilToInt(position);
            // The Max and Min calls keep both indices inside 0..lastIndex even when the fill falls
            // outside 0..1.
            lowerBoundIdx = Mathf.Max(lowerBoundIdx, 0);
            upperBoundIdx = Mathf.Min(upperBoundIdx, lastIndex);
            float delta = 0f;
            // When the upper bound is 0 the fill is at the bottom, so delta stays 0 and the first
            // color is used.
            if (upperBoundIdx > 0) {
                delta = Mathf.Clamp01(position - lowerBoundIdx);
            }

            Color startVal = this.shipStatusColors[lowerBoundIdx];
            Color endVal = this.shipStatusColors[upperBoundIdx];
            Color lerpColor = Color.Lerp(startVal, endVal, delta);
            bar.color = lerpColor;
            // The bar and its paired text always share one color.
            status.color = lerpColor;
        }

        protected override void Update() {
            // Refills the dictionary if Start left it empty. Then it recolors each bar every
            // frame: the funds bar tints the text showing burn left, and the morale bar tints the
            // morale label.
            if (this.shipStatusDict.Count < 1) {
                Start();
            }
            base.Update();
            SetColors(cBillBurnBar, monthsRemainingText);
            SetColors(moraleBurnBar, moraleStatus);
        }
    }
}

/* Shows the routed system's details, tags, factions, travel cost and stores
 * */
namespace BattleTech.UI {
    /// <summary>
    /// Fills the navigation panel for whichever system is selected on the starmap. It shows the
    /// name, description, tags, travel cost and time, owner and active factions, climate art, store
    /// indicators and difficulty.
    /// </summary>
    public class SGSystemViewPopulator : MonoBehaviour {

        /// <summary>
        /// A tag counts as a climate tag when it contains this text anywhere, and GetClimateId
        /// returns the whole tag, which is then used as the sprite id.
        /// </summary>
        private const string CLIMATE_TAG_IDENTIFIER = "planet_climate_";

        // SYSTEM INFO
        [SerializeField]
        private List<LocalizableText> SystemNameFields = null;


        [SerializeField]
        private List<LocalizableText> SystemDescriptionFields = null;


        [SerializeField]
        private List<LocalizableText> SystemTravelCostLabel = null;

        [SerializeField]
        private List<LocalizableText> SystemTravelCost = null;

        [SerializeField]
        private List<LocalizableText> SystemTravelTime = null;

        [SerializeField]
        private ZENVORIATagView SystemTags = null;

        [SerializeField]
        private List<SGDifficultyIndicatorWidget> SystemDifficultyWidget = null;

        [SerializeField]
        private List<SGNavigationActiveFactionWidget> SystemActiveFactionWidget = null;

        [SerializeField]
        private SGFactionTagInfo OwnerFactionWidget = null;

        [SerializeField]
        private List<Image> ClimateIcons = null;
        [SerializeField]
        private ScrollRect TagScrollArea = null;
        [SerializeField]
        private GameObject CapitalSystemIndicator = null;
        [SerializeField]
        private GameObject BlackMarketlSystemIndicator = null;

        [SerializeField]
        private ZENVORIATooltip FactionStoreTooltip = null;
        [SerializeField]
        private ZENVORIATooltip BlackMarketTooltip = null;

        /// <summary>
        /// simState comes from Init and starSystem from each UpdateRoutedSystem call. GetClimateId
        /// reads starSystem, so it relies on UpdateRoutedSystem having run first.
        /// </summary>
        private SimGameState simState;
        private StarSystem starSystem;
        private Contract starSystemContract;

        public void Init(SimGameState sim) {
            simState = sim;

            // Initialize any widgets we have
            if (SystemActiveFactionWidget != null) {
                // Each faction widget starts with all factions off, and UpdateRoutedSystem later
                // turns on those of the routed system.
                SystemActiveFactionWidget.ForEach((widget) => {
                    widget.Init(simState);
                    widget.DeactivateAllFactions();
                });
            }
        }

        public void UpdateRoutedSystem() {
            // Reads the starmap's current selection on every call, so it must run again whenever
            // the selection changes.
            starSystem = simState.Starmap.CurSelected.System;
            SetField(SystemNameFields, starSystem.Name);
            SetField(SystemDescriptionFields, starSystem.Def.Description.Details);

            this.SystemTags.Initialize(starSystem.Tags, simState.Context, simState.DebugMode, 1);
            // Resets the tag list to the top, since 1 is the top of a ScrollRect's vertical range.
            TagScrollArea.verticalNormalizedPosition = 1f;
            // The comparison is strict, so funds exactly equal to the projected cost keep the cost
            // and its label white.
            if (simState.Funds < simState.Starmap.ProjectedTravelCost) {
                SystemTravelCost.ForEach((field) => field.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red);
                SystemTravelCostLabel.ForEach((field) => field.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red);
            } else {
                SystemTravelCost.ForEach((field) => field.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.white);
                SystemTravelCostLabel.ForEach((field) => field.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.white);
            }
            SetField(SystemTravelCost, SimGameState.GetCBillString(simState.Starmap.ProjectedTravelCost));
            SetField(SystemTravelTime, Strings.T("{0} Days", simState.Starmap.ProjectedTravelTime));

            // Add the owners to the routing widget
            // Stay hidden if the system is unowned
            if (this.OwnerFactionWidget != null) {
                // The owner is looked up by name. When no faction definition is found, the owner
                // widget is left as it was.
                FactionDef factionDef = this.simState.GetFactionDef(starSystem.OwnerValue.Name);
                if (factionDef != null) {
                    this.OwnerFactionWidget.DisplayFactionTag(factionDef, this.simState);
                }
            }

            // Highlight important factions
            if (SystemActiveFactionWidget != null) {
                List<string> systemFactions = new List<string>();
                // The employer list is copied into a new list before it is passed to every widget,
                // together with the owner's name.
                systemFactions.AddRange(starSystem.Def.ContractEmployerIDList);
                SystemActiveFactionWidget.ForEach((widget) => widget.ActivateFactions(systemFactions, starSystem.Def.OwnerValue.Name));
            }

            // Update climate background
            if (ClimateIcons != null) {
                string climateSpriteId = GetClimateId();
                ClimateIcons.ForEach((img) => img.sprite = simState.DataManager.SpriteCache.GetSprite(climateSpriteId));
            }

            // For capital indicators
            FactionValue shopOwner = starSystem.Def.FactionShopOwnerValue != null && !starSystem.Def.FactionShopOwnerValue.IsInvalidUnset ? starSystem.Def.FactionShopOwnerValue : starSystem.Def.OwnerValue;
            // The shop owner is the system's faction shop owner when that value is set and not
            // invalid, and the system owner otherwise. That choice decides both the store check
            // and the ally check for the capital indicator.
            bool isCapitalSystem = simState.IsSystemFactionStore(starSystem, shopOwner);
            bool isBlackMarketSystem = simState.IsSystemBlackMarket(starSystem);

            if (this.CapitalSystemIndicator != null) {
                // The capital indicator needs both a faction store in this system for the shop
                // owner and the company being allied with that owner.
                CapitalSystemIndicator.SetActive(isCapitalSystem && simState.IsFactionAlly(shopOwner, null));
            }
            if (this.BlackMarketlSystemIndicator != null) {
                // The black market indicator needs both a black market in this system and the
                // company holding the black market tag from the story constants.
                BlackMarketlSystemIndicator.SetActive(isBlackMarketSystem && simState.CompanyTags.Contains(simState.Constants.Story.BlackMarketTag));
            }
       
            // Set warnings
            if (this.SystemDifficultyWidget != null) {
                int normalizedDifficulty = this.simState.GetNormalizedDifficulty(starSystem.Def);
                // Every difficulty widget receives the same normalized difficulty for the system.
                SystemDifficultyWidget.ForEach((widget) => widget.SetDifficulty(normalizedDifficulty));
            }

            SetupTooltips();
        }
        private void SetupTooltips() {
            if (this.BlackMarketTooltip != null) {
                // Both tooltips get fixed text, which is set again on every routed-system update.
                this.BlackMarketTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject("You have access to the underground black market in this system."));
            }
            if (this.FactionStoreTooltip != null) {
                this.FactionStoreTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject("You have access to the faction quartermaster in this system."));
            }
        }

        // CLIMATE LOGIC
        public string GetClimateId() {
            // Returns the first matching tag in the collection's order, or null when the system
            // has no climate tag.
            foreach (string s in starSystem.Tags.ToArray()) {
                if (s.Contains(CLIMATE_TAG_IDENTIFIER))
                    return s;
            }
            return null;
        }

        // FIELD LOGIC
        public void SetField(List<LocalizableText> tmps, string newText) {
            // Applies the text to every entry in the list, and null entries are skipped by the
            // single-field overload.
            tmps.ForEach((tmp) => SetField(tmp, newText));
        }

        public void SetField(LocalizableText tmp, string newText) {
            if (tmp != null) {
                tmp.SetText(newText, new object[] { });
            }
        }

        private void OnDestroy() {
            // Clears the climate sprite references on every icon when this object is destroyed.
            for (int i = 0; i < ClimateIcons.Count; i++) {
                ClimateIcons[i].sprite = null;
            }
        }
    }
}
/* Small element that shows a tag
 * */
namespace BattleTech.UI {
    /// <summary>
    /// Displays a tag's label. DisplayTag writes only the text.
    /// </summary>
    public class SGTagInfo : MonoBehaviour {
        [SerializeField]
        public LocalizableText TagText = null;

        [SerializeField]
        public Image TagIcon = null;

        public void DisplayTag(string text, Image Icon) {
            this.TagText.SetText(text, new object[] { });
        }

        /// <summary>
        /// Virtual so subclasses can extend teardown. It clears the icon's sprite reference only
        /// when an icon is assigned.
        /// </summary>
        protected virtual void OnDestroy() {
            if (this.TagIcon != null) {
                this.TagIcon.sprite = null;
            }
        }
    }
}
