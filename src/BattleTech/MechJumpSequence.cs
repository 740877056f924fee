/*
 * Plays a mech's jump, or a DFA jump onto a target, as an order sequence. Construction takes a
 * pooled curve prefab and a pooled spline, builds an arc from the start to the destination that
 * rises over buildings, and sets the flight time from the chassis jump capabilities. OnAdded
 * publishes pathing, movement and audio messages and sets up the camera, but motion only starts
 * once JumpVOCallback sets HasStarted. Each OnUpdate then advances a timer, maps the elapsed
 * fraction through an animation curve to a spline parameter t, and moves and turns the mech along
 * the spline until t reaches 1 or a time cap fires. CompleteOrders reports the landing and returns
 * the spline and the prefab to their pools.
 */
using FluffyUnderware.Curvy;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI;

namespace BattleTech
{
    public class MechJumpSequence : OrderSequence
    {
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechJumpSequence", LogLevel.Log);

        public Mech OwningMech { get; private set; }

        public MechRepresentation MechRep { get; private set; }

        /// <summary>
        /// The transform that Update actually moves. The constructors take it from the mech's
        /// GameRep, while TestInit can hand in any transform.
        /// </summary>
        public Transform MoverTransform { get; private set; }

        public MovementCapabilitiesDef Capabilities { get; private set; }
        public Vector3 StartPos { get; private set; }
        public Vector3 FinalPos { get; private set; }
        public bool IsJumpInPlace { get; private set; }

        public Quaternion OriginalHeading { get; private set; }
        public Quaternion FinalHeading { get; private set; }

        /// <summary>
        /// Stays false until JumpVOCallback runs, so Update does nothing between OnAdded and the
        /// end of the jump voice-over, or the direct callback call for jumps in place.
        /// </summary>
        private bool HasStarted;

        // calculate the total flight time ahead of time as a little bit of optimization
        private float TotalJumpTime { get; set; }

        private Vector3 HighestPoint;
        private Vector3 Forward;

        /// <summary>
        /// World height at or below which a DFA counts as having hit, once the arc is past its
        /// apex: FinalPos.y plus the DFAExecutionHeight constant.
        /// </summary>
        private float DFAImpactHeight { get; set; }
        private bool HasPerformedDFA { get; set; }
        private ICombatant DFATarget;

        private float TimeJumping { get; set; }
        /// <summary>
        /// Frame step taken from the combat stack manager rather than Unity's raw delta, so the
        /// jump follows the stack's speed-up state.
        /// </summary>
        private float deltaTime => this.owningActor.Combat.StackManager.GetProgressiveDeltaTime(t, isSpedUp);

        private CurvySpline spline;                             // The current Spline
        private ZENVORIA.Pooling.GameObjectPool<CurvySpline> availableSplines = BattleTech.ActorMovementSequence.AvailableSplines;
        /// <summary>
        /// Spline parameter in the range 0 to 1, produced each frame by evaluating the jump or DFA
        /// curve at jumpPercentage. It is not elapsed time, and reaching 1 ends the jump.
        /// </summary>
        private float t;                                        // The current T value (extrapolated value)
        public const string JUMPJETCURVE_PREFAB = "JumpjetCurves";
        /// <summary>
        /// Elapsed time divided by TotalJumpTime. It can run past 1, up to 2 at the time cap, so
        /// the curves decide how t behaves beyond the planned duration.
        /// </summary>
        private float jumpPercentage;

        // set in generateSpline
        private float JumpApex { get; set; }

        //set by MechJumpjetCurves
        public float gravity { get; set; }
        /// <summary>
        /// Pooled instance that supplies the two animation curves. CompleteOrders hands it back to
        /// the data manager under the same prefab name.
        /// </summary>
        private GameObject jumpjetCurvePrefab;
        private AnimationCurve jumpCurve;
        private AnimationCurve DFACurve;
        /// <summary>
        /// A DFA is any jump created with a non-null target. That one check picks the higher
        /// minimum arc, the DFA curve, the early landing, the DFA voice line and music, and skips
        /// the camera.
        /// </summary>
        private bool IsDFA => DFATarget != null;

