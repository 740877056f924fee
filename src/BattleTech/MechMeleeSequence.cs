/*
 * Drives a mech's melee order as a parent sequence that runs three child stack sequences in a
 * fixed order, each started by a message-center event. OnAdded builds the approach move and picks
 * a camera, then starts the melee attack in parallel. The melee attack's fire event pushes the
 * move, its completion starts the non-melee weapon attack, and that attack's completion finishes
 * the order. The completion handlers ignore messages carrying another sequence's GUID and
 * unsubscribe once their own arrives. Melee-type entries are stripped from the requested weapon
 * list before the weapon attack is built, and an empty remainder skips straight to Finished.
 */
using ZENVORIA.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;
using ZENVORIA.Util;

namespace BattleTech
{
    public class MechMeleeSequence : OrderSequence
    {
        [NonSerialized]
        [JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechMeleeSequence");

        /// <summary>
        /// Private copy of the caller's list. BuildWeaponDirectorSequence removes melee weapons
        /// from it, and FireWeapons reads the filtered count.
        /// </summary>
        private List<Weapon> requestedWeapons = new List<Weapon>();
        /// <summary>
        /// Stays null when no non-melee weapons remain; FireWeapons then finishes before
        /// FireWeaponsFinal could use it.
        /// </summary>
        private AttackStackSequence weaponSequence;
        /// <summary>
        /// Built in GenerateMeleePath during OnAdded. Its FinalPos and FinalHeading place both
        /// attacks and the camera, so it must exist before ExecuteMelee runs.
        /// </summary>
        private ActorMovementSequence moveSequence;
        private AttackStackSequence meleeSequence;
        /// <summary>
        /// Changed only through setState. The runtime order is None, Melee, Moving, Weapons,
        /// Finished, which differs from the enum's declaration order.
        /// </summary>
        private MeleeSequenceState state = MeleeSequenceState.None;
        /// <summary>
        /// Throttle level faded up from 0 when the melee starts and back down to 0 when the
        /// sequence finishes.
        /// </summary>
        private const float engineThrottleValue = 50f;

        private enum MeleeSequenceState
        {
            None,
            Weapons,
            Moving,
            Melee,
            Finished
        }

        public Mech OwningMech { get; private set; }

        public ICombatant MeleeTarget { get; private set; }

        public bool MoveIsCharge { get; private set; }

        public MeleeAttackType selectedMeleeType { get; private set; }

        public Vector3 DesiredMeleePosition { get; private set; }

        public MechRepresentation MechRep { get; private set; }

        private Animator MechAnim { get; set; }

        public Transform MechParentTransform { get; private set; }

        // For deserialization
        public MechMeleeSequence() : base(null) { }

        /// <summary>
        /// Requires mech.Pathing; without it the constructor logs and returns with OwningMech,
        /// MeleeTarget and the other properties left unset. The melee type is picked once here from
        /// a network-random value in [0, 1], so it is fixed before any path or camera is built.
        /// </summary>
        public MechMeleeSequence(Mech mech, ICombatant meleeTarget, List<Weapon> requestedWeapons, Vector3 desiredMeleePosition) : base(mech)
        {
            if (mech.Pathing == null)
            {
                logger.LogError("Attempted to create a Melee sequence but mech has no Pathing!");
                return;
            }

            OwningMech = mech;
            // Copied so the later RemoveAll of melee weapons does not change the caller's list.
            this.requestedWeapons = new List<Weapon>(requestedWeapons);
            MechRep = mech.GameRep;
            MechParentTransform = mech.GameRep.transform;
            MechAnim = MechRep.GetComponent<Animator>();
            MeleeTarget = meleeTarget;
            DesiredMeleePosition = desiredMeleePosition;
            selectedMeleeType = Combat.MeleeRules.SelectRandomMeleeAttack(OwningMech, DesiredMeleePosition, MeleeTarget, Combat.NetworkRandom.Float(0f, 1f));
            state = MeleeSequenceState.None;
        }

        /// <summary>
        /// Entering a state runs its action immediately. Setting the current state again does
        /// nothing, so a repeated event cannot restart a step.
        /// </summary>
        private void setState(MeleeSequenceState newState)
        {
            if (state == newState)
            {
                return;
            }

            state = newState;

            switch (newState)
            {
                case MeleeSequenceState.Weapons:
                    FireWeapons();
                    break;
                case MeleeSequenceState.Moving:
                    ExecuteMove();
                    break;
                case MeleeSequenceState.Melee:
                    ExecuteMelee();
                    break;
                case MeleeSequenceState.Finished:
                    // Notifies the target mech and puts both mechs into melee idle before the
                    // orders are marked complete.
                    if (MeleeTarget is Mech meleeTargetMech)
                    {
                        meleeTargetMech.OnMeleed(OwningMech);
                        if (meleeTargetMech.GameRep != null)
                        {
                            meleeTargetMech.GameRep.SetMeleeIdleState(true);
                        }
                    }
                    if (OwningMech.GameRep != null)
                    {
                        OwningMech.GameRep.SetMeleeIdleState(true);
                        // Fades throttle audio from 50 to 0 with duration 2, the reverse of the 0
                        // to 50 fade in ExecuteMelee.
                        OwningMech.GameRep.FadeThrottleAudio(engineThrottleValue, 0f, 2f);
                    }
                    OrdersAreComplete = true;
                    break;
            }
        }

        /// <summary>
        /// Configures pathing with walking, the melee target and the chosen destination, then
        /// updates it toward the target's position. The movement sequence is created while pathing
        /// still holds the melee target, and the target is cleared only afterward. MoveIsCharge is
        /// cleared first because IgnoreEndSmoothing and the attack type in
        /// BuildMeleeDirectorSequence follow from it.
        /// </summary>
        private void GenerateMeleePath()
        {
            MoveIsCharge = false;
            OwningMech.Pathing.SetWalking();
            OwningMech.Pathing.SetMeleeTarget(MeleeTarget as AbstractActor);
            OwningMech.Pathing.SelectMeleeDest(DesiredMeleePosition);

            OwningMech.Pathing.Update(MeleeTarget.CurrentPosition, false);
            moveSequence = new ActorMovementSequence(OwningMech);
            moveSequence.IgnoreEndSmoothing = MoveIsCharge;
            moveSequence.meleeType = selectedMeleeType;
            moveSequence.hasOwningSequence = true;
            OwningMech.Pathing.ClearMeleeTarget();
        }

        /// <summary>
        /// Pushes the prebuilt move onto the stack under this sequence's root GUID. The
        /// ActorMoveEnd subscription only lets OnMoveComplete unsubscribe; the state is not
        /// advanced by the move.
        /// </summary>
        private void ExecuteMove()
        {
            logger.Log("MeleeSequence ExecuteMove. Is full charge? " + MoveIsCharge);
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMoveComplete);
            moveSequence.RootSequenceGUID = RootSequenceGUID;
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(moveSequence));
        }

