/*
 * Registers each movement dot with ElementManager. For each dot type, it captures the first seen
 * material and mesh into static arrays, which ElementManager reads to draw all dots of that type
 * in one instanced call. The arrays are shared by all instances and persist until ClearStaticData
 * resets them.
 */
namespace BattleTech.Rendering.UI
{

    using UnityEngine;
    using ZENVORIA;
    using BattleTech.UI;

    public class UIMovementDot : MonoBehaviour
    {
        public MovementDotMgr.DotType type;

        private bool dotAdded;

        private static Material[] materials;

        private static Mesh[] meshes;

        public static void ClearStaticData()
        {
            materials = null;
            meshes = null;
        }

        /// <summary>
        /// The type's integer value indexes arrays of seven, so it must lie in 0 to 6. Only an
        /// empty slot is filled, and the captured shared material gets instancing enabled, which
        /// changes it for every renderer using it.
        /// </summary>
        private void CheckArrays()
        {
            int index = (int)type;

            if (materials == null)
            {
                materials = new Material[7];
            }

            if (meshes == null)
            {
                meshes = new Mesh[7];
            }

            if (materials[index] == null)
            {
                materials[index] = this.gameObject.GetComponent<MeshRenderer>().sharedMaterial;
                materials[index].enableInstancing = true;
            }

            if (meshes[index] == null)
            {
                meshes[index] = this.gameObject.GetComponent<MeshFilter>().sharedMesh;
            }
        }

        /// <summary>
        /// Returns null until some dot has been enabled.
        /// </summary>
        public static Material GetMaterial(int index)
        {
            if (materials == null)
            {
                return null;
            }

            return materials[index];
        }

        public static Mesh GetMesh(int index)
        {
            if (meshes == null)
            {
                return null;
            }

            return meshes[index];
        }

        private void Awake()
        {
            this.dotAdded = false;
        }

        private void OnEnable()
        {
            if (!this.dotAdded)
            {
                // Registration happens before the capture; both run once per enable cycle, guarded
                // by dotAdded.
                this.dotAdded = ElementManager.Instance.Add(this);
                CheckArrays();
            }
        }

        private void OnDisable()
        {
            if (this.dotAdded)
            {
                this.dotAdded = false;
                ElementManager.Instance.Remove(this);
            }
        }
    }
}