        /// <summary>
        /// Only the constructor with an explicit flag sets this. The other constructors leave it
        /// false, so ConsumesFiring reports false for them.
        /// </summary>
        public bool AbilityConsumesFiring { get; set; }

        public MechJumpSequence() : base(null) { }
        public MechJumpSequence(Mech mech, ICombatant DFATarget) : base(mech)
        {
            // Without a pathing result the sequence is left without a mech, spline or positions.
            // Only the error is logged.
            if (mech.JumpPathing == null)
            {
                logger.LogError($"Attempted to create a jump sequence but mech has no JumpPathing!");
            }
            else
            {
                AssignMech(mech);
                // Destination and facing come straight from the jump pathing result, for previews
                // before an order is issued.
                Init(mech.JumpPathing.ResultDestination, mech.JumpPathing.ResultAngleAsQuaternion, DFATarget);
            }
        }

        // Created when actually ordering. The MechJumpInfo should come prefilled from MoveStatus.RequestJump
        public MechJumpSequence(Mech mech, MovementOrderInfo moveOrder, ICombatant DFATarget) : base(mech)
        {
            AssignMech(mech);

            Vector3 fwdVector = moveOrder.LookAt - moveOrder.Destination;
            Quaternion finalRotation;
            // Faces toward the order's LookAt point when it differs from the destination.
            // Otherwise it faces along the direction of travel, from the mech's current position
            // to the destination.
            if (fwdVector.magnitude > 0)
            {
                finalRotation = Quaternion.LookRotation(fwdVector, Vector3.up);
            }
            else
            {
                fwdVector = moveOrder.Destination - mech.CurrentPosition;
                finalRotation = Quaternion.LookRotation(fwdVector, Vector3.up);
            }
            Init(moveOrder.Destination, finalRotation, DFATarget);
        }

        //Created from playerControlButton
        public MechJumpSequence(Mech mech, Vector3 finalDestination, Quaternion finalRotation, ICombatant dfaTarget, bool abilityConsumesFiring) : base(mech)
        {
            AssignMech(mech);
            Init(finalDestination, finalRotation, dfaTarget);
            // Set after Init, because Init never reads it.
            this.AbilityConsumesFiring = abilityConsumesFiring;
        }

        private void AssignMech(Mech mech)
        {
            OwningMech = mech;
            MechRep = mech.GameRep;
            MoverTransform = mech.GameRep.transform;
            // Movement capabilities come from the chassis definition. CalcTotalFlightTime divides
            // by its jump accelerations.
            Capabilities = mech.MechDef.Chassis.MovementCapDef;
        }

        // Special init just for the jump test in the movement capabilities test cinematic
        public void TestInit(MechRepresentation mechRep, Transform xform, MovementCapabilitiesDef movementCaps, Vector3 finalPos, Quaternion finalHeading, ICombatant dfaTarget)
        {
            // Sets the representation, transform and capabilities directly instead of going
            // through AssignMech, so OwningMech stays unset here.
            MechRep = mechRep;
            MoverTransform = xform;
            Capabilities = movementCaps;
            Init(finalPos, finalHeading, dfaTarget);
        }

        private void Init(Vector3 finalPos, Quaternion finalHeading, ICombatant dfaTarget)
        {
            
            // Each sequence takes its own pooled copy of the curve prefab, which CompleteOrders
            // later returns.
            jumpjetCurvePrefab = owningActor.Combat.DataManager.PooledInstantiate(JUMPJETCURVE_PREFAB, BattleTechResourceType.Prefab);
            var jumpjetCurves = jumpjetCurvePrefab.GetComponent<MechJumpjetCurves>();
            this.jumpCurve = jumpjetCurves.JumpCurve;
            this.DFACurve = jumpjetCurves.DFACurve;

            // The start pose is read from the mover's transform at construction time, so a
            // sequence built before the mech moves will jump from that old spot.
            OriginalHeading = MoverTransform.rotation;
            Forward = MoverTransform.forward;
            Forward.y = 0f;
            StartPos = MoverTransform.position;
            FinalPos = finalPos;
            FinalHeading = finalHeading;
            DFATarget = dfaTarget;

            // GenerateSpline must run before CalcTotalFlightTime, because the vertical time uses
            // the HighestPoint that the spline step sets.
            GenerateSpline();

            CalcTotalFlightTime();

            DFAImpactHeight = FinalPos.y + Combat.Constants.MoveConstants.DFAExecutionHeight;
            TimeJumping = 0f;
            HasPerformedDFA = false;

            // Resetting t and the percentage puts the next Update at the start of the spline.
            t = 0;
            this.jumpPercentage = 0.0f;
        }