        /// <summary>
        /// Builds the melee attack from the move's final position and heading, so the attack is
        /// staged where the mech will end up even though the move has not run yet. It uses only the
        /// mech's melee weapon, does not consume firing, and shares this sequence's root GUID and
        /// camera.
        /// </summary>
        private void BuildMeleeDirectorSequence()
        {
            List<Weapon> newRequestedWeapons = new List<Weapon>() { OwningMech.MeleeWeapon };
            // Uses Charge when MoveIsCharge is set, otherwise the type chosen in the constructor.
            meleeSequence = new AttackStackSequence(OwningMech, MeleeTarget, moveSequence.FinalPos, Quaternion.LookRotation(moveSequence.FinalHeading), newRequestedWeapons, (MoveIsCharge) ? MeleeAttackType.Charge : selectedMeleeType, 0, -1);
            meleeSequence.willConsumeFiring = false;
            meleeSequence.hasOwningSequence = true;
            meleeSequence.RootSequenceGUID = RootSequenceGUID;

            if (cameraSequence != null)
            {
                meleeSequence.SetCamera(cameraSequence, MessageIndex);
            }

        }

        private void BuildWeaponDirectorSequence()
        {
            // Because we load all the standard weapons for purposes of physics damage as well, failing to filter 
            //  out melee weapons here would result in said weapons being fired once per melee action, which would
            //  be bad.
            requestedWeapons.RemoveAll(x => x.Type == WeaponType.Melee);

            // Only build the weapon sequencer if we have non-melee weapons... obviously.
            if (requestedWeapons.Count > 0)
            {
                // Non-melee weapons fire from the same final position and heading with
                // MeleeAttackType.NotSet. The first director sequence is flagged as having a melee
                // parent.
                weaponSequence = new AttackStackSequence(OwningMech, MeleeTarget, 
                    moveSequence.FinalPos, Quaternion.LookRotation(moveSequence.FinalHeading), 
                    requestedWeapons, MeleeAttackType.NotSet, 0, 1);
                weaponSequence.willConsumeFiring = false;
                weaponSequence.hasOwningSequence = true;
                weaponSequence.directorSequences[0].isParentMelee = true;
                weaponSequence.RootSequenceGUID = RootSequenceGUID;

                if (cameraSequence != null)
                {
                    weaponSequence.SetCamera(cameraSequence, MessageIndex);
                }
            }
        }

