/*
 * Captures the main camera into an off-screen render texture and writes it as a numbered PNG under
 * Application.persistentDataPath. Left Ctrl+K in Update picks a UI mode from the shift keys and
 * starts a 3840x2160 capture, and the public Screenshot overloads start the same coroutines at
 * other sizes. Each coroutine waits for end of frame. TakeScreenshot then renders and copies the
 * image into the static screenshotTex, SaveScreenshot encodes and writes it, and ClearCache
 * destroys the texture. The static state set before a capture is read later inside TakeScreenshot,
 * and screenshotInProgress is raised around the render and read-back.
 */
using BattleTech.Rendering.UI;
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class BTScreenShot : MonoBehaviour
    {
        
        public enum ScreenshotState
        {
            NoUI=0,
            PartialUI,
            FullUI,
            abort
        }
        public static BTScreenShot Instance
        {
            get
            {
                return _instance;
            }
        }
        private void Awake()
        {
            // The last instance to run Awake becomes the shared instance; OnDestroy clears it
            // unconditionally.
            _instance = this;
            this.thisCamera = base.GetComponent<Camera>();
            screenshotInProgress = false;
        }
        private void OnDestroy()
        {
            _instance = null;
            this.thisCamera = null;
        }

        private void Update()
        {
            // Left Shift wins when both shift keys are held. The Screenshot overloads never set
            // state, so they reuse the last mode chosen here, which is NoUI until a key capture
            // sets one.
            if(Input.GetKey(KeyCode.LeftControl)&&Input.GetKeyDown(KeyCode.K))
            {
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    state = ScreenshotState.FullUI;
                }
                else if(Input.GetKey(KeyCode.RightShift))
                {
                    state = ScreenshotState.PartialUI;
                }
                else
                {
                    state = ScreenshotState.NoUI;
                }
                Screenshot4K();
                // The capture runs later, after end of frame, so this log precedes the file write.
                Debug.Log("Taking screenshot");
            }
        }

        private void CheckTex(int width, int height, bool alpha)
        {
            var format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            // Reallocates only when size or alpha format differ. Both capture coroutines call
            // ClearCache afterwards, so in practice each capture creates a new texture.
            if (screenshotTex == null || screenshotTex.width != width || screenshotTex.height != height || screenshotTex.format != format)
            {
                
                screenshotTex = new Texture2D(width, height, format, false);
                screenshotTex.name = "Screenshot Texture";
            }
        }
        private void TakeScreenshot(Camera mainCamera, RenderTexture screenshotRT, bool alpha)
        {
            
            screenshotInProgress = true;
            CheckTex(screenshotRT.width, screenshotRT.height, alpha);
            // With the target redirected, mainCamera.Render draws into screenshotRT instead of the
            // screen.
            mainCamera.targetTexture = screenshotRT;

            UICameraRenderer r = FindObjectOfType<UICameraRenderer>();
            if(r!=null)
            {
                r.UpdateLoop();
                // PartialUI and FullUI render the in-world camera; only FullUI also renders the UI
                // camera.
                if(state!=ScreenshotState.NoUI)
                {
                    if (r.InWorldCamera != null)
                    {
                        r.InWorldCamera.Render();
                    }
                }
                
                if(state==ScreenshotState.FullUI)
                {
                    if (r.UICamera != null)
                    {
                        r.UICamera.Render();
                    }
                }

            }
            mainCamera.Render();
            mainCamera.Render();

            RenderTexture.active = screenshotRT;
            // ReadPixels copies from RenderTexture.active, so the active target must be set first,
            // and CheckTex has already sized screenshotTex to match. Apply uploads the copied
            // pixels.
            screenshotTex.ReadPixels(new Rect(0f, 0f, screenshotTex.width, screenshotTex.height), 0, 0);
            screenshotTex.Apply();

            // Restores on-screen rendering and clears the active render target before the UI
            // renderer's second update.
            mainCamera.targetTexture = null;
            RenderTexture.active = null;

            screenshotInProgress = false;

            if(r!=null)
            {
                // Runs after screenshotInProgress is cleared, so this call sees the flag false.
                r.UpdateLoop();
            }
        }
        private void SaveScreenshot()
        {
            byte[] bytes = screenshotTex.EncodeToPNG();
            // D5 pads the counter to five digits, so a count of 42 gives Screenshot00042.png. The
            // counter is static, starts at 0 each run and advances only on a successful write, so
            // an existing file with that name is overwritten.
            string str = Path.Combine(Application.persistentDataPath, "Screenshot" + screenshotCount.ToString("D5") + ".png");
            try
            {
                System.IO.File.WriteAllBytes(str, bytes);
                screenshotCount++;
            }
            catch
            {
                // Any write failure is caught and only logged, and the same number is tried on the
                // next capture.
                Debug.LogError(string.Format("Unable to save screenshot to {0}", str));
            }
        }

        public void Screenshot()
        {
            base.StartCoroutine(this.CaptureScreen(1f));
        }

        public void Screenshot(float factor)
        {
            base.StartCoroutine(this.CaptureScreen(factor));
        }

        public void Screenshot(int width, int height)
        {
            base.StartCoroutine(this.CaptureScreen(width, height, false));
        }

        public void Screenshot(int width, int height, bool alpha)
        {
            base.StartCoroutine(this.CaptureScreen(width, height, alpha));
        }

        public void Screenshot4K()
        {
            // Fixed size regardless of the screen's aspect ratio.
            base.StartCoroutine(this.CaptureScreen(3840, 2160, false));
        }

        private IEnumerator CaptureScreen(float factor)
        {
            //Always do this
            yield return new WaitForEndOfFrame();

            // Scales the current screen size, so 1920x1080 with factor 2 gives 3840x2160; the
            // texture gets a 24-bit depth buffer and sRGB read/write.
            int width = Mathf.RoundToInt(Screen.width * factor);
            int height = Mathf.RoundToInt(Screen.height * factor);
            RenderTexture rt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            rt.autoGenerateMips = false;
            TakeScreenshot(this.thisCamera, rt, false);
            SaveScreenshot();
            // Returns the borrowed texture to Unity's temporary pool once the PNG is written.
            RenderTexture.ReleaseTemporary(rt);
            ClearCache();
        }

        private IEnumerator CaptureScreen(int width, int height, bool alpha)
        {
            yield return new WaitForEndOfFrame();

            RenderTexture rt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            rt.autoGenerateMips = false;
            TakeScreenshot(this.thisCamera, rt, alpha);
            SaveScreenshot();
            RenderTexture.ReleaseTemporary(rt);
            ClearCache();
        }

        private void ClearCache()
        {
            UnityEngine.Object.DestroyImmediate(screenshotTex);
            screenshotTex = null;
        }

        // Static fields
        private static BTScreenShot _instance;
        private static int screenshotCount;
        private static Texture2D screenshotTex;

        public static bool screenshotInProgress;
        //modes
        public static ScreenshotState state;
        // Instance fields
        private Camera thisCamera;
    }
}
