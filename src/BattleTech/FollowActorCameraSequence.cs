/*
 * Keeps the combat camera trailing a moving actor. Each Update smooth-damps the position toward a
 * point set a fixed distance from the actor's target position, holds that point above the terrain,
 * and smooth-damps the rotation toward a look at the actor. That look is bent toward a nearby
 * living enemy, or failing that an ally, that passes a line-of-fire check. The sequence starts
 * already in the Moving state at the given pose and switches itself to Finished once the actor has
 * stayed still for longer than FollowCamDelayTime.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// Moves camera to goal over time, checks for LOS and POIs and interrupts

namespace BattleTech {
  public class FollowActorCameraSequence : CameraSequence {
    private AbstractActor followTarget;
    private float minHeightFromGround;
    private float idealHeightFromActor;
    private float minDistFromActor;
    /// <summary>
    /// Used as the smoothTime of every SmoothDamp and SmoothDampAngle call, so larger values make
    /// the camera lag further behind.
    /// </summary>
    private float timeLeftFactor;

    /// <summary>
    /// Midpoint of the min and max distances. It also caps the height: the goal is never placed
    /// higher than 1.5 times this above the target.
    /// </summary>
    private float idealDistFromActor;
    /// <summary>
    /// Seconds the actor has counted as still. It is reset to zero on any frame where the actor is
    /// still moving.
    /// </summary>
    private float timeSinceActorStoppedMoving;

    public override bool AutoCompleteWhenPaused { get { return true; } }

    public FollowActorCameraSequence(AbstractActor followTarget, PositionAndRotation initialCamPos, float minHeightFromGround, float idealHeightFromActor, float minDistFromActor, float maxDistFromActor, float timeLeftFactor)
      : base(null, followTarget.Combat, new List<PositionAndRotation>(new PositionAndRotation[] { initialCamPos }), 0f, CameraMovementType.SnapToStart, false, false, null, null) {
      this.followTarget = followTarget;
      this.minHeightFromGround = minHeightFromGround;
      this.idealHeightFromActor = idealHeightFromActor;
      this.minDistFromActor = minDistFromActor;
      this.timeLeftFactor = timeLeftFactor;

      // Example: a min of 10 and a max of 30 give an ideal distance of 20. The max is read only
      // here.
      this.idealDistFromActor = (minDistFromActor + maxDistFromActor) * 0.5f;

      this.Position = initialCamPos.Position;
      this.Rotation = initialCamPos.Rotation;
      FOV = Combat.Constants.CameraConstants.DefaultFOV;
      // Set directly to Moving with a total time of 0, so every frame runs this class's own follow
      // logic.
      state = CameraSequence.CamSequenceState.Moving;
    }

    private void CheckForFinished() {
      // Once the delay has been passed, this test fails and the counter stops growing, so the
      // state stays Finished.
      if (timeSinceActorStoppedMoving < Combat.Constants.CameraConstants.FollowCamDelayTime) {
        // The actor counts as still when it has no MovingToPosition, or when it is within 0.1
        // units of that position.
        if (followTarget.MovingToPosition == null || Vector3.Distance(followTarget.CurrentPosition, followTarget.MovingToPosition.Position) < 0.1f) { // needed for mech fall distance, would otherwise not be 'moving'
          timeSinceActorStoppedMoving += Time.deltaTime;
        } else {
          timeSinceActorStoppedMoving = 0f;
        }

        if (timeSinceActorStoppedMoving > Combat.Constants.CameraConstants.FollowCamDelayTime) {
          state = CameraSequence.CamSequenceState.Finished;
        }
      }
    }

    protected override void Update() {
      CheckForFinished();

      Vector3 toTarget = followTarget.TargetPosition - Position;
      Vector3 goalCamPos;
      // Inside the min distance the goal keeps the current horizontal position and only the height
      // is adjusted. Otherwise the goal sits on the camera-to-target line, idealDist short of the
      // target. Example: a camera 50 units away with an ideal distance of 20 gets a goal 30 units
      // closer.
      if (toTarget.magnitude < minDistFromActor) {
        goalCamPos = Position;
      } else {
        goalCamPos = followTarget.TargetPosition - toTarget.normalized * idealDistFromActor;
      }

      float minHeight = 0;
      CameraControl.Instance.CheckMinHeight(goalCamPos, out minHeight);
      minHeight += minHeightFromGround;

      // need to make sure cameras wihtin the min height of terrain stay there
      goalCamPos.y = Mathf.Max(minHeight, followTarget.TargetPosition.y + idealHeightFromActor);
      // The cap runs after the terrain minimum, so it wins when the two conflict. Example: a
      // target y of 10 and an ideal distance of 20 give a cap of 40.
      goalCamPos.y = Mathf.Min(goalCamPos.y, followTarget.TargetPosition.y + idealDistFromActor * 1.5f);
      Position = Vector3.SmoothDamp(Position, goalCamPos, ref velocity, timeLeftFactor);

      // Checked again on the damped position, because it can dip below terrain between frames.
      // This only ever raises the camera.
      CameraControl.Instance.CheckMinHeight(Position, out minHeight);
      minHeight += minHeightFromGround;
      if (Position.y < minHeight) {
        Vector3 newCamPos = Position;
        newCamPos.y = Mathf.Max(minHeight, Position.y);
        Position = newCamPos;
      }

      // toTarget was taken from the position before this frame's move.
      Quaternion goalRotation = Quaternion.LookRotation(toTarget);
      goalRotation = GetAdjustedAngle(goalCamPos, goalRotation);

      // Damps from CameraControl's actual transform angles rather than from Rotation.
      // SmoothDampAngle handles the wrap at 360 degrees.
      currentEulerAngles.x = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.x, goalRotation.eulerAngles.x, ref eulerVelocity.x, timeLeftFactor);
      currentEulerAngles.y = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.y, goalRotation.eulerAngles.y, ref eulerVelocity.y, timeLeftFactor);
      currentEulerAngles.z = Mathf.SmoothDampAngle(CameraControl.Instance.transform.rotation.eulerAngles.z, goalRotation.eulerAngles.z, ref eulerVelocity.z, timeLeftFactor);

      Rotation = Quaternion.Euler(currentEulerAngles);
    }

    private Quaternion GetAdjustedAngle(Vector3 camPos, Quaternion lookRotation) {
      Vector3 POI;
      // The weight given to the POI is 100 divided by the POI's distance from the actor, capped at
      // 1. Example: 200 units gives 0.5, and 100 or less gives a full look at the POI. A distance
      // of 0 gives infinity, which the Min turns into 1.
      if (GetClosestPOI(camPos, out POI)) {
        var distToPOI = (followTarget.TargetPosition - POI).magnitude;

        float lerpVal = 100f / distToPOI;
        lerpVal = Mathf.Min(lerpVal, 1f);

        Vector3 poiToCam = POI - camPos;
        // The vertical part of the camera-to-POI direction is quartered, which flattens the pitch
        // toward the POI.
        poiToCam.y *= 0.25f;
        return Quaternion.Lerp(lookRotation, Quaternion.LookRotation(poiToCam), lerpVal);
      }
      return lookRotation;
    }

    /// <summary>
    /// A candidate qualifies when the direction from the actor to it lies within 40 degrees of the
    /// camera-to-actor direction, and its line-of-fire result as an int is above 1. The nearest
    /// qualifying unit by CurrentPosition is returned.
    /// </summary>
    private bool GetClosestPOI(Vector3 camPos, out Vector3 POI) {
      Vector3 toTarget = followTarget.TargetPosition - camPos;
      List<AbstractActor> enemies = followTarget.GetVisibleEnemyUnits();

      // remove all the dead units so the anim doesn't look at them
      enemies.RemoveAll(x => x.IsDead == true);

      // sort vecile enemys by distance from us
      enemies.Sort((x, y) => Vector3.Distance(x.CurrentPosition, followTarget.CurrentPosition).CompareTo(Vector3.Distance(y.CurrentPosition, followTarget.CurrentPosition)));

      for (int i = 0; i < enemies.Count; i++) {
        if (Vector3.Angle(((enemies[i].TargetPosition) - followTarget.TargetPosition), toTarget) < 40f) {
          Vector3 losPosition;
          if ((int)Combat.LOS.GetLineOfFire(followTarget, enemies[i], out losPosition) > 1) {
            POI = enemies[i].TargetPosition;
            return true;
          }
        }
      }

      // Allies are searched only when no enemy qualified.
      List<AbstractActor> allies = Combat.GetAllAlliesOf(followTarget);

      // remove all the dead units so the anim doesn't look at them
      allies.RemoveAll(x => x.IsDead == true);

      // sort allies by distance from us
      allies.Sort((x, y) => Vector3.Distance(x.CurrentPosition, followTarget.CurrentPosition).CompareTo(Vector3.Distance(y.CurrentPosition, followTarget.CurrentPosition)));

      for (int i = 0; i < allies.Count; i++) {
        if (Vector3.Angle(((allies[i].TargetPosition) - followTarget.TargetPosition), toTarget) < 40f) {
          Vector3 losPosition;
          if ((int)Combat.LOS.GetLineOfFire(followTarget, allies[i], out losPosition) > 1) {
            POI = allies[i].TargetPosition;
            return true;
          }
        }
      }
      
      // The returned zero vector is ignored because the method returns false.
      POI = Vector3.zero;
      return false;
    }
  }
}
