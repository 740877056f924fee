/*
 * Moves a camera pose through a list of waypoints over a fixed total time, giving each waypoint an
 * equal share of it. Each frame, Update first advances a small state machine (Moving, Skipping,
 * Finished) and then asks UpdateTransform to ease Position, Rotation and FOV toward the current
 * waypoint. Those results are exposed as properties, and only the camera's Fade is written
 * directly. The sequence can wait until a tracked sequence reaches the top of the stack, can be
 * skipped by any key press, and can be shortened from outside through OverrideTimeLeft. Entering
 * Finished snaps the pose to the last waypoint, aimed at the target if there is one.
 */
using BattleTech.Rendering;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    public class PositionAndRotation
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public float FOV;
        /// <summary>
        /// This overload takes the FOV from the camera constants' DefaultFOV; the other overload
        /// takes it directly.
        /// </summary>
        public PositionAndRotation(Vector3 Position, Quaternion Rotation, CombatGameConstants constants)
        {
            this.Position = Position;
            this.Rotation = Rotation;
            this.FOV = constants.CameraConstants.DefaultFOV;
        }
        public PositionAndRotation(Vector3 Position, Quaternion Rotation, float FOV)
        {
            this.Position = Position;
            this.Rotation = Rotation;
            this.FOV = FOV;
        }
    }

    public class CameraSequence : SequenceBase
    {
        protected enum CamSequenceState
        {
            None,
            Moving,
            Skipping,
            Finished,
        }

        protected CamSequenceState state;
        protected float timeInCurrentState;
        protected List<PositionAndRotation> waypoints;
        protected float timePerWaypoint;
        protected int currentWaypoint;
        protected Vector3 velocity;
        protected Vector3 targetEulerAngles;
        protected Vector3 currentEulerAngles;
        protected Vector3 eulerVelocity;
        public bool fadeIn;
        public float fadeInTime;
        public bool fadeOut;
        public float fadeOutTime;
        /// <summary>
        /// Length in seconds of the blend used when skipping. OverrideTimeLeft can replace it.
        /// </summary>
        protected float TimeToSkip = 0.25f;

        protected Quaternion prevRot;

        /// <summary>
        /// Stays false while a tracked sequence has not yet reached the stack top; Update does
        /// nothing until it turns true.
        /// </summary>
        private bool hasEverStarted;

        private ICombatant target { get; set; }
        private StackManager StackManager { get; set; }

        public bool IsFinished
        {
            get
            {
                return state == CamSequenceState.Finished;
            }
        }

        /// <summary>
        /// In Moving, this is the rest of the current waypoint plus the full time of each waypoint
        /// after it. Example: with 3 waypoints at 1 s each, on waypoint 0 with 0.4 s elapsed, it
        /// gives (1 − 0.4) + 2 × 1 = 2.6.
        /// </summary>
        public float TimeLeft
        {
            get
            {
                switch (state)
                {
                    case CamSequenceState.Moving:
                        int moveRemaining = waypoints.Count - (currentWaypoint + 1);
                        return (timePerWaypoint - timeInCurrentState) + moveRemaining * timePerWaypoint;
                    case CamSequenceState.Skipping:
                        return TimeToSkip - timeInCurrentState;
                    case CamSequenceState.Finished:
                        return 0.0f;
                    default:
                        return 0.0f;
                }
            }
        }

        /// <summary>
        /// Can only shorten the sequence. If more than time remains, the rest is turned into a skip
        /// blend lasting time seconds. A sequence already skipping or finished is left as it is.
        /// </summary>
        public void OverrideTimeLeft(float time)
        {
            if (TimeLeft > time && state != CamSequenceState.Skipping && state != CamSequenceState.Finished)
            {
                TimeToSkip = time;
                setState(CamSequenceState.Skipping);
            }
        }

        public Vector3 Position { get; protected set; }
        public Quaternion Rotation { get; protected set; }
        public float FOV { get; protected set; }

        protected bool skippable { get; set; }
        private bool autoComplete { get; set; }
        public virtual bool AutoCompleteWhenPaused
        {
            get
            {
                return false;
            }
        }

        private IStackSequence trackedSequence { get; set; }

        public CameraMovementType moveType { get; private set; }

        public CameraSequence(ICombatant target, CombatGameState combat, List<PositionAndRotation> waypoints, float totalTime, CameraMovementType moveType, bool skippable, bool autoComplete = false, IStackSequence trackedSequence = null, StackManager StackManager = null) : base(combat)
        {
            this.target = target;
            this.StackManager = StackManager;
            this.waypoints = waypoints;
            this.skippable = skippable;
            this.autoComplete = autoComplete;

            this.moveType = moveType;

            // SnapToStart with more than one waypoint starts at the first waypoint and removes it,
            // so the total time is shared among the remaining ones. Example: 4 waypoints over 3 s
            // leaves 3 waypoints at 1 s each. Otherwise the sequence starts from the live camera
            // pose.
            if (moveType == CameraMovementType.SnapToStart && waypoints.Count > 1)
            {
                Position = waypoints[0].Position;
                Rotation = waypoints[0].Rotation;
                FOV = waypoints[0].FOV;
                waypoints.RemoveAt(0);
            }
            else
            {
                Position = CameraControl.Instance.transform.position;
                Rotation = CameraControl.Instance.transform.rotation;
                FOV = CameraControl.Instance.FOV;
            }
            prevRot = Rotation;
            timePerWaypoint = totalTime / waypoints.Count;
            currentWaypoint = 0;

            // A tracked sequence delays the start. Update then reads StackManager, so both
            // arguments must be given together.
            if (trackedSequence != null)
            {
                this.trackedSequence = trackedSequence;
            }
            else
            {
                hasEverStarted = true;
            }

            setState(CamSequenceState.Moving);
        }

        /// <summary>
        /// List.Contains compares by reference here, because PositionAndRotation does not override
        /// Equals.
        /// </summary>
        public bool Contains(PositionAndRotation camPos)
        {
            return this.waypoints.Contains(camPos);
        }

        protected virtual void Update()
        {
            if (!hasEverStarted)
            {
                if (this.StackManager.TopSequence.Contains(trackedSequence))
                {
                    hasEverStarted = true;
                }
                else
                {
                    return;
                }
            }

            // Unity frame time, not the stack manager's.
            timeInCurrentState += UnityEngine.Time.deltaTime;

            switch (state)
            {
                case CamSequenceState.Moving:
                    // If anything is pressed skip it.
                    if (skippable && Input.anyKeyDown)
                    {
                        setState(CamSequenceState.Skipping);
                    }
                    else if (timeInCurrentState > timePerWaypoint)
                    {
                        // Reaching the end of the last waypoint's time finishes the sequence; any
                        // earlier waypoint advances instead. prevRot takes the current rotation so
                        // that the next slerp starts from where the camera now is.
                        if (currentWaypoint == waypoints.Count - 1)
                        {
                            setState(CamSequenceState.Finished);
                        }
                        else
                        {
                            ++currentWaypoint;
                            prevRot = Rotation;
                            timeInCurrentState = 0.0f;
                        }
                    }
                    break;
                case CamSequenceState.Skipping:
                    if (timeInCurrentState > TimeToSkip)
                    {
                        setState(CamSequenceState.Finished);
                    }
                    break;
            }

            // This runs after the transition switch, so a move to Finished on this frame skips
            // blending; setState has already placed the final pose.
            switch (state)
            {
                case CamSequenceState.Moving:
                    {
                        // fadeIn wins over fadeOut. Both are measured against timeInCurrentState.
                        // Example: with fadeInTime 0.5 and 0.2 s elapsed, Fade = 1 − 0.3 / 0.5 =
                        // 0.4.
                        if (fadeIn)
                        {
                            if (timeInCurrentState < fadeInTime)
                            {
                                float lerpIn = 1.0f - (fadeInTime - timeInCurrentState) / fadeInTime;
                                CameraControl.Instance.Fade = lerpIn;
                            }
                            else
                            {
                                CameraControl.Instance.Fade = 1.0f;
                            }
                        }
                        else if (fadeOut)
                        {
                            if (timeInCurrentState < fadeOutTime)
                            {
                                float lerpOut = (fadeOutTime - timeInCurrentState) / fadeOutTime;
                                CameraControl.Instance.Fade = lerpOut;
                            }
                            else
                            {
                                CameraControl.Instance.Fade = 0.0f;
                            }
                        }

                        // The smoothing time is what remains of this waypoint, plus half a
                        // waypoint when more waypoints follow. Example: with 1 s per waypoint,
                        // 0.25 s elapsed and waypoints still ahead, this gives 0.75 + 0.5 = 1.25.
                        float deltaTime = (timePerWaypoint - timeInCurrentState);
                        if(currentWaypoint < waypoints.Count - 1)
                        {
                            deltaTime += (timePerWaypoint * 0.5f);
                        }

                        // The second argument is the fraction of this waypoint's time used so far,
                        // which drives the slerp and FOV lerps.
                        UpdateTransform(deltaTime, timeInCurrentState / timePerWaypoint);
                    }
                    break;
                case CamSequenceState.Skipping:
                    {
                        float deltaTime = (TimeToSkip - timeInCurrentState);
                        UpdateTransform(deltaTime, timeInCurrentState / TimeToSkip);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// timeLeft is the SmoothDamp time and rotLerp the 0-to-1 blend fraction, both chosen by
        /// Update for the current state. Nothing happens when no CameraControl exists.
        /// </summary>
        protected virtual void UpdateTransform(float timeLeft, float rotLerp)
        {
            if (CameraControl.Instance == null)
            {
                return;
            }
            // SnapToStart eases from this sequence's own Position and FOV, and slerps rotation
            // from prevRot. The other modes start each frame from the live camera transform.
            if(moveType == CameraMovementType.SnapToStart)
            {
                Position = Vector3.SmoothDamp(Position, waypoints[currentWaypoint].Position, ref velocity, timeLeft);
                Rotation = Quaternion.Slerp(prevRot, waypoints[currentWaypoint].Rotation, rotLerp);
                FOV = Mathf.Lerp(FOV, waypoints[currentWaypoint].FOV, rotLerp);
            }
            else
            {
                float timeFactor = 1f;

                if(moveType == CameraMovementType.SlowStart)
                {
                    // SlowStart lengthens the damp time while more than half a waypoint remains.
                    // Example: with 1 s per waypoint and timeLeft 1.25, factor = (1.25 − 0.5) /
                    // 0.5 = 1.5, and timeLeft grows by 1.5 × CamMultiplierSlowMove.
                    if(timeLeft > timePerWaypoint * 0.5f)
                    {
                        timeFactor = ((timeLeft - timePerWaypoint * 0.5f) / (timePerWaypoint * 0.5f));
                        timeLeft += (timeFactor * Combat.Constants.CameraConstants.CamMultiplierSlowMove);
                    }
                }

                // Each angle is divided by 180, giving a value from 0 to 1. The damp time shrinks
                // only when both the target and the waypoint lie off the view direction. Example:
                // 90° and 90° give 0.5 × 0.5 = 0.25, so timeLeft is multiplied by 0.75.
                if (target != null)
                {
                    float lerpTarget = Vector3.Angle(target.TargetPosition - Position, Rotation * Vector3.forward) / 180f;
                    float lerpWayPoint = Vector3.Angle(waypoints[currentWaypoint].Position - Position, Rotation * Vector3.forward) / 180f;
                    float lerpVar = (lerpTarget * lerpWayPoint);
                    timeLeft *= (1f - lerpVar);
                }
                Position = Vector3.SmoothDamp(CameraControl.Instance.transform.position, waypoints[currentWaypoint].Position, ref velocity, timeLeft);
                FOV = Mathf.Lerp(CameraControl.Instance.FOV, waypoints[currentWaypoint].FOV, rotLerp);

                // With a target, rotation aims at the target instead of the waypoint's rotation,
                // using a damp time scaled by TargetRotLerpFactor. Each Euler axis is eased with
                // SmoothDampAngle, which takes the shorter way across the 0/360 wrap.
                if (target != null)
                {
                    timeLeft *= Combat.Constants.CameraConstants.TargetRotLerpFactor;
                    Quaternion targetRot = Quaternion.LookRotation(target.TargetPosition - Position);
                    currentEulerAngles.x = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.x, targetRot.eulerAngles.x, ref eulerVelocity.x, timeLeft);
                    currentEulerAngles.y = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.y, targetRot.eulerAngles.y, ref eulerVelocity.y, timeLeft);
                    currentEulerAngles.z = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.z, targetRot.eulerAngles.z, ref eulerVelocity.z, timeLeft);
                    Rotation = Quaternion.Euler(currentEulerAngles);
                }
                else
                {
                    currentEulerAngles.x = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.x, waypoints[currentWaypoint].Rotation.eulerAngles.x, ref eulerVelocity.x, timeLeft);
                    currentEulerAngles.y = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.y, waypoints[currentWaypoint].Rotation.eulerAngles.y, ref eulerVelocity.y, timeLeft);
                    currentEulerAngles.z = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.z, waypoints[currentWaypoint].Rotation.eulerAngles.z, ref eulerVelocity.z, timeLeft);
                    Rotation = Quaternion.Euler(currentEulerAngles);
                }
            }
        }

        protected void setState(CamSequenceState newState)
        {
            if (state == newState)
            {
                return;
            }

            state = newState;
            timeInCurrentState = 0.0f;

            switch (newState)
            {
                // Skipping jumps straight to the last waypoint and starts its slerp from the
                // current rotation.
                case CamSequenceState.Skipping:
                    prevRot = Rotation;
                    currentWaypoint = waypoints.Count - 1;
                    break;
                // Finished sets Fade to its end value and places the pose exactly on the last
                // waypoint. If there is a target, the rotation looks at the target instead.
                case CamSequenceState.Finished:
                    if (fadeIn)
                    {
                        CameraControl.Instance.Fade = 1.0f;
                    }
                    else if (fadeOut)
                    {
                        CameraControl.Instance.Fade = 0.0f;
                    }

                    Position = waypoints[waypoints.Count - 1].Position;
                    FOV = waypoints[waypoints.Count - 1].FOV;
                    if (target != null)
                    {
                        Rotation = Quaternion.LookRotation(target.TargetPosition - Position);
                    }
                    else
                    {
                        Rotation = waypoints[waypoints.Count - 1].Rotation;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the start value of the fade; fadeIn wins over fadeOut, as it does in Update.
        /// </summary>
        public override void OnAdded()
        {
            base.OnAdded();
            if (fadeIn)
            {
                CameraControl.Instance.Fade = 0.0f;
            }
            else if (fadeOut)
            {
                CameraControl.Instance.Fade = 1.0f;
            }
        }


        #region ISequence
        public override void OnUpdate()
        {
            Update();
        }

        public override void OnSuspend()
        {
            IsPaused = true;
        }

        /// <summary>
        /// After a suspension, the pose is read back from the live camera so that easing continues
        /// from where the camera actually is.
        /// </summary>
        public override void OnResume()
        {
            IsPaused = false;
            Position = CameraControl.Instance.transform.position;
            Rotation = CameraControl.Instance.transform.rotation;
            FOV = CameraControl.Instance.FOV;
        }

        /// <summary>
        /// CompletedCallback is optional and is called only when it has been set.
        /// </summary>
        public override void OnComplete()
        {
            if (CompletedCallback != null)
                CompletedCallback();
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
                return false;
            }
        }

        public override bool AutoCombineSameType
        {
            get
            {
                return false;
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
        /// Without autoComplete this is always false, so the stack never completes the sequence on
        /// its own; IsFinished still reports the state.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return autoComplete && state == CamSequenceState.Finished;
            }
        }
        #endregion

        #region IStackSequence
        public override int Size()
        {
            return 0;
        }
        public override bool ShouldSave()
        {
            // Not saved; Save, Load and LoadComplete do nothing.
            return false;
        }

        public override void Save(SerializationStream stream)
        {
        }

        public override void Load(SerializationStream stream)
        {
        }

        public override void LoadComplete()
        {
        }
        #endregion
    }
}
