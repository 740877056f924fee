/*
 * Animates a mech dropping from its current transform position to a given point and resolves the
 * fall when it lands. Init builds a two-point Bezier spline from start to end and computes a
 * free-fall time from the height difference and the fall rate. Each frame, Update turns elapsed
 * time into a fraction of that time, maps it through the jumpjet falling curve to a spline
 * parameter, and moves and turns the transform along the spline. OnAdded must run first, because
 * it publishes pathing and move-begin messages and sets HasStarted, without which Update does
 * nothing. CompleteMove runs once; it teleports the mech, applies fall damage and knockdown, and
 * sets moveComplete, which IsComplete also requires. OnComplete returns the spline and curve
 * prefab to their pools.
 */
using FluffyUnderware.Curvy;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Designed to handle the mechs falling onto the enemy mech after a JumpDFA. It does not move the mech,
    /// but visually demonstrates the mech falling down onto the enemy via spline, after damage informtion is
    /// set independently via JumpSequenceHelper. This removes many of the weird cases where the movement
    /// system can get screwed up with JumpDFAs.
    /// </summary>
    public class MechDisplacementSequence : MultiSequence
    {
        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechFallSequence", LogLevel.Log);

        /// <summary>
        /// OwningMech, MechRep and MoverTransform are all filled by AssignMech before Init reads
        /// them.
        /// </summary>
        public Mech OwningMech { get; private set; }

        public MechRepresentation MechRep { get; private set; }

        public Transform MoverTransform { get; private set; }

        /// <summary>
        /// Credited as the source for the fall damage, floaties, death and knockdown in
        /// ApplyDamage. The JumpPathing and move-order constructors pass the mech's own GUID.
        /// </summary>
        public string attackerGUID { get; private set; }

        /// <summary>
        /// Stays false until OnAdded, so Update ignores frames before the sequence is on the stack.
        /// </summary>
        private bool HasStarted = false;

        public Vector3 StartPos { get; private set; }

        public Vector3 FinalPos { get; private set; }

        public Vector2 displacementDirection { get; private set; }

        public Quaternion OriginalHeading { get; private set; }

        public Quaternion FinalHeading { get; private set; }

        /// <summary>
        /// Free-fall duration from CalcTotalFlightTime; Update divides elapsed time by it and
        /// forces completion at twice its value.
        /// </summary>
        private float TotalMoveTime { get; set; }

        private float TimeMoving { get; set; }

        public float gravity { get; set; }

        private bool hasPlayedLandingAnim { get; set; }
        /// <summary>
        /// Captured at construction, so CompleteMove can re-apply a knockdown to a mech that was
        /// already prone before the fall.
        /// </summary>
        private bool mechPreviouslyDown { get; set; }

        private Vector3 HighestPoint;
        /// <summary>
        /// Height below which the landing animation starts; see Init.
        /// </summary>
        private float landingAnimThreshold;

        private Vector3 Forward;

        /// <summary>
        /// The spline pool is shared with ActorMovementSequence; the spline taken here goes back to
        /// it in OnComplete.
        /// </summary>
        private GameObjectPool<FluffyUnderware.Curvy.CurvySpline> availableSplines = ActorMovementSequence.AvailableSplines;
        private FluffyUnderware.Curvy.CurvySpline spline;

        /// <summary>
        /// Spline parameter taken from the falling curve; the fall ends when it reaches 1.
        /// </summary>
        private float t;
        /// <summary>
        /// Elapsed time divided by TotalMoveTime; this is the input to the falling curve.
        /// </summary>
        private float movePercentage;
        private bool moveComplete;

        public const string JUMPJETCURVE_PREFAB = "JumpjetCurves";
        private GameObject jumpjetCurvePrefab;
        private AnimationCurve jumpCurve;
        /// <summary>
        /// For JSON deserialization.
        /// </summary>
        public MechDisplacementSequence() : base(null)
        {
        }

        public MechDisplacementSequence(Mech mech) : base(mech.Combat)
        {
            // Without jump pathing there is no destination, so the constructor logs an error and
            // skips both AssignMech and Init.
            if (mech.JumpPathing == null)
            {
                logger.LogError("Attempted to create a jump sequence but mech has no JumpPathing!");
                return;
            }

            AssignMech(mech);
            Init(mech.JumpPathing.ResultDestination, mech.JumpPathing.ResultAngleAsQuaternion, mech.GUID);
        }

        public MechDisplacementSequence(Mech mech, MovementOrderInfo moveOrder) : base(mech.Combat)
        {
            AssignMech(mech);
            // The mech faces from the destination toward the LookAt point.
            Vector3 direction = moveOrder.LookAt - moveOrder.Destination;
            Quaternion orientation;
            if (direction.magnitude > 0f)
            {
                orientation = Quaternion.LookRotation(direction, Vector3.up);
            }
            else
            {
                // Default to our current heading (ignoring vertical axis since we don't want to point into the ground)
                direction = moveOrder.Destination - mech.CurrentPosition;
                // With a zero look direction, the mech instead faces along its horizontal travel
                // from where it stands to the destination; the y component is dropped.
                direction.y = 0f;
                orientation = Quaternion.LookRotation(direction, Vector3.up);
            }
            Init(moveOrder.Destination, orientation, mech.GUID);
        }

        public MechDisplacementSequence(Mech mech, Vector3 finalDestination, Quaternion finalRotation, string initialAttackerGuid) : base(mech.Combat)
        {
            AssignMech(mech);
            Init(finalDestination, finalRotation, initialAttackerGuid);
        }

        /// <summary>
        /// Reads mech.GameRep.transform, so the mech needs a representation when this sequence is
        /// built.
        /// </summary>
        private void AssignMech(Mech mech)
        {
            OwningMech = mech;
            MechRep = mech.GameRep;
            MoverTransform = mech.GameRep.transform;
            mechPreviouslyDown = OwningMech.IsOrWillBeProne;
        }

        /// <summary>
        /// Sets the representation and transform directly instead of taking them from a mech, and
        /// uses "TEST" as the attacker GUID.
        /// </summary>
        public void TestInit(MechRepresentation mechRep, Transform xform, Vector3 finalPos, Quaternion finalHeading)
        {
            MechRep = mechRep;
            MoverTransform = xform;
            Init(finalPos, finalHeading, "TEST");
        }

        /// <summary>
        /// The order matters: StartPos and FinalPos must be set before GenerateSpline and
        /// CalcTotalFlightTime read them. The pooled curve prefab taken here is returned in
        /// OnComplete.
        /// </summary>
        private void Init(Vector3 finalPos, Quaternion finalHeading, string attackerGUID)
        {
            this.attackerGUID = attackerGUID;
            jumpjetCurvePrefab = OwningMech.Combat.DataManager.PooledInstantiate(JUMPJETCURVE_PREFAB, BattleTechResourceType.Prefab);
			MechJumpjetCurves mjc = jumpjetCurvePrefab.GetComponent<MechJumpjetCurves>();
			jumpCurve = mjc.FallingCurve;
            gravity = Combat.Constants.MoveConstants.DefaultFallRate;

            OriginalHeading = MoverTransform.rotation;
            Forward = MoverTransform.forward;
            Forward.y = 0f;

            StartPos = MoverTransform.position;
            FinalPos = finalPos;
            FinalHeading = finalHeading;

            GenerateSpline();
            CalcTotalFlightTime();

            TimeMoving = 0f;
            t = 0f;
            movePercentage = 0f;

            hasPlayedLandingAnim = false;
            moveComplete = false;
            // Example: a FinalPos.y of 10 and a HighestLOSPosition.y of 20 give a threshold of 20,
            // so the landing animation begins while the mech is still above its final height.
            landingAnimThreshold = FinalPos.y + (OwningMech.HighestLOSPosition.y * 0.5f);
        }

        /// <summary>
        /// Clearing the pooled spline before adding points leaves it with exactly the two control
        /// points, start and end, whatever it held before.
        /// </summary>
        private void GenerateSpline()
        {
            spline = availableSplines.GetOrCreateComponent(null);
			Vector3[] controlPoints = new Vector3[2] { StartPos, FinalPos };
			spline.Interpolation = FluffyUnderware.Curvy.CurvyInterpolation.Bezier;
            spline.Clear();
			spline.Closed = false;
			spline.Add(controlPoints);
			spline.Refresh();
            // Records the start point, the first control point.
            HighestPoint = spline.ControlPoints[0].position;
        }

        /// <summary>
        /// Runs once per frame from OnUpdate. It moves nothing before OnAdded or after completion,
        /// and with no representation it completes at once without animating.
        /// </summary>
        public void Update()
        {
            if (moveComplete)
            {
                return;
            }
            if (!HasStarted)
            {
                return;
            }
            if (MechRep == null)
            {
                logger.LogError("DisplacementSequence: Mech " + OwningMech.DisplayName + " has no MechRepresentation! Skipping animation.");
                CompleteMove();
                return;
            }
            //float deltaTime is not valid unless we pass it here from Update.  Unity's Time.deltaTime should be good, but we need to move the fall
            //animation in land when we click Invoke Update in the sequence inspector (not good for cinematic movement for guns, but who cares)
            TimeMoving += Time.deltaTime;
            // Example: with TotalMoveTime at 2 seconds, 0.5 seconds of elapsed frames gives a
            // movePercentage of 0.25.
            movePercentage = TimeMoving / TotalMoveTime;

            // Completes even if the curve never brings t to 1. For a 2 second fall that is at 4
            // seconds; for a fall with no height change TotalMoveTime is 0, so this fires on the
            // first frame.
            if (TimeMoving >= TotalMoveTime * 2f)
            {
                CompleteMove();
                return;
            }

            Vector3 deltaToFinal = FinalPos - MoverTransform.position;
            // The horizontal air animation is fed before t is refreshed from the curve.
            updateHorizontalAnim(deltaToFinal);
            updateVerticalVelocity();

            if (t < 1f)
            {
                MoverTransform.position = spline.Interpolate(t);
                // Slerp clamps its fraction to 1, so scaling by 1.5 means the mech reaches its
                // final heading at two thirds of the fall time and holds it after that.
                MoverTransform.rotation = Quaternion.Slerp(OriginalHeading, FinalHeading, movePercentage * 1.5f);
            }

            // The landing animation plays at most once, here or in CompleteMove, and
            // hasPlayedLandingAnim guards both places.
            if (!hasPlayedLandingAnim && MoverTransform.position.y <= landingAnimThreshold)
            {
                hasPlayedLandingAnim = true;
                if (MechRep != null)
                    MechRep.PlayJumpLandAnim();
            }

            if (t >= 1f)
            {
                CompleteMove();
            }
        }

        /// <summary>
        /// Guarded by moveComplete, so calling it again from Update has no effect. It snaps the
        /// transform to the final pose, clears the MovingToPosition set in OnAdded, then applies
        /// damage.
        /// </summary>
        private void CompleteMove()
        {
            // Check if we've already completed the mvoe
            if (moveComplete)
                return;

            MoverTransform.rotation = FinalHeading;
            OwningMech.TeleportActor(FinalPos);
            OwningMech.MovingToPosition = null;
            if (OwningMech.GameRep != null)
            {
                OwningMech.GameRep.RefreshSurfaceType(false);
            }
            if (!hasPlayedLandingAnim)
            {
                hasPlayedLandingAnim = true;
                if (MechRep != null)
                    MechRep.PlayJumpLandAnim();
            }

            ApplyDamage();
            if (mechPreviouslyDown && !OwningMech.IsDead)
            {
                // Only a mech that was prone before the fall and survived the damage is knocked
                // down again here.
                OwningMech.GameRep.ForceKnockdown(new Vector2(0f, 1f));
            }

            // Set it last so we can ignore movement updates
            moveComplete = true;
        }

        /// <summary>
        /// Applies the same DFASelf damage, clamped to at least 0, to locations 64 and 128. The
        /// floaties are chosen first, against armor before the damage is applied.
        /// </summary>
        private void ApplyDamage()
        {
            float selfDamageAmount = Mathf.Max(0, OwningMech.StatCollection.GetValue<float>("DFASelfDamage"));
            WeaponHitInfo hitInfo = new WeaponHitInfo(SequenceGUID, RootSequenceGUID, 0, 0, attackerGUID, OwningMech.GUID, 1, new float[1], new float[1], new float[1], new bool[1], new int[1], new int[1], new AttackImpactQuality[1], new AttackDirection[1], new Vector3[1], new string[1], new int[1]);
            FloatieMessage floatieMessage = null;
            // The floatie is jittered by up to 5 units from the location's hit position so the two
            // numbers do not overlap.
            Vector3 pos = OwningMech.GameRep.GetHitPosition(64) + UnityEngine.Random.insideUnitSphere * 5f;
            // Example: armor of 15 at this location and damage of 20 give a structure-damage
            // floatie reading 20; armor of 25 would give an armor-damage floatie. The number shown
            // is never below 1, even when the damage is 0.
            if (OwningMech.ArmorForLocation(64) < selfDamageAmount)
            {
                floatieMessage = new FloatieMessage(attackerGUID, OwningMech.GUID, new Localize.Text("{0}", new object[] { (int)Mathf.Max(1, selfDamageAmount) }), Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, pos.x, pos.y, pos.z);
            }
            else
            {
                floatieMessage = new FloatieMessage(attackerGUID, OwningMech.GUID, new Localize.Text("{0}", new object[] { (int)Mathf.Max(1, selfDamageAmount) }), Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.ArmorDamage, pos.x, pos.y, pos.z);
            }

            Combat.MessageCenter.PublishMessage(floatieMessage);
            pos = OwningMech.GameRep.GetHitPosition(128) + UnityEngine.Random.insideUnitSphere * 5f;
            if (OwningMech.ArmorForLocation(128) < selfDamageAmount)
            {
                floatieMessage = new FloatieMessage(attackerGUID, OwningMech.GUID, new Localize.Text("{0}", new object[] { (int)Mathf.Max(1, selfDamageAmount) }), Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.StructureDamage, pos.x, pos.y, pos.z);
            }
            else
            {
                floatieMessage = new FloatieMessage(attackerGUID, OwningMech.GUID, new Localize.Text("{0}", new object[] { (int)Mathf.Max(1, selfDamageAmount) }), Combat.Constants.CombatUIConstants.floatieSizeMedium, FloatieMessage.MessageNature.ArmorDamage, pos.x, pos.y, pos.z);
            }

            Combat.MessageCenter.PublishMessage(floatieMessage);
            Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(new ShowActorInfoSequence(OwningMech, new Localize.Text("FALL DAMAGE"), FloatieMessage.MessageNature.CriticalHit, true)));
            Combat.MessageCenter.PublishMessage(new FloatieMessage(attackerGUID, OwningMech.GUID, new Localize.Text("FALL DAMAGE"), FloatieMessage.MessageNature.Debuff));
            // Damage goes through the mech's MeleeWeapon with a single-hit WeaponHitInfo whose
            // one-element arrays are left at their defaults.
            OwningMech.TakeWeaponDamage(hitInfo, 64, OwningMech.MeleeWeapon, selfDamageAmount, 0f, 0, DamageType.DFASelf);
            OwningMech.TakeWeaponDamage(hitInfo, 128, OwningMech.MeleeWeapon, selfDamageAmount, 0f, 0, DamageType.DFASelf);
            if (logger.IsLogEnabled)
            {
                logger.Log(string.Format("@@@@@@@@ {0} takes {1} damage to its legs from falling!", OwningMech.DisplayName, selfDamageAmount));
            }
            // After the damage, the mech loses stability from the fall, gets an immediate
            // instability check, and then goes through death handling; knockdown follows only if
            // it is still alive.
            OwningMech.ApplyInstabilityReduction(StabilityChangeSource.Falling);
            OwningMech.NeedsInstabilityCheck = true;
            OwningMech.CheckForInstability();
            OwningMech.HandleDeath(attackerGUID);
            if (!OwningMech.IsDead)
            {
                OwningMech.HandleKnockdown(RootSequenceGUID, attackerGUID, Vector2.one, null);
            }
        }

        /// <summary>
        /// Converts the remaining offset into the mech's local frame and normalizes it, then passes
        /// the forward (z) and sideways (x) parts to the air animation. At the destination the
        /// offset is zero and Unity's normalized gives zero.
        /// </summary>
        private void updateHorizontalAnim(Vector3 deltaToFinal)
        {
            if (MechRep != null)
            {
                Vector3 deltaToDestLocal = MoverTransform.worldToLocalMatrix.MultiplyVector(deltaToFinal).normalized;
                float y = deltaToDestLocal.z;
                float x = deltaToDestLocal.x;
                MechRep.UpdateJumpAirAnim(y, x);
            }
        }

        private void updateVerticalVelocity()
        {
            // Maps the fraction of fall time through the falling curve, so the curve's shape, not
            // linear time, sets progress along the spline.
            t = jumpCurve.Evaluate(movePercentage);
        }

        // (0 = start, .5 = apex, 1 = end)
        private void CalcTotalFlightTime()
        {
            // d = vi*ti + .5*a*ti^2
            // ti = start = 0 for mechs
            // vi = initialVertVelocity = 0 for mechs
            // d = displacement needed, ys-yf
            // a = gravity

            // clip difference to l.r.0
            // https://en.wikipedia.org/wiki/Equations_of_motion
            // td = sqrt( ( 2 * ( s-d ) ) / a )
            TotalMoveTime = Mathf.Sqrt(Mathf.Abs(2.0f * (StartPos.y - FinalPos.y) / gravity));
        }

        /// <summary>
        /// Claims the destination for pathing and starts the fall; Update runs only after this.
        /// </summary>
        public override void OnAdded()
        {
            base.OnAdded();
            OwningMech.MovingToPosition = new PositionAndRotation(FinalPos, FinalHeading, Combat.Constants);
            List<Rect> list = new List<Rect>();
            // dim is twice the radius, so each rect is four radii wide. Example: a radius of 3
            // gives 12 by 12 rects around the start and the landing point, where pathing is
            // recomputed.
            float dim = OwningMech.Radius * 2.0f;
            list.Add(Rect.MinMaxRect(OwningMech.CurrentPosition.x - dim, OwningMech.CurrentPosition.z - dim, OwningMech.CurrentPosition.x + dim, OwningMech.CurrentPosition.z + dim));
            list.Add(Rect.MinMaxRect(FinalPos.x - dim, FinalPos.z - dim, FinalPos.x + dim, FinalPos.z + dim));
            OwningMech.Combat.MessageCenter.PublishMessage(new RecomputePathingMessage(OwningMech.GUID, list));
            OwningMech.Combat.MessageCenter.PublishMessage(new ActorMoveBeginMessage(OwningMech.GUID, this));
            if (MechRep != null)
            {
                MechRep.PlayFallingAnim(Vector2.zero);
            }
            HasStarted = true;
            if (OwningMech.GameRep != null && OwningMech.team.LocalPlayerControlsTeam)
            {
                VOEvents eventType = VOEvents.Mech_Instability_Fall;
                string designationId = string.Format("MechDisplacementSequence_{0}_{1}", RootSequenceGUID, SequenceGUID);
                AudioEventManager.CreateVOQueue(designationId, 0.5f, null, JumpVOCallback);
                AudioEventManager.QueueVOEvent(designationId, eventType, OwningMech);
                AudioEventManager.StartVOQueue(0f);
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "friendly_mech_falling");
            }
            else
            {
                // For mechs the local player does not control, or with no representation, no voice
                // line is queued; the end-of-event callback is called directly instead.
                JumpVOCallback(null, AkCallbackType.AK_EndOfEvent, null);
            }
        }

        /// <summary>
        /// Forwards to the pilot's audio callback, always as AK_EndOfEvent whatever type arrived.
        /// </summary>
        public void JumpVOCallback(object in_cookie, AkCallbackType in_type, object in_info)
        {
            if (OwningMech.GameRep != null && OwningMech.GameRep.pilotRep != null)
            {
                OwningMech.GameRep.pilotRep.AudioCallback(in_cookie, AkCallbackType.AK_EndOfEvent, in_info);
            }
        }

        /// <summary>
        /// Shows nothing in non-interleaved play until all of the team's available units have begun
        /// activation. Otherwise a camera is chosen only when the mech is the local player's,
        /// friendly, or at a position the local player can detect.
        /// </summary>
        private void ShowCamera()
        {
            if (!Combat.TurnDirector.IsInterleaved && !OwningMech.team.AllAvailableUnitsHaveBegunActivation)
            {
                return;
            }

            if (OwningMech.team == Combat.LocalPlayerTeam || OwningMech.team.IsFriendly(Combat.LocalPlayerTeam) || Combat.LocalPlayerTeam.CanDetectPosition(FinalPos, OwningMech))
            {
                CameraSequence camSeq = null;
                bool isCinematicCam = false;
                // The jumpCinematic setting is the chance of a ground cinematic camera. Without
                // one, only non-local teams get a movement camera, so a local mech can pass a null
                // camera on.
                if (UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.jumpCinematic)
                {
                    camSeq = CameraControl.Instance.ShowGroundCamForMovement(OwningMech, FinalPos, true, false);
                    isCinematicCam = true;

                } else if (OwningMech.team != Combat.LocalPlayerTeam) {
                    camSeq = CameraControl.Instance.ShowMovementCam(OwningMech.CurrentPosition, FinalPos, this);
                }

                MultiSequence sequenceForCam = this;
                // In non-interleaved play, the camera goes to the top stack sequence when that is
                // a MultiSequence, not to this sequence.
                if (!Combat.TurnDirector.IsInterleaved)
                {
                    var topSeq = Combat.StackManager.TopSequence as MultiSequence;
                    if (topSeq != null)
                    {
                        sequenceForCam = topSeq;
                    }
                }
                sequenceForCam.SetCamera(camSeq, MessageIndex);
                if (isCinematicCam)
                {
                    sequenceForCam.SetCameraTimeout(Combat.Constants.CameraConstants.FollowCamTime);
                }
            }
        }

        /// <summary>
        /// Requires both the base completion and the finished fall, so the stack waits for
        /// CompleteMove.
        /// </summary>
        public override bool IsComplete
        {
            get { return base.IsComplete && moveComplete; }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            Update();
        }

        /// <summary>
        /// Clears the spline and returns it and the curve prefab to their pools; this relies on
        /// Init having taken both.
        /// </summary>
        public override void OnComplete()
        {
            base.OnComplete();
            spline.Clear();
            availableSplines.PoolComponent(spline);
            OwningMech.Combat.DataManager.PoolGameObject(JUMPJETCURVE_PREFAB, jumpjetCurvePrefab);
        }

        public override void OnSuspend()
        {
            //Something else is going on, so we should suspend
            base.OnSuspend();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        #region SERIALIZATION
        /// <summary>
        /// Each serialization override only delegates to the base, so none of the fall state is
        /// written or restored.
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
