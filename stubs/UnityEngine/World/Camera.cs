// Stand-in for the engine's Camera: projections are computed for real from its transform, field of view, clip planes and the screen size; rendering is a no-op.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        readonly Dictionary<CameraEvent, List<CommandBuffer>> buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();
        Matrix4x4? customProjection, customView;
        float? customAspect;

        static List<Camera> Live()
        {
            var r = new List<Camera>();
            foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled) r.Add(c);
            r.Sort((a, b) => a.depth.CompareTo(b.depth));
            return r;
        }
        // The first enabled camera tagged "MainCamera".
        public static Camera main { get { foreach (var c in Live()) if (c.gameObject.CompareTag("MainCamera")) return c; return null; } }
        public static Camera[] allCameras => Live().ToArray();
        public static int allCamerasCount => Live().Count;
        public static Camera current { get; internal set; }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public CameraType cameraType { get; set; } = CameraType.Game;
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public DepthTextureMode depthTextureMode { get; set; }
        public OpaqueSortMode opaqueSortMode { get; set; }
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public bool useOcclusionCulling { get; set; } = true;
        public bool clearStencilAfterLightingPass { get; set; }
        public int targetDisplay { get; set; }
        /// <summary>
        /// This is always zero, whereas Unity gives the camera's world-space speed from its
        /// movement.
        /// </summary>
        public Vector3 velocity => Vector3.zero;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        int TargetW => targetTexture != null ? targetTexture.width : Screen.width;
        int TargetH => targetTexture != null ? targetTexture.height : Screen.height;
        public Rect pixelRect
        {
            get => new Rect(rect.x * TargetW, rect.y * TargetH, rect.width * TargetW, rect.height * TargetH);
            set => rect = new Rect(value.x / TargetW, value.y / TargetH, value.width / TargetW, value.height / TargetH);
        }
        public int pixelWidth => Mathf.Max(1, (int)pixelRect.width);
        public int pixelHeight => Mathf.Max(1, (int)pixelRect.height);
        public float aspect { get => customAspect ?? (float)pixelWidth / pixelHeight; set => customAspect = value; }
        public void ResetAspect() => customAspect = null;

        public Matrix4x4 projectionMatrix
        {
            get => customProjection ?? (orthographic
                ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
                : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
            set => customProjection = value;
        }
        /// <summary>
        /// This is tied to projectionMatrix, so setting it replaces the projection too; Unity keeps
        /// the non-jittered matrix separate from the jittered projection.
        /// </summary>
        public Matrix4x4 nonJitteredProjectionMatrix { get => projectionMatrix; set => projectionMatrix = value; }
        public void ResetProjectionMatrix() => customProjection = null;
        // Camera space looks down -z, as the engine's does.
        public Matrix4x4 worldToCameraMatrix
        {
            get => customView ?? Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            set => customView = value;
        }
        public void ResetWorldToCameraMatrix() => customView = null;
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint(p);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w == 0f ? 1e-6f : clip.w;
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            // A point on the near plane, pushed out along its ray (perspective) or straight ahead (orthographic) to distance v.z.
            Vector3 near = projectionMatrix.inverse.MultiplyPoint(new Vector3(v.x * 2f - 1f, v.y * 2f - 1f, -1f));
            Vector3 cam = orthographic || near.z == 0f ? new Vector3(near.x, near.y, -v.z) : near * (v.z / -near.z);
            return cameraToWorldMatrix.MultiplyPoint(cam);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
            return new Ray(origin, (far - origin).normalized);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            if (!buffers.TryGetValue(evt, out var l)) buffers[evt] = l = new List<CommandBuffer>();
            l.Add(buffer);
        }
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { if (buffers.TryGetValue(evt, out var l)) l.Remove(buffer); }
        public void RemoveCommandBuffers(CameraEvent evt) => buffers.Remove(evt);
        public void RemoveAllCommandBuffers() => buffers.Clear();
        public CommandBuffer[] GetCommandBuffers(CameraEvent evt) => buffers.TryGetValue(evt, out var l) ? l.ToArray() : new CommandBuffer[0];
        public int commandBufferCount { get { int n = 0; foreach (var l in buffers.Values) n += l.Count; return n; } }

        public void Render() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
        public void SetTargetBuffers(RenderBuffer[] colorBuffer, RenderBuffer depthBuffer) { }
        public void CopyFrom(Camera other)
        {
            // Unity's CopyFrom also sets this camera's layer to the other camera's layer; here the
            // layer is left as it was, and so are targetDisplay, cameraType and
            // useOcclusionCulling.
            if (other == null) return;
            fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
            orthographic = other.orthographic; orthographicSize = other.orthographicSize; depth = other.depth;
            cullingMask = other.cullingMask; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture; renderingPath = other.renderingPath; rect = other.rect;
            allowHDR = other.allowHDR; allowMSAA = other.allowMSAA; depthTextureMode = other.depthTextureMode;
            transform.position = other.transform.position; transform.rotation = other.transform.rotation;
        }
    }
}
