/*
 * Moves one actor along a Bezier spline built from its path waypoints. Each tick it turns,
 * accelerates and decelerates the actor, places it on the terrain, and drives animator parameters
 * and throttle audio. When done, it snaps the actor to its final pose and reports the move. The
 * constructors must run Init, then set the waypoints, SetSpline and UpdateSticky in that order.
 * OnAdded publishes the begin messages, subscribes to visibility events and picks a camera.
 * OnUpdate steps Update until CompleteMove sets OrdersAreComplete. CompleteOrders then
 * unsubscribes, reports to the actor and returns the spline to the shared pool.
 */
using FluffyUnderware.Curvy;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BattleTech;
using BattleTech.Rendering;
using BattleTech.Save;
using BattleTech.UI;
using UnityEngine;
namespace BattleTech
{
	public class ActorMovementSequence : OrderSequence
	{
		/// <summary>
		/// Static, and marked NonSerialized and JsonIgnore, so the serializers skip it.
		/// </summary>
		[NonSerialized]
		[JsonIgnore]
		public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.ActorMovementSequence", LogLevel.Log);

		/// <summary>
		/// Design masks found for the waypoints; they are passed with every position update and
		/// with the final move report.
		/// </summary>
		private List<DesignMaskDef> stickyMasks;

		/// <summary>
		/// Flat direction of the spline at its start, reversed for backward moves; the actor turns
		/// in place to face it before it starts travelling.
		/// </summary>
		private Vector3 initialHeading;

		/// <summary>
		/// Current facing, always flattened to y = 0 and normalized; it drives both the rotation
		/// and the direction of Velocity.
		/// </summary>
		private Vector3 Forward;

		private MoveType moveType;

		private CurvySpline spline;

		/// <summary>
		/// Spline parameter from 0 to 1, derived from distanceTravelled. A value of 0 marks the
		/// initial turn phase and 1 or more marks arrival.
		/// </summary>
		private float t;

		private float splineLength;

		/// <summary>
		/// Start distance of each spline segment along the curve. For segment lengths 10, 20 and 5
		/// it holds 0, 10 and 30.
		/// </summary>
		private float[] segmentLengths;

		private float distanceMovedThisFrame;

		private ICombatant meleeTarget;

		private bool playedMelee;

		public MeleeAttackType meleeType;

		/// <summary>
		/// When set, the final segment keeps full speed instead of decelerating, and completion
		/// leaves the Forward and IsMoving animator values untouched.
		/// </summary>
		public bool IgnoreEndSmoothing;

		/// <summary>
		/// Zero means the mask has not been built yet; AlignVehicleToGround fills it on first use.
		/// </summary>
		private static int ikLayerMask = 0;

		private bool adjustedPlayerCamera;

		private float timeLastAdjustedPlayerCam;

		private const float angleToComplete = 1f;

		/// <summary>
		/// Turn rate cap in degrees per second for vehicles, used both for yaw and for ground
		/// alignment.
		/// </summary>
		private const float VehicleDeltaAnglePerSecond = 180f;
		
		/// <summary>
		/// Scene-lifetime pool shared by all movement sequences; SplineInit is handed to the pool
		/// as the setup step for its splines.
		/// </summary>
		public static GameObjectPool<CurvySpline> AvailableSplines => GlobalGameObjectPoolManager.GetOrCreateComponentPool<CurvySpline>("MovementSplinePool", GameObjectPoolLifetime.Scene, null, SplineInit);

		private Pathing TheActorsPath
		{
			get;
			set;
		}

		/// <summary>
		/// Parents the spline under the pool object and makes it an open Bezier curve, which
		/// SetSpline depends on when it sets the end handles by hand.
		/// </summary>
		private static void SplineInit(CurvySpline spline)
		{
			GameObject splineObject = spline.gameObject;
			splineObject.transform.parent = AvailableSplines.gameObject.transform;
			splineObject.transform.localPosition = Vector3.zero;
			spline.Interpolation = CurvyInterpolation.Bezier;
			spline.Closed = false;
		}

		public AbstractActor OwningActor
		{
			get;
			private set;
		}

		public Mech OwningMech
		{
			get;
			private set;
		}

		public Vehicle OwningVehicle
		{
			get;
			private set;
		}

		private bool IsNetworkGameActive
		{
			get;
			set;
		}

		public PilotableActorRepresentation ActorRep
		{
			get;
			private set;
		}

		private Animator ThisAnimator
		{
			get;
			set;
		}

		private MovementCapabilitiesDef Capabilities
		{
			get;
			set;
		}

		private List<WayPoint> Waypoints
		{
			get;
			set;
		}

		private int currentIndex
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null whenever currentIndex is outside the waypoint list.
		/// </summary>
		private WayPoint currentWaypoint
		{
			get
			{
				if (Waypoints != null && currentIndex > -1 && currentIndex < Waypoints.Count)
				{
					return Waypoints[currentIndex];
				}
				return null;
			}
		}

		/// <summary>
		/// Falls back to FinalPos when the index is out of range, for example when
		/// UpdateSplineWaypoint sets an index past a short or null waypoint list.
		/// </summary>
		private Vector3 currentWaypointPos
		{
			get
			{
				if (Waypoints != null && currentIndex > -1 && currentIndex < Waypoints.Count)
				{
					return Waypoints[currentIndex].Position;
				}
				return FinalPos;
			}
		}
		
		public Vector3 FinalHeading
		{
			get;
			private set;
		}

		public Vector3 FinalPos
		{
			get;
			private set;
		}

		public float RadialVelocity
		{
			get;
			private set;
		}

		public Vector3 Velocity
		{
			get;
			private set;
		}

		public float distanceTravelled
		{
			get;
			protected set;
		}

		/// <summary>
		/// The first matching case wins: hidden, then limping, then sprint or melee, then backward,
		/// then run. With a RunVelocity of 40, a forward walk tops out at 40 times the mech scale
		/// multiplier, while a hidden move runs at twenty times sprint speed.
		/// </summary>
		public float MaxVelAdjusted
		{
			get
			{
				float scaleMultiplier = 1f;
				if (OwningMech != null)
				{
					scaleMultiplier = Combat.Constants.CombatValueMultipliers.TEST_MechScaleMultiplier;
				}
				if (IsNotVisible)
				{
					return Capabilities.SprintVelocity * 20f * scaleMultiplier;
				}
				if (this.isLimping)
				{
					return Capabilities.LimpVelocity * scaleMultiplier;
				}
				if (this.isSprinting || IsMelee)
				{
					return Capabilities.SprintVelocity * scaleMultiplier;
				}
				if (IsMovingBackward)
				{
					return Capabilities.WalkVelocity * 0.5f * scaleMultiplier;
				}
				else
				{
					return Capabilities.RunVelocity * scaleMultiplier;
				}
			}
		}

		/// <summary>
		/// Speed floor during final deceleration, so the actor cannot creep or stall before
		/// reaching the end of the spline.
		/// </summary>
		public float minDecelVelocity => 6f;

		/// <summary>
		/// Hidden moves get three times sprint acceleration. Limping moves, and moves that are
		/// neither sprinting nor melee, use walk acceleration.
		/// </summary>
		public float MaxAccelAdjusted
		{
			get
			{
				if (IsNotVisible)
				{
					return Capabilities.SprintAcceleration * 3f;
				}
				if (this.isLimping)
				{
					return Capabilities.WalkAcceleration;
				}
				if (!this.isSprinting && !IsMelee)
				{
					return Capabilities.WalkAcceleration;
				}
				else
				{
					return Capabilities.SprintAcceleration;
				}
			}
		}

		public bool isSprinting
		{
			get;
			private set;
		}

		private bool isSensorShadowing => moveType == MoveType.SensorShadow;