        private void GenerateSpline()
        {
            // Exact vector equality, so a destination off by any tiny amount counts as a real jump
            // and gets the voice-over.
            IsJumpInPlace = (StartPos == FinalPos);
            var MaxHeight = IsDFA ? Combat.Constants.MoveConstants.DFAMinHeight : Combat.Constants.MoveConstants.JumpjetMinHeight;
            if (IsJumpInPlace) MaxHeight *= 0.5f; // bump arc height down for jump in place

            spline = availableSplines.GetOrCreateComponent();

            // Update the range points that use this spot.
            // This code was refactored out to static method so that this point logic can be used elsewhere
            Vector3[] points = WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.MechJumpPoints,
                IsDFA ? Combat.Constants.MoveConstants.DFAMinHeight : Combat.Constants.MoveConstants.JumpjetMinHeight, StartPos, FinalPos,
                UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.MechJumpBuffer,
                WeaponRangeIndicators.Instance.MechJumpMaxArcHeight, WeaponRangeIndicators.Instance.MechJumpCheckFreq,
                false);

            // Picks the index of the highest returned point. On ties the first wins, and a flat
            // arc leaves it at 0.
            int localJumpApex = 0;
            for (int i = 1; i < points.Length; ++i)
            {
                if (points[i].y > points[localJumpApex].y)
                    localJumpApex = i;
            }

            // Catmull-Rom passes through every control point, so the mech flies through the
            // computed points, apex included, instead of near them.
            spline.Interpolation = CurvyInterpolation.CatmullRom;
            spline.Clear();
            spline.Closed = false;
            spline.Add(points);
            spline.Refresh();

            // Relies on the control points matching the points array index for index. JumpApex
            // becomes the apex's spline parameter (TF, from 0 to 1), which Update compares with t,
            // and not a height.
            JumpApex = spline.ControlPoints[localJumpApex].TF;
            HighestPoint = spline.ControlPoints[localJumpApex].position;
        }

