/*
 * Holds the sequence queue on a camera focus for a set time. OnAdded starts the focus. Once the
 * camera sequence reports finished, each unpaused update reduces the remaining time, and the
 * sequence completes when it reaches zero. Completion and cancellation both publish
 * CameraFocusComplete with the focus GUID.
 */
namespace BattleTech
{
	public class AsyncCameraSequence : MultiSequence
	{
		public AsyncCameraSequence(CombatGameState Combat, string cameraFocusGuid, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float cameraFocusTime, float cameraFocusRadius, bool isInterruptable = true, bool isCancelable = true) : base(Combat)
		{
			this.cameraFocusGuid = cameraFocusGuid;
			this.cameraDistance = cameraDistance;
			this.cameraHeight = cameraHeight;
			this.cameraFocusTime = cameraFocusTime;
			this.cameraFocusRadius = cameraFocusRadius;
			this.isInterruptable = isInterruptable;
			this.isCancelable = isCancelable;
		}
		
		public override void OnAdded()
		{
			base.OnAdded();
			// The countdown restarts from the full focus time each time the sequence is added.
			this.cameraFocusTimeLeft = this.cameraFocusTime;
			this.FocusCamera(this.cameraFocusGuid, this.cameraDistance, this.cameraHeight, this.cameraFocusRadius);
		}
		
		public override void OnUpdate()
		{
			base.OnUpdate();
			// The countdown waits for camera movement to end, so the total duration is travel time
			// plus cameraFocusTime.
			if (this.IsCameraSequenceFinished && !this.IsPaused)
			{
				this.cameraFocusTimeLeft -= UnityEngine.Time.deltaTime;
			}
		}
		
		/// <summary>
		/// Returns the current value and then increments it, so successive calls yield 0, 1, 2 and
		/// so on.
		/// </summary>
		private int GetNextRevealatronIndex()
		{
			int result = this.nextRevealatronIndex;
			this.nextRevealatronIndex++;
			return result;
		}
		
		public override void OnComplete()
		{
			base.OnComplete();
			// The shown list, camera and focal point are cleared before CameraFocusComplete is
			// published.
			this.ClearShownList();
			this.ClearCamera();
			this.ClearFocalPoint();
			this.SendCompleteMessage();
		}
		
		public void SetIsInterruptable(bool isInterruptable)
		{
			this.isInterruptable = isInterruptable;
		}
		
		public void SetIsCancelable(bool isCancelable)
		{
			this.isCancelable = isCancelable;
		}
		
		public void SendCompleteMessage()
		{
			this.Combat.MessageCenter.PublishMessage(new CameraFocusComplete(this.cameraFocusGuid));
		}
		
		public override bool IsParallelInterruptable
		{
			get
			{
				return this.isInterruptable;
			}
		}
		
		public override bool IsCancelable
		{
			get
			{
				return this.isCancelable;
			}
		}
		
		public override bool IsComplete
		{
			get
			{
				return this.cameraFocusTimeLeft <= 0f;
			}
		}
		
		public override void OnSuspend()
		{
			base.OnSuspend();
		}
		
		public override void OnResume()
		{
			base.OnResume();
		}
		
		public override void OnCanceled()
		{
			base.OnCanceled();
			if (this.cameraSequence != null)
			{
				// The running camera move is cancelled too. Zeroing the time left makes IsComplete
				// true immediately.
				this.cameraSequence.OnCanceled();
			}
			this.cameraFocusTimeLeft = 0f;
			this.SendCompleteMessage();
		}
		
		private const float focusCameraRepositionTime = 1.5f;
		
		private string cameraFocusGuid;
		
		private DialogCameraDistance cameraDistance;
		
		private DialogCameraHeight cameraHeight;
		
		private float cameraFocusTime;
		
		private float cameraFocusRadius;
		
		private bool isInterruptable;
		
		private bool isCancelable;
		
		private float cameraFocusTimeLeft;
		
		private int nextRevealatronIndex;
	}
}
