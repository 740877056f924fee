/*
 * Grades the rendered image with separate near and far brightness, contrast and saturation values,
 * and before the G-buffer pass blits pass 1 of the same material into GBuffer2 whenever the camera
 * renders. OnEnable creates the material and command buffer, OnRenderImage copies the frame
 * unchanged until the material exists, and OnDisable releases both.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class MechAdjustment : MonoBehaviour
    {
        [System.Serializable]
        public struct Settings
        {
            [SerializeField, Range(0.0f, 4.0f)] public float brightness;
            [SerializeField, Range(0.0f, 2.0f)] public float contrast;
            [SerializeField, Range(0.0f, 4.0f)] public float saturation;

            public static Settings defaultSettings
            {
                get
                {
                    return new Settings {brightness = 1.0f, contrast = 1.0f, saturation = 1.0f};
                }
            }
        }
        /// <summary>
        /// Kept across disable and enable so the same buffer is reused rather than rebuilt.
        /// </summary>
        private CommandBuffer clearSkyBuffer;
        private Camera mainCamera;

        [SerializeField] public Settings closeSettings = Settings.defaultSettings;
        [SerializeField] public Settings farSettings = Settings.defaultSettings;

        /// <summary>
        /// These two values travel in the w components of the close and far shader vectors, not as
        /// separate properties.
        /// </summary>
        public float transitionPoint = 500;
        public float transitionRange = 50;
        public Color mechLightColor = Color.white;

        private Material mechAdjustMat;

        void OnEnable()
        {
            Shader MechAdjustMatShader = Shader.Find("Hidden/BT-MechAdjustment");

            mechAdjustMat = new Material(MechAdjustMatShader);
            if (clearSkyBuffer == null)
            {
                clearSkyBuffer = new CommandBuffer();
            }
            clearSkyBuffer.name = "Clear MatID Buffer";
            // Clearing before recording keeps a re-enable from stacking a second Blit into the
            // reused buffer.
            clearSkyBuffer.Clear();
            clearSkyBuffer.Blit(Texture2D.whiteTexture, BuiltinRenderTextureType.GBuffer2, mechAdjustMat, 1);
            // Needs a Camera on this GameObject; without one, the AddCommandBuffer call below
            // fails on null.
            mainCamera = gameObject.GetComponent<Camera>();
            
            mainCamera.AddCommandBuffer(CameraEvent.BeforeGBuffer, clearSkyBuffer);
        }

        /// <summary>
        /// Runs after opaque geometry and before transparent objects, so transparent surfaces
        /// escape the grading.
        /// </summary>
        [ImageEffectOpaque]
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            
            if (mechAdjustMat == null)
            {
                Graphics.Blit(source, destination);
                return;
            }

            Shader.SetGlobalColor("_MechHighlight", mechLightColor);

            mechAdjustMat.SetVector("_SettingsClose", new Vector4(closeSettings.brightness, closeSettings.contrast, closeSettings.saturation, transitionPoint));
            mechAdjustMat.SetVector("_SettingsFar", new Vector4(farSettings.brightness, farSettings.contrast, farSettings.saturation, transitionRange));


            Graphics.Blit(source, destination, mechAdjustMat, 0);
        }

        void OnDisable()
        {
            if (mechAdjustMat)
            {
                DestroyImmediate(mechAdjustMat);
                mechAdjustMat = null;
            }

            if (mainCamera)
            {
                // Detaching here pairs with the add in OnEnable, so each enable leaves one copy
                // attached.
                mainCamera.RemoveCommandBuffer(CameraEvent.BeforeGBuffer, clearSkyBuffer);
            }

        }
    }
}
