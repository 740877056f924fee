/*
 * Runs a death-from-above attack as a forward-only state machine: a jump, then a DFA melee strike,
 * then optional weapon fire, then finishing effects. OnAdded enters the Jumping state, and each
 * later state is entered from a MessageCenter handler once the child sequence it published reports
 * back: ActorMoveEnd for the jump, OnAttackComplete for the melee and weapon stacks. Handlers
 * match on the child's GUID or the mech's GUID before they act, and each one unsubscribes itself
 * after its match. The jump sequence's final position and heading feed both attack sequences and
 * the camera, so the jump must be built before them. The Finished state sets OrdersAreComplete,
 * and CompleteOrders then resolves death and knockdown for the attacker and the target.
 */
using BattleTech.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Child sequences are published to the stack through AddSequenceToStackMessage and are tied
    /// back by RootSequenceGUID, so this sequence never drives them directly.
    /// </summary>
    public class MechDFASequence : OrderSequence
    {
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechDFASequence");

        public Mech OwningMech { get; private set; }
        public ICombatant DFATarget { get; private set; }

        /// <summary>
        /// Built only when requestedWeapons is non-empty, so it stays null for a DFA with no extra
        /// weapons; FireWeaponsFinal is only reached when it exists.
        /// </summary>
        private AttackStackSequence weaponSequence;
        /// <summary>
        /// Created in ExecuteJump; its FinalPos and FinalHeading are read later by both
        /// Build*DirectorSequence methods and by the camera setup in OnAdded.
        /// </summary>
        private MechJumpSequence jumpSequence;
        private AttackStackSequence meleeSequence;
        private float selfSurvivalRoll;
        /// <summary>
        /// Moves only forward, and only through setState.
        /// </summary>
        private DFASequenceState state;

        /// <summary>
        /// Landing point and facing handed to the jump sequence; the landing point is also used to
        /// aim the melee camera.
        /// </summary>
        private Vector3 finalJumpDestination;
        private Quaternion finalJumpRotation;
        /// <summary>
        /// Never null after Init; when it is empty the Weapons state finishes at once.
        /// </summary>
        private List<Weapon> requestedWeapons;

        /// <summary>
        /// The order of these values is the legal order of states: setState compares them as
        /// numbers and refuses any lower value.
        /// </summary>
        private enum DFASequenceState
        {
            None,
            Jumping,
            Melee,
            Weapons,
            Finished
        }

        /// <summary>
        /// For JSON deserialization.
        /// </summary>
        public MechDFASequence() : base(null)
        {
        }

        // Constructor 1: pathing
        public MechDFASequence(Mech mech, ICombatant DFATarget, List<Weapon> requestedWeapons) : base(mech)
        {
            // Without jump pathing there is no destination, so the constructor logs an error and
            // skips Init, leaving every field at its default.
            if (mech.JumpPathing == null)
            {
                logger.LogError("Attempted to create a DFA sequence but mech has no JumpPathing!");
                return;
            }

            // Takes the landing point and facing from the result the mech's jump pathing has
            // already computed.
            Init(mech, DFATarget, requestedWeapons, mech.JumpPathing.ResultDestination, mech.JumpPathing.ResultAngleAsQuaternion);
        }

        // Constructor 2: precomputed move destination & facing
        public MechDFASequence(Mech mech, ICombatant DFATarget, List<Weapon> requestedWeapons, Vector3 finalJumpDestination, Quaternion finalJumpRotation) : base(mech)
        {
            Init(mech, DFATarget, requestedWeapons, finalJumpDestination, finalJumpRotation);
        }

        private void Init(Mech mech, ICombatant DFATarget, List<Weapon> requestedWeapons, Vector3 finalJumpDestination, Quaternion finalJumpRotation) {
            OwningMech = mech;
            this.DFATarget = DFATarget;
            // Copies the caller's list so later changes to it do not reach this sequence; null and
            // empty both become an empty list.
            if (requestedWeapons != null && requestedWeapons.Count > 0)
                this.requestedWeapons = new List<Weapon>(requestedWeapons);
            else
                this.requestedWeapons = new List<Weapon>();

            state = DFASequenceState.None;

            this.finalJumpDestination = finalJumpDestination;
            this.finalJumpRotation = finalJumpRotation;
        }


        private void Update()
        {
        }

        /// <summary>
        /// Changes state and runs the entry action for the new state. Repeating the current state
        /// does nothing, and a lower state is logged and ignored.
        /// </summary>
        private void setState(DFASequenceState newState)
        {
            if (state == newState)
                return; // No change

            if (newState < state)
            {
                logger.LogError("Error! attempted to move backward in DFA state machine");
                return;
            }

            // State is stored before the entry action runs. FireWeapons can call
            // setState(Finished) from inside this switch, and that nested call is then a legal
            // Weapons to Finished step, not a backward move.
            state = newState;

            switch (newState)
            {
                case DFASequenceState.None:
                    break;
                case DFASequenceState.Weapons:
                    FireWeapons();
                    break;
                case DFASequenceState.Jumping:
                    ExecuteJump();
                    break;
                case DFASequenceState.Melee:
                    ExecuteMelee();
                    break;
                case DFASequenceState.Finished:
                    // Only a Mech target is told it was meleed and has its representation put into
                    // melee idle; other combatant types skip this.
                    Mech targetMech = DFATarget as Mech;
                    if (targetMech != null)
                    {
                        targetMech.OnMeleed(OwningMech);
                        if (targetMech.GameRep != null)
                        {
                            targetMech.GameRep.SetMeleeIdleState(true);
                        }
                    }
                    if (OwningMech.GameRep != null)
                    {
                        OwningMech.GameRep.SetMeleeIdleState(true);
                    }

                    // With the DFACausesSelfUnsteady stat set, the attacker gets a DFA stability
                    // reduction and an immediate instability check. Without it, a buff floatie is
                    // shown on the attacker instead.
                    if (owningActor.StatCollection.GetValue<bool>("DFACausesSelfUnsteady"))
                    {
                        OwningMech.ApplyInstabilityReduction(StabilityChangeSource.DFA);
                        OwningMech.NeedsInstabilityCheck = true;
                        OwningMech.CheckForInstability();
                    }
                    else
                    {
                        Combat.MessageCenter.PublishMessage(new FloatieMessage(owningActor.GUID, owningActor.GUID, new Localize.Text("ANGEL OF DEATH"), FloatieMessage.MessageNature.Buff));
                    }

                    // This flag is the sequence's only completion signal; it is set solely in the
                    // Finished state.
                    OrdersAreComplete = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Must run after ExecuteJump, because the attack is placed at the jump's final position
        /// and heading. It does nothing when no weapons were requested.
        /// </summary>
        private void BuildWeaponDirectorSequence()
        {
            if (requestedWeapons.Count > 0)
            {
                weaponSequence = new AttackStackSequence(OwningMech, DFATarget, jumpSequence.FinalPos, jumpSequence.FinalHeading, requestedWeapons, MeleeAttackType.NotSet, 0, 1);
                weaponSequence.RootSequenceGUID = this.RootSequenceGUID;
                weaponSequence.willConsumeFiring = false;
                weaponSequence.hasOwningSequence = true;
                if (cameraSequence != null)
                {
                    // Shares the DFA camera with the child sequence, so the view does not cut when
                    // the weapons fire.
                    weaponSequence.SetCamera(cameraSequence, MessageIndex);
                }
            }
        }

        /// <summary>
        /// With no requested weapons this skips straight to Finished. When a representation exists,
        /// firing waits for the mech to settle into an idle animation; headless it fires at once.
        /// </summary>
        private void FireWeapons()
        {
            logger.Log("DFASequence FireWeapons");
            if(requestedWeapons.Count < 1)
            {
                logger.Log("No antipersonnel weapons, finishing DFA sequence");
                setState(DFASequenceState.Finished);
                return;
            }

            if (OwningMech.GameRep != null)
            {
                // Gives the idle wait at most 10 seconds of frame time before firing anyway.
                OwningMech.GameRep.StartCoroutine(DelayFireWeapons(10.0f));
            }
            else
            {
                FireWeaponsFinal();
            }
        }

        /// <summary>
        /// Counts the timeout down by Time.deltaTime once per frame. At 60 frames per second the 10
        /// second limit ends after about 600 frames even if the mech never goes idle.
        /// </summary>
        private IEnumerator DelayFireWeapons(float timeout)
        {
            while (!OwningMech.GameRep.IsInAnyIdle && timeout > 0f)
            {
                timeout -= Time.deltaTime;
                yield return null;
            }

            FireWeaponsFinal();
        }

        private void FireWeaponsFinal()
        {
            // Subscribes before the weapon sequence is published, so the completion handler is in
            // place before that sequence can report back.
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnWeaponAttackSequenceComplete));
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(weaponSequence));
        }

        private void ExecuteJump()
        {
            logger.Log("DFASequence ExecuteJump");
            if (OwningMech.GameRep != null)
            {
                // Turns the representation back to neutral facing before the jump starts.
                OwningMech.GameRep.ReturnToNeutralFacing(true, 0.5f, RootSequenceGUID, SequenceGUID);
            }
            bool displaceOnly = false;
            // displaceOnly is false, so this is a full jump toward the DFA target, not a
            // displacement-only move.
            jumpSequence = new MechJumpSequence(OwningMech, finalJumpDestination, finalJumpRotation, DFATarget, displaceOnly);
            jumpSequence.hasOwningSequence = true;
            // Any actor's ActorMoveEnd reaches OnMoveComplete, which filters for this mech's GUID.
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(OnMoveComplete));
            jumpSequence.RootSequenceGUID = this.RootSequenceGUID;
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(jumpSequence));
        }

        /// <summary>
        /// The melee stack carries exactly one weapon, the mech's DFAWeapon, tagged as a DFA melee
        /// attack.
        /// </summary>
        private void BuildMeleeDirectorSequence()
        {
            List<Weapon> weapons = new List<Weapon>();
            weapons.Add(OwningMech.DFAWeapon);
            meleeSequence = new AttackStackSequence(OwningMech, DFATarget, jumpSequence.FinalPos, jumpSequence.FinalHeading, weapons, MeleeAttackType.DFA, 0, -1);
            meleeSequence.RootSequenceGUID = this.RootSequenceGUID;
            meleeSequence.willConsumeFiring = false;
            meleeSequence.hasOwningSequence = true;
            if (cameraSequence != null)
            {
                meleeSequence.SetCamera(cameraSequence, MessageIndex);
            }
        }

        /// <summary>
        /// Both attack sequences are built here, after the jump, so they share its final pose. Only
        /// the melee one is published now; the weapon one waits for the Weapons state.
        /// </summary>
        private void ExecuteMelee()
        {
            logger.Log("DFASequence ExecuteMelee");
            BuildMeleeDirectorSequence();
            BuildWeaponDirectorSequence();
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnMeleeComplete));
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(meleeSequence));
        }

        /// <summary>
        /// A DFA uses up both the movement and the firing of the actor's activation.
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
        /// This should be called when director has completed the weapon sequence
        /// </summary>
        public void OnWeaponAttackSequenceComplete(MessageCenterMessage message)
        {
            // The hard cast expects every OnAttackComplete message to be an AttackCompleteMessage.
            AttackCompleteMessage attackCompleteMessage = (AttackCompleteMessage)message;
            logger.Log("OnWeaponAttackSequenceComplete. msg id: " + attackCompleteMessage.stackItemUID + ", our id: " + weaponSequence.SequenceGUID + ", our rootid: " + RootSequenceGUID);
            // OnAttackComplete is raised for every attack, so only the stack item whose GUID
            // matches the weapon sequence ends the DFA.
            if (attackCompleteMessage.stackItemUID == weaponSequence.SequenceGUID)
            {
                // This is our weapon sequence, so finish and unsubscribe from the event
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnWeaponAttackSequenceComplete));
                setState(DFASequenceState.Finished);
            }
        }

        /// <summary>
        /// This should be called when director has completed movement
        /// </summary>
        public void OnMoveComplete(MessageCenterMessage message)
        {
            // Any actor's move end arrives here; only this mech's own move advances the state to
            // Melee.
            ActorMoveEndMessage actorMoveEndMessage = (ActorMoveEndMessage)message;
            logger.Log("OnMoveComplete. msg id: " + actorMoveEndMessage.affectedObjectGuid);
            if (actorMoveEndMessage.affectedObjectGuid == OwningMech.GUID)
            {
                // This is our move sequence, so set the move to finished and unsubscribe from the event
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMoveEnd, new ReceiveMessageCenterMessage(OnMoveComplete));
                setState(DFASequenceState.Melee);
            }
        }

        /// <summary>
        /// This should be called when director has completed the melee sequence
        /// </summary>
        public void OnMeleeComplete(MessageCenterMessage message)
        {
            AttackCompleteMessage attackCompleteMessage = (AttackCompleteMessage)message;
            logger.Log("OnMeleeComplete. msg id: " + attackCompleteMessage.stackItemUID + ", our id: " + this.SequenceGUID + ", our rootid: " + this.RootSequenceGUID);
            // Matches on the melee child's GUID; the melee and weapon handlers therefore cannot
            // advance on each other's completion.
            if (attackCompleteMessage.stackItemUID == meleeSequence.SequenceGUID)
            {
                // This is our melee sequence, so unsubscribe from the event and move on to weapons
                Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnAttackComplete, new ReceiveMessageCenterMessage(OnMeleeComplete));
                if (owningActor.GameRep != null)
                {
                    // Clears the Forward and DFA animator parameters so the mech leaves its DFA
                    // pose before the weapons fire.
                    owningActor.GameRep.thisAnimator.SetFloat("Forward", 0f);
                    owningActor.GameRep.thisAnimator.SetBool("DFA", false);
                    // The success music cue plays only when the target is already dead and the
                    // local player controls the attacker's team.
                    if (DFATarget.IsDead && owningActor.team.LocalPlayerControlsTeam)
                    {
                        AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "dfa_success");
                    }
                }
                setState(DFASequenceState.Weapons);
            }
        }

        /// <summary>
        /// Resolves the attacker first: a death check, then knockdown only if it survived. The
        /// target follows with a death check, and then, only if alive and an AbstractActor, an
        /// instability check and knockdown. Both are credited to the attacker's GUID.
        /// </summary>
        public override void CompleteOrders()
        {
            logger.Log("DFA CompleteOrders");
            owningActor.HandleDeath(owningActor.GUID);
            if (!owningActor.IsDead)
            {
                owningActor.HandleKnockdown(RootSequenceGUID, owningActor.GUID, Vector2.one, null);
            }

            DFATarget.HandleDeath(owningActor.GUID);
            if (!DFATarget.IsDead)
            {
                AbstractActor targetAsActor = DFATarget as AbstractActor;
                if (targetAsActor != null) {
                    targetAsActor.CheckForInstability();
                    targetAsActor.HandleKnockdown(RootSequenceGUID, owningActor.GUID, Vector2.one, null);
                }
            }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            Update();
        }

        /// <summary>
        /// True when either side belongs to the local player or to a team friendly to the local
        /// player, or when the local player team can detect the target's position. The checks run
        /// in that order and the first match wins.
        /// </summary>
        private bool DFAIsVisible
        {
            get
            {
                // if we or the target is on the player team, ahoy!
                if (owningActor.TeamId == Combat.LocalPlayerTeamGuid || DFATarget.team.GUID == Combat.LocalPlayerTeamGuid)
                {
                    return true;
                }

                // if we or the target is our ally, ahoy
                if (Combat.HostilityMatrix.IsLocalPlayerFriendly(owningActor.TeamId) || Combat.HostilityMatrix.IsLocalPlayerFriendly(DFATarget.team.GUID))
                {
                    return true;
                }

                // if the player can see the target position, ahoy
                if (Combat.LocalPlayerTeam.CanDetectPosition(DFATarget.CurrentPosition, owningActor))
                {
                    return true;
                }
                return false;
            }
        }

        public override void OnAdded()
        {
            base.OnAdded();

            // Must run before the camera block, because entering Jumping builds jumpSequence,
            // whose FinalPos and SetCamera the block uses.
            setState(DFASequenceState.Jumping);

            if (DFAIsVisible && BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.useAttackCam)
            {
                // Aims the camera between the landing point and the target. Example: landing at
                // (0,0,0), target at (10,0,0) and a from point of (0,10,0) give a source of
                // (5,0,0), so the second camera argument is (5,15,0).
                Vector3 source = (finalJumpDestination + DFATarget.CurrentPosition) * 0.5f;
                Vector3 from = owningActor.HighestLOSPosition;
                AbstractActor dfaTargetActor = DFATarget as AbstractActor;
                if (dfaTargetActor != null)
                {
                    // For an actor target, the from point is the average of both sides' highest
                    // line-of-sight positions.
                    from = (from + dfaTargetActor.HighestLOSPosition) * 0.5f;
                }
                SetCamera(CameraControl.Instance.ShowMeleeCam(jumpSequence.FinalPos, source + from * 1.5f, 1, 1), MessageIndex);
                jumpSequence.SetCamera(cameraSequence, MessageIndex);
            }
        }


        #region SERIALIZATION
        /// <summary>
        /// Each serialization override only delegates to the base, so none of this sequence's own
        /// fields are written or restored.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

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
        #endregion
    }
}
