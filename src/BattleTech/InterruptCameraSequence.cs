/*
 * Focuses the camera on the object identified by a GUID for a set time, as an interrupt sequence.
 * OnAdded starts the focus and sets the timer. OnUpdate counts the timer down only after the
 * camera move has finished and while the sequence is not paused. IsComplete turns true at zero or
 * below. On completion the focus state is cleared and a CameraFocusComplete message carrying the
 * GUID is published. Cancelling stops the inner camera move and zeroes the timer.
 */
using UnityEngine;

namespace BattleTech
{
    public class InterruptCameraSequence : InterruptSequence
    {
        private const float focusCameraRepositionTime = 1.5f; // seconds

        private string cameraFocusGuid;
        private DialogCameraDistance cameraDistance;
        private DialogCameraHeight cameraHeight;
        private float cameraFocusTime; // seconds
        private float cameraFocusRadius; // meters
        /// <summary>
        /// Stays 0 until OnAdded sets it, so IsComplete reads true before the sequence has been
        /// added.
        /// </summary>
        private float cameraFocusTimeLeft;
        private bool isInterruptable;
        private bool isCancelable;
        private int nextRevealatronIndex;

        public InterruptCameraSequence(CombatGameState Combat,
            string cameraFocusGuid, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float cameraFocusTime, float cameraFocusRadius,
            bool isInterruptable = false, bool isCancelable = false) : base(Combat)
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

            // The timer is set before the focus starts. Example: with cameraFocusTime 3, the view
            // is held for 3 s after the camera move ends.
            cameraFocusTimeLeft = this.cameraFocusTime;
            FocusCamera(cameraFocusGuid, cameraDistance, cameraHeight, cameraFocusRadius);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            // Updating the timer
            if (IsCameraSequenceFinished && !IsPaused)
            {
                this.cameraFocusTimeLeft -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Returns the current value and then increments it, so calls give 0, 1, 2 and so on.
        /// </summary>
        private int GetNextRevealatronIndex()
        {
            int nextIndex = this.nextRevealatronIndex;
            ++this.nextRevealatronIndex;
            return nextIndex;
        }

        public override void OnComplete()
        {
            base.OnComplete();

            ClearShownList();
            ClearCamera();
            ClearFocalPoint();
            // The message is published last, after the shown list, camera and focal point have
            // been cleared.
            Combat.MessageCenter.PublishMessage(new CameraFocusComplete(cameraFocusGuid));
        }

        /// <summary>
        /// Lets callers change interruptibility after construction; IsParallelInterruptable reads
        /// this value.
        /// </summary>
        public void SetIsInterruptable(bool isInterruptable)
        {
            this.isInterruptable = isInterruptable;
        }

        public void SetIsCancelable(bool isCancelable)
        {
            this.isCancelable = isCancelable;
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
                return this.cameraFocusTimeLeft <= 0.0f;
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

            // The inner camera move exists only once a focus has started, hence the null check.
            // Zeroing the timer makes IsComplete true at once.
            if (cameraSequence!=null)
                cameraSequence.OnCanceled();

            cameraFocusTimeLeft = 0.0f;
        }
    }
}
