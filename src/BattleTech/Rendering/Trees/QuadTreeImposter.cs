/*
 * Renders one mesh into imposter textures: 16 side views at evenly spaced yaw angles, packed side
 * by side in 2048 by 128 strips for albedo, specular and normal. The constructor builds the
 * generation material, the output textures and the imposter material, then calls GenerateTextures.
 * That method creates the render textures, has RenderCamera draw three passes through a command
 * buffer on a shared hidden orthographic camera, copies the results into Texture2Ds and binds the
 * render textures to imposterMaterial. The camera and both shaders are static and shared by all
 * instances, while each instance has its own command buffer.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering.Trees {
    public class QuadTreeImposter {
        /// <summary>
        /// Each view cell is 128 pixels square, so every strip is 128 × 16 = 2048 pixels wide and
        /// 128 pixels high.
        /// </summary>
        private static readonly int imposterTexSize = 128; //Size of each directional texture
        private static readonly int numAngles = 16; // Number of angles to generate textures for.

        /// <summary>
        /// Shared by all imposters. It is built on first use, disabled so it draws only on explicit
        /// Render calls, and marked DontSave so it is not written out with the scene.
        /// </summary>
        private static GameObject imposterCameraGo = null;
        private static Camera _imposterCamera;
        private static Camera imposterCamera {
            get {
                if (_imposterCamera == null) {
                    if (imposterCameraGo == null) {
                        imposterCameraGo = new GameObject();
                        imposterCameraGo.name = "Imposter Camera";
                        imposterCameraGo.hideFlags = HideFlags.DontSave;
                        _imposterCamera = imposterCameraGo.AddComponent<Camera>();

                        _imposterCamera.allowHDR = false;
                        _imposterCamera.allowMSAA = false;

                        _imposterCamera.enabled = false;
                    }
                    else {
                        // If the GameObject survives but the cached component reference is null,
                        // the existing camera component is picked up again instead of adding a
                        // second one.
                        _imposterCamera = imposterCameraGo.GetComponent<Camera>();
                    }
                }

                return _imposterCamera;
            }
        }

        /// <summary>
        /// Only drops the static references; the camera GameObject is not destroyed here, and the
        /// next access builds a new one.
        /// </summary>
        public static void ClearStaticData() {
            _imposterCamera = null;
            imposterCameraGo = null;
        }
        private CommandBuffer _commandBuf;
        /// <summary>
        /// Each instance records into its own buffer, and CommandBufferCommands clears and
        /// re-records it before every render pass.
        /// </summary>
        private CommandBuffer commandBuf {
            get {
                if (_commandBuf == null) {
                    _commandBuf = new CommandBuffer();
                    _commandBuf.name = "Imposter Buffer";
                    _commandBuf.Clear();
                }

                return _commandBuf;
            }
        }

        public string name { get; private set; }

        private static Shader _imposterGenerateShader;
        /// <summary>
        /// Both shaders are looked up by name once and then cached for all instances. Shader.Find
        /// returns null when the shader is not included in the build.
        /// </summary>
        private static Shader imposterGenerateShader {
            get {
                if (_imposterGenerateShader == null) {
                    _imposterGenerateShader = Shader.Find("Hidden/QT-ImposterGenerate");
                }

                return _imposterGenerateShader;
            }
        }


        private static Shader _imposterShader;
        private static Shader imposterShader {
            get {
                if (_imposterShader == null) {
                    _imposterShader = Shader.Find("Hidden/QT-ImposterRenderVertex");
                }

                return _imposterShader;
            }
        }

        public Texture2D imposterAlbedoTex { get; private set; }
        public Texture2D imposterSpecularTex { get; private set; }
        public Texture2D imposterNormalTex { get; private set; }

        public Material imposterMaterial { get; private set; }

        private Mesh imposterGenerateMesh;
        private Material imposterGenerateMaterial;

        private RenderTexture gbufferAlbedo;
        private RenderTexture gbufferSpecular;
        private RenderTexture gbufferNormal;

        /// <summary>
        /// True only when all three render textures exist and are still created on the GPU; render
        /// textures can lose their contents, which IsCreated reports.
        /// </summary>
        public bool TextureCreated() {
            if (gbufferAlbedo == null || gbufferNormal == null || gbufferSpecular == null) {
                return false;
            }
            else return gbufferAlbedo.IsCreated() && gbufferNormal.IsCreated() && gbufferSpecular.IsCreated();
        }

        public QuadTreeImposter(Mesh newMesh, Material newMaterial) {
            imposterGenerateMaterial
                = new Material(imposterGenerateShader);

            // Copies the source material's properties into a material that uses the generation
            // shader, so the same textures and values feed all three passes.
            imposterGenerateMaterial.CopyPropertiesFromMaterial(newMaterial);

            //Set up the textures
            imposterGenerateMesh = newMesh;

            // Destination strips with mip chains; albedo and normal are created as linear
            // textures, specular is not.
            imposterAlbedoTex = new Texture2D((imposterTexSize * numAngles), imposterTexSize, TextureFormat.ARGB32, true, true);
            imposterSpecularTex = new Texture2D((imposterTexSize * numAngles), imposterTexSize, TextureFormat.ARGB32, true, false);
            imposterNormalTex = new Texture2D((imposterTexSize * numAngles), imposterTexSize, TextureFormat.ARGB32, true, true);

            //Set up the material
            imposterMaterial = new Material(imposterShader);
            // _Size receives the mesh's bounding height.
            imposterMaterial.SetFloat("_Size", newMesh.bounds.size.y);

            //generate the imposter textures
            GenerateTextures();
        }

        /// <summary>
        /// Records one pass: the mesh is drawn 16 times into a temporary target at 4× size, which
        /// is then reduced to target in two bilinear blits, 4× to 2× and 2× to 1×.
        /// </summary>
        private void CommandBufferCommands(int shaderPass, Color clearColor, float size, float orthoSize, RenderTexture target) {

            // scale it very slightly so it never overlaps with the final one
            var scale = new Vector3(0.99f, 0.99f, 0.99f);

            int tempId01 = Shader.PropertyToID("_Temp01");
            int tempId02 = Shader.PropertyToID("_Temp02");

            commandBuf.Clear();
            //Render at 4x resolution for filtering, then resize down to the orignal texture size
            commandBuf.GetTemporaryRT(tempId01, (target.width * 4), (target.height * 4), target.depth, FilterMode.Bilinear, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear, 1);

            commandBuf.SetRenderTarget(tempId01);

            commandBuf.ClearRenderTarget(true, true, clearColor);

            float angle = 0;
            // Trace: camPosition starts at -15 and grows by 2, giving x offsets of -15, -13 … 15
            // times orthoSize, while the yaw runs 0, -22.5 … -337.5 degrees. The camera's view
            // matches the 16:1 target and is about 32 × orthoSize wide, so each copy sits centred
            // in its own cell 2 × orthoSize wide, one 128-pixel slot.
            float camPosition = -(numAngles - 1);

            //Render an imposter from n angles
            for (int i = 0; i < numAngles; i++) {
                commandBuf.DrawMesh(imposterGenerateMesh, Matrix4x4.TRS(new Vector3(orthoSize * camPosition, 0, 0), Quaternion.Euler(0, angle, 0), scale),
                    imposterGenerateMaterial, 0, shaderPass);
                angle -= (360.0f / numAngles);
                //moves the camera further away for every angle
                camPosition += 2;
            }

            //Downsample the 4x rendering for anti-aliasing
            commandBuf.GetTemporaryRT(tempId02, (target.width * 2), (target.height * 2), target.depth, FilterMode.Bilinear, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
            // Each bilinear halving averages neighbouring pixels, which smooths edges. _Temp01 and
            // _Temp02 only serve as IDs for the temporary targets.
            commandBuf.Blit(tempId01, tempId02);
            commandBuf.Blit(tempId02, target);
        }

        /// <summary>
        /// Sets up the shared camera for this mesh and runs three passes. Before each Render the
        /// same command buffer is re-recorded with a different shader pass and target.
        /// </summary>
        private void RenderCamera() {
            Bounds b = imposterGenerateMesh.bounds;

            float radius = b.extents.magnitude;

            // The orthographic size is the largest bounds extent, so the view height of twice that
            // fits the mesh. cullingMask 0 keeps scene objects out, leaving only what the command
            // buffer draws.
            imposterCamera.orthographic = true;
            imposterCamera.orthographicSize = Mathf.Max(b.extents.x, b.extents.y, b.extents.z);
            imposterCamera.renderingPath = RenderingPath.Forward;
            imposterCamera.cullingMask = 0;
            imposterCamera.nearClipPlane = 0.1f;
            // The camera sits 10 × orthoSize back on -z and looks level at height extents.y, so a
            // mesh near the origin is about halfway to the far plane at 20 × orthoSize.
            imposterCamera.farClipPlane = imposterCamera.orthographicSize * 20;

            //Position the camera depending on the bounds size
            imposterCameraGo.transform.position = new Vector3(0, b.extents.y * 1, imposterCamera.orthographicSize * -10);
            imposterCameraGo.transform.LookAt(new Vector3(0, b.extents.y, 0));

            // The camera clears nothing, because each recorded pass clears its own temporary
            // target.
            imposterCamera.clearFlags = CameraClearFlags.Nothing;

            // AfterForwardOpaque matches the Forward rendering path set above, so the buffer runs
            // during each Render call.
            imposterCamera.AddCommandBuffer(CameraEvent.AfterForwardOpaque, commandBuf);

            //Render the albedo texture
            imposterCamera.targetTexture = gbufferAlbedo;
            CommandBufferCommands(0, new Color(0, 0, 0, 0), radius, imposterCamera.orthographicSize, gbufferAlbedo);
            imposterCamera.Render();

            //Render the specular texture
            imposterCamera.targetTexture = gbufferSpecular;
            CommandBufferCommands(1, new Color(0, 0, 0, 0), radius, imposterCamera.orthographicSize, gbufferSpecular);
            imposterCamera.Render();

            //Render the normals texture
            imposterCamera.targetTexture = gbufferNormal;
            // Normals are cleared to (0.5, 0.5, 1), which in the usual 0-to-1 encoding is the
            // vector (0, 0, 1).
            CommandBufferCommands(2, new Color(0.5f, 0.5f, 1, 0), radius, imposterCamera.orthographicSize, gbufferNormal);
            imposterCamera.Render();

            // The camera is shared, so the buffer has to be removed here; otherwise the next
            // imposter's Render would also run this instance's buffer.
            imposterCamera.RemoveAllCommandBuffers();

            imposterCamera.targetTexture = null;
        }

        /// <summary>
        /// Mips are built on the render texture first because autoGenerateMips is off. With GPU
        /// copy support, Graphics.CopyTexture copies the whole texture. Otherwise only the top
        /// level is read back through RenderTexture.active, then uploaded without mip regeneration
        /// and compressed.
        /// </summary>
        private void CopyTexture(RenderTexture source, Texture2D destination) {
            //Generate mips to automatically adjust textures at distance
            source.GenerateMips();
            if ((SystemInfo.copyTextureSupport & CopyTextureSupport.RTToTexture) == CopyTextureSupport.RTToTexture) {
                Graphics.CopyTexture(source, destination);
            }
            else {
                RenderTexture.active = source;
                destination.ReadPixels(new Rect(0, 0, source.width, source.height), 0, 0, false);
                destination.Apply(false, false);
                destination.Compress(true);
                RenderTexture.active = null;
            }
        }

        //Generate the imposter textures.
        public void GenerateTextures() {
            //Set up the render texture
            if (gbufferAlbedo == null || !gbufferAlbedo.IsCreated()) {
                // Each render texture is reused while it is still created and rebuilt otherwise.
                // Create is called in both cases and allocates it on the GPU if needed.
                gbufferAlbedo = new RenderTexture((imposterTexSize * numAngles), imposterTexSize, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear) {
                    name = name + ": Imposter Albedo",
                    autoGenerateMips = false,
                    useMipMap = true,
                    antiAliasing = 1
                };
            }
            gbufferAlbedo.Create();

            if (gbufferSpecular == null || !gbufferSpecular.IsCreated()) {
                gbufferSpecular = new RenderTexture((imposterTexSize * numAngles), imposterTexSize, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear) {
                    name = name + ": Imposter Specular",
                    useMipMap = true,
                    autoGenerateMips = false,
                    antiAliasing = 1
                };
            }
            gbufferSpecular.Create();

            if (gbufferNormal == null || !gbufferNormal.IsCreated()) {
                gbufferNormal = new RenderTexture((imposterTexSize * numAngles), imposterTexSize, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear) {
                    name = name + ": Imposter Normal",
                    useMipMap = true,
                    autoGenerateMips = false,
                    antiAliasing = 1
                };
            }
            gbufferNormal.Create();

            // Order matters: the render textures must exist before RenderCamera runs, and the
            // copies happen only after all three passes are rendered.
            RenderCamera();

            CopyTexture(gbufferAlbedo, imposterAlbedoTex);
            CopyTexture(gbufferSpecular, imposterSpecularTex);
            CopyTexture(gbufferNormal, imposterNormalTex);

            // The material samples the render textures themselves; the Texture2D copies are
            // reachable only through the public properties.
            imposterMaterial.SetTexture("_MainTex", gbufferAlbedo);
            imposterMaterial.SetTexture("_MetallicGlossMap", gbufferSpecular);
            imposterMaterial.SetTexture("_BumpMap", gbufferNormal);

        }

        /// <summary>
        /// Destroys the three render textures and imposterMaterial immediately; afterwards
        /// TextureCreated returns false.
        /// </summary>
        public void CleanupTextures() {
            if (gbufferAlbedo != null) {
                Object.DestroyImmediate(gbufferAlbedo);
                gbufferAlbedo = null;
            }
            if (gbufferSpecular != null) {
                Object.DestroyImmediate(gbufferSpecular);
                gbufferSpecular = null;
            }
            if (gbufferNormal != null) {
                Object.DestroyImmediate(gbufferNormal);
                gbufferNormal = null;
            }
            if (imposterMaterial != null) {
                Object.DestroyImmediate(imposterMaterial);
                imposterMaterial = null;
            }
        }
    }
}
