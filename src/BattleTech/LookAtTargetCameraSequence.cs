using UnityEngine;
using System.Collections.Generic;

namespace BattleTech {
  /// <summary>
  /// Moves the camera to a fixed point while turning it toward a target transform. IsComplete also
  /// needs finishedWatching, which nothing in this class sets to true.
  /// </summary>
  public class LookAtTargetCameraSequence : CameraSequence {
    private Transform lookAtTarget;
    public bool finishedWatching;

    public LookAtTargetCameraSequence(CombatGameState Combat, Transform lookAtTarget, Transform cameraPosition, float totalTime,bool snapToFirstPoint , bool skippable) 
      : base(null,Combat,new List<PositionAndRotation>(new PositionAndRotation[] { new PositionAndRotation(cameraPosition.position, cameraPosition.rotation, Combat.Constants) }), totalTime, snapToFirstPoint ? CameraMovementType.SnapToStart : CameraMovementType.SmoothDamp, skippable, false, null, null) {
      this.lookAtTarget = lookAtTarget;
      this.finishedWatching = false;
    }

    protected override void Update() {
      base.Update();
      if (this.state == CameraSequence.CamSequenceState.Finished) {
        // After the move ends, the rotation keeps updating with a full lerp, so the camera stays
        // on a target that moves.
        UpdateTransform(0f, 1f);
      }
    }

    protected override void UpdateTransform(float timeLeft, float rotLerp) {
      base.UpdateTransform(timeLeft, rotLerp);
      Quaternion finalRot = Quaternion.LookRotation(lookAtTarget.position - Position);
      // rotLerp blends from prevRot toward the target direction. A value of 1 points straight at
      // the target.
      this.Rotation = Quaternion.Slerp(this.prevRot, finalRot, rotLerp);
    }

    public override bool IsComplete { get { return state == CameraSequence.CamSequenceState.Finished && finishedWatching; } }

    // standard size method returns the number of bytes the message will take when
    //   serialized to a byte array
    public override int Size() {
      return base.Size();
    }

    // returns true if this message should be saved
    public override bool ShouldSave() { return base.ShouldSave(); }

    // ssave any instance data to this stream
    public override void Save(ZENVORIA.Util.SerializationStream stream) { base.Save(stream); }

    // load any instance data from this stream.
    // Should be matched with the write order above
    public override void Load(ZENVORIA.Util.SerializationStream stream) { base.Load(stream); }

    // called after the entire payload of messages has been loaded.
    // In case you need to look something up, etc.
    public override void LoadComplete() { base.LoadComplete(); }
  }
}
