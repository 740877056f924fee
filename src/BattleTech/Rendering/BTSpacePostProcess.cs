/*
 * Draws lens-flare quads for the flares that BTFlare.FlareManager reports, using a command buffer
 * attached to this object's camera after forward transparent rendering. OnEnable attaches the
 * buffer. Each frame, OnPreCull turns on the global _SPACE shader keyword and rebuilds the buffer
 * with DrawFlares, and OnPostRender turns the keyword off, so it is set only around this camera's
 * render. OnDisable destroys the flare material and detaches the buffer, keeping the buffer object
 * for the next enable.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class BTSpacePostProcess : MonoBehaviour
    {
        public BTPostProcess.FlareSettings flareSettings;

        public Texture2D flareCoreTex;

        public Texture2D flareHorizontalTex;

        static readonly CameraEvent flareEvent = CameraEvent.AfterForwardAlpha;
        

        Camera _mainCamera;
        CommandBuffer _flareBuffer;
        MaterialPropertyBlock _flarePropertyBlock;
        Material _flareMaterial;
        private Camera mainCamera
        {
            get
            {
                if (_mainCamera == null)
                    _mainCamera = GetComponent<Camera>();

                return _mainCamera;
            }
        }
        private CommandBuffer flareBuffer
        {
            get
            {
                if (_flareBuffer == null)
                {
                    _flareBuffer = new CommandBuffer();
                    _flareBuffer.name = "Flare Command Buffer";
                }

                return _flareBuffer;
            }
        }
        private MaterialPropertyBlock flarePropertyBlock
        {
            get
            {
                if (_flarePropertyBlock == null)
                    _flarePropertyBlock = new MaterialPropertyBlock();

                return _flarePropertyBlock;
            }
        }
        /// <summary>
        /// Created on first use from the hidden flare shader and destroyed in OnDisable, so the
        /// first draw after re-enabling makes a new one.
        /// </summary>
        private Material flareMaterial
        {
            get
            {
                if (_flareMaterial == null)
                {
                    _flareMaterial = new Material(Shader.Find("Hidden/BT-LensFlare"));
                    _flareMaterial.enableInstancing = false;
                }

                return _flareMaterial;
            }
        }

        /// <summary>
        /// Property IDs are looked up once, so the per-frame rebuild avoids string lookups.
        /// </summary>
        private static class Uniforms
        {
            internal static int _FlareProps = Shader.PropertyToID("_FlareProps");
            internal static int _FlareTex = Shader.PropertyToID("_FlareTex");
            internal static int _FlareScale = Shader.PropertyToID("_FlareScale");
            internal static int _FlareColor = Shader.PropertyToID("_FlareColor");
            internal static int _FlareShape = Shader.PropertyToID("_FlareShape");
        }

        private void DrawFlares()
        {
            // Clearing first means a frame with no flares leaves the buffer empty instead of
            // replaying the last frame's draws.
            flareBuffer.Clear();

            if (BTFlare.FlareManager.flareCount == 0)
                return;

            Vector4[] flareProps;
            Vector4[] flareShapes;
            // Transforms, props and shapes are parallel arrays, and both loops index props and
            // shapes by the transform index.
            Matrix4x4[] flareTransforms = BTFlare.FlareManager.GetFlares(out flareProps, out flareShapes);

            if (flareSettings.showCores && flareCoreTex != null)
            {
                // Globals recorded in the buffer take effect in order when it executes, so each
                // DrawMesh sees the scale, texture, props and shape set just before it. Cores use
                // scale (2, 2) and shader pass 0.
                flareBuffer.SetGlobalVector(Uniforms._FlareScale, new Vector4(2, 2));
                flareBuffer.SetGlobalTexture(Uniforms._FlareTex, flareCoreTex);

                for (int i = 0; i < flareTransforms.Length; i++)
                {
                    flareBuffer.SetGlobalVector(Uniforms._FlareProps, flareProps[i]);
                    flareBuffer.SetGlobalVector(Uniforms._FlareShape, flareShapes[i]);
                    flareBuffer.DrawMesh(BTPostProcess.quadMesh, flareTransforms[i], flareMaterial, 0, 0);
                }
            }

            if (flareSettings.streakMode == BTPostProcess.FlareStreakMode.Horizontal
                || (flareSettings.streakMode == BTPostProcess.FlareStreakMode.HorizAndVert) && flareHorizontalTex != null)
            {
                // Streaks use the wider scale (20, 4) and shader pass 1 of the same material.
                flareBuffer.SetGlobalVector(Uniforms._FlareScale, new Vector4(20, 4));
                flareBuffer.SetGlobalTexture(Uniforms._FlareTex, flareHorizontalTex);

                for (int i = 0; i < flareTransforms.Length; i++)
                {
                    flareBuffer.SetGlobalVector(Uniforms._FlareProps, flareProps[i]);
                    flareBuffer.SetGlobalVector(Uniforms._FlareShape, flareShapes[i]);
                    flareBuffer.DrawMesh(BTPostProcess.quadMesh, flareTransforms[i], flareMaterial, 0, 1);
                }
            }
        }

        void OnEnable()
        {
            

            // The buffer is attached once per enable and refilled each frame in OnPreCull;
            // OnDisable removes it from the same camera event.
            mainCamera.AddCommandBuffer(flareEvent, flareBuffer);
        }

        void OnPreCull()
        {
            // Shader.EnableKeyword is global, affecting every material until OnPostRender disables
            // it.
            Shader.EnableKeyword("_SPACE");
            DrawFlares();
        }

        void OnPostRender()
        {
            Shader.DisableKeyword("_SPACE");
        }

        void OnDisable()
        {
            if (_flareMaterial != null)
            {
                DestroyImmediate(_flareMaterial);
                _flareMaterial = null;
            }
            

            mainCamera.RemoveCommandBuffer(flareEvent, flareBuffer);
        }
    }
}
