/*
 * Keeps a shared static list of the occlusion volumes that Unity currently reports as visible, and
 * lets a caller add instanced draws of a given mesh for those volumes to a command buffer. Each
 * volume carries a MeshRenderer with the DecalMeshEmpty mesh and no materials, because a renderer
 * is what makes Unity send OnBecameVisible and OnBecameInvisible. Those callbacks, plus OnDisable,
 * add the volume to the controller list or remove it, and the isVisible flag stops a volume being
 * added twice. ProcessCommandBuffer copies transforms and falloff values into fixed scratch arrays
 * and draws them in batches capped by a platform instance limit.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
using System.Collections.Generic;
using BattleTech;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class BTOcclusionVolume : MonoBehaviour
    {
        MeshRenderer meshRenderer;
        MeshFilter meshFilter;

        /// <summary>
        /// Assigned to the renderer's materials in SetupVolume so the renderer holds no materials
        /// at all.
        /// </summary>
        private static Material[] nullMaterial = new Material[0];
        /// <summary>
        /// Applied to the generated MeshFilter and MeshRenderer so they stay out of the inspector.
        /// </summary>
        private static HideFlags hideFlags = HideFlags.HideInInspector;

        /// <summary>
        /// Changed only by VolumeVisible and VolumeInvisible, so it always matches whether this
        /// volume is in the controller list.
        /// </summary>
        protected bool isVisible = false;

        /// <summary>
        /// Copied per instance into the _BT_OcclusionFalloff array when the volume is drawn.
        /// </summary>
        [Range(0.0f, 1.0f)]
        public float falloff = 0.5f;

        private static class Uniforms
        {
            internal static readonly int _BT_OcclusionFalloff = Shader.PropertyToID("_BT_OcclusionFalloff");
        }

        /// <summary>
        /// Read from the renderer, so SetupVolume must have run first.
        /// </summary>
        public Matrix4x4 worldToLocalMatrix
        {
            get { return meshRenderer.worldToLocalMatrix; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return meshRenderer.localToWorldMatrix; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
        }

        // Utility
        public static class OcclusionController
        {
            private static MaterialPropertyBlock scratchMPB;
            private static List<BTOcclusionVolume> volumeList;

            private static int MaxInstances
            {
                get
                {
                    // Per-draw instance cap: 125 on Metal and OpenGLCore, 500 on other graphics
                    // APIs.
                    if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.Metal || SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLCore)
                        return 125;
                    else
                        return 500;
                }
            }

            /// <summary>
            /// Sized once when the class initializes, and the batching loop flushes before count
            /// can pass MaxInstances.
            /// </summary>
            private static Matrix4x4[] scratchTrs = new Matrix4x4[MaxInstances];
            private static float[] scratchFloat = new float[MaxInstances];

            private static Material occlusionMaterial;

            public static void ProcessCommandBuffer(CommandBuffer buf, Camera camera, Mesh mesh)
            {
                // Nothing is drawn until some volume has been added, or after every volume has
                // been removed.
                if (volumeList == null)
                    return;

                if (volumeList.Count == 0)
                {
                    return;
                }

                // Created on the first draw with instancing enabled, then reused by every later
                // call.
                if (occlusionMaterial == null)
                {
                    occlusionMaterial = new Material(Shader.Find("Hidden/BT-OcclusionVolume"));
                    occlusionMaterial.enableInstancing = true;
                }

                if (scratchMPB == null)
                    scratchMPB = new MaterialPropertyBlock();

                int count = 0;

                // Visible volumes are appended, and a batch is flushed when it is full or the last
                // volume is reached; for example, 300 visible volumes on Metal give draws of 125,
                // 125 and 50.
                for (int i=0; i<volumeList.Count; i++)
                {
                    if (volumeList[i].IsVisible)
                    {
                        scratchTrs[count] = volumeList[i].transform.localToWorldMatrix;
                        scratchFloat[count] = volumeList[i].falloff;
                        count++;
                    }

                    if (count == MaxInstances || i == volumeList.Count - 1)
                    {
                        // Cleared first so the block holds only the current batch; entries past
                        // count may remain from a previous batch, but only count instances are
                        // drawn.
                        scratchMPB.Clear();
                        scratchMPB.SetFloatArray(Uniforms._BT_OcclusionFalloff, scratchFloat);
                        buf.DrawMeshInstanced(mesh, 0, occlusionMaterial, 0, scratchTrs, count, scratchMPB);
                        count = 0;
                    }
                }
            }

            internal static void Add(BTOcclusionVolume volume)
            {
                if (volumeList == null)
                    volumeList = new List<BTOcclusionVolume>();

                // Duplicates are not checked here; the isVisible guard in VolumeVisible prevents
                // them.
                volumeList.Add(volume);
            }

            internal static void Remove(BTOcclusionVolume volume)
            {
                if (volumeList == null)
                    return;

                // Removes the volume only if it is present, so removing an unlisted volume does
                // nothing.
                if (volumeList.Contains(volume))
                {
                    volumeList.Remove(volume);
                }
            }
        }

        // Behaviour implementations
        private void SetupVolume()
        {
            // Reuses existing components or adds missing ones; this runs from Awake, OnEnable and
            // OnValidate, so repeated calls must leave the same result.
            if (meshFilter == null)
                meshFilter = gameObject.GetComponent<MeshFilter>();

            if (meshFilter == null)
            {
                //create new meshfilter
                meshFilter = gameObject.AddComponent<MeshFilter>();
            }

            if (meshRenderer == null)
                meshRenderer = gameObject.GetComponent<MeshRenderer>();

            if (meshRenderer == null)
            {
                //create new meshrenderer
                meshRenderer = gameObject.AddComponent<MeshRenderer>();
            }

            // The mesh is reset on every setup, replacing any mesh assigned in the editor.
            meshFilter.sharedMesh = BTDecal.DecalMesh.DecalMeshEmpty;
            meshFilter.hideFlags = hideFlags;
            meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
            meshRenderer.receiveShadows = false;
            meshRenderer.lightProbeUsage = LightProbeUsage.Off;
            meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            meshRenderer.hideFlags = hideFlags;
            meshRenderer.material = null;
            meshRenderer.materials = nullMaterial;
        }

        private void VolumeVisible()
        {
            // Restores the expected mesh if it was replaced, even when the volume is already
            // registered.
            if (meshFilter.sharedMesh != BTDecal.DecalMesh.DecalMeshEmpty)
                meshFilter.sharedMesh = BTDecal.DecalMesh.DecalMeshEmpty;

            if (isVisible)
                return;

            isVisible = true;

            BTOcclusionVolume.OcclusionController.Add(this);
        }

        private void VolumeInvisible()
        {
            if (!isVisible)
                return;

            isVisible = false;

            BTOcclusionVolume.OcclusionController.Remove(this);
        }

        #region Unity Messages

        private void Awake()
        {
            SetupVolume();
        }

        private void OnEnable()
        {
            SetupVolume();
        }

        private void OnBecameVisible()
        {
            VolumeVisible();
        }

        private void OnBecameInvisible()
        {
            VolumeInvisible();
        }

        private void OnDisable()
        {
            // Disabling removes the volume from the list, so disabled volumes are not drawn.
            VolumeInvisible();
        }

        private void OnValidate()
        {
            SetupVolume();
        }

        private void DrawGizmo(bool selected)
        {
            // Draws the unit cube in local space; the fill is transparent unless the volume is
            // selected.
            Color gizmoColor = new Color(0.7f, 0.7f, 0.7f, 1.0f);

            gizmoColor.a = selected ? 0.1f : 0.0f;
            Gizmos.color = gizmoColor;
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawCube(Vector3.zero, Vector3.one);

            gizmoColor.a = selected ? 0.15f : 0.05f;
            Gizmos.color = gizmoColor;
            Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
        }

        public void OnDrawGizmos()
        {
            DrawGizmo(false);
        }

        public virtual void OnDrawGizmosSelected()
        {
            DrawGizmo(true);
        }
        #endregion
    }
}
