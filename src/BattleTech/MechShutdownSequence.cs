/*
 * Plays an overheat shutdown as a timed state machine. The constructor enters Rising, and each
 * OnUpdate advances time until, after just over one second per state, it moves to ShuttingDown and
 * then Finished. Entering ShuttingDown may injure the pilot, starts the shutdown animation and
 * cancels the mech's created effects. Entering Finished marks the mech shut down and dumps its
 * evasive pips. OnAdded plays the alarm, voice, effects and floatie when the mech has a visual
 * representation, and completion is reported once Finished is reached.
 */
namespace BattleTech
{
    using UnityEngine;

    public class MechShutdownSequence : MultiSequence
    {
        /// <summary>
        /// Holds the enum default None until the constructor sets Rising.
        /// </summary>
        private MechShutdownSequence.ShutdownState state;

        /// <summary>
        /// Seconds spent in the current state; zeroed on every transition.
        /// </summary>
        private float timeInCurrentState;

        private const float TimeToRise = 1f;

        private const float TimeToShutdown = 1f;

        /// <summary>
        /// GUID of the actor blamed for the overheat; it is compared with the mech's own GUID to
        /// pick the damage type.
        /// </summary>
        private string instigatorGUID;

        private Mech OwningMech { get; set; }

        public MechShutdownSequence(Mech mech, string instigatorGUID) : base(mech.Combat)
        {
            this.OwningMech = mech;
            this.instigatorGUID = instigatorGUID;
            // Moving from None to Rising changes state but triggers no side effects.
            this.setState(MechShutdownSequence.ShutdownState.Rising);
        }

        /// <summary>
        /// Only Rising and ShuttingDown advance, each after strictly more than one second, so
        /// Finished is reached about two seconds after updates begin. Finished and None do nothing.
        /// </summary>
        private void update()
        {
            this.timeInCurrentState = this.timeInCurrentState + Time.deltaTime;
            switch (this.state)
            {
                case MechShutdownSequence.ShutdownState.Rising:
                    {
                        if (this.timeInCurrentState > 1f)
                        {
                            this.setState(MechShutdownSequence.ShutdownState.ShuttingDown);
                        }
                        break;
                    }
                case MechShutdownSequence.ShutdownState.ShuttingDown:
                    {
                        if (this.timeInCurrentState > 1f)
                        {
                            this.setState(MechShutdownSequence.ShutdownState.Finished);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// A repeat of the current state is ignored, so entry actions run once per transition. Only
        /// ShuttingDown and Finished have entry actions; other states just reset the timer.
        /// </summary>
        private void setState(MechShutdownSequence.ShutdownState newState)
        {
            if (this.state == newState)
            {
                return;
            }
            this.state = newState;
            this.timeInCurrentState = 0f;
            MechShutdownSequence.ShutdownState shutdownState = newState;
            if (shutdownState != MechShutdownSequence.ShutdownState.ShuttingDown)
            {
                if (shutdownState != MechShutdownSequence.ShutdownState.Finished)
                {
                    return;
                }
                Mech.heatLogger.Log("Mech " + this.OwningMech.DisplayName + " shuts down from overheating");
                this.OwningMech.IsShutDown = true;
                this.OwningMech.DumpAllEvasivePips();
            }
            else
            {
                // Pilot injury is checked before the animation plays and before the mech's created
                // effects are cancelled.
                this.CheckForHeatDamage();
                if (this.OwningMech.GameRep != null)
                {
                    this.OwningMech.GameRep.PlayShutdownAnim();
                }
                this.OwningMech.CancelCreatedEffects();
            }
        }

        private void CheckForHeatDamage()
        {
            if (!base.Combat.Constants.Heat.ShutdownCausesInjury)
            {
                return;
            }
            // A mech that overheated itself takes OverheatSelf; any other instigator yields
            // Overheat and is passed as the damaging actor.
            DamageType damageType = (this.instigatorGUID != this.OwningMech.GUID) ? DamageType.Overheat : DamageType.OverheatSelf;
            AbstractActor actorWhoDamaged = base.Combat.FindActorByGUID(this.instigatorGUID);
            // Always one point of injury, tagged with this sequence's GUID and its root sequence.
            this.OwningMech.pilot.InjurePilot(base.SequenceGUID.ToString(), this.RootSequenceGUID, 1, damageType, null, actorWhoDamaged);
            // The injury voice and music play only while the pilot is not incapacitated.
            if (!this.OwningMech.pilot.IsIncapacitated)
            {
                AudioEventManager.SetPilotVOSwitch(AudioSwitch_dialog_dark_light.dark, this.OwningMech);
                AudioEventManager.PlayPilotVO(VOEvents.Pilot_TakeDamage, this.OwningMech, null, null, true);
                if (this.OwningMech.team.LocalPlayerControlsTeam)
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_warrior_injured", null, null);
                }
            }
        }

        /// <summary>
        /// All presentation is skipped without a GameRep; the state machine still runs.
        /// </summary>
        public override void OnAdded()
        {
            base.OnAdded();
            if (this.OwningMech.GameRep != null)
            {
                // The queue name combines the root and own sequence GUIDs, so each shutdown gets
                // its own voice queue.
                string text = string.Format("MechOverheatSequence_{0}_{1}", this.RootSequenceGUID, this.SequenceGUID);
                AudioEventManager.CreateVOQueue(text, -1f, null, null);
                AudioEventManager.QueueVOEvent(text, VOEvents.Mech_Overheat_Shutdown, this.OwningMech);
                AudioEventManager.StartVOQueue(1f);
                this.OwningMech.GameRep.PlayVFX(VFXJointEnum.Torso, base.Combat.Constants.VFXNames.heat_heatShutdown, true, Vector3.zero, false, -1f);
                FloatieMessage message = new FloatieMessage(this.OwningMech.GUID, this.OwningMech.GUID, "HEAT: MECH SHUT DOWN!", FloatieMessage.MessageNature.Debuff);
                base.Combat.MessageCenter.PublishMessage(message);
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_alarm_3, WwiseManager.GlobalAudioObject, null, null);
                if (this.OwningMech.team.LocalPlayerControlsTeam)
                {
                    AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_overheating", null, null);
                }
            }
        }

        /// <summary>
        /// Replaces the base update entirely, so only the state machine advances here and
        /// MultiSequence child handling does not run.
        /// </summary>
        public override void OnUpdate()
        {
            this.update();
        }

        public override void OnSuspend()
        {
            base.OnSuspend();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnComplete()
        {
            base.OnComplete();
        }

        public override void OnCanceled()
        {
        }

        public override void OnUndo()
        {
        }

        public override bool IsValidMultiSequenceChild
        {
            get
            {
                return true;
            }
        }

        public override bool IsParallelInterruptable
        {
            get
            {
                return false;
            }
        }

        public override bool IsCancelable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Completion depends only on the state, not on child sequences.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return this.state == MechShutdownSequence.ShutdownState.Finished;
            }
        }

        /// <summary>
        /// Not saved: Size is 0, ShouldSave is false, and Save and Load are empty.
        /// </summary>
        public override int Size()
        {
            return 0;
        }

        public override bool ShouldSave()
        {
            return false;
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
        }

        public override void LoadComplete()
        {
        }

        private enum ShutdownState
        {
            None,
            Rising,
            ShuttingDown,
            Finished
        }
    }
}
