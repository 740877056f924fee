/*
 * Turns the trees painted on the Terrain of this GameObject into a serialized list of world-space
 * placements and transform matrices, each with eight displaced copies. OnEnable runs in the editor
 * too, but rebuilds the list only outside play mode, so in play the list saved with the scene is
 * used as it stands. GatherTrees reads the terrain data through the cached terrain property and
 * scales each normalized tree position by the terrain size. Each copy comes from pushing that
 * position through the fixed fakeTrs table.
 */
using BattleTech.Serialization;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BattleTech.Rendering.Trees {
    [ExecuteInEditMode]
    public class TreeContainer : MonoBehaviour {
        [Serializable]
        public class TreeContainerObject {
            [SerializeField]
            public int treeInstance;
            [SerializeField]
            public Vector3 position;
            [SerializeField]
            public Quaternion rotation;
            [SerializeField]
            public Vector3 lossyScale;
            [SerializeField]
            public Matrix4x4 trs;
            [SerializeField]
            public Vector3[] distantPosition;
            [SerializeField]
            public Matrix4x4[] distantTrs;
        };

        /// <summary>
        /// Eight fixed transforms 2048 units from the origin. The first two mirror x, so the tree
        /// at (100,0,50) maps to (-2148,0,50) and (1948,0,50). The next two mirror z, and the last
        /// four turn 180 degrees about y onto the diagonal offsets.
        /// </summary>
        static Matrix4x4[] fakeTrs = new Matrix4x4[] {
            Matrix4x4.TRS(new Vector3(-2048f,0,0),Quaternion.identity,new Vector3(-1,1,1)),
            Matrix4x4.TRS(new Vector3(2048f,0,0),Quaternion.identity,new Vector3(-1,1,1)),
            Matrix4x4.TRS(new Vector3(0,0,2048f),Quaternion.Euler(0,180,0),new Vector3(-1,1,1)),
            Matrix4x4.TRS(new Vector3(0,0,-2048f),Quaternion.Euler(0,180,0),new Vector3(-1,1,1)),

            Matrix4x4.TRS(new Vector3(-2048f,0,-2048f),Quaternion.Euler(0,180,0),new Vector3(1,1,1)),
            Matrix4x4.TRS(new Vector3(-2048f,0, 2048f),Quaternion.Euler(0,180,0),new Vector3(1,1,1)),
            Matrix4x4.TRS(new Vector3( 2048f,0, 2048f),Quaternion.Euler(0,180,0),new Vector3(1,1,1)),
            Matrix4x4.TRS(new Vector3( 2048f,0,-2048f),Quaternion.Euler(0,180,0),new Vector3(1,1,1))
    };

        private Terrain _terrain;
        /// <summary>
        /// Looks up the Terrain on this GameObject on first use and reuses it after that.
        /// </summary>
        private Terrain terrain {
            get {
                if(_terrain == null) {
                    _terrain = GetComponent<Terrain>();
                }
                return _terrain;
            }
        }

        /// <summary>
        /// Replaced by a new list each time GatherTrees runs; trees without a prefab are left out,
        /// so its indices need not match the terrain's tree indices.
        /// </summary>
        [SerializeField]
        public List<TreeContainerObject> treeList = null;

        void GatherTrees()
        {
            TreeInstance[] terrainTrees = terrain.terrainData.treeInstances;
            TreePrototype[] treePrototypes = terrain.terrainData.treePrototypes;
            treeList = new List<TreeContainerObject>(terrainTrees.Length);
            for (int i = 0; i < terrainTrees.Length; ++i)
            {
                // Skip this tree if it doesn't have a prefab.
                if (treePrototypes[terrainTrees[i].prototypeIndex].prefab == null)
                    continue;

                // Process tree position to put it in world space.
                Vector3 pos = terrainTrees[i].position;
                // Tree positions are normalized to the terrain size, so 0.5 on a terrain 1000 wide
                // becomes 500, and the object's own position is then added.
                pos.x *= terrain.terrainData.size.x;
                pos.y *= terrain.terrainData.size.y;
                pos.z *= terrain.terrainData.size.z;
                pos += this.transform.position;
                // The stored rotation is in radians about the vertical axis, so it is turned into
                // degrees for Euler.
                Quaternion rot = Quaternion.Euler(0f, terrainTrees[i].rotation * Mathf.Rad2Deg, 0f);
                Vector3 scale = new Vector3(terrainTrees[i].widthScale, terrainTrees[i].heightScale, terrainTrees[i].widthScale);
                Matrix4x4 trs = Matrix4x4.TRS(pos, rot, scale);

                TreeContainerObject treeObject = new TreeContainerObject();
                treeObject.treeInstance = terrainTrees[i].prototypeIndex;
                treeObject.position = pos;
                treeObject.rotation = rot;
                treeObject.lossyScale = scale;
                treeObject.trs = trs;

                // Setup the distant copies.
                treeObject.distantPosition = new Vector3[8];
                treeObject.distantTrs = new Matrix4x4[8];
                // Each copy keeps the tree's own rotation and scale; only the position goes
                // through the fakeTrs table.
                for (int j = 0; j < 8; ++j) {
                    treeObject.distantPosition[j] = fakeTrs[j].MultiplyPoint(pos);
                    treeObject.distantTrs[j] = Matrix4x4.TRS(treeObject.distantPosition[j], rot, scale);
                }

                treeList.Add(treeObject);
            }
        }

        /// <summary>
        /// Gathering only in edit mode stores the computed list with the scene, so the terrain data
        /// is not read again in play mode.
        /// </summary>
        void OnEnable() {
            if(!Application.isPlaying) {
                GatherTrees();
            }
        }
    }
}
