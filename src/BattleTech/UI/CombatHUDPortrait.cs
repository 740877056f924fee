/*
 * Drives one combat HUD portrait card for a single actor's pilot: name, portrait, initiative flag,
 * health pips, mech and pilot icon colors, morale and inspired indicators, and a pilot status
 * window. Init must run first. It stores the combat state and HUD, caches child components and
 * subscribes twelve message-center handlers, and OnCombatGameDestroyed removes the same twelve.
 * Assigning DisplayedActor rebuilds the card for the new pilot with ResetDisplayedActor and then
 * applies the per-state look with RefreshDisplayedActor. The handlers call RefreshDisplayedActor
 * again when damage, abilities, phases, morale or buff floaties arrive. Pointer input publishes
 * hover messages, and the hovered and selected looks change only in the message handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using Localize;
using SVGImporter;


namespace BattleTech.UI
{
    /// <summary>
    /// Implements the event system's pointer enter, exit and click interfaces so UI input on the
    /// card reaches the handlers below, and IUIRefreshable so RefreshUIColors can rerun the full
    /// refresh.
    /// </summary>
    public class CombatHUDPortrait : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerClickHandler, IUIRefreshable
    {
        /// <summary>
        /// ResetDisplayedActor and the ejected branch of RefreshDisplayedActor activate one of
        /// these two holders and deactivate the other. Each toggle checks activeSelf first, so
        /// repeated refreshes don't issue redundant SetActive calls.
        /// </summary>
        public GameObject EmptyHolder;
        public GameObject FilledHolder;

        public UnityEngine.UI.Image Portrait;
        public SVGImage Background;
        public SVGImage Frame;
        /// <summary>
        /// SelectedOutline is colored in SelectThisActor and cleared in DeselectThisActor.
        /// availableOutline is shown only by IndicateCurrentPhase and hidden by the past and future
        /// indicators.
        /// </summary>
        public SVGImage SelectedOutline;
        public SVGImage availableOutline;
        /// <summary>
        /// Driven through SetState: Enabled by ShowChevronIfAvailable, Unavailable by HideChevron.
        /// </summary>
        public HBSDOTweenButton reserveChevron;

        /// <summary>
        /// Holds the initiative number text. RefreshDisplayedActor hides it once the actor is dead;
        /// the null check allows a prefab without a flag.
        /// </summary>
        public GameObject NumberFlag;
        public SVGImage NumberFlagFill;
        public SVGImage NumberFlagOutline;
        public LocalizableText NumberFlagText;
        public LocalizableText NotActiveText;
        public UnityEngine.UI.Image DeadPilotImage;
        public SVGImage PilotIcon;
        public SVGImage MechIcon;
        /// <summary>
        /// Both tween buttons are switched between Enabled and Unavailable with SetState rather
        /// than toggled active.
        /// </summary>
        public HBSDOTweenButton InspiredTweens;
        public HBSDOTweenButton MoraleAbilityActiveTweens;
        /// <summary>
        /// Init reparents this holder to the card's parent, and Update shows or hides it each frame
        /// while useInspireButton and the other conditions hold.
        /// </summary>
        public GameObject inspireButtonHolder;
        private bool useInspireButton;
        private CombatHUDInspireButton inspireButton;
        
        public LocalizableText PilotName;
        /// <summary>
        /// Found among this card's children, including inactive ones, in Init; ResetDisplayedActor
        /// and UpdatePilotHealth feed it pip counts.
        /// </summary>
        private CombatHUDLifeBarPips healthDisplay;
        
        public GameObject HighMoraleObject;
        /// <summary>
        /// These two vector assets are copied from the first SVGImage under each morale object in
        /// Init and handed to the status window per pilot. Each stays null if its object has no
        /// SVGImage child.
        /// </summary>
        private SVGAsset highMoraleAsset;
        public GameObject LowMoraleObject;
        private SVGAsset lowMoraleAsset;

        /// <summary>
        /// Set only in Init, so handlers that read Combat or HUD must not run before Init.
        /// </summary>
        private CombatGameState Combat
        {
            get;
            set;
        }

        private CombatHUD HUD
        {
            get;
            set;
        }

        private AbstractActor displayedActor;
        /// <summary>
        /// The setter resets and then refreshes, and the order matters. ResetDisplayedActor records
        /// maxHealth and initializes the status window for the pilot, and the refresh path relies
        /// on both. Assigning null shows the empty holder, and the refresh then does nothing.
        /// </summary>
        public AbstractActor DisplayedActor
        {
            get
            {
                return this.displayedActor;
            }
            set
            {
                this.displayedActor = value;
                this.ResetDisplayedActor();
                this.RefreshDisplayedActor();
            }
        }

        /// <summary>
        /// Changed only by SelectThisActor and DeselectThisActor. UpdateColorsForPhase treats a
        /// selected card like the current phase and gives it the selected background.
        /// </summary>
        public bool IsSelected
        {
            get;
            private set;
        }

        /// <summary>
        /// Set and cleared by the hover message handlers; UpdateColorsForPhase uses it for the
        /// highlighted background when the card isn't selected.
        /// </summary>
        private bool IsHovered
        {
            get;
            set;
        }

        /// <summary>
        /// Pilot TotalHealth recorded at reset. If a later refresh finds TotalHealth above it, for
        /// example 4 against 3, the pips are rebuilt with ShowNewSummary instead of updated in
        /// place.
        /// </summary>
        private int maxHealth;
        
        private HBSDOTweenToggle tweenToggle;
        /// <summary>
        /// A tween animation with "show" and "hide" ids. ioShown records which one was last
        /// started, so each is restarted only when the state actually changes.
        /// </summary>
        public DOTweenAnimation initiativeOverlay;
        private LocalizableText ioText;
        private bool ioShown = false;

        /// <summary>
        /// False before Init has found the status window, so callers can query it at any time.
        /// </summary>
        public bool IsStatusWindowExpanded => MWStatusWindow != null && MWStatusWindow.IsExpanded;

        public GameObject MWStatusHolder;
        
        private CombatHUDMWStatus MWStatusWindow = null;

        /// <summary>
        /// Must run before DisplayedActor is assigned, because ResetDisplayedActor uses the status
        /// window and health display cached here.
        /// </summary>
        public void Init(CombatGameState Combat, CombatHUD HUD, LayoutElement PortraitHolder, HBSDOTweenToggle tweenToggle)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            this.tweenToggle = tweenToggle;

            // Setup MW Status Table
            this.MWStatusWindow = this.MWStatusHolder.GetComponentInChildren<CombatHUDMWStatus>(true);
            this.MWStatusWindow.Init(HUD);

            // OnActorInfoChanged is registered for five message types and refreshes without
            // checking which actor the message concerns. The other handlers filter by this actor's
            // GUID.
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorSelectedMessage,
                new ReceiveMessageCenterMessage(this.OnActorSelected));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorDeselectedMessage,
                new ReceiveMessageCenterMessage(this.OnActorDeselected));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTakeDamage,
                new ReceiveMessageCenterMessage(this.OnTakeDamage));
            this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityActivated,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAbilityDeactivated,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnPhaseBegin,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorHoveredMessage,
                new ReceiveMessageCenterMessage(this.OnActorHovered));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorUnHoveredMessage,
                new ReceiveMessageCenterMessage(this.OnActorUnHovered));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnPilotTakeDamage,
                new ReceiveMessageCenterMessage(this.OnPilotDamaged));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.FloatieMessage,
                new ReceiveMessageCenterMessage(this.OnFloatie));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnMoraleChanged,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));

            // Inspire button
            this.inspireButton = this.inspireButtonHolder.GetComponentInChildren<CombatHUDInspireButton>(true);
            this.inspireButton.InitInspireButton(Combat, HUD, "InspireButton", this);
            // Passing false keeps the holder's local transform values under the new parent. After
            // this the holder is no longer under the card, so the colorizing pass below does not
            // reach it.
            this.inspireButtonHolder.transform.SetParent(this.transform.parent, false);

            // Setup health display
            this.healthDisplay = this.GetComponentInChildren<CombatHUDLifeBarPips>(true);
            this.healthDisplay.Init(HUD);

            // Low and high morale assets are captured separately; the variable is reused for the
            // second lookup.
            SVGImage moraleVector = LowMoraleObject.GetComponentInChildren<SVGImage>(true);
            if (moraleVector != null)
            {
                lowMoraleAsset = moraleVector.vectorGraphics;
            }

            moraleVector = HighMoraleObject.GetComponentInChildren<SVGImage>(true);
            if (moraleVector != null)
            {
                highMoraleAsset = moraleVector.vectorGraphics;
            }

            useInspireButton = false;
            // Contracts that use fury tint every colorized element red, and all others tint them
            // blue. The search includes inactive children, so hidden parts are tinted too.
            UnityEngine.Color color = Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury
                ? ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.red
                : ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.blue;
            CombatHUDColorizedElementHolder[] colorHolders =
                GetComponentsInChildren<CombatHUDColorizedElementHolder>(true);
            foreach (CombatHUDColorizedElementHolder holder in colorHolders)
            {
                holder.Colorize(color);
            }

            // Starting the overlay on its "hide" tween matches ioShown's initial false, so the
            // first ShowInitiativeOverlay call actually plays "show".
            ioText = initiativeOverlay.GetComponentInChildren<LocalizableText>(true);
            initiativeOverlay.DORestartById("hide");
        }

        /// <summary>
        /// Removes the same twelve subscriptions Init added, with the same message types and
        /// handler methods. Call it when the combat state goes away so no messages reach a
        /// destroyed card.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorSelectedMessage,
                new ReceiveMessageCenterMessage(this.OnActorSelected));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorDeselectedMessage,
                new ReceiveMessageCenterMessage(this.OnActorDeselected));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTakeDamage,
                new ReceiveMessageCenterMessage(this.OnTakeDamage));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityActivated,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAbilityDeactivated,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnPhaseBegin,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorHoveredMessage,
                new ReceiveMessageCenterMessage(this.OnActorHovered));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorUnHoveredMessage,
                new ReceiveMessageCenterMessage(this.OnActorUnHovered));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnPilotTakeDamage,
                new ReceiveMessageCenterMessage(this.OnPilotDamaged));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.FloatieMessage,
                new ReceiveMessageCenterMessage(this.OnFloatie));
            this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnMoraleChanged,
                new ReceiveMessageCenterMessage(this.OnActorInfoChanged));
        }

        /// <summary>
        /// Runs every frame and does nothing until Init has set HUD.
        /// </summary>
        void Update()
        {
            if (this.HUD == null) return;

            SelectionState activeState = this.HUD.SelectionHandler.ActiveState;

            // The inspire button shows only when all of these hold: the flag is set, an actor with
            // a pilot is shown, its team can inspire and is active, the pilot can be inspired, no
            // orders are pending in the active selection state, and the attack mode selector is
            // hidden. Otherwise it is hidden.
            if (this.useInspireButton && this.displayedActor != null && 
                this.displayedActor.team.CanInspire && 
                this.displayedActor.GetPilot() != null &&
                this.displayedActor.GetPilot().CanBeInspired &&
                this.DisplayedActor.team.IsActive &&
                (activeState == null || activeState.Orders == null) &&
                !this.HUD.AttackModeSelector.Visible)
            {
                if (!this.inspireButtonHolder.activeSelf)
                {
                    this.inspireButtonHolder.SetActive(true);
                }
            }
            else
            {
                if (this.inspireButtonHolder.activeSelf)
                {
                    this.inspireButtonHolder.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the card for whatever actor was just assigned, and always turns the morale
        /// background off first. A null actor and an actor without a pilot both lead to the
        /// empty-holder branch.
        /// </summary>
        private void ResetDisplayedActor()
        {
            Pilot pilot = null;
            this.ShowMoraleBG(false);
            if (this.DisplayedActor != null)
            {
                pilot = this.DisplayedActor.GetPilot();
            }

            if (pilot == null)
            {
                // Auto-localize is on for the fixed placeholder text and off in the other branch,
                // where the text is the pilot's own name.
                this.PilotName.SetAutoLocalize(true);
                this.PilotName.SetText("NO PILOT INFO");
                if (this.FilledHolder.gameObject.activeSelf)
                {
                    this.FilledHolder.gameObject.SetActive(false);
                }

                if (!this.EmptyHolder.gameObject.activeSelf)
                {
                    this.EmptyHolder.gameObject.SetActive(true);
                }
            }
            else
            {
                this.PilotName.SetAutoLocalize(false);
                if (this.EmptyHolder.gameObject.activeSelf)
                {
                    this.EmptyHolder.gameObject.SetActive(false);
                }

                if (!this.FilledHolder.gameObject.activeSelf)
                {
                    this.FilledHolder.gameObject.SetActive(true);
                }

                this.PilotName.SetText(pilot.Description.Name);
                Sprite portraitSprite = pilot.GetPortraitSprite();
                // The sprite is replaced only when the pilot has one, so a null sprite leaves the
                // previous portrait in place.
                if (portraitSprite != null)
                {
                    this.Portrait.sprite = portraitSprite;
                }

                this.maxHealth = pilot.TotalHealth;
                this.MWStatusWindow.InitForPilot(this.displayedActor, pilot, this.highMoraleAsset, this.lowMoraleAsset);
                // The current pip count is Health minus Injuries. For example, Health 3 with 1
                // injury shows 2 of 3 pips, with the injured flag set because Injuries is above
                // zero.
                this.healthDisplay.ShowNewSummary(pilot.Health - pilot.Injuries, pilot.TotalHealth,
                    pilot.TotalHealth, pilot.Injuries > 0);
            }

        }

        /// <summary>
        /// Updates the initiative text and phase colors, then the pilot-dependent parts. Called by
        /// the setter, the message handlers, select and deselect, and RefreshUIColors.
        /// </summary>
        public void RefreshDisplayedActor()
        {
            // Null check
            if (this.displayedActor != null)
            {
                // Effect number display
                this.NumberFlagText.SetText(this.displayedActor.InitiativeAsString);

                // Effect color
                this.UpdateColorsForPhase();

                // Set pilot icon updates
                Pilot pilot = this.DisplayedActor.GetPilot();
                // Everything below needs a pilot. An actor without one keeps only the initiative
                // text and phase colors from above.
                if (pilot != null)
                {
                    // Handle object state
                    if (this.displayedActor.WasEjected)
                    {
                        // An ejected actor's card switches to the empty holder like a pilotless
                        // one. The status window and icon updates below still run on the hidden
                        // filled holder.
                        this.PilotName.SetAutoLocalize(true);
                        this.PilotName.SetText("NO PILOT INFO");
                        if (this.FilledHolder.gameObject.activeSelf)
                        {
                            this.FilledHolder.gameObject.SetActive(false);
                        }

                        if (!this.EmptyHolder.gameObject.activeSelf)
                        {
                            this.EmptyHolder.gameObject.SetActive(true);
                        }
                    }
                    else if (this.displayedActor.IsDead)
                    {
                        // A dead actor shows the dead-pilot image and loses its number flag. A
                        // living, non-ejected actor has the image hidden.
                        if (!this.DeadPilotImage.gameObject.activeSelf)
                        {
                            this.DeadPilotImage.gameObject.SetActive(true);
                        }

                        if (this.NumberFlag != null && this.NumberFlag.activeSelf)
                        {
                            this.NumberFlag.SetActive(false);
                        }
                    }
                    else if (this.DeadPilotImage.gameObject.activeSelf)
                    {
                        this.DeadPilotImage.gameObject.SetActive(false);
                    }

                    // Pilot Status
                    this.MWStatusWindow.RefreshPilot(pilot);
                    
                    // Mech && pilot icons
                    this.UpdateMechIcon(pilot);
                    // The icon, health, inspired and morale updates only read the pilot and actor,
                    // so their order is free. UpdateMechIcon also returns early when no actor is
                    // shown.
                    this.UpdatePilotIcon(pilot);
                    this.UpdatePilotHealth(pilot);
                    this.UpdateInspiredIcon(pilot);
                    this.UpdateHighLowMorale(pilot);
                }
            }
        }

        private void UpdateHighLowMorale(Pilot pilot)
        {
            // Each morale object follows its own pilot flag, with no check between the two.
            this.LowMoraleObject.SetActive(pilot.HasLowMorale);
            this.HighMoraleObject.SetActive(pilot.HasHighMorale);
        }

        /// <summary>
        /// Collapses this card's status window unless it is the one passed in, which lets a caller
        /// walk every portrait and leave a single window expanded.
        /// </summary>
        public void ClearMWStatus(CombatHUDMWStatus ignore)
        {
            if (this.MWStatusWindow != ignore)
            {
                this.MWStatusWindow.ForceUnexpand();
            }
        }

        /// <summary>
        /// Colors the mech icon by damage. A dead actor whose pilot is not incapacitated gets the
        /// armor-damaged color and stops there. A dead actor with an incapacitated pilot falls
        /// through to the structure or armor coloring.
        /// </summary>
        private void UpdateMechIcon(Pilot pilot)
        {
            if (this.displayedActor == null) return;

            if (this.displayedActor.IsDead && !pilot.IsIncapacitated)
            {
                this.MechIcon.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.armorDamaged;
                return;
            }

            if (this.displayedActor.IsAnyStructureExposed)
            {
                // The lerp position is 1 minus the remaining fraction, so an undamaged mech sits
                // at the start of the color array. For example, 30 of 120 structure gives a ratio
                // of 0.25 and a position of 0.75. The stair-step settings are passed along with
                // the array.
                float structureRatio = (float)this.displayedActor.SummaryStructureCurrent /
                               (float)this.displayedActor.SummaryStructureMax;
                UnityEngine.Color structureColor = UIHelpers.getLerpedColorFromArray(
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureColors, 1f - structureRatio,
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureUseStairSteps,
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.StructureNumStairSteps);
                this.MechIcon.color = structureColor;
            }
            else
            {
                // Used when no structure is exposed: the same scheme, driven by armor and the
                // armor colors.
                float armorRatio = (float)this.displayedActor.SummaryArmorCurrent /
                               (float)this.displayedActor.SummaryArmorMax;
                UnityEngine.Color armorColor = UIHelpers.getLerpedColorFromArray(
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorColors, 1f - armorRatio,
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorUseStairSteps,
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ArmorNumStairSteps);
                this.MechIcon.color = armorColor;
            }
        }

        private void UpdatePilotIcon(Pilot pilot)
        {
            // Uses the shared static rule so other callers get the same injury color as this icon.
            this.PilotIcon.color = CombatHUDPortrait.GetPilotInjuryColor(pilot, this.HUD);
        }

        private void UpdatePilotHealth(Pilot pilot)
        {
            // A strict greater-than against maxHealth. Equal or lower totals update the existing
            // pips, while a larger total rebuilds them to the new maximum.
            if (pilot.TotalHealth > this.maxHealth)
            {
                this.healthDisplay.ShowNewSummary(pilot.Health - pilot.Injuries, pilot.TotalHealth,
                    pilot.TotalHealth, pilot.Injuries > 0);
            }
            else
            {
                this.healthDisplay.UpdateSummary(pilot.Health - pilot.Injuries, pilot.TotalHealth,
                    pilot.Injuries > 0);
            }
        }

        /// <summary>
        /// Checks in order: incapacitated wins over injured, and injured wins over healthy. An
        /// incapacitated pilot with injuries therefore shows the dead color.
        /// </summary>
        public static UnityEngine.Color GetPilotInjuryColor(Pilot pilot, CombatHUD HUD)
        {
            if (pilot.IsIncapacitated)
            {
                return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PilotDead.color;
            }

            if (pilot.Injuries > 0)
            {
                return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PilotWounded.color;
            }

            return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PilotHealthy.color;
        }

        private void UpdateInspiredIcon(Pilot pilot)
        {
            // The morale background follows the inspired state only in fury contracts. In other
            // contracts it stays as ResetDisplayedActor left it unless ShowMoraleBG is called from
            // elsewhere.
            bool usesFury = this.Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury;
            // An incapacitated pilot never shows as inspired, even with an inspired effect still
            // on it.
            if (pilot.HasAnyInspiredEffect && !pilot.IsIncapacitated)
            {
                this.InspiredTweens.SetState(ButtonState.Enabled, true);
                if (usesFury) this.ShowMoraleBG(true);
            }
            else
            {
                this.InspiredTweens.SetState(ButtonState.Unavailable, true);
                if (usesFury) this.ShowMoraleBG(false);
            }
        }

        /// <summary>
        /// Public so other code can switch the morale-ability background directly; here only
        /// ResetDisplayedActor and UpdateInspiredIcon call it.
        /// </summary>
        public void ShowMoraleBG(bool show)
        {
            if (show)
            {
                this.MoraleAbilityActiveTweens.SetState(ButtonState.Enabled, true);
            }
            else
            {
                this.MoraleAbilityActiveTweens.SetState(ButtonState.Unavailable, true);
            }
        }

        /// <summary>
        /// Picks the card's phase look. Dead actors always look past with no overlay. Outside the
        /// local team's turn every card looks past and the overlay is left as it was. After the
        /// branches below, a selected card gets the selected background, or a hovered card the
        /// highlighted one, and the early returns skip that step.
        /// </summary>
        public void UpdateColorsForPhase()
        {
            if (this.displayedActor == null) return;
            
            if (this.displayedActor.IsDead)
            {
                this.HideInitiativeOverlay();
                this.IndicatePastPhase();
                return;
            }

            // Temporality says whether the actor's initiative phase is current, past or future
            // relative to the combat's phase track; the overlay text is updated before any branch.
            CombatHUDPhaseTrack.Temporality temporality =
                CombatHUDPhaseTrack.GetTemporalityForPhase(this.Combat, this.displayedActor.Initiative);
            ioText.SetText(displayedActor.InitiativeAsString);

            // Outside the local player's turn, show every portrait as past
            if (Combat.TurnDirector.ActiveTurnActor.GUID != this.Combat.LocalPlayerTeam.GUID)
            {
                this.IndicatePastPhase();
                return;
            } 

            // Else, choose an indication based on which phase it is in
            if (temporality == CombatHUDPhaseTrack.Temporality.Current || this.IsSelected)
            {
                // Both the current phase and a selected card hide the overlay. An actor that has
                // already activated this round still looks past, even when selected.
                this.HideInitiativeOverlay();
                if (this.displayedActor.HasActivatedThisRound)
                {
                    this.IndicatePastPhase();
                }
                else
                {
                    this.IndicateCurrentPhase();
                }
            }
            else if (temporality == CombatHUDPhaseTrack.Temporality.Past)
            {
                // A past-phase card keeps its initiative overlay visible.
                ShowInitiativeOverlay();
                this.IndicatePastPhase();
            }
            else
            {
                // Any temporality other than Current or Past, including the future phase, shows
                // the overlay with future colors.
                ShowInitiativeOverlay();
                this.IndicateFuturePhase();
            }

            // Indicate selection state after determining base color
            if (this.IsSelected)
            {
                // Overrides the background the phase indicator just set. For example, a selected
                // card in a future phase keeps future flag colors but gets the selected
                // background.
                this.Background.color =
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGSelected.color;
            }
            else if (this.IsHovered)
            {
                this.Background.color =
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGHighlighted.color;
            }
        }

        private void ShowInitiativeOverlay()
        {
            // Pauses any running tween before restarting "show", and only when the overlay was
            // hidden, so frequent refreshes do not replay it.
            if (!ioShown) { initiativeOverlay.DOPause(); initiativeOverlay.DORestartById("show"); }
            ioShown = true;
        }

        private void HideInitiativeOverlay()
        {
            // The hide counterpart: it replays "hide" only when the overlay was shown.
            if (ioShown) { initiativeOverlay.DOPause(); initiativeOverlay.DORestartById("hide"); }
            ioShown = false;
        }

        public void ShowChevronIfAvailable()
        {
            // The chevron appears only for an actor that can still act this phase and hasn't begun
            // its activation. A null actor hides it.
            if (this.displayedActor != null && displayedActor.IsAvailableThisPhase && !displayedActor.HasBegunActivation)
            {
                this.reserveChevron.SetState(ButtonState.Enabled, true);
            }
            else
            {
                HideChevron();
            }
        }

        public void HideChevron()
        {
            this.reserveChevron.SetState(ButtonState.Unavailable, true);
        }

        /// <summary>
        /// Past and future use the same disabled background, unavailable portrait and hidden
        /// outline, and differ only in the number flag colors.
        /// </summary>
        private void IndicatePastPhase()
        {
            this.NumberFlagFill.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastFill.color;
            this.NumberFlagOutline.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastOutline.color;
            this.NumberFlagText.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhasePastText.color;

            this.Background.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGDisabled.color;
            this.Portrait.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PortraitUnavailable.color;

            if (this.availableOutline.gameObject.activeSelf)
            {
                this.availableOutline.gameObject.SetActive(false);
            }
        }

        private void IndicateCurrentPhase()
        {
            this.NumberFlagFill.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentFill.color;
            this.NumberFlagOutline.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentOutline.color;
            this.NumberFlagText.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseCurrentText.color;

            this.Background.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGEnabled.color;
            this.Portrait.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PortraitAvailable.color;
            // Only the current-phase look clears NotActiveText; the past and future looks leave it
            // unchanged.
            this.NotActiveText.color = UnityEngine.Color.clear;

            if (!this.availableOutline.gameObject.activeSelf)
            {
                this.availableOutline.gameObject.SetActive(true);
            }
        }

        private void IndicateFuturePhase()
        {
            this.NumberFlagFill.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureFill.color;
            this.NumberFlagOutline.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureOutline.color;
            this.NumberFlagText.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PhaseFutureText.color;

            this.Portrait.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PortraitUnavailable.color;
            this.Background.color =
                ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGDisabled.color;

            if (this.availableOutline.gameObject.activeSelf)
            {
                this.availableOutline.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Publishes the hover message instead of recoloring directly, so the color change happens
        /// in OnActorHovered for this card and any other subscriber. The status window's hover flag
        /// is set only when an actor is shown.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (this.displayedActor != null)
            {
                this.Combat.MessageCenter.PublishMessage(new ActorHoveredMessage(this.displayedActor.GUID));
                this.MWStatusWindow.MouseHover = true;
            }
        }

        public void OnActorHovered(MessageCenterMessage message)
        {
            if (this.displayedActor != null)
            {
                ActorHoveredMessage actorHoveredMessage = (ActorHoveredMessage)message;
                // The IsHovered guard ignores repeated hover messages for an already hovered card.
                // The highlighted color replaces the background even while the card is selected.
                if (actorHoveredMessage.affectedObjectGuid == this.displayedActor.GUID && !this.IsHovered)
                {
                    this.IsHovered = true;
                    this.Background.color =
                        ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGHighlighted.color;
                }
            }
        }

        /// <summary>
        /// The unhover message needs an actor, but the status window's hover flag is cleared in
        /// every case.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            if (this.displayedActor != null)
            {
                this.Combat.MessageCenter.PublishMessage(new ActorUnHoveredMessage(this.displayedActor.GUID));
            }
            this.MWStatusWindow.MouseHover = false;
        }

        public void OnActorUnHovered(MessageCenterMessage message)
        {
            if (this.displayedActor != null)
            {
                ActorUnHoveredMessage actorUnHoveredMessage = (ActorUnHoveredMessage)message;
                if (actorUnHoveredMessage.affectedObjectGuid == this.displayedActor.GUID)
                {
                    this.IsHovered = false;
                    // The restored background depends only on IsAvailableThisPhase, not on the
                    // phase or selection colors chosen by UpdateColorsForPhase.
                    if (this.DisplayedActor.IsAvailableThisPhase)
                    {
                        this.Background.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants
                            .ButtonBGEnabled.color;
                    }
                    else
                    {
                        this.Background.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants
                            .ButtonBGDisabled.color;
                    }
                }

                // Runs for every unhover message while an actor is shown, even one about a
                // different actor.
                this.NotActiveText.color = UnityEngine.Color.clear;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.displayedActor != null)
            {
                // Buttons other than left and right, such as middle, are ignored.
                if (eventData.button == PointerEventData.InputButton.Left)
                {
                    // Left click selects unit
                    this.OnClicked();
                }
                else if (eventData.button == PointerEventData.InputButton.Right)
                {
                    // Right click opens the pilot status window
                    this.MWStatusWindow.OnPortraitRightClicked();
                }
            }
        }

        /// <summary>
        /// Does nothing for a dead actor or before Init. Clicking the actor the HUD already has
        /// selected recenters the camera. Otherwise the camera follows only if selection succeeds
        /// and the auto-center setting is on.
        /// </summary>
        public void OnClicked()
        {
            if (this.displayedActor != null && this.HUD != null && !this.displayedActor.IsDead)
            {
                if (this.displayedActor == this.HUD.SelectedActor)
                {
                    CameraControl.Instance.ForceMovingToGroundPos(this.DisplayedActor.CurrentPosition, 0.95f);
                }
                else if (this.HUD.SelectionHandler.TrySelectActor(this.displayedActor, true))
                {
                    if (BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.autoCenterOnSelection)
                    {
                        CameraControl.Instance.ForceMovingToGroundPos(this.DisplayedActor.CurrentPosition, 0.95f);
                    }
                }
            }
        }

        public void OnActorSelected(MessageCenterMessage message)
        {
            if (this.displayedActor != null)
            {
                ActorSelectedMessage actorSelectedMessage = (ActorSelectedMessage)message;
                // A selection message for another actor clears this card if it was selected, so at
                // most one card stays selected through these messages.
                if (actorSelectedMessage.affectedObjectGuid == this.displayedActor.GUID)
                {
                    this.SelectThisActor();
                }
                else if (this.IsSelected)
                {
                    this.DeselectThisActor();
                }
            }
        }

        public void OnActorDeselected(MessageCenterMessage message)
        {
            if (this.displayedActor != null)
            {
                ActorDeselectedMessage actorDeselectedMessage = (ActorDeselectedMessage)message;
                // Deselects only for this actor, and only when the HUD has no selected actor or
                // still reports this same actor. If the HUD has already moved to another actor,
                // the deselect is skipped here.
                if (actorDeselectedMessage.affectedObjectGuid == this.displayedActor.GUID &&
                    (this.HUD.SelectedActor == null ||
                     actorDeselectedMessage.affectedObjectGuid == this.HUD.SelectedActor.GUID))
                {
                    this.DeselectThisActor();
                }
            }
        }

        public void OnTakeDamage(MessageCenterMessage message)
        {
            // The cast comes before the null check, so a message of another type registered under
            // OnTakeDamage would throw here.
            TakeDamageMessage takeDamageMessage = (TakeDamageMessage)message;
            if (this.DisplayedActor != null && takeDamageMessage.affectedObjectGuid == this.DisplayedActor.GUID)
            {
                this.RefreshDisplayedActor();
                // Set after the refresh and driven by IsDead either way, so the dead image is also
                // hidden again for a living actor.
                this.DeadPilotImage.gameObject.SetActive(this.DisplayedActor.IsDead);
            }
        }

        private void OnPilotDamaged(MessageCenterMessage message)
        {
            // Cast to the base EncounterObjectMessage, since only the affected GUID is read.
            EncounterObjectMessage pilotMessage = (EncounterObjectMessage) message;

            if (this.DisplayedActor != null && pilotMessage.affectedObjectGuid == this.DisplayedActor.GUID)
            {
                this.RefreshDisplayedActor();
                this.DeadPilotImage.gameObject.SetActive(this.DisplayedActor.IsDead);
            }
        }

        private void OnFloatie(MessageCenterMessage message)
        {
            FloatieMessage floatieMessage = (FloatieMessage)message;
            if (this.displayedActor != null && floatieMessage.affectedObjectGuid == this.displayedActor.GUID)
            {
                // Only buff and debuff floaties trigger a refresh; other floatie natures for this
                // actor are ignored.
                if (floatieMessage.nature == FloatieMessage.MessageNature.Buff ||
                    floatieMessage.nature == FloatieMessage.MessageNature.Debuff)
                {
                    this.RefreshDisplayedActor();
                }
            }
        }

        public void OnActorInfoChanged(MessageCenterMessage message)
        {
            // No GUID filter: every turn, ability, phase or morale message refreshes every card
            // that has an actor. A card with no actor is a no-op.
            this.RefreshDisplayedActor();
        }

        private void SelectThisActor()
        {
            // IsSelected is set before the refresh so UpdateColorsForPhase already treats the card
            // as selected. The tween toggle is set with its second argument false.
            this.IsSelected = true;
            this.tweenToggle.SetState(ButtonState.Selected, false);

            this.RefreshDisplayedActor();

            this.Background.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGSelected.color;
            // Available actors get a buff-colored outline and no not-active text. Unavailable ones
            // get both in the debuff color, marking a selected unit that can't act now.
            if (this.DisplayedActor.IsAvailableThisPhase)
            {
                this.NotActiveText.color = UnityEngine.Color.clear;
                this.SelectedOutline.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.Buff.color;
            }
            else
            {
                this.NotActiveText.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DeBuff.color;
                this.SelectedOutline.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.DeBuff.color;
            }

            if (this.HUD != null)
            {
                this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_choose_on);
            }
        }

        /// <summary>
        /// Mirrors SelectThisActor. IsSelected is cleared before the refresh, and the background is
        /// then set from availability alone, overriding whatever color the refresh chose.
        /// </summary>
        private void DeselectThisActor()
        {
            this.IsSelected = false;
            this.tweenToggle.SetState(ButtonState.Enabled, false);

            this.RefreshDisplayedActor();

            if (this.DisplayedActor.IsAvailableThisPhase)
            {
                this.Background.color =
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGEnabled.color;
            }
            else
            {
                this.Background.color =
                    ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ButtonBGDisabled.color;
            }

            // Clearing both to transparent hides the selection outline and any not-active text
            // left by SelectThisActor.
            this.SelectedOutline.color = UnityEngine.Color.clear;
            this.NotActiveText.color = UnityEngine.Color.clear;

            if (this.HUD != null)
            {
                this.HUD.PlayAudioEvent(AudioEventList_ui.ui_mech_choose_off);
            }
        }

        /// <summary>
        /// The IUIRefreshable entry point; it just reruns the normal refresh, which includes
        /// UpdateColorsForPhase.
        /// </summary>
        public void RefreshUIColors()
        {
            this.RefreshDisplayedActor();
        }
    }
}