        private void GenerateSpline_OLD()
        {
            spline = availableSplines.GetOrCreateComponent();

            int POINT_COUNT = 19;
            float PERCENT = 1f / POINT_COUNT;

            IsJumpInPlace = (StartPos == FinalPos);
            var MaxHeight = IsDFA ? Combat.Constants.MoveConstants.DFAMinHeight : Combat.Constants.MoveConstants.JumpjetMinHeight;
            if (IsJumpInPlace) MaxHeight *= 0.5f; // bump arc height down for jump in place

            Vector3[] points = new Vector3[POINT_COUNT];

            Vector3 finalDelta = FinalPos - StartPos;

            float highestEndpoint = Mathf.Max(FinalPos.y, StartPos.y);
            float lowestEndpoint = Mathf.Min(FinalPos.y, StartPos.y);
            float heightFromEndpoints = (highestEndpoint - lowestEndpoint) * 0.5f;
            float heightStandingStill = MaxHeight;
            float maxArcHeight = heightFromEndpoints + heightStandingStill;

            points[0] = StartPos;
            int jumpApexIndex = 0;

            // find the largest height multiplier needed to avoid terrain collision
            float lowestCurveHeight = 0;
            for (int i = 1; i < POINT_COUNT - 1; ++i)
            {
                float normalizedRange = i * PERCENT;
                // get the 0,1,0 based pyramid shape
                float shapeStep = 1 - Math.Abs(normalizedRange - 0.5f) / 0.5f;
                // precompute a smoother 'rise and fall' curve shape
                float smoothedShapeStep = 1 - (1 - shapeStep) * (1 - shapeStep);
                Vector3 pos = finalDelta * normalizedRange;
                pos += StartPos;
                float prevY = pos.y;
                float curveHeight = smoothedShapeStep * maxArcHeight;
                pos.y += curveHeight;
                float terrainHeight = Combat.MapMetaData.GetLerpedHeightAt(pos, false);

                if (pos.y < terrainHeight)
                {
                    float heightInTatsOfStep = (terrainHeight - prevY) / curveHeight;

                    if (heightInTatsOfStep > lowestCurveHeight)
                        lowestCurveHeight = heightInTatsOfStep;
                }
            }

            if (lowestCurveHeight > 0.999f)
            {
                maxArcHeight *= lowestCurveHeight;
            }

            for (int i = 1; i < POINT_COUNT - 1; ++i)
            {
                float normalizedRange = i * PERCENT;
                // get the 0,1,0 based pyramid shape
                float shapeStep = 1 - Math.Abs(normalizedRange - 0.5f) / 0.5f;
                // precompute a smoother 'rise and fall' curve shape
                float smoothedShapeStep = 1 - (1 - shapeStep) * (1 - shapeStep);
                Vector3 pos = finalDelta * normalizedRange;
                pos += StartPos;
                float curveHeight = smoothedShapeStep * maxArcHeight;
                pos.y += curveHeight;
                if (pos.y > JumpApex)
                {
                    jumpApexIndex = i;
                    JumpApex = pos.y;
                }
                points[i] = pos;
            }

            points[POINT_COUNT - 1] = FinalPos;

            spline.Interpolation = CurvyInterpolation.CatmullRom;
            spline.Clear();
            spline.Closed = false;
            spline.Add(points);
            spline.Refresh();

            JumpApex = spline.ControlPoints[jumpApexIndex].TF;
            HighestPoint = spline.ControlPoints[jumpApexIndex].position;
        }
        

        public void Update()
        {
            // Runs only between launch and landing. Before HasStarted the mech stays on the
            // ground, and after completion repeated calls are ignored.
            if (OrdersAreComplete) return;
            if (!HasStarted) return;

            if (MechRep == null)
            {
                logger.LogError("JumpSequence: Mech " + OwningMech.DisplayName +
                                " has no MechRepresentation! Skipping jump animation.");
                CompleteJump();
                return;
            }

            // have to use timing because there's a frame or two delay when instantly moving to in place
            TimeJumping += deltaTime;
            this.jumpPercentage = TimeJumping / TotalJumpTime;
            // Safety cap at twice the planned time. With TotalJumpTime 4 s the mech is snapped to
            // FinalPos at 8 s even if the curve never drives t to 1.
            if (TimeJumping >= TotalJumpTime * 2)
            {
                CompleteJump();
                return;
            }

            Vector3 deltaToFinal = FinalPos - MoverTransform.position;

            // A DFA lands early once t is past the apex and the mech has dropped to the impact
            // height. Only the landing animation plays here, and the flag stops CompleteJump from
            // playing it a second time.
            if (IsDFA && !HasPerformedDFA
                    && t >= this.JumpApex && MoverTransform.position.y <= DFAImpactHeight)
            {
                HasPerformedDFA = true;
                // Handle DFA landing early when colliding with target
                // This happens during large height decreases where their Z will get to end long before the
                // jump timer expires
                if (MechRep != null)
                {
                    MechRep.PlayJumpLandAnim(IsDFA);
                }
            }

            updateHorizontalAnim(deltaToFinal);

            //@note - seems to be awkward (stuck at edges because velocity would hit 0 twice
            updateVerticalVelocity();

            if (t < 1.0f)
            {
                // Position comes from the spline at t, and heading from a slerp. With the 1.5
                // factor the turn finishes at two-thirds of the planned time (0.667 × 1.5 = 1),
                // and Slerp clamps after that.
                MoverTransform.position = spline.Interpolate(t);
                // position over time but only lerp for the first 66% of the jump to ensure uniform lerp
                MoverTransform.rotation = Quaternion.Slerp(OriginalHeading, FinalHeading, this.jumpPercentage * 1.5f);
            }
            // Reports every frame's pose to the mech with the final flag false, so the game state
            // follows the flight. CompleteJump sends the final one.
            OwningMech.OnPositionUpdate(MoverTransform.position, MoverTransform.rotation, SequenceGUID, false);
            if (t >= 1.0f)
            {
                CompleteJump();
            }
        }
        
