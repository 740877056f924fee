/*
 * Runs an active-probe order as a timed series of waves. OnAdded pays the probe's heat and
 * cooldown and starts looping particles and sound. OnUpdate then fires one wave per entry in
 * Targets, each at least one second apart. Each wave sensor-locks its target, stacks
 * sensors-impaired effects, cancels its ECM auras, strips evasive pips and points a short
 * sensor-lock camera at it. Once every target has had a wave, OrdersAreComplete is set, and
 * CompleteOrders stops the particles and sound, marks the prober against stealth and asks for an
 * ECM refresh. With no targets, a single empty wave still plays before the orders complete.
 */
using System.Collections.Generic;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech
{
    // Implements the exploratory targeting wave used by
    // AbilityDef.TargetingType.ActiveProbe and generates the appropriate Sensor Lock
    // effect on the target mech, possibly also stripping their ECM effects
    public class ActiveProbeSequence : OrderSequence
    {
        /// <summary>
        /// Seconds that must strictly be exceeded between waves. With two targets the waves land
        /// just after 1 s and 2 s, and the orders complete just after 3 s.
        /// </summary>
        private const float TimeBetweenWaves = 1f;
        /// <summary>
        /// Seconds the sensor-lock camera holds on each target. This is longer than the wave
        /// spacing, so the next wave's camera replaces it through SetCamera before it ends.
        /// </summary>
        private const float WaveCameraViewTime = 2f;

        /// <summary>
        /// Seconds accumulated since the last wave, or since updates began; each wave resets it to
        /// zero.
        /// </summary>
        private float timeSinceLastWave;
        /// <summary>
        /// Doubles as the index of the next target in Targets, so waves hit targets in list order.
        /// </summary>
        private int numWavesFired;
        /// <summary>
        /// Pooled probe effect, taken in OnAdded and returned to the pool in CompleteOrders.
        /// </summary>
        private ParticleSystem probeParticles;
        /// <summary>
        /// Ensures the sensor-lock voice line plays once per sequence, on the first real wave.
        /// </summary>
        private bool playedVO;

        /// <summary>
        /// Actors to probe, one wave each in list order; an empty list still yields one empty wave.
        /// </summary>
        public List<AbstractActor> Targets { get; private set; }

        /// <summary>
        /// Static logger for the attacking combat log channel, kept out of JSON and .NET
        /// serialization.
        /// </summary>
        [fastJSON.JsonIgnore]
        [System.NonSerialized]
        public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking");

        /// <summary>
        /// Counters start at zero, so the first wave waits a full TimeBetweenWaves after updates
        /// begin.
        /// </summary>
        public ActiveProbeSequence(AbstractActor source, List<AbstractActor> targets) : base(source)
        {
            this.Targets = targets;
            this.timeSinceLastWave = 0;
            this.numWavesFired = 0;
            this.playedVO = false;
        }

        /// <summary>
        /// Completes every remaining child at once instead of waiting for them to finish. The
        /// camera child is cleared first, which removes it from the list without a completion
        /// message. The others are walked from the end so RemoveAt does not shift unvisited
        /// indices, and each gets a SequenceCompleteMessage before OnComplete, the same order
        /// MultiSequence.OnUpdate uses.
        /// </summary>
        public void ClearAllChildren()
        {
            ClearCamera();

            for(int i = childSequences.Count-1; i >= 0; i--)
            {
                IStackSequence sequence = childSequences[i];
                Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(sequence));
                childSequences.RemoveAt(i);
                sequence.OnComplete();
            }
        }

        /// <summary>
        /// Probing leaves the actor free to move.
        /// </summary>
        public override bool ConsumesMovement
        {
            get
            {
                return false;
            }
        }

        // it would be interesting to use exploratory targeting when firing, but this time I'd rather use indirect fire (Arty+TAG) instead.
        public override bool ConsumesFiring
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tears down what OnAdded started and settles visibility and ECM after the last wave.
        /// </summary>
        public override void CompleteOrders()
        {
            // the effect used to strip stealth only lasts a single step, and can temporarily break stealth when the firing mech shoots something else
            // add another effect on the probing mech that reverses that once ECM has been refreshed. Only lasts one step since the OwnerSelfDuringStep adds a StripHiddenStatus mod
            Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.FiredWeaponsAntiStealthEffect, string.Format("{0}_AntiStealth", SequenceGUID), SequenceGUID, owningActor, owningActor, default(WeaponHitInfo), -1, false);
            // probeParticles is set only in OnAdded; the object goes back to the pool under the
            // same prefab name it was taken from.
            if (probeParticles != null)
            {
                probeParticles.Stop(true);
                Combat.DataManager.PoolGameObject(Combat.Constants.VFXNames.active_probe_effect, probeParticles.gameObject);
            }
            WwiseManager.PostEvent<AudioEventList_activeProbe>(AudioEventList_activeProbe.activeProbe_stop);

            // Asks for ECM state to be recomputed after the waves cancelled ECM effects and added
            // anti-stealth effects.
            Combat.FlagECMStateNeedsRefreshing();
            owningActor.OnAttackComplete();
        }

        /// <summary>
        /// Cancels every effect on the target whose aura type is ECM_GENERAL, then adds the
        /// sensor-lock anti-stealth effect from the prober onto the target.
        /// </summary>
        private void StripECMEffects(AbstractActor Target)
        {
            // FindAll returns a new list, so the loop cancels effects from a snapshot rather than
            // from the lookup itself.
            List<Effect> allECMEffects = Combat.EffectManager.GetAllEffectsTargeting(Target).FindAll(x => x.EffectData.targetingData.auraEffectType ==
            AuraEffectType.ECM_GENERAL);
            foreach (Effect ECMEffect in allECMEffects)
            {
                Target.CancelEffect(ECMEffect);
            }

            // the effect used to strip stealth only lasts a single step, and can temporarily break stealth when the firing mech shoots something else
            // add another effect that doesn't fix the problem but at least emphasizes that if they were conspicuous, they should remain that way.
            Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorLockAntiStealthEffect, string.Format("{0}_AntiStealth", SequenceGUID), SequenceGUID, owningActor, Target, default(WeaponHitInfo), -1, false);
        }

        /// <summary>
        /// Shows a SENSOR LOCKED floatie, then removes evasive pips unless the target is immune,
        /// reporting only the drop actually measured.
        /// </summary>
        private void StripEvasivePips(AbstractActor Target)
        {
            Combat.MessageCenter.PublishMessage(new FloatieMessage(this.owningActor.GUID, Target.GUID, "SENSOR LOCKED", FloatieMessage.MessageNature.Debuff));

            if (Target.HasSensorLockEvasiveImmunity)
            {
                Combat.MessageCenter.PublishMessage(new FloatieMessage(this.owningActor.GUID, Target.GUID, "EVASION UNCHANGED", FloatieMessage.MessageNature.Buff));
            }
            else
            {
                // Evasion is read before and after, so the floatie shows the real loss. For
                // example, pips going from 4 to 2 show "-2 EVASION", and no floatie appears when
                // nothing was lost.
                int startingEvasion = Target.EvasivePipsCurrent;

                // There's a settings for this in the JSON for some reason
                if (Combat.Constants.ToHit.SensorLockStripsEvasivePips)
                {
                    // Calls ConsumeEvasivePip once per configured pip; with the setting off the
                    // loop is skipped and evasion stays unchanged.
                    for (int i = 0; i < Combat.Constants.ToHit.SensorLockPipsStripped; i++)
                    {
                        Target.ConsumeEvasivePip(true);
                    }
                }

                int endingEvasion = Target.EvasivePipsCurrent;
                if (endingEvasion < startingEvasion)
                {
                    int evadePipsLost = startingEvasion - endingEvasion;
                    Combat.MessageCenter.PublishMessage(new FloatieMessage(Target.GUID, Target.GUID, Localize.Strings.T("-{0} EVASION", evadePipsLost), FloatieMessage.MessageNature.Debuff));
                }
            }
        }

        /// <summary>
        /// Pays the probe's cost up front. It looks up the actor's component ability with
        /// ActiveProbe targeting, so the owner must carry one. It then adds that ability's
        /// FloatParam2 as external heat and starts its cooldown.
        /// </summary>
        public override void OnAdded()
        {
            base.OnAdded();

            Ability probeAbility = owningActor.ComponentAbilities.Find(x => x.Def.Targeting == AbilityDef.TargetingType.ActiveProbe);
            // The int cast truncates toward zero, so 15.7 becomes 15 heat.
            owningActor.AddExternalHeat("Active Probe Heat", (int)probeAbility.Def.FloatParam2);
            probeAbility.ActivateCooldown();

            // The pooled prefab is spawned at the actor; Clear before Play removes any particles
            // the pooled object still held.
            this.probeParticles = Combat.DataManager.PooledInstantiate(Combat.Constants.VFXNames.active_probe_effect, BattleTechResourceType.Prefab, owningActor.CurrentPosition).GetComponent<ParticleSystem>();
            probeParticles.gameObject.transform.position = owningActor.CurrentPosition;
            probeParticles.Clear(true);
            probeParticles.Play(true);

            WwiseManager.PostEvent<AudioEventList_activeProbe>(AudioEventList_activeProbe.activeProbe_play);
        }

        /// <summary>
        /// Applies one wave to a single target and resets the wave timer. ECM effects are stripped
        /// and a refresh flagged before the prober's visibility cache is rebuilt, and evasive pips
        /// are stripped last.
        /// </summary>
        private void FireWave(AbstractActor Target)
        {
            BattleTech.UI.RadarPingIndicator.Instance.Ping(Target.CurrentPosition);
            // The sensor-lock camera becomes this sequence's camera child, replacing any earlier
            // wave's camera.
            SetCamera(CameraControl.Instance.ShowSensorLockCam(Target, WaveCameraViewTime), MessageIndex);

            CameraControl.Instance.ClearTargets();// remove any targets from the scene when showing

            WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_target_sensor_lock_hard);

            // Every created effect is handed to ProcessAddedMark on the target.
            List<Effect> createdEffects = Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorLockSingleStepEffect,
                string.Format("{0}_SensorLock", SequenceGUID), SequenceGUID, owningActor, Target, default(WeaponHitInfo), -1, false);
            for (int j = 0; j < createdEffects.Count; j++)
            {
                Target.ProcessAddedMark(createdEffects[j]);
            }

            // The floatie shows the impaired effect's display name once, even when several copies
            // are stacked below.
            Combat.MessageCenter.PublishMessage(new FloatieMessage(owningActor.GUID, Target.GUID, Combat.Constants.Visibility.SensorsImpairedEffect.Description.Name, FloatieMessage.MessageNature.Debuff));

            // Stacks NumSensorLockImpairedEffects copies under one id; with a value of 2, the
            // target gets two impaired effects per wave.
            for (int i = 0; i < Combat.Constants.Visibility.NumSensorLockImpairedEffects; i++)
            {
                Combat.EffectManager.CreateEffect(Combat.Constants.Visibility.SensorsImpairedEffect, string.Format("{0}_SensorsImpaired", SequenceGUID), SequenceGUID,
                    owningActor, Target, default(WeaponHitInfo), -1, false);
            }

            StripECMEffects(Target);
            Combat.FlagECMStateNeedsRefreshing();

            // Targets without a behavior tree are skipped, and AI targets that ignore the prober
            // do not get LastTargetedPhaseNumber updated.
            if ((Target.BehaviorTree != null) && (!Target.BehaviorTree.IsTargetIgnored(owningActor)))
            {
                Target.LastTargetedPhaseNumber = Combat.TurnDirector.TotalElapsedPhases;
            }

            owningActor.UpdateVisibilityCache(Combat.GetAllImporantCombatants());
            StripEvasivePips(Target);

            ++numWavesFired;
            timeSinceLastWave = 0.0f;

            // The prober speaks the ally line when the local player controls it; otherwise the
            // target speaks the enemy line.
            if (!playedVO)
            {
                playedVO = true;
                if (owningActor.team.LocalPlayerControlsTeam)
                {
                    AudioEventManager.PlayPilotVO(VOEvents.SensorLock_Ally, owningActor);
                }
                else
                {
                    AudioEventManager.PlayPilotVO(VOEvents.SensorLock_Enemy, Target);
                }
            }
        }

        /// <summary>
        /// Used only when Targets is empty. Bumping numWavesFired to 1 makes the next timer expiry
        /// complete the orders instead of firing again.
        /// </summary>
        private void FireEmptyWave()
        {
            CameraControl.Instance.ClearTargets();// remove any targets from the scene when showing
            WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_target_sensor_lock_hard);

            ++numWavesFired;
            timeSinceLastWave = 0.0f;
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            if (!OrdersAreComplete)
            {
                // The timer is reset only by a wave, so once all targets are done, the next expiry
                // sets OrdersAreComplete and updates stop advancing it.
                timeSinceLastWave += Time.deltaTime;
                if (timeSinceLastWave > TimeBetweenWaves)
                {
                    // Zero targets and no wave yet gives one empty wave. Numbers: 0 fired and
                    // Count 0 fires once; then 1 fired fails both tests and completes.
                    if (numWavesFired < 1 && Targets.Count < 1)
                    {
                        FireEmptyWave();
                    }
                    else if (numWavesFired < Targets.Count)
                    {
                        FireWave(Targets[numWavesFired]);
                    }
                    else
                    {
                        OrdersAreComplete = true;
                    }
                }
            }
        }

        public override int Size()
        {
            return base.Size();
        }
        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }
        /// <summary>
        /// Only base state is written; the wave count, timer and particles are not saved here.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }
        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }

}
