// Stand-in for the engine's device services (SystemInfo, Screen, Display, Cursor, QualitySettings, Gizmos, Input, KeyCode):
// neutral values from this machine; no window; the keyboard's keys and characters are given by the caller (Input).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's device and settings classes with fixed or host-derived values. Nothing
    /// is drawn or shown. Screen and quality choices persist through PlayerPrefs. Keyboard state
    /// comes only from what callers queue in Input before a frame begins.
    /// </summary>
    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum NPOTSupport { None = 0, Restricted = 1, Full = 2 }
    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static int processorCount => Environment.ProcessorCount;
        /// <summary>
        /// This stub gives only an architecture name. Unity returns the processor's model name.
        /// </summary>
        public static string processorType => Environment.Is64BitProcess ? "x86_64" : "x86";
        /// <summary>
        /// Always 0 here, whereas Unity reports the clock in MHz.
        /// </summary>
        public static int processorFrequency => 0;
        /// <summary>Physical memory in MB (from /proc/meminfo where present).</summary>
        public static int systemMemorySize
        {
            get
            {
                try
                {
                    foreach (var l in File.ReadLines("/proc/meminfo"))
                        if (l.StartsWith("MemTotal:")) return (int)(long.Parse(l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
                }
                catch (Exception) { }
                // Falls back to 4096 wherever /proc/meminfo is missing or unreadable, as on
                // Windows or macOS. Unity reports the real size there.
                return 4096;
            }
        }
        public static string operatingSystem => Environment.OSVersion.ToString();
        /// <summary>
        /// The runtime reports PlatformID.Unix on macOS, so a Mac reads as Linux here and any other
        /// platform reads as Windows. Unity gives the true family.
        /// </summary>
        public static OperatingSystemFamily operatingSystemFamily =>
            Environment.OSVersion.Platform == PlatformID.Unix ? OperatingSystemFamily.Linux :
            Environment.OSVersion.Platform == PlatformID.MacOSX ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Windows;
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Derived only from the machine name here, so two machines with the same name
                // share an ID. Unity derives it from the hardware.
                using (var md5 = System.Security.Cryptography.MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
            }
        }
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => "None";
        public static int graphicsDeviceID => 0;
        public static int graphicsDeviceVendorID => 0;
        public static string graphicsDeviceVersion => "NULL 1.0 [1.0]";
        public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
        public static int graphicsShaderLevel => 50;
        public static bool graphicsMultiThreaded => false;
        public static bool usesReversedZBuffer => false;
        public static int maxTextureSize => 16384;
        public static int supportedRenderTargetCount => 8;
        public static NPOTSupport npotSupport => NPOTSupport.Full;
        public static CopyTextureSupport copyTextureSupport => CopyTextureSupport.None;
        public static bool supportsComputeShaders => false;
        public static bool supportsShadows => false;
        public static bool supportsInstancing => false;
        public static bool supportsImageEffects => false;
        public static bool supportsMotionVectors => false;
        public static bool supportsRenderToCubemap => false;
        public static bool supportsRawShadowDepthSampling => false;
        public static bool supportsSparseTextures => false;
        public static bool supportsCubemapArrayTextures => false;
        public static bool supports3DTextures => false;
        public static bool supports2DArrayTextures => false;
        public static bool supportsAudio => false;
        public static bool supportsVibration => false;
        public static bool supportsGyroscope => false;
        public static bool supportsAccelerometer => false;
        public static bool supportsLocationService => false;
        /// <summary>
        /// Both checks answer false for every format here. Unity answers true for formats the
        /// device supports.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => false;
        public static bool SupportsTextureFormat(TextureFormat format) => false;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    /// <summary>A virtual screen of 1920x1080 (the host may change the size).</summary>
    public static class Screen
    {
        /// <summary>
        /// Width and height are settable here so the host can size the virtual screen. In Unity
        /// they are read-only.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi => 96f;
        // As the engine keeps it: a process starts in the mode that the player prefs hold, and a change is written there.
        const string FullScreenKey = "Screenmanager Is Fullscreen mode";
        static bool? s_FullScreen;
        public static bool fullScreen
        {
            get => s_FullScreen ?? (s_FullScreen = PlayerPrefs.GetInt(FullScreenKey) == 1).Value;
            set { if (value != fullScreen) PlayerPrefs.SetInt(FullScreenKey, value ? 1 : 0); s_FullScreen = value; }
        }
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        /// <summary>
        /// The refresh rate is dropped here, whereas Unity applies it.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int refreshRate) => SetResolution(w, h, full);
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public static Display[] displays { get; } = { main };
        public int renderingWidth => Screen.width;
        public int renderingHeight => Screen.height;
        public int systemWidth => Screen.width;
        public int systemHeight => Screen.height;
        public bool active => true;
        public RenderBuffer colorBuffer => default(RenderBuffer);
        public RenderBuffer depthBuffer => default(RenderBuffer);
        public void Activate() { }
        public void SetRenderingResolution(int w, int h) { }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
    }

    /// <summary>Keeps the values set; nothing is drawn.</summary>
    public static class QualitySettings
    {
        // As the engine keeps it: a process starts at the level that the player prefs hold (else 3), and a change is written there.
        const string LevelKey = "UnityGraphicsQuality";
        static int? s_Level;
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() => s_Level ?? (s_Level = PlayerPrefs.GetInt(LevelKey, 3)).Value;
        /// <summary>
        /// Changing the level here only stores the clamped index. Unity also loads that level's
        /// shadow, LOD and other settings into the properties below.
        /// </summary>
        public static void SetQualityLevel(int index) => PlayerPrefs.SetInt(LevelKey, (s_Level = Math.Max(0, Math.Min(index, names.Length - 1))).Value);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => SetQualityLevel(index);
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.High;
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
        public static float shadowDistance { get; set; } = 150f;
        public static int shadowCascades { get; set; } = 4;
        public static float shadowCascade2Split { get; set; } = 1f / 3f;
        public static Vector3 shadowCascade4Split { get; set; } = new Vector3(0.067f, 0.2f, 0.467f);
        public static bool softParticles { get; set; }
        public static int particleRaycastBudget { get; set; } = 256;
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int vSyncCount { get; set; } = 1;
        public static int maxQueuedFrames { get; set; } = 2;
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int pixelLightCount { get; set; } = 4;
        public static ColorSpace activeColorSpace => ColorSpace.Linear;
    }
    public enum ColorSpace { Uninitialized = -1, Gamma = 0, Linear = 1 }

    /// <summary>Gizmos draw nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawMesh(Mesh mesh, Vector3 position = default, Quaternion rotation = default, Vector3 scale = default) { }
        public static void DrawWireMesh(Mesh mesh, Vector3 position = default, Quaternion rotation = default, Vector3 scale = default) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { }
    }

    /// <summary>
    /// The keyboard as the engine reads it each frame. No device is attached: the caller (a test, a try) is the device,
    /// holding, releasing or pressing keys and typing characters for the next frame, which reads them through the calls
    /// below and hands them to OnGUI as that frame's key events. The mouse stays at (0,0) with no button down, axes and
    /// named buttons read 0.
    /// </summary>
    public static class Input
    {
        static readonly List<Event> s_Pending = new List<Event>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        internal static readonly List<Event> s_FrameEvents = new List<Event>();

        /// <summary>The key goes down in the next frame and stays held until ReleaseKey.</summary>
        public static void HoldKey(KeyCode key) => s_Pending.Add(new Event { type = EventType.KeyDown, keyCode = key });
        /// <summary>The held key comes up in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => s_Pending.Add(new Event { type = EventType.KeyUp, keyCode = key });
        /// <summary>The key goes down and comes up again in the next frame.</summary>
        public static void PressKey(KeyCode key) { HoldKey(key); ReleaseKey(key); }
        /// <summary>The characters are typed in the next frame, each a key event that carries its character.</summary>
        public static void TypeText(string text) { foreach (var c in text) s_Pending.Add(new Event { type = EventType.KeyDown, character = c }); }

        /// <summary>Takes what the caller did since the last frame as this frame's input.</summary>
        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Up.Clear(); s_FrameEvents.Clear();
            inputString = "";
            foreach (var e in s_Pending)
            {
                // A typed character only joins inputString and the event list. It never marks a
                // key as held or down, so GetKey and anyKey ignore it, unlike real typing in
                // Unity.
                if (e.character != '\0') inputString += e.character;
                else if (e.type == EventType.KeyDown && s_Held.Add(e.keyCode)) s_Down.Add(e.keyCode);
                else if (e.type == EventType.KeyUp && s_Held.Remove(e.keyCode)) s_Up.Add(e.keyCode);
                e.shift = s_Held.Contains(KeyCode.LeftShift) || s_Held.Contains(KeyCode.RightShift);
                s_FrameEvents.Add(e);
            }
            s_Pending.Clear();
        }

        internal static void Reset() { s_Pending.Clear(); s_Held.Clear(); BeginFrame(); }

        public static Vector3 mousePosition => Vector3.zero;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool mousePresent => false;
        public static bool anyKey => s_Held.Count > 0 || s_Down.Count > 0;
        public static bool anyKeyDown => s_Down.Count > 0;
        public static string inputString { get; private set; } = "";
        public static int touchCount => 0;
        /// <summary>Held in this frame (a key pressed and released within it counts).</summary>
        public static bool GetKey(KeyCode key) => s_Held.Contains(key) || s_Down.Contains(key);
        /// <summary>
        /// Key names are not read here, so these three calls always give false. Unity maps names
        /// such as "a" or "space" to key state.
        /// </summary>
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetKeyUp(string name) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetButton(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static bool GetButtonUp(string name) => false;
        public static float GetAxis(string name) => 0f;
        public static float GetAxisRaw(string name) => 0f;
        public static void ResetInputAxes() { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