        /// <summary>
        /// Snaps to the exact destination and heading, whatever t reached, and sends the final
        /// position update with true. The guard makes it idempotent.
        /// </summary>
        private void CompleteJump()
        {
            if (OrdersAreComplete)
            {
                return;
            }
            MoverTransform.position = FinalPos;
            MoverTransform.rotation = FinalHeading;
            OwningMech.OnPositionUpdate(MoverTransform.position, MoverTransform.rotation, SequenceGUID, true);
            if (MechRep != null)
            {
                // Plays the landing animation unless a DFA already played it at impact.
                if (!IsDFA || !HasPerformedDFA)
                {
                    MechRep.PlayJumpLandAnim(IsDFA);
                }
            }
            
            OrdersAreComplete = true;
        }

        private void updateHorizontalAnim(Vector3 deltaToFinal)
        {
            if (MechRep != null)
            {
                //Delta divided simply by modified movement capability will lead to the mech glliding forward slightly, and also moonwalking if going backwards.
                //doing it this way will lead to switching between walk/run correctly so the moonwalking doesn't occur, just a running man anim while jumping backwards
                //this is somewhat the opposite of the unity logic in the animator but no time to properly find the problem that in theory will be there and will require digging through 10 layers of abstraction
                Vector3 localDirection = this.MoverTransform.worldToLocalMatrix.MultiplyVector(deltaToFinal).normalized;
                float verticalSpeed = localDirection.z;
                float horizontalSpeed = localDirection.x;
                MechRep.UpdateJumpAirAnim(verticalSpeed, horizontalSpeed);
            }
        }


        private void updateVerticalVelocity()
        {
            //Regular speed during the anim, then a slowdown towards the end
            if(IsDFA)
            {
                // The DFA curve and the normal jump curve can shape the same elapsed fraction
                // differently. Each maps jumpPercentage straight to the spline parameter t.
                t = DFACurve.Evaluate(this.jumpPercentage);
                return;
            }
            t = jumpCurve.Evaluate(this.jumpPercentage);
        }

        private void CalcTotalFlightTime()
        {
            //Vertical mvmt seems to be the longer so times pretty much set the lower limit on flight time
            var timeHorizontal = (StartPos - FinalPos).magnitude / (Capabilities.MaxJumpAccel * Combat.Constants.MoveConstants.JumpjetVelocityMultiplier);
            // Vertical time is the rise to the apex over the scaled sum of vertical acceleration
            // and gravity. For example, a 30 m rise with 8 + 2 and a multiplier of 2 gives 1.5 s.
            // Gravity is read at Init time, and the constructors give nothing a chance to set it
            // before then.
            var timeVertical = (HighestPoint.y - StartPos.y) / ((Capabilities.MaxJumpVerticalAccel + this.gravity) * Combat.Constants.MoveConstants.JumpjetVelocityMultiplier);
            // The longer of the two wins, here 6 s. A debug constant can then replace it, and the
            // 3 s floor still applies after that.
            TotalJumpTime = timeHorizontal > timeVertical ? timeHorizontal : timeVertical;

            if (Combat.Constants.MoveConstants.DEBUG_UseJumpjetDuration)
                TotalJumpTime = Combat.Constants.MoveConstants.DEBUG_JumpjetDuration;

            // let's not goooo too fast
            if (TotalJumpTime < 3f)
                TotalJumpTime = 3f;
        }

        public override bool ConsumesMovement => true;
        public override bool ConsumesFiring => AbilityConsumesFiring;