        /// <summary>
        /// Both attack sequences are built up front, and the subscriptions are added before the
        /// melee attack is published. OnMeleeReady and OnMeleeComplete can therefore catch its
        /// first events.
        /// </summary>
        private void ExecuteMelee()
        {
            logger.Log("MeleeSequence ExecuteMelee: attack is charge? " + MoveIsCharge);
            BuildMeleeDirectorSequence();
            BuildWeaponDirectorSequence();

            if (OwningMech.GameRep != null)
            {
                // Turns the mech back to neutral facing over 0.5 before the attack plays.
                OwningMech.GameRep.ReturnToNeutralFacing(true, 0.5f, RootSequenceGUID, SequenceGUID, null);
            }
            if (OwningMech.GameRep != null)
            {
                OwningMech.GameRep.FadeThrottleAudio(0f, engineThrottleValue, 1f);
            }

            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnMeleeComplete));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackSequenceFire, OnMeleeReady);

            Combat.MessageCenter.PublishMessage(new AddParallelSequenceToStackMessage(meleeSequence));
        }

        /// <summary>
        /// Runs on the first attack-fire message after ExecuteMelee and unsubscribes at once, so
        /// only that first message starts the move. It does not check which sequence fired.
        /// </summary>
        public void OnMeleeReady(MessageCenterMessage message)
        {
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackSequenceFire, OnMeleeReady);

            setState(MeleeSequenceState.Moving);
        }

        /// <summary>
        /// Runs after the melee attack completes. With no non-melee weapons left, the sequence ends
        /// here. Otherwise firing waits for melee idle when a GameRep exists to host the coroutine,
        /// and fires immediately when it does not.
        /// </summary>
        private void FireWeapons()
        {
            logger.Log("MeleeSequence FireWeapons");
            if (requestedWeapons.Count < 1)
            {
                logger.Log("No antipersonnel weapons, finishing melee sequence");
                setState(MeleeSequenceState.Finished);
                return;
            }

            if (OwningMech.GameRep != null)
            {
                OwningMech.GameRep.StartCoroutine(DelayFireWeapons(5));
            }
            else
            {
                FireWeaponsFinal();
            }

        }

        /// <summary>
        /// Polls once per frame until the representation reports melee idle or the timeout runs
        /// out, then fires either way. With timeout 5 and frames of about 0.0167 (60 fps), the wait
        /// ends after roughly 300 frames at most.
        /// </summary>
        private IEnumerator DelayFireWeapons(float timeout)
        {
            while (!OwningMech.GameRep.IsInMeleeIdle && timeout > 0)
            {
                timeout -= Time.deltaTime;
                yield return null;
            }
            FireWeaponsFinal();
        }

        /// <summary>
        /// Fetches the current camera from the stack manager; this local shadows the cameraSequence
        /// field. The melee sequence's children are cleared before the weapon attack is pushed, and
        /// that attack's completion ends the order.
        /// </summary>
        private void FireWeaponsFinal()
        {

            CameraSequence cameraSequence = Combat.StackManager.GetCameraSequence();
            if (cameraSequence != null)
            {
                weaponSequence.SetCamera(cameraSequence, MessageIndex);
            }

            meleeSequence.ClearAllChildren();

            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnWeaponAttackSequenceComplete));
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(weaponSequence));
        }

        /// <summary>
        /// Both report true, marking this order as using the mech's movement and its firing.
        /// </summary>
        public override bool ConsumesMovement
        {
            get { return true; }
        }

        public override bool ConsumesFiring
        {
            get { return true; }
        }

        /// <summary>
        /// Ignores attack-complete messages from other sequences and stays subscribed until one
        /// carrying the weapon sequence's GUID arrives.
        /// </summary>
        public void OnWeaponAttackSequenceComplete(MessageCenterMessage message)
        {
            AttackCompleteMessage attackCompleteMessage = (AttackCompleteMessage)message;
            logger.Log($"OnWeaponAttackSequenceComplete. msg id: {attackCompleteMessage.stackItemUID}, our id: {weaponSequence.SequenceGUID}, our rootid: {RootSequenceGUID}");
            if (attackCompleteMessage.stackItemUID == weaponSequence.SequenceGUID)
            {
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, OnWeaponAttackSequenceComplete);
                setState(MeleeSequenceState.Finished);
            }
        }

        /// <summary>
        /// Only unsubscribes when the owning mech's move ends. Progress to the weapon step comes
        /// from OnMeleeComplete.
        /// </summary>
        public void OnMoveComplete(MessageCenterMessage message)
        {
            ActorMoveEndMessage actorMoveEndMessage = (ActorMoveEndMessage)message;
            logger.Log("OnMoveComplete. msg id: " + actorMoveEndMessage.affectedObjectGuid);
            if (actorMoveEndMessage.affectedObjectGuid == OwningMech.GUID)
            {
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMoveComplete);
            }
        }

        /// <summary>
        /// Matches on the melee sequence's GUID, and zeroes the Forward animator parameter before
        /// the weapons step starts.
        /// </summary>
        public void OnMeleeComplete(MessageCenterMessage message)
        {
            AttackCompleteMessage attackCompleteMessage = (AttackCompleteMessage)message;
            logger.Log($"OnMeleeComplete. msg id: {attackCompleteMessage.stackItemUID}, our id: {SequenceGUID}, our rootid: {RootSequenceGUID}");
            if (attackCompleteMessage.stackItemUID == meleeSequence.SequenceGUID)
            {
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, OnMeleeComplete);
                if (owningActor.GameRep != null)
                {
                    owningActor.GameRep.thisAnimator.SetFloat("Forward", 0f);
                }

                setState(MeleeSequenceState.Weapons);
            }
        }

        /// <summary>
        /// The target's death check runs first with the attacker's GUID. Only a surviving target
        /// that is an AbstractActor gets the instability check and the knockdown call, with
        /// Vector2.one passed as given.
        /// </summary>
        public override void CompleteOrders()
        {
            logger.Log("MeleeSequence CompleteOrders");

            MeleeTarget.HandleDeath(owningActor.GUID);

            if (!MeleeTarget.IsDead)
            {
                AbstractActor abstractActor = MeleeTarget as AbstractActor;
                if (abstractActor != null)
                {
                    abstractActor.CheckForInstability();
                    abstractActor.HandleKnockdown(RootSequenceGUID, owningActor.GUID, Vector2.one, null);
                }
            }
        }

        /// <summary>
        /// True when either side is on the local player's team, either team is friendly to the
        /// local player, or the local team can detect the target's position from the attacker. Only
        /// then does OnAdded set up a camera.
        /// </summary>
        private bool MeleeIsVisible
        {
            get
            {
                if (owningActor.TeamId == Combat.LocalPlayerTeamGuid || MeleeTarget.team.GUID == Combat.LocalPlayerTeamGuid)
                {
                    return true;
                }

                if (Combat.HostilityMatrix.IsLocalPlayerFriendly(owningActor.TeamId) || Combat.HostilityMatrix.IsLocalPlayerFriendly(MeleeTarget.team.GUID))
                {
                    return true;
                }

                if (Combat.LocalPlayerTeam.CanDetectPosition(MeleeTarget.CurrentPosition, owningActor))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Entry point when the sequence is added. The path is generated before the camera is
        /// chosen because both camera options read moveSequence.FinalPos.
        /// </summary>
        public override void OnAdded()
        {

            if (owningActor.team.LocalPlayerControlsTeam)
            {
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "melee_engaged", null, null);

            }

            OwningMech.MeleeAttackedLastRound = true;

            GenerateMeleePath();

            if (MeleeIsVisible)
            {
                CameraSequence cameraSequence = null;

                // Uses Unity's local random, not the network random. For example, meleeCinematic
                // 0.25 picks the ground camera about one time in four. Otherwise the melee camera
                // is used if useAttackCam is set, and if not, no camera is used.
                if (UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.meleeCinematic)
                {
                    cameraSequence = CameraControl.Instance.ShowGroundCamForMovement(owningActor, moveSequence.FinalPos, false, false, MeleeTarget);
                }
                else if (BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.useAttackCam)
                {
                    // The camera aim is the midpoint plus 1.5 times losPoint. With end position
                    // (0,0,0), target (4,0,0) and LOS points (0,10,0) and (4,10,0), the midpoint
                    // is (2,0,0), losPoint is (2,10,0), and the aim is (5,15,0).
                    Vector3 midPoint = (moveSequence.FinalPos + MeleeTarget.CurrentPosition) * 0.5f;
                    Vector3 losPoint = owningActor.HighestLOSPosition;
                    if (MeleeTarget is AbstractActor targetAbstractActor)
                    {
                        losPoint = (losPoint + targetAbstractActor.HighestLOSPosition) * 0.5f;
                    }

                    cameraSequence = CameraControl.Instance.ShowMeleeCam(moveSequence.FinalPos, midPoint + losPoint * 1.5f, 1, 1);
                }
                // The same camera, possibly null, is given to this sequence and to the move.
                SetCamera(cameraSequence, MessageIndex);
                moveSequence.SetCamera(cameraSequence, MessageIndex);
            }

            // Starts the chain of states before base.OnAdded runs.
            setState(MeleeSequenceState.Melee);
            base.OnAdded();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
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
        /// Save and Load only delegate to the base. The state, the weapon list and the child
        /// sequences are not written by this class.
        /// </summary>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
