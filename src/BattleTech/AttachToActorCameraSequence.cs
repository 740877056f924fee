using UnityEngine;
using System.Collections.Generic;

namespace BattleTech {
  /// <summary>
  /// Holds the camera at an offset from a transform, with a fixed rotation relative to it. This
  /// continues after the move has finished.
  /// </summary>
  public class AttachToActorCameraSequence : CameraSequence {
    private Transform attachTarget;
    private Vector3 offset;
    private Quaternion rotation;

    public AttachToActorCameraSequence(CombatGameState Combat, Transform attachTarget, Vector3 offset, Quaternion rotation, float totalTime, bool snapToFirstPoint, bool skippable)
      : base(null, Combat, new List<PositionAndRotation>(new PositionAndRotation[] { new PositionAndRotation(attachTarget.position + offset, attachTarget.rotation, Combat.Constants) }), totalTime, snapToFirstPoint ? CameraMovementType.SnapToStart : CameraMovementType.SmoothDamp, skippable, false, null, null) {
      this.attachTarget = attachTarget;
      this.offset = offset;
      this.rotation = rotation;
    }

    protected override void Update() {
      base.Update();
      if (this.state == CameraSequence.CamSequenceState.Finished) {
        UpdateTransform(0f,1f);
      }
    }

    protected override void UpdateTransform(float timeLeft, float rotLerp) {
        // The lerp factor is drawn from 0.98 to 1.0 each frame, so the camera lands almost on the
        // attach point. The offset is turned by the target's rotation, not by the camera's current
        // Rotation.
        this.Position = Vector3.Lerp(this.Position, attachTarget.position + (attachTarget.rotation * offset), Random.Range(0.98f, 1.0f));
        this.Rotation = attachTarget.rotation * this.rotation;
      }
  }
}
