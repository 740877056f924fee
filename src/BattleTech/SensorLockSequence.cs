/*
 * An order sequence that spends the actor's firing but not its movement. It does all its work as
 * soon as it is added and marks its orders complete at the end of OnAdded. CompleteOrders then
 * creates the anti-stealth effect from the locking actor onto the target and ends the attack.
 * Every effect created here uses SequenceGUID as its creator id and an effect id built from it, so
 * each lock's effects can be told apart.
 */
using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// A sensor lock on one enemy, used instead of firing: the target gets the single-step sensor-lock effect (as a
    /// mark) and the sensors-impaired effects, loses its ECM effects and the configured evasive pips, and the locking
    /// pilot's ability goes on cooldown.
    /// </summary>
    public class SensorLockSequence : OrderSequence
    {
        public AbstractActor Target { get; private set; }

        public SensorLockSequence(AbstractActor source, AbstractActor target) : base(source)
        {
            Target = target;
        }

        public override bool ConsumesMovement => false;

        public override bool ConsumesFiring => true;

        public override void OnAdded()
        {
            base.OnAdded();
            Pilot pilot = owningActor.GetPilot();
            // The cooldown starts only when the pilot has the ability. A lock ordered without it
            // still applies all of its effects.
            if (pilot != null && pilot.GetActiveAbility(ActiveAbilityID.SensorLock) != null)
            {
                pilot.GetActiveAbility(ActiveAbilityID.SensorLock).ActivateCooldown();
            }

            string lockId = string.Format("{0}_SensorLock", SequenceGUID);
            // Every effect created from the single-step template is also registered on the target
            // as a mark.
            List<Effect> lockEffects = Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorLockSingleStepEffect, lockId, SequenceGUID, owningActor, Target, default(WeaponHitInfo), -1, false);
            for (int i = 0; i < lockEffects.Count; i++)
            {
                Target.ProcessAddedMark(lockEffects[i]);
            }
            Combat.MessageCenter.PublishMessage(new FloatieMessage(owningActor.GUID, Target.GUID, "SENSOR LOCKED", FloatieMessage.MessageNature.Debuff));
            // The impaired effect is stacked NumSensorLockImpairedEffects times, and all copies
            // share one id. When that constant is 0, none is created.
            for (int i = 0; i < Combat.Constants.Visibility.NumSensorLockImpairedEffects; i++)
            {
                Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorsImpairedEffect, string.Format("{0}_SensorsImpaired", SequenceGUID), SequenceGUID, owningActor, Target, default(WeaponHitInfo), -1, false);
            }

            // FindAll returns a separate list, so cancelling effects does not change the
            // collection being looped over.
            List<Effect> ecmEffects = Combat.EffectManager.GetAllEffectsTargeting(Target).FindAll(x => x.EffectData.targetingData.auraEffectType == AuraEffectType.ECM_GENERAL);
            for (int i = 0; i < ecmEffects.Count; i++)
            {
                Target.CancelEffect(ecmEffects[i]);
            }
            // ECM state is only flagged here and recomputed later, after the ECM auras have been
            // cancelled.
            Combat.FlagECMStateNeedsRefreshing();

            // Pips are stripped only when the constant allows it and the target lacks immunity.
            // Each call consumes one pip, so with SensorLockPipsStripped set to 2 the call is made
            // twice.
            if (!Target.HasSensorLockEvasiveImmunity && Combat.Constants.ToHit.SensorLockStripsEvasivePips)
            {
                for (int i = 0; i < Combat.Constants.ToHit.SensorLockPipsStripped; i++)
                {
                    Target.ConsumeEvasivePip(true);
                }
            }
            // Only targets that have a behavior tree, and do not ignore the locking actor, record
            // the current phase as the last one in which they were targeted.
            if (Target.BehaviorTree != null && !Target.BehaviorTree.IsTargetIgnored(owningActor))
            {
                Target.LastTargetedPhaseNumber = Combat.TurnDirector.TotalElapsedPhases;
            }
            // The locking actor's visibility is refreshed after the lock and the ECM changes.
            owningActor.UpdateVisibilityCache(Combat.GetAllImporantCombatants());
            // Set synchronously, so the sequence is finished as soon as it has been added.
            OrdersAreComplete = true;
        }

        /// <summary>Locking reveals the locking unit as firing would.</summary>
        public override void CompleteOrders()
        {
            // The anti-stealth effect uses its own id, separate from the lock and impaired
            // effects.
            Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorLockAntiStealthEffect, string.Format("{0}_AntiStealth", SequenceGUID), SequenceGUID, owningActor, Target, default(WeaponHitInfo), -1, false);
            Combat.FlagECMStateNeedsRefreshing();
            owningActor.OnAttackComplete();
        }
    }
}