		/// <summary>
		/// True only for a mech that has at least one leg destroyed.
		/// </summary>
		private bool isLimping
		{
			get
			{
				return this.isMech && (OwningMech.LeftLegDamageLevel == LocationDamageLevel.Destroyed || OwningMech.RightLegDamageLevel == LocationDamageLevel.Destroyed);
			}
		}

		private bool isMech => OwningMech != null;

		private bool isVehicle => OwningVehicle != null;

		public bool AbilityConsumesFiring { get; set; }

		private bool IsMelee => meleeTarget != null;

		protected float finalMeleeDist { get; set; }

		public bool MoveWasAborted { get; private set; }

		public bool IsNotVisible { get; private set; }
		/// <summary>
		/// Seconds after which Update forces completion; limping mechs get twice as long.
		/// </summary>
		private float maxMoveTime
		{
			get
			{
				if (this.isLimping)
				{
					return 30f;
				}
				return 15f;
			}
		}

		private UnityEngine.Transform MoverTransform
		{
			get;
			set;
		}

		private int ForwardHash
		{
			get;
			set;
		}

		private int TurnHash
		{
			get;
			set;
		}

		private int IsMovingHash
		{
			get;
			set;
		}

		private int BeginMovementHash
		{
			get;
			set;
		}

		private int DamageHash
		{
			get;
			set;
		}

		/// <summary>
		/// These flags are set in Init only when the animator controller declares the matching
		/// parameter. The setters below do nothing for parameters it lacks.
		/// </summary>
		private bool HasForwardParam
		{
			get;
			set;
		}

		private bool HasTurnParam
		{
			get;
			set;
		}

		private bool HasIsMovingParam
		{
			get;
			set;
		}

		private bool HasBeginMovementParam
		{
			get;
			set;
		}

		private bool HasDamageParam
		{
			get;
			set;
		}

		private float TurnParam
		{
			set
			{
				if (HasTurnParam)
				{
					ThisAnimator.SetFloat(TurnHash, value);
				}
			}
		}

		private float ForwardParam
		{
			set
			{
				if (HasForwardParam)
				{
					ThisAnimator.SetFloat(ForwardHash, value);
				}
			}
		}

		private bool IsMovingParam
		{
			set
			{
				if (HasIsMovingParam)
				{
					ThisAnimator.SetBool(IsMovingHash, value);
				}
			}
		}

		/// <summary>
		/// The assigned value is ignored; any assignment fires the trigger.
		/// </summary>
		private bool BeginMovementParam
		{
			set
			{
				if (HasBeginMovementParam)
				{
					ThisAnimator.SetTrigger(BeginMovementHash);
				}
			}
		}

		private float DamageParam
		{ 
			set
			{
				if (HasDamageParam)
				{
					ThisAnimator.SetFloat(DamageHash, value);
				}
			}
		}

		/// <summary>
		/// True over the last 15% of the spline, or for the whole move when the spline is shorter
		/// than 0.1. For a spline 50 long, it holds from 42.5 onward.
		/// </summary>
		private bool onFinalSegment => distanceTravelled >= splineLength * 0.85f || splineLength < vehicleMovementVFXInterval;

		/// <summary>
		/// Stays true while the actor turns toward initialHeading, because t only advances once
		/// movement begins.
		/// </summary>
		private bool onInitialSegment => t == 0f;

		private Terrain activeTerrain
		{
			get;
			set;
		}

		private HostilityMatrix HostilityMatrix => Combat.HostilityMatrix;

		private float timeMoving;

		private float throttleAudioValue;

		private const float vehicleMovementVFXInterval = 0.1f;

		private float vehicleVFXTimer;

		/// <summary>
		/// Per-instance reference to the shared pool. The spline comes from it in Init and goes
		/// back to it in CompleteOrders.
		/// </summary>
		private GameObjectPool<CurvySpline> availableSplines = AvailableSplines;
		
		/// <summary>
		/// Seconds of moving before a limping mech's pilot voice line may play.
		/// </summary>
		private float limpVOTime = 4f;

		private bool IsMovingBackward => moveType == MoveType.Backward;

		/// <summary>
		/// Every per-frame integration step uses this time step from the stack manager, which takes
		/// the current t and isSpedUp into account.
		/// </summary>
		private float deltaTime => owningActor.Combat.StackManager.GetProgressiveDeltaTime(t, isSpedUp);

		/// <summary>
		/// Runs no Init, so the actor, animator, waypoints and spline all stay unset.
		/// </summary>
		public ActorMovementSequence() : base(null)
		{
		}

		/// <summary>
		/// Builds the move from the actor's current pathing result. moveType starts as None so
		/// SetWaypoints can choose Sprinting or Backward itself; the pathing move type is used only
		/// if it chose neither.
		/// </summary>
		public ActorMovementSequence(AbstractActor actor) : base(actor)
		{
			moveType = MoveType.None;
			Init(actor, actor.GameRep.thisTransform);
			CreateWaypointsFromPath(actor.Pathing.CurrentPath, actor.Pathing.ResultDestination, actor.Pathing.ResultAngleAsVector, actor.Pathing.CurrentMeleeTarget, actor.Pathing.MoveType);
			if (moveType == MoveType.None)
			{
				moveType = actor.Pathing.MoveType;
			}
			SetSpline();
			UpdateSticky();
		}

		/// <summary>
		/// Same order as the pathing constructor, but with caller-supplied waypoints; the melee
		/// target is passed through.
		/// </summary>
		public ActorMovementSequence(AbstractActor actor, List<WayPoint> waypoints, Vector3 finalOrientation, MoveType moveType, ICombatant meleeTarget, bool abilityConsumesFiring) : base(actor)
		{
			Init(actor, actor.GameRep.thisTransform);
			this.AbilityConsumesFiring = abilityConsumesFiring;
			SetWaypoints(waypoints, finalOrientation, moveType == MoveType.Sprinting, meleeTarget);
			if (this.moveType == MoveType.None)
			{
				this.moveType = moveType;
			}
			SetSpline();
			UpdateSticky();
		}
		
		/// <summary>
		/// Makes one waypoint per path node plus one for finalPos, marked backward if the whole
		/// move is backward or that step is. When there are at least two, the first is moved onto
		/// the actor's current position. A three-node path gives four waypoints; an empty or null
		/// path gives an empty list.
		/// </summary>
		public static List<WayPoint> ExtractWaypointsFromPath(AbstractActor owner, List<PathNode> path, Vector3 finalPos, ICombatant meleeTarget, MoveType moveType)
		{
			List<WayPoint> list = new List<WayPoint>();
			if (path == null || path.Count == 0)
			{
				return list;
			}
			for (int i = 0; i < path.Count; i++)
			{
				list.Add(new WayPoint(path[i].Position, moveType == MoveType.Backward || path[i].IsBackward));
			}
			list.Add(new WayPoint(finalPos, moveType == MoveType.Backward || PathingUtil.IsBackward(path[path.Count - 1], finalPos)));
			if (list.Count > 1)
			{
				list[0].Position = owner.CurrentPosition;
			}
			return list;
		}

		/// <summary>
		/// Produces a single waypoint on the line from the target through the attacker, at melee
		/// distance from the target. If the attacker stands at 10 and the melee distance is 15, the
		/// point lies behind it and pathBackwards becomes true.
		/// </summary>
		public static List<WayPoint> GenerateMeleeWaypoints(AbstractActor attacker, ICombatant meleeTarget, ref bool pathBackwards)
		{
			List<WayPoint> list = new List<WayPoint>();
			Vector3 awayFromTarget = (attacker.CurrentPosition - meleeTarget.CurrentPosition).normalized;
			float meleeDistance = AbstractActor.GetMeleeDistance(attacker, (meleeTarget as AbstractActor));
			Vector3 position = meleeTarget.CurrentPosition + awayFromTarget * meleeDistance;
			if (meleeDistance > Vector3.Distance(attacker.CurrentPosition, meleeTarget.CurrentPosition))
			{
				pathBackwards = true;
			}
			else
			{
				pathBackwards = false;
			}
			list.Add(new WayPoint(position, pathBackwards));
			return list;
		}

