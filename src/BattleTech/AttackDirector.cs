/*
 * Runs each weapon attack in a combat as a chain of message-center messages, from the begin
 * message to final removal. AttackDirector creates each AttackSequence under a random id and keeps
 * it in a dictionary. The director handles the outer stages: facing the target, pre-fire voice
 * lines, the end-of-attack voice, morale and reaction work, and removal. Each AttackSequence
 * pre-rolls all hit, location, dodge and variance values when it is built, then subscribes to the
 * inner group, fire, impact, damage and completion messages and ignores those carrying another
 * sequence's id. Weapons are split into one group per melee weapon plus one group of all ranged
 * weapons, and they fire group by group and weapon by weapon. A sequence stays registered until
 * OnAttackComplete removes it, which also unsubscribes its handlers.
 */
using BattleTech.AttackDirectorHelpers;
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech
{
    public class AttackDirector
    {
        /// <summary>
        /// Loggers are static, so every director and sequence writes to the same named channels.
        /// Most calls below test IsLogEnabled or IsDebugEnabled first, so message strings are only
        /// built when the channel would keep them.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AttackDirector", LogLevel.Log);
        /// <summary>
        /// Channel for per-shot roll values, morale changes, weapon sorting and hit-generation
        /// errors.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog attackLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Attacking", LogLevel.Warning);
        /// <summary>
        /// Channel that traces each value drawn from a weapon's random cache and the hit chance and
        /// modifiers behind each weapon's shots.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog hitLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Hit", LogLevel.Warning);
        /// <summary>
        /// Channel for one-line hit and miss summaries per shot and for who targets whom.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog hitminLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.HitMin", LogLevel.Warning);
        /// <summary>
        /// Channel for variance values handed out per shot and for DFA self-damage.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog damageLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.Damage", LogLevel.Warning);
        [NonSerialized]
        [JsonIgnore]
        public static readonly ILog impactLogger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechImpacts", LogLevel.Warning);

        /// <summary>
        /// Location value meaning no hit. Misses and dodged shots store it in hitLocations, and
        /// GetClusteredHits also uses it to mean the cluster's first location has not been picked
        /// yet.
        /// </summary>
        public const int ARMOR_LOCATION_NONE = 0;
        public const int ARMOR_LOCATION_INVALID = 0x10000;

        /// <summary>
        /// Everything the director needs is reached through this state: the message center, the
        /// network random generator, the turn director, the hit location and to-hit helpers, and
        /// the constants.
        /// </summary>
        public CombatGameState Combat { get; private set; }
            
        /// <summary>
        /// Live sequences keyed by the random id from CreateAttackSequence. A sequence is added at
        /// creation and removed only through RemoveAttackSequence, which OnAttackComplete calls.
        /// Each message handler looks its sequence up here and throws if it is gone.
        /// </summary>
        private Dictionary<int, AttackSequence> allAttackSequences;
        /// <summary>
        /// True from the first CreateAttackSequence until the last live sequence is removed in
        /// OnAttackComplete.
        /// </summary>
        public bool IsAnyAttackSequenceActive
        {
            get { return allAttackSequences.Count > 0; }
        }

        /// <summary>
        /// Gates both RecordAttackSequenceStats and AttackSequence.RecordMechDamage; while it is
        /// false, neither stores anything.
        /// </summary>
        private bool recordStats;
        /// <summary>
        /// Reusable pool of stats gatherers. Entries are kept between batches and cleared before
        /// reuse, and usedRecordedAttackSequences counts how many hold data for the current batch.
        /// The pool only grows when one batch records more sequences than any earlier batch.
        /// </summary>
        private List<StatsGatherer> recordedAttackSequences = new List<StatsGatherer>();
        private int usedRecordedAttackSequences = 0;

        /// <summary>
        /// Subscribes the director's four outer-stage handlers once for its lifetime; the inner
        /// stages are subscribed per sequence in AttackSequence.Init and removed again in
        /// AttackSequence.Cleanup.
        /// </summary>
        public AttackDirector(CombatGameState combat)
        {
            this.Combat = combat;
            allAttackSequences = new Dictionary<int, AttackSequence>();

            MessageCenter messageCenter = Combat.MessageCenter;
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceBegin, new ReceiveMessageCenterMessage(OnAttackSequenceBegin));
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceSetupComplete, new ReceiveMessageCenterMessage(this.OnAttackSequenceSetupComplete));
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceEnd, new ReceiveMessageCenterMessage(OnAttackSequenceEnd));
            messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnAttackComplete));
        }

        /// <summary>
        /// Builds and registers a sequence. Its constructor already pre-fires the weapons and
        /// pre-rolls every shot, so all random draws for the attack happen inside this call, not
        /// later when the attack plays out.
        /// </summary>
        public AttackSequence CreateAttackSequence(int stackItemUID, AbstractActor attacker, ICombatant target, Vector3 attackPosition,
            Quaternion attackRotation, int attackSequenceIdx, List<Weapon> selectedWeapons, MeleeAttackType meleeAttackType,
            int calledShotLocation, bool isMoraleAttack)
        {
            // The id is drawn from NetworkRandom, the same generator that then fills the
            // sequence's roll caches, so creating a sequence advances that shared state once for
            // the id and then for every roll. Dictionary.Add below throws ArgumentException if the
            // drawn id belongs to a sequence that is still live.
            int id = Combat.NetworkRandom.Int(0, 99999999);
            AttackSequence sequence = new AttackSequence(this, attacker, target, attackPosition, attackRotation, attackSequenceIdx,
                selectedWeapons, meleeAttackType, calledShotLocation, isMoraleAttack, id, stackItemUID);
            allAttackSequences.Add(id, sequence);

            if (logger.IsLogEnabled)
                logger.Log($"[CreateAttackSequence] ID {id}");

            return sequence;
        }

        /// <summary>
        /// Starts playback of a sequence already built by CreateAttackSequence. It publishes the
        /// begin message that OnAttackSequenceBegin handles, then stamps the target's last-targeted
        /// phase.
        /// </summary>
        public void PerformAttack(AttackSequence sequence)
        {
            if (attackLogger.IsDebugEnabled)
                attackLogger.LogDebug("PerformAttack for attackSequence: " + sequence.id);
            if (attackLogger.IsLogEnabled)
                attackLogger.LogDebug("Current Seed: " + Combat.NetworkRandom.seed);

            if (logger.IsLogEnabled)
                logger.Log($"[PerformAttack] ID {sequence.id} Seed {Combat.NetworkRandom.seed}");

            //only do this if music is currently in stress mode and target is not a Building
            if (AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.stress && !(sequence.chosenTarget is Building))
            {
                AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.combat, AudioEventManager.musicCurrentPlayerState, false);
            }

            // The begin message carries only the stack item and sequence id; every later handler
            // finds the sequence again in allAttackSequences through that id.
            AttackSequenceBeginMessage beginMessage = new AttackSequenceBeginMessage(sequence.stackItemUID, sequence.id);
            Combat.MessageCenter.PublishMessage(beginMessage);

            bool ignored = false;
            // Only actor targets have a behavior tree, so a building or other non-actor target
            // never counts as ignoring the attacker.
            AbstractActor actorTarget = sequence.chosenTarget as AbstractActor;
            if (actorTarget != null && actorTarget.BehaviorTree != null && actorTarget.BehaviorTree.IsTargetIgnored(sequence.attacker))
            {
                ignored = true;
            }
            // Individually ignored attackers do not generate the lastTargetedPhaseNumber
            if (!ignored)
            {
                // Records the current total phase count both as the target's overall last-targeted
                // phase and under the attacker's GUID, overwriting any earlier value for that
                // attacker.
                sequence.chosenTarget.LastTargetedPhaseNumber = Combat.TurnDirector.TotalElapsedPhases;
                sequence.chosenTarget.LastTargetedPhaseNumberByAttackerGUID[sequence.attacker.GUID] = Combat.TurnDirector.TotalElapsedPhases;
            }

        }

        /// <summary>
        /// First outer stage. It turns the attacker toward the target when needed and then, through
        /// AttackSequenceSetupCallback, moves on to the setup-complete stage.
        /// </summary>
        public void OnAttackSequenceBegin(MessageCenterMessage message)
        {
            // The cast assumes only begin messages arrive here, as this handler is only subscribed
            // to that message type; any other message type would throw InvalidCastException.
            int id = ((AttackSequenceBeginMessage) message).sequenceId;
            AttackSequence sequence = GetAttackSequence(id);
            // An unknown id means the sequence was never created or was already removed; the
            // handler logs and throws instead of carrying on without a sequence.
            if (sequence == null)
            {
                logger.LogError($"[OnAttackSequenceBegin] invalid sequence ID: {id}");
                throw new ArgumentNullException("OnAttackSequenceBegin received invalid sequenceID: " + id);
            }

            if (logger.IsDebugEnabled)
                logger.Log($"[OnAttackSequenceBegin] ID {id}. {sequence.attacker.DisplayName} ({sequence.attacker.GUID}) attacking {sequence.chosenTarget.DisplayName} ({sequence.chosenTarget.GUID})");
            else if (logger.IsLogEnabled)
                logger.Log($"[OnAttackSequenceBegin] ID {id}. {sequence.attacker.DisplayName} attacking {sequence.chosenTarget.DisplayName}");

            if(AttackDirector.hitminLogger.IsLogEnabled)
                AttackDirector.hitminLogger.Log($"{sequence.attacker.DisplayName} targets a {sequence.chosenTarget.DisplayName}");

            // Before turning, the attacker's VFX collider is disabled and mech random idle
            // animations are paused. OnAttackComplete turns the idles back on after the attack.
            if (shouldFaceTarget(sequence.attacker))
            {
                logger.LogDebug("[OnAttackSequenceBegin] needs to face target!");
                
                sequence.attacker.GameRep.SetVFXColliderEnabled(false);
                MechRepresentation mechRep = sequence.attacker.GameRep as MechRepresentation;
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(false);
                }

                // Ranged attacks wait for FaceTarget to finish and pass
                // AttackSequenceSetupCallback as its callback, with both ids. Melee attacks call
                // the callback at once, although the collider and idle changes above still apply
                // to them.
                if (!sequence.isMelee)
                {
                    sequence.attacker.GameRep.FaceTarget(false, sequence.chosenTarget, 0.5f, sequence.stackItemUID, sequence.id, sequence.isMelee, AttackSequenceSetupCallback);
                }
                else
                {
                    AttackSequenceSetupCallback(sequence.stackItemUID, id);
                }
            }
            else
            {
                logger.LogDebug("[OnAttackSequenceBegin] no need to face target!");
                AttackSequenceSetupCallback(sequence.stackItemUID, id);
            }
            
        }

        /// <summary>
        /// Facing is skipped when the actor has no visual representation or is a vehicle whose
        /// chassis movement type is Aerospace; every other actor turns to face.
        /// </summary>
        private bool shouldFaceTarget(AbstractActor actor)
        {
            if (actor.GameRep == null)
            {
                return false;
            }

            Vehicle v = (actor as Vehicle);
            if ((v != null) && (v.VehicleDef.Chassis.movementType == VehicleMovementType.Aerospace))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Decides how the setup-complete message goes out. For a first-index ranged sequence it is
        /// handed to a voice-over queue together with pre-fire callouts; otherwise it is published
        /// at once.
        /// </summary>
        public void AttackSequenceSetupCallback(int stackItemUID, int sequenceId)
        {
            logger.Log($"[AttackSequenceSetupCallback]");

            // Unlike the message handlers, this method does not test for a missing sequence, so
            // the sequence must still be registered under sequenceId when the callback runs.
            AttackSequence sequence = GetAttackSequence(sequenceId);
            AttackSequenceSetupCompleteMessage attackSetupCompleteMessage = new AttackSequenceSetupCompleteMessage(stackItemUID, sequenceId);
            // Only non-melee sequences with attackSequenceIdx of 0 or lower get pre-fire voice
            // lines. Any higher index, and every melee attack, goes to the else branch and
            // publishes setup-complete directly.
            if (!sequence.isMelee && sequence.attackSequenceIdx < 1)
            {
                AttackDirection attackDirection = Combat.HitLocation.GetAttackDirection(sequence.attackPosition, sequence.chosenTarget);
                // Counts as an alpha strike when the sequence fires at least as many weapons as
                // the attacker carries, e.g. 5 selected of 5 owned; 4 of 5 does not.
                bool isAlphaStrike = (sequence.TotalWeaponCount >= sequence.attacker.Weapons.Count);
                bool VOAttackerIsTurret = sequence.attacker is Turret;
                bool VOTargetIsTurret = sequence.chosenTarget is Turret;
                bool VOTargetIsBuilding = sequence.chosenTarget is Building;
                // The queue id embeds the stack item and sequence ids and ends in
                // _prefireComplete, so concurrent sequences get separate queues. The
                // setup-complete message is handed to the queue along with the configured pre-fire
                // duration instead of being published here.
                string VOQueueId = $"AttackSequence_{stackItemUID}_{sequenceId}_prefireComplete";
                AudioEventManager.CreateVOQueue(VOQueueId, AudioEventManager.AudioConstants.AttackPreFireDuration, attackSetupCompleteMessage);

                // queue chosen VO events. Order is set to preserve priority

                // Multi-target, structure and alpha strike VO events
                if (sequence.numTargets > 1)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_MultiTarget,sequence.attacker);
                }
                else if (VOTargetIsBuilding)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Structure,sequence.attacker);
                }
                else if (isAlphaStrike)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Alpha,sequence.attacker);
                }
                // Directional Approach VO event, ignored if the target is a turret since they don't have a back arc
                else if (attackDirection == AttackDirection.FromBack && !VOTargetIsTurret)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Rear,sequence.attacker);
                }
                else
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Fire,sequence.attacker);
                }

                // If attacking from the back, add enemy flank VO event.
                // We don't call it if it's from a turret
                if (!VOAttackerIsTurret && attackDirection == AttackDirection.FromBack)
                {
                    // The flank callout is queued for the target rather than the attacker.
                    // attackedActor is null when the target is not an AbstractActor, and it is
                    // passed on unchanged.
                    AbstractActor attackedActor = sequence.chosenTarget as AbstractActor;
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.EnemySpotted_Flank, attackedActor);
                }

                AudioEventManager.StartVOQueue(0);
            }
            else
            {
                // send message out without delay.
                Combat.MessageCenter.PublishMessage(attackSetupCompleteMessage);
            }
        }

        /// <summary>
        /// Second outer stage. It starts group 0 by publishing a group-begin message that the
        /// sequence's OnAttackSequenceGroupBegin picks up. If there is nothing to fire, it resolves
        /// the attack on the target and ends the sequence at once.
        /// </summary>
        public void OnAttackSequenceSetupComplete(MessageCenterMessage message)
        {
            int id = ((AttackSequenceSetupCompleteMessage)message).sequenceId;
            AttackSequence sequence = GetAttackSequence(id);
            if (sequence == null)
            {
                logger.LogError($"[OnAttackSequenceSetupComplete] invalid sequence ID: {id}");
                throw new ArgumentNullException("OnAttackSequenceSetupComplete received invalid sequenceID: " + id);
            }

            if (logger.IsDebugEnabled)
                logger.LogDebug($"[OnAttackSequenceSetupComplete] ID {id}. Group {sequence.currentFiringGroup} of {sequence.weaponGroupCount}. Has weapons? {sequence.HasWeapons}");
            else if (logger.IsLogEnabled)
                logger.Log($"[OnAttackSequenceSetupComplete] ID {id}");

            // currentFiringGroup is 0 on the normal path. With 0 selected weapons the first test
            // is 0 <= 0, but HasWeapons is false, so the else branch runs because
            // SortSelectedWeapons made no groups.
            if (sequence.currentFiringGroup <= sequence.weaponGroupCount && sequence.HasWeapons)
            {
                AttackSequenceGroupBeginMessage groupBeginMsg = new AttackSequenceGroupBeginMessage(sequence.stackItemUID, id, sequence.currentFiringGroup);
                Combat.MessageCenter.PublishMessage(groupBeginMsg);
            }
            else
            {
                logger.LogWarning("OnAttackSequenceSetupComplete had invalid weaponGroup count- currentFiringGroup: " + sequence.currentFiringGroup + ", weaponGroupCount: " + sequence.weaponGroupCount);
                AttackSequenceEndMessage seqEndMessage = new AttackSequenceEndMessage(sequence.stackItemUID, id);
                // The normal path resolves every affected target in OnAttackSequenceGroupEnd,
                // which never runs here, so this branch resolves the chosen target directly. The
                // end message then leads to OnAttackSequenceEnd as usual.
                sequence.chosenTarget.ResolveAttackSequence(sequence.attacker.GUID, id, sequence.stackItemUID, Combat.HitLocation.GetAttackDirection(sequence.attackPosition, sequence.chosenTarget));
                Combat.MessageCenter.PublishMessage(seqEndMessage);
            }
        }

        /// <summary>
        /// Third outer stage, after the last group. It queues post-attack voice lines and applies
        /// morale, heat floaties and reaction messages. It then hands the attack-complete message
        /// to a voice-over queue instead of publishing it, and that message is what
        /// OnAttackComplete handles.
        /// </summary>
        public void OnAttackSequenceEnd(MessageCenterMessage message)
        {
            AttackSequenceEndMessage seqEndMessage = (AttackSequenceEndMessage)message;
            int id = seqEndMessage.sequenceId;
            AttackSequence sequence = GetAttackSequence(id);
            if (sequence == null)
            {
                logger.LogError($"[OnAttackSequenceEnd] invalid sequence ID: {id}");
                throw new ArgumentNullException("OnAttackSequenceEnd received invalid sequenceID: " + id);
            }

            if (logger.IsLogEnabled)
                logger.Log($"[OnAttackSequenceEnd] ID {id}");

            // Built now but not published here; it goes into the queue created below along with
            // the after-completion duration.
            AttackCompleteMessage attackCompleteMessage = new AttackCompleteMessage(sequence.stackItemUID, id, sequence);

            string VOQueueId = $"AttackSequence_{seqEndMessage.stackItemUID}_{seqEndMessage.sequenceId}_attackComplete";
            AudioEventManager.CreateVOQueue(VOQueueId, AudioEventManager.AudioConstants.AttackAfterCompletionDuration, attackCompleteMessage);
            // only queue these type of VO events if only one weapon target
            if (allAttackSequences.Count <= 1)
            {
                // The ending sequence is still in allAttackSequences, so a count of 1 means no
                // other sequence is live. When others are running, the kill, crit, miss, ammo and
                // morale handling below is skipped for this sequence. The callout is picked in
                // priority order: a kill, typed by vehicle, turret, building or other; else crits
                // on the chosen target; else a complete miss. A hit without crits or a kill queues
                // none of these.
                if (sequence.chosenTarget.IsDead)
                {
                    Vehicle vTarget = sequence.chosenTarget as Vehicle;
                    Turret tTarget = sequence.chosenTarget as Turret;
                    Building bTarget = sequence.chosenTarget as Building;
                    if (vTarget != null)
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Kill_Vehicle, sequence.attacker);
                    }
                    else if(tTarget != null)
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Kill_Turret, sequence.attacker);
                    }
                    else if (bTarget != null)
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Kill_Building, sequence.attacker);
                    }
                    else
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Kill, sequence.attacker);
                    }
                }
                else if (sequence.GetAttackCritsCount(sequence.chosenTarget.GUID) > 0)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Critical, sequence.attacker);
                }
                else if (sequence.attackCompletelyMissed)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AttackTarget_Miss, sequence.attacker);
                }

                ResolveSequenceAmmoDepletion(VOQueueId, sequence);

                ResolveSequenceMorale(VOQueueId, sequence);
            }

            // Runs whether or not other sequences are live, so damaged player units and heat
            // floaties are handled for every sequence.
            ResolveSequenceTookDamage(VOQueueId, sequence);


            // Turns off the target collider that the AttackSequence constructor enabled.
            if (sequence.chosenTarget.GameRep != null)
            {
                sequence.chosenTarget.GameRep.SetVFXColliderEnabled(false);
            }

            // Alert the affected targets that an attack has resolved so that reactions can occur. 
            for (int i = 0; i < sequence.allAffectedTargetIds.Count; i++)
            {
                // One ActorAttackedMessage is sent per affected target id, including the chosen
                // target, which the constructor always adds first.
                ActorAttackedMessage victimMessage = new ActorAttackedMessage(sequence.attacker.GUID, sequence.allAffectedTargetIds[i]);
                Combat.MessageCenter.PublishMessage(victimMessage);
            }
            AudioEventManager.StartVOQueue(3);
        }

        /// <summary>
        /// Picks the attacker's ammo voice line. It collects each distinct ammo category left at
        /// zero ammo or less by the selected weapons, then queues at most one event for them.
        /// </summary>
        private void ResolveSequenceAmmoDepletion(string VOQueueId, AttackSequence sequence)
        {
            // queue VO event - Ammo flags resolved in weapon processing, we check what is depleted then pick only one event to play.
            List<long> ammoTypesDepleted = new List<long>();
            List<AmmoCategoryValue> ammoAmmoCategoryValuesDepleted = new List<AmmoCategoryValue>();
            for (int i = 0; i < sequence.allSelectedWeapons.Count; i++)
            {
                Weapon weapon = sequence.allSelectedWeapons[i];
                // Weapons without a set ammo category are skipped. A category is recorded once
                // even if several weapons share it, e.g. two weapons on the same empty category
                // give a count of 1.
                if (!weapon.AmmoCategoryValue.Is_NotSet && weapon.CurrentAmmo <= 0)
                {
                    if (!ammoTypesDepleted.Contains(weapon.AmmoCategoryValue.AmmoCategoryID))
                    {
                        ammoTypesDepleted.Add(weapon.AmmoCategoryValue.AmmoCategoryID);
                        ammoAmmoCategoryValuesDepleted.Add(weapon.AmmoCategoryValue);
                    }
                }
            }

            // play the auto select unless gamerep doesn't exist
            if (sequence.attacker.GameRep != null)
            {
                // The two lists always grow together, so this branch means 2 or more empty
                // categories and the next one means exactly one. A single category uses its own
                // event when GetVOEventsEnum returns one, otherwise the multiple-depleted event.
                // Nothing is queued when the attacker has no GameRep, although the lists are still
                // built.
                if (ammoTypesDepleted.Count > 1)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AmmoDepleted_Multiple, sequence.attacker);
                }
                // If there is only one ammo type, we play that VO event, or multiple event or no event
                else if (ammoAmmoCategoryValuesDepleted.Count > 0)
                {
                    VOEvents? chosenAmmoVO = ammoAmmoCategoryValuesDepleted[0].GetVOEventsEnum();
                    if (chosenAmmoVO != null)
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, (VOEvents)chosenAmmoVO, sequence.attacker);
                    }
                    else
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AmmoDepleted_Multiple, sequence.attacker);
                    }
                }
            }
        }

        /// <summary>
        /// Walks every affected target. Living actors on a team the local player controls get a
        /// took-damage voice line. Any mech flagged for heat damage in this sequence, whose
        /// TempHeat is above 0, shows a heat floatie and publishes its heat sequence.
        /// </summary>
        private void ResolveSequenceTookDamage(string VOQueueId, AttackSequence sequence)
        {
            for (int i = 0; i < sequence.allAffectedTargetIds.Count; i++)
            {
                ICombatant target = Combat.FindCombatantByGUID(sequence.allAffectedTargetIds[i]);
                // Player controlled units get to speak
                if (target != null && target.team.LocalPlayerControlsTeam && !target.IsDead)
                {
                    AbstractActor targetActor = target as AbstractActor;
                    if (targetActor != null)
                    {
                        ResolveActorTookDamageVO(VOQueueId, sequence, target, targetActor);
                    }
                }

                // This test sits outside the player-team check, so mechs on any team get the heat
                // floatie. A target that could not be found is null here, and the as-cast then
                // gives null.
                Mech mech = target as Mech;
                if (mech != null && sequence.GetAttackDidHeatDamage(mech.GUID) && mech.TempHeat > 0)
                {
                    // Heat damage should only apply to Mechs for the time being
                    Combat.MessageCenter.PublishMessage(new FloatieMessage(sequence.attacker.GUID, mech.GUID, new Localize.Text("+{0} HEAT", mech.TempHeat), FloatieMessage.MessageNature.Debuff));
                    mech.GenerateAndPublishHeatSequence(sequence.id, false, false, sequence.attacker.GUID);
                }
            }
        }

        /// <summary>
        /// Chooses at most one took-damage voice line for a player unit, in strict priority: weapon
        /// crits, then ammo crits, then a destroyed leg, then any crit, then structure damage, then
        /// heavy damage, then light damage. Every tier except light damage also switches the
        /// pilot's dialog to dark.
        /// </summary>
        private void ResolveActorTookDamageVO(string VOQueueId, AttackSequence sequence, ICombatant target, AbstractActor targetActor)
        {
            bool activateDarkPilotVOSwitch = false;
            // Both getters hand back an empty list when the target has no entry, so testing Count
            // works for any target.
            List<Weapon> damageFloatieInfo = sequence.GetAttackWeaponCrits(target.GUID);
            List<AmmunitionBox> damageAmmoInfo = sequence.GetAttackAmmoCrits(target.GUID);
            // play most impactful sound - always show weapon damage over ammo damage
            if (damageFloatieInfo.Count > 0)
            {
                activateDarkPilotVOSwitch = true;
                // allWeaponsDepleted stays true only if every weapon the unit carries is disabled
                // or out of ammo. A single usable, loaded weapon clears it; e.g. 3 weapons of
                // which 1 is intact and loaded gives false.
                bool allWeaponsDepleted = true;
                List<Weapon> mWeapons = targetActor.Weapons;
                for (int k = 0; k < mWeapons.Count; k++)
                {
                    if (!mWeapons[k].IsDisabled && mWeapons[k].HasAmmo)
                    {
                        // there are weapons left that weren't damaged (or depleted), we go through other options and break
                        allWeaponsDepleted = false;
                        break;
                    }
                }

                // A critical weapon loss is any crit weapon whose DamageLevel enum value is above
                // 2; the first such weapon ends the scan.
                bool loseCriticalWeaponCheck = false;
                for (int l = 0; l < damageFloatieInfo.Count; l++)
                {
                    if ((int)damageFloatieInfo[l].DamageLevel > 2)
                    {
                        loseCriticalWeaponCheck = true;
                        break;
                    }
                }

                // play all weapons depleted if all weapons out
                if (allWeaponsDepleted)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_WeaponLost_All, targetActor);
                }
                // lose critical weapon VO event
                else if (loseCriticalWeaponCheck)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_WeaponLost, targetActor);
                }
                //generic weapon hit if no critical weapons lost
                else
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_Critical, targetActor);
                }
            }
            // ammo hit - only considered if no weapons damaged
            else if (damageAmmoInfo.Count > 0)
            {
                activateDarkPilotVOSwitch = true;
                // add each ammo type to this
                List<long> ammoTypesDamaged = new List<long>();
                List<AmmoCategoryValue> ammoAmmoCategoryValuesDamaged = new List<AmmoCategoryValue>();
                // For each crit ammo box, its category counts as gone only if no box of that
                // category on the unit is still Functional with ammo left. A category is counted
                // once however many of its boxes were hit. Two or more gone categories then use
                // the multiple-depleted line. Exactly one uses that category's own event, falling
                // back to the multiple line when GetVOEventsEnum returns null. A crit on a box
                // whose category still has good boxes queues nothing.
                for (int k = 0; k < damageAmmoInfo.Count; k++)
                {
                    AmmunitionBox box = damageAmmoInfo[k];
                    // if any ammo type has an undamaged box remaining, we don't count that ammo type as depleted
                    bool typeHasUndamagedBoxes = false;
                    // loop through all ammo boxes checking for damage...much safer method
                    for (int i = 0; i < targetActor.ammoBoxes.Count; i++)
                    {
                        AmmunitionBox checkBox = targetActor.ammoBoxes[i];
                        if (checkBox.ammoCategoryValue.Equals(box.ammoCategoryValue) && checkBox.DamageLevel == ComponentDamageLevel.Functional && checkBox.CurrentAmmo > 0)
                        {
                            // we know we have a matching ammo type that wasn't damaged
                            typeHasUndamagedBoxes = true;
                            break;
                        }
                    }

                    if (!typeHasUndamagedBoxes)
                    {
                        if (!ammoTypesDamaged.Contains(box.ammoCategoryValue.AmmoCategoryID))
                        {
                            ammoTypesDamaged.Add(box.ammoCategoryValue.AmmoCategoryID);
                            ammoAmmoCategoryValuesDamaged.Add(box.ammoCategoryValue);
                        }
                    }
                }

                // play either all depleted, individual ammo depleted or generic ammo damaged
                if (ammoTypesDamaged.Count > 1)
                {
                    AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AmmoDepleted_Multiple, targetActor);
                }
                // play whatever event is associated with that ammo type
                else if (ammoAmmoCategoryValuesDamaged.Count > 0)
                {
                    VOEvents? chosenAmmoVO = ammoAmmoCategoryValuesDamaged[0].GetVOEventsEnum();
                    if (chosenAmmoVO != null)
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, (VOEvents)chosenAmmoVO, sequence.attacker);
                    }
                    else
                    {
                        AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.AmmoDepleted_Multiple, sequence.attacker);
                    }

                }
            }
            // only play these other events if above two are not being played
            else if (sequence.GetAttackDestroyedLeg(target.GUID))
            {
                // A destroyed leg only switches the pilot's dialog to dark; no event is queued for
                // it here.
                activateDarkPilotVOSwitch = true;
            }
            else if (sequence.GetAttackCritsCount(target.GUID) > 0)
            {
                activateDarkPilotVOSwitch = true;
                AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_Critical, targetActor);
            }
            else if (sequence.GetStructureDamageDealt(target.GUID) > 0.0f)
            {
                activateDarkPilotVOSwitch = true;
                AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_Internal, targetActor);
            }
            else if (sequence.cumulativeDamage >= Combat.Constants.ResolutionConstants.HeavyDamageThreshold || sequence.GetLowArmorStruck(target.GUID))
            {
                // cumulativeDamage is the sequence's total on the chosen target, not on this unit.
                // For example, if the threshold were 40, a sequence total of 45 counts as heavy
                // even for a secondary unit that was only grazed. Striking low armor counts as
                // heavy at any damage.
                activateDarkPilotVOSwitch = true;
                AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_Heavy, targetActor);
            }
            else if (sequence.cumulativeDamage > 0.0f)
            {     
                // Light damage is the only tier that leaves the pilot dialog switch untouched.
                AudioEventManager.QueueVOEvent(VOQueueId, VOEvents.TakeDamage_Light, targetActor);
            }

            // set ghost pilot vo on event
            if (activateDarkPilotVOSwitch)
            {
                AudioEventManager.SetPilotVOSwitch<AudioSwitch_dialog_dark_light>(AudioSwitch_dialog_dark_light.dark, targetActor);
            }
        }

        private void ResolveSequenceMorale(string VOQueueId, AttackSequence sequence)
        {
            Dictionary<Team, int> moraleChanges = new Dictionary<Team, int>();
            // The attacker's team is seeded with 0, so the final moraleChanges[attackerTeam]
            // lookup always finds a key even if nothing else added one.
            moraleChanges.Add(sequence.attacker.team, 0);

            Team attackerTeam = sequence.attacker.team;
            MoraleConstantsDef moraleDef = Combat.Constants.GetActiveMoraleDef(Combat);
            bool attackCausedCrit = false;
            bool attackCausedAmmoExplosion = false;
            bool attackDestroyedWeapon = false;
            bool attackDestroyedAnyLocation = false;
            bool attackDealtMinorityArmor = false;
            bool attackCausedKnockdown = false;
            bool attackDidDFADamage = false;

            for (int j = 0; j < sequence.allAffectedTargetIds.Count; j++)
            {
                ICombatant target = Combat.FindCombatantByGUID(sequence.allAffectedTargetIds[j]);
                // Buildings and targets that can no longer be found never change morale.
                if (target == null || target.UnitType == UnitType.Building)
                {
                    continue;
                }

                string targetGUID = target.GUID;
                Team targetTeam = target.team;
                if (!moraleChanges.ContainsKey(targetTeam))
                {
                    moraleChanges.Add(targetTeam, 0);
                }

                bool targetAlliedToAttacker = target.team.IsFriendly(sequence.attacker.team);
                bool isSameTeam = attackerTeam == targetTeam;

                // attack got a crit
                if (!attackCausedCrit && sequence.GetAttackCritsCount(targetGUID) > 0)
                {
                    // A crit raises only the attacker team's morale, and only when the target is
                    // an enemy. The flag is still set for a friendly target, so a crit on an ally
                    // earlier in the list uses up the crit bonus for the rest of the loop.
                    attackCausedCrit = true;
                    attackLogger.Log($"MORALE: attack caused critical hit (+{moraleDef.ChangeEnemyCrit})");

                    //Crit morale only affects enemy teams; not the target team, not allied teams
                    if (!targetAlliedToAttacker && !isSameTeam)
                    {
                        ModifyPendingMoraleForTeam(ref moraleChanges, attackerTeam, moraleDef.ChangeEnemyCrit);
                    }
                }

                // attack caused ammo explosion
                if (!attackCausedAmmoExplosion && sequence.GetAttackCausedAmmoExplosion(targetGUID))
                {
                    attackCausedAmmoExplosion = true;
                    attackLogger.Log($"MORALE: attack caused ammo explosion (+{moraleDef.ChangeEnemyAmmoExplodes}/{moraleDef.ChangeAllyAmmoExplodes})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyAmmoExplodes, moraleDef.ChangeAllyAmmoExplodes, targetAlliedToAttacker, isSameTeam);
                }

                // attack destroyed a weapon
                if (!attackDestroyedWeapon && sequence.GetAttackDestroyedWeapon(targetGUID))
                {
                    attackDestroyedWeapon = true;
                    attackLogger.Log($"MORALE: attack destroyed weapon (+{moraleDef.ChangeEnemyWeaponDestroyed}/{moraleDef.ChangeAllyWeaponDestroyed})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyWeaponDestroyed, moraleDef.ChangeAllyWeaponDestroyed, targetAlliedToAttacker, isSameTeam);
                }

                // attack destroyed any location
                if (!attackDestroyedAnyLocation && sequence.GetAttackDestroyedAnyLocation(targetGUID))
                {
                    attackDestroyedAnyLocation = true;
                    attackLogger.Log($"MORALE: attack destroyed location (+{moraleDef.ChangeEnemyLocationDestroyed}/{moraleDef.ChangeAllyLocationDestroyed})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyLocationDestroyed, moraleDef.ChangeAllyLocationDestroyed, targetAlliedToAttacker, isSameTeam);
                }

                // attack caused considerable armor damage
                if (sequence.GetArmorDamageDealt(targetGUID) > target.StartingArmor * moraleDef.ThresholdMajorArmor)
                {
                    // Compared with the target's starting armor, e.g. StartingArmor 200 with
                    // ThresholdMajorArmor 0.3 needs more than 60 armor damage. This tier has no
                    // once-only flag, so it applies to every qualifying target, and when it fires,
                    // the minor tier below is skipped for that target.
                    attackLogger.Log($"MORALE: attack damaged more than {moraleDef.ThresholdMajorArmor * 100f}% of starting armor (+{moraleDef.ChangeEnemyMajorArmorDamage}/{moraleDef.ChangeAllyMajorArmorDamage})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyMajorArmorDamage, moraleDef.ChangeAllyMajorArmorDamage, targetAlliedToAttacker, isSameTeam);
                }

                // attack caused armor damage
                else if (!attackDealtMinorityArmor && sequence.GetArmorDamageDealt(targetGUID) > target.StartingArmor * moraleDef.ThresholdMinorArmor)
                {
                    // Minor armor damage counts once per sequence, and only for a target that did
                    // not pass the major threshold.
                    attackDealtMinorityArmor = true;
                    attackLogger.Log($"MORALE: attack damaged more than {moraleDef.ThresholdMinorArmor * 100f}% of starting armor (+{moraleDef.ChangeEnemyMinorArmorDamage})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyMinorArmorDamage, moraleDef.ChangeAllyMinorArmorDamage, targetAlliedToAttacker, isSameTeam);
                }

                // attack caused knockdown
                if (!attackCausedKnockdown && sequence.GetAttackCausedKnockdown(targetGUID))
                {
                    attackCausedKnockdown = true;
                    attackLogger.Log($"MORALE: attack caused knockdown (+{moraleDef.ChangeEnemyKnockedDown}/{moraleDef.ChangeAllyKnockedDown})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeEnemyKnockedDown, moraleDef.ChangeAllyKnockedDown, targetAlliedToAttacker, isSameTeam);
                }

                // attack was successful DFA
                if (!attackDidDFADamage && sequence.meleeAttackType == MeleeAttackType.DFA && sequence.GetAttackDidDamage(targetGUID))
                {
                    // DFA credit needs the sequence's melee type to be DFA and some damage to have
                    // landed on this target; it counts once per sequence.
                    attackDidDFADamage = true;
                    attackLogger.Log($"MORALE: attack was succesful DFA (+{moraleDef.ChangeDFADealt}/{moraleDef.ChangeDFAReceived})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        moraleDef.ChangeDFADealt, moraleDef.ChangeDFAReceived, targetAlliedToAttacker, isSameTeam);
                }

                // attack destroyed someone
                if (target.IsDead)
                {
                    // A kill gives a bonus by weight class for mechs and vehicles. Turrets take
                    // the light enemy bonus and no ally bonus. Any other unit, or a weight class
                    // outside the four cases, gives 0 and 0, but it is still passed through and
                    // logged.
                    Mech mech = target as Mech;
                    Vehicle vehicle = target as Vehicle;
                    Turret turret = target as Turret;
                    int enemyBonus = 0;
                    int allyBonus = 0;
                    if (mech != null)
                    {
                        switch (mech.weightClass)
                        {
                            case WeightClass.LIGHT:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedLight;
                                allyBonus = moraleDef.ChangeAllyDestroyedLight;
                                break;
                            case WeightClass.MEDIUM:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedMedium;
                                allyBonus = moraleDef.ChangeAllyDestroyedMedium;
                                break;
                            case WeightClass.HEAVY:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedHeavy;
                                allyBonus = moraleDef.ChangeAllyDestroyedHeavy;
                                break;
                            case WeightClass.ASSAULT:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedAssault;
                                allyBonus = moraleDef.ChangeAllyDestroyedAssault;
                                break;
                            default:
                                break;
                        }
                    }

                    if (vehicle != null)
                    {
                        switch (vehicle.weightClass)
                        {
                            case WeightClass.LIGHT:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedLight;
                                allyBonus = moraleDef.ChangeAllyDestroyedLight;
                                break;
                            case WeightClass.MEDIUM:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedMedium;
                                allyBonus = moraleDef.ChangeAllyDestroyedMedium;
                                break;
                            case WeightClass.HEAVY:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedHeavy;
                                allyBonus = moraleDef.ChangeAllyDestroyedHeavy;
                                break;
                            case WeightClass.ASSAULT:
                                enemyBonus = moraleDef.ChangeEnemyDestroyedAssault;
                                allyBonus = moraleDef.ChangeAllyDestroyedAssault;
                                break;
                            default:
                                break;
                        }
                    }

                    if (turret != null)
                    {
                        enemyBonus = moraleDef.ChangeEnemyDestroyedLight;
                    }

                    attackLogger.Log($"MORALE: target killed (+{enemyBonus}/{allyBonus})");
                    ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                        enemyBonus, allyBonus, targetAlliedToAttacker, isSameTeam);

                    // attack killed someone melee'ing
                    if (sequence.isMelee)
                    {
                        // A melee kill adds a further bonus on top of the weight-class bonus.
                        attackLogger.Log($"MORALE: target killed via melee (+{moraleDef.ChangeEnemyDestroyedMeleeAdditional}/{moraleDef.ChangeAllyDestroyedMeleeAdditional})");
                        ModifyPendingMorale(ref moraleChanges, attackerTeam, targetTeam,
                            moraleDef.ChangeEnemyDestroyedMeleeAdditional, moraleDef.ChangeAllyDestroyedMeleeAdditional, targetAlliedToAttacker, isSameTeam);
                    }
                }
            }

            //hit percentage morale
            if (sequence.RatioSuccessfulHits > moraleDef.ThresholdMajorityHit)
            {
                // RatioSuccessfulHits is hits over shots fired; 7 hits of 10 shots gives 0.7,
                // which passes a ThresholdMajorityHit of 0.5. With no shots fired the ratio is
                // 0/0, a float NaN, so this comparison and the miss comparison below are both
                // false.
                attackLogger.Log($"MORALE: attack hit more than {moraleDef.ThresholdMajorityHit * 100f}% of shots (+{moraleDef.ChangeMajorityAttackingShotsHit})");
                ModifyPendingMoraleForTeam(ref moraleChanges, attackerTeam,
                    moraleDef.ChangeMajorityAttackingShotsHit);
            }
            //if nothing else went off, and we missed most of our shots - bad times should have ensued
            if (moraleChanges[attackerTeam] == 0 && sequence.RatioSuccessfulHits < moraleDef.ThresholdMajorityMiss)
            {
                // The miss penalty applies only when the attacker team's pending total is exactly
                // 0 after everything above, so a gain cancelled by an equal loss also qualifies.
                ModifyPendingMoraleForTeam(ref moraleChanges, attackerTeam, moraleDef.ChangeMajorityAttackingShotsMiss);
            }

            // Every team is logged, but ModifyMorale is only called for teams whose total is not
            // 0.
            foreach (Team team in moraleChanges.Keys)
            {
                int changeAmount = moraleChanges[team];
                attackLogger.Log($"MORALE: {team.DisplayName} team change = {changeAmount:+#;-#} morale");

                if (changeAmount != 0)
                {
                    team.ModifyMorale(sequence, changeAmount);
                }
            }
        }

        /// <summary>
        /// Routes one event's morale by allegiance. An enemy target gives enemyAmount to the
        /// attacker team. A same-team or allied target gives allyAmount to the attacker team, and
        /// an allied target on a different team also gives allyAmount to that team. E.g. killing an
        /// allied team's unit with an ally bonus of -2 gives -2 to both teams.
        /// </summary>
        private void ModifyPendingMorale(ref Dictionary<Team, int> moraleChanges, Team attackerTeam, Team targetTeam, int enemyAmount, int allyAmount, bool targetAlliedToAttacker, bool isSameTeam)
        {
            //Not friendly, so modify enemy teams morale
            if (!targetAlliedToAttacker && !isSameTeam)
            {
                ModifyPendingMoraleForTeam(ref moraleChanges, attackerTeam, enemyAmount);
            }

            // our team, or our friendly team get the same bonus
            if (targetAlliedToAttacker || isSameTeam)
            {
                ModifyPendingMoraleForTeam(ref moraleChanges, attackerTeam, allyAmount);
            }

            //Friendly, but not ourself, so allies
            if (targetAlliedToAttacker && !isSameTeam)
            {
                ModifyPendingMoraleForTeam(ref moraleChanges, targetTeam, allyAmount);
            }
        }

        /// <summary>
        /// Adds amount to the team's pending total; a missing key is treated as 0 and created.
        /// </summary>
        private void ModifyPendingMoraleForTeam(ref Dictionary<Team, int> moraleChanges, Team team, int amount)
        {
            int currentChange = 0;
            moraleChanges.TryGetValue(team, out currentChange);

            currentChange += amount;
            moraleChanges[team] = currentChange;
        }

        /// <summary>
        /// Final stage. It restores facing and idle animations, refreshes team-health audio for the
        /// local player's side, and records stats and verification data. It then removes the
        /// sequence, which also unsubscribes its handlers.
        /// </summary>
        public void OnAttackComplete(MessageCenterMessage message)
        {
            AttackCompleteMessage attackComplete = (AttackCompleteMessage) message;
            int id = attackComplete.sequenceId;
            AttackSequence sequence = GetAttackSequence(id);
            if (sequence == null)
            {
                logger.LogError($"[OnAttackComplete] invalid sequence ID: {id}");
                throw new ArgumentNullException("OnAttackComplete received invalid sequenceID: " + id);
            }

            if (logger.IsLogEnabled)
                logger.Log($"[OnAttackComplete] ID {id}");

            // Attacker visuals are reset only when it has a GameRep, and the audio refresh for the
            // player's attacking team sits inside this test, so it is skipped without one.
            if (sequence.attacker.GameRep != null)
            {
                sequence.attacker.GameRep.ReturnToNeutralFacing(false, 0.5f, attackComplete.stackItemUID, attackComplete.sequenceId);
                sequence.attacker.GameRep.SetVFXColliderEnabled(false);
                MechRepresentation mechRep = sequence.attacker.GameRep as MechRepresentation;
                if (mechRep != null)
                {
                    mechRep.ToggleRandomIdles(true);
                }

                // Refresh our audio events if this was an attack from the player's team
                if (sequence.attacker.team.GUID == Combat.LocalPlayerTeamGuid)
                {
                    // Passes the team-health difference captured in the AttackSequence
                    // constructor, before any of this attack's damage was dealt.
                    sequence.attacker.team.RefreshTeamHealthPercentageAudioEvents(sequence.chosenTarget.team, sequence.previousTeamHealthDifference);
                }
            }

            if (sequence.chosenTarget.GameRep != null)
            {
                MechRepresentation targetMechRep = sequence.chosenTarget.GameRep as MechRepresentation;
                if (targetMechRep != null)
                {
                    targetMechRep.ToggleRandomIdles(true);
                }

                // Refresh our audio events if the target is from the player's team
                if (sequence.chosenTarget.team.GUID == Combat.LocalPlayerTeamGuid)
                {
                    sequence.chosenTarget.team.RefreshTeamHealthPercentageAudioEvents(sequence.attacker.team, sequence.previousTeamHealthDifference);
                }
            }

            // Resumes idle animations on every affected unit that can still be found and has a
            // representation, which covers secondary targets hit by stray shots.
            for (int i = 0; i < sequence.allAffectedTargetIds.Count; i++)
            {
                ICombatant combatant = Combat.FindCombatantByGUID(sequence.allAffectedTargetIds[i]);
                if (combatant == null || combatant.GameRep == null)
                {
                    continue;
                }

                MechRepresentation affectMechRep = combatant.GameRep as MechRepresentation;
                if (affectMechRep != null)
                {
                    affectMechRep.ToggleRandomIdles(true);
                }
            }

            // Both recorders read the sequence's flags and lists, so they run before
            // RemoveAttackSequence calls Cleanup on it.
            RecordAttackSequenceStats(sequence);
            Combat.MultiplayerGameVerification.RecordAttackSequence(sequence);
            
            RemoveAttackSequence(id);
        }

        /// <summary>
        /// Copies a summary of the finished sequence into the next free pooled StatsGatherer. It
        /// covers the attacker and target ids, round, phase, seed, per-target flags and damage,
        /// crit lists and hit total, then the per-impact records from RecordMechDamage.
        /// </summary>
        private void RecordAttackSequenceStats(AttackSequence attackSequence)
        {
            if (!recordStats)
                return;

            // The pool grows by one only when every existing gatherer is in use. E.g. with 3
            // pooled and 3 used, a fourth is added; after GetAttackSequenceStats resets the
            // counter, the same 3 are reused.
            if (usedRecordedAttackSequences >= recordedAttackSequences.Count)
            {
                recordedAttackSequences.Add(new StatsGatherer());
            }

            StatsGatherer stats = recordedAttackSequences[usedRecordedAttackSequences];
            usedRecordedAttackSequences++;
            stats.Clear();

            stats.Add("Attacker GUID", attackSequence.attacker.GUID);
            stats.Add("Target GUID", attackSequence.chosenTarget.GUID);

            TurnDirector turnDirector = Combat.TurnDirector;
            stats.Add("Current Round", turnDirector.CurrentRound);
            stats.Add("Current Phase", turnDirector.CurrentPhase);

            NetworkRandom rand = Combat.NetworkRandom;
            stats.Add("Current Seed", rand.seed);

            if (attackSequence.allAffectedTargetIds != null)
            {
                for (int i = 0; i < attackSequence.allAffectedTargetIds.Count; ++i)
                {
                    string targetId = attackSequence.allAffectedTargetIds[i];
                    // Null or empty ids are skipped, but the index i still advances, so the
                    // numbered affected-target keys can have gaps.
                    if (String.IsNullOrEmpty(targetId))
                        continue;

                    stats.Add(String.Format("All Affected Target IDs {0}", i), targetId);
                    stats.Add(String.Format("Attack Caused Ammo Explosion {0}", targetId), attackSequence.GetAttackCausedAmmoExplosion(targetId));
                    stats.Add(String.Format("Attack Crits {0}", targetId), attackSequence.GetAttackCritsCount(targetId));
                    stats.Add(String.Format("Attack Did Damage {0}", targetId), attackSequence.GetAttackDidDamage(targetId));
                    stats.Add(String.Format("Attack Armor Damage {0}", targetId), attackSequence.GetArmorDamageDealt(targetId));
                    stats.Add(String.Format("Attack Structure Damage {0}", targetId), attackSequence.GetStructureDamageDealt(targetId));
                    stats.Add(String.Format("Attack Destroyed Any Location {0}", targetId), attackSequence.GetAttackDestroyedAnyLocation(targetId));
                    stats.Add(String.Format("Attack Dealt Heat Damage {0}", targetId), attackSequence.GetAttackDidHeatDamage(targetId));
                    stats.Add(String.Format("Attack Caused Knockdown {0}", targetId), attackSequence.GetAttackCausedKnockdown(targetId));

                    List<Weapon> weaponCrits =  attackSequence.GetAttackWeaponCrits(targetId);
                    for (int j = 0; j < weaponCrits.Count; ++j)
                        stats.Add(String.Format("Attack Weapon Crits  {0}, {1}", targetId, j), weaponCrits[j]);

                    List<AmmunitionBox> ammoCrits = attackSequence.GetAttackAmmoCrits(targetId);
                    for (int k = 0; k < ammoCrits.Count; ++k)
                        stats.Add(String.Format("Attack Ammo Crits {0}, {1}", targetId, k), ammoCrits[k]);
                }
            }

            stats.Add("Attack Total Shots Hit", attackSequence.attackTotalShotsHit);
            
            stats.Add(attackSequence.GetRecordedMechDamageDictionary());
        }

        /// <summary>
        /// Turns the gatherers filled since the last call into one compare object, with one entry
        /// per sequence labelled by its position in the batch. It resets the used counter so the
        /// next batch overwrites the pool from index 0.
        /// </summary>
        public BaseStatsCompare GetAttackSequenceStats()
        {
            int numFrames = usedRecordedAttackSequences;
            usedRecordedAttackSequences = 0;

            MultiStatsCompare compare = new MultiStatsCompare();
            for (int i = 0; i < numFrames; i++)
            {
                Dictionary<string, string> dic = recordedAttackSequences[i].GetDictionary();
                StatsCompare singleCompare = new StatsCompare();
                singleCompare.SetData("Attack Sequence " + i, dic);
                compare.AddData(singleCompare);
            }
            return compare;
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown id, whether the sequence was never
        /// created or has already been removed.
        /// </summary>
        public AttackSequence GetAttackSequence(int id)
        {
            AttackSequence sequence = null;
            if (allAttackSequences.TryGetValue(id, out sequence))
            {
                return sequence;
            }
            return null;
        }

        /// <summary>
        /// A null attacker gives an empty list rather than null; otherwise every live sequence with
        /// this attacker is returned in dictionary enumeration order.
        /// </summary>
        public List<AttackSequence> GetAllAttackSequencesWithAttacker(ICombatant attacker)
        {
            List<AttackSequence> seqs = new List<AttackSequence>();
            if (attacker == null)
            {
                return seqs;
            }

            foreach (AttackSequence seq in allAttackSequences.Values)
            {
                if (seq.attacker == attacker)
                {
                    seqs.Add(seq);
                }
            }
            return seqs;
        }

        /// <summary>
        /// Same as GetAllAttackSequencesWithAttacker but matched on the chosen target only, so
        /// sequences where this combatant was only a secondary target are not returned.
        /// </summary>
        public List<AttackSequence> GetAllAttackSequencesWithTarget(ICombatant target)
        {
            List<AttackSequence> seqs = new List<AttackSequence>();
            if (target == null)
            {
                return seqs;
            }

            foreach (AttackSequence seq in allAttackSequences.Values)
            {
                if (seq.chosenTarget == target)
                {
                    seqs.Add(seq);
                }
            }
            return seqs;
        }

        /// <summary>
        /// Matches against each sequence's affected-target GUIDs, so it also finds sequences where
        /// the combatant was only struck by a stray shot or flagged through one of the Flag
        /// methods.
        /// </summary>
        public List<AttackSequence> GetAllAttackSequencesThatAffectCombatant(ICombatant combatant)
        {
            List<AttackSequence> seqs = new List<AttackSequence>();
            if (combatant == null)
            {
                return seqs;
            }

            foreach (AttackSequence seq in allAttackSequences.Values)
            {
                if (seq.allAffectedTargetIds.Contains(combatant.GUID))
                {
                    seqs.Add(seq);
                }
            }
            return seqs;
        }

        /// <summary>
        /// Serves random values for a weapon's later rolls from its sequence's per-weapon cache,
        /// continuing from where earlier draws stopped. Once the sequence is gone, it draws a fresh
        /// batch from NetworkRandom instead.
        /// </summary>
        public float[] GetRandomFromCache(WeaponHitInfo weaponHitInfo, int amount)
        {
            float[] RVs;
            AttackSequence sequence = GetAttackSequence(weaponHitInfo.attackSequenceId);
            if (sequence == null)
            {
                RVs = Combat.NetworkRandom.GetRandomCache(amount);
                attackLogger.LogDebug("Grabbing random cache from NetworkRandom because no sequence was found.");
            }
            else
                RVs = sequence.GetRandomNumbers(weaponHitInfo.attackGroupIndex, weaponHitInfo.attackWeaponIndex, amount);

            return RVs;
        }

        /// <summary>
        /// Variance counterpart of GetRandomFromCache: per-shot sums come from the sequence's
        /// cache, or a fresh fudge cache is taken from NetworkRandom when no sequence matches the
        /// hit info.
        /// </summary>
        public int[] GetVarianceSumsFromCache(WeaponHitInfo weaponHitInfo, int amount, Weapon weapon)
        {

            int[] Sums;
            AttackSequence sequence = GetAttackSequence(weaponHitInfo.attackSequenceId);
            if (sequence == null)
            {
                Sums = Combat.NetworkRandom.GetFudgeCache(amount);
                attackLogger.LogDebug("Grabbing variance cache from NetworkRandom because no sequence was found.");
            }
            else
                Sums = sequence.GetVarianceSums(weaponHitInfo.attackGroupIndex, weaponHitInfo.attackWeaponIndex, amount, weapon);

            return Sums;
        }

        /// <summary>
        /// Returns null once the sequence behind the hit info has been removed.
        /// </summary>
        public AbstractActor GetHitInfoAttacker(WeaponHitInfo hitInfo)
        {
            AttackSequence sequence = GetAttackSequence(hitInfo.attackSequenceId);
            if (sequence == null)
            {
                return null;
            }
            return sequence.attacker;
        }

        /// <summary>
        /// With hitIndex -1 (the default) or an index past the secondary id array, returns the
        /// sequence's chosen target. With an index inside the array it returns only that shot's
        /// secondary target, and null when that slot is empty, without falling back to the chosen
        /// target.
        /// </summary>
        public ICombatant GetHitInfoTarget(WeaponHitInfo hitInfo, int hitIndex = -1)
        {
            if (hitIndex >= 0 && hitInfo.secondaryTargetIds.Length > hitIndex)
            {
                if (!String.IsNullOrEmpty(hitInfo.secondaryTargetIds[hitIndex]))
                {
                    return Combat.FindCombatantByGUID(hitInfo.secondaryTargetIds[hitIndex]);
                }
                return null;
            }

            AttackSequence sequence = GetAttackSequence(hitInfo.attackSequenceId);
            if (sequence == null)
            {
                return null;
            }

            return sequence.chosenTarget;
        }

        public Weapon GetHitInfoWeapon(WeaponHitInfo hitInfo)
        {
            AttackSequence sequence = GetAttackSequence(hitInfo.attackSequenceId);
            if (sequence == null)
            {
                return null;
            }
            return sequence.GetWeapon(hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex);
        }

        /// <summary>
        /// Returns false when the id is not registered, so a second removal does nothing; otherwise
        /// delegates to the overload below.
        /// </summary>
        public bool RemoveAttackSequence(int id)
        {
            AttackSequence sequence = null;
            return allAttackSequences.TryGetValue(id, out sequence) && RemoveAttackSequence(sequence);
        }

        /// <summary>
        /// Removes by the sequence's own id and always runs Cleanup, returning true even if the id
        /// was not present.
        /// </summary>
        public bool RemoveAttackSequence(AttackSequence sequence)
        {
            allAttackSequences.Remove(sequence.id);
            sequence.Cleanup();
            return true;
        }

        /// <summary>
        /// An object for handling actions for each Attack
        /// </summary>
        public class AttackSequence
        {
            /// <summary>
            /// Sequence-level channel, separate from the director's, used for per-stage trace lines
            /// and for the warning about weapons that cannot fire at the target.
            /// </summary>
            [NonSerialized]
            [JsonIgnore]
            public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.AttackSequence", LogLevel.Log);

            // debug options
            private static bool UseWeightedHitNumbers = true; // helps us get closer to the intended hit quotas for net zero luck effect
            private static bool PrintDebugInfo = false; // prints debug during roll corrections to print readouts

            // random caching
            private const int RANDOM_ROLLS_PER_SHOT_PER_WEAPON = 6;
            /// <summary>
            /// A weapon's random cache holds RANDOM_ROLLS_PER_SHOT_PER_WEAPON values per shot plus
            /// these two fixed extras; GenerateRandomCache shows a worked size.
            /// </summary>
            private const int RANDOM_PILOT_ROLLS_PER_WEAPON = 2;
            private const int RANDOM_BUFFER_PER_WEAPON = 5;
            
            // hit rolls
            private const int WONT_FIRE_SHOT_COUNT = -1;
            /// <summary>
            /// Sentinels stored in numberOfShots: WONT_FIRE_SHOT_COUNT (-1) for a weapon that will
            /// not fire, and NO_AMMO_SHOT_COUNT (0) for one that would fire but got fewer than 1
            /// shot from PreFireWeapon. Any positive value is a real shot count.
            /// </summary>
            private const int NO_AMMO_SHOT_COUNT = 0;

            /// <summary>
            /// Mindless record of how much damage did each target receive
            /// </summary>
            private class MechDamage
            {
                public string mechGUID; //the GUID of the unit
                public int weaponGroupIndex;
                public int weaponIndex;
                public int hitIndex;
                public string weaponName;
                public int originalHitLocation; //where were we supposed to hit
                public ArmorLocation hitLocation; //where do we ACTUALLY hit
                public AttackImpactQuality impactQuality;
                public float totalDamage;
                /// <summary>
                /// This record's position in recordedMechDamage. It is used as the number in every
                /// stats key, so records from one sequence do not overwrite each other.
                /// </summary>
                public int index;
                
                /// <summary>
                /// Set only while AppendToStatsGatherer runs so that the Add helper can reach the
                /// gatherer; it is cleared again afterwards, so the record does not keep a
                /// reference to it.
                /// </summary>
                StatsGatherer statsGatherer;
                /// <summary>
                /// Writes every field as an "Impact &lt;index&gt; &lt;key&gt;" entry, e.g. record 3
                /// writes "Impact 3 Weapon Name". originalHitLocation is stored as an int and cast
                /// to ArmorLocation for display.
                /// </summary>
                public void AppendToStatsGatherer(StatsGatherer statsGatherer)
                {
                    this.statsGatherer = statsGatherer;
                    Add("Damaged GUID", mechGUID);
                    Add("Weapon Group Index", weaponGroupIndex);
                    Add("Weapon Index", weaponIndex);
                    Add("Hit Index", hitIndex);
                    Add("Weapon Name", weaponName);
                    Add("Original Hit Location", (ArmorLocation)originalHitLocation);
                    Add("Hit Location", hitLocation);
                    Add("Impact Quality", impactQuality);
                    Add("Remaining Damage", totalDamage);
                    this.statsGatherer = null;
                }

                void Add(string key, object value)
                {
                    string name = string.Format("Impact {0} {1}", index, key);
                    statsGatherer.Add(name, value);
                }            
            }
            /// <summary>
            /// Filled by RecordMechDamage only while the director is recording stats, and read by
            /// GetRecordedMechDamageDictionary.
            /// </summary>
            private List<MechDamage> recordedMechDamage = new List<MechDamage>();
            /// <summary>
            /// Shared by every GetRecordedMechDamageDictionary call and cleared first, so each call
            /// rebuilds it from all records made so far.
            /// </summary>
            private StatsGatherer damageStatsGatherer = new StatsGatherer();
            
            /// <summary>
            /// Number of firing groups: one per melee weapon plus one for all ranged weapons, or 0
            /// when no weapons were selected.
            /// </summary>
            public int weaponGroupCount
            {
                get { return sortedWeapons.Count;}
            }

            /// <summary> Any weapons selected? </summary>
            public bool HasWeapons { get { return allSelectedWeapons.Count > 0; } }
            public int TotalWeaponCount { get { return allSelectedWeapons.Count; } }

            /// <summary>
            /// Owning director, used to reach the combat state and to check whether stats are being
            /// recorded.
            /// </summary>
            public AttackDirector Director
            {
                get;
                private set;
            }

            /// <summary>
            /// Key in the director's dictionary. Every live sequence subscribes to the same message
            /// types, so each handler in this class compares the incoming sequence id with this one
            /// and ignores other sequences' messages.
            /// </summary>
            public int id;

            public int stackItemUID;

            public AbstractActor attacker;
            public ICombatant chosenTarget;
            public Vector3 attackPosition;
            public Quaternion attackRotation;
            public int attackSequenceIdx;
            /// <summary>
            /// Location a called shot aims at. It is passed to GetHitLocation, and its bonus
            /// multiplier decays after each hit in GetIndividualHits.
            /// </summary>
            public int calledShotLocation;
            public bool isMoraleAttack;

            public bool isMelee;
            public MeleeAttackType meleeAttackType;
            public bool isParentMelee;
            public bool indirectFire;
            /// <summary>
            /// Every unit touched by the attack, chosen target first, in the order they were first
            /// touched; null, empty and repeated ids are never added.
            /// </summary>
            public List<string> allAffectedTargetIds { get; private set; }
            /// <summary>
            /// Passed to GetToHitChance as the target count; the director also tests it above 1 to
            /// pick the multi-target callout.
            /// </summary>
            public int numTargets = 1;

            private List<string> allWeaponIds;

            /// <summary>
            /// Per [group][weapon] read cursor into randomCache; GetRandomNumber advances it by one
            /// for each value handed out.
            /// </summary>
            private int[][] randomCacheValuesUsed;
            /// <summary>
            /// Pre-drawn random floats indexed [group][weapon][roll], parallel to sortedWeapons.
            /// </summary>
            private float[][][] randomCache;

            /// <summary>
            /// Per [group][weapon] read cursor into varianceCache.
            /// </summary>
            private int[][] varianceCacheValuesUsed;
            /// <summary>
            /// Per-shot variance sums indexed [group][weapon][shot], one sum per ShotsWhenFired.
            /// </summary>
            private int[][][] varianceCache;

            /// <summary>
            /// Hit info prepared at construction, indexed [group][weapon]. A slot is null for a
            /// weapon that will not fire or got no shots.
            /// </summary>
            private WeaponHitInfo?[][] weaponHitInfo;
            /// <summary>
            /// Shot count per [group][weapon], holding either a real count or one of the two
            /// sentinels.
            /// </summary>
            private int[][] numberOfShots;

            /// <summary>
            /// The selected-weapon list passed to the constructor. SortSelectedWeapons reorders it
            /// in place, first by uid and then by damage.
            /// </summary>
            public List<Weapon> allSelectedWeapons;
            /// <summary>
            /// Firing groups: each melee weapon in its own single-item list, followed by one list
            /// of every ranged weapon.
            /// </summary>
            private List<List<Weapon>> sortedWeapons;

            #region Damage Tracking
            // Damage calculated at effect creation - created and doled out in EffectManager method
            public float cumulativeDamage = 0;
            #endregion

            #region Attack Complete Data
            /// <summary>
            /// Index of the group now firing. OnAttackSequenceGroupBegin sets it,
            /// OnAttackSequenceGroupEnd advances it, and OnAttackSequenceWeaponComplete reads it.
            /// </summary>
            public int currentFiringGroup = 0;
            /// <summary>
            /// Per-target outcome tables keyed by GUID. Each starts with an entry for the chosen
            /// target, gains keys through the Flag methods and is read through the Get methods,
            /// which return false, 0 or an empty list for unknown keys.
            /// </summary>
            private Dictionary<string, bool> attackDestroyedWeapon;
            private Dictionary<string, bool> attackCausedAmmoExplosion;
            private Dictionary<string, bool> attackContainsDodge;
            private Dictionary<string, int> attackCrits;
            private Dictionary<string, List<Weapon>> attackWeaponCrits;
            private Dictionary<string, List<AmmunitionBox>> attackAmmoCrits;
            private Dictionary<string, bool> attackDidDamage;
            private Dictionary<string, float> attackArmorDamage;
            private Dictionary<string, bool> lowArmorStruck;
            private Dictionary<string, float> attackStructureDamage;
            private Dictionary<string, bool> attackDestroyedLeg;
            private Dictionary<string, bool> attackDestroyedAnyLocation;
            private Dictionary<string, bool> attackDealtHeatDamage;
            private Dictionary<string, bool> attackCausedKnockdown;
            /// <summary>
            /// Holds back impact and resolve messages that arrive before they may be processed and
            /// tracks which ones have completed; OnAttackSequenceGroupEnd checks it before the
            /// sequence ends.
            /// </summary>
            private BattleTech.AttackDirectorHelpers.MessageCoordinator messageCoordinator = new BattleTech.AttackDirectorHelpers.MessageCoordinator();

            /// <summary>
            /// Starts true and is cleared in OnAttackSequenceResolveDamage once any weapon has a
            /// hit location on the chosen target.
            /// </summary>
            public bool attackCompletelyMissed {get; private set;}
            public bool attackDestroyedAttackerLeg {get; private set;}
            /// <summary>
            /// Shot tallies filled by FlagShotHit and FlagShotMissed as hit info is generated; a
            /// dodged shot counts as fired but not hit.
            /// </summary>
            public int attackTotalShotsFired {get; private set;}
            public int attackTotalShotsHit {get; private set;}
            /// <summary>
            /// Fraction of fired shots that hit, e.g. 3 hits of 4 shots is 0.75. It is computed in
            /// float, so 0 shots gives NaN rather than an exception.
            /// </summary>
            public float RatioSuccessfulHits
            {
                get { return attackTotalShotsHit / (float)attackTotalShotsFired; }
            }
            /// <summary>
            /// Team-health difference taken in the constructor. It is seen from the attacker team
            /// when that team is the local player's, and from the target team otherwise.
            /// </summary>
            public float previousTeamHealthDifference;
            #endregion

            /// <summary>
            /// Whether or not we experienced any MessageCoordinator failures while resolving this attack.
            /// This means that some amount of internal state was lost due to unexpected order of messages, but the game
            /// still 'works'
            /// </summary>
            public bool CoordinatedMesssagesSuccessful { get; private set; }

            /// <summary>
            /// Captures the attack and checks each weapon against the target, which only warns. It
            /// flags melee, enables the target's VFX collider and seeds every per-target table with
            /// the chosen target before running Init, which does the pre-rolling. The tables must
            /// exist first, because hit generation in Init flags dodges and affected targets.
            /// </summary>
            public AttackSequence(AttackDirector director, AbstractActor attacker, ICombatant target, Vector3 attackPosition,
                Quaternion attackRotation, int attackSequenceIdx, List<Weapon> selectedWeapons, MeleeAttackType meleeAttackType,
                int calledShotLocation, bool isMoraleAttack, int id, int stackItemUID)
            {
                this.Director = director;
                this.attacker = attacker;
                this.chosenTarget = target;
                this.attackPosition = attackPosition;
                this.attackRotation = attackRotation;
                this.attackSequenceIdx = attackSequenceIdx;
                this.calledShotLocation = calledShotLocation;
                this.allSelectedWeapons = selectedWeapons;
                this.isMoraleAttack = isMoraleAttack;

                this.id = id;
                this.stackItemUID = stackItemUID;
                this.currentFiringGroup = 0;

                // Taken before any damage from this attack, so OnAttackComplete can pass the
                // earlier difference to the audio refresh.
                if (attacker.team.GUID == director.Combat.LocalPlayerTeamGuid)
                {
                    previousTeamHealthDifference = attacker.team.CompareTeamHealthPercentages(target.team);
                } else
                {
                    previousTeamHealthDifference = target.team.CompareTeamHealthPercentages(attacker.team);
                }

                allWeaponIds = new List<string>();
                for (int i = 0; i < selectedWeapons.Count; ++i)
                {
                    allWeaponIds.Add(selectedWeapons[i].uid);
                    // A weapon that cannot fire at the target from this position only logs a
                    // warning; it stays selected and is grouped, pre-fired and rolled like the
                    // others.
                    if (!selectedWeapons[i].WillFireAtTargetFromPosition(target, attackPosition, attackRotation))
                    {
                        AttackDirector.AttackSequence.logger.LogWarning(string.Format("AttackSequence: Weapon {0} is firing at target {1}, but technically cannot fire at that target.", selectedWeapons[i].Name, target.DisplayName));
                    }
                }

                indirectFire = attacker.HasIndirectLOFToTargetUnit(attackPosition, attackRotation, target);

                // isMelee and meleeAttackType are only assigned here, so for NotSet isMelee stays
                // false and the meleeAttackType field keeps its default value.
                if (meleeAttackType != MeleeAttackType.NotSet)
                {
                    isMelee = true;
                    this.meleeAttackType = meleeAttackType;
                }

                if (target.GameRep != null)
                {
                    target.GameRep.SetVFXColliderEnabled(true);
                }

                this.attackDestroyedWeapon = new Dictionary<string, bool>();
                this.attackDestroyedWeapon.Add(target.GUID, false);
                this.attackCausedAmmoExplosion = new Dictionary<string, bool>();
                this.attackCausedAmmoExplosion.Add(target.GUID, false);
                this.attackContainsDodge = new Dictionary<string, bool>();
                this.attackContainsDodge.Add(target.GUID, false);
                this.attackCrits = new Dictionary<string, int>();
                this.attackCrits.Add(target.GUID, 0);
                this.attackWeaponCrits = new Dictionary<string, List<Weapon>>();
                this.attackWeaponCrits.Add(target.GUID, new List<Weapon>());
                this.attackAmmoCrits = new Dictionary<string, List<AmmunitionBox>>();
                this.attackAmmoCrits.Add(target.GUID, new List<AmmunitionBox>());
                this.attackDidDamage = new Dictionary<string, bool>();
                this.attackDidDamage.Add(target.GUID, false);
                this.attackArmorDamage = new Dictionary<string, float>();
                this.attackArmorDamage.Add(target.GUID, 0);
                this.lowArmorStruck = new Dictionary<string, bool>();
                this.lowArmorStruck.Add(target.GUID, false);
                this.attackStructureDamage = new Dictionary<string, float>();
                this.attackStructureDamage.Add(target.GUID, 0);
                this.attackDestroyedLeg = new Dictionary<string, bool>();
                this.attackDestroyedLeg.Add(target.GUID, false);
                this.attackDestroyedAnyLocation = new Dictionary<string, bool>();
                this.attackDestroyedAnyLocation.Add(target.GUID, false);
                this.attackDealtHeatDamage = new Dictionary<string, bool>();
                this.attackDealtHeatDamage.Add(target.GUID, false);
                this.attackCausedKnockdown = new Dictionary<string, bool>();
                this.attackCausedKnockdown.Add(target.GUID, false);
                // The miss flag stays true until a resolve step sees a hit location on the chosen
                // target.
                this.attackCompletelyMissed = true;
                this.attackDestroyedAttackerLeg = false;
                this.attackTotalShotsFired = 0;
                this.attackTotalShotsHit = 0;
                this.allAffectedTargetIds = new List<string>();
                // The list was created just above, so the chosen target becomes its first entry.
                AddAffectedTarget(target.GUID);

                Init();
            }

            /// <summary>
            /// Stores one impact record, but only while the director is recording stats. index is
            /// the record count before adding, so records are numbered 0, 1, 2 in arrival order,
            /// and a null weapon is stored under the name "null".
            /// </summary>
            public void RecordMechDamage(string mechGUID, int originalHitLocation, WeaponHitInfo hitInfo, ArmorLocation armorLocation, Weapon weapon, float totalDamage, int hitIndex, AttackImpactQuality impactQuality)
            {
                if (Director == null || !Director.recordStats)
                    return;

                MechDamage damage = new MechDamage();
                damage.mechGUID = mechGUID;
                damage.index = recordedMechDamage.Count;
                damage.originalHitLocation = originalHitLocation;
                damage.weaponGroupIndex = hitInfo.attackGroupIndex;
                damage.weaponIndex = hitInfo.attackWeaponIndex;
                damage.hitIndex = hitIndex;
                damage.weaponName = weapon != null ? weapon.Name : "null";
                damage.hitLocation = armorLocation;
                damage.impactQuality = impactQuality;
                damage.totalDamage = totalDamage;
                recordedMechDamage.Add(damage);
            }

            /// <summary>
            /// Clears the shared gatherer, replays every stored impact record into it, and returns
            /// its dictionary.
            /// </summary>
            public Dictionary<string, string> GetRecordedMechDamageDictionary()
            {
                damageStatsGatherer.Clear();
                for (int i = 0; i < recordedMechDamage.Count; i++)
                {
                    recordedMechDamage[i].AppendToStatsGatherer(damageStatsGatherer);
                }
                return damageStatsGatherer.GetDictionary();
            }
           
            /// <summary>
            /// Subscribes the seven inner-stage handlers, then builds the pre-rolled state in
            /// dependency order. Groups come first; the random and variance caches are sized from
            /// the grouped weapons; shot counts come from PreFireWeapon; hit info uses the shots
            /// and caches; and the coordinator is set up from the hit info. Any other order would
            /// read arrays that are not yet built.
            /// </summary>
            private void Init()
            {
                // Subscribe to message links
                MessageCenter messageCenter = Director.Combat.MessageCenter;
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceGroupBegin, new ReceiveMessageCenterMessage(OnAttackSequenceGroupBegin));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceFire, new ReceiveMessageCenterMessage(OnAttackSequenceFire));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceWeaponPreFireComplete, new ReceiveMessageCenterMessage(OnAttackSequenceWeaponPreFireComplete));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceImpact, new ReceiveMessageCenterMessage(OnAttackSequenceImpact));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, new ReceiveMessageCenterMessage(OnAttackSequenceResolveDamage));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceWeaponComplete, new ReceiveMessageCenterMessage(OnAttackSequenceWeaponComplete));
                messageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceGroupEnd, new ReceiveMessageCenterMessage(OnAttackSequenceGroupEnd));
               
                // Sort weapons by damage
                SortSelectedWeapons();

                // Genereate random cache for weapons to use during atack sequence
                GenerateRandomCache();

                GenerateNumberOfShots();

                GenerateToHitInfo();

                messageCoordinator.Initialize(this, weaponHitInfo);
            }
            
            private int[] GetMinFudgeCache(int size)
            {
                return GetForcedFudgeCache(size, -1);
            }

            private int[] GetMaxFudgeCache(int size)
            {
                return GetForcedFudgeCache(size, 1);
            }

            private int[] GetForcedFudgeCache(int size, int value)
            {
                int[] array = new int[size];
                for (int i = 0; i < size; i++)
                {
                    array[i] = value;
                }
                return array;
            }

            /// <summary>
            /// Draws every roll the attack will need up front from NetworkRandom, group by group
            /// and weapon by weapon, so the draw order follows sortedWeapons. A weapon with
            /// ShotsWhenFired of 4 gets 6*4+2+5 = 31 floats. GetIndividualHits then uses 3 per shot
            /// (to-hit, location, dodge), 12 here, leaving 19 for later GetRandomFromCache calls.
            /// </summary>
            private void GenerateRandomCache()
            {
                // create a 2-Dim array. Outer array represents weapon "groups", meaning all the weapons that fired together.
                // Inner array is the weapons that make up a group.
                // Inner inner array is random floats to use in ToHit rolls, location rolls, and others during attack.
                int sortedWeaponCount = sortedWeapons.Count;
                randomCache = new float[sortedWeaponCount][][];
                randomCacheValuesUsed = new int[sortedWeaponCount][];
                for (int i = 0; i < sortedWeaponCount; i++)
                {
                    // this list is the alpha strike list of weapons (or whatever weapons were used to attack)
                    List<Weapon> weaponArray = sortedWeapons[i];
                    int weaponCount = weaponArray.Count;
                    float[][] randomArray = new float[weaponCount][];
                    int[] randomValuesUsed = new int[weaponCount];
                    // generate a random cache floats for each weapon.
                    for (int j = 0; j < weaponCount; j++)
                    {
                        // Sized from ShotsWhenFired rather than from the PreFireWeapon count,
                        // since GenerateNumberOfShots runs after this.
                        int shotCount = weaponArray[j].ShotsWhenFired;
                        // rolls per shot, plus pilot rolls and a buffer
                        int maxRolls = (RANDOM_ROLLS_PER_SHOT_PER_WEAPON * shotCount) + RANDOM_PILOT_ROLLS_PER_WEAPON + RANDOM_BUFFER_PER_WEAPON;
                        randomArray[j] = Director.Combat.NetworkRandom.GetRandomCache(maxRolls);
                        randomValuesUsed[j] = 0;
                    }
                    randomCache[i] = randomArray;
                    randomCacheValuesUsed[i] = randomValuesUsed;
                }

                //then make variance cache. We do it after the to-hit cache so that that one is more stable.
                varianceCache = new int[sortedWeaponCount][][];
                varianceCacheValuesUsed = new int[sortedWeaponCount][];
                for (int i = 0; i < sortedWeaponCount; i++)
                {
                    // this list is the alpha strike list of weapons (or whatever weapons were used to attack)
                    List<Weapon> weaponArray = sortedWeapons[i];
                    int weaponCount = weaponArray.Count;
                    int[][] varianceInGroup = new int[weaponCount][];
                    int[] groupCacheValuesUsed = new int[weaponCount];
                    // generate a random variance int for each possible shot.
                    for (int j = 0; j < weaponCount; j++)
                    {
                        Weapon w = weaponArray[j];
                        int shotCount = w.ShotsWhenFired;
                        int variance = w.DamageVariance;
                        int[] varianceInWeapon = new int[shotCount];
                        for (int k = 0; k < shotCount; k++)
                        {
                            // Each shot's variance is the sum of one GetFudgeCache call of length
                            // DamageVariance. A weapon with variance 0 gets a sum of 0 for every
                            // shot, and a 3-shot weapon draws three separate caches.
                            int[] forValue = Director.Combat.NetworkRandom.GetFudgeCache(variance);
                            int totalValue = 0;
                            for(int l = 0; l < variance; l++)
                            {
                                totalValue += forValue[l];
                            }
                            varianceInWeapon[k] = totalValue;
                        }
                        varianceInGroup[j] = varianceInWeapon;
                        groupCacheValuesUsed[j] = 0;
                    }
                    varianceCache[i] = varianceInGroup;
                    varianceCacheValuesUsed[i] = groupCacheValuesUsed;
                }
            }

            /// <summary>
            /// Returns the weapon's next unused float and advances its cursor. Once the cache is
            /// used up it returns 0.0 without advancing, so every later roll for that weapon is 0.
            /// </summary>
            public float GetRandomNumber(int groupIndex, int weaponIndex)
            {
                float result = 0.0f;
              
                float[] weaponRandomCache = randomCache[groupIndex][weaponIndex];
                int weaponRandomIndex = randomCacheValuesUsed[groupIndex][weaponIndex];
                if (weaponRandomIndex >= weaponRandomCache.Length)
                {
                    if(AttackDirector.hitLogger.IsLogEnabled)
                        AttackDirector.hitLogger.Log($"???????? Random Values Used for Weapon Group: {groupIndex} // Weapon: {weaponIndex}: {weaponRandomIndex} / {weaponRandomCache.Length} | Returning: {result}");
                    return result;
                }
                result = weaponRandomCache[weaponRandomIndex];
                weaponRandomIndex++;
                randomCacheValuesUsed[groupIndex][weaponIndex] = weaponRandomIndex;

                if (AttackDirector.hitLogger.IsLogEnabled)
                    AttackDirector.hitLogger.Log($"???????? Random Value Grabbed for Weapon Group: {groupIndex} // Weapon: {weaponIndex}: [[ {result} ]] | {weaponRandomIndex} / {weaponRandomCache.Length} Values Used");

                return result;
            }

            /// <summary>
            /// Draws amount values in order from the same cursor; any draw past the end of the
            /// cache comes back as 0.
            /// </summary>
            public float[]GetRandomNumbers(int groupIndex, int weaponIndex, int amount)
            {
                float[] results = new float[amount];
                for (int i = 0; i < amount; i++)
                {
                    results[i] = GetRandomNumber(groupIndex, weaponIndex);
                }
                return results;
            }

            /// <summary>
            /// Same cursor scheme as GetRandomNumber over the per-shot variance sums, returning 0
            /// once they run out; the weapon argument is not read.
            /// </summary>
            public int GetVarianceValue(int groupIndex, int weaponIndex, Weapon weapon)
            {
                int result = 0;
                int[] weaponVarianceCache = varianceCache[groupIndex][weaponIndex];
                int currentWeaponCacheIndex = varianceCacheValuesUsed[groupIndex][weaponIndex];
                
                if(currentWeaponCacheIndex >= weaponVarianceCache.Length)
                {
                    if (damageLogger.IsLogEnabled)
                        damageLogger.Log($"Variance values for weapon group {groupIndex} weapon {weaponIndex} are all used! Only {weaponVarianceCache.Length} were created. Returning {result}");
                    return result;
                }
                result = weaponVarianceCache[currentWeaponCacheIndex];
                currentWeaponCacheIndex++;
                varianceCacheValuesUsed[groupIndex][weaponIndex] = currentWeaponCacheIndex;

                return result;
            }

            /// <summary>
            /// Collects amount variance values in cache order; with 2 sums cached and amount 3, the
            /// third value is 0.
            /// </summary>
            public int[] GetVarianceSums(int groupIndex, int weaponIndex, int amount, Weapon weapon)
            {
                if (damageLogger.IsLogEnabled)
                    damageLogger.Log($"------------------------------------------------------------- Creating an array of {amount} Variance value(s) for {weapon.Name} (ID {weaponIndex})");
                
                int[] results = new int[amount];
                for (int i = 0; i < amount; i++)
                {
                    results[i] = GetVarianceValue(groupIndex, weaponIndex, weapon);
                }
                if (damageLogger.IsLogEnabled)
                {
                    string combinedArray = "Variance values:";
                    for (int i = 0; i < amount; i++)
                    {
                        combinedArray = $"{combinedArray} {results[i]}";
                    }
                    damageLogger.Log(combinedArray);
                }
                return results;
            }

            /// <summary>
            /// Calls PreFireWeapon, at construction time, on every weapon whose WillFire is true
            /// and stores its shot count or a sentinel. E.g. a weapon reporting 0 shots is stored
            /// as 0 and a non-firing one as -1.
            /// </summary>
            private void GenerateNumberOfShots()
            {
                int sortedWeaponCount = sortedWeapons.Count;
                numberOfShots = new int[sortedWeaponCount][];
                for (int i = 0; i < sortedWeaponCount; i++)
                {
                    List<Weapon> weaponSequence = sortedWeapons[i];
                    int weaponCount = weaponSequence.Count;
                    int[] shotCounts = new int[weaponCount];
                    for (int j = 0; j < weaponCount; j++)
                    {
                        Weapon weapon = weaponSequence[j];
                        shotCounts[j] = WONT_FIRE_SHOT_COUNT;
                        if (weapon.WillFire)
                        {
                            shotCounts[j] = NO_AMMO_SHOT_COUNT;
                            int weaponShotCount = weapon.PreFireWeapon(stackItemUID);
                            if (weaponShotCount >= 1)
                            {
                                shotCounts[j] = weaponShotCount;
                            }
                        }
                    }
                    numberOfShots[i] = shotCounts;
                }
            }

            /// <summary>
            /// Pre-computes hit info only for weapons with a positive shot count and registers
            /// their secondary targets as affected; other slots stay null, and OnAttackSequenceFire
            /// handles those weapons without it.
            /// </summary>
            private void GenerateToHitInfo()
            {
                int sortedWeaponCount = sortedWeapons.Count;
                weaponHitInfo = new WeaponHitInfo?[sortedWeaponCount][];
                float dodgedDamage = 0;
                for (int i = 0; i < sortedWeaponCount; i++)
                {
                    List<Weapon> weaponSequence = sortedWeapons[i];
                    int weaponCount = weaponSequence.Count;
                    WeaponHitInfo?[] singleGroupHitInfo = new WeaponHitInfo?[weaponCount];

                    int[] shotCounts = numberOfShots[i];
                    for (int j = 0; j < weaponCount; j++)
                    {
                        Weapon weapon = weaponSequence[j];
                        singleGroupHitInfo[j] = null;

                        int weaponShotCount = shotCounts[j];
                        if (weaponShotCount != WONT_FIRE_SHOT_COUNT && weaponShotCount != NO_AMMO_SHOT_COUNT)
                        {
                            WeaponHitInfo hitInfo = GenerateHitInfo(weapon, i, j, weaponShotCount, indirectFire, dodgedDamage);
                            AddAllAffectedTargets(hitInfo);
                            singleGroupHitInfo[j] = hitInfo;
                        }
                    }
                    weaponHitInfo[i] = singleGroupHitInfo;
                }
            }

            /// <summary>
            /// We have processed all messages in this sequence, unsubscribe ourselves from any open communications channels.
            /// </summary>
            public void Cleanup()
            {
                // RemoveSubscriber receives fresh delegate objects, but C# delegates compare equal
                // when they wrap the same method on the same instance, so these match the ones
                // added in Init.
                MessageCenter messageCenter = Director.Combat.MessageCenter;
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceGroupBegin, new ReceiveMessageCenterMessage(OnAttackSequenceGroupBegin));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceFire, new ReceiveMessageCenterMessage(OnAttackSequenceFire));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceWeaponPreFireComplete, new ReceiveMessageCenterMessage(OnAttackSequenceWeaponPreFireComplete));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceImpact, new ReceiveMessageCenterMessage(OnAttackSequenceImpact));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceResolveDamage, new ReceiveMessageCenterMessage(OnAttackSequenceResolveDamage));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceWeaponComplete, new ReceiveMessageCenterMessage(OnAttackSequenceWeaponComplete));
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceGroupEnd, new ReceiveMessageCenterMessage(OnAttackSequenceGroupEnd));
            }


            /// <summary> Reshapes the roll to flatten its extremes, then applies the team's streak breaking value. </summary>
            private float GetCorrectedRoll(float roll, Team team)
            {
                // Reshapes the raw roll with a cubic curve, then subtracts the team's streak
                // breaking value. Worked values: 0.5 stays 0.5; 0.25 becomes 0.343 and 0.75
                // becomes 0.657, both pulled toward the middle; 0 gives -0.006 and 1 gives 1.006.
                // A shot hits when the result is at or below the hit chance, so a positive streak
                // value makes hits more likely.
                float newRoll = roll;
                if (UseWeightedHitNumbers)
                {
                    // -0.8 to center the result around 0
                    float adjustedRoll = (roll * 1.6f) - 0.8f;
                    // Averages the shifted cube term with half the raw roll; at roll 0.25 the
                    // adjusted value is -0.4, the cube term is (-0.064 + 0.5) / 2 = 0.218, and
                    // 0.218 + 0.125 = 0.343.
                    float removePeaks = (adjustedRoll * adjustedRoll * adjustedRoll + 0.5f) / 2 + (roll / 2);
                    newRoll = removePeaks;
                }
                if (PrintDebugInfo)
                {
                    attackLogger.Log($"Roll correction: {roll}/{newRoll}");
                }
                // With no team (a weapon without a parent team) the streak breaking step is
                // skipped.
                if (team != null)
                {
                    newRoll -= team.StreakBreakingValue;
                }
                return newRoll;
            }


            /// <summary>
            /// Each Flag method first registers the id as affected, then sets its entry. The paired
            /// Get method uses TryGetValue and returns false, 0 or an empty default for an id that
            /// was never flagged.
            /// </summary>
            public void FlagAttackDestroyedWeapon(string id)
            {
                AddAffectedTarget(id);
                attackDestroyedWeapon[id] = true;
            }
            public bool GetAttackDestroyedWeapon(string id)
            {
                bool result = false;
                attackDestroyedWeapon.TryGetValue(id, out result);
                return result;
            }
            public void FlagAttackCausedAmmoExplosion(string id)
            {
                AddAffectedTarget(id);
                attackCausedAmmoExplosion[id] = true;
            }
            public bool GetAttackCausedAmmoExplosion(string id)
            {
                bool result = false;
                attackCausedAmmoExplosion.TryGetValue(id, out result);
                return result;
            }
            public void FlagAttackContainsDodge(string id)
            {
                AddAffectedTarget(id);
                attackContainsDodge[id] = true;
            }
            public bool GetAttackContainsDodge(string id)
            {
                bool result = false;
                attackContainsDodge.TryGetValue(id, out result);
                return result;
            }
            public void FlagAttackDestroyedLeg(string id)
            {
                AddAffectedTarget(id);
                attackDestroyedLeg[id] = true;
            }
            public bool GetAttackDestroyedLeg(string id)
            {
                bool result = false;
                attackDestroyedLeg.TryGetValue(id, out result);
                return result;
            }
            /// <summary>
            /// Attacker-side flag with no per-target table and no affected-target entry.
            /// </summary>
            public void FlagAttackDestroyedAttackerLeg()
            {
                attackDestroyedAttackerLeg = true;
            }
            public void FlagAttackDestroyedAnyLocation(string id)
            {
                AddAffectedTarget(id);
                attackDestroyedAnyLocation[id] = true;
            }
            public bool GetAttackDestroyedAnyLocation(string id)
            {
                bool result = false;
                attackDestroyedAnyLocation.TryGetValue(id, out result);
                return result;
            }

            public void FlagAttackDidDamage(string id)
            {
                AddAffectedTarget(id);
                attackDidDamage[id] = true;
            }
            public bool GetAttackDidDamage(string id)
            {
                bool result = false;
                attackDidDamage.TryGetValue(id, out result);
                return result;
            }
            /// <summary>
            /// Armor and structure damage accumulate across hits: two hits of 12 and 8 on one
            /// target read back as 20.
            /// </summary>
            public void FlagArmorDamage(string id, float amount)
            {
                AddAffectedTarget(id);
                if (!attackArmorDamage.ContainsKey(id))
                {
                    attackArmorDamage.Add(id, 0);
                }
                float newValue = attackArmorDamage[id] + amount;
                attackArmorDamage[id] = newValue;
            }
            public float GetArmorDamageDealt(string id)
            {
                float result = 0f;
                attackArmorDamage.TryGetValue(id, out result);
                return result;
            }
            public void FlagLowArmorStruck(string id)
            {
                AddAffectedTarget(id);
                lowArmorStruck[id] = true;
            }
            public bool GetLowArmorStruck(string id)
            {
                bool result = false;
                lowArmorStruck.TryGetValue(id, out result);
                return result;
            }
            public void FlagStructureDamage(string id, float amount)
            {
                AddAffectedTarget(id);
                if (!attackStructureDamage.ContainsKey(id))
                {
                    attackStructureDamage.Add(id, 0);
                }
                float newValue = attackStructureDamage[id] + amount;
                attackStructureDamage[id] = newValue;
            }
            public float GetStructureDamageDealt(string id)
            {
                float result = 0f;
                attackStructureDamage.TryGetValue(id, out result);
                return result;
            }
            public void FlagAttackDidHeatDamage(string id)
            {
                AddAffectedTarget(id);
                attackDealtHeatDamage[id] = true;
            }
            public bool GetAttackDidHeatDamage(string id)
            {
                bool result = false;
                attackDealtHeatDamage.TryGetValue(id, out result);
                return result;
            }
            public void FlagAttackCausedKnockdown(string id)
            {
                AddAffectedTarget(id);
                attackCausedKnockdown[id] = true;
            }
            public bool GetAttackCausedKnockdown(string id)
            {
                bool result = false;
                attackCausedKnockdown.TryGetValue(id, out result);
                return result;
            }

            /// <summary>
            /// Every hit also counts as a shot fired, which keeps attackTotalShotsHit at or below
            /// attackTotalShotsFired.
            /// </summary>
            public void FlagShotHit()
            {
                attackTotalShotsFired += 1;
                attackTotalShotsHit += 1;
            }

            public void FlagShotMissed()
            {
                attackTotalShotsFired += 1;
            }

            /// <summary>
            /// Counts every crit for the target, while the weapon and ammo-box lists hold each item
            /// once; e.g. two crits on one weapon give a count of 2 and a one-item list. A null
            /// weapon or box is simply not listed.
            /// </summary>
            public void FlagAttackScoredCrit(string id, Weapon weapon, AmmunitionBox ammoBox)
            {
                AddAffectedTarget(id);
                if (!attackCrits.ContainsKey(id))
                {
                    attackCrits.Add(id, 0);
                }
                int adjustedValue = attackCrits[id] + 1;
                attackCrits[id] = adjustedValue;

                if (weapon != null)
                {
                    if (!attackWeaponCrits.ContainsKey(id))
                    {
                        attackWeaponCrits.Add(id, new List<Weapon>());
                    }

                    List<Weapon> weapons = attackWeaponCrits[id];

                    if (!weapons.Contains(weapon))
                    {
                        weapons.Add(weapon);
                    }

                    attackWeaponCrits[id] = weapons;
                }

                if (ammoBox != null)
                {
                    if (!attackAmmoCrits.ContainsKey(id))
                    {
                        attackAmmoCrits.Add(id, new List<AmmunitionBox>());
                    }

                    List<AmmunitionBox> ammoBoxes = attackAmmoCrits[id];

                    if (!ammoBoxes.Contains(ammoBox))
                    {
                        ammoBoxes.Add(ammoBox);
                    }

                    attackAmmoCrits[id] = ammoBoxes;
                }
            }
            public int GetAttackCritsCount(string id)
            {
                int result = 0;
                attackCrits.TryGetValue(id, out result);
                return result;
            }
            /// <summary>
            /// Returns the stored list itself, so later additions show up in it; a missing id gets
            /// a new empty list.
            /// </summary>
            public List<Weapon> GetAttackWeaponCrits(string id)
            {
                List<Weapon> results = new List<Weapon>();
                if (attackWeaponCrits.TryGetValue(id, out results))
                {
                    return results;
                }
                return new List<Weapon>();
            }
            public List<AmmunitionBox> GetAttackAmmoCrits(string id)
            {
                List<AmmunitionBox> results = new List<AmmunitionBox>();
                if (attackAmmoCrits.TryGetValue(id, out results))
                {
                    return results;
                }
                return new List<AmmunitionBox>();
            }

            /// <summary>
            /// Ignores null, empty and already-listed ids, so the list keeps first-touched order
            /// without repeats.
            /// </summary>
            public void AddAffectedTarget(string id)
            {
                if (!string.IsNullOrEmpty(id) && !allAffectedTargetIds.Contains(id))
                {
                    allAffectedTargetIds.Add(id);
                }
            }

            /// <summary>
            /// Secondary ids hold null or empty entries for shots that struck no other unit;
            /// AddAffectedTarget skips those.
            /// </summary>
            public void AddAllAffectedTargets(WeaponHitInfo hitInfo)
            {
                if (hitInfo.secondaryTargetIds == null)
                    return;
                foreach (string id in hitInfo.secondaryTargetIds)
                {
                    AddAffectedTarget(id);
                }
            }

            /// <summary>
            /// Indexes the sorted groups, so group and weapon indices must come from this
            /// sequence's own hit info.
            /// </summary>
            public Weapon GetWeapon(int groupIdx, int weaponIdx)
            {
                return sortedWeapons[groupIdx][weaponIdx];
            }

            #region HitInfo
            /// <summary>
            /// This is where we determine what actually got hit and if it hit.
            /// </summary>
            private WeaponHitInfo GenerateHitInfo(Weapon weapon, int groupIdx, int weaponIdx, int numberOfShots, bool indirectFire, float dodgedDamage)
            {
                // Every array is sized to the shot count and filled per shot by the hit routine
                // below; secondaryTargetIds start as null entries.
                WeaponHitInfo hitInfo = new WeaponHitInfo();
                hitInfo.attackerId = attacker.GUID;
                hitInfo.targetId = chosenTarget.GUID;
                hitInfo.numberOfShots = numberOfShots;
                hitInfo.stackItemUID = stackItemUID;
                hitInfo.attackSequenceId = id;
                hitInfo.attackGroupIndex = groupIdx;
                hitInfo.attackWeaponIndex = weaponIdx;
                hitInfo.toHitRolls = new float[numberOfShots];
                hitInfo.locationRolls = new float[numberOfShots];
                hitInfo.dodgeRolls = new float[numberOfShots];
                hitInfo.dodgeSuccesses = new bool[numberOfShots];
                hitInfo.hitLocations = new int[numberOfShots];
                hitInfo.hitPositions = new Vector3[numberOfShots];
                hitInfo.hitVariance = new int[numberOfShots];
                hitInfo.hitQualities = new AttackImpactQuality[numberOfShots];
                hitInfo.secondaryTargetIds = new string[numberOfShots];
                hitInfo.secondaryHitLocations = new int[numberOfShots];
                hitInfo.attackDirections = new AttackDirection[numberOfShots];

                // Logging-only block: it recomputes line of fire and the full modifier list just
                // to describe them, and its results do not feed the hit chance used below.
                if (hitLogger.IsLogEnabled)
                {
                    Vector3 shooterPos;
                    LineOfFireLevel lineOfFire = Director.Combat.LOS.GetLineOfFire(this.attacker, this.attackPosition, this.chosenTarget, this.chosenTarget.CurrentPosition, this.chosenTarget.CurrentRotation, out shooterPos);
                    float retVal = Director.Combat.ToHit.GetAllModifiers(this.attacker, weapon, this.chosenTarget, (attackPosition + attacker.HighestLOSPosition), chosenTarget.TargetPosition, lineOfFire, isMoraleAttack);
                    string modsString = Director.Combat.ToHit.GetAllModifiersDescription(this.attacker, weapon, this.chosenTarget, (attackPosition + attacker.HighestLOSPosition), chosenTarget.TargetPosition, lineOfFire, isMoraleAttack);

                    Pilot pilot = attacker.GetPilot();

                    hitLogger.Log($"======================================== Unit Firing: {this.attacker.DisplayName} | Weapon: {weapon.Name} | Shots: {numberOfShots}");
                    hitLogger.Log($"======================================== Hit Info: GROUP {groupIdx} | ID {weaponIdx}");
                    hitLogger.Log($"======================================== MODIFIERS: {modsString}... FINAL: [[ {retVal} ]] ");
                    if (pilot != null)
                    {
                        hitLogger.Log(Director.Combat.ToHit.GetBaseToHitChanceDesc(this.attacker));
                    }
                    else
                    {
                        hitLogger.Log($"======================================== Gunnery Check: NO PILOT");
                    }
                }

                
                // The chance that each shot's corrected roll is compared against.
                float finalToHitChance = Director.Combat.ToHit.GetToHitChance(attacker, weapon, chosenTarget, attackPosition, chosenTarget.CurrentPosition, numTargets, meleeAttackType, isMoraleAttack);

                // Test switch on Mech that overrides the chance to 1.
                if (Mech.TEST_KNOCKDOWN)
                {
                    finalToHitChance = 1;
                }

                if (hitLogger.IsLogEnabled) { hitLogger.Log($"======================================== HIT CHANCE: [[ {finalToHitChance:P2} ]]"); }

                // LRMs use clustered hits, where later hits land next to the first. Every other
                // type, including unknown ones after an error is logged, rolls each shot's
                // location on its own.
                switch (weapon.Type)
                {
                    case WeaponType.Autocannon:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.Gauss:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.Laser:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.PPC:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.Flamer:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.MachineGun:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.LRM:
                        GetClusteredHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.SRM:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.Melee:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    case WeaponType.COIL:
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                    default:
                        attackLogger.LogError($"GenerateHitInfo found invalid weapon type: {weapon.Type}, using basic hit info");
                        GetIndividualHits(ref hitInfo, groupIdx, weaponIdx, weapon, finalToHitChance, dodgedDamage);
                        break;
                }
                    
                return hitInfo;
            }

            /// <summary>
            /// True only for an attacker with the breaching shot ability firing exactly one weapon
            /// that is not melee; it is passed to dodge checks and blow quality.
            /// </summary>
            public bool IsBreachingShot
            {
                get{
                    return attacker.HasBreachingShotAbility && TotalWeaponCount == 1 && allSelectedWeapons[0].Type != WeaponType.Melee;
                }
            }

            /// <summary>
            /// Resolves each shot on its own from the weapon's cache. It draws to-hit, location and
            /// dodge rolls for all shots in that order, then the variance sums, and then for each
            /// shot applies the corrected roll, the dodge check, the hit location and the impact
            /// position.
            /// </summary>
            private void GetIndividualHits(ref WeaponHitInfo hitInfo, int groupIdx, int weaponIdx, Weapon weapon, float toHitChance, float prevDodgedDamage)
            {
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? RANDOM HIT ROLLS (GetIndividualHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                // The draw order is fixed (to-hit, then location, then dodge), each taking
                // numberOfShots values; changing it changes which cached value feeds which roll.
                hitInfo.toHitRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? RANDOM LOCATION ROLLS (GetIndividualHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.locationRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? DODGE ROLLS (GetIndividualHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.dodgeRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                hitInfo.hitVariance = GetVarianceSums(groupIdx, weaponIdx, hitInfo.numberOfShots, weapon);

                AbstractActor targetActor = chosenTarget as AbstractActor;

                Team team = null;
                if(weapon != null && weapon.parent != null && weapon.parent.team != null)
                {
                    team = weapon.parent.team;
                }

                // The called-shot bonus starts at the attacker's multiplier and decays after each
                // hit.
                float calledShotMulti = attacker.CalledShotBonusMultiplier;
                for (int i = 0; i < hitInfo.numberOfShots; i++)
                {
                    float baseRoll = hitInfo.toHitRolls[i];
                    float toHitRoll = GetCorrectedRoll(baseRoll, team);
                    // Despite the name, this is the pre-dodge result: true when the corrected roll
                    // is at or below the chance.
                    bool dodgeShotHit = toHitRoll <= toHitChance;

                    if(team != null)
                    {
                        // The team sees every roll's pre-dodge outcome, so a dodged shot still
                        // counts as a hit for streak tracking.
                        team.ProcessRandomRoll(toHitChance, dodgeShotHit);
                    }

                    bool dodgeSucceeded = false;
                    if (targetActor != null)
                    {
                        // Only actor targets can dodge, and CheckDodge runs for every shot, hit or
                        // miss.
                        dodgeSucceeded = targetActor.CheckDodge(attacker, weapon, hitInfo, i, IsBreachingShot);
                    }

                    if (dodgeShotHit && dodgeSucceeded)
                    {
                        // If the above combination occurred, the shot was supposed to hit BUT was dodged. Remove this hit, and flag the target on a successful dodge.
                        hitInfo.dodgeSuccesses[i] = true;
                        FlagAttackContainsDodge(targetActor.GUID);
                    }
                    else
                    {
                        hitInfo.dodgeSuccesses[i] = false;
                    }

                    if (attackLogger.IsLogEnabled)
                    {
                        string logMessage = $"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Roll Value: {toHitRoll}";
                        attackLogger.Log(logMessage);
                    }

                    if (dodgeShotHit && !dodgeSucceeded)
                    {
                        //Figure out what was hit
                        hitInfo.hitLocations[i] = chosenTarget.GetHitLocation(attacker, attackPosition, hitInfo.locationRolls[i], calledShotLocation, calledShotMulti);
                        // Each hit moves the multiplier toward 1 by the lerp factor; e.g. a
                        // multiplier of 2 with a factor of 0.5 becomes 1.5 after the first hit and
                        // 1.25 after the second.
                        calledShotMulti = Mathf.Lerp(calledShotMulti, 1, Director.Combat.Constants.HitTables.CalledShotBonusDegradeLerpFactor);
                        if (attackLogger.IsLogEnabled)
                        {
                            attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Hit! Location: {hitInfo.hitLocations[i]}");
                        }

                        // Hitmin
                        if (hitminLogger.IsLogEnabled)
                            hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Hits! ////// HEX VAL {hitInfo.hitLocations[i]}");

                        // Blow quality is only set for hits here; for shots that end on a
                        // secondary target it is recomputed below.
                        hitInfo.hitQualities[i] = Director.Combat.ToHit.GetBlowQuality(attacker, attackPosition, weapon, chosenTarget, meleeAttackType, IsBreachingShot);
                        FlagShotHit();
                    }
                    else
                    {
                        // Misses and dodged hits both store location NONE.
                        hitInfo.hitLocations[i] = AttackDirector.ARMOR_LOCATION_NONE;
                        if (attackLogger.IsLogEnabled)
                        {
                            attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Miss!");
                        }

                        // Hitmin
                        if (hitminLogger.IsLogEnabled)
                            hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Misses!");

                        FlagShotMissed();
                    }

                    // Do after the hit location stuff, because that can return a different secondaryID if the initial hit misses
                    hitInfo.hitPositions[i] = chosenTarget.GetImpactPosition(attacker, attackPosition, weapon, ref hitInfo.hitLocations[i],
                        ref hitInfo.attackDirections[i], ref hitInfo.secondaryTargetIds[i], ref hitInfo.secondaryHitLocations[i]);

                    // This has to happen after GetImpactPosition, since the impact position can change the indicated secondaryTargetId,
                    // and with it, which hit location is actually struck
                    RefreshHitQualitiesForSecondaryTargets(ref hitInfo, weapon, i);
                }
            }

            /// <summary>
            /// Works like GetIndividualHits, but the first landed shot picks a center location with
            /// GetHitLocation. Every later landed shot uses GetAdjacentHitLocation around that
            /// center, weighted by adjacencyMod.
            /// </summary>
            private void GetClusteredHits(ref WeaponHitInfo hitInfo, int groupIdx, int weaponIdx, Weapon weapon, float toHitChance, float prevDodgedDamage)
            {
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? RANDOM HIT ROLLS (GetClusteredHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.toHitRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? RANDOM LOCATION ROLLS (GetClusteredHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.locationRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? DODGE ROLLS (GetClusteredHits): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.dodgeRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                hitInfo.hitVariance = GetVarianceSums(groupIdx, weaponIdx, hitInfo.numberOfShots, weapon);
                int ballHitLocationId = AttackDirector.ARMOR_LOCATION_NONE;
                // 1 plus the weapon's ClusteringModifier, e.g. 0.25 gives 1.25; adjacencyFactor
                // stays 1 throughout.
                float adjacencyMod = 1f + weapon.ClusteringModifier;
                float adjacencyFactor = 1f;

                AbstractActor targetActor = chosenTarget as AbstractActor;

                Team team = null;
                if (weapon != null && weapon.parent != null && weapon.parent.team != null)
                {
                    team = weapon.parent.team;
                }

                for (int i = 0; i < hitInfo.numberOfShots; i++)
                {
                    float toHitRoll = GetCorrectedRoll(hitInfo.toHitRolls[i], team);
                    bool shotHit = toHitRoll <= toHitChance;

                    if (team != null)
                    {
                        team.ProcessRandomRoll(toHitChance, shotHit);
                    }

                    bool localDodgeSucceeded = false;
                    if (targetActor != null)
                    {
                        localDodgeSucceeded = targetActor.CheckDodge(attacker, weapon, hitInfo, i, IsBreachingShot);
                    }

                    if(shotHit && localDodgeSucceeded)
                    {
                        // If the above combination occurred, the shot was supposed to hit BUT was dodged. Remove this hit, and flag the target on a successful dodge.
                        hitInfo.dodgeSuccesses[i] = true;
                        FlagAttackContainsDodge(targetActor.GUID);
                    }
                    else
                    {
                        hitInfo.dodgeSuccesses[i] = false;
                    }

                    if (shotHit && !localDodgeSucceeded)
                    {
                        //Figure out what was hit
                        if (ballHitLocationId == AttackDirector.ARMOR_LOCATION_NONE)
                        {
                            // ballHitLocationId stays NONE until the first landed shot, so earlier
                            // misses or dodges do not fix the cluster's center. That first shot
                            // gets the full called-shot multiplier, and unlike GetIndividualHits
                            // there is no decay.
                            ballHitLocationId = chosenTarget.GetHitLocation(attacker, attackPosition, hitInfo.locationRolls[i], calledShotLocation, attacker.CalledShotBonusMultiplier);
                            hitInfo.hitLocations[i] = ballHitLocationId;
                            if (attackLogger.IsLogEnabled)
                            {
                                attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Initial clustered hit! Location: {hitInfo.hitLocations[i]}");
                            }

                            // Hitmin
                            if (hitminLogger.IsLogEnabled)
                                hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Hits! ////// INITIAL HIT - HEX VAL {hitInfo.hitLocations[i]}");
                        }
                        else
                        {
                            hitInfo.hitLocations[i] = chosenTarget.GetAdjacentHitLocation(attackPosition, hitInfo.locationRolls[i], ballHitLocationId, adjacencyMod, adjacencyFactor);
                            if (attackLogger.IsLogEnabled)
                            {
                                attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Clustered hit! Location: {hitInfo.hitLocations[i]}");
                            }

                            // Hitmin
                            if (hitminLogger.IsLogEnabled)
                                hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Hits! ////// CLUSTER HIT - HEX VAL {hitInfo.hitLocations[i]}");
                        }
                        hitInfo.hitQualities[i] = Director.Combat.ToHit.GetBlowQuality(attacker, attackPosition, weapon, chosenTarget, meleeAttackType, IsBreachingShot);
                        FlagShotHit();
                    }
                    else
                    {
                        hitInfo.hitLocations[i] = AttackDirector.ARMOR_LOCATION_NONE;
                        if (attackLogger.IsLogEnabled)
                        {
                            attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Miss!");
                        }

                        // Hitmin
                        if (hitminLogger.IsLogEnabled)
                            hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Misses!");

                        FlagShotMissed();
                    }

                    // Do after the hit location stuff, because that can return a different secondaryID if the initial hit misses
                    hitInfo.hitPositions[i] = chosenTarget.GetImpactPosition(attacker, attackPosition, weapon, ref hitInfo.hitLocations[i],
                        ref hitInfo.attackDirections[i], ref hitInfo.secondaryTargetIds[i], ref hitInfo.secondaryHitLocations[i]);

                    // This has to happen after GetImpactPosition, since the impact position can change the indicated secondaryTargetId,
                    // and with it, which hit location is actually struck
                    RefreshHitQualitiesForSecondaryTargets(ref hitInfo, weapon, i);
                }
            }

           private void GetSingleClusteredHit(ref WeaponHitInfo hitInfo, int groupIdx, int weaponIdx, Weapon weapon, float toHitChance, float originalMultiplier = 1, float adjacentMultiplier = 1)
            {
                float toHitRoll = GetRandomNumber(groupIdx, weaponIdx);
                for (int i = 0; i < hitInfo.numberOfShots; i++)
                {
                    hitInfo.toHitRolls[i] = toHitRoll;
                }
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? RANDOM LOCATION ROLLS (GetSingleClusteredHit): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.locationRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                if (hitLogger.IsLogEnabled)
                    hitLogger.Log($"???????? DODGE ROLLS (GetSingleClusteredHit): Weapon Group: {groupIdx} // Weapon: {weaponIdx}");
                hitInfo.dodgeRolls = GetRandomNumbers(groupIdx, weaponIdx, hitInfo.numberOfShots);
                hitInfo.hitVariance = GetVarianceSums(groupIdx, weaponIdx, hitInfo.numberOfShots, weapon);
                
                int ballHitLocationId = AttackDirector.ARMOR_LOCATION_NONE;
                AbstractActor targetActor = chosenTarget as AbstractActor;

                for (int i = 0; i < hitInfo.numberOfShots; i++)
                {
                    bool shotHit = hitInfo.toHitRolls[i] <= toHitChance;
                    bool localDodgeSucceeded = targetActor != null && targetActor.CheckDodge(attacker, weapon, hitInfo, i, IsBreachingShot);

                    if (shotHit && localDodgeSucceeded)
                    {
                        // If the above combination occurred, the shot was supposed to hit BUT was dodged. Remove this hit, and flag the target on a successful dodge.
                        hitInfo.dodgeSuccesses[i] = true;
                        FlagAttackContainsDodge(targetActor.GUID);
                    }
                    else
                    {
                        hitInfo.dodgeSuccesses[i] = false;
                    }


                    if (shotHit && !localDodgeSucceeded)
                    {
                        //Figure out what was hit
                        if (ballHitLocationId == AttackDirector.ARMOR_LOCATION_NONE)
                        {
                            ballHitLocationId = chosenTarget.GetHitLocation(attacker, attackPosition, hitInfo.locationRolls[i], calledShotLocation, attacker.CalledShotBonusMultiplier);
                            hitInfo.hitLocations[i] = ballHitLocationId;
                            if (attackLogger.IsLogEnabled)
                            {
                                attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Initial single clustered hit! Location: {hitInfo.hitLocations[i]}");
                            }

                            // Hitmin
                            if (hitminLogger.IsLogEnabled)
                                hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Hits! ////// INITIAL HIT - HEX VAL {hitInfo.hitLocations[i]}");
                        }
                        else
                        {
                            chosenTarget.GetAdjacentHitLocation(attackPosition, hitInfo.locationRolls[i], ballHitLocationId, originalMultiplier, adjacentMultiplier);
                            if (attackLogger.IsLogEnabled)
                            {
                                attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Single clustered hit! Location: {hitInfo.hitLocations[i]}");
                            }

                            // Hitmin
                            if (hitminLogger.IsLogEnabled)
                                hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Hits! ////// CLUSTER HIT - HEX VAL {hitInfo.hitLocations[i]}");
                        }
                        hitInfo.hitQualities[i] = Director.Combat.ToHit.GetBlowQuality(attacker, attackPosition, weapon, chosenTarget, meleeAttackType, IsBreachingShot);
                        FlagShotHit();
                    }
                    else
                    {
                        hitInfo.hitLocations[i] = AttackDirector.ARMOR_LOCATION_NONE;
                        if (attackLogger.IsLogEnabled)
                        {
                            attackLogger.Log($"SEQ:{id}: WEAP:{weaponIdx} SHOT:{i} Single clustered miss!");
                        }

                        // Hitmin
                        if (hitminLogger.IsLogEnabled)
                            hitminLogger.Log($"WEAPON: {weapon.Name} - SHOT: {i} Misses!");

                        FlagShotMissed();
                    }


                    // Do after the hit location stuff, because that can return a different secondaryID if the initial hit misses
                    hitInfo.hitPositions[i] = chosenTarget.GetImpactPosition(attacker, attackPosition, weapon, ref hitInfo.hitLocations[i],
                        ref hitInfo.attackDirections[i], ref hitInfo.secondaryTargetIds[i], ref hitInfo.secondaryHitLocations[i]);

                    // This has to happen after GetImpactPosition, since the impact position can change the indicated secondaryTargetId,
                    // and with it, which hit location is actually struck
                    RefreshHitQualitiesForSecondaryTargets(ref hitInfo, weapon, i);
                }
            }

            /// <summary>
            /// When a shot ended on a secondary target, blow quality is recomputed against that
            /// target. This also gives a quality to a miss that struck a secondary target, which
            /// otherwise keeps the array's default value.
            /// </summary>
            private void RefreshHitQualitiesForSecondaryTargets(ref WeaponHitInfo hitInfo, Weapon weapon, int hitIdx)
            {
                if (!String.IsNullOrEmpty(hitInfo.secondaryTargetIds[hitIdx]))
                {
                    ICombatant secondaryTarget = Director.Combat.FindCombatantByGUID(hitInfo.secondaryTargetIds[hitIdx]);
                    hitInfo.hitQualities[hitIdx] = Director.Combat.ToHit.GetBlowQuality(attacker, attackPosition, weapon, secondaryTarget, meleeAttackType, IsBreachingShot);
                }
            }
            #endregion

            #region WeaponGrouping
            /// <summary>
            /// Processes weapons then sorts them into a 2D list.
            /// We want to make sure ranged weapons fire together (for alpha strikes) and any melee weapons fire by themselves,
            /// for sequencing reasons
            /// </summary>
            private void SortSelectedWeapons()
            {
                // Rebuilt from scratch each time; with no selected weapons it stays empty, which
                // makes weaponGroupCount 0.
                sortedWeapons = new List<List<Weapon>>();

                for(int i = 0; i < allSelectedWeapons.Count; i++)
                {
                    // A weapon that already fired is only logged; it is still grouped and fired.
                    if (allSelectedWeapons[i].HasFired)
                    {
                        attackLogger.LogError($"Weapon {allSelectedWeapons[i].Name} has already fired! This is Very Bad(tm)");
                    }
                }

                if (allSelectedWeapons.Count < 1)
                {
                    return;
                }

                // sort the weapons by id to keep them in a consistent order. they're already pre-sorted from the attacker or the player.
                // weapons can be removed, however, so we use id instead of index.
                allSelectedWeapons.Sort((Weapon x, Weapon y) => { return x.uid.CompareTo(y.uid); });
                
                // first sort out and move the melee attacks
                for (int i = allSelectedWeapons.Count - 1; i >= 0; i--)
                {
                    // Walks backwards, so melee groups are added in descending uid order, and all
                    // of them come before the ranged group in sortedWeapons.
                    Weapon weapon = allSelectedWeapons[i]; 
                    if (weapon.WeaponCategoryValue.IsMelee)
                    {
                        List<Weapon> singleWeapon = new List<Weapon>();
                        singleWeapon.Add(weapon);
                        sortedWeapons.Add(singleWeapon);
                    }
                }

                // We want to sort the remaining weapons (the ranged weapons) as to maximise 
                // the visual curb appeal of the alpha strike they use
                allSelectedWeapons.Sort((Weapon x, Weapon y) => {
                    // Sorts descending by per-shot damage times (1 + heat damage per shot). E.g.
                    // 10 damage with 5 heat scores 60 and comes before 20 damage with 0 heat,
                    // which scores 20.
                    return (y.DamagePerShotAdjusted(y.parent.occupiedDesignMask) * (1 + y.HeatDamagePerShot)).CompareTo((x.DamagePerShotAdjusted(x.parent.occupiedDesignMask) * (1 + x.HeatDamagePerShot)));
                });
                
                // Ranged weapons keep the damage order from the sort above; melee weapons are
                // filtered out because each already has its own group.
                List<Weapon> remainingWeapons = new List<Weapon>();
                // after sorting, add the remaining weapons
                for (int i = 0; i < allSelectedWeapons.Count; i++)
                {
                    if (!allSelectedWeapons[i].WeaponCategoryValue.IsMelee)
                    {
                        remainingWeapons.Add(allSelectedWeapons[i]);
                    }
                }

                // add to a single group
                if (remainingWeapons.Count > 0)
                {
                    this.sortedWeapons.Add(remainingWeapons);
                    if (attackLogger.IsDebugEnabled)
                    {
                        attackLogger.LogDebug("sorted weapons");
                        for (int i = 0; i < remainingWeapons.Count; i++)
                        {
                            attackLogger.Log($"Weapon {remainingWeapons[i].Name} index {i} sort value {remainingWeapons[i].DamagePerShotAdjusted(remainingWeapons[i].parent.occupiedDesignMask)}");
                        }
                    }
                }
            }

            /// <summary>
            /// True only if every weapon in the group reports FiringComplete; an empty group counts
            /// as complete.
            /// </summary>
            private bool CheckAllWeaponsComplete(int group)
            {
                List<Weapon> groupWeapons = sortedWeapons[group];
                for (int i = 0; i < groupWeapons.Count; i++)
                {
                    if (!groupWeapons[i].FiringComplete)
                    {
                        return false;
                    }
                }
                return true;
            }

            private bool CheckAllGroupsComplete()
            {
                for (int i = 0; i < sortedWeapons.Count; i++)
                {
                    if (!CheckAllWeaponsComplete(i))
                    {
                        return false;
                    }
                }
                return true;
            }

            public void ResetWeapons()
            {
                for (int i = 0; i < allSelectedWeapons.Count; i++)
                {
                    allSelectedWeapons[i].ResetWeapon();
                }
            }
            #endregion

            #region Messages
            /// <summary>
            /// Starts a firing group. It publishes the fire message for weapon 0 only, since each
            /// later weapon is chained from OnAttackSequenceWeaponPreFireComplete. It then creates
            /// OnWeaponFire effects from the group's weapons, the attacker's upgrade components and
            /// its pilot's abilities.
            /// </summary>
            public void OnAttackSequenceGroupBegin(MessageCenterMessage message)
            {
                AttackSequenceGroupBeginMessage attackGroupMsg = (AttackSequenceGroupBeginMessage)message;
                // All sequences subscribe to this message type, so a message for another id is
                // ignored here, as in every handler below.
                if (attackGroupMsg.sequenceId != id)
                {
                    return;
                }
                int groupIdx = attackGroupMsg.groupIdx;
                // Adopts the message's group index; OnAttackSequenceGroupEnd advances from this
                // value.
                currentFiringGroup = groupIdx;

                if (logger.IsLogEnabled)
                    logger.Log($"[OnAttackSequenceGroupBegin] ID {id}, Group {groupIdx}");

                List<Weapon> groupToFire = sortedWeapons[currentFiringGroup];
                if (groupToFire.Count > 0)
                {
                    // First weapon fires off first, even if it can't fire
                    // If it can't fire, we'll just skip it next time.
                    AttackSequenceFireMessage attackSeqFire = new AttackSequenceFireMessage(stackItemUID, id, groupIdx, 0);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqFire);
                }
                // Effects use weapon 0's cached hit info. When weapon 0 has none, because it will
                // not fire or got no shots, the error is logged and no OnWeaponFire effects are
                // created for this group.
                WeaponHitInfo? cachedHitInfo = this.weaponHitInfo[groupIdx][0];
                WeaponHitInfo hitInfo;
                if (cachedHitInfo.HasValue)
                {
                    hitInfo = cachedHitInfo.Value;
                    AddAllAffectedTargets(hitInfo);
                }
                else
                {
                    logger.LogError("[OnAttackSequenceFire] had to generate hit info because pre-calculated hit info was not available!");
                    return;
                }

                //roll statuseffects for Fire and Hit events
                List<WeaponCategoryValue> weaponCategoriesToFire = new List<WeaponCategoryValue>();
                // Builds the set of weapon categories firing in this group, which is used below to
                // filter effects aimed at weapons.
                for (int i = 0; i < groupToFire.Count; i++)
                {
                    Weapon weapon = groupToFire[i];
                    if (!weaponCategoriesToFire.Contains(weapon.WeaponCategoryValue))
                    {
                        weaponCategoriesToFire.Add(weapon.WeaponCategoryValue);
                    }
                    //Apply OnFireStatus Effects
                    foreach (EffectData wEffect in weapon.weaponDef.statusEffects)
                    {
                        if (wEffect.targetingData.effectTriggerType != EffectTriggerType.OnWeaponFire)
                            continue;

                        // The effect collection id joins the trigger type, the weapon owner's GUID
                        // and the sequence id, e.g. "OnWeaponFireEffect_<guid>_<id>". The last
                        // CreateEffect argument is the weapon's index within the group.
                        string colID = wEffect.targetingData.effectTriggerType.ToString() + "Effect_" + weapon.parent.GUID + "_" + hitInfo.attackSequenceId;
                        foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(wEffect, weapon.parent, chosenTarget))
                        {
                            Director.Combat.EffectManager.CreateEffect(wEffect, colID, stackItemUID, weapon.parent, combatant, hitInfo, i);
                            // Unless hidden, there are two floaties per applied effect: one over
                            // the weapon's owner and one over each affected combatant.
                            if (!wEffect.targetingData.hideApplicationFloatie)
                                Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(weapon.parent.GUID, weapon.parent.GUID, 
                                    wEffect.Description.Name, FloatieMessage.MessageNature.Buff));
                            if (!wEffect.targetingData.hideApplicationFloatie)
                                Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(weapon.parent.GUID, combatant.GUID, 
                                    wEffect.Description.Name, FloatieMessage.MessageNature.Buff));
                        }
                    }
                }

                List<EffectData> componentEffects = attacker.GetComponentStatusEffectsForTriggerType(EffectTriggerType.OnWeaponFire, ComponentType.Upgrade);
                for (int i = 0; i < componentEffects.Count; i++)
                {
                    EffectData componentEffect = componentEffects[i];
                    // Statistic effects aimed at the weapon collection are skipped when their
                    // target weapon category is not firing in this group; any other effect always
                    // applies.
                    if (componentEffect.effectType == EffectType.StatisticEffect 
                        && componentEffect.statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon 
                        && !weaponCategoriesToFire.Contains(componentEffect.statisticData.TargetWeaponCategoryValue))
                    {
                        continue;
                    }
                    
                    string colID = componentEffect.targetingData.effectTriggerType.ToString() + "Effect_" + attacker.GUID + "_" + hitInfo.attackSequenceId;
                    foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(componentEffect, attacker, chosenTarget))
                    {
                        Director.Combat.EffectManager.CreateEffect(componentEffect, colID, stackItemUID, attacker, combatant, hitInfo, 0);
                        if (!componentEffect.targetingData.hideApplicationFloatie)
                            Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(attacker.GUID, combatant.GUID, 
                                componentEffect.Description.Name, FloatieMessage.MessageNature.Debuff));
                    }
                }

                // GetPilot is used without a null check, so the attacker needs a pilot to reach
                // this point.
                List<EffectData> abilityEffects = attacker.GetPilot().GetAbilityStatusEffectsForTriggerType(EffectTriggerType.OnWeaponFire);
                for (int i = 0; i < abilityEffects.Count; i++)
                {
                    EffectData abilityEffect = abilityEffects[i];
                    if (abilityEffect.effectType == EffectType.StatisticEffect
                        && abilityEffect.statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon
                        && !weaponCategoriesToFire.Contains(abilityEffect.statisticData.TargetWeaponCategoryValue))
                    {
                        continue;
                    }

                    string colID = abilityEffect.targetingData.effectTriggerType.ToString() + "Effect_" + attacker.GUID + "_" + hitInfo.attackSequenceId;
                    foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(abilityEffect, attacker, chosenTarget))
                    {
                        Director.Combat.EffectManager.CreateEffect(abilityEffect, colID, stackItemUID, attacker, combatant, hitInfo, 0);
                        if (!abilityEffect.targetingData.hideApplicationFloatie)
                            Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(attacker.GUID, combatant.GUID, 
                                abilityEffect.Description.Name, FloatieMessage.MessageNature.Debuff));
                    }
                }
            }

            /// <summary>
            /// Chains firing within a group: when weapon n finishes pre-fire, the fire message for
            /// weapon n+1 goes out, so weapons start one after another. Nothing is sent after the
            /// last weapon; its group ends through OnAttackSequenceWeaponComplete.
            /// </summary>
            public void OnAttackSequenceWeaponPreFireComplete(MessageCenterMessage message)
            {
                AttackSequenceWeaponPreFireCompleteMessage attackSeqWepPreFireComplete = (AttackSequenceWeaponPreFireCompleteMessage)message;
                if (attackSeqWepPreFireComplete.sequenceId != id)
                {
                    return;
                }
                int groupIdx = attackSeqWepPreFireComplete.groupIdx;
                int weaponIdx = attackSeqWepPreFireComplete.weaponIdx;

                if (logger.IsLogEnabled)
                    logger.Log($"[OnAttackSequenceWeaponPreFireComplete] ID {id}, Group {groupIdx}, Weapon {weaponIdx}");

                List<Weapon> groupToFire = sortedWeapons[groupIdx];
                weaponIdx++;
                if (weaponIdx < groupToFire.Count)
                {
                    AttackSequenceFireMessage attackSeqFire = new AttackSequenceFireMessage(stackItemUID, id, groupIdx, weaponIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqFire);
                }
            }

           

            private void PlayAttackVO()
            {

            }
            /* MESSAGES */
            public void OnAttackSequenceFire(MessageCenterMessage message)
            {
                // Fires one weapon. Non-firing and zero-shot weapons publish pre-fire complete and
                // weapon complete right away so the chain moves on. Otherwise hit info comes from
                // the cache, OnActivation effects are created, and either the weapon effect plays
                // or this method publishes the impact, resolve and complete messages for all shots
                // itself.
                AttackSequenceFireMessage attackSeqFire = (AttackSequenceFireMessage)message;
                if (attackSeqFire.sequenceId != id)
                {
                    return;
                }
                int groupIdx = attackSeqFire.groupIdx;
                int weaponIdx = attackSeqFire.weaponIdx;
                Weapon weapon = sortedWeapons[groupIdx][weaponIdx];

                if (attackLogger.IsDebugEnabled)
                    attackLogger.LogDebug("MeleeType = " + meleeAttackType.ToString());

                if (logger.IsLogEnabled)
                    logger.Log($"[OnAttackSequenceFire] ID {id}, Group {groupIdx}, Weapon {weaponIdx}, Weapon Name {weapon.Name}");

                if (hitminLogger.IsLogEnabled)
                    hitminLogger.Log($"============================================================= STARTING NEW ATTACK SEQUENCE FOR {weapon.Name} (ID {weaponIdx}):");

                int shotCount = numberOfShots[groupIdx][weaponIdx];
                // A non-firing weapon is never fired. Its two completion messages go out
                // immediately, which starts the next weapon and may end the group.
                if (shotCount == AttackDirector.AttackSequence.WONT_FIRE_SHOT_COUNT)
                {
                    if (weapon.HasPreFired)
                    {
                        logger.LogError($"[OnAttackSequenceFire] Weapon {weapon.Name} should not have prefired if it wasn't going to fire!");
                    }

                    logger.LogWarning($"Weapon {weapon.Description.Name} can't fire, skipping");
                    AttackSequenceWeaponPreFireCompleteMessage attackSeqWepPreFireComplete = new AttackSequenceWeaponPreFireCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqWepPreFireComplete);

                    AttackSequenceWeaponCompleteMessage attackSeqWepComplete = new AttackSequenceWeaponCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqWepComplete);
                    return;
                }

                // A zero-shot weapon is fired first and then skipped like a non-firing one.
                weapon.FireWeapon();

                if (shotCount == AttackDirector.AttackSequence.NO_AMMO_SHOT_COUNT)
                {
                    logger.LogError($"[OnAttackSequenceFire] Weapon {weapon.Description.Name} tried to fire 0 shots (this should not happen!), skipping");
                    AttackSequenceWeaponPreFireCompleteMessage attackSeqWepPreFireComplete = new AttackSequenceWeaponPreFireCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqWepPreFireComplete);
                    AttackSequenceWeaponCompleteMessage attackSeqWepComplete = new AttackSequenceWeaponCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqWepComplete);
                    return;
                }

                // if we already pregenerated the hit info, just use that
                WeaponHitInfo? cachedHitInfo = this.weaponHitInfo[groupIdx][weaponIdx];
                WeaponHitInfo hitInfo;
                if (cachedHitInfo.HasValue)
                {
                    hitInfo = cachedHitInfo.Value;
                    AddAllAffectedTargets(hitInfo);
                }
                else
                {
                    // Falls back to generating hit info now, which draws further values from the
                    // weapon's random cache after the ones already used at construction.
                    logger.LogError("[OnAttackSequenceFire] had to generate hit info because pre-calculated hit info was not available!");
                    hitInfo = GenerateHitInfo(weapon, groupIdx, weaponIdx, shotCount, indirectFire, 0);
                    AddAllAffectedTargets(hitInfo);
                }

                // CompleteFiring runs as soon as hit info is known, before any effects or visuals.
                weapon.CompleteFiring();

                //Apply OnActivation types
                foreach (EffectData wEffect in weapon.weaponDef.statusEffects) 
                {
                    // Only OnActivation status effects are created here; OnWeaponFire ones come
                    // from OnAttackSequenceGroupBegin and OnHit ones from
                    // OnAttackSequenceResolveDamage.
                    if (wEffect.targetingData.effectTriggerType != EffectTriggerType.OnActivation)
                        continue;

                    string colID = wEffect.targetingData.effectTriggerType.ToString() + "Effect_" + weapon.parent.GUID + "_" + hitInfo.attackSequenceId;
                    foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(wEffect, weapon.parent, chosenTarget))
                    {
                        Director.Combat.EffectManager.CreateEffect(wEffect, colID, stackItemUID, weapon.parent, combatant, hitInfo, weaponIdx);
                        if (!wEffect.targetingData.hideApplicationFloatie)
                            Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(weapon.parent.GUID, weapon.parent.GUID, 
                                wEffect.Description.Name, FloatieMessage.MessageNature.Buff));
                        if (!wEffect.targetingData.hideApplicationFloatie)
                            Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(weapon.parent.GUID, combatant.GUID, 
                                wEffect.Description.Name, FloatieMessage.MessageNature.Buff));
                    }
                }


                // When the weapon's representation has an effect, it plays that effect and this
                // method returns, leaving the effect to send the messages. With test tools
                // enabled, a debug setting can turn this path off.
                bool weaponEffectWillPlay = weapon.weaponRep != null && weapon.weaponRep.HasWeaponEffect;
                if (DebugBridge.TestToolsEnabled)
                    weaponEffectWillPlay = weaponEffectWillPlay && !DebugBridge.DisableWeaponEffectDrivenAttacks;
                if (weaponEffectWillPlay)
                {
                    weapon.weaponRep.PlayWeaponEffect(hitInfo);
                    return;
                }
                else if (DebugBridge.TestToolsEnabled || !DebugBridge.DisableWeaponEffectDrivenAttacks) 
                {
                   attackLogger.LogError("NO WEAPONEFFECT for " + weapon.Description.Name + ", skipping straight to resolving damage.");
                }

                // Send the messages a weapon effect would have sent, for every shot at once
                AttackSequenceWeaponPreFireCompleteMessage temp = new AttackSequenceWeaponPreFireCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                Director.Combat.MessageCenter.PublishMessage(temp);

                // Every shot gets an impact message with the same per-shot damage and structure
                // damage, adjusted for the design mask the weapon's owner occupies; whether it hit
                // is read later from hitInfo.
                for (int i = 0; i < shotCount; ++i)
                {
                    float currentDamage = weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
                    float currentStructureDamage = weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
                    AttackSequenceImpactMessage impactMessage = new AttackSequenceImpactMessage(hitInfo, i, currentDamage, currentStructureDamage);
                    Director.Combat.MessageCenter.PublishMessage(impactMessage);
                }
                
                // Resolve is published after all impacts, and weapon complete after resolve.
                AttackSequenceResolveDamageMessage resolveDamageMessage = new AttackSequenceResolveDamageMessage(hitInfo);
                Director.Combat.MessageCenter.PublishMessage(resolveDamageMessage);

                AttackSequenceWeaponCompleteMessage weaponCompleteWithoutWeaponEffect = new AttackSequenceWeaponCompleteMessage(stackItemUID, id, groupIdx, weaponIdx);
                Director.Combat.MessageCenter.PublishMessage(weaponCompleteWithoutWeaponEffect);
            }

            /// <summary>
            /// Handles one shot's impact. It computes damage after blow quality and target
            /// modifiers and plays visuals and floaties once. It applies damage to the chosen or
            /// secondary target only when the message coordinator allows; otherwise it stores the
            /// message for later.
            /// </summary>
            public void OnAttackSequenceImpact(MessageCenterMessage message)
            {
                AttackSequenceImpactMessage impactMessage = (AttackSequenceImpactMessage)message;
                if (impactMessage.hitInfo.attackSequenceId != id)
                {
                    return;
                }
                int groupIdx = impactMessage.hitInfo.attackGroupIndex;
                int weaponIdx = impactMessage.hitInfo.attackWeaponIndex;
                int hitIdx = impactMessage.hitIndex;
                Weapon weapon = GetWeapon(groupIdx, weaponIdx);
                // ShotHitLocation gives the location for this shot index; hitPositions was filled
                // by GetImpactPosition during hit generation.
                int hitLocation = impactMessage.hitInfo.ShotHitLocation(hitIdx);
                Vector3 hitPosition = impactMessage.hitInfo.hitPositions[hitIdx];

                float hitDamage = impactMessage.hitDamage;
                float adjustedDamage = hitDamage;

                float structureDamage = impactMessage.structureDamage;
                float adjustedStructureDamage = structureDamage;

                // Blow quality scales both damage kinds; e.g. 20 damage at a 1.2 multiplier
                // becomes 24 before target modifiers.
                float blowMultiplier = Director.Combat.ToHit.GetBlowQualityMultiplier(impactMessage.hitInfo.hitQualities[hitIdx]);
                adjustedDamage = hitDamage * blowMultiplier;
                adjustedStructureDamage = structureDamage * blowMultiplier;
                

                bool hasSecondaryTargetId = !String.IsNullOrEmpty(impactMessage.hitInfo.secondaryTargetIds[hitIdx]);
                ICombatant secondaryTarget = null;
                if (hasSecondaryTargetId)
                {
                    secondaryTarget = Director.Combat.FindCombatantByGUID(impactMessage.hitInfo.secondaryTargetIds[hitIdx]);
                }
                
                // Target modifiers use the chosen target's design mask and the attacker's line of
                // fire to it; for a secondary hit they are recomputed further down.
                AbstractActor targetAsActor = chosenTarget as AbstractActor;
                if (targetAsActor != null)
                {
                    LineOfFireLevel lof = attacker.VisibilityCache.VisibilityToTarget(targetAsActor).LineOfFireLevel;
                    adjustedDamage = targetAsActor.GetAdjustedDamage(adjustedDamage, weapon.WeaponCategoryValue, targetAsActor.occupiedDesignMask, lof, true);
                    adjustedDamage = targetAsActor.GetAdjustedDamageForMelee(adjustedDamage, weapon.WeaponCategoryValue);

                    adjustedStructureDamage = targetAsActor.GetAdjustedDamage(adjustedStructureDamage, weapon.WeaponCategoryValue, targetAsActor.occupiedDesignMask, lof, true);
                    adjustedStructureDamage = targetAsActor.GetAdjustedDamageForMelee(adjustedStructureDamage, weapon.WeaponCategoryValue);
                }
                
                // Do damage from rolled hit instead of from impact message - it has damage variance baked in
                if (adjustedDamage <= 0)
                {
                    attackLogger.LogWarning($"OnAttackSequenceImpact is dealing <= 0 damage: base dmg: {hitDamage}, total: {adjustedDamage}");
                    adjustedDamage = 0;// failsafe
                }

                if (adjustedStructureDamage <= 0)
                {
                    adjustedStructureDamage = 0;// failsafe
                }

                // Both are decided before the visuals block, so the debug line there can report
                // whether this call will also apply damage.
                bool canProcessImpact = messageCoordinator.CanProcessMessage(impactMessage);
                bool hitChosenTarget = impactMessage.hitInfo.DidShotHitChosenTarget(hitIdx);
                // Do this first, in case we the failsafe later kills the target
                if (!impactMessage.hasPlayedImpact)
                {
                    if (logger.IsDebugEnabled)
                        logger.LogDebug($"[OnAttackSequenceImpact] playing impact \"visuals\" for ID {id}, Group {groupIdx}, Weapon {weaponIdx}, Hit {hitIdx}. Will process during this call? {canProcessImpact}");
                    // Set before anything else, so that if this message reaches the handler again
                    // after being stored, the visuals are not played a second time.
                    impactMessage.hasPlayedImpact = true;

                    if (chosenTarget.GameRep != null)
                    {
                        if (hitChosenTarget)
                        {
                            chosenTarget.GameRep.PlayImpactAnim(impactMessage.hitInfo, hitIdx, weapon, this.meleeAttackType, cumulativeDamage);
                            Vector3 floatieAutoCenterPosition = hitPosition;
                            // If the location's armor is below the damage, the floatie shows
                            // structure damage, otherwise armor damage. The number shown is at
                            // least 1, e.g. 0.4 damage displays as 1.
                            if (chosenTarget.ArmorForLocation(hitLocation) < adjustedDamage)
                            {
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, chosenTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, floatieAutoCenterPosition.x, floatieAutoCenterPosition.y, floatieAutoCenterPosition.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }
                            else
                            {
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, chosenTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.ArmorDamage, floatieAutoCenterPosition.x, floatieAutoCenterPosition.y, floatieAutoCenterPosition.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }

                            if (adjustedStructureDamage > 0)
                            {
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, chosenTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedStructureDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, floatieAutoCenterPosition.x, floatieAutoCenterPosition.y, floatieAutoCenterPosition.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }
                        }
                        else
                        {
                            // Miss floaties go to a random point within 5 units of the target
                            // position. It uses Unity's random generator, not NetworkRandom, so
                            // the roll caches are unaffected.
                            Vector3 targetPos = chosenTarget.TargetPosition + UnityEngine.Random.insideUnitSphere * 5f;
                            if (impactMessage.hitInfo.dodgeSuccesses[hitIdx])
                            {
                                chosenTarget.GameRep.PlayImpactAnim(impactMessage.hitInfo, hitIdx, weapon, this.meleeAttackType, cumulativeDamage);
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, chosenTarget.GUID, new Localize.Text("EVADE"), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.Dodge, targetPos.x, targetPos.y, targetPos.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }
                            // If attack was melee, play the impact animation and show a melee miss.
                            else if (this.meleeAttackType != MeleeAttackType.NotSet)
                            {
                                chosenTarget.GameRep.PlayImpactAnim(impactMessage.hitInfo, hitIdx, weapon, this.meleeAttackType, cumulativeDamage);
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, impactMessage.hitInfo.targetId, new Localize.Text("MISS!"), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.MeleeMiss, targetPos.x, targetPos.y, targetPos.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }
                            else
                            {
                                // Multi-shot weapons use the short ranged-miss floatie style,
                                // single-shot weapons the long one.
                                FloatieMessage.MessageNature missNature = weapon.ShotsWhenFired > 1 ? FloatieMessage.MessageNature.RangedMissShort : FloatieMessage.MessageNature.RangedMissLong;
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, impactMessage.hitInfo.targetId, new Localize.Text("MISS!"), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, missNature, targetPos.x, targetPos.y, targetPos.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                            }

                            // A shot that missed the chosen target but carries a secondary id also
                            // shows STRAY SHOT plus damage floaties on that secondary target.
                            if (hasSecondaryTargetId)
                            {
                                FloatieMessage floatieMessage = new FloatieMessage(impactMessage.hitInfo.attackerId, impactMessage.hitInfo.targetId, new Localize.Text("STRAY SHOT"), Director.Combat.Constants.CombatUIConstants.floatieSizeLarge, FloatieMessage.MessageNature.MeleeMiss, hitPosition.x, hitPosition.y, hitPosition.z);
                                Director.Combat.MessageCenter.PublishMessage(floatieMessage);
                                if (secondaryTarget != null)
                                {
                                    if (secondaryTarget.GameRep != null)
                                    {
                                        secondaryTarget.GameRep.PlayImpactAnim(impactMessage.hitInfo, hitIdx, weapon, this.meleeAttackType, cumulativeDamage);
                                    }
                                    if (secondaryTarget.ArmorForLocation(hitLocation) < adjustedDamage)
                                    {
                                        FloatieMessage secondaryFloatie = new FloatieMessage(impactMessage.hitInfo.attackerId, secondaryTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, hitPosition.x, hitPosition.y, hitPosition.z);
                                        Director.Combat.MessageCenter.PublishMessage(secondaryFloatie);
                                    }
                                    else
                                    {
                                        FloatieMessage secondaryFloatie = new FloatieMessage(impactMessage.hitInfo.attackerId, secondaryTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.ArmorDamage, hitPosition.x, hitPosition.y, hitPosition.z);
                                        Director.Combat.MessageCenter.PublishMessage(secondaryFloatie);
                                    }

                                    if (adjustedStructureDamage > 0)
                                    {
                                        FloatieMessage secondaryFloatie = new FloatieMessage(impactMessage.hitInfo.attackerId, secondaryTarget.GUID, new Localize.Text("{0}", (int)Mathf.Max(1f, adjustedStructureDamage)), Director.Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, hitPosition.x, hitPosition.y, hitPosition.z);
                                        Director.Combat.MessageCenter.PublishMessage(secondaryFloatie);
                                    }
                                }
                            }
                        }
                    }

                    // Screen shake for every weapon type except lasers and flamers: (damage +
                    // structure damage) times the relative mod, plus the absolute mod, at the hit
                    // position.
                    if (weapon.Type != WeaponType.Laser && weapon.Type != WeaponType.Flamer)
                    {
                        CameraControl.Instance.AddCameraShake((adjustedDamage + adjustedStructureDamage)
                            * Director.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageRelativeMod
                            + Director.Combat.Constants.CombatUIConstants.ScreenShakeRangedDamageAbsoluteMod, 1.0f, hitPosition);
                    }
                }

                // The coordinator decides the order across weapons. A stored message returns here
                // without applying damage and without calling MessageComplete.
                if (!canProcessImpact)
                {
                    // Need to wait for the other weapons in the attack group before calling resolution. 
                    // This means that we're processing updates asynchronously even within a given attack (doh!)
                    messageCoordinator.StoreMessage(impactMessage);
                    return;
                } 

                if (logger.IsLogEnabled)
                {
                    logger.Log($"[OnAttackSequenceImpact]  ID {id}, Group {groupIdx}, Weapon {weaponIdx}, Hit {hitIdx}.");

                    if (logger.IsDebugEnabled)
                        logger.LogDebug($"\t WeaponName {weapon.Name}, MeleeType {meleeAttackType.ToString()}, HitLocation {hitLocation.ToString()}");
                }

                // Only chosen-target hits add to cumulativeDamage, which drives the heavy and
                // light damage voice lines.
                if (hitChosenTarget)
                {
                    cumulativeDamage = cumulativeDamage + adjustedDamage + adjustedStructureDamage;

                    // have the selected target take damage
                    chosenTarget.TakeWeaponDamage(impactMessage.hitInfo, hitLocation, weapon, adjustedDamage, adjustedStructureDamage, hitIdx, DamageType.Weapon);
                    ICombatant targetDamaged = chosenTarget;
                    // have the selected target ressolve damage
                    targetDamaged.HandleDeath(attacker.GUID);
                }
                else if (hasSecondaryTargetId && secondaryTarget != null)
                {
                    // Restarts from raw damage times blow quality, so the chosen target's
                    // modifiers are not carried over to the secondary target.
                    adjustedDamage = hitDamage * blowMultiplier;
                    adjustedStructureDamage = structureDamage * blowMultiplier;
                    AbstractActor secondaryActor = secondaryTarget as AbstractActor;
                    if (secondaryActor != null)
                    {
                        LineOfFireLevel lof = attacker.VisibilityCache.VisibilityToTarget(secondaryActor).LineOfFireLevel;
                        adjustedDamage = secondaryActor.GetAdjustedDamage(adjustedDamage, weapon.WeaponCategoryValue, secondaryActor.occupiedDesignMask, lof, true);
                        adjustedDamage = secondaryActor.GetAdjustedDamageForMelee(adjustedDamage, weapon.WeaponCategoryValue);

                        adjustedStructureDamage = secondaryActor.GetAdjustedDamage(adjustedStructureDamage, weapon.WeaponCategoryValue, secondaryActor.occupiedDesignMask, lof, true);
                        adjustedStructureDamage = secondaryActor.GetAdjustedDamageForMelee(adjustedStructureDamage, weapon.WeaponCategoryValue);
                    }

                    // have the selected target take damage
                    secondaryTarget.TakeWeaponDamage(impactMessage.hitInfo, impactMessage.hitInfo.ShotHitLocation(hitIdx), 
                        weapon, adjustedDamage, adjustedStructureDamage, hitIdx, DamageType.Weapon);

                    ICombatant targetDamaged = secondaryTarget;
                    // have the selected target ressolve damage
                    targetDamaged.HandleDeath(attacker.GUID);
                }

                // Reports the impact as done to the coordinator, whether or not any target took
                // damage.
                messageCoordinator.MessageComplete(impactMessage);
            }

            /// <summary>
            /// Runs once per weapon after its impacts. It applies DFA self-damage, has every struck
            /// target resolve the hit info, and then creates OnHit and OnDamaged effects for each
            /// affected actor the weapon actually hit.
            /// </summary>
            public void OnAttackSequenceResolveDamage(MessageCenterMessage message)
            {
                AttackSequenceResolveDamageMessage resolveMessage = (AttackSequenceResolveDamageMessage) message;
                WeaponHitInfo hitInfo = resolveMessage.hitInfo;
                if (hitInfo.attackSequenceId != id)
                {
                    return;
                }
               
                // Like impacts, resolve messages wait in the coordinator until they may be
                // processed.
                if (!messageCoordinator.CanProcessMessage(resolveMessage))
                {
                    messageCoordinator.StoreMessage(resolveMessage);
                    return;
                }
                
                if (logger.IsLogEnabled)
                    logger.Log($"[OnAttackSequenceResolveDamage]  ID {id}, Group {hitInfo.attackGroupIndex}, Weapon {hitInfo.attackWeaponIndex}, AttackerId [{hitInfo.attackerId}], TargetId [{hitInfo.targetId}]");


                int groupIdx = resolveMessage.hitInfo.attackGroupIndex;
                int weaponIdx = resolveMessage.hitInfo.attackWeaponIndex;
                Weapon weapon = GetWeapon(groupIdx, weaponIdx);
                //now handle dfa self damage
                if (meleeAttackType == MeleeAttackType.DFA)
                {
                    // DFA self-damage comes from the attacker's DFASelfDamage stat, clamped at 0,
                    // and is applied in full to each leg; e.g. a stat of 10 puts 10 on the left
                    // leg and 10 on the right.
                    float selfDamage = Mathf.Max(0, attacker.StatCollection.GetValue<float>("DFASelfDamage"));
                    attacker.TakeWeaponDamage(resolveMessage.hitInfo, (int)ArmorLocation.LeftLeg, weapon, selfDamage, 0, 0, DamageType.DFASelf);
                    attacker.TakeWeaponDamage(resolveMessage.hitInfo, (int)ArmorLocation.RightLeg, weapon, selfDamage, 0, 0, DamageType.DFASelf);
                    if (damageLogger.IsLogEnabled)
                        damageLogger.Log($"@@@@@@@@ {attacker.DisplayName} takes {selfDamage} damage to its legs from the DFA attack!");
                }

                List<ICombatant> attackedTargets = new List<ICombatant>();

                // The chosen target always resolves, even when every shot missed.
                chosenTarget.ResolveWeaponDamage(resolveMessage.hitInfo);
                attackedTargets.Add(chosenTarget);
                // Any hit location at or above 0 on the chosen target clears the complete-miss
                // flag; nothing sets it back to true.
                if(hitInfo.GetFirstHitLocationForTarget(chosenTarget.GUID) >= 0)
                {
                    attackCompletelyMissed = false;
                }

                // Resolve the hit location again for secondary targets 
                for (int i = 0; i < resolveMessage.hitInfo.secondaryTargetIds.Length; i++)
                {
                    // Each secondary target resolves once, even when several shots struck it.
                    ICombatant secondaryTarget = Director.Combat.FindCombatantByGUID(resolveMessage.hitInfo.secondaryTargetIds[i]);
                    if (secondaryTarget != null && !attackedTargets.Contains(secondaryTarget))
                    {
                        attackedTargets.Add(secondaryTarget);
                        secondaryTarget.ResolveWeaponDamage(resolveMessage.hitInfo);
                    }
                }

                // Run effects triggers
                // WEAPON FIRE EFFECT MOVED TO ACTUAL FIRING TRIGGER
                AttackDirector.AttackSequence attackSequence = Director.GetAttackSequence(hitInfo.attackSequenceId);
                for (int i = 0; i < attackSequence.allAffectedTargetIds.Count; i++)
                {
                    // Get target combatant
                    AbstractActor target = Director.Combat.FindActorByGUID(attackSequence.allAffectedTargetIds[i]);
                    if (target == null)
                        continue;

                    // Determine if we even connected to this target 
                    int hitLocation = hitInfo.GetFirstHitLocationForTarget(target.GUID);
                    // Targets this weapon never hit, and dead targets, get no OnHit or OnDamaged
                    // effects.
                    if(hitLocation < 0 || target.IsDead)
                        continue;

                    //apply OnHit status effects
                    foreach (EffectData wEffect in weapon.weaponDef.statusEffects)
                    {
                        if (wEffect.targetingData.effectTriggerType != EffectTriggerType.OnHit)
                            continue;

                        // OnHit weapon effects use the attacker's GUID in the collection id and
                        // pass the first hit location as the last CreateEffect argument.
                        string colID = wEffect.targetingData.effectTriggerType.ToString() + "Effect_" + attacker.GUID + "_" + hitInfo.attackSequenceId;
                        foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(wEffect, attacker, target))
                        {
                            Director.Combat.EffectManager.CreateEffect(wEffect, colID, stackItemUID, attacker, combatant, hitInfo, hitLocation);
                            if (!wEffect.targetingData.hideApplicationFloatie)
                                Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(attacker.GUID, combatant.GUID, 
                                    wEffect.Description.Name, FloatieMessage.MessageNature.Debuff));
                        }
                    }

                    //apply OnHit status effects to chosen target from components
                    List<EffectData> componentEffects = attacker.GetComponentStatusEffectsForTriggerType(EffectTriggerType.OnHit, ComponentType.Upgrade);
                    for (int j = 0; j < componentEffects.Count; j++)
                    {
                        EffectData componentEffect = componentEffects[j];
                        // Statistic effects aimed at the weapon collection apply only when their
                        // category equals this weapon's category.
                        if (componentEffect.effectType == EffectType.StatisticEffect 
                            && componentEffect.statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon 
                            && !componentEffect.statisticData.TargetWeaponCategoryValue.Equals(weapon.WeaponCategoryValue))
                        {
                            continue;
                        }
                        
                        string colID = componentEffect.targetingData.effectTriggerType.ToString() + "Effect_" + attacker.GUID + "_" + hitInfo.attackSequenceId;
                        foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(componentEffect, attacker, target))
                        {
                            Director.Combat.EffectManager.CreateEffect(componentEffect, colID, stackItemUID, attacker, combatant, hitInfo, hitLocation);
                            if (!componentEffect.targetingData.hideApplicationFloatie)
                                Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(attacker.GUID, combatant.GUID, 
                                    componentEffect.Description.Name, FloatieMessage.MessageNature.Debuff));
                        }
                    }

                    List<EffectData> abilityEffects = attacker.GetPilot().GetAbilityStatusEffectsForTriggerType(EffectTriggerType.OnHit);
                    for (int j = 0; j < abilityEffects.Count; j++)
                    {
                        EffectData abilityEffect = abilityEffects[j];
                        if (abilityEffect.effectType == EffectType.StatisticEffect 
                            && abilityEffect.statisticData.targetCollection == StatisticEffectData.TargetCollection.Weapon 
                            && !abilityEffect.statisticData.TargetWeaponCategoryValue.Equals(weapon.WeaponCategoryValue))
                        {
                            continue;
                        }

                        string colID = abilityEffect.targetingData.effectTriggerType.ToString() + "Effect_" + attacker.GUID + "_" + hitInfo.attackSequenceId;
                        foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(abilityEffect, attacker, target))
                        {
                            Director.Combat.EffectManager.CreateEffect(abilityEffect, colID, stackItemUID, attacker, combatant, hitInfo, hitLocation);
                            if (!abilityEffect.targetingData.hideApplicationFloatie)
                                Director.Combat.MessageCenter.PublishMessage(new FloatieMessage(attacker.GUID, combatant.GUID, 
                                    abilityEffect.Description.Name, FloatieMessage.MessageNature.Debuff));
                        }
                    }

                    //apply the OnTargetHit hitInfo and hitLocation to effects belonging the target
                    List<EffectData> onTargetHitEffects = target.GetComponentStatusEffectsForTriggerType(EffectTriggerType.OnDamaged, ComponentType.NotSet);
                    for (int j = 0; j < onTargetHitEffects.Count; j++)
                    {
                        EffectData onTargetHitEffect = onTargetHitEffects[j];
                        // Effects of any component type on the target that trigger on damage are
                        // created with the target as the source and the attacker as the other
                        // party.
                        foreach (ICombatant combatant in Director.Combat.EffectManager.GetTargetCombatantForEffect(onTargetHitEffect, target, attacker))
                        {
                            string colID = "OnDamagedEffect_" + target.GUID + "_" + hitInfo.attackSequenceId;
                            Director.Combat.EffectManager.CreateEffect(onTargetHitEffect, colID, stackItemUID, target, combatant, hitInfo, hitLocation);
                        }
                    }
                }

                // Determine and flag that we finished, so that if we pass out of commission - we don't kill our death sequence
                attacker.HandleDeath(attacker.GUID);
                messageCoordinator.MessageComplete(resolveMessage);
            }

            /// <summary>
            /// Marks the weapon finished and ends the group once all its weapons report complete;
            /// the check uses currentFiringGroup, not the message's group index.
            /// </summary>
            public void OnAttackSequenceWeaponComplete(MessageCenterMessage message)
            {
                AttackSequenceWeaponCompleteMessage attackSeqWepComplete = (AttackSequenceWeaponCompleteMessage)message;
                if (attackSeqWepComplete.sequenceId != id)
                {
                    return;
                }
                int groupIdx = attackSeqWepComplete.groupIdx;
                int weaponIdx = attackSeqWepComplete.weaponIdx;
                sortedWeapons[groupIdx][weaponIdx].FlagAsComplete();

                if (logger.IsLogEnabled)
                    logger.Log($"[OnAttackSequenceWeaponComplete]  ID {id}, Group {groupIdx}, Weapon {weaponIdx}.");

                if (CheckAllWeaponsComplete(currentFiringGroup))
                {
                    AttackSequenceGroupEndMessage attackSeqGroupEnd = new AttackSequenceGroupEndMessage(stackItemUID, id, groupIdx);
                    Director.Combat.MessageCenter.PublishMessage(attackSeqGroupEnd);
                }
            }

            /// <summary>
            /// Moves on to the next group. After the last one, it checks the coordinator, resolves
            /// the attack sequence on every affected target using that target's own attack
            /// direction, and publishes the end message that the director's OnAttackSequenceEnd
            /// handles.
            /// </summary>
            public void OnAttackSequenceGroupEnd(MessageCenterMessage message)
            {
                AttackSequenceGroupEndMessage attackSeqGroupEnd = (AttackSequenceGroupEndMessage)message;
                if (attackSeqGroupEnd.sequenceId != id)
                {
                    return;
                }

                if (logger.IsLogEnabled)
                {
                    int groupIdx = attackSeqGroupEnd.groupIdx;
                    logger.Log($"[OnAttackSequenceGroupEnd]  ID {id}, Group {groupIdx}.");
                }

                currentFiringGroup++;
                // Groups run strictly in order. E.g. with one melee group and one ranged group,
                // group 0 ending starts group 1, and group 1 ending finishes the sequence.
                if (currentFiringGroup < weaponGroupCount)
                {
                    AttackSequenceGroupBeginMessage beginMsg = new AttackSequenceGroupBeginMessage(stackItemUID, id, currentFiringGroup);
                    Director.Combat.MessageCenter.PublishMessage(beginMsg);
                }
                else
                {
                    // Before cleaning up, make sure no leftover incomplete messages are in our coordinator, as that can cause some
                    // unusual state issues (e.g. deathsequences being displayed multiple times)
                    CoordinatedMesssagesSuccessful = messageCoordinator.VerifyAllMessagesComplete();

                    AttackSequenceEndMessage attackSeqEnd = new AttackSequenceEndMessage(stackItemUID, id);

                    AttackDirector.AttackSequence attackSequence = Director.GetAttackSequence(id);
                    for (int i = 0; i < attackSequence.allAffectedTargetIds.Count; i++)
                    {
                        // Get target combatant
                        ICombatant target = Director.Combat.FindCombatantByGUID(attackSequence.allAffectedTargetIds[i]);
                        if (target != null)
                        {
                            // The attack direction is computed per target from the attack
                            // position, so secondary targets get their own direction.
                            target.ResolveAttackSequence(attackSequence.attacker.GUID, id, attackSequence.stackItemUID, Director.Combat.HitLocation.GetAttackDirection(attackSequence.attackPosition, target));
                        }
                    }

                    Director.Combat.MessageCenter.PublishMessage(attackSeqEnd);
                    messageCoordinator.VerifyAllMessagesComplete();
                }
            }
            #endregion
        }
    }
}
