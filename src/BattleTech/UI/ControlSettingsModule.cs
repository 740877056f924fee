/*
 * Edits camera speeds, camera inversion, cursor lock and edge push, reading them from the active
 * user settings' cloud settings when the panel opens. InitSettings stores the settings object and
 * takes an original and a current copy of each value; slider moves and toggle changes update only
 * the current copy, through string keys. SaveSettings writes the current values into that same
 * settings object and applies the cursor lock at once; RevertSettings and DefaultSettings put the
 * widgets back to the snapshot or to the values of a freshly built UserSettings. InitSettings must
 * run before SaveSettings, because the settings object is assigned only there.
 */
using BattleTech.Save;
using InControl;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    // panel for client frame camera sensitivity and control options
    [UIModule.PrefabNameAttr("uixPrfPanl_STG_controlsModule")]
    public class ControlSettingsModule : SettingsModule
    {
        public CenteredSlider CameraPanSlider;
        public CenteredSlider CameraZoomSlider;
        public CenteredSlider CameraRotateSlider;
        public Toggle InvertXToggle;
        public Toggle InvertYToggle;
        public Toggle LockCursorToggle;
        public Toggle EdgePushToggle;
        public GameObject CursorLockObject;
        public GameObject MouseOptionsObject;
        /// <summary>
        /// Device list whose options carry an InControl InputDevice in their data field.
        /// </summary>
        public ZENVORIA_Dropdown inputDevicesDropdown;

        /// <summary>
        /// Snapshot taken in InitSettings, used by RevertSettings and HasUnsavedChanges.
        /// </summary>
        private float originalCameraPan;
        private float originalCameraZoom;
        private float originalCameraRotate;
        private bool originalInvertX;
        private bool originalInvertY;
        private bool originalLockCursor;
        private bool originalEdgePush;

        /// <summary>
        /// Pending edits; speeds are multipliers where 1.0 is the slider's centre.
        /// </summary>
        private float currentCameraPan;
        private float currentCameraZoom;
        private float currentCameraRotate;
        private bool currentInvertX;
        private bool currentInvertY;
        private bool currentLockCursor;
        private bool currentEdgePush;

        /// <summary>
        /// The live settings object from ActiveOrDefaultSettings; SaveSettings writes into it
        /// directly rather than into a copy.
        /// </summary>
        private BattleTech.Save.UserSettings playerSettings;

        public override string GetName()
        {
            return Localize.Strings.T("Controls");
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
        }

        public override void InitSettings()
        {
            base.InitSettings();
            // Held as a reference, so SaveSettings changes the same CloudSettings instance that
            // these values were read from.
            playerSettings = ActiveOrDefaultSettings.Settings;

            originalCameraPan = playerSettings.CloudSettings.cameraPanSpeed;
            originalCameraRotate = playerSettings.CloudSettings.cameraRotateSpeed;
            originalCameraZoom = playerSettings.CloudSettings.cameraZoomSpeed;
            originalInvertX = playerSettings.CloudSettings.cameraInvertX;
            originalInvertY = playerSettings.CloudSettings.cameraInvertY;
            originalLockCursor = playerSettings.CloudSettings.lockCursor;
            originalEdgePush = playerSettings.CloudSettings.cameraEdgePush;

            currentCameraPan = originalCameraPan;
            currentCameraRotate = originalCameraRotate;
            currentCameraZoom = originalCameraZoom;
            currentInvertX = originalInvertX;
            currentInvertY = originalInvertY;
            currentLockCursor = originalLockCursor;
            currentEdgePush = originalEdgePush;

            // Speeds are shown on a centred percentage scale, so 1.0 appears as slider value 0.
            SetSliderValue(CameraPanSlider, currentCameraPan);
            SetSliderValue(CameraRotateSlider, currentCameraRotate);
            SetSliderValue(CameraZoomSlider, currentCameraZoom);
            InvertXToggle.isOn = currentInvertX;
            InvertYToggle.isOn = currentInvertY;
            LockCursorToggle.isOn = currentLockCursor;
            EdgePushToggle.isOn = currentEdgePush;
        }

        public void OnActiveInputDeviceChanged()
        {
            InputDevice inputDevice = (InputDevice)inputDevicesDropdown.selectedOption.data;
        }

        /// <summary>
        /// Keys are "Pan", "Rotate" and "Zoom"; any other key is ignored. The value is stored at
        /// once but takes effect only through SaveSettings.
        /// </summary>
        public void UpdateSlider(string val)
        {
            if (val == "Pan")
            {
                currentCameraPan = GetSliderValue(CameraPanSlider);
            }
            else if (val == "Rotate")
            {
                currentCameraRotate = GetSliderValue(CameraRotateSlider);
            }
            else if (val == "Zoom")
            {
                currentCameraZoom = GetSliderValue(CameraZoomSlider);
            }
        }

        /// <summary>
        /// Keys must match the toggle labels exactly, spaces included; an unmatched key changes
        /// nothing.
        /// </summary>
        public void OnToggleChanged(string val)
        {
            if (val == "Invert X")
            {
                currentInvertX = InvertXToggle.isOn;
            }
            else if (val == "Invert Y")
            {
                currentInvertY = InvertYToggle.isOn;
            }
            else if (val == "Lock Cursor")
            {
                currentLockCursor = LockCursorToggle.isOn;
            }
            else if (val == "Edge Push")
            {
                currentEdgePush = EdgePushToggle.isOn;
            }
        }

        private float GetSliderValue(CenteredSlider slider)
        {
            // Turns a slider offset into a multiplier: -50 gives 0.5, 0 gives 1.0, 100 gives 2.0.
            return (slider.Value + 100f) * 0.01f;
        }

        private void SetSliderValue(CenteredSlider slider, float value)
        {
            // Inverse of GetSliderValue with rounding to whole steps: 1.25 becomes 25, while 1.234
            // becomes 23 and reads back as 1.23.
            slider.Value = Mathf.RoundToInt((value * 100f) - 100f);
        }

        public override void RevertSettings()
        {
            base.RevertSettings();

            SetSliderValue(CameraPanSlider, originalCameraPan);
            SetSliderValue(CameraRotateSlider, originalCameraRotate);
            SetSliderValue(CameraZoomSlider, originalCameraZoom);
            InvertXToggle.isOn = originalInvertX;
            InvertYToggle.isOn = originalInvertY;
            LockCursorToggle.isOn = originalLockCursor;
            EdgePushToggle.isOn = originalEdgePush;
        }

        public override void DefaultSettings()
        {
            base.DefaultSettings();

            // A new UserSettings is built only so its default cloud values can be read; it is not
            // stored anywhere.
            BattleTech.Save.UserSettings defaultSettings = new BattleTech.Save.UserSettings();

            // Unlike RevertSettings, this sets the current fields directly as well as the widgets,
            // so HasUnsavedChanges sees the defaults as pending.
            currentCameraPan = defaultSettings.CloudSettings.cameraPanSpeed;
            currentCameraRotate = defaultSettings.CloudSettings.cameraRotateSpeed;
            currentCameraZoom = defaultSettings.CloudSettings.cameraZoomSpeed;
            currentInvertX = defaultSettings.CloudSettings.cameraInvertX;
            currentInvertY = defaultSettings.CloudSettings.cameraInvertY;
            currentLockCursor = defaultSettings.CloudSettings.lockCursor;
            currentEdgePush = defaultSettings.CloudSettings.cameraEdgePush;

            SetSliderValue(CameraPanSlider, currentCameraPan);
            SetSliderValue(CameraRotateSlider, currentCameraRotate);
            SetSliderValue(CameraZoomSlider, currentCameraZoom);
            InvertXToggle.isOn = currentInvertX;
            InvertYToggle.isOn = currentInvertY;
            LockCursorToggle.isOn = currentLockCursor;
            EdgePushToggle.isOn = currentEdgePush;
        }

        public override void SaveSettings()
        {
            base.SaveSettings();

            playerSettings.CloudSettings.cameraPanSpeed = currentCameraPan;
            playerSettings.CloudSettings.cameraRotateSpeed = currentCameraRotate;
            playerSettings.CloudSettings.cameraZoomSpeed = currentCameraZoom;
            playerSettings.CloudSettings.cameraInvertX = currentInvertX;
            playerSettings.CloudSettings.cameraInvertY = currentInvertY;
            playerSettings.CloudSettings.lockCursor = currentLockCursor;
            playerSettings.CloudSettings.cameraEdgePush = currentEdgePush;

            // Cursor lock takes effect on save: on means Confined, which keeps the cursor inside
            // the game window, and off means None.
            Cursor.lockState = currentLockCursor ? CursorLockMode.Confined : CursorLockMode.None;
        }

        public override bool HasUnsavedChanges()
        {
            // True if any of the seven pending values differs from the snapshot; speeds are
            // compared as exact floats.
            if (currentCameraPan != originalCameraPan ||
                currentCameraRotate != originalCameraRotate ||
                currentCameraZoom != originalCameraZoom ||
                currentInvertX != originalInvertX ||
                currentInvertY != originalInvertY ||
                currentLockCursor != originalLockCursor ||
                currentEdgePush != originalEdgePush)
            {
                return true;
            }
            return false;
        }

        public override void OnPooled()
        {
            base.OnPooled();
        }
    }
}