		/// <summary>
		/// Must run before waypoints or the spline are set up. It caches the actor's views, its
		/// representation, the animator and the movement capabilities, and it takes a spline from
		/// the pool. Capabilities stays unset for actors that are neither mechs nor vehicles.
		/// </summary>
		private void Init(AbstractActor actor, UnityEngine.Transform xform)
		{
			this.IsNetworkGameActive = Combat.NetworkGameInstance.IsNetworkGameActive();
			this.MoveWasAborted = false;
			OwningActor = actor;
			OwningMech = (actor as Mech);
			OwningVehicle = (actor as Vehicle);
			ActorRep = (actor.GameRep as PilotableActorRepresentation);
			MoverTransform = xform;
			ThisAnimator = ActorRep.GetComponent<Animator>();
			if (isMech)
			{
				Capabilities = OwningMech.MechDef.Chassis.MovementCapDef;
			}
			else if (isVehicle)
			{
				Capabilities = OwningVehicle.VehicleDef.Chassis.MovementCapDef;
			}
			Velocity = Vector3.zero;
			Forward = MoverTransform.forward;
			Forward.y = 0f;
			ForwardHash = Animator.StringToHash("Forward");
			TurnHash = Animator.StringToHash("Turn");
			IsMovingHash = Animator.StringToHash("IsMoving");
			BeginMovementHash = Animator.StringToHash("BeginMovement");
			DamageHash = Animator.StringToHash("Damage");
			// Looks for each hashed name among the controller's parameters, so later writes only
			// target parameters that exist.
			AnimatorControllerParameter[] parameters = ThisAnimator.parameters;
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].nameHash == ForwardHash)
				{
					HasForwardParam = true;
				}
				if (parameters[i].nameHash == TurnHash)
				{
					HasTurnParam = true;
				}
				if (parameters[i].nameHash == IsMovingHash)
				{
					HasIsMovingParam = true;
				}
				if (parameters[i].nameHash == BeginMovementHash)
				{
					HasBeginMovementParam = true;
				}
				if (parameters[i].nameHash == DamageHash)
				{
					HasDamageParam = true;
				}
			}
			activeTerrain = Terrain.activeTerrain;
			spline = availableSplines.GetOrCreateComponent(null);
		}

		public void InitFromSaved(int GUID)
		{
		}

		/// <summary>
		/// Refuses to replace waypoints that are already set. For melee it generates waypoints when
		/// none were given and faces FinalHeading toward the target from the final point.
		/// Otherwise, an empty list becomes a turn in place: FinalPos sits 0.01 ahead, so the
		/// spline stays under 0.1 long and atFinalPos holds at once.
		/// </summary>
		private void SetWaypoints(List<WayPoint> waypoints, Vector3 finalHeading, bool sprinting, ICombatant meleeTarget)
		{
			if (this.Waypoints != null && this.Waypoints.Count > 0)
			{
				ActorMovementSequence.logger.LogError("Trying to set waypoints when waypoints are already there. Skipping");
				return;
			}
			if (sprinting)
			{
				this.isSprinting = true;
				this.moveType = MoveType.Sprinting;
			}
			this.meleeTarget = meleeTarget;
			this.Waypoints = waypoints;
			finalHeading.y = 0f;
			FinalHeading = finalHeading;
			if (IsMelee)
			{
				if (this.Waypoints == null || this.Waypoints.Count < 1)
				{
					bool pathBackwards = false;
					this.Waypoints = GenerateMeleeWaypoints(OwningActor, meleeTarget, ref pathBackwards);
					if (pathBackwards)
					{
						this.moveType = MoveType.Backward;
					}
				}
				this.FinalPos = Waypoints[Waypoints.Count - 1].Position;
				Vector3 meleeFwd = (meleeTarget.CurrentPosition - this.FinalPos);
				meleeFwd.Normalize();
				finalHeading = meleeFwd;
				finalHeading.y = 0f;
				FinalHeading = finalHeading;
			}
			else
			{
				if (this.Waypoints != null && this.Waypoints.Count > 0)
				{
					this.FinalPos = Waypoints[Waypoints.Count - 1].Position;
					if (this.moveType == MoveType.None && Waypoints[Waypoints.Count - 1].Backwards)
					{
						// A backward final step counts as a backward move only when the total path
						// distance is below the first moving-target distance band.
						if (WayPoint.GetDistFromWaypointList(owningActor.CurrentPosition, Waypoints) < Combat.Constants.ToHit.ToHitMovingTargetDistances[0])
						{
							this.moveType = MoveType.Backward;
						}
					}
				}
				else
				{
					this.FinalPos = this.OwningActor.CurrentPosition + finalHeading * 0.01f;
				}
			}
			// Resets progress so SetSpline and UpdateSpline start from the beginning of the path.
			this.currentIndex = 0;
			this.timeMoving = 0f;
			this.t = 0f;
			ActorMovementSequence.logger.Log(string.Concat(new object[]
			{
				"MovementSequence Setup: Final Position:  x: ",
				FinalPos.x,
				", y: ",
				FinalPos.y,
				", z: ",
				FinalPos.z,
				", Final Heading:  x: ",
				FinalHeading.x,
				", y: ",
				FinalHeading.y,
				", z: ",
				FinalHeading.z,
				", Final Rotation: ",
				Quaternion.LookRotation(FinalHeading).eulerAngles.y
			}));
		}

		/// <summary>
		/// Rebuilds the pooled spline from the waypoints, or from the current position and FinalPos
		/// when there are fewer than two. The last point's handles are set along FinalHeading, so
		/// the curve arrives already facing the final heading. Backward moves negate the handles.
		/// The handle length is the smaller of 10 and half the last segment: a segment of 12 gives
		/// handles of 6.
		/// </summary>
		private void SetSpline()
		{
			Vector3[] controlPoints;
			if (Waypoints == null || Waypoints.Count <= 1)
			{
				controlPoints = new Vector3[]
				{
					OwningActor.CurrentPosition,
					FinalPos
				};
			}
			else
			{
				controlPoints = new Vector3[Waypoints.Count];
				for (int i = 0; i < Waypoints.Count; i++)
				{
					controlPoints[i] = Waypoints[i].Position;
				}
			}
			// The first Refresh is needed before the last segment's length can be read for the
			// handle size.
			this.spline.Clear();
			this.spline.Add(controlPoints);
			this.spline.Refresh();
			float handleLength = 10f;
			float length = this.spline[this.spline.Count - 1].Length * 0.5f;
			if (length < handleLength)
			{
				handleLength = length;
			}
			this.spline.ControlPoints[this.spline.ControlPointCount - 1].AutoHandles = false;
			this.spline.ControlPoints[this.spline.ControlPointCount - 1].SetBezierHandleIn(FinalPos - FinalHeading * ((!IsMovingBackward) ? handleLength : (-handleLength)), Space.World, CurvyBezierModeEnum.None);
			this.spline.ControlPoints[this.spline.ControlPointCount - 1].SetBezierHandleOut(FinalPos + FinalHeading * ((!IsMovingBackward) ? handleLength : (-handleLength)), Space.World, CurvyBezierModeEnum.None);
			// Refreshes again so the handle change affects the lengths and orientations read
			// below.
			this.spline.Refresh();
			this.splineLength = this.spline.Length;
			// Accumulates the segment start distances that UpdateSplineWaypoint searches.
			float segmentStart = 0f;
			this.segmentLengths = new float[this.spline.Count];
			for (int j = 0; j < this.spline.Count; j++)
			{
				this.segmentLengths[j] = segmentStart;
				segmentStart += this.spline[j].Length;
			}
			this.distanceMovedThisFrame = 0f;
			this.distanceTravelled = 0f;
			Quaternion orientationFast = this.spline.GetOrientationFast(0f, false);
			this.initialHeading = orientationFast * (Vector3.forward * ((!IsMovingBackward) ? 1f : -1f));
			this.initialHeading.y = 0f;
			// Clears the latch so the new initial heading is checked again.
			this._atInitialHeading = false;
		}

		private void CreateWaypointsFromPath(List<PathNode> path, Vector3 finalPos, Vector3 finalHeading, ICombatant meleeTarget, MoveType moveType)
		{
			List<WayPoint> waypoints = ExtractWaypointsFromPath(OwningActor, path, finalPos, meleeTarget, moveType);
			SetWaypoints(waypoints, finalHeading, moveType == MoveType.Sprinting, meleeTarget);
		}

		/// <summary>
		/// Recomputes the sticky masks from the current waypoints; the debug listing runs only when
		/// debug logging is enabled.
		/// </summary>
		private void UpdateSticky()
		{
			this.stickyMasks = CombatHUDStatusPanel.GetStickyMasksForWaypoints(this.Combat, this.Waypoints);
			if (ActorMovementSequence.logger.IsDebugEnabled)
			{
				if (this.stickyMasks == null)
				{
					ActorMovementSequence.logger.LogDebug("[UpdateSticky] is null");
					return;
				}
                ActorMovementSequence.logger.LogDebug("[UpdateSticky] stickyMasks contains:");
				for (int i = 0; i < this.stickyMasks.Count; i++)
				{
					DesignMaskDef designMaskDef = this.stickyMasks[i];
					if (designMaskDef != null)
					{
                        ActorMovementSequence.logger.LogDebug(designMaskDef.Id);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing once orders are complete. An actor with no representation finishes
		/// immediately. Otherwise it advances the clock, updates visibility, enforces the timeout,
		/// handles the camera and limp voice, steps the spline, publishes the new pose and
		/// refreshes the surface type, animation and vehicle effects.
		/// </summary>
		public void Update()
		{
			if (OrdersAreComplete)
			{
				return;
			}
			if (ActorRep == null)
			{
				ActorMovementSequence.logger.LogError(string.Concat(new object[]
				{
					"MoveSequence: Actor ",
					OwningActor,
					" has no GameRep!"
				}));
				CompleteMove();
				return;
			}
			timeMoving += deltaTime;
			// Set only in non-network games, for teams the local player is not friendly with and
			// has no visibility of; it switches the speed limits to their fast values.
			IsNotVisible = !IsNetworkGameActive && !this.HostilityMatrix.IsLocalPlayerFriendly(this.owningActor.team) && Combat.LocalPlayerTeam.VisibilityToTarget(owningActor) == VisibilityLevel.None;
			if (timeMoving > maxMoveTime)
			{
				ActorMovementSequence.logger.LogWarning("ActorMovementSequence timeout for " + owningActor.DisplayName);
				CompleteMove();
				return;
			}
			if (adjustedPlayerCamera && Time.time - timeLastAdjustedPlayerCam > Combat.Constants.CameraConstants.TimeToShowNewBlips)
			{
				RestorePlayerCamera();
			}
			// The flag on the representation makes the limp voice line play at most once per
			// representation.
			if (isLimping && OwningMech.GameRep != null && !OwningMech.GameRep.HasCalledOutLimping && timeMoving > limpVOTime)
			{
				OwningMech.GameRep.HasCalledOutLimping = true;
				AudioEventManager.PlayPilotVO(VOEvents.TakeDamage_Limping, OwningActor, null, null, true);
			}
			UpdateSpline();
			OwningActor.OnPositionUpdate(MoverTransform.position, MoverTransform.rotation, base.SequenceGUID, true, stickyMasks, false);
			ActorRep.RefreshSurfaceType(false);
			UpdateAnimForwardSetting();
			if (isVehicle)
			{
				updateVehicleMovementVFX();
			}
		}

		/// <summary>
		/// Runs in three phases. First the actor turns in place toward initialHeading, returning
		/// before any travel. Then it accelerates toward the current waypoint. On the final segment
		/// it decelerates toward FinalPos, or only turns once the position is reached. After that,
		/// speed is clamped, distance advanced and converted to t, and the actor is placed on the
		/// spline at terrain height.
		/// </summary>
		private void UpdateSpline()
		{
			if (OrdersAreComplete)
			{
				return;
			}
			UpdateSplineWaypoint();
			Vector3 moveTarget = currentWaypointPos;
			if (onFinalSegment)
			{
				if (atFinalPos)
				{
					UpdateRadialVelocity(FinalHeading);
					Velocity = Vector3.zero;
				}
				else
				{
					// Turns toward the waypoint while the spline still runs; because this
					// direction is neither cached heading, UpdateRadialVelocity takes the facing
					// from the spline tangent.
					Vector3 toWaypoint = currentWaypointPos - MoverTransform.position;
					toWaypoint.Normalize();
					toWaypoint.y = 0f;
					UpdateRadialVelocity(toWaypoint);
					Vector3 delta = FinalPos - MoverTransform.position;
					if (!IgnoreEndSmoothing)
					{
						DecelerateTowardDelta(delta);
					}
				}
			}
			else if (!onInitialSegment || atInitialHeading)
			{
				MoveTowardWaypoint(moveTarget);
			}
			else
			{
				UpdateRadialVelocity(initialHeading);
				UpdateRotation();
				return;
			}
			// Clamps after every branch, so no phase can exceed the speed allowed for this move
			// type.
			Velocity = Vector3.ClampMagnitude(Velocity, MaxVelAdjusted);
			distanceMovedThisFrame = Velocity.magnitude * deltaTime;
			distanceTravelled += distanceMovedThisFrame;
			t = spline.DistanceToTF(distanceTravelled, CurvyClamping.Clamp);
			// At t of 1 the position is left as is; CompleteMove snaps it to FinalPos.
			if (t < 1f)
			{
				Vector3 position = MoverTransform.position;
				position = spline.Interpolate(t);
				float heightCorrection = owningActor.Combat.MapMetaData.GetLerpedHeightAt(position, false) - position.y;
				// Limits the height correction to 20 units either way. A spline point at y 100
				// over terrain at 130 is raised only to 120.
				heightCorrection = Mathf.Clamp(heightCorrection, -20f, 20f);
				position.y += heightCorrection;
				MoverTransform.position = position;
			}
			if (OwningActor.GameRep != null)
			{
				// Throttle is the share of maximum speed as a percentage: 30 out of 60 gives 50.
				// Unseen enemies report 0.
				if (OwningActor.team.IsFriendly(OwningActor.Combat.LocalPlayerTeam) || OwningActor.Combat.LocalPlayerTeam.VisibilityToTarget(OwningActor) == VisibilityLevel.LOSFull)
				{
					throttleAudioValue = (Velocity.magnitude / MaxVelAdjusted) * 100f;
					WwiseManager.SetRTPC(AudioRTPCList.bt_vehicle_speed, throttleAudioValue, OwningActor.GameRep.audioObject);
				}
				else
				{
					throttleAudioValue = 0f;
					WwiseManager.SetRTPC(AudioRTPCList.bt_vehicle_speed, throttleAudioValue, OwningActor.GameRep.audioObject);
				}
			}
			UpdateRotation();
			// Finishing needs both position and heading, so after arriving the actor keeps turning
			// until it is within 1 degree.
			if (atFinalPosAndHeading)
			{
				CompleteMove();
			}
		}

		/// <summary>
		/// Runs once, and only for melee moves. It plays the mech's melee animation at the height
		/// for meleeType and queues the attack voice line, with no delays when combat speed-up is
		/// on.
		/// </summary>
		private void PlayMeleeAnim()
		{
			if (!IsMelee || playedMelee)
			{
				return;
			}
			playedMelee = true;
			if (OwningActor.GameRep != null)
			{
				int meleeHeightFromAttackType = Combat.MeleeRules.GetMeleeHeightFromAttackType(meleeType);
				OwningMech.GameRep.PlayMeleeAnim(meleeHeightFromAttackType);
				WwiseManager.PostEvent(AudioEventList_ducking.ducking_on_melee, OwningMech.GameRep.audioObject, null, null);
				string pTarget = string.Format("MeleeAttack_VO_{0}_{1}", this.SequenceGUID, this.OwningMech.GUID);
				float queueCompleteDelay = BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.speedUpCombat ? 0f : AudioEventManager.AudioConstants.AttackAfterFireDuration;
				AudioEventManager.CreateVOQueue(pTarget, queueCompleteDelay, null, null);
				AudioEventManager.QueueVOEvent(pTarget, VOEvents.AttackTarget_Melee, OwningMech);
				AudioEventManager.StartVOQueue(BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.speedUpCombat ? 0f : AudioEventManager.AudioConstants.AttackAfterFireDelay);
			}
		}

		/// <summary>
		/// Fires a footfall effect on the vehicle representation each time 0.1 seconds of movement
		/// time has built up.
		/// </summary>
		private void updateVehicleMovementVFX()
		{
			if (OwningVehicle.GameRep == null)
			{
				return;
			}
			this.vehicleVFXTimer += deltaTime;
			if (this.vehicleVFXTimer < 0.1f)
			{
				return;
			}
			this.vehicleVFXTimer = 0f;
			OwningVehicle.GameRep.OnFootFall(0);
		}

		/// <summary>
		/// Scans from the last segment downward for the first segment whose start has been passed,
		/// and targets the waypoint at its end. With starts 0, 10 and 30 and a distance of 12, it
		/// picks segment 1 and index 2.
		/// </summary>
		private void UpdateSplineWaypoint()
		{
			for (int i = segmentLengths.Length - 1; i >= 0; i--)
			{
				if (distanceTravelled >= segmentLengths[i])
				{
					currentIndex = i + 1;
					return;
				}
			}
			currentIndex = 0;
		}
		private bool atFinalPosAndHeading
		{
			get
			{
				if (OrdersAreComplete)
				{
					return true;
				}
				return atFinalHeading && atFinalPos;
			}
		}
		
		/// <summary>
		/// A spline shorter than 0.1 counts as arrived, which makes turn-in-place moves finish on
		/// heading alone.
		/// </summary>
		private bool atFinalPos
		{
			get
			{
				if (OrdersAreComplete)
				{
					return true;
				}
				return (t >= 1f || splineLength < 0.1f);
			}
		}
		
		private bool atFinalHeading
		{
			get
			{
				if (OrdersAreComplete)
				{
					return true;
				}
				return Vector3.Angle(Forward, FinalHeading) < 1f;
			}
		}

		/// <summary>
		/// Latches once the initial heading is reached, so a later drift in Forward while t is
		/// still 0 cannot send the actor back into the turn phase.
		/// </summary>
		private bool _atInitialHeading;
		private bool atInitialHeading
		{
			get
			{
				if (this._atInitialHeading || OrdersAreComplete)
				{
					return true;
				}
				float angleToHeading = Vector3.Angle(Forward, initialHeading);
				this._atInitialHeading = (angleToHeading < 1f);
				return this._atInitialHeading;
			}
		}

		/// <summary>
		/// Ignores repeat calls. It snaps the transform to FinalPos and FinalHeading and publishes
		/// that pose, zeroes the speeds and animator values, and plays any pending melee animation.
		/// OrdersAreComplete is set last; after that every per-frame method returns early.
		/// </summary>
		private void CompleteMove()
		{
			if (OrdersAreComplete)
			{
				ActorMovementSequence.logger.LogWarning("completeMove called but orders are complete!");
				return;
			}
			ActorMovementSequence.logger.Log(string.Concat(new object[]
			{
				"MovementSequence completeMove: Current Position pre-Snap:  x: ",
				MoverTransform.position.x,
				", y: ",
				MoverTransform.position.y,
				", z: ",
				MoverTransform.position.z,
				", Current Heading:  x: ",
				MoverTransform.forward.x,
				", y: ",
				MoverTransform.forward.y,
				", z: ",
				MoverTransform.forward.z,
				", Current Rotation: ",
				MoverTransform.rotation.eulerAngles.y
			}));
			ActorMovementSequence.logger.Log(string.Concat(new object[]
			{
				"MovementSequence completeMove will snap to: Final Position:  x: ",
				FinalPos.x,
				", y: ",
				FinalPos.y,
				", z: ",
				FinalPos.z,
				", Final Heading:  x: ",
				FinalHeading.x,
				", y: ",
				FinalHeading.y,
				", z: ",
				FinalHeading.z,
				", Final Rotation: ",
				Quaternion.LookRotation(FinalHeading).eulerAngles.y
			}));
			MoverTransform.position = FinalPos;
			MoverTransform.transform.rotation = Quaternion.LookRotation(FinalHeading, Vector3.up);
			if (isVehicle)
			{
				// A time step of 100 allows 18000 degrees of rotation, so the vehicle settles onto
				// the ground in this one call.
				AlignVehicleToGround(MoverTransform, 100f);
			}
			OwningActor.OnPositionUpdate(MoverTransform.position, MoverTransform.rotation, base.SequenceGUID, true, stickyMasks, false);
			ActorMovementSequence.logger.Log(string.Concat(new object[]
			{
				"MovementSequence completeMove Validation Check: Adjusted Position:  x: ",
				MoverTransform.position.x,
				", y: ",
				MoverTransform.position.y,
				", z: ",
				MoverTransform.position.z,
				", Adjusted Heading:  x: ",
				MoverTransform.forward.x,
				", y: ",
				MoverTransform.forward.y,
				", z: ",
				MoverTransform.forward.z,
				", Adjusted Rotation: ",
				MoverTransform.rotation.eulerAngles.y
			}));
			RadialVelocity = 0f;
			Velocity = Vector3.zero;
			if (!IgnoreEndSmoothing)
			{
				ForwardParam = 0f;
				IsMovingParam = false;
			}
			TurnParam = 0f;
			PlayMeleeAnim();
			OrdersAreComplete = true;
		}

		/// <summary>
		/// When the target is exactly one of the cached headings (the turn-in-place cases), the
		/// turn rate ramps up by the radial acceleration, is capped by the remaining angle and the
		/// maximum rate, and Forward rotates by that many radians per second. Any other target
		/// takes Forward from the spline tangent at t, reversed for backward moves.
		/// </summary>
		private void UpdateRadialVelocity(Vector3 delta)
		{
			if (delta == this.initialHeading || delta == FinalHeading)
			{
				float angle = Vector3.Angle(Forward, delta);
				if (angle > RadialVelocity)
				{
					RadialVelocity += Capabilities.MaxRadialAcceleration * deltaTime * Mathf.Deg2Rad;
					if (RadialVelocity > angle)
					{
						RadialVelocity = angle;
					}
				}
				else
				{
					RadialVelocity = angle * Mathf.Deg2Rad;
				}
				RadialVelocity = Mathf.Clamp(RadialVelocity, 0f, Capabilities.MaxRadialVelocity);
				Forward = Vector3.RotateTowards(Forward, delta, RadialVelocity * deltaTime, 0f);
				this.Forward.y = 0f;
				this.Forward.Normalize();
			}
			else
			{
				Quaternion orientationFast = this.spline.GetOrientationFast(t, false);
				this.Forward = orientationFast * Vector3.forward * ((!IsMovingBackward) ? 1f : -1f);
				this.Forward.y = 0f;
				this.Forward.Normalize();
			}
			UpdateAnimTurnSetting(delta);
		}

		private void MoveTowardWaypoint(Vector3 dest)
		{
			Vector3 delta = dest - MoverTransform.position;
			delta.Normalize();
			delta.y = 0f;
			MoveTowardDelta(delta);
		}

		/// <summary>
		/// Keeps the current speed but points it along Forward. If that change exceeds this frame's
		/// acceleration budget, speed is cut back toward the budget and the function returns.
		/// Otherwise speed grows along Forward, scaled by the squared alignment with delta: a dot
		/// product of 0.5 gives a quarter of the acceleration.
		/// </summary>
		private void MoveTowardDelta(Vector3 delta)
		{
			UpdateRadialVelocity(delta * ((!IsMovingBackward) ? 1f : (-1f)));
			Vector3 desiredVelocity = Forward * Velocity.magnitude * ((!IsMovingBackward) ? 1f : (-1f));
			Vector3 velocityChange = desiredVelocity - Velocity;
			float magnitude = velocityChange.magnitude;
			if (magnitude > MaxAccelAdjusted * deltaTime)
			{
				float clampRatio = MaxAccelAdjusted * deltaTime / magnitude;
				Velocity = Vector3.Lerp(desiredVelocity, desiredVelocity * clampRatio, Mathf.Clamp01(deltaTime));
				return;
			}
			float alignment = Vector3.Dot(Forward, delta.normalized);
			alignment *= alignment;
			Vector3 acceleration = Forward * MaxAccelAdjusted * alignment * ((!IsMovingBackward) ? 1f : (-1f));
			Velocity += acceleration * deltaTime;
		}

		/// <summary>
		/// Uses the same budget logic as MoveTowardDelta with the signs flipped, so the
		/// acceleration works against motion. The result is re-aimed along Forward and raised to
		/// minDecelVelocity: a speed of 4 becomes 6. A zero velocity stays zero, because its
		/// normalized form is zero.
		/// </summary>
		private void DecelerateTowardDelta(Vector3 delta)
		{
			Vector3 desiredVelocity = Forward * Velocity.magnitude * ((!IsMovingBackward) ? (-1f) : 1f);
			Vector3 velocityChange = desiredVelocity - Velocity;
			float magnitude = velocityChange.magnitude;
			if (magnitude > MaxAccelAdjusted * deltaTime)
			{
				float clampRatio = MaxAccelAdjusted * deltaTime / magnitude;
				Velocity = Vector3.Lerp(desiredVelocity, desiredVelocity * clampRatio, Mathf.Clamp01(deltaTime));
			}
			else
			{
				float alignment = Vector3.Dot(Forward, delta.normalized);
				alignment *= alignment;
				Vector3 acceleration = Forward * MaxAccelAdjusted * alignment * ((!IsMovingBackward) ? (-1f) : 1f);
				Velocity += acceleration * deltaTime;
			}
			Velocity = Forward * Velocity.magnitude;
			if (Velocity.sqrMagnitude < minDecelVelocity * minDecelVelocity)
			{
				Velocity = Velocity.normalized * minDecelVelocity;
			}
		}

		/// <summary>
		/// Vehicles turn at a capped rate and follow the ground slope; mechs face Forward at once.
		/// </summary>
		private void UpdateRotation()
		{
			if (OrdersAreComplete)
			{
				return;
			}
			if (isVehicle)
			{
				Quaternion targetRotation = Quaternion.LookRotation(Forward);
				MoverTransform.rotation = Quaternion.RotateTowards(MoverTransform.rotation, targetRotation, VehicleDeltaAnglePerSecond * deltaTime);
				AlignVehicleToGround(MoverTransform, deltaTime);
				return;
			}
			MoverTransform.LookAt(MoverTransform.position + Forward, Vector3.up);
		}
		
		/// <summary>
		/// Casts down from 20 units above the vehicle over 40 units against terrain, obstructions
		/// and combatants. It ignores hits on the vehicle's own transform and keeps the highest hit
		/// point. It then rotates the vehicle's up axis toward that surface normal, keeping its
		/// yaw, by at most 180 degrees per second of deltaTime. With no hit, the rotation is
		/// unchanged.
		/// </summary>
		public static void AlignVehicleToGround(UnityEngine.Transform vehicleTransform, float deltaTime)
		{
			if (ActorMovementSequence.ikLayerMask == 0)
			{
				ActorMovementSequence.ikLayerMask = LayerMask.GetMask(new string[]
				{
					"Terrain",
					"Obstruction",
					"Combatant"
				});
			}
			RaycastHit[] hits = Physics.RaycastAll(new Ray(vehicleTransform.position + Vector3.up * 20f, Vector3.down), 40f, ActorMovementSequence.ikLayerMask);
			RaycastHit? raycastHit = null;
			for (int i = 0; i < hits.Length; i++)
			{
				if (!(hits[i].transform == vehicleTransform))
				{
					if (raycastHit == null)
					{
						raycastHit = new RaycastHit?(hits[i]);
					}
					else if (raycastHit.Value.point.y < hits[i].point.y)
					{
						raycastHit = new RaycastHit?(hits[i]);
					}
				}
			}
			if (raycastHit != null)
			{
				Vector3 normal = raycastHit.Value.normal;
				Quaternion groundRotation = Quaternion.FromToRotation(vehicleTransform.up, normal) * Quaternion.Euler(0f, vehicleTransform.rotation.eulerAngles.y, 0f);
				vehicleTransform.rotation = Quaternion.RotateTowards(vehicleTransform.rotation, groundRotation, ActorMovementSequence.VehicleDeltaAnglePerSecond * deltaTime);
			}
		}

		/// <summary>
		/// Maps speed piecewise: 0 to walk becomes 0 to 0.5, walk to run becomes 0.5 to 1, and run
		/// and above becomes 1 upward. With walk 20, run 40 and sprint 60, a speed of 30 gives
		/// 0.75. Limping forces 0.5, and backward moves negate the value.
		/// </summary>
		private void UpdateAnimForwardSetting()
		{
			if (OrdersAreComplete)
			{
				return;
			}
			if (HasForwardParam)
			{
				float speedParam = Velocity.magnitude;
				if (speedParam < Capabilities.WalkVelocity)
				{
					speedParam = speedParam / Capabilities.WalkVelocity * 0.5f;
				}
				else if (speedParam < Capabilities.RunVelocity)
				{
					speedParam = (speedParam - Capabilities.WalkVelocity) / (Capabilities.RunVelocity - Capabilities.WalkVelocity) * 0.5f + 0.5f;
				}
				else
				{
					speedParam = (speedParam - Capabilities.RunVelocity) / (Capabilities.SprintVelocity - Capabilities.RunVelocity) * 0.5f + 1f;
				}
				if (this.isLimping)
				{
					speedParam = 0.5f;
				}
				if (IsMovingBackward)
				{
					speedParam *= -1f;
				}
				ForwardParam = speedParam;
				// IsMoving is only turned on here; only CompleteMove turns it off.
				if (!Mathf.Approximately(speedParam, 0f))
				{
					IsMovingParam = true;
				}
			}
		}

		/// <summary>
		/// Weights the z part of the direction by 1.5 before projecting it onto the actor's right
		/// axis. The result is clamped to the -1 to 1 range the parameter expects.
		/// </summary>
		private void UpdateAnimTurnSetting(Vector3 delta)
		{
			if (OrdersAreComplete)
			{
				return;
			}
			if (HasTurnParam)
			{
				delta.z *= 1.5f;
				TurnParam = Mathf.Clamp(Vector3.Dot(MoverTransform.right, delta), -1f, 1f);
			}
		}

		/// <summary>
		/// Makes the current pose the final pose, so CompleteMove's snap leaves the actor where it
		/// stopped.
		/// </summary>
		public void AbortMovementSequence()
		{
			ActorMovementSequence.logger.LogWarning("Aborting movement sequence!");
			MoveWasAborted = true;
			Vector3 forward = MoverTransform.forward;
			forward.y = 0;
			FinalHeading = forward;
			FinalPos = MoverTransform.position;
			CompleteMove();
		}

		public override bool ConsumesMovement => true;

		/// <summary>
		/// Sprinting uses up firing unless the actor may shoot after sprinting; otherwise firing is
		/// used up only by the ability flag or by a sensor shadow move.
		/// </summary>
		public override bool ConsumesFiring
		{
			get
			{
				if (this.isSprinting && !OwningActor.CanShootAfterSprinting)
				{
					return true;
				}
				return AbilityConsumesFiring || this.isSensorShadowing;
			}
		}

		/// <summary>
		/// Publishes a floatie when the actor has already fired and marks the local team's first
		/// move for the music. It records the round flags from moveType and publishes pathing,
		/// begin and visibility work. It also starts the animator, sets the leg damage parameter
		/// and queues a movement voice line for multi-waypoint moves.
		/// </summary>
		public override void OnAdded()
		{
			if (OwningActor.HasFiredThisRound)
			{
			    OwningActor.Combat.MessageCenter.PublishMessage(new FloatieMessage(OwningActor.GUID, OwningActor.GUID, "ACE PILOT", FloatieMessage.MessageNature.Buff));
			}
			base.OnAdded();
			if (!OwningActor.team.FirstMoveMade && OwningActor.team.GUID == Combat.LocalPlayerTeamGuid && AudioEventManager.musicCurrentMissionStatus == AudioSwitch_Mission_Status.ambient)
			{
				OwningActor.team.FirstMoveMade = true;
                AudioEventManager.PlayAudioEvent("audioeventdef_musictriggers_combat", "first_move", null, null);
				AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.ambient_hasmoved, AudioEventManager.musicCurrentPlayerState, false);
			}
			if (moveType == MoveType.Sprinting)
			{
				OwningActor.SprintedLastRound = true;
			}
			else if (moveType == MoveType.Walking)
			{
				owningActor.MovedLastRound = true;
			}
			else if (moveType == MoveType.SensorShadow)
			{
				OwningActor.SensorShadowedLastRound = true;
			}
			// The begin log follows the pathing system's move type, which may differ from this
			// sequence's moveType when waypoints were given directly.
			if (OwningActor.Pathing.MoveType == MoveType.Backward)
			{
				OwningActor.LogReverseBegin();
			}
			else if (OwningActor.Pathing.MoveType == MoveType.Sprinting)
			{
				OwningActor.LogSprintBegin();
			}
			else
			{
				OwningActor.LogMoveBegin();
			}
			// Must be set before ShowCamera, because CanSeeEntireMove reads MovingToPosition.
			OwningActor.MovingToPosition = new PositionAndRotation(FinalPos, Quaternion.LookRotation(FinalHeading), Combat.Constants);
			List<Rect> dirtyAreas = new List<Rect>();
			// Each dirty square is four radii wide, centred on the start and on the destination,
			// so pathing is recomputed around both.
			float halfSize = OwningActor.Radius * 2f;
			dirtyAreas.Add(Rect.MinMaxRect(OwningActor.CurrentPosition.x - halfSize, OwningActor.CurrentPosition.z - halfSize, OwningActor.CurrentPosition.x + halfSize, OwningActor.CurrentPosition.z + halfSize));
			dirtyAreas.Add(Rect.MinMaxRect(FinalPos.x - halfSize, FinalPos.z - halfSize, FinalPos.x + halfSize, FinalPos.z + halfSize));
			OwningActor.Combat.MessageCenter.PublishMessage(new RecomputePathingMessage(OwningActor.GUID, dirtyAreas));
			OwningActor.Combat.MessageCenter.PublishMessage(new ActorMoveBeginMessage(OwningActor.GUID, this));
			// These subscriptions are removed in CompleteOrders.
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnVisibilityAcquiredBlip, new ReceiveMessageCenterMessage(this.OnBlipAcquired));
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnPlayerVisChanged));
			ShowCamera();
			if (isVehicle)
			{
				OwningVehicle.GameRep.lastStateWasVisible = !OwningVehicle.GameRep.BlipDisplayed;
				if (OwningVehicle.GameRep.lastStateWasVisible)
				{
					OwningVehicle.GameRep.PlayMovementStartAudio();
				}
			}
			if (ThisAnimator != null)
			{
				ThisAnimator.speed = 1f;
			}
			IsMovingParam = true;
			BeginMovementParam = true;
			if (isMech)
			{
				if (OwningMech.GameRep != null)
				{
					OwningMech.GameRep.SetMeleeIdleState(false);
				}
				// A destroyed left leg gives -1 and a right leg gives 1; the left leg is checked
				// first.
				if (OwningMech.LeftLegDamageLevel == LocationDamageLevel.Destroyed)
				{
					DamageParam = -1f;
				}
				else if (OwningMech.RightLegDamageLevel == LocationDamageLevel.Destroyed)
				{
					DamageParam = 1f;
				}
			}
			if (this.Waypoints != null && this.Waypoints.Count > 1)
			{
				VOEvents voevent = VOEvents.MechMove_Move;
				if (this.isSprinting && Combat.TurnDirector.IsInterleaved)
				{
					voevent = VOEvents.MechMove_Sprint;
				}
				string pTarget = string.Format("MechMovementSequence_{0}_{1}", this.RootSequenceGUID, this.SequenceGUID);
				AudioEventManager.CreateVOQueue(pTarget, -1f, null, null);
				AudioEventManager.QueueVOEvent(pTarget, voevent, OwningActor);
				AudioEventManager.StartVOQueue(0.5f);
			}
		}

		/// <summary>
		/// For the local player's own move, it pans to a newly detected non-local contact when the
		/// setting allows. It records the time so Update can restore the camera after
		/// TimeToShowNewBlips. For other teams, a blip of this actor itself starts a movement
		/// camera.
		/// </summary>
		private void OnBlipAcquired(MessageCenterMessage message)
		{
			VisibilityBlipAcquiredMessage visibilityBlipAcquiredMessage = message as VisibilityBlipAcquiredMessage;
			if (OwningActor.team == Combat.LocalPlayerTeam)
			{
				AbstractActor abstractActor = Combat.FindActorByGUID(visibilityBlipAcquiredMessage.TargetUnitGUID);
				bool zoomToNewContacts = ActiveOrDefaultSettings.CloudSettings.zoomToNewContacts;
				if (abstractActor.team != Combat.LocalPlayerTeam && zoomToNewContacts && !CameraControl.Instance.IsPanToNewContactSuppressed)
				{
					CameraControl.Instance.ForceMovingToGroundPos(abstractActor.CurrentPosition, 0.95f);
					this.adjustedPlayerCamera = true;
					this.timeLastAdjustedPlayerCam = Time.time;
					return;
				}
			}
			else if (visibilityBlipAcquiredMessage.TargetUnitGUID == owningActor.GUID)
			{
				SetCamera(CameraControl.Instance.ShowMovementCam(OwningActor.CurrentPosition, FinalPos, this), MessageIndex);
			}
		}

		/// <summary>
		/// Returns the camera to where the moving actor is headed and clears the flag that Update
		/// and CompleteOrders check.
		/// </summary>
		private void RestorePlayerCamera()
		{
			CameraControl.Instance.SetMovingToGroundPos(owningActor.CurrentIntendedPosition, 0.95f);
			adjustedPlayerCamera = false;
		}

		/// <summary>
		/// True when either side belongs to, or is friendly with, the local player, or when the
		/// local player can detect the target's position.
		/// </summary>
		private bool MeleeIsVisible
		{
			get
			{
				if (owningActor.TeamId == Combat.LocalPlayerTeamGuid || meleeTarget.team.GUID == Combat.LocalPlayerTeamGuid)
				{
					return true;
				}
				if (Combat.HostilityMatrix.IsLocalPlayerFriendly(owningActor.TeamId) || Combat.HostilityMatrix.IsLocalPlayerFriendly(meleeTarget.team.GUID))
				{
					return true;
				}
				if (Combat.LocalPlayerTeam.CanDetectPosition(meleeTarget.CurrentPosition, owningActor))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Acts only when no camera sequence exists, the move is not melee, and turns are
		/// interleaved or the team has begun all its activations. Local moves roll against the
		/// follow settings. Friendly or fully visible moves roll for a cinematic on non-vehicles,
		/// or else use the movement camera. Any other move hands a null camera to SetCamera.
		/// </summary>
		private void ShowCamera()
		{
			if (cameraSequence == null && !IsMelee && (Combat.TurnDirector.IsInterleaved || OwningActor.team.AllAvailableUnitsHaveBegunActivation))
			{
				CameraSequence pCamSeq = null;
				bool isFollowCam = false;
				if (OwningActor.team.GUID == Combat.LocalPlayerTeam.GUID)
				{
					if (this.moveType == MoveType.Sprinting)
					{
						if (UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.sprintFollow)
						{
							pCamSeq = CameraControl.Instance.ShowGroundCamForSelfMovement(OwningActor);
							isFollowCam = true;
						}
					}
					else if (UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.moveFollow)
					{
						pCamSeq = CameraControl.Instance.ShowGroundCamForSelfMovement(OwningActor);
						isFollowCam = true;
					}
				}
				else if (OwningActor.team.IsFriendly(Combat.LocalPlayerTeam) || CanSeeEntireMove(owningActor))
				{
					if (OwningActor.UnitType != UnitType.Vehicle && UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.enemyCinematic)
					{
						pCamSeq = CameraControl.Instance.ShowGroundCamForMovement(OwningActor, FinalPos, false, this.moveType == MoveType.Sprinting, null);
						isFollowCam = true;
					}
					else
					{
						pCamSeq = CameraControl.Instance.ShowMovementCam(OwningActor.CurrentPosition, FinalPos, this);
					}
				}
				// Outside interleaved turns, the camera goes to the top sequence on the stack when
				// that is a MultiSequence.
				MultiSequence multiSequence = this;
				if (!Combat.TurnDirector.IsInterleaved)
				{
					MultiSequence topSequence = Combat.StackManager.TopSequence as MultiSequence;
					if (topSequence != null)
					{
						multiSequence = topSequence;
					}
				}
				multiSequence.SetCamera(pCamSeq, MessageIndex);
				if (isFollowCam)
				{
					float pTimeout = Combat.Constants.CameraConstants.FollowCamTime;
					multiSequence.SetCameraTimeout(pTimeout);
				}
			}
		}

		/// <summary>
		/// Needs full line of sight now and a visible destination pose from MovingToPosition.
		/// </summary>
		private bool CanSeeEntireMove(AbstractActor actor)
		{
			return Combat.LocalPlayerTeam.VisibilityToTarget(actor) == VisibilityLevel.LOSFull && actor.MovingToPosition != null && Combat.LocalPlayerTeam.CanSeeTargetAtPosition(actor.MovingToPosition.Position, actor.MovingToPosition.Rotation, actor);
		}

		/// <summary>
		/// Ignores melee moves and messages about other objects. When this actor becomes visible
		/// mid-move under the listed conditions, it may switch to a cinematic ground camera with
		/// the follow timeout.
		/// </summary>
		private void OnPlayerVisChanged(MessageCenterMessage message)
		{
			if (IsMelee)
			{
				return;
			}
			PlayerVisibilityChangedMessage playerVisibilityChangedMessage = message as PlayerVisibilityChangedMessage;
			if (playerVisibilityChangedMessage != null && playerVisibilityChangedMessage.HasAffectedObject)
			{
				if (playerVisibilityChangedMessage.affectedObjectGuid != owningActor.GUID)
				{
					return;
				}
				if (owningActor.UnitType != UnitType.Vehicle && Combat.LocalPlayerTeam.VisibilityToTarget(owningActor) == VisibilityLevel.LOSFull && owningActor.team.IsActive && Combat.TurnDirector.IsInterleaved && CanSeeEntireMove(owningActor) && UnityEngine.Random.Range(0f, 1f) < BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.enemyCinematic)
				{
					CameraSequence pCamSeq = CameraControl.Instance.ShowGroundCamForMovement(owningActor, FinalPos, false, this.moveType == MoveType.Sprinting, null);
					MultiSequence multiSequence = this;
					if (!Combat.TurnDirector.IsInterleaved)
					{
						MultiSequence topSequence = Combat.StackManager.TopSequence as MultiSequence;
						if (topSequence != null)
						{
							multiSequence = topSequence;
						}
					}
					multiSequence.SetCamera(pCamSeq, MessageIndex);
					float pTimeout = Combat.Constants.CameraConstants.FollowCamTime;
					multiSequence.SetCameraTimeout(pTimeout);
					return;
				}
			}
		}

		/// <summary>
		/// Stops or fades the throttle audio and reports the finished move to the actor, as a
		/// sprint or as a move. It unsubscribes from the visibility messages and clears the spline
		/// before returning it to the pool, so the spline must not be touched afterward. The player
		/// camera is restored only when no local actor is still moving.
		/// </summary>
		public override void CompleteOrders()
		{
			if (OwningActor.GameRep != null)
			{
                if (isVehicle)
				{
					OwningVehicle.GameRep.PlayMovementStopAudio();
				}
				if (OwningActor.team.IsFriendly(OwningActor.Combat.LocalPlayerTeam) || OwningActor.Combat.LocalPlayerTeam.VisibilityToTarget(OwningActor) == VisibilityLevel.LOSFull)
				{
					PilotableActorRepresentation pilotableActorRepresentation = OwningActor.GameRep as PilotableActorRepresentation;
					if (pilotableActorRepresentation != null)
					{
						pilotableActorRepresentation.FadeThrottleAudio(throttleAudioValue, 0f, 2f);
					}
				}
				else
				{
					WwiseManager.SetRTPC(AudioRTPCList.bt_vehicle_speed, 0f, OwningActor.GameRep.audioObject);
				}
			}
			if (isSprinting)
			{
				OwningActor.OnSprintComplete(Waypoints, FinalPos, Quaternion.LookRotation(FinalHeading), base.SequenceGUID, stickyMasks);
			}
			else
			{
				OwningActor.OnMoveComplete(Waypoints, FinalPos, Quaternion.LookRotation(FinalHeading), base.SequenceGUID, stickyMasks, IsMelee);
			}
			if (ThisAnimator != null)
			{
				ThisAnimator.speed = 1f;
			}
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnVisibilityAcquiredBlip, new ReceiveMessageCenterMessage(OnBlipAcquired));
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(OnPlayerVisChanged));
			spline.Clear();
			availableSplines.PoolComponent(spline);
			if (adjustedPlayerCamera && !Combat.LocalPlayerTeam.AreAnyActorsMoving)
			{
				RestorePlayerCamera();
			}
			adjustedPlayerCamera = false;
		}

		/// <summary>
		/// Pauses the animator while suspended, except during melee, so that animation keeps
		/// playing.
		/// </summary>
		public override void OnSuspend()
		{
			base.OnSuspend();
			if (ThisAnimator != null && !IsMelee)
			{
				ThisAnimator.speed = 0f;
			}
		}

		public override void OnResume()
		{
			base.OnResume();
			if (ThisAnimator != null)
			{
				ThisAnimator.speed = 1f;
			}
		}

		public override void OnUpdate()
		{
			Update();
			base.OnUpdate();
		}

		/// <summary>
		/// For auto-brace actors that have not fired and whose move did not use up firing, it
		/// queues the actor's done-with-actor sequence.
		/// </summary>
		public override void OnComplete()
		{
			base.OnComplete();
			if (ThisAnimator != null)
			{
				ThisAnimator.speed = 1f;
			}
			if (owningActor.AutoBrace)
			{
				if (!owningActor.HasFiredThisRound && !ConsumesFiring)
				{
					IStackSequence pSequence = owningActor.DoneWithActor();
					Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(pSequence));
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
		/// Only the base state is written; waypoints, spline progress and velocity are not part of
		/// the saved stream.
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
