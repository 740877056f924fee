/*
 * Turns the attached object into a free-flying camera that reads both mouse input and bound camera
 * actions from the BTInput instance. Start inverts the Y axis of the rotate action once. Each
 * Update then adds yaw and pitch into two fields, rebuilds the local rotation from them, and moves
 * the object along its own forward, right and up axes. Every movement is multiplied by
 * Time.deltaTime, so speeds are per second. Shift or the speed-up action raises pan speed, Control
 * lowers it, and End toggles the cursor lock.
 */
using InControl;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech {
    public class DebugFlyCameraControl : MonoBehaviour {
        private void Start() {
            InputManagerExtended.Combat_CameraRotate(BTInput.Instance).InvertYAxis = true;
        }

        private void Update() {
            // Mouse look applies only while the right button is held, so moving the mouse alone
            // does not turn the camera.
            if (InputManagerExtended.Mouse_RightButton(BTInput.Instance).IsPressed) {
                float angleX =
                    InputManagerExtended.MouseAxis_X(BTInput.Instance).RawValue *
                    this.cameraSensitivity *
                    Time.deltaTime;
                float angleY =
                    InputManagerExtended.MouseAxis_Y(BTInput.Instance).RawValue *
                    this.cameraSensitivity *
                    Time.deltaTime;
                this.rotationX += angleX;
                this.rotationY += angleY;
            }

            // The rotate action is added every frame whether or not the mouse button is down, so
            // both sources add together.
            this.rotationX +=
                InputManagerExtended.Combat_CameraRotate(BTInput.Instance).X *
                this.cameraSensitivity *
                Time.deltaTime;
            this.rotationY +=
                InputManagerExtended.Combat_CameraRotate(BTInput.Instance).Y *
                this.cameraSensitivity *
                Time.deltaTime;
            // Pitch is clamped to plus or minus 90 degrees so the view cannot flip past straight
            // up or down. Yaw has no bound and keeps growing.
            this.rotationY = Mathf.Clamp(this.rotationY, -90f, 90f);
            // The rotation is rebuilt from the stored angles rather than applied step by step. Yaw
            // turns around world up first, then pitch around the yawed left axis, which keeps the
            // horizon level.
            base.transform.localRotation = Quaternion.AngleAxis(this.rotationX, Vector3.up);
            base.transform.localRotation *= Quaternion.AngleAxis(this.rotationY, Vector3.left);
            bool isLeftShiftDown = Input.GetKey(KeyCode.LeftShift);
            bool isRightShiftDown = Input.GetKey(KeyCode.RightShift);
            // Shift wins over Control when both are held, because the else-if runs only when no
            // speed-up input is active. With the defaults, full pan input moves 120 × 3 = 360
            // units per second here, 120 × 0.5 = 60 with Control, and 120 otherwise.
            if (isLeftShiftDown || isRightShiftDown || InputManagerExtended.Debug_CameraSpeedUp(BTInput.Instance).IsPressed) {
                base.transform.position +=
                    base.transform.forward *
                    (this.normalMoveSpeed * this.fastMoveFactor) *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).Y *
                    Time.deltaTime;
                base.transform.position +=
                    base.transform.right *
                    (this.normalMoveSpeed * this.fastMoveFactor) *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).X *
                    Time.deltaTime;
            } else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
                base.transform.position +=
                    base.transform.forward *
                    (this.normalMoveSpeed * this.slowMoveFactor) *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).Y *
                    Time.deltaTime;
                base.transform.position +=
                    base.transform.right *
                    (this.normalMoveSpeed * this.slowMoveFactor) *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).X *
                    Time.deltaTime;
            } else {
                base.transform.position +=
                    base.transform.forward *
                    this.normalMoveSpeed *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).Y *
                    Time.deltaTime;
                base.transform.position +=
                    base.transform.right *
                    this.normalMoveSpeed *
                    InputManagerExtended.Combat_CameraPan(BTInput.Instance).X *
                    Time.deltaTime;
            }

            // Climbing ignores the speed modifiers. Holding both up and down cancels out.
            if (InputManagerExtended.Combat_CameraPanUp(BTInput.Instance).IsPressed) {
                base.transform.position += base.transform.up * this.climbSpeed * Time.deltaTime;
            }

            if (InputManagerExtended.Combat_CameraPanDown(BTInput.Instance).IsPressed) {
                base.transform.position -= base.transform.up * this.climbSpeed * Time.deltaTime;
            }

            // GetKeyDown is true only on the frame the key goes down, so holding End toggles once.
            if (Input.GetKeyDown(KeyCode.End)) {
                Cursor.lockState = (Cursor.lockState == CursorLockMode.Confined
                    ? CursorLockMode.None
                    : CursorLockMode.Confined);
            }
        }

        /// <summary>
        /// Degrees per second for each unit of axis input, shared by mouse look and the rotate
        /// action.
        /// </summary>
        public float cameraSensitivity = 90f;

        public float climbSpeed = 90f;

        public float normalMoveSpeed = 120f;

        public float slowMoveFactor = 0.5f;

        public float fastMoveFactor = 3f;

        /// <summary>
        /// Yaw and pitch in degrees are the only rotation state kept between frames; the transform
        /// rotation is derived from them each frame.
        /// </summary>
        private float rotationX;

        private float rotationY;
    }
}
