/*
 * Shows one pilot as a slot in a roster list: name, portrait, injury, timeout, morale and death
 * markers, the four skill values, primary ability icons, veteran and ronin icons, and a hiring
 * cost in place of the abilities when cost display is on. One of three initializers chooses the
 * mode. Init makes the slot draggable under a drop target, InitNoDrag makes it clickable only, and
 * InitNoInteract locks it for display. Each stores the pilot and then calls Refresh, which
 * rebuilds every visual from that pilot. Clicks and drag events go to the stored click callback
 * and to the drop parent, and the drag handlers act only when AllowDrag is set and the pilot can
 * pilot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using SVGImporter;

namespace BattleTech.UI
{
    public class SGBarracksRosterSlot : MonoBehaviour, IMechLabDraggableItem, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IDragHandler
    {
        /// <summary>
        /// Receives grab, drag, drop, click and double-click calls. Set by Init and cleared by the
        /// other two initializers. The drag handlers reach it only while AllowDrag is true, and
        /// among the initializers only Init sets AllowDrag to true.
        /// </summary>
        private IMechLabDropTarget dropParent;

        [SerializeField]
        public CanvasGroup thisCanvasGroup;

        [SerializeField]
        private GameObject Representation;

        [SerializeField]
        private LocalizableText callsign;

        [SerializeField]
        private LocalizableText expertise;

        [SerializeField]
        private Image portrait;

        [SerializeField]
        private SVGImage injured;

        [SerializeField]
        private SVGImage timeOut;

        [SerializeField]
        private GameObject highSpirit;

        [SerializeField]
        private GameObject lowSpirit;

        [SerializeField]
        private GameObject incapacitatedObj;

        [SerializeField]
        private Image dead;

        [SerializeField]
        private GameObject UnavailableOverlay;

        /// <summary>
        /// Refresh loops over this list's count and uses the same index for emptyAbilityObjs and
        /// activeAbilityObjs, so those two lists need at least as many entries.
        /// </summary>
        [SerializeField]
        private List<SVGImage> abilities;

        [SerializeField]
        private List<GameObject> emptyAbilityObjs;

        [SerializeField]
        private List<GameObject> activeAbilityObjs;

        [SerializeField]
        private LocalizableText piloting;

        [SerializeField]
        private LocalizableText gunnery;

        [SerializeField]
        private LocalizableText guts;

        [SerializeField]
        private LocalizableText tactics;

        [SerializeField]
        public HBSDOTweenToggle toggle;

        [SerializeField]
        private SVGImage highlight;

        [SerializeField]
        private GameObject LanceConfiguratorNotch;

        [SerializeField]
        private UIColorRefTracker pilotTypeBackground;

        [SerializeField]
        private SVGImage veteranIcon;

        [SerializeField]
        private SVGImage roninIcon;

        [SerializeField]
        private GameObject unavailableSlot;

        [SerializeField]
        private GameObject rosterSlotCostGO;

        [SerializeField]
        private LocalizableText rosterSlotCost;

        [SerializeField]
        private GameObject AbilitiesObject;

        [SerializeField]
        private GameObject ShowCostObject;

        [SerializeField]
        private LocalizableText costText;

        [SerializeField]
        private UIColorRefTracker costTextColor;

        [SerializeField]
        private GameObject cantBuyMRBOverlay;

        [SerializeField]
        private ZENVORIATooltip cantBuyToolTip;

        [Header("TooltipReferences")]
        [SerializeField]
        private ZENVORIATooltip ExpertiseTooltip;

        [SerializeField]
        private ZENVORIATooltip TypeTooltip;

        [SerializeField]
        private ZENVORIATooltip RoninTooltip;

        /// <summary>
        /// May be shorter than abilities or hold null entries; Refresh skips such slots and leaves
        /// their tooltip unset.
        /// </summary>
        [SerializeField]
        private List<ZENVORIATooltip> AbilityReferences;

        /// <summary>
        /// Assigned by InitNoDrag and InitNoInteract. Refresh shows the cost panel only when this
        /// is non-null and showCost is true.
        /// </summary>
        private SimGameState simState;

        private Pilot pilot;

        private bool showCost;

        private UnityAction<SGBarracksRosterSlot> clickCB;

        /// <summary>
        /// When true, Refresh hides the injured marker even if the pilot has injuries. It is set
        /// only through Init's isDead argument.
        /// </summary>
        private bool isDeadAAR;

        /// <summary>
        /// Always reports Pilot; the setter discards its value.
        /// </summary>
        public MechLabDraggableItemType ItemType
        {
            get
            {
                return MechLabDraggableItemType.Pilot;
            }
            set
            {
            }
        }

        public bool AllowDrag { get; set; }

        public IMechLabDropTarget DropParent
        {
            get
            {
                return this.dropParent;
            }
            set
            {
                this.dropParent = value;
            }
        }

        /// <summary>
        /// Returns a field that starts as NOT_SET and is not assigned anywhere else in this class.
        /// </summary>
        public MechLabDropTargetType OriginalDropParentType
        {
            get
            {
                return this.originalDropParentType;
            }
        }

        public bool HandledDrop { get; set; }

        /// <summary>
        /// This and the next members of the draggable-item interface give null or
        /// ChassisLocations.None for a pilot slot.
        /// </summary>
        public ChassisDef ChassisDef
        {
            get
            {
                return null;
            }
        }

        public MechDef MechDef
        {
            get
            {
                return null;
            }
        }

        public MechComponentRef ComponentRef
        {
            get
            {
                return null;
            }
        }

        public ChassisLocations MountedLocation
        {
            get
            {
                return ChassisLocations.None;
            }
            set
            {
            }
        }

        public GameObject GameObject
        {
            get
            {
                return base.gameObject;
            }
        }

        public CanvasGroup CanvasGroup
        {
            get
            {
                return this.thisCanvasGroup;
            }
        }

        public Pilot Pilot
        {
            get
            {
                return this.pilot;
            }
        }

        /// <summary>
        /// Draggable mode. Hides the unavailable marker and the cost object when they are assigned,
        /// and turns cost display off. It also stores isDead for Refresh. The toggle starts
        /// Selected or Enabled according to setSelected.
        /// </summary>
        public void Init(Pilot p, IMechLabDropTarget dropParent, UnityAction<SGBarracksRosterSlot> onClick, bool setSelected = false, bool isDead = false)
        {
            this.dropParent = dropParent;
            if (this.unavailableSlot != null)
            {
                this.unavailableSlot.SetActive(false);
            }
            if (this.rosterSlotCostGO != null)
            {
                this.rosterSlotCostGO.SetActive(false);
            }
            this.showCost = false;
            this.isDeadAAR = isDead;
            this.pilot = p;
            this.clickCB = onClick;
            this.toggle.SetState(setSelected ? ButtonState.Selected : ButtonState.Enabled, true);
            this.SetDraggable(true);
            this.Refresh();
        }

        /// <summary>
        /// Clickable but not draggable. The drop parent is cleared, so clicks reach only onClick. A
        /// false canHighlight locks the toggle; otherwise the toggle's lock is left as it was. The
        /// toggle always starts Enabled.
        /// </summary>
        public void InitNoDrag(Pilot p, SimGameState theSim, UnityAction<SGBarracksRosterSlot> onClick, bool showTheCost = false, bool setSelected = false, bool canHighlight = true)
        {
            if (!canHighlight)
            {
                this.toggle.SetLocked(true);
            }
            this.dropParent = null;
            this.simState = theSim;
            this.pilot = p;
            this.clickCB = onClick;
            this.toggle.SetState(ButtonState.Enabled, false);
            this.showCost = showTheCost;
            this.SetDraggable(false);
            this.Refresh();
        }

        /// <summary>
        /// Display-only mode. The toggle is locked and the click callback is cleared, so
        /// OnButtonClicked does nothing unless a drop parent is set later. A cost can still be
        /// shown when a sim state is given.
        /// </summary>
        public void InitNoInteract(Pilot p, SimGameState theSim, bool showTheCost = false, bool setSelected = false)
        {
            this.dropParent = null;
            this.toggle.SetLocked(true);
            this.simState = theSim;
            this.pilot = p;
            this.clickCB = null;
            this.toggle.SetState(ButtonState.Enabled, false);
            this.showCost = showTheCost;
            this.SetDraggable(false);
            this.Refresh();
        }

        /// <summary>
        /// Swaps the pilot and keeps the current mode, callbacks and drop parent.
        /// </summary>
        public void SetNewPilot(Pilot p)
        {
            this.pilot = p;
            this.Refresh();
        }

        public void ShowLCNotch(bool shouldShow)
        {
            this.LanceConfiguratorNotch.SetActive(shouldShow);
        }

        /// <summary>
        /// Selecting also locks the toggle, so a selected slot keeps its state until
        /// SetSelected(false) unlocks it.
        /// </summary>
        public void SetSelected(bool selected)
        {
            this.SetButtonState(selected ? ButtonState.Selected : ButtonState.Enabled, selected);
        }

        /// <summary>
        /// Changes only the unavailableSlot marker. Unlike SetAvailable, it does not touch
        /// interactivity, and it needs unavailableSlot to be assigned.
        /// </summary>
        public void SetUnavailable(bool unavailable)
        {
            this.unavailableSlot.SetActive(unavailable);
        }

        public void SetButtonState(ButtonState state, bool isLocked)
        {
            this.toggle.SetState(state, true);
            this.toggle.SetLocked(isLocked);
        }

        /// <summary>
        /// With no pilot, it returns at once and the slot keeps whatever it showed before.
        /// </summary>
        public void Refresh()
        {
            if (this.pilot == null)
            {
                return;
            }
            // The cost panel replaces the abilities panel only when both showCost and simState are
            // set. In that case the cost color and the hire overlay are refreshed too.
            if (this.showCost && this.simState != null)
            {
                this.AbilitiesObject.SetActive(false);
                this.ShowCostObject.SetActive(true);
                this.RefreshCostColorAndAvailability();
            }
            else
            {
                this.ShowCostObject.SetActive(false);
                this.AbilitiesObject.SetActive(true);
            }
            this.callsign.SetAutoLocalize(false);
            // The name falls back in order: callsign, then the first and last name formatted with
            // a space, then the fixed text "MechWarrior". The second branch is taken when at least
            // one name part is non-empty.
            if(!String.IsNullOrEmpty(this.pilot.Callsign))
            {
                this.callsign.SetText(this.pilot.Callsign, new object[0]);
            }
            else if(!String.IsNullOrEmpty(this.pilot.FirstName) || !String.IsNullOrEmpty(this.pilot.LastName))
            {
                this.callsign.SetText("{0} {1}", new object[]
                {
                    this.pilot.FirstName,
                    this.pilot.LastName
                });
            }
            else
            {
                this.callsign.SetText("MechWarrior", new object[0]);
            }
            this.portrait.sprite = this.pilot.GetPortraitSpriteThumb();
            // Injured and timed out never hold together, because a timeout counts only at zero
            // injuries. With Injuries 2 and TimeoutRemaining 3 only the injured icon shows. With
            // Injuries 0 and TimeoutRemaining 3 only the timeout icon shows. The incapacitated
            // object shows in either case.
            bool isInjured = !this.isDeadAAR && this.pilot.Injuries > 0;
            this.injured.gameObject.SetActive(isInjured);
            bool isTimedOut = this.pilot.Injuries < 1 && this.pilot.pilotDef.TimeoutRemaining > 0;
            if (this.timeOut != null)
            {
                this.timeOut.gameObject.SetActive(isTimedOut);
            }
            if (this.incapacitatedObj != null)
            {
                this.incapacitatedObj.SetActive(isInjured || isTimedOut);
            }
            // Both morale icons are cleared first, then at most one is shown. High morale wins
            // over low. Neither shows while the pilot is injured or timed out, or when the pilot
            // has no tag set.
            this.highSpirit.SetActive(false);
            this.lowSpirit.SetActive(false);
            if (!isInjured && !isTimedOut && this.pilot.pilotDef.PilotTags != null)
            {
                if (this.pilot.pilotDef.PilotTags.Contains("pilot_morale_high"))
                {
                    this.highSpirit.SetActive(true);
                }
                else if (this.pilot.pilotDef.PilotTags.Contains("pilot_morale_low"))
                {
                    this.lowSpirit.SetActive(true);
                }
            }
            // Driven only by DeathDate, independently of isDeadAAR.
            this.dead.gameObject.SetActive(this.pilot.DeathDate > 0);
            this.piloting.SetText(this.pilot.Piloting.ToString(), new object[0]);
            this.gunnery.SetText(this.pilot.Gunnery.ToString(), new object[0]);
            this.guts.SetText(this.pilot.Guts.ToString(), new object[0]);
            this.tactics.SetText(this.pilot.Tactics.ToString(), new object[0]);
            // With three ability slots and two primary abilities, slots 0 and 1 get icons and
            // tooltips, and slot 2 shows its empty object. An unused slot's icon keeps its old
            // graphic, but its active object is hidden.
            List<AbilityDef> primaryPilotAbilities = SimGameState.GetPrimaryPilotAbilities(this.pilot.pilotDef);
            for (int i = 0; i < this.abilities.Count; i++)
            {
                bool hasAbility = i < primaryPilotAbilities.Count;
                if (hasAbility)
                {
                    this.abilities[i].vectorGraphics = primaryPilotAbilities[i].AbilityIcon;
                    if(i < this.AbilityReferences.Count && this.AbilityReferences[i] != null)
                    {
                        this.AbilityReferences[i].SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(primaryPilotAbilities[i].Description));
                    }
                }
                this.emptyAbilityObjs[i].SetActive(!hasAbility);
                this.activeAbilityObjs[i].SetActive(hasAbility);
            }
            SVGAsset veteranIconAsset = null;
            SVGAsset roninIconAsset = null;
            // Icons, rank, expertise and type color come from the game's current simulation, not
            // from simState. Without a simulation, the expertise text is emptied, the background
            // is cleared, and the veteran and ronin icons are hidden.
            if (UnityGameInstance.BattleTechGame.Simulation != null)
            {
                SimGameState sim = UnityGameInstance.BattleTechGame.Simulation;
                veteranIconAsset = sim.GetPilotVeteranIcon(this.pilot);
                if (this.TypeTooltip != null)
                {
                    // The rank is shifted down by one to build the key, so a rank of 3 looks up
                    // "RankMechWarrior2". When the key is absent, the tooltip keeps its earlier
                    // data.
                    int pilotRank = sim.GetPilotRank(this.pilot) - 1;
                    string rankKey = string.Format("RankMechWarrior{0}", pilotRank);
                    if (((ZENVORIA.Data.IDataItemStore<string>)UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs).Exists(rankKey))
                    {
                        BaseDescriptionDef rankDescription = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(rankKey);
                        this.TypeTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(rankDescription));
                    }
                }
                roninIconAsset = sim.GetPilotRoninIcon(this.pilot);
                sim.SetupRoninTooltip(this.RoninTooltip, this.pilot);
                string pilotFullExpertise = sim.GetPilotFullExpertise(this.pilot);
                this.expertise.SetText(pilotFullExpertise, new object[0]);
                this.pilotTypeBackground.SetUIColor(sim.GetPilotTypeColor(this.pilot));
                if(this.ExpertiseTooltip != null)
                {
                    // The key is the prefix plus the expertise text, so an expertise of "X" gives
                    // "TypeMechWarriorX". A missing key is logged, and the tooltip keeps its
                    // earlier data.
                    string expertiseKey = string.Format("TypeMechWarrior{0}", pilotFullExpertise);
                    if (!string.IsNullOrEmpty(expertiseKey) && ((ZENVORIA.Data.IDataItemStore<string>)UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs).Exists(expertiseKey))
                    {
                        BaseDescriptionDef expertiseDescription = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(expertiseKey);
                        this.ExpertiseTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(expertiseDescription));
                    }
                    else
                    {
                        Debug.Log(string.Format("Could not find {0} in DataManager", expertiseKey));
                    }
                }
            }
            else
            {
                this.expertise.SetText("", new object[0]);
                this.pilotTypeBackground.SetUIColor(UIColor.Clear);
            }
            // Each icon is shown only when an asset was found for it.
            this.veteranIcon.gameObject.SetActive(veteranIconAsset != null);
            this.veteranIcon.vectorGraphics = veteranIconAsset;
            this.roninIcon.gameObject.SetActive(roninIconAsset != null);
            this.roninIcon.vectorGraphics = roninIconAsset;
            // Every Refresh ends by making the slot available and interactable. Any earlier
            // SetAvailable(false) or SetInteractable(false) is undone, so callers must apply those
            // after Refresh.
            this.SetAvailable(true);
        }

        /// <summary>
        /// Needs simState and pilot to be set; Refresh calls it only in that case. The hiring cost
        /// is adjusted by the current system's reputation modifier. The text is white when the cost
        /// is within funds and red otherwise: a cost of 250000 against funds of 200000 is red, and
        /// equal values are white.
        /// </summary>
        public void RefreshCostColorAndAvailability()
        {
            int purchaseCostAfterReputationModifier = this.simState.CurSystem.GetPurchaseCostAfterReputationModifier(this.simState.GetMechWarriorHiringCost(this.pilot.pilotDef));
            this.costText.SetText(SimGameState.GetCBillString(purchaseCostAfterReputationModifier), new object[0]);
            if (purchaseCostAfterReputationModifier <= this.simState.Funds)
            {
                this.costTextColor.SetUIColor(UIColor.White);
            }
            else
            {
                this.costTextColor.SetUIColor(UIColor.Red);
            }
            // If either check fails, the overlay is shown and its tooltip names the cause. A low
            // rating alone gives the MRB text, low morale alone gives the morale text, and both
            // failing gives the combined text. The overlay does not change interactivity by
            // itself.
            bool canHireByRating = this.simState.CanMechWarriorBeHiredAccordingToMRBRating(this.pilot);
            bool canHireByMorale = this.simState.CanMechWarriorBeHiredAccordingToMorale(this.pilot);
            if (!canHireByRating || !canHireByMorale)
            {
                ZENVORIATooltipStateData tooltipData = new ZENVORIATooltipStateData();
                if (!canHireByRating && canHireByMorale)
                {
                    tooltipData.SetContextString("DM.BaseDescriptionDefs[ConceptMechWarriorMRBPTooLow]");
                }
                else if (canHireByRating && !canHireByMorale)
                {
                    tooltipData.SetContextString("DM.BaseDescriptionDefs[ConceptMechWarriorMoraleTooLow]");
                }
                else
                {
                    tooltipData.SetContextString("DM.BaseDescriptionDefs[ConceptMechWarriorMRBAndMoraleTooLow]");
                }
                this.cantBuyMRBOverlay.SetActive(true);
                this.cantBuyToolTip.SetDefaultStateData(tooltipData);
            }
            else
            {
                this.cantBuyMRBOverlay.SetActive(false);
            }
        }

        public void SetAvailable(bool isAvailable)
        {
            this.UnavailableOverlay.SetActive(!isAvailable);
            this.SetInteractable(isAvailable);
        }

        /// <summary>
        /// Disables both interaction and raycast blocking, so a non-interactable slot lets pointer
        /// events pass through to whatever lies beneath.
        /// </summary>
        public void SetInteractable(bool isInteractable)
        {
            this.thisCanvasGroup.interactable = isInteractable;
            this.thisCanvasGroup.blocksRaycasts = isInteractable;
        }

        public void AddToRadioSet(ZENVORIARadioSet radioParent)
        {
            this.toggle.SetParent(radioParent);
        }

        /// <summary>
        /// Clears the toggle's parent whatever set is passed in.
        /// </summary>
        public void RemoveFromRadioSet(ZENVORIARadioSet radioParent)
        {
            this.toggle.SetParent(null);
        }

        /// <summary>
        /// Does nothing for a pilot slot.
        /// </summary>
        public void RepairComponent(bool validate)
        {
        }

        /// <summary>
        /// Delegates to the drop parent, so it needs the slot to have been set up with Init.
        /// </summary>
        public bool RemoveFromParent(bool validate = true)
        {
            return this.dropParent.OnRemoveItem(this, validate);
        }

        public void SetDraggable(bool isDraggable)
        {
            this.AllowDrag = isDraggable;
        }

        /// <summary>
        /// The click callback runs first, then the drop parent is notified. Each step is skipped
        /// when its target is null.
        /// </summary>
        public void OnButtonClicked()
        {
            if (this.clickCB != null)
            {
                this.clickCB(this);
            }
            if (this.DropParent != null)
            {
                this.DropParent.OnButtonClicked(this);
            }
        }

        /// <summary>
        /// Forwarded only for pilots who can pilot and only when a drop parent is set.
        /// </summary>
        public void OnButtonDoubleClicked()
        {
            if (this.pilot.CanPilot)
            {
                if(this.DropParent != null)
                {
                    this.DropParent.OnButtonDoubleClicked(this);
                }
            }
        }

        /// <summary>
        /// Raycast blocking is turned off so that targets under the dragged slot can receive the
        /// drop. HandledDrop is reset so that OnEndDrag can tell whether a target accepted it.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            if (!this.pilot.CanPilot)
            {
                return;
            }
            this.thisCanvasGroup.blocksRaycasts = false;
            this.HandledDrop = false;
            this.DropParent.OnItemGrab(this, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            if (!this.pilot.CanPilot)
            {
                return;
            }
            this.DropParent.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            if (!this.pilot.CanPilot)
            {
                return;
            }
            // Raycasts are restored only for an interactable slot, so a slot disabled during the
            // drag stays click-through.
            if (this.thisCanvasGroup.interactable)
            {
                this.thisCanvasGroup.blocksRaycasts = true;
            }
            // When no target handled the drop, the drop parent receives it with NOT_SET as the
            // target type.
            if (!this.HandledDrop)
            {
                this.DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
            }
            // A slot that ended the drag inactive in the hierarchy is handed back to the object
            // pool under the roster slot prefab name.
            if (!this.GameObject.activeInHierarchy)
            {
                UnityGameInstance.BattleTechGame.DataManager.PoolGameObject("uixPrfPanl_SIM_mechWarriorSlot-Element", base.gameObject);
            }
        }
        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;
    }
}
