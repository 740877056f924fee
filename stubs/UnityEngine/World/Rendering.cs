// Stand-in for the engine's UnityEngine.Rendering classes (CommandBuffer, RenderTargetIdentifier, SphericalHarmonicsL2): recorded commands are no-ops.
using System;

namespace UnityEngine.Rendering
{
    public struct RenderTargetIdentifier
    {
        public BuiltinRenderTextureType type; public int nameID; public Texture texture;
        public RenderTargetIdentifier(BuiltinRenderTextureType t) { type = t; nameID = -1; texture = null; }
        /// <summary>
        /// Unity's int constructor marks the identifier as a shader property name with
        /// BuiltinRenderTextureType.PropertyName. This one leaves type at None, the same as the
        /// Texture constructor.
        /// </summary>
        public RenderTargetIdentifier(int id) { type = BuiltinRenderTextureType.None; nameID = id; texture = null; }
        public RenderTargetIdentifier(Texture tex) { type = BuiltinRenderTextureType.None; nameID = -1; texture = tex; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType t) => new RenderTargetIdentifier(t);
        public static implicit operator RenderTargetIdentifier(int id) => new RenderTargetIdentifier(id);
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier(tex);
    }

    public struct SphericalHarmonicsL2
    {
        /// <summary>
        /// The coefficients live in an array that is created only on the first write, so copies of
        /// this struct share it once any value has been written. After b = a, with a already
        /// written, b[0,0] = 1 also changes a[0,0]. Unity stores the 27 floats inline, so a copy is
        /// independent. Clear here drops the array, detaching this copy from the others, where
        /// Unity zeroes the values.
        /// </summary>
        float[] c;
        public float this[int rgb, int coefficient]
        {
            get => c == null ? 0f : c[rgb * 9 + coefficient];
            set { if (c == null) c = new float[27]; c[rgb * 9 + coefficient] = value; }
        }
        public void Clear() { c = null; }
        public static SphericalHarmonicsL2 operator +(SphericalHarmonicsL2 a, SphericalHarmonicsL2 b)
        {
            var r = new SphericalHarmonicsL2();
            for (int i = 0; i < 3; i++) for (int k = 0; k < 9; k++) r[i, k] = a[i, k] + b[i, k];
            return r;
        }
        public static SphericalHarmonicsL2 operator *(SphericalHarmonicsL2 a, float f)
        {
            var r = new SphericalHarmonicsL2();
            for (int i = 0; i < 3; i++) for (int k = 0; k < 9; k++) r[i, k] = a[i, k] * f;
            return r;
        }
        public static SphericalHarmonicsL2 operator *(float f, SphericalHarmonicsL2 a) => a * f;
        // Sums the nine real basis functions, each weighted by its coefficient, for every direction.
        public void Evaluate(Vector3[] directions, Color[] results)
        {
            for (int d = 0; d < directions.Length && d < results.Length; d++)
            {
                Vector3 n = directions[d].normalized; float x = n.x, y = n.y, z = n.z;
                float[] b = { 0.282095f, 0.488603f * y, 0.488603f * z, 0.488603f * x, 1.092548f * x * y, 1.092548f * y * z, 0.315392f * (3f * z * z - 1f), 1.092548f * x * z, 0.546274f * (x * x - y * y) };
                var col = new float[3];
                for (int i = 0; i < 3; i++) for (int k = 0; k < 9; k++) col[i] += this[i, k] * b[k];
                results[d] = new Color(col[0], col[1], col[2], 1f);
            }
        }
    }

    // Records nothing: drawing is a no-op without a renderer.
    public class CommandBuffer : IDisposable
    {
        public string name { get; set; } = "";
        public void Clear() { }
        public void Release() { }
        public void Dispose() { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) { }
        public void Blit(Texture source, RenderTargetIdentifier dest) { }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat) { }
        public void Blit(Texture source, RenderTargetIdentifier dest, Material mat, int pass) { }
        public void GetTemporaryRT(int nameID, int width, int height) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format, RenderTextureReadWrite readWrite) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing) { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing, bool enableRandomWrite) { }
        public void ReleaseTemporaryRT(int nameID) { }
        public void SetRenderTarget(RenderTargetIdentifier rt) { }
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) { }
        public void SetRenderTarget(RenderTargetIdentifier[] colors, RenderTargetIdentifier depth) { }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
        public void DrawRenderer(Renderer renderer, Material material) { }
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex) { }
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex, int shaderPass) { }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) { }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex) { }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass) { }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass, MaterialPropertyBlock properties) { }
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices) { }
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count) { }
        public void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, int shaderPass, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) { }
        public void DrawProcedural(Matrix4x4 matrix, Material material, int shaderPass, MeshTopology topology, int vertexCount) { }
        public void DrawProcedural(Matrix4x4 matrix, Material material, int shaderPass, MeshTopology topology, int vertexCount, int instanceCount) { }
        public void SetGlobalFloat(int nameID, float value) { }
        public void SetGlobalFloat(string name, float value) { }
        public void SetGlobalInt(int nameID, int value) { }
        public void SetGlobalInt(string name, int value) { }
        public void SetGlobalVector(int nameID, Vector4 value) { }
        public void SetGlobalVector(string name, Vector4 value) { }
        public void SetGlobalColor(int nameID, Color value) { }
        public void SetGlobalColor(string name, Color value) { }
        public void SetGlobalMatrix(int nameID, Matrix4x4 value) { }
        public void SetGlobalMatrix(string name, Matrix4x4 value) { }
        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value) { }
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) { }
        public void SetGlobalBuffer(int nameID, ComputeBuffer value) { }
        public void SetGlobalBuffer(string name, ComputeBuffer value) { }
        public void EnableShaderKeyword(string keyword) { }
        public void DisableShaderKeyword(string keyword) { }
        public void SetComputeBufferParam(ComputeShader computeShader, int kernelIndex, int nameID, ComputeBuffer buffer) { }
        public void SetComputeBufferParam(ComputeShader computeShader, int kernelIndex, string name, ComputeBuffer buffer) { }
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, int nameID, RenderTargetIdentifier rt) { }
        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, string name, RenderTargetIdentifier rt) { }
        public void SetComputeFloatParam(ComputeShader computeShader, string name, float val) { }
        public void SetComputeVectorParam(ComputeShader computeShader, string name, Vector4 val) { }
        public void SetShadowSamplingMode(RenderTargetIdentifier shadowmap, ShadowSamplingMode mode) { }
        public void DispatchCompute(ComputeShader computeShader, int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ) { }
        public void CopyTexture(RenderTargetIdentifier src, RenderTargetIdentifier dst) { }
    }
}
