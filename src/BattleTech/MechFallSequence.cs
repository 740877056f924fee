/*
 * Runs a mech knockdown as a child sequence. OnAdded enters Begin, which calls BeginKnockdown with
 * the attack direction, and the next update moves to Falling. Falling ends when the animator's
 * layer 0 is transitioning into the downed idle state, or after TimeToFall seconds, whichever
 * happens first. Finished makes IsComplete true, and OnComplete then calls CompleteKnockdown with
 * the source ID and the root sequence GUID. Size is 0, ShouldSave is false and Save and Load are
 * empty, so none of this state is stored.
 */
using System;
using UnityEngine;
using fastJSON;
using ZENVORIA.Util;
using ZENVORIA.Logging;

namespace BattleTech {
  public class MechFallSequence : MultiSequence {

    [NonSerialized]
    [JsonIgnore]
    private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.MechFallSequence");

    /// <summary>
    /// The state advances None, then Begin, then Falling, then Finished. None holds only until
    /// OnAdded.
    /// </summary>
    private enum MechFallState {
      None, Begin, Falling, Finished
    }

    public Mech OwningMech { get; private set; }

    private MechFallState state;
    /// <summary>
    /// Reset by each real state change and grown by deltaTime in Update.
    /// </summary>
    private float timeInCurrentState;
    /// <summary>
    /// The most time Falling can last. It is also reported as FocalTimeRequired.
    /// </summary>
    private const float TimeToFall = 6f;
    private string sourceID;

	private Vector2 attackDirection;
    /// <summary>
    /// Compared with the fullPathHash of the animator's next state to spot the move into the downed
    /// idle.
    /// </summary>
    int proneHash;

    public MechFallSequence(Mech OwningMech, string sourceID, Vector2 attackDirection)
      : base(OwningMech.Combat) {
      logger.Log("Create MechFallSequence for: " + OwningMech.DisplayName);
      this.OwningMech = OwningMech;
      this.sourceID = sourceID;
      this.attackDirection = attackDirection;
      proneHash = Animator.StringToHash("Base Layer.Downed.Downed Idle");
      this.state = MechFallState.None;
    }

    /// <summary>
    /// Setting the current state again does nothing. Only Begin has a side effect.
    /// </summary>
    private void setState(MechFallState newState) {
      if (this.state != newState) {
        this.state = newState;
        this.timeInCurrentState = 0f;
        logger.Log("MechFallSequence: " + newState.ToString());
        switch (newState) {
          case MechFallState.Begin:
            this.OwningMech.BeginKnockdown(this.attackDirection);
            break;
          case MechFallState.Falling:
          case MechFallState.Finished:
            break;
          default:
            break;
        }
      }
    }

    public void Update() {
      this.timeInCurrentState += Time.deltaTime;
      switch (this.state) {
        case MechFallState.Begin:
          // Begin lasts exactly one Update. Entering Falling resets the timer, so the full 6
          // seconds count from here.
          this.setState(MechFallState.Falling);
          break;
        case MechFallState.Falling:
          // With no GameRep the animator check is skipped and only the timeout can end the fall.
          if (OwningMech.GameRep != null && OwningMech.GameRep.thisAnimator.IsInTransition(0)) {
            if (OwningMech.GameRep.thisAnimator.GetNextAnimatorStateInfo(0).fullPathHash == proneHash) {
              setState(MechFallState.Finished);
              // The break skips the timeout check on the frame that already finished.
              break;
            }
          }

          // Example: if the transition is never seen, Falling ends on the first frame where its
          // accumulated deltaTime reaches 6 seconds.
          if (this.timeInCurrentState >= TimeToFall) {
            this.setState(MechFallState.Finished);
          }
          break;
        case MechFallState.Finished:
          break;
        default:
          break;
      }
    }

    public override void OnAdded() {
      logger.Log("MechFallSequence OnAdded for: " + OwningMech.DisplayName);
      base.OnAdded();
      // base.OnAdded runs first, then the knockdown begins.
      this.setState(MechFallState.Begin);
    }

    public override void OnUpdate() {
      this.Update();
    }

    public override void OnSuspend() {
      base.OnSuspend();
    }

    public override void OnResume() {
      base.OnResume();
    }

    public override void OnComplete() {
      logger.Log("MechFallSequence OnComplete for: " + OwningMech.DisplayName);
      // CompleteKnockdown runs before base.OnComplete.
      this.OwningMech.CompleteKnockdown(this.sourceID, this.RootSequenceGUID);
      base.OnComplete();
    }

    public override void OnCanceled() {
      // Only logs. CompleteKnockdown is called only from OnComplete.
      logger.Log("MechFallSequence OnCanceled for: " + OwningMech.DisplayName);
    }

    public override void OnUndo() {
      return;
    }

    public override bool IsValidMultiSequenceChild { get { return true; } }
    public override Type DesiredParentType { get { return typeof(AttackStackSequence); } }
    public override bool IsParallelInterruptable { get { return false; } }
    public override bool IsCancelable { get { return false; } }

    public override Vector3 FocalPoint {
      // Read live, so it follows the mech as it moves.
      get { return OwningMech.CurrentPosition; }
    }
    public override ICombatant FocalCombatant {
      get { return OwningMech; }
    }
    public override float FocalTimeRequired {
      get { return TimeToFall; }
    }

    public override bool IsComplete {
      get { return this.state == MechFallState.Finished; }
    }

    // standard size method returns the number of bytes the message will take when
    //   serialized to a byte array
    public override int Size() {
      return 0;
    }

    // returns true if this message should be saved
    public override bool ShouldSave() {
      return false;
    }

    // ssave any instance data to this stream
    public override void Save(SerializationStream stream) {
    }

    // load any instance data from this stream.
    // Should be matched with the write order above
    public override void Load(SerializationStream stream) {
    }

    // called after the entire payload of messages has been loaded.
    // In case you need to look something up, etc.
    public override void LoadComplete() {
    }
  }
}
