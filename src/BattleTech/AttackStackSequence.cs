/*
 * Runs an actor's attack as an ordered chain of attack-director sequences, created up front by the
 * constructor or by AddAttackSequence. OnAdded applies the morale and heat side effects,
 * subscribes to attack-complete messages and starts the first sequence. Each matching completion
 * advances to the next sequence. Running past the end unsubscribes and flags the orders complete.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// The order for one attack of an actor: one AttackDirector sequence per sub-attack (target and weapons), played
    /// one after another (a morale attack first pays the offensive push cost). Each director sequence starts when the previous one's AttackCompleteMessage for this stack
    /// item arrives; after the last one the orders are complete.
    /// </summary>
    public class AttackStackSequence : OrderSequence
    {
        public List<AttackDirector.AttackSequence> directorSequences = new List<AttackDirector.AttackSequence>();
        public List<ICombatant> targets = new List<ICombatant>();
        public bool isMoraleAttack;
        public bool ventHeatBeforeAttack;
        /// <summary>False when an owning melee or DFA sequence accounts for the firing.</summary>
        public bool willConsumeFiring = true;

        /// <summary>
        /// Starts at -1 so that the first StartNextAttack moves it to index 0.
        /// </summary>
        private int currentDirectorSequence = -1;

        public AttackStackSequence(AbstractActor attacker, bool isMoraleAttack) : base(attacker)
        {
            this.isMoraleAttack = isMoraleAttack;
        }

        /// <summary>
        /// The first sequence is built while isMoraleAttack still has its default of false, so a
        /// sequence created here is never flagged as a morale attack.
        /// </summary>
        public AttackStackSequence(AbstractActor attacker, ICombatant target, Vector3 attackPosition, Quaternion attackRotation, List<Weapon> weapons, MeleeAttackType meleeAttackType, int calledShotLocation, int attackSequenceIdx) : base(attacker)
        {
            AddAttackSequence(attacker, target, attackPosition, attackRotation, weapons, meleeAttackType, calledShotLocation, attackSequenceIdx);
        }

        public void AddAttackSequence(AbstractActor attacker, ICombatant target, Vector3 attackPosition, Quaternion attackRotation, List<Weapon> weapons, MeleeAttackType meleeAttackType, int calledShotLocation)
        {
            // The next index is the current count, so sequence indices follow the order in which
            // sequences are added.
            AddAttackSequence(attacker, target, attackPosition, attackRotation, weapons, meleeAttackType, calledShotLocation, directorSequences.Count);
        }

        private void AddAttackSequence(AbstractActor attacker, ICombatant target, Vector3 attackPosition, Quaternion attackRotation, List<Weapon> weapons, MeleeAttackType meleeAttackType, int calledShotLocation, int attackSequenceIdx)
        {
            AttackDirector.AttackSequence sequence = Combat.AttackDirector.CreateAttackSequence(SequenceGUID, attacker, target, attackPosition, attackRotation, attackSequenceIdx, weapons, meleeAttackType, calledShotLocation, isMoraleAttack);
            directorSequences.Add(sequence);
            // The targets list holds each combatant only once, even when several sequences hit it.
            if (!targets.Contains(target))
            {
                targets.Add(target);
            }
        }

        public override bool ConsumesMovement => false;

        public override bool ConsumesFiring => willConsumeFiring;

        public override void OnAdded()
        {
            base.OnAdded();
            if (isMoraleAttack)
            {
                // Subtracts the actor's offensive push cost from its team's morale, keyed by this
                // sequence's GUID.
                owningActor.team.ModifyMorale(SequenceGUID.ToString(), SequenceGUID, -owningActor.OffensivePushCost);
            }
            if (ventHeatBeforeAttack)
            {
                owningActor.VentCoolant();
            }
            // Subscribing before the first attack starts ensures its completion is not missed.
            // With no sequences added, StartNextAttack unsubscribes and completes at once.
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, OnAttackComplete);
            StartNextAttack();
        }

        private void StartNextAttack()
        {
            currentDirectorSequence++;
            if (currentDirectorSequence < directorSequences.Count)
            {
                Combat.AttackDirector.PerformAttack(directorSequences[currentDirectorSequence]);
                return;
            }
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, OnAttackComplete);
            OrdersAreComplete = true;
        }

        private void OnAttackComplete(MessageCenterMessage message)
        {
            AttackCompleteMessage attackComplete = (AttackCompleteMessage)message;
            // Completions from other stack items, from a sequence other than the running one, or
            // arriving after the last one are ignored, so each sequence advances the chain only
            // once.
            if (attackComplete.stackItemUID != SequenceGUID || currentDirectorSequence >= directorSequences.Count
                || attackComplete.sequenceId != directorSequences[currentDirectorSequence].id)
            {
                return;
            }
            StartNextAttack();
        }

        /// <summary>Completes every child at once; the camera is dropped first without a completion message.</summary>
        public void ClearAllChildren()
        {
            ClearCamera();
            // Walks backwards so that RemoveAt never shifts a child not yet visited; each child's
            // completion message is published before its OnComplete runs.
            for (int i = childSequences.Count - 1; i >= 0; i--)
            {
                IStackSequence sequence = childSequences[i];
                Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(sequence));
                childSequences.RemoveAt(i);
                sequence.OnComplete();
            }
        }

        /// <summary>Firing reveals the attacker, so the anti-stealth effect goes on it and ECM is recomputed.</summary>
        public override void CompleteOrders()
        {
            if (willConsumeFiring)
            {
                // The effect id is the sequence GUID followed by _AntiStealth; nothing here runs
                // when willConsumeFiring is false.
                Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.FiredWeaponsAntiStealthEffect, string.Format("{0}_AntiStealth", SequenceGUID), SequenceGUID, owningActor, owningActor, default(WeaponHitInfo), -1, false);
                Combat.FlagECMStateNeedsRefreshing();
            }
            ClearCamera();
            owningActor.OnAttackComplete();
        }

        public override void OnCanceled()
        {
            // Stops listening for attack-complete messages, so a canceled chain never starts
            // another attack.
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, OnAttackComplete);
        }
    }
}
