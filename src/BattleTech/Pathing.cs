/*
 * Keeps a unit's movement-range grids for walking, sprinting and backing up, and turns a
 * destination, facing target or melee target into a path through the grid for the current move
 * type. ResetPathGrid seeds all three grids from a start position and facing. UpdateBuild then
 * grows them a few nodes at a time, with the grid budget shared out by PathingManager. Update and
 * UpdateAIPath pick between a free path, a locked path and a melee path. The free pass sets
 * costLeft, ResultDestination and lockedAngle, and the locked pass reads them back to adjust only
 * the final facing. Melee selection picks a reachable hex next to the target and builds the path
 * backwards from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleTech.Rendering;
using ZENVORIA.Collections;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class Pathing
    {
        #region private members

        /// <summary>
        /// Set once in the constructor from the actor; used to read combat constants, the hex grid
        /// and the actor list.
        /// </summary>
        private CombatGameState Combat { get; set; }
        /// <summary>
        /// Assigned in ResetPathGrid, not in the constructor, so it stays null until the first
        /// reset. Melee queries and rotate-in-place read it.
        /// </summary>
        public AbstractActor OwningActor { get; private set; }
        /// <summary>
        /// Copied from the actor in ResetPathGrid. ResetPathGridIfTouching passes it on to grid
        /// resets.
        /// </summary>
        private PathingCapabilitiesDef PathingCaps { get; set; }
        private MovementCapabilitiesDef MovementCaps { get; set; }

        #endregion
        #region grids
        /// <summary>
        /// One grid per move type, each built with its own distance budget. Sensor-shadow and melee
        /// moves read this walking grid.
        /// </summary>
        private PathNodeGrid WalkingGrid { get; set; }
        private PathNodeGrid SprintingGrid { get; set; }
        private PathNodeGrid BackwardGrid { get; set; }
        private PathNodeGrid MeleeGrid { get { return WalkingGrid; } }

        public bool HasPath
        {
            get { return CurrentPath != null && CurrentPath.Count > 0; }
        }
        /// <summary>
        /// When true, UpdateCurrentPath keeps ResultDestination and only lets the look target
        /// change the final facing. Every grid reset or melee target change clears it.
        /// </summary>
        public bool IsLockedToDest { get; private set; }
        public bool isBackward
        {
            get
            {
                // A path counts as backward when the direction from the last node to the
                // destination differs from that node's 8-way facing by three or more steps, that
                // is 135 degrees or more.
                return CurrentPath != null && CurrentPath.Count > 0 && 
                    PathingUtil.IsBackward(CurrentPath[CurrentPath.Count-1], ResultDestination);
            }
        }


        /// <summary>
        /// The nodes of the chosen route. The last entry is the end node that UpdateAIPath returns.
        /// </summary>
        public List<PathNode> CurrentPath = new List<PathNode>();

        public Vector3 ResultDestination = Vector3.zero;
        /// <summary>
        /// The facing found by the free pass. The locked pass takes it as the angle to turn from.
        /// </summary>
        public float lockedAngle = 0;
        public float ResultAngle = 0;
        private MoveType moveType = MoveType.Walking;
        /// <summary>
        /// Movement cost left at the end of the free path. Only UpdateFreePath and UpdateMeleePath
        /// write it, and the locked pass reads it to size the allowed turn.
        /// </summary>
        private float costLeft;
        #endregion

        #region shared public helpers
        public Vector3 ResultAngleAsVector
        {
            // Turns the facing in degrees, 0 along +Z, into a unit direction by rotating forward
            // about the vertical axis.
            get { return Quaternion.Euler(0, ResultAngle, 0) * Vector3.forward; }
        }
        public MoveType MoveType
        {
            get { return moveType; }
            set { moveType = value; }
        }
        public PathNodeGrid CurrentGrid
        {
            get { return getGrid(moveType); }
        }
        /// <summary>
        /// The grid's distance budget, which already includes any stand-up reduction from
        /// ResetPathGrid.
        /// </summary>
        public float MaxCost
        {
            get
            {
                return CurrentGrid.MaxDistance;
            }
        }

        public float CostLeft
        {
            get { return costLeft; }
        }

        public float AngleAvailable
        {
            get
            {
                return GetAngleAvailable(CostLeft);
            }
        }

        /// <summary>
        /// The allowed turn grows from a minimum (22.5 when sprinting, 45 otherwise) up to 180 as
        /// spare cost rises, and reaches full turning at half the budget. Example: MaxCost 200 and
        /// costLeft 50 give 50/200*2 = 0.5, so Lerp(45, 180, 0.5) = 112.5 degrees. Any costLeft of
        /// 100 or more gives 180.
        /// </summary>
        public float GetAngleAvailable(float costLeft)
        {
            float percentPrecentage = costLeft/MaxCost*2;
            percentPrecentage = Mathf.Min(percentPrecentage, 1); //cap angle turning once nodes hit 50%
            
            return Mathf.Lerp(moveType == MoveType.Sprinting ? 22.5f : 45f, 180, percentPrecentage);
        }


        public bool ArePathGridsComplete
        {
            // True only when none of the three grids has open nodes waiting to be expanded.
            get { return WalkingGrid.OpenCount + SprintingGrid.OpenCount + BackwardGrid.OpenCount == 0; }
        }
        #endregion

        #region init

        public Pathing(AbstractActor actor)
        {
            Combat = actor.Combat;

            WalkingGrid = new PathNodeGrid(actor);
            SprintingGrid = new PathNodeGrid(actor);
            BackwardGrid = new PathNodeGrid(actor);
        }


        public void ClearAllPathNodes()
        {
            WalkingGrid.ClearAllPathNodes();
            SprintingGrid.ClearAllPathNodes();
            BackwardGrid.ClearAllPathNodes();
        }

        /// <summary>
        /// Sensor-shadow and melee moves share the walking grid. An unknown value logs an error and
        /// falls back to walking, so the caller always gets a grid.
        /// </summary>
        public PathNodeGrid getGrid(MoveType moveType)
        {
            switch (moveType)
            {
                case MoveType.Sprinting:    return SprintingGrid;
                case MoveType.Backward:     return BackwardGrid;
                case MoveType.Walking:      return WalkingGrid;
                case MoveType.SensorShadow: return WalkingGrid;
                case MoveType.Melee:        return MeleeGrid;
                default:
                    CombatGameState.gameInfoLogger.LogError("incorrect MoveType for getGrid: " + moveType + ", falling back to walking");
                    return WalkingGrid;
            }
        }

        #endregion

        #region Path construction

        /// <summary>
        /// Call this before any path query. It binds the actor, reads its capability defs and
        /// restarts all three grids from origin and beginAngle.
        /// </summary>
        public void ResetPathGrid(Vector3 origin, float beginAngle, AbstractActor actor, bool justStoodUp)
        {
            OwningActor = actor;

            PathingCaps = actor.PathingCaps;
            MovementCaps = actor.MovementCaps;

            // Right after standing up, each range shrinks by (0.75 - piloting / divisor). Example:
            // piloting 5 and a divisor of 20 give 0.75 - 0.25 = 0.5, so a 200 walk distance
            // becomes 100. With justStoodUp false the factor is 1.
            float MaxWalkDistance = actor.MaxWalkDistance * (1f - (justStoodUp ? (0.75f - OwningActor.SkillPiloting / Combat.Constants.PilotingConstants.PilotingDivisor) : 0f)); //max hit last turn - modified by skill
            float MaxSprintDistance = actor.MaxSprintDistance * (1f - (justStoodUp ? (0.75f - OwningActor.SkillPiloting / Combat.Constants.PilotingConstants.PilotingDivisor) : 0f)); //max hit last turn - modified by skill
            float MaxBackwardDistance = actor.MaxBackwardDistance * (1f - (justStoodUp ? (0.75f - OwningActor.SkillPiloting / Combat.Constants.PilotingConstants.PilotingDivisor) : 0f)); //max hit last turn - modified by skill
            WalkingGrid.ResetPathGrid(origin, beginAngle, PathingCaps, MaxWalkDistance, MoveType.Walking);
            SprintingGrid.ResetPathGrid(origin, beginAngle, PathingCaps, MaxSprintDistance, MoveType.Sprinting);
            BackwardGrid.ResetPathGrid(origin, beginAngle, PathingCaps, MaxBackwardDistance, MoveType.Backward);
            IsLockedToDest = false;
        }
        /// <summary>
        /// Rebuilds only the grids that overlap any of the given rectangles, each from the new
        /// origin with the actor's own max distances. If any grid was rebuilt, the lock is cleared
        /// and this pathing is queued with PathingManager so the grids grow again.
        /// </summary>
        public void ResetPathGridIfTouching(List<Rect> Rectangles, Vector3 origin, float beginAngle, AbstractActor actor)
        {
            bool walkTouches = false;
            bool sprintTouches = false;
            bool backwardTouches = false;

            for (int i = 0; i < Rectangles.Count; i++)
            {
                Rect rect = Rectangles[i];

                if (WalkingGrid.TouchesRectangle(rect)) { walkTouches = true; }
                if (SprintingGrid.TouchesRectangle(rect)) { sprintTouches = true; }
                if (BackwardGrid.TouchesRectangle(rect)) { backwardTouches = true; }
            }

            if (walkTouches) { WalkingGrid.ResetPathGrid(origin, beginAngle, PathingCaps, actor.MaxWalkDistance, MoveType.Walking); }
            if (sprintTouches) { SprintingGrid.ResetPathGrid(origin, beginAngle, PathingCaps, actor.MaxSprintDistance, MoveType.Sprinting); }
            if (backwardTouches) { BackwardGrid.ResetPathGrid(origin, beginAngle, PathingCaps, actor.MaxBackwardDistance, MoveType.Backward); }

            if (walkTouches || sprintTouches || backwardTouches)
            {
                IsLockedToDest = false;

                actor.Combat.PathingManager.AddPathing(this);
            }
        }

        /// <summary>
        /// Shares one node budget across the grids in order: walking first, then sprinting, then
        /// backward, each taking what is left. Example: with a budget of 100, walking uses 60,
        /// sprinting gets 40 and uses 30, and backward gets 10. PathingManager treats a total below
        /// the budget as a sign that all grids are finished.
        /// </summary>
        public int UpdateBuild(int numBuiltThisFrame = 100)
        {
            int numEvaluated = WalkingGrid.UpdateBuild(numBuiltThisFrame);

            int remainingFrame = numBuiltThisFrame - numEvaluated;
            if (remainingFrame > 0)
            {
                numEvaluated += SprintingGrid.UpdateBuild(remainingFrame);

                remainingFrame = numBuiltThisFrame - numEvaluated;
                if (remainingFrame > 0)
                {
                    numEvaluated += BackwardGrid.UpdateBuild(remainingFrame);
                }
            }

            return numEvaluated;
        }

        #endregion
        #region Debug Drawing

        public void DebugDrawNetwork()
        {
            CurrentGrid.DebugDrawNetwork();
        }
        #endregion
        #region melee

        /// <summary>
        /// Needs full line of sight or a blip ghost, and at least one hex next to the target that
        /// passes the GetMeleeDestsForTarget checks.
        /// </summary>
        public bool CanMeleeMoveTo(AbstractActor target)
        {
            // Blip ghosts are allowed even though they rank below LOSFull.
            VisibilityLevel type = OwningActor.VisibilityToTargetUnit(target);

            // only allow melee on things we can actually see
            if (type < VisibilityLevel.LOSFull && type != VisibilityLevel.BlipGhost)
            {
                return false;
            }

            return GetMeleeDestsForTarget(target).Count > 0;
        }

        /// <summary>
        /// Takes the hex points next to the target and keeps those with a reachable node in the
        /// melee grid. It drops any with too large a height gap to the target or with a blocker
        /// between the node and the target. Then it sorts by path cost or by straight distance from
        /// the unit, as a combat constant chooses, and trims the list. A target it cannot see gives
        /// an empty list.
        /// </summary>
        public List<PathNode> GetMeleeDestsForTarget(AbstractActor target)
        {
            VisibilityLevel type = OwningActor.VisibilityToTargetUnit(target);

            // only allow melee on things we can actually see
            if (type < VisibilityLevel.LOSFull && type != VisibilityLevel.BlipGhost)
            {
                return new List<PathNode>();
            }

            var adjacentPoints = Combat.HexGrid.GetAdjacentPointsOnGrid(target.CurrentPosition);
            var results = GetPathNodesForPoints(adjacentPoints, MeleeGrid);

            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                if (Mathf.Abs(results[i].Position.y - target.CurrentPosition.y) > Combat.Constants.MoveConstants.MaxMeleeVerticalOffset || //if it's too big of a verticle jump...
                    WalkingGrid.FindBlockerReciprocal(results[i].Position, target.CurrentPosition)) //or something's in the way
                {
                    results.RemoveAt(i);
                    continue;
                }
            }

            if (results.Count > 1)
            {
                if (Combat.Constants.MoveConstants.SortMeleeHexesByPathingCost)
                {
                    results.Sort(delegate(PathNode a, PathNode b)
                    {
                        return a.CostToThisNode.CompareTo(b.CostToThisNode);
                    });
                }
                else
                {
                    results.Sort(delegate(PathNode a, PathNode b)
                    {
                        return Vector3.Distance(a.Position, OwningActor.CurrentPosition).CompareTo(Vector3.Distance(b.Position, OwningActor.CurrentPosition));
                    });
                }

                // Trims to the configured number of choices. If the best option is within 10
                // horizontal units of the unit, it keeps only that one. Trimming happens only when
                // there is more than one result.
                int temp = Combat.Constants.MoveConstants.NumMeleeDestinationChoices;

                Vector3 diff = OwningActor.CurrentPosition - results[0].Position;
                diff.y = 0;
                if (diff.magnitude < 10f)
                {
                    temp = 1;
                }

                while (results.Count > temp)
                {
                    results.RemoveAt(results.Count - 1);
                }
            }

            return results;
        }


        /// <summary>
        /// Points with no valid node within the grid's max distance are skipped, so the result can
        /// be shorter than the input or empty.
        /// </summary>
        public static List<PathNode> GetPathNodesForPoints(List<Vector3> points, PathNodeGrid grid)
        {
            List<PathNode> results = new List<PathNode>();
            for (int i = 0; i < points.Count; i++)
            {
                PathNode node = grid.GetValidPathNodeAt(points[i], grid.MaxDistance);
                if (node != null)
                {
                    results.Add(node);
                }
            }
            return results;
        }


        public Vector3 CurrentDestination { get; set; }
        public AbstractActor CurrentMeleeTarget { get; private set; }
        public Vector3 CurrentMeleeDestSelection { get; private set; }
        public bool HasMeleeDestSelection { get; private set; }
        public ICombatant CurrentFacingTarget { get; set; }

        /// <summary>
        /// With a melee target set, the mouse position is ignored and the path is rebuilt to the
        /// melee hex. Otherwise the mouse becomes the destination.
        /// </summary>
        public void Update(Vector3 mousePos, bool calledFromUI = false)
        {
            if (CurrentMeleeTarget != null)
            {
                UpdateMeleePath(calledFromUI);
            }
            else
            {
                CurrentDestination = mousePos;
                UpdateCurrentPath(calledFromUI);
            }
        }

        /// <summary>
        /// When locked, the destination stays at ResultDestination and only the facing follows the
        /// cursor. From the UI, a cursor inside the dead zone scales the facing influence. Example:
        /// min 5, max 15 and cursor distance 10 give (10-5)/(15-5) = 0.5. Below min the influence
        /// is 0, and at max or beyond it is 1. When free, a set facing target replaces the cursor
        /// as the look target, but only for UI calls.
        /// </summary>
        public void UpdateCurrentPath(bool calledFromUI)
        {
            Vector3 lookTarget = CurrentDestination;
            if (IsLockedToDest)
            {
                float lookTargetInfluence = 1;
                if (calledFromUI)
                {
                    float distance = Vector3.Distance(ResultDestination, CurrentDestination);
                    if (distance < Combat.Constants.CombatUIConstants.PathingDeadZoneMaxDist)
                    {
                        if (distance < Combat.Constants.CombatUIConstants.PathingDeadZoneMinDist)
                        {
                            lookTargetInfluence = 0;
                        }
                        else
                        {
                            lookTargetInfluence = (distance - Combat.Constants.CombatUIConstants.PathingDeadZoneMinDist) / (Combat.Constants.CombatUIConstants.PathingDeadZoneMaxDist - Combat.Constants.CombatUIConstants.PathingDeadZoneMinDist);
                        }
                    }
                }
                UpdateLockedPath(ResultDestination, lookTarget, calledFromUI, lookTargetInfluence);
            }
            else
            {
                bool overrideLookAngle = false;
                if (calledFromUI)
                {
                    if (CurrentFacingTarget != null)
                    {
                        lookTarget = CurrentFacingTarget.CurrentPosition;
                        overrideLookAngle = true;
                    }
                }
                UpdateFreePath(CurrentDestination, lookTarget, calledFromUI, overrideLookAngle);
            }
        }


        /// <summary>
        /// AI path update
        /// </summary>
        public PathNode UpdateAIPath(Vector3 destination, Vector3 lookTarget, MoveType moveType)
        {
            // The move type must be set first because CurrentGrid and MaxCost depend on it.
            this.MoveType = moveType;

            if (CurrentMeleeTarget != null)
            {
                UpdateMeleePath(false);
            }
            else
            {
                // The free pass finds the reachable end and its cost. The locked pass then re-runs
                // from that end so the final facing turns toward lookTarget within the cost left.
                UpdateFreePath(destination, lookTarget, false, false);
                UpdateLockedPath(ResultDestination, lookTarget, false);
            }

            if (CurrentPath != null && CurrentPath.Count > 0)
            {
                return CurrentPath[CurrentPath.Count - 1];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// With no melee spot for the target, the path is cleared.
        /// BuildPathFromEnd overwrites the destination and angle that GetMeleeDestination set.
        /// </summary>
        public void UpdateMeleePath(bool calledFromUI)
        {
            List<AbstractActor> allActors = Combat.AllActors;
            allActors.Remove(OwningActor);
            allActors.Remove(CurrentMeleeTarget);

            PathNode lastNode;
            // On success, lastNode is the chosen hex next to the target and the path is built
            // backwards from it.
            if (!GetMeleeDestination(CurrentMeleeTarget, allActors, out lastNode, out ResultDestination, out ResultAngle))
            {
                CurrentPath = new List<PathNode>();
                return;
            }

            // Uses the current grid's MaxCost with the target's position as the look target, and
            // also refreshes costLeft.
            CurrentPath = CurrentGrid.BuildPathFromEnd(lastNode, MaxCost, lastNode.Position, CurrentMeleeTarget.CurrentPosition, CurrentMeleeTarget, out costLeft, out ResultDestination, out ResultAngle);
        }

        /// <summary>
        /// Feeds lockedAngle and costLeft from the last free pass back into the grid and updates
        /// only ResultAngle. The end point and angle from the call go to locals, so
        /// ResultDestination and costLeft keep their free-pass values.
        /// </summary>
        public void UpdateLockedPath(Vector3 destination, Vector3 lookTarget, bool calledFromUI, float lookTargetInfluence = 1f)
        {
            Vector3 end;
            float ang;
            CurrentPath = CurrentGrid.GetPathTo(destination, lookTarget, MaxCost, CurrentMeleeTarget, out ang, out end, out ResultAngle, true, lockedAngle, costLeft, lookTargetInfluence, calledFromUI, false);
        }

        /// <summary>
        /// Sets costLeft, ResultDestination and lockedAngle in one call. ResultAngle is copied from
        /// lockedAngle so a free path with no locked pass still has a facing.
        /// </summary>
        public void UpdateFreePath(Vector3 destination, Vector3 lookTarget, bool calledFromUI, bool overrideAngle)
        {
            CurrentPath = CurrentGrid.GetPathTo(destination, lookTarget, MaxCost, CurrentMeleeTarget, out costLeft, out ResultDestination, out lockedAngle, false, 0, 0, 0, calledFromUI, overrideAngle);

            ResultAngle = lockedAngle;
        }

        public void LockPosition()
        {
            IsLockedToDest = true;
        }

        public void UnlockPosition()
        {
            IsLockedToDest = false;
        }

        /// <summary>
        /// The order matters. The melee target is cleared and the lock released so
        /// UpdateCurrentPath takes the free branch. The destination becomes the unit's own
        /// position, and only then is the result locked.
        /// </summary>
        public void LockToRotateInPlace(bool calledFromUI)
        {
            CurrentMeleeTarget = null;

            UnlockPosition();
            moveType = MoveType.Walking;
            CurrentDestination = OwningActor.CurrentPosition;
            UpdateCurrentPath(calledFromUI);
            LockPosition();
        }
        public bool IsRotateInPlaceMove
        {
            get
            {
                // A non-backward move whose end lies within the rotate-in-place threshold of the
                // grid's start counts as turning in place.
                return MoveType != MoveType.Backward && (Vector3.Distance(ResultDestination, CurrentGrid.WorldPosOrigin) < Combat.Constants.MoveConstants.RotateInPlaceThreshold);
            }
        }
        /// <summary>
        /// With a player-picked spot, the option nearest that spot wins. Otherwise the first entry
        /// in GetMeleeDestsForTarget's order wins. The angle faces from the chosen hex to the
        /// target. With no options, the outputs are null, zero and 0, and the result is false.
        /// </summary>
        public bool GetMeleeDestination(AbstractActor target, List<AbstractActor> allActors, out PathNode endNode, out
    Vector3 resultDestination, out float resultAngle)
        {
            List<PathNode> options = GetMeleeDestsForTarget(target);

            if (options.Count > 0)
            {
                if (HasMeleeDestSelection)
                {
                    options.Sort(delegate(PathNode a, PathNode b)
                    {
                        return Vector3.Distance(a.Position, CurrentMeleeDestSelection).CompareTo(Vector3.Distance(b.Position, CurrentMeleeDestSelection));
                    });
                }
                endNode = options[0];
                resultDestination = endNode.Position;
                resultAngle = PathingUtil.GetAngle((target.CurrentPosition - endNode.Position));

                return true;
            }
            else
            {
                endNode = null;
                resultDestination = Vector3.zero;
                resultAngle = 0;
                return false;
            }
        }


        /// <summary>
        /// Switches to melee, forgets any earlier hex pick, and builds a path to the best melee hex
        /// with a cost cap of the unit's melee engage range, not the grid budget. The position is
        /// locked at the end even when no hex was found.
        /// </summary>
        public void SetMeleeTarget(AbstractActor target)
        {
            UnlockPosition();

            moveType = MoveType.Melee;
            CurrentMeleeTarget = target;
            CurrentDestination = target != null ? target.CurrentPosition : CurrentDestination;
            HasMeleeDestSelection = false;

            if (target != null)
            {
                List<AbstractActor> allActors = Combat.AllActors;
                allActors.Remove(OwningActor);
                allActors.Remove(target);

                PathNode lastNode;
                if (GetMeleeDestination(target, allActors, out lastNode, out ResultDestination, out ResultAngle))
                {
                    float dummyCost;
                    CurrentPath = MeleeGrid.BuildPathFromEnd(lastNode, OwningActor.MaxMeleeEngageRangeDistance, ResultDestination, target.CurrentPosition, target, out dummyCost, out ResultDestination, out ResultAngle);
                }
                else
                {
                    CombatGameState.gameInfoLogger.LogError("Attempted to set a melee target that we could not path to!");
                }
            }
            else
            {
                CombatGameState.gameInfoLogger.LogError("ATTEMPTING TO MELEE A BUILDING - this is gonna get weird");
            }

            this.LockPosition();
        }

        /// <summary>
        /// Only records the pick. The next GetMeleeDestination call uses it to choose the nearest
        /// hex. Ignored when there is no melee target.
        /// </summary>
        public void SelectMeleeDest(Vector3 worldPos)
        {
            if (CurrentMeleeTarget != null)
            {
                HasMeleeDestSelection = true;
                CurrentMeleeDestSelection = worldPos;
            }
        }

        /// <summary>
        /// Goes back to walking and unlocks only if a target was set, so calling it twice changes
        /// nothing.
        /// </summary>
        public void ClearMeleeTarget()
        {
            if (CurrentMeleeTarget != null)
            {
                CurrentMeleeTarget = null;
                HasMeleeDestSelection = false;
                moveType = MoveType.Walking;
                UnlockPosition();
            }
        }
        #endregion

        #region public helpers

        public void SetSprinting()
        {
            this.MoveType = MoveType.Sprinting;
        }

        public void SetBackward()
        {
            this.MoveType = MoveType.Backward;
        }

        public void SetWalking()
        {
            this.MoveType = MoveType.Walking;
        }

        public void SetMelee()
        {
            this.MoveType = MoveType.Melee;
        }

        public void SetShadowing()
        {
            this.MoveType = MoveType.SensorShadow;
        }
        #endregion
    }
}
