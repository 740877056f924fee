// Stand-in for the engine's drawing entry points (Graphics, GL, ComputeShader, ComputeBuffer, CullingGroup, ScreenCapture, StaticBatchingUtility): drawing is a no-op.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class Graphics
    {
        public static GraphicsTier activeTier { get; set; } = GraphicsTier.Tier3;
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, Material mat, int pass) { }
        public static void CopyTexture(Texture src, Texture dst) { }
        public static void CopyTexture(Texture src, int srcElement, int srcMip, Texture dst, int dstElement, int dstMip) { }
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
        /// <summary>
        /// mipLevel, face and depthSlice are ignored in these overloads and only
        /// RenderTexture.active changes, whereas Unity also selects that mip, face or slice.
        /// </summary>
        public static void SetRenderTarget(RenderTexture rt, int mipLevel) { RenderTexture.active = rt; }
        public static void SetRenderTarget(RenderTexture rt, int mipLevel, CubemapFace face) { RenderTexture.active = rt; }
        public static void SetRenderTarget(RenderTexture rt, int mipLevel, CubemapFace face, int depthSlice) { RenderTexture.active = rt; }
        public static void SetRenderTarget(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
        public static void SetRandomWriteTarget(int index, RenderTexture uav) { }
        public static void SetRandomWriteTarget(int index, ComputeBuffer uav) { }
        public static void ClearRandomWriteTargets() { }
        public static void ExecuteCommandBuffer(CommandBuffer buffer) { }
        public static void DrawProcedural(MeshTopology topology, int vertexCount) { }
        public static void DrawProcedural(MeshTopology topology, int vertexCount, int instanceCount) { }
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count) { }
        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) { }
    }

    public static class GL
    {
        // No graphics device: the matrix is handed back as it is.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
        public static void IssuePluginEvent(IntPtr callback, int eventID) { }
    }

    public sealed class ComputeShader : Object
    {
        /// <summary>
        /// Every name gives kernel 0 here; Unity throws when the shader has no kernel of that name.
        /// </summary>
        public int FindKernel(string name) => 0;
        public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer) { }
        public void SetBuffer(int kernelIndex, int nameID, ComputeBuffer buffer) { }
        public void SetTexture(int kernelIndex, string name, Texture texture) { }
        public void SetTexture(int kernelIndex, int nameID, Texture texture) { }
        public void SetTextureFromGlobal(int kernelIndex, string name, string globalTextureName) { }
        public void SetTextureFromGlobal(int kernelIndex, int nameID, int globalTextureNameID) { }
        public void SetFloat(string name, float val) { }
        public void SetFloat(int nameID, float val) { }
        public void SetInt(string name, int val) { }
        public void SetInt(int nameID, int val) { }
        public void SetVector(string name, Vector4 val) { }
        public void SetVector(int nameID, Vector4 val) { }
        public void SetMatrix(string name, Matrix4x4 val) { }
        public void SetMatrix(int nameID, Matrix4x4 val) { }
        /// <summary>
        /// This is always 1 on each axis, whereas Unity returns the thread group size declared for
        /// the kernel.
        /// </summary>
        public void GetKernelThreadGroupSizes(int kernelIndex, out uint x, out uint y, out uint z) { x = y = z = 1; }
        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ) { }
    }

    public enum ComputeBufferType { Default = 0, Raw = 1, Append = 2, Counter = 4, IndirectArguments = 256 }

    // Keeps what is written to it, so GetData reads it back.
    public sealed class ComputeBuffer : IDisposable
    {
        Array data;
        public int count { get; }
        public int stride { get; }
        public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default) { }
        /// <summary>
        /// The type argument is ignored, so Append and Counter buffers behave like Default ones
        /// here.
        /// </summary>
        public ComputeBuffer(int count, int stride, ComputeBufferType type) { this.count = count; this.stride = stride; }
        public void SetData(Array array) { data = (Array)array?.Clone(); }
        public void SetData<T>(System.Collections.Generic.List<T> list) { data = list?.ToArray(); }
        public void SetData(Array array, int managedBufferStartIndex, int computeBufferStartIndex, int count) { if (data == null) data = (Array)array.Clone(); Array.Copy(array, managedBufferStartIndex, data, computeBufferStartIndex, count); }
        public void GetData(Array array) { if (data != null) Array.Copy(data, array, Math.Min(data.Length, array.Length)); }
        public void Release() { data = null; }
        public void Dispose() { data = null; }
    }

    public struct CullingGroupEvent
    {
        public int index { get; internal set; }
        public bool isVisible { get; internal set; }
        public bool wasVisible { get; internal set; }
        public int currentDistance { get; internal set; }
    }

    // Nothing is culled against a real view: every sphere reports not visible, distance band 0, and no state changes are raised.
    public class CullingGroup : IDisposable
    {
        public delegate void StateChanged(CullingGroupEvent sphere);
        public StateChanged onStateChanged { get; set; }
        public Camera targetCamera { get; set; }
        public bool enabled { get; set; } = true;
        BoundingSphere[] spheres;
        int sphereCount;
        public void SetBoundingSpheres(BoundingSphere[] array) { spheres = array; sphereCount = array?.Length ?? 0; }
        public void SetBoundingSphereCount(int count) { sphereCount = count; }
        public void SetBoundingDistances(float[] distances) { }
        public void SetDistanceReferencePoint(Vector3 point) { }
        public void SetDistanceReferencePoint(Transform transform) { }
        public bool IsVisible(int index) => false;
        public int GetDistance(int index) => 0;
        public int QueryIndices(bool visible, int[] result, int firstIndex) => visible ? 0 : Fill(result, firstIndex);
        public int QueryIndices(bool visible, int distanceIndex, int[] result, int firstIndex) => visible || distanceIndex != 0 ? 0 : Fill(result, firstIndex);
        public int QueryIndices(int distanceIndex, int[] result, int firstIndex) => distanceIndex != 0 ? 0 : Fill(result, firstIndex);
        int Fill(int[] result, int first)
        {
            int n = 0;
            for (int i = first; i < sphereCount && n < result.Length; i++) result[n++] = i;
            return n;
        }
        public void Dispose() { spheres = null; sphereCount = 0; onStateChanged = null; }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }
}
