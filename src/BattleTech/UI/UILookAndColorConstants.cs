/*
 * Holds the UI's look-and-feel settings as one Unity component: UIColorRef colors, SVG icons,
 * label and tooltip strings, hotkey lists and numeric tuning values, grouped in the Inspector by
 * Header attributes. The fields are public, so other code reads them straight off the component,
 * and values saved on the component in a scene or prefab take the place of the initializers
 * written here. The only runtime work is in Start, which fetches a CombatHUDWeaponSlotColors from
 * the same GameObject into WeaponSlotColors; that property is null until Start has run.
 * ArmorColors and StructureColors ignore this component's own fields and build fresh two-element
 * arrays from UIManager.Instance.UIColorRefs on every read.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleTech;
using BattleTech.UI.Tooltips;
using SVGImporter;

namespace BattleTech.UI
{
    /// <summary>
    /// Beyond the lookup in Start this class only carries data, so its values exist at runtime only
    /// where an instance sits on a GameObject, and any SVGAsset field left unassigned in the
    /// Inspector stays null.
    /// </summary>
    public class UILookAndColorConstants : MonoBehaviour
    {
        /// <summary>
        /// Header only draws a label in the Inspector and has no effect at runtime; a label covers
        /// every following field until the next Header. The fader colors cover full-black, clear
        /// and half-black fades, plus backfills behind a popup, a popup opened over another popup,
        /// and the financial report.
        /// </summary>
        [Header("--- UI Fader Colors ---")]
        [SerializeField]
        public UIColorRef FadeToBlack;

        [SerializeField]
        public UIColorRef FadeToClear;

        [SerializeField]
        public UIColorRef FadeToHalfBlack;

        [SerializeField]
        public UIColorRef PopupBackfill;

        [SerializeField]
        public UIColorRef PopupOnPopupBackfill;

        [SerializeField]
        public UIColorRef FinancialReportBackFill;

        /// <summary>
        /// Floatie colors are split by outcome (buff, debuff, neutral, miss) and by what was hit
        /// (armor, structure, pilot, critical hit), with one extra entry for AI debug.
        /// </summary>
        [Header("--- Floatie Colors ---")]
        [SerializeField]
        public UIColorRef FloatieBuff;

        [SerializeField]
        public UIColorRef FloatieDebuff;

        [SerializeField]
        public UIColorRef FloatieNeutral;

        [SerializeField]
        public UIColorRef FloatieMiss;

        [SerializeField]
        public UIColorRef FloatieArmorDamage;

        [SerializeField]
        public UIColorRef FloatieStructureDamage;

        [SerializeField]
        public UIColorRef FloatiePilotDamage;

        [SerializeField]
        public UIColorRef FloatieCriticalHit;

        [SerializeField]
        public UIColorRef FloatieAIDebug;
        
        /// <summary>
        /// One color per mech component category; the first four names match the hardpoint icon
        /// names further down (Ballistic, Energy, Missile, Small).
        /// </summary>
        [Header("--- Mech Component Colors ---")]
        [SerializeField]
        public UIColorRef Ballistic;

        [SerializeField]
        public UIColorRef Energy;

        [SerializeField]
        public UIColorRef Missile;

        [SerializeField]
        public UIColorRef Small;

        [SerializeField]
        public UIColorRef Equipment;

        [SerializeField]
        public UIColorRef HeatSink;

        [SerializeField]
        public UIColorRef Upgrade;

        [SerializeField]
        public UIColorRef MechPart;

        /// <summary>
        /// One icon per floatie event kind, including a NotSet entry; where a color and an icon
        /// share a name (Buff, Debuff, Neutral, CriticalHit), they are separate fields and must be
        /// assigned separately.
        /// </summary>
        [Header("------ Floatie Event Icons ------")]
        [SerializeField]
        public SVGAsset FloatieIconBuff;

        [SerializeField]
        public SVGAsset FloatieIconComponentDestroyed;

        [SerializeField]
        public SVGAsset FloatieIconCriticalHit;

        [SerializeField]
        public SVGAsset FloatieIconDeath;

        [SerializeField]
        public SVGAsset FloatieIconDebuff;

        [SerializeField]
        public SVGAsset FloatieIconFall;

        [SerializeField]
        public SVGAsset FloatieIconLocationDestroyed;

        [SerializeField]
        public SVGAsset FloatieIconNeutral;

        [SerializeField]
        public SVGAsset FloatieIconNotSet;

        [SerializeField]
        public SVGAsset FloatieIconPilotInjury;

        /// <summary>
        /// Only the first hardpoint icon carries SerializeField, but the other five are public
        /// fields of a serializable asset type, which Unity serializes anyway, so all six appear
        /// under this label and can be assigned.
        /// </summary>
        [Header("------ Weapon or Equip Hardpoint Icons ------")]
        [SerializeField]
        public SVGAsset BallisticHardpointIcon;

        public SVGAsset EnergyHardpointIcon;

        public SVGAsset MissileHardpointIcon;

        public SVGAsset SmallHardpointIcon;

        public SVGAsset JumpjetEquipIcon;

        public SVGAsset GeneralEquipIcon;

        /// <summary>
        /// As with the hardpoint icons, only the first room icon has SerializeField, yet all eight
        /// public fields are serialized and show under this label.
        /// </summary>
        [Header("------ Dropship Location Icons ------")]
        [SerializeField]
        public SVGAsset DropshipRoomArgoIcon;

        public SVGAsset DropshipRoomLeopardIcon;

        public SVGAsset DropshipRoomNavigationIcon;

        public SVGAsset DropshipRoomCommandCenterIcon;

        public SVGAsset DropshipRoomBarracksIcon;

        public SVGAsset DropshipRoomMechBayIcon;

        public SVGAsset DropshipRoomEngineeringIcon;

        public SVGAsset DropshipRoomCaptainsQuartersIcon;
    
        /// <summary>
        /// Default-constructed here, so a newly added component starts with default tooltip
        /// formatting until the Inspector values are changed.
        /// </summary>
        [Header("------ Tooltips ------")]
        public TextTooltipFormatOptions GlobalTextTooltipFormatting = new TextTooltipFormatOptions();

        /// <summary>
        /// Two Headers on one field draw two labels in order, the section title and then the
        /// subsection; the transit icon colors form an enabled/disabled pair.
        /// </summary>
        [Header("======== SIM GAME UI COLORS ========")]
        [Header("- Ship Screen Location Widget -")]
        [SerializeField]
        public UIColorRef TransitIconEnabled;
        [SerializeField]
        public UIColorRef TransitIconDisabled;

        [Header("- Dialog Widget -")]
        [SerializeField]
        public UIColorRef AlreadyClickedResponseOverlayColor;

        /// <summary>
        /// One color per store kind: system, black market and faction.
        /// </summary>
        [Header(" Store Colors ")]
        [SerializeField]
        public UIColorRef SystemStoreColor;

        [SerializeField]
        public UIColorRef BlackMarketStoreColor;

        [SerializeField]
        public UIColorRef FactionStoreColor;

        /// <summary>
        /// ArmorFlash is paired with FlashArmorTime further down, which holds its duration setting
        /// (default 1).
        /// </summary>
        [Header("--- Damage Colors ---")]
        [SerializeField]
        public UIColorRef ArmorHovered;

        [SerializeField]
        public UIColorRef ArmorFlash;

        /// <summary>
        /// Pilot condition colors run from inspired through healthy, wounded and gravely wounded to
        /// dead; the LifeBarPips colors that follow still fall under this label because no new
        /// Header comes before them.
        /// </summary>
        [Header("--- Pilot Colors ---")]
        [SerializeField]
        public UIColorRef PilotInspired;

        [SerializeField]
        public UIColorRef PilotHealthy;

        [SerializeField]
        public UIColorRef PilotWounded;

        [SerializeField]
        public UIColorRef PilotGravelyWounded;

        [SerializeField]
        public UIColorRef PilotDead;

        [SerializeField]
        public UIColorRef LifeBarPipsArmorShown;

        [SerializeField]
        public UIColorRef LifeBarPipsArmorHidden;

        [SerializeField]
        public UIColorRef LifeBarPipsStructureSafe;

        [SerializeField]
        public UIColorRef LifeBarPipsStructureShown;

        [SerializeField]
        public UIColorRef LifeBarPipsStructureHidden;

        [SerializeField]
        public UIColorRef LifeBarPipsStructureOutlineSafe;

        [SerializeField]
        public UIColorRef LifeBarPipsStructureOutlineExposed;

        /// <summary>
        /// The same Header three times stacks three identical labels as a divider before the combat
        /// settings. The string initializers below only seed new or reset components; once a value
        /// has been saved on the component, editing the initializer does not change it.
        /// </summary>
        [Header("======== COMBAT GAME  ========")]
        [Header("======== COMBAT GAME  ========")]
        [Header("======== COMBAT GAME  ========")]
        [Header("--- Pilot Stat Strings ---")]
        [SerializeField]
        public string PilotStatWindowTitleAppend = " STATS";

        /// <summary>
        /// These four labels and the INJURIES label are padded with trailing spaces to nine
        /// characters each, so values appended after them line up in a fixed-width font.
        /// </summary>
        [SerializeField]
        public string PilotStatWindowPiloting = "PILOTING ";

        [SerializeField]
        public string PilotStatWindowGunnery = "GUNNERY  ";

        [SerializeField]
        public string PilotStatWindowGuts = "GUTS     ";

        [SerializeField]
        public string PilotStatWindowTactics = "TACTICS  ";

        [SerializeField]
        public string PilotStatWindowInjuries = "INJURIES ";

        [SerializeField]
        public string PilotStatWindowDead = "DEAD!";

        [SerializeField]
        public string PilotStatWindowUnconscious = "UNCONSCIOUS! (deprecated)";

        /// <summary>
        /// Five stability pip states: shown, hidden, locked, and two projected levels. The stealth
        /// group below uses the same five suffixes, so code that picks by state can treat the two
        /// bars alike.
        /// </summary>
        [Header("--- Stability Bar Pips ---")]
        [SerializeField]
        public UIColorRef StabilityPipsShown;

        [SerializeField]
        public UIColorRef StabilityPipsHidden;

        [SerializeField]
        public UIColorRef StabilityPipsLocked;

        [SerializeField]
        public UIColorRef StabilityPipsProjectedLow;

        [SerializeField]
        public UIColorRef StabilityPipsProjectedHigh;

        /// <summary>
        /// Mirrors the stability pip set name for name.
        /// </summary>
        [Header("--- Stealth Bar Pips ---")]
        [SerializeField]
        public UIColorRef StealthPipsShown;

        [SerializeField]
        public UIColorRef StealthPipsHidden;

        [SerializeField]
        public UIColorRef StealthPipsLocked;

        [SerializeField]
        public UIColorRef StealthPipsProjectedLow;

        [SerializeField]
        public UIColorRef StealthPipsProjectedHigh;
        
        /// <summary>
        /// Evasive pips use a different set of states from the stability and stealth bars: normal,
        /// hidden, charged, supercharged and ignored.
        /// </summary>
        [Header("--- Evasive Bar Pips ---")]
        [SerializeField]
        public UIColorRef EvasivePipsNormal;

        [SerializeField]
        public UIColorRef EvasivePipsHidden;

        [SerializeField]
        public UIColorRef EvasivePipsCharged;

        [SerializeField]
        public UIColorRef EvasivePipsSuperCharged;

        [SerializeField]
        public UIColorRef EvasivePipsIgnored;

        /// <summary>
        /// Has no initializer, so it is 0 unless a value is set in the Inspector.
        /// </summary>
        [SerializeField]
        public int EvasivePipsSuperChargeThreshold;

        /// <summary>
        /// Three entries by default; an array saved in the Inspector replaces the whole array, not
        /// single elements.
        /// </summary>
        [SerializeField]
        public string[] MultiTargetStrings = new string[]
        {
            "_multitarget_a",
            "_multitarget_b",
            "_multitarget_c"
        };

        /// <summary>
        /// This lerp factor, the armor flash time and the stair-step settings have no Header of
        /// their own, so in the Inspector they show under Evasive Bar Pips.
        /// </summary>
        [SerializeField]
        public float LifeBarPipsLerpFactor = 0.005f;

        [SerializeField]
        public float FlashArmorTime = 1f;

        /// <summary>
        /// Armor and structure each pair an on/off flag with a step count (5 by default); the count
        /// is kept even when its flag is false.
        /// </summary>
        [SerializeField]
        public bool ArmorUseStairSteps = true;

        [SerializeField]
        public int ArmorNumStairSteps = 5;

        [SerializeField]
        public bool StructureUseStairSteps = true;

        [SerializeField]
        public int StructureNumStairSteps = 5;

        /// <summary>
        /// Each pair gives a points-per-pip value and a minimum pip count for one bar kind: summary
        /// and individual default to 20 points per pip, health to 1, and every minimum defaults to
        /// 1.
        /// </summary>
        [Header("--- Life Bar Pips ---")]
        [SerializeField]
        public int LifeBarPointsPerPipSummary = 20;

        [SerializeField]
        public int LifeBarPipsMinSummary = 1;

        [SerializeField]
        public int LifeBarPointsPerPipIndividual = 20;

        [SerializeField]
        public int LifeBarPipsMinIndividual = 1;

        [SerializeField]
        public int LifeBarPointsPerPipHealth = 1;

        [SerializeField]
        public int LifeBarPipsMinHealth = 1;

        /// <summary>
        /// Horizontal width (32 by default) and a ratio (0.9 by default) for placing objective
        /// indicators; the ratio is a fraction, not a pixel value.
        /// </summary>
        [Header("--- Objective Indicators ---")]
        [SerializeField]
        public float GutterWidth = 32f;

        [SerializeField]
        public float BottomScreenDeadZoneRatio = 0.9f;

        /// <summary>
        /// Four side colors (friendly, enemy, neutral, allied), then a logo for each of two players
        /// under the same label.
        /// </summary>
        [Header("--- Team Colors ---")]
        [SerializeField]
        public UIColorRef FriendlyUI;

        [SerializeField]
        public UIColorRef EnemyUI;

        [SerializeField]
        public UIColorRef NeutralUI;

        [SerializeField]
        public UIColorRef AlliedUI;

        [SerializeField]
        public SVGAsset Player1Logo;

        [SerializeField]
        public SVGAsset Player2Logo;

        /// <summary>
        /// Besides the buff, debuff and stability warning and danger colors, this label also covers
        /// the screen-edge and objective icons, the objective colors and the phase alpha and size
        /// values, since the next Header only comes at Phase Icons.
        /// </summary>
        [Header("--- Status Colors ---")]
        [SerializeField]
        public UIColorRef Buff;

        [SerializeField]
        public UIColorRef DeBuff;

        [SerializeField]
        public UIColorRef StabilityWarning;

        [SerializeField]
        public UIColorRef StabilityDanger;

        [SerializeField]
        public SVGAsset ScreenEdgeUnitIcon;

        [SerializeField]
        public SVGAsset ObjectiveIconPrimary;

        [SerializeField]
        public SVGAsset ObjectiveIconSecondary;

        [SerializeField]
        public SVGAsset ScreenEdgeObjectiveIconPrimary;

        [SerializeField]
        public SVGAsset ScreenEdgeObjectiveIconSecondary;

        [SerializeField]
        public UIColorRef ObjectiveColorPrimary;

        [SerializeField]
        public UIColorRef ObjectiveColorSecondary;

        [SerializeField]
        public UIColorRef ObjectiveColorSuccess;

        [SerializeField]
        public UIColorRef ObjectiveColorFailure;

        /// <summary>
        /// The alpha values default to 0.5 for future icons and 1 for the current active one; the
        /// two lerp values (0.5 and 0.7) are kept apart from the alphas and are separate settings
        /// for current-inactive and past icons.
        /// </summary>
        [SerializeField]
        public float PhaseIconFutureAlpha = 0.5f;

        [SerializeField]
        public float PhaseIconCurrentActiveAlpha = 1f;

        [SerializeField]
        public float PhaseIconCurrentInactiveLerp = 0.5f;

        [SerializeField]
        public float PhaseIconPastLerp = 0.7f;

        /// <summary>
        /// Actor phase icons default to 12 by 6, turn event icons to 24 by 24.
        /// </summary>
        [SerializeField]
        public Vector2 PhaseIconSizeActor = new Vector2(12f, 6f);

        [SerializeField]
        public Vector2 PhaseIconSizeTurnEvent = new Vector2(24f, 24f);

        [Header("--- Phase Icons ---")]
        [SerializeField]
        public SVGAsset PhaseIconPlayer;

        [SerializeField]
        public SVGAsset PhaseIconEnemy;

        [SerializeField]
        public SVGAsset PhaseIconHostileAll;

        [SerializeField]
        public SVGAsset PhaseIconNeutral;

        [SerializeField]
        public SVGAsset PhaseIconAlly;

        /// <summary>
        /// Past, current and future phases each have fill, outline and text colors; only current
        /// and future also have an enemy fill, so past phases use the same fill for every side.
        /// </summary>
        [Header("--- Phase Colors ---")]
        [SerializeField]
        public UIColorRef PhasePastFill;

        [SerializeField]
        public UIColorRef PhasePastOutline;

        [SerializeField]
        public UIColorRef PhasePastText;

        [SerializeField]
        public UIColorRef PhaseCurrentFill;

        [SerializeField]
        public UIColorRef PhaseCurrentFillEnemy;

        [SerializeField]
        public UIColorRef PhaseCurrentOutline;

        [SerializeField]
        public UIColorRef PhaseCurrentText;

        [SerializeField]
        public UIColorRef PhaseFutureFill;

        [SerializeField]
        public UIColorRef PhaseFutureFillEnemy;

        [SerializeField]
        public UIColorRef PhaseFutureOutline;

        [SerializeField]
        public UIColorRef PhaseFutureText;

        /// <summary>
        /// Two by two: optimal or non-optimal, each with a plain and a targeted variant.
        /// </summary>
        [Header("--- Tick Marks ---")]
        [SerializeField]
        public UIColorRef TickMarkOptimal;

        [SerializeField]
        public UIColorRef TickMarkNonOptimal;

        [SerializeField]
        public UIColorRef TickMarkTargetedOptimal;

        [SerializeField]
        public UIColorRef TickMarkTargetedNonOptimal;

        /// <summary>
        /// Background, outline, icon and tooltip each have five state colors, but the names differ:
        /// the normal state is Enabled for background and tooltip and unsuffixed for outline and
        /// icon, and the highlight state is Highlighted for background and tooltip but Highlight
        /// for outline and icon.
        /// </summary>
        [Header("--- Button Colors ---")]
        [SerializeField]
        public UIColorRef ButtonBGDisabled;

        [SerializeField]
        public UIColorRef ButtonBGEnabled;

        [SerializeField]
        public UIColorRef ButtonBGSelected;

        [SerializeField]
        public UIColorRef ButtonBGHighlighted;

        [SerializeField]
        public UIColorRef ButtonBGPressed;

        [SerializeField]
        public UIColorRef ButtonOutlineDisabled;

        [SerializeField]
        public UIColorRef ButtonOutline;

        [SerializeField]
        public UIColorRef ButtonOutlineSelected;

        [SerializeField]
        public UIColorRef ButtonOutlineHighlight;

        [SerializeField]
        public UIColorRef ButtonOutlinePressed;

        [SerializeField]
        public UIColorRef ButtonIconDisabled;

        [SerializeField]
        public UIColorRef ButtonIconHighlight;

        [SerializeField]
        public UIColorRef ButtonIcon;

        [SerializeField]
        public UIColorRef ButtonIconSelected;

        [SerializeField]
        public UIColorRef ButtonIconPressed;

        [SerializeField]
        public UIColorRef ButtonToolTipDisabled;

        [SerializeField]
        public UIColorRef ButtonToolTipEnabled;

        [SerializeField]
        public UIColorRef ButtonToolTipSelected;

        [SerializeField]
        public UIColorRef ButtonToolTipHighlighted;

        [SerializeField]
        public UIColorRef ButtonToolTipPressed;
        
        /// <summary>
        /// Each list starts empty and is filled in the Inspector; an empty list means no
        /// SelectionType entries for that toggle.
        /// </summary>
        [Header("--- Toggled States ---")]
        [SerializeField]
        public List<SelectionType> ToggleParents_Sprint = new List<SelectionType>();

        [SerializeField]
        public List<SelectionType> ToggleParents_MultiFire = new List<SelectionType>();

        [SerializeField]
        public List<SelectionType> ToggleParents_Back = new List<SelectionType>();

        [SerializeField]
        public List<SelectionType> ToggleParents_Jump = new List<SelectionType>();

        /// <summary>
        /// Default tooltip labels for the combat action buttons; like the other strings, saved
        /// Inspector values override these.
        /// </summary>
        [SerializeField]
        public string Tooltip_Fire = "ATTACK";

        [SerializeField]
        public string Tooltip_MultiFire = "MULTIFIRE";

        [SerializeField]
        public string Tooltip_Move = "WALK";

        [SerializeField]
        public string Tooltip_Rotate = "ROTATE";

        [SerializeField]
        public string Tooltip_Sprint = "SPRINT";

        [SerializeField]
        public string Tooltip_Backward = "BACKWARD";

        [SerializeField]
        public string Tooltip_Disengage = "DISENGAGE";

        [SerializeField]
        public string Tooltip_Jump = "JUMP";

        [SerializeField]
        public string Tooltip_Melee = "MELEE";

        /// <summary>
        /// Leading spaces in the Header indent its label under the toggled-states section. The key
        /// list starts empty, so no keys are bound until some are added in the Inspector.
        /// </summary>
        [Header("      --- Done ---")]
        [SerializeField]
        public List<KeyCode> HotKeys_DoneWithMech = new List<KeyCode>();

        [SerializeField]
        public string Tooltip_DoneWithMech = "BRACE";

        [SerializeField]
        public string Tooltip_DoneWithMechNoBrace = "DONE";

        [SerializeField]
        public string Tooltip_Eject = "EJECT";

        [SerializeField]
        public string Tooltip_Restart = "RESTART";

        [SerializeField]
        public string Tooltip_StandUp = "";

        /// <summary>
        /// Starts empty as well, so reserve-all has no hotkey unless the Inspector adds one.
        /// </summary>
        [Header("      --- Reserve All ---")]
        [SerializeField]
        public List<KeyCode> HotKeys_ReserveAll = new List<KeyCode>();

        /// <summary>
        /// Most button icons below sit under their own indented Header, which groups each icon with
        /// its action in the Inspector.
        /// </summary>
        [Header("------ Button Icons and Tooltips ------")]
        [SerializeField]
        public SVGAsset CommandButtonIcon;

        [Header("      --- Fire ---")]
        [SerializeField]
        public SVGAsset FireButtonIcon;

        [Header("      --- MultiFire ---")]
        [SerializeField]
        public SVGAsset MultiFireButtonIcon;

        [Header("      --- Move ---")]
        [SerializeField]
        public SVGAsset MoveButtonIcon;

        [Header("      --- Sprint ---")]
        [SerializeField]
        public SVGAsset SprintButtonIcon;

        [Header("      --- Backward ---")]
        [SerializeField]
        public SVGAsset BackwardButtonIcon;

        [Header("      --- Jump ---")]
        [SerializeField]
        public SVGAsset JumpButtonIcon;

        [Header("      --- Melee ---")]
        [SerializeField]
        public SVGAsset MeleeButtonIcon;

        [Header("      --- Morale Attack ---")]
        [SerializeField]
        public SVGAsset MoraleAttackButtonIcon;

        [Header("      --- Morale Defend ---")]
        [SerializeField]
        public SVGAsset MoraleDefendButtonIcon;

        /// <summary>
        /// With no Header of its own, this icon shows under the Morale Defend label in the
        /// Inspector.
        /// </summary>
        [SerializeField]
        public SVGAsset DoneWithMechButtonIcon;

        [Header("      --- Eject ---")]
        [SerializeField]
        public SVGAsset EjectButtonIcon;

        [Header("      --- Restart ---")]
        [SerializeField]
        public SVGAsset RestartButtonIcon;

        [Header("      --- Retreat ---")]
        [SerializeField]
        public SVGAsset RetreatButtonIcon;

        /// <summary>
        /// Available and unavailable portrait colors; this pair and the two toggle keys show under
        /// the Retreat label.
        /// </summary>
        [SerializeField]
        public UIColorRef PortraitAvailable;

        [SerializeField]
        public UIColorRef PortraitUnavailable;

        /// <summary>
        /// A KeyCode field with no initializer defaults to KeyCode.None unless a key is chosen in
        /// the Inspector.
        /// </summary>
        [SerializeField]
        public KeyCode ToggleKey_FlagInfo;

        [SerializeField]
        public KeyCode ToggleKey_ForceShowFiringArcs;

        /// <summary>
        /// Status icons for unit conditions; the two Guarded icons at the end are named without the
        /// Icon suffix the others use.
        /// </summary>
        [Header("------ Status Icons ------")]
        [SerializeField]
        public SVGAsset StatusRoughIcon;

        [SerializeField]
        public SVGAsset StatusShutDownIcon;

        [SerializeField]
        public SVGAsset StatusOverheatingIcon;

        [SerializeField]
        public SVGAsset StatusEvasiveIcon;

        [SerializeField]
        public SVGAsset StatusEntrenchedIcon;

        [SerializeField]
        public SVGAsset StatusSensorLockIcon;

        [SerializeField]
        public SVGAsset StatusInspiredIcon;

        [SerializeField]
        public SVGAsset StatusProneIcon;

        [SerializeField]
        public SVGAsset StatusVehicleMeleeIcon;

        [SerializeField]
        public SVGAsset StatusTurretMeleeIcon;

        [SerializeField]
        public SVGAsset StatusCoverIcon;

        [SerializeField]
        public SVGAsset StatusGuarded;

        [SerializeField]
        public SVGAsset StatusGuardedBulwark;

        /// <summary>
        /// ECM and sensor icons, the stealth pip icon, and ECM colors split by friendly and enemy,
        /// plus one active probe color.
        /// </summary>
        [Header("------ Sensor Warfare ------")]
        [SerializeField]
        public SVGAsset StatusECMProtectionIcon;

        [SerializeField]
        public SVGAsset StatusSensorGhostIcon;

        [SerializeField]
        public SVGAsset StatusECMSuppressedIcon;

        [SerializeField]
        public SVGAsset StealthPipIcon;

        [SerializeField]
        public UIColorRef ECMColorFriendly;

        [SerializeField]
        public UIColorRef ECMColorEnemy;

        [SerializeField]
        public UIColorRef ActiveProbeColor;

        /// <summary>
        /// Set only in Start from a sibling component, so it is null when read before Start runs,
        /// and also null if the GameObject has no CombatHUDWeaponSlotColors.
        /// </summary>
        public CombatHUDWeaponSlotColors WeaponSlotColors { get; private set; }

        /// <summary>
        /// Each read allocates a new array and goes through UIManager.Instance, so it only works
        /// once that instance exists; index 0 holds the undamaged color and index 1 the damaged
        /// one.
        /// </summary>
        public Color[] ArmorColors
        {
            get
            {
                return new Color[]
                {
                    UIManager.Instance.UIColorRefs.armorUndamaged,
                    UIManager.Instance.UIColorRefs.armorDamaged
                };
            }
        }

        /// <summary>
        /// Same layout as ArmorColors: index 0 undamaged, index 1 damaged, built fresh from
        /// UIManager.Instance.UIColorRefs on each read.
        /// </summary>
        public Color[] StructureColors
        {
            get
            {
                return new Color[]
                {
                    UIManager.Instance.UIColorRefs.structureUndamaged,
                    UIManager.Instance.UIColorRefs.structureDamaged
                };
            }
        }

        /// <summary>
        /// Unity calls Start once, before this component's first Update, so code that runs in
        /// another object's Awake sees WeaponSlotColors still null.
        /// </summary>
        void Start()
        {
            WeaponSlotColors = GetComponent<CombatHUDWeaponSlotColors>();
        }

        void Update()
        {

        }
    }
}
