using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// A team the computer plays. When the turn director activates it, it pushes an InterruptPhaseSequence that calls
    /// OnInterruptUpdate every frame while nothing is above it on the stack. Each call picks the team's next unit that
    /// may act, runs that unit's behaviour tree to a decision and turns the decision into the same invocation a player
    /// would send (move, attack, brace ...). Orders go on the stack above the sequence; when they finish the unit is
    /// asked again (a unit may move and then fire) until its activation ends, which ends the team's activation.
    /// </summary>
    public class AITeam : Team
    {
        /// <summary>Decisions one unit may take in one activation before it is made to brace.</summary>
        private const int MaxDecisionsPerActivation = 6;

        public string behaviorTreeLogString = string.Empty;

        /// <summary>True while the team acts outside its own activation (an interrupt phase).</summary>
        public bool runningInterruptPhase;

        /// <summary>False for a team whose decisions are taken on another machine of a network game.</summary>
        public bool ThinksOnThisMachine { get; private set; }

        public bool IsDeferringTurn { get; private set; }

        /// <summary>Set while the UI shows this team's turn banner; the team acts once it has gone.</summary>
        public bool WaitingForNotificationCompletion { get; set; }

        /// <summary>Per lance, the enemy its units should concentrate fire on this activation.</summary>
        public Dictionary<Lance, AbstractActor> DesignatedTargetForLance { get; private set; }

        private AbstractActor actingUnit;
        private int decisionsForActingUnit;
        private bool treeRunning;

        public AITeam(string name, Color teamColor, string GUID, bool shareVisionWithAlliance, CombatGameState combat, bool playerControlsTeam = false, bool isNetworked = false)
            : base(name, teamColor, GUID, TeamController.Computer, shareVisionWithAlliance, combat)
        {
            PlayerControlsTeam = playerControlsTeam;
            ThinksOnThisMachine = !isNetworked || LocalPlayerControlsTeam;
            DesignatedTargetForLance = new Dictionary<Lance, AbstractActor>();
            if (ThinksOnThisMachine && combat.BattleTechGame != null)
            {
                combat.AIManager.Register(this);
            }
        }

        public AITeam()
        {
            ThinksOnThisMachine = true;
            DesignatedTargetForLance = new Dictionary<Lance, AbstractActor>();
        }

        public override void SubscribeToMessages()
        {
            base.SubscribeToMessages();
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnReadyToMove, OnReadyToMove);
        }

        private void OnReadyToMove(MessageCenterMessage message)
        {
            ReadyToMoveMessage readyToMove = message as ReadyToMoveMessage;
            if (readyToMove != null && readyToMove.teamGUID == GUID)
            {
                WaitingForNotificationCompletion = false;
            }
        }

        public override List<IStackSequence> TurnActorProcessActivation()
        {
            List<IStackSequence> list = base.TurnActorProcessActivation();
            if (ThinksOnThisMachine)
            {
                list.Add(new InterruptPhaseSequence(Combat, GUID, -1));
            }
            return list;
        }

        /// <summary>Starts a round of decisions, in the team's own activation or as an interrupt.</summary>
        public void InitForInterruptPhase()
        {
            runningInterruptPhase = !IsActive;
            actingUnit = null;
            decisionsForActingUnit = 0;
            treeRunning = false;
            behaviorTreeLogString = string.Empty;
            ChooseDesignatedTargets();
        }

        /// <summary>One step of thinking; true once this activation (or interrupt) is over.</summary>
        public bool OnInterruptUpdate()
        {
            if (WaitingForNotificationCompletion)
            {
                return false;
            }
            if (actingUnit != null && (actingUnit.HasActivatedThisRound || actingUnit.IsDead || (!runningInterruptPhase && !IsActive)))
            {
                return FinishUnit();
            }
            if (actingUnit == null)
            {
                List<AbstractActor> candidates = runningInterruptPhase ? GetUnusedInterruptUnits() : GetUnusedUnitsForCurrentPhase();
                actingUnit = candidates.Find(x => !x.IsDead && !x.HasActivatedThisRound && x.BehaviorTree != null);
                if (actingUnit == null)
                {
                    runningInterruptPhase = false;
                    if (IsActive)
                    {
                        OnTurnActorActivationComplete(GUID);
                    }
                    return true;
                }
                decisionsForActingUnit = 0;
            }
            Decide(actingUnit);
            return false;
        }

        private bool FinishUnit()
        {
            actingUnit = null;
            if (runningInterruptPhase)
            {
                // An interrupt lets every unit it covers act before it ends.
                if (GetUnusedInterruptUnits().Exists(x => !x.IsDead && !x.HasActivatedThisRound))
                {
                    return false;
                }
                runningInterruptPhase = false;
            }
            return true;
        }

        private void Decide(AbstractActor unit)
        {
            BehaviorTree tree = unit.BehaviorTree;
            if (!treeRunning)
            {
                tree.Reset();
            }
            BehaviorTreeResults results = tree.Update();
            if (results != null && results.nodeState == BehaviorNodeState.Running)
            {
                treeRunning = true;
                return;
            }
            treeRunning = false;
            decisionsForActingUnit++;
            OrderInfo order = results != null ? results.orderInfo : null;
            if (order == null || decisionsForActingUnit > MaxDecisionsPerActivation || !IssueOrder(unit, order))
            {
                AIUtil.LogAI(string.Format("{0}: no usable order, bracing", unit.DisplayName), this);
                IssueOrder(unit, new OrderInfo(OrderType.Brace));
            }
            tree.issuedOrdersOnRound = Combat.TurnDirector.CurrentRound;
            tree.issuedOrdersOnPhase = Combat.TurnDirector.CurrentPhase;
            tree.lastOrderDebugString = results != null ? results.debugOrderString : null;
        }

        /// <summary>Adds a line to the team's decision log.</summary>
        public void Log(string info)
        {
            behaviorTreeLogString += info + "\n";
        }

        /// <summary>Sends the invocation that carries out the order; false when the order does not fit the unit.</summary>
        private bool IssueOrder(AbstractActor unit, OrderInfo order)
        {
            Mech mech = unit as Mech;
            MessageCenterMessage invocation = null;
            switch (order.OrderType)
            {
                case OrderType.Move:
                case OrderType.SprintMove:
                case OrderType.JumpMove:
                    {
                        MovementOrderInfo move = (MovementOrderInfo)order;
                        if (move.IsJumping && mech != null)
                        {
                            Vector3 facing = move.LookAt - move.Destination;
                            facing.y = 0f;
                            Quaternion rotation = facing.sqrMagnitude > 0f ? Quaternion.LookRotation(facing) : unit.CurrentRotation;
                            invocation = new MechJumpInvocation(mech, move.Destination, rotation, false);
                            break;
                        }
                        MoveType moveType = move.IsSprinting ? MoveType.Sprinting : (move.IsReverse ? MoveType.Backward : MoveType.Walking);
                        if (unit.Pathing == null || unit.Pathing.UpdateAIPath(move.Destination, move.LookAt, moveType) == null)
                        {
                            return false;
                        }
                        invocation = mech != null ? new MechMovementInvocation(mech, false) : new AbstractActorMovementInvocation(unit, false);
                        break;
                    }
                case OrderType.Attack:
                case OrderType.CalledShotAttack:
                    {
                        AttackOrderInfo attack = (AttackOrderInfo)order;
                        if (attack.IsMelee && mech != null)
                        {
                            invocation = new MechMeleeInvocation(mech, attack.TargetUnit, attack.Weapons, attack.AttackFromLocation);
                        }
                        else if (attack.IsDeathFromAbove && mech != null)
                        {
                            // The jump lands beside its target, on the spot nearest the one the AI chose, as the
                            // player's jump state sets it; with no spot to land on, the attack is left out.
                            if (!(attack.TargetUnit is AbstractActor target) || !mech.JumpPathing.SetMeleeTarget(target))
                            {
                                return false;
                            }
                            mech.JumpPathing.SelectMeleeDest(attack.AttackFromLocation);
                            mech.JumpPathing.Update(attack.AttackFromLocation);
                            invocation = new MechDFAInvocation(mech, attack.TargetUnit, attack.Weapons);
                        }
                        else
                        {
                            CalledShotAttackOrderInfo calledShot = attack as CalledShotAttackOrderInfo;
                            AttackInvocation attackInvocation = new AttackInvocation(unit, attack.TargetUnit, attack.Weapons, MeleeAttackType.NotSet, calledShot != null ? calledShot.TargetLocation : 0);
                            attackInvocation.ventHeatBeforeAttack = attack.VentFirst;
                            attackInvocation.isMoraleAttack = calledShot != null && calledShot.IsMoraleAttack;
                            invocation = attackInvocation;
                        }
                        break;
                    }
                case OrderType.MultiTargetAttack:
                    {
                        AttackInvocation attackInvocation = new AttackInvocation(unit);
                        foreach (AttackOrderInfo sub in ((MultiTargetAttackOrderInfo)order).SubTargetOrders)
                        {
                            attackInvocation.AddSubInvocation(sub.TargetUnit, sub.Weapons);
                        }
                        invocation = attackInvocation;
                        break;
                    }
                case OrderType.Stand:
                    if (mech == null)
                        return false;
                    invocation = new MechStandInvocation(mech);
                    break;
                case OrderType.StartUp:
                    if (mech == null)
                        return false;
                    invocation = new MechStartupInvocation(mech);
                    break;
                case OrderType.VentCoolant:
                    invocation = new VentCoolantInvocation(unit);
                    break;
                case OrderType.ActiveAbility:
                    {
                        ActiveAbilityOrderInfo ability = (ActiveAbilityOrderInfo)order;
                        if (ability.GetActiveAbilityID() != ActiveAbilityID.SensorLock)
                            return false;
                        invocation = new SensorLockInvocation(unit, ability.targetUnit);
                        break;
                    }
                case OrderType.ClaimInspiration:
                    invocation = new InspireActorInvocation(unit);
                    break;
                case OrderType.ActiveProbe:
                    invocation = new ActiveProbeInvocation(unit, ((ActiveProbeOrderInfo)order).Targets);
                    break;
                case OrderType.Brace:
                    invocation = new ReserveActorInvocation(unit, ReserveActorAction.DONE, Combat.TurnDirector.CurrentRound);
                    break;
                default:
                    return false;
            }
            AIUtil.LogAI(string.Format("{0} issues {1}", unit.DisplayName, order), this);
            Combat.MessageCenter.PublishMessage(invocation);
            return true;
        }

        /// <summary>Each lance concentrates on the detected enemy nearest the lance's living units.</summary>
        private void ChooseDesignatedTargets()
        {
            DesignatedTargetForLance.Clear();
            List<AbstractActor> enemies = GetDetectedEnemyUnits();
            for (int i = 0; i < lances.Count; i++)
            {
                Lance lance = lances[i];
                List<AbstractActor> members = units.FindAll(x => x.lance == lance && !x.IsDead);
                if (members.Count == 0)
                    continue;
                Vector3 centre = Vector3.zero;
                foreach (AbstractActor member in members)
                    centre += member.CurrentPosition;
                centre /= members.Count;
                AbstractActor best = null;
                float bestDistance = float.MaxValue;
                foreach (AbstractActor enemy in enemies)
                {
                    float distance = (enemy.CurrentPosition - centre).sqrMagnitude;
                    if (!enemy.IsDead && distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = enemy;
                    }
                }
                if (best != null)
                    DesignatedTargetForLance[lance] = best;
            }
        }

        /// <summary>
        /// How far the round has gone for this team, as the share of its living units that have already acted;
        /// the later it is, the smaller the gain an inspiration must bring.
        /// </summary>
        public float GetInspirationWindow()
        {
            int living = 0;
            int acted = 0;
            foreach (AbstractActor unit in units)
            {
                if (unit.IsDead)
                    continue;
                living++;
                if (unit.HasActivatedThisRound)
                    acted++;
            }
            return living > 0 ? acted / (float)living : 0f;
        }

        /// <summary>The damage gain an inspiration must bring: the team's (else the global) minimum inspiration damage.</summary>
        public float GetInspirationTargetDamage()
        {
            BehaviorVariableValue value = BehaviorVariables.GetVariable(BehaviorVariableName.Float_MinimumInspirationDamage)
                ?? Combat.BattleTechGame.BehaviorVariableScopeManager.GetGlobalScope().GetVariable(BehaviorVariableName.Float_MinimumInspirationDamage);
            return value != null ? value.FloatVal : 0f;
        }

        public static bool CanAnyUnitsFromListGetBehindUnit(AbstractActor unit, List<AbstractActor> hostiles)
        {
            for (int i = 0; i < hostiles.Count; i++)
            {
                AbstractActor hostile = hostiles[i];
                if (hostile != null && !hostile.IsDead && AIUtil.CanUnitGetBehindUnit(unit, hostile))
                    return true;
            }
            return false;
        }
    }
}