        public override void OnAdded()
        {
            // A mech that has already fired this round gets a floatie buff message over itself.
            if (owningActor.HasFiredThisRound)
            {
                OwningMech.Combat.MessageCenter.PublishMessage(new FloatieMessage(owningActor.GUID, owningActor.GUID, "ACE PILOT",
                    FloatieMessage.MessageNature.Buff));
            }
            base.OnAdded();

            // The local player's first move from ambient music fires the first-move trigger and
            // moves the music to its has-moved state. The team flag makes this happen once.
            if (!OwningMech.team.FirstMoveMade && OwningMech.team.GUID == Combat.LocalPlayerTeamGuid
                    && AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.ambient)
            {
                OwningMech.team.FirstMoveMade = true;
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "first_move", null, null);
                AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.ambient_hasmoved,
                    AudioEventManager.musicCurrentPlayerState);
            }

            OwningMech.JumpedLastRound = true;
            OwningMech.LogJumpBegin();
            OwningMech.MovingToPosition = new PositionAndRotation(FinalPos, FinalHeading, Combat.Constants);

            // Force pathing recalculations for both our current position and projected position
            List<Rect> recomputeRects = new List<Rect>();
            // Half-width of the square around each position, twice the mech radius. A radius of 10
            // gives 40-by-40 squares centred on the start and on FinalPos.
            float recomputeSqRadius = OwningMech.Radius * 2f;
            recomputeRects.Add(Rect.MinMaxRect(OwningMech.CurrentPosition.x - recomputeSqRadius, OwningMech.CurrentPosition.z - recomputeSqRadius, OwningMech.CurrentPosition.x + recomputeSqRadius, OwningMech.CurrentPosition.z + recomputeSqRadius));
            recomputeRects.Add(Rect.MinMaxRect(FinalPos.x - recomputeSqRadius, FinalPos.z - recomputeSqRadius, FinalPos.x + recomputeSqRadius, FinalPos.z + recomputeSqRadius));
            OwningMech.Combat.MessageCenter.PublishMessage(new RecomputePathingMessage(OwningMech.GUID, recomputeRects));

            // Other systems are told the move has begun before the camera and voice-over are set
            // up.
            OwningMech.Combat.MessageCenter.PublishMessage(new ActorMoveBeginMessage(OwningMech.GUID, this));

            ShowCamera();

            // Real jumps with a representation wait for the queued voice line, and its callback
            // starts the flight. Jumps in place, or jumps without a representation, call the
            // callback at once so the sequence can still start.
            if (OwningMech.GameRep != null && !IsJumpInPlace)
            {
                VOEvents ev = VOEvents.MechMove_Jump;
                if (IsDFA)
                {
                    ev = VOEvents.AttackTarget_DFA;
                }
                string clipId = $"MechJumpSequence_{RootSequenceGUID}_{SequenceGUID}";
                AudioEventManager.CreateVOQueue(clipId, 0.5f, null, JumpVOCallback);
                AudioEventManager.QueueVOEvent(clipId, ev, OwningMech);
                AudioEventManager.StartVOQueue();

                if (OwningMech.team.LocalPlayerControlsTeam)
                {
                    if (IsDFA)
                    {
                        AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "dfa_engaged", null, null);
                    }
                    else
                    {
                        AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "jump_jets_engaged", null, null);
                    }
                }
            }
            else
            {
                JumpVOCallback(null, AkCallbackType.AK_EndOfEvent, null);
            }
            
        }

        /// <summary>
        /// Forwards the audio end event to the pilot representation, plays the launch animation and
        /// sets HasStarted. It is the only place that lets Update begin moving the mech.
        /// </summary>
        public void JumpVOCallback(System.Object in_cookie, AkCallbackType in_type, System.Object in_info)
        {
            if (OwningMech.GameRep != null && OwningMech.GameRep.pilotRep != null)
            {
                OwningMech.GameRep.pilotRep.AudioCallback(in_cookie, AkCallbackType.AK_EndOfEvent, in_info);
            }
            if (MechRep != null)
            {
                MechRep.PlayJumpLaunchAnim();
            }
            HasStarted = true;
        }

        private bool DFAIsVisible
        {
            get
            {
                if (this.owningActor.TeamId == Combat.LocalPlayerTeamGuid
                        || this.DFATarget.team.GUID == Combat.LocalPlayerTeamGuid)
                    return true;

                if (Combat.HostilityMatrix.IsLocalPlayerFriendly(this.owningActor.TeamId)
                        || Combat.HostilityMatrix.IsLocalPlayerFriendly(this.DFATarget.team.GUID))
                    return true;

                if (Combat.LocalPlayerTeam.CanDetectPosition(this.DFATarget.CurrentPosition, this.owningActor))
                    return true;

                return false;
            }
        }

        private void ShowCamera()
        {
            // DFA jumps never change the camera here.
            if (this.IsDFA)
            {
                return;
            }

            // In non-interleaved turns the camera waits until every available unit on the team has
            // begun activation.
            if (!Combat.TurnDirector.IsInterleaved && !owningActor.team.AllAvailableUnitsHaveBegunActivation)
            {
                return;
            }

            // The camera is only set when the local player owns the mech, is friendly to it, or
            // can detect the landing spot.
            if (OwningMech.team == Combat.LocalPlayerTeam || OwningMech.team.IsFriendly(Combat.LocalPlayerTeam) ||
                    Combat.LocalPlayerTeam.CanDetectPosition(FinalPos, OwningMech))
            {
                CameraSequence cam = null;
                bool forcedJumpCam = false;

                // Settings value from 0 to 1 giving the chance of the ground cinematic camera. At
                // 0.25 about one jump in four gets it. Otherwise only non-local teams get a
                // movement camera, so the local player's own jumps can end up with a null camera.
                if (UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.jumpCinematic)
                {
                    cam = CameraControl.Instance.ShowGroundCamForMovement(OwningMech, FinalPos);
                    forcedJumpCam = true;
                }
                else if (OwningMech.team != Combat.LocalPlayerTeam)
                {
                    cam = CameraControl.Instance.ShowMovementCam(OwningMech.CurrentPosition, FinalPos, this);
                }

                MultiSequence sequenceToCamera = this;

                // have to manually camera animation appropriately
                if (!Combat.TurnDirector.IsInterleaved)
                {
                    // Outside interleaved mode the camera is attached to the top stack sequence
                    // when that is a MultiSequence, so it stays with the enclosing sequence.
                    var attackSequence = Combat.StackManager.TopSequence as MultiSequence;
                    if (attackSequence != null)
                    {
                        sequenceToCamera = attackSequence;
                    }
                }
                sequenceToCamera.SetCamera(cam, MessageIndex);

                // Only the forced ground camera gets a timeout, the follow-camera time from the
                // constants.
                if (forcedJumpCam)
                    sequenceToCamera.SetCameraTimeout(Combat.Constants.CameraConstants.FollowCamTime);
            }
        }

        public override void CompleteOrders()
        {
            // The landing is reported under the root sequence GUID before the spline is cleared
            // and pooled. After this the spline belongs to the pool, so Update must not reach
            // spline.Interpolate again.
            OwningMech.OnJumpComplete(FinalPos, FinalHeading, RootSequenceGUID);
            spline.Clear();
            this.availableSplines.PoolComponent(spline);
            this.owningActor.Combat.DataManager.PoolGameObject(JUMPJETCURVE_PREFAB, this.jumpjetCurvePrefab);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            Update();
        }

        public override void OnComplete()
        {
            base.OnComplete();
            // Auto-bracing actors end their activation right after landing, with the bracing
            // sequence pushed onto the stack by message.
            if(owningActor.AutoBrace)
            {
                IStackSequence bracingSequence = owningActor.DoneWithActor();
                Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(bracingSequence));
            }
        }

        public override void OnSuspend()
        {
            base.OnSuspend();
            // While a jump is in flight, suspending hides the jump-jet effect and resuming shows
            // it again. After landing both leave the effect alone.
            if (!OrdersAreComplete)
            {
                OwningMech.GameRep.StopJumpjetEffect();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            if (!OrdersAreComplete)
            {
                OwningMech.GameRep.StartJumpjetEffect();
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

        public override void Save(SerializationStream stream)
        {
            // Only base sequence state is written and read. The spline, timers, positions and DFA
            // target kept in this class are not part of the stream.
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
