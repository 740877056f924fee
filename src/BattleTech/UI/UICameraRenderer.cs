using UnityEngine;
using ZENVORIA;

namespace BattleTech
{
    /// <summary>
    /// Renders the UI and in-world UI cameras into one screen-sized texture, which post-processing
    /// blurs and lays over the scene. While the texture is off (loading screens, briefings) the
    /// cameras draw straight to the screen.
    /// </summary>
    public class UICameraRenderer : SceneSingletonBehavior<UICameraRenderer>
    {
        public Camera UICamera;

        public Camera InWorldCamera;

        /// <summary>The texture the UI is drawn into; null while off.</summary>
        public static RenderTexture MainUIRT { get; private set; }

        public bool RenderTextureEnabled { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            if (!ScheduledForDestruction)
            {
                EnableRenderTexture();
            }
        }

        protected void Update()
        {
            UpdateLoop();
        }

        /// <summary>Keeps the texture the size of the screen and the cameras pointed at it.</summary>
        public void UpdateLoop()
        {
            if (!RenderTextureEnabled)
            {
                return;
            }
            if (MainUIRT == null || MainUIRT.width != Screen.width || MainUIRT.height != Screen.height)
            {
                MainUIRT = new RenderTexture(Screen.width, Screen.height, 24);
                MainUIRT.name = "MainUIRT";
            }
            SetTarget(MainUIRT);
        }

        public void EnableRenderTexture()
        {
            RenderTextureEnabled = true;
            UpdateLoop();
        }

        public void DisableRenderTexture()
        {
            RenderTextureEnabled = false;
            SetTarget(null);
            MainUIRT = null;
        }

        void SetTarget(RenderTexture target)
        {
            if (UICamera != null)
            {
                UICamera.targetTexture = target;
            }
            if (InWorldCamera != null)
            {
                InWorldCamera.targetTexture = target;
            }
        }

        protected override void OnDestroy()
        {
            if (_instance == this)
            {
                DisableRenderTexture();
            }
            base.OnDestroy();
        }
    }
}
