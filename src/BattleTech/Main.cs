/*
 * Drives startup as a coroutine. On the Windows player it first turns off window ghosting, unless
 * the command line contains -skipDisableGhosting. It then waits frame by frame for the Wwise
 * manager singleton to exist and report ready, and for DebugBridge to initialize. After logging a
 * block of hardware and system details, it either quits, when the static ShuttingDown flag is set,
 * or prepares the serializer and enables the ActivateAfterInit component. Each wait yields null,
 * so the rest of the game keeps updating while the checks repeat.
 */
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Logging;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
    public class Main : MonoBehaviour
    {
        /// <summary>
        /// Public and static, so other code can set it before the waits finish. It is read once,
        /// after the waits, to choose between quitting and continuing.
        /// </summary>
        public static bool ShuttingDown;

        /// <summary>
        /// This serialized reference is enabled only as the last startup step.
        /// </summary>
        [SerializeField]
        private ActivateAfterInit activate;

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so each yield return null below resumes
        /// on the next frame.
        /// </summary>
        IEnumerator Start()
        {
            // Any platform other than the Windows player skips this, as does the matching
            // command-line argument. Contains is the LINQ exact-element match, so the flag must be
            // a separate argument.
            if(Application.platform == RuntimePlatform.WindowsPlayer && !Environment.GetCommandLineArgs().Contains("-skipDisableGhosting"))
            {
                DisableWindowsGhosting ghostRemoval = new DisableWindowsGhosting();
                ghostRemoval.DisableGhosting();
            }

            // HasInstance is checked before Instance is read, so the next wait never touches a
            // missing singleton.
            while(!SceneSingletonBehavior<WwiseManager>.HasInstance)
            {
                yield return null;
            }

            // An extra frame passes after the instance appears, before WwiseReady is first read.
            yield return null;

            // Startup does not continue until this reads true; there is no timeout.
            while(!SceneSingletonBehavior<WwiseManager>.Instance.WwiseReady)
            {
                yield return null;
            }

            yield return null;

            // System details are logged only after DebugBridge reports it is initialized.
            while(!DebugBridge.Initialized)
            {
                yield return null;
            }

            LogSysInfo();

            // The shutdown path calls Shutdown on an OnGameShutdown found in the scene, if there
            // is one, then quits. yield break leaves the serializer unprepared and the activate
            // component disabled.
            if(ShuttingDown)
            {
                OnGameShutdown temp = FindObjectOfType<OnGameShutdown>();
                if(temp != null)
                {
                    temp.Shutdown();
                }
                Application.Quit();
                yield break;
            }

            // Prepared before activate is enabled, so code started by that component finds the
            // serializer ready.
            Serializer.PrepareSerializer();

            activate.enabled = true;

        }

        /// <summary>
        /// Writes each listed SystemInfo property as its own line to the "Sysinfo" logger. Start
        /// calls it once, after DebugBridge is initialized and before the shutdown check.
        /// </summary>
        private void LogSysInfo()
        {
            ILog logger = ZENVORIA.Logging.Logger.GetLogger("Sysinfo");
            logger.Log(string.Format("SystemInfo.deviceModel: {0}", SystemInfo.deviceModel));
            logger.Log(string.Format("SystemInfo.deviceName: {0}", SystemInfo.deviceName));
            logger.Log(string.Format("SystemInfo.deviceType: {0}", SystemInfo.deviceType));
            logger.Log(string.Format("SystemInfo.deviceUniqueIdentifier: {0}", SystemInfo.deviceUniqueIdentifier));
            logger.Log(string.Format("SystemInfo.graphicsDeviceID: {0}", SystemInfo.graphicsDeviceID));
            logger.Log(string.Format("SystemInfo.graphicsDeviceName: {0}", SystemInfo.graphicsDeviceName));
            logger.Log(string.Format("SystemInfo.graphicsDeviceType: {0}", SystemInfo.graphicsDeviceType));
            logger.Log(string.Format("SystemInfo.graphicsDeviceVendor: {0}", SystemInfo.graphicsDeviceVendor));
            logger.Log(string.Format("SystemInfo.graphicsDeviceVendorID: {0}", SystemInfo.graphicsDeviceVendorID));
            logger.Log(string.Format("SystemInfo.graphicsDeviceVersion: {0}", SystemInfo.graphicsDeviceVersion));
            logger.Log(string.Format("SystemInfo.graphicsMemorySize: {0}", SystemInfo.graphicsMemorySize));
            logger.Log(string.Format("SystemInfo.graphicsMultiThreaded: {0}", SystemInfo.graphicsMultiThreaded));
            logger.Log(string.Format("SystemInfo.graphicsShaderLevel: {0}", SystemInfo.graphicsShaderLevel));
            logger.Log(string.Format("SystemInfo.maxTextureSize: {0}", SystemInfo.maxTextureSize));
            logger.Log(string.Format("SystemInfo.npotSupport: {0}", SystemInfo.npotSupport));
            logger.Log(string.Format("SystemInfo.operatingSystem: {0}", SystemInfo.operatingSystem));
            logger.Log(string.Format("SystemInfo.operatingSystemFamily: {0}", SystemInfo.operatingSystemFamily));
            logger.Log(string.Format("SystemInfo.processorCount: {0}", SystemInfo.processorCount));
            logger.Log(string.Format("SystemInfo.processorFrequency: {0}", SystemInfo.processorFrequency));
            logger.Log(string.Format("SystemInfo.processorType: {0}", SystemInfo.processorType));
            logger.Log(string.Format("SystemInfo.supportedRenderTargetCount: {0}", SystemInfo.supportedRenderTargetCount));
            logger.Log(string.Format("SystemInfo.supports2DArrayTextures: {0}", SystemInfo.supports2DArrayTextures));
            logger.Log(string.Format("SystemInfo.supports3DTextures: {0}", SystemInfo.supports3DTextures));
            logger.Log(string.Format("SystemInfo.supportsAccelerometer: {0}", SystemInfo.supportsAccelerometer));
            logger.Log(string.Format("SystemInfo.supportsAudio: {0}", SystemInfo.supportsAudio));
            logger.Log(string.Format("SystemInfo.supportsComputeShaders: {0}", SystemInfo.supportsComputeShaders));
            logger.Log(string.Format("SystemInfo.supportsCubemapArrayTextures: {0}", SystemInfo.supportsCubemapArrayTextures));
            logger.Log(string.Format("SystemInfo.supportsGyroscope: {0}", SystemInfo.supportsGyroscope));
            logger.Log(string.Format("SystemInfo.supportsImageEffects: {0}", SystemInfo.supportsImageEffects));
            logger.Log(string.Format("SystemInfo.supportsInstancing: {0}", SystemInfo.supportsInstancing));
            logger.Log(string.Format("SystemInfo.supportsLocationService: {0}", SystemInfo.supportsLocationService));
            logger.Log(string.Format("SystemInfo.supportsMotionVectors: {0}", SystemInfo.supportsMotionVectors));
            logger.Log(string.Format("SystemInfo.supportsRawShadowDepthSampling: {0}", SystemInfo.supportsRawShadowDepthSampling));
            logger.Log(string.Format("SystemInfo.supportsRenderToCubemap: {0}", SystemInfo.supportsRenderToCubemap));
            logger.Log(string.Format("SystemInfo.supportsShadows: {0}", SystemInfo.supportsShadows));
            logger.Log(string.Format("SystemInfo.supportsSparseTextures: {0}", SystemInfo.supportsSparseTextures));
            logger.Log(string.Format("SystemInfo.supportsVibration: {0}", SystemInfo.supportsVibration));
            logger.Log(string.Format("SystemInfo.systemMemorySize: {0}", SystemInfo.systemMemorySize));
            logger.Log(string.Format("SystemInfo.usesReversedZBuffer: {0}", SystemInfo.usesReversedZBuffer));
        }
    }
}
