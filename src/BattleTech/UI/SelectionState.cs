/*
 * Defines the abstract base for the combat HUD's selection modes. Each concrete state supplies its
 * preview pose, heat and stability projections, target cycling and click handling. The base holds
 * the shared combat, HUD, button and actor references and the targeting lists. The constructor
 * builds the detected-enemy list once, nearest first. OnAddToStack, OnResume and OnInactivate
 * drive the range indicators and the originating action button as the state is entered, resumed
 * and left, and ProcessMousePos redraws arcs, lines and the visibility indicator until Orders
 * exist. PublishInvocation obtains Orders, and GetNewSelectionStateByType builds the concrete
 * state for a SelectionType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using fastJSON;
using ZENVORIA.Logging;

namespace BattleTech.UI
{
    /// <summary>
    /// Abstract members are the ones every mode must define; the rest have defaults that subclasses
    /// may override.
    /// </summary>
    public abstract class SelectionState
    {
        public abstract Vector3 PreviewPos
        {
            get;
        }

        public abstract Quaternion PreviewRot
        {
            get;
        }

        public abstract bool CanBackOut
        {
            get;
        }

        public abstract int ProjectedHeatForState
        {
            get;
        }

        public abstract float ProjectedStabilityForState
        {
            get;
        }

        public abstract bool ConsumesMovement
        {
            get;
        }

        /// <summary>
        /// ConsumesFiring feeds CanDeselect: in non-interleaved turns, an actor that has begun
        /// activation can still be deselected when this state consumes firing and already has
        /// Orders.
        /// </summary>
        public abstract bool ConsumesFiring
        {
            get;
        }

        public abstract bool CanActorUseThisState(AbstractActor actor);

        public abstract void BackOut();

        public abstract void RefreshPossibleTargets();

        public abstract bool ProcessSelectNext();

        public abstract bool ProcessSelectPrevious();

        public abstract bool ProcessTargetNext();

        public abstract bool ProcessTargetPrevious();

        public abstract bool ProcessFaceTarget();

        public abstract bool ProcessClickedCombatant(ICombatant actor);

        public abstract bool ProcessLeftClick(Vector3 worldPos);

        /// <summary>
        /// When false, ProcessMousePos hides every firing arc, targeting line, visibility indicator
        /// and melee target marker instead of updating them.
        /// </summary>
        protected abstract bool ShouldShowWeaponsUI
        {
            get;
        }

        protected CombatGameState Combat
        {
            get;
            set;
        }

        protected CombatHUD HUD
        {
            get;
            set;
        }

        public CombatHUDActionButton FromButton
        {
            get;
            protected set;
        }

        public SelectionType SelectionType
        {
            get;
            protected set;
        }

        public SelectionPriorityLevel PriorityLevel
        {
            get;
            protected set;
        }

        public AbstractActor SelectedActor
        {
            get;
            set;
        }

        /// <summary>
        /// Returns 0 when the selected actor is not a Mech, including when there is no actor at
        /// all.
        /// </summary>
        protected float CurrentStability
        {
            get
            {
                return this.SelectedMech != null ? this.SelectedMech.CurrentStability : 0f;
            }
        }

        protected Mech SelectedMech
        {
            get
            {
                return this.SelectedActor as Mech;
            }
        }

        /// <summary>
        /// Uses the world origin when no actor is selected, and otherwise the actor's current
        /// position.
        /// </summary>
        public virtual Vector3 MouseFallBackPosWorld
        {
            get
            {
                bool hasNoSelectedActor = this.SelectedActor == null;
                Vector3 fallBackPos;
                if (hasNoSelectedActor)
                {
                    fallBackPos = Vector3.zero;
                }
                else
                {
                    fallBackPos = this.SelectedActor.CurrentPosition;
                }
                return fallBackPos;
            }
        }

        public ICombatant TargetedCombatant
        {
            get
            {
                return this.targetedCombatant;
            }
            // Only a non-null assignment notifies the selection handler of changed state data, so
            // clearing the target to null sends no notification.
            protected set
            {
                this.targetedCombatant = value;
                bool isTargetSet = value != null;
                if (isTargetSet)
                {
                    this.HUD.SelectionHandler.NotifyChange(CombatSelectionHandler.SelectionChange.StateData);
                }
            }
        }

        public ICombatant PotentialMeleeTarget
        {
            get;
            protected set;
        }

        public virtual bool HasTarget
        {
            get
            {
                return this.TargetedCombatant != null;
            }
        }

        /// <summary>
        /// Created empty by the constructor; GetTargetIndex and AllTargetedCombatantsCount read it
        /// without a null check.
        /// </summary>
        public List<ICombatant> AllTargetedCombatants
        {
            get;
            protected set;
        }

        public List<ICombatant> AllPossibleTargets
        {
            get;
            protected set;
        }

        public FiringPreviewManager FiringPreview
        {
            get;
            protected set;
        }

        public List<AbstractActor> AllDetectedEnemies
        {
            get;
            protected set;
        }

        /// <summary>
        /// Kept as the selection handler's info target rather than in a field of this state.
        /// </summary>
        public virtual ICombatant FacingEnemy
        {
            get
            {
                return this.HUD.SelectionHandler.InfoTarget;
            }
            set
            {
                this.HUD.SelectionHandler.SetInfoTarget(value);
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses override it when they track a facing enemy.
        /// </summary>
        public virtual void RefreshFacingEnemy(ICombatant combatant)
        {
        }

        public int AllTargetedCombatantsCount
        {
            get
            {
                return this.AllTargetedCombatants.Count;
            }
        }

        /// <summary>
        /// Searches linearly with == on the interface type, which compares references, and returns
        /// the first match. For example, the list [A, B, A] with target A gives 0, and a target
        /// that is not in the list gives -1.
        /// </summary>
        public int GetTargetIndex(ICombatant target)
        {
            for (int i = 0; i < this.AllTargetedCombatants.Count; i++)
            {
                bool isMatch = this.AllTargetedCombatants[i] == target;
                if (isMatch)
                {
                    return i;
                }
            }
            return -1;
        }

        public IStackSequence Orders
        {
            get;
            protected set;
        }

        /// <summary>
        /// Sets Orders directly, as an alternative to having PublishInvocation capture them from a
        /// message.
        /// </summary>
        public void AssignOrders(IStackSequence stackSequence)
        {
            this.Orders = stackSequence;
        }

        /// <summary>
        /// Requires SelectedActor to be set. In interleaved turns, deselection is allowed only
        /// before activation begins and only if the actor has not stood up this round. Otherwise it
        /// is allowed before activation, or once this state has Orders and consumes firing.
        /// </summary>
        public virtual bool CanDeselect
        {
            get
            {
                bool isInterleaved = this.Combat.TurnDirector.IsInterleaved;
                bool result;
                if (isInterleaved)
                {
                    result = (!this.SelectedActor.HasBegunActivation && !this.SelectedActor.StoodUpThisRound);
                }
                else
                {
                    result = (!this.SelectedActor.HasBegunActivation || (this.Orders != null && this.ConsumesFiring));
                }
                return result;
            }
        }

        /// <summary>
        /// False until Orders exist; after that it mirrors the stack sequence's own completion.
        /// </summary>
        public virtual bool IsComplete
        {
            get
            {
                return this.Orders != null && this.Orders.IsComplete;
            }
        }

        /// <summary>
        /// actor may be null, as the command states pass it; the detected-enemy list is then simply
        /// empty.
        /// </summary>
        public SelectionState(CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor)
        {
            this.Combat = Combat;
            this.HUD = HUD;
            this.FromButton = FromButton;
            this.SelectedActor = actor;
            this.AllTargetedCombatants = new List<ICombatant>();
            this.AllPossibleTargets = new List<ICombatant>();
            this.FiringPreview = HUD.FiringPreview;
            bool hasSelectedActor = this.SelectedActor != null;
            if (hasSelectedActor)
            {
                this.AllDetectedEnemies = this.SelectedActor.GetDetectedEnemyUnits();
                // Keeps only living enemies of the selected actor and sorts them by straight-line
                // distance from its current position, nearest first. For example, enemies at 120
                // and 45 units end up ordered [45, 120].
                this.AllDetectedEnemies.RemoveAll((AbstractActor x) => x.IsDead);
                this.AllDetectedEnemies.RemoveAll((AbstractActor x) => !x.IsEnemy(this.SelectedActor));
                this.AllDetectedEnemies.Sort((AbstractActor x, AbstractActor y) => Vector3.Distance(x.CurrentPosition, this.SelectedActor.CurrentPosition).CompareTo(Vector3.Distance(y.CurrentPosition, this.SelectedActor.CurrentPosition)));
            }
            else
            {
                this.AllDetectedEnemies = new List<AbstractActor>();
            }
        }

        /// <summary>
        /// Deactivates the originating button, if there is one, and clears the targeting lines;
        /// firing arcs and the visibility indicator are left as they are.
        /// </summary>
        public virtual void OnInactivate()
        {
            bool hasFromButton = this.FromButton != null;
            if (hasFromButton)
            {
                this.FromButton.ForceInactiveIfEnabled();
            }
            WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
        }

        public void OnRemoveFromStack()
        {
        }

        /// <summary>
        /// Hides the fire button with torso twist cancelled, then calls the subclass's
        /// RefreshPossibleTargets, then redraws the visibility range and firing arcs around the
        /// selected actor.
        /// </summary>
        public virtual void OnAddToStack()
        {
            this.HideFireButton(true);
            this.RefreshPossibleTargets();
            VisRangeIndicator.Instance.Refresh(this.SelectedActor);
            WeaponRangeIndicators.Instance.RefreshFiringArcs(this.SelectedActor);
        }

        /// <summary>
        /// Repeats the full OnAddToStack setup, then forces the originating button active again,
        /// which reverses the ForceInactiveIfEnabled call in OnInactivate.
        /// </summary>
        public virtual void OnResume()
        {
            this.OnAddToStack();
            bool hasFromButton = this.FromButton != null;
            if (hasFromButton)
            {
                this.FromButton.ForceActive();
            }
        }

        /// <summary>
        /// True for multi-target fire, and for melee or DFA while no target is chosen. For example,
        /// Melee with TargetedCombatant null gives true, while Melee with a target gives false.
        /// </summary>
        protected bool shouldUseMultiTargetLines
        {
            get
            {
                bool isMultiFire = this.SelectionType == SelectionType.FireMulti;
                if (isMultiFire)
                {
                    return true;
                }
                bool isMeleeWithoutTarget = (this.SelectionType == SelectionType.Melee || this.SelectionType == SelectionType.DFA) && this.TargetedCombatant == null;
                if (isMeleeWithoutTarget)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Passed to UpdateTargetingLines; the default reports the position as locked.
        /// </summary>
        public virtual bool IsPositionLocked
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Indicators are drawn only while no Orders exist and the state shows weapons UI; once
        /// Orders are assigned, every indicator is hidden.
        /// </summary>
        public virtual void ProcessMousePos(Vector3 worldPos)
        {
            bool showsIndicators = this.Orders == null && this.ShouldShowWeaponsUI;
            if (showsIndicators)
            {
                // With a chosen target or a potential melee target, arcs and the visibility range
                // are hidden and only targeting lines are drawn. The last argument reports whether
                // a melee target is pending.
                bool hasAnyTarget = this.HasTarget || this.PotentialMeleeTarget != null;
                if (hasAnyTarget)
                {
                    WeaponRangeIndicators.Instance.HideFiringArcs();
                    if (this.ShouldShowTargetingLines)
                    {
                        WeaponRangeIndicators.Instance.UpdateTargetingLines(this.SelectedActor, this.PreviewPos, this.PreviewRot, this.IsPositionLocked, this.TargetedCombatant, this.shouldUseMultiTargetLines, this.AllTargetedCombatants, this.PotentialMeleeTarget != null);
                    }
                    VisRangeIndicator.Instance.Hide();
                }
                else
                {
                    // With no target, arcs and lines follow the preview pose and the visibility
                    // indicator moves to the preview position.
                    if (this.ShouldShowFiringArcs)
                    {
                        WeaponRangeIndicators.Instance.UpdateFiringArcs(this.PreviewPos, this.PreviewRot);
                        WeaponRangeIndicators.Instance.ShowFiringArcs();
                    }
                    else
                    {
                        WeaponRangeIndicators.Instance.HideFiringArcs();
                    }
                    if (this.ShouldShowTargetingLines)
                    {
                        WeaponRangeIndicators.Instance.UpdateTargetingLines(this.SelectedActor, this.PreviewPos, this.PreviewRot, this.IsPositionLocked, this.TargetedCombatant, this.shouldUseMultiTargetLines, this.AllTargetedCombatants, false);
                    }
                    else
                    {
                        WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
                    }
                    VisRangeIndicator.Instance.UpdateIndicator(this.PreviewPos);
                }
            }
            else
            {
                WeaponRangeIndicators.Instance.HideFiringArcs();
                WeaponRangeIndicators.Instance.HideTargetingLines(this.Combat);
                VisRangeIndicator.Instance.Hide();
                this.HUD.InWorldMgr.HideMeleeTargets();
            }
        }

        protected virtual bool ShouldShowFiringArcs
        {
            get
            {
                return true;
            }
        }

        protected virtual bool ShouldShowTargetingLines
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// By default the only button handled is the done-with-mech button.
        /// </summary>
        public virtual bool ProcessPressedButton(string button)
        {
            bool result;
            if (this.ProcessDoneWithMechButton(button))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Acts only while no Orders exist. It publishes a DONE reserve invocation for the selected
        /// actor in the current round. In non-interleaved turns it then deselects the handler's
        /// actor and asks the handler to auto-select another.
        /// </summary>
        public bool ProcessDoneWithMechButton(string button)
        {
            bool isDoneWithMech = button == "BTN_DoneWithMech" && this.Orders == null;
            bool result;
            if (isDoneWithMech)
            {
                SelectionState.logger.Log("[ProcessDoneWithMechButton] ReserveActorInvocation");
                ReserveActorInvocation invocation = new ReserveActorInvocation(this.SelectedActor, ReserveActorAction.DONE, this.Combat.TurnDirector.CurrentRound);
                this.PublishInvocation(this.Combat.MessageCenter, invocation);
                bool isNotInterleaved = !this.Combat.TurnDirector.IsInterleaved;
                if (isNotInterleaved)
                {
                    this.HUD.SelectionHandler.DeselectActor(this.HUD.SelectionHandler.SelectedActor);
                    this.HUD.SelectionHandler.AutoSelectActor();
                }
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns null for None, and also for any type without a case, after logging an error. The
        /// command and ability states are built without the actor argument, because they pass a
        /// null actor to the base constructor.
        /// </summary>
        public static SelectionState GetNewSelectionStateByType(SelectionType type, CombatGameState Combat, CombatHUD HUD, CombatHUDActionButton FromButton, AbstractActor actor)
        {
            SelectionState result;
            switch (type)
            {
                case SelectionType.None:
                    result = null;
                    break;
                case SelectionType.NoActionAvailable:
                    result = new SelectionStateNoActionAvailable(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.Move:
                    result = new SelectionStateMove(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.Fire:
                    result = new SelectionStateFire(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.FireMorale:
                    result = new SelectionStateMoraleAttack(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.FireMulti:
                    result = new SelectionStateFireMulti(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.TargetDetectedEnemy:
                    result = new SelectionStateSensorLock(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.ConfirmEject:
                    result = new SelectionStateEject(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.VentCoolant:
                    result = new SelectionStateCoolantVent(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.ConfirmMorale:
                    result = new SelectionStateConfirmMorale(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.Sprint:
                    result = new SelectionStateSprint(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.Backward:
                    result = new SelectionStateMoveBackward(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.Jump:
                    result = new SelectionStateJump(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.CommandBase:
                    result = new SelectionStateCommand(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandInstant:
                    result = new SelectionStateCommandInstant(Combat, HUD, FromButton);
                    break;
                case SelectionType.MWInstant:
                    result = new SelectionStateAbilityInstant(Combat, HUD, FromButton);
                    break;
                case SelectionType.TargetSingleAlly:
                    result = new SelectionStateMWTargetSingleAlly(Combat, HUD, FromButton);
                    break;
                case SelectionType.TargetSingleEnemy:
                    result = new SelectionStateMWTargetSingleEnemy(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandTargetSingleAlly:
                    result = new SelectionStateCommandTargetSingleAlly(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandTargetSingleEnemy:
                    result = new SelectionStateCommandTargetSingleEnemy(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandTargetSinglePoint:
                    result = new SelectionStateCommandTargetSinglePoint(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandTargetTwoPoints:
                    result = new SelectionStateCommandTargetTwoPoints(Combat, HUD, FromButton);
                    break;
                case SelectionType.CommandSpawnTarget:
                    result = new SelectionStateCommandSpawnTarget(Combat, HUD, FromButton);
                    break;
                case SelectionType.ShadowMove:
                    result = new SelectionStateShadowMove(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.DoneWithMech:
                    result = new SelectionStateDoneWithMech(Combat, HUD, FromButton, actor);
                    break;
                case SelectionType.ActiveProbe:
                    result = new SelectionStateActiveProbe(Combat, HUD, FromButton, actor);
                    break;
                default:
                    Debug.LogError("Error:: Need to update GetNewSelectionStateByType for type " + type + "!");
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>
        /// By default hovering is not consumed and unhovering does nothing.
        /// </summary>
        public virtual bool ProcessHoveredCombatant(ICombatant target)
        {
            return false;
        }

        public virtual void ProcessUnHoveredCombatant(ICombatant target)
        {
        }

        /// <summary>
        /// Passed to HUD.ShowFireButton; heat warnings are off unless a subclass overrides this.
        /// </summary>
        protected virtual bool showHeatWarnings
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// For the three single-target fire types, the camera is aimed at TargetedCombatant. The
        /// actor's visual is then turned: melee and DFA keep their heading, and other types face
        /// the target when there is one.
        /// </summary>
        protected void ShowFireButton(CombatHUDFireButton.FireMode mode, string additionalDetails = "")
        {
            this.HUD.ShowFireButton(mode, additionalDetails, this.showHeatWarnings);
            bool isTargetingFire = this.SelectionType == SelectionType.Fire || this.SelectionType == SelectionType.TargetDetectedEnemy || this.SelectionType == SelectionType.FireMorale;
            if (isTargetingFire)
            {
                CameraControl.Instance.SetTarget(this.TargetedCombatant, false);
            }
            bool hasGameRep = this.SelectedActor.GameRep != null;
            if (hasGameRep)
            {
                switch (this.SelectionType)
                {
                    case SelectionType.Melee:
                    case SelectionType.DFA:
                        // transform.forward has unit length, so this faces a point one unit ahead,
                        // leaving the heading unchanged.
                        this.SelectedActor.GameRep.FacePoint(true, this.SelectedActor.CurrentPosition + this.SelectedActor.GameRep.thisTransform.forward, false, 0.5f, -1, -1, false, null);
                        break;
                    default:
                    {
                        bool hasTargetedCombatant = this.TargetedCombatant != null;
                        if (hasTargetedCombatant)
                        {
                            this.SelectedActor.GameRep.FaceTarget(true, this.TargetedCombatant, 0.5f, -1, -1, false, null);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses ShowFireButton: clears camera targets for the same three fire types and, when
        /// cancelTorsoTwist is set, returns the visual to neutral facing.
        /// </summary>
        protected virtual void HideFireButton(bool cancelTorsoTwist)
        {
            this.HUD.HideFireButton();
            bool isTargetingFire = this.SelectionType == SelectionType.Fire || this.SelectionType == SelectionType.TargetDetectedEnemy || this.SelectionType == SelectionType.FireMorale;
            if (isTargetingFire)
            {
                CameraControl.Instance.ClearTargets();
            }
            bool shouldReturnToNeutral = cancelTorsoTwist && this.SelectedActor.GameRep != null;
            if (shouldReturnToNeutral)
            {
                this.SelectedActor.GameRep.ReturnToNeutralFacing(true, 0.5f, -1, -1, null);
            }
        }

        /// <summary>
        /// The handler is subscribed only around PublishMessage, so only a stack-sequence message
        /// delivered during that call sets Orders. Removal passes a new delegate instance, which
        /// still matches because delegates compare by target and method. An error is logged if no
        /// Orders arrived, except in the DoneWithMech state.
        /// </summary>
        protected void PublishInvocation(MessageCenter messageCenter, MessageCenterMessage invocation)
        {
            messageCenter.AddSubscriber(MessageCenterMessageType.InvocationStackSequenceCreated, new ReceiveMessageCenterMessage(this.HandleInvocationStackSequenceCreated));
            messageCenter.PublishMessage(invocation);
            messageCenter.RemoveSubscriber(MessageCenterMessageType.InvocationStackSequenceCreated, new ReceiveMessageCenterMessage(this.HandleInvocationStackSequenceCreated));
            bool ordersMissing = this.Orders == null && this.SelectionType != SelectionType.DoneWithMech;
            if (ordersMissing)
            {
                Debug.LogError("No Orders assigned from invocation!");
            }
        }

        private void HandleInvocationStackSequenceCreated(MessageCenterMessage message)
        {
            InvocationStackSequenceCreated invocationStackSequenceCreated = message as InvocationStackSequenceCreated;
            this.Orders = invocationStackSequenceCreated.StackSequence;
        }

        /// <summary>
        /// Backing field for TargetedCombatant, whose setter also sends the change notification.
        /// </summary>
        private ICombatant targetedCombatant;

        /// <summary>
        /// Static logger shared by every state; in this code it records only the reserve invocation
        /// in ProcessDoneWithMechButton.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.RoundSequence", LogLevel.Debug);
    }
}
