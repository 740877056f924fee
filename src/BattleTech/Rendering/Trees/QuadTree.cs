/*
 * Builds a fixed-depth quadtree over a terrain's horizontal area and uses a Unity CullingGroup to
 * decide which of its leaves get draw processing. The constructor measures the terrain's height
 * range, subdivides the root box down to maxDepth, and gives each leaf one bounding sphere, with
 * the leaf list and the sphere array sharing indices. Placed instances enter through Insert, which
 * hands them to the root QuadTreeNode to route down to a leaf. ProcessDrawCommands forwards only
 * to leaves whose sphere the culling group reports visible, while imposter setup, cleanup and
 * gizmo drawing are passed on to the nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering.Trees {
    public class QuadTree : IDisposable {
        /// <summary>
        /// Number of subdivision levels below the root, giving 4^maxDepth leaves, e.g. 16 for a
        /// depth of 2. A depth of 0 leaves the root undivided and the leaf list empty.
        /// </summary>
        public int maxDepth { get; private set; }

        /// <summary>
        /// Root of the tree; Insert, SetupImposters and Cleanup all start from it.
        /// </summary>
        private QuadTreeNode node;
        private CullingGroup treeCullingGroup;
        private BoundingSphere[] cullingSpheres;
        /// <summary>
        /// Leaves at maxDepth in the order SubdivideQuad reaches them. Index i here is culling
        /// sphere i and culling group index i, so the two must stay in step.
        /// </summary>
        private List<QuadTreeNode> quadTreeNodes = new List<QuadTreeNode>();

        public QuadTree(Terrain terrain, int depth, ref CullingGroup cullingGroup) {
            treeCullingGroup = cullingGroup;
            //Create a new Bounds based on dimentions and position of terrain.
            Bounds bounds = new Bounds();
            bounds.center = terrain.transform.position;
            float size = terrain.terrainData.size.x / 2;
            TerrainData thisTerrainData = terrain.terrainData;

            // Scans the heightmap on a 1025 by 1025 grid with GetHeight to find the lowest and
            // highest terrain points, so the boxes' vertical size follows the terrain's relief.
            float minHeightAtPoints = 2048;
            float maxHeightAtPoints = 0;
            for (int i = 0; i < 1025; i += 1) { //Loop through heightmap points and get max and min heights for accurate quadtree bounds
                for (int j = 0; j < 1025; j += 1) {
                    int x = i;
                    int z = j;
                    float interpolatedHeight = thisTerrainData.GetInterpolatedHeight(i / 1025f, j / 1025f);
                    float height = thisTerrainData.GetHeight(x, z);
                    minHeightAtPoints = Mathf.Min(minHeightAtPoints, height);
                    maxHeightAtPoints = Mathf.Max(maxHeightAtPoints, height);
                }
            }
            // Pads the range by 0.1 on each side. Example: heights from 10 to 50 give 9.9 and
            // 50.1, an average of 30 and a vertical extent of 20.1.
            maxHeightAtPoints += 0.1f;
            minHeightAtPoints -= 0.1f;
            float averageHeightAtPoints = (maxHeightAtPoints + minHeightAtPoints) / 2;
            // The root box is centred on the world origin in x and z, and half the terrain's x
            // size serves as both its x and z extent.
            bounds.center = new Vector3(0, averageHeightAtPoints, 0);
            bounds.extents = new Vector3(size, maxHeightAtPoints - averageHeightAtPoints, size); //Extents are halved size, so we set to entire bounds size.
            // maxDepth has to be set before SubdivideQuad runs, because the recursion stops when
            // it reaches this value.
            maxDepth = depth;
            node = new QuadTreeNode(bounds); //Create the root node with the terrain bounds.
            //Start subdividing the quad tree from the root, going 0 levels deep of subdivisions.
            SubdivideQuad(node, 0);

            // One sphere per leaf, centred on the leaf box, with a radius of twice the leaf's
            // largest extent; extents of 64, 64 and 20 give a radius of 128.
            cullingSpheres = new BoundingSphere[quadTreeNodes.Count];
            for (int i = 0; i < quadTreeNodes.Count; i++) {
                //Create a bounding sphere for accurate object visibility culling.
                var boundingSphere = new BoundingSphere(quadTreeNodes[i].nodeBounds.center, 
                    Mathf.Max(quadTreeNodes[i].nodeBounds.extents.x, quadTreeNodes[i].nodeBounds.extents.y, quadTreeNodes[i].nodeBounds.extents.z) * 2);
                cullingSpheres[i] = boundingSphere;
            }
            // The tree creates and owns this CullingGroup, which is released in Dispose. It is
            // aimed at Camera.main, so its visibility results refer to that camera.
            treeCullingGroup = new CullingGroup();
            treeCullingGroup.SetBoundingSpheres(cullingSpheres);
            treeCullingGroup.SetBoundingSphereCount(cullingSpheres.Length);
            treeCullingGroup.targetCamera = Camera.main;
        }
        //Gizmo drawing for quadtree visualization
        public void DrawTreeGizmos() {
            DrawTreeGizmos(node, 0);
            if (cullingSpheres != null) {
                for (int i = 0; i < cullingSpheres.Length; i++) {
                    Gizmos.DrawSphere(cullingSpheres[i].position, cullingSpheres[i].radius);
                }
            }
        }

        /// <summary>
        /// Recursively draws wire boxes for every node above maxDepth. Nodes at maxDepth only get
        /// the node's own DrawTreeGizmos call, so leaf boxes are not drawn as wire cubes here.
        /// </summary>
        private void DrawTreeGizmos(QuadTreeNode node, int depth) {
            if (depth == maxDepth) {
                node.DrawTreeGizmos();
                return;
            }
            Gizmos.DrawWireCube(node.nodeBounds.center, node.nodeBounds.size);
            node.DrawTreeGizmos();
            depth++;
            for (int i = 0; i < node.children.Length; i++) {
                DrawTreeGizmos(node.children[i], depth);
            }
        }
        
        /// <summary>
        /// Splits a node into four equal-width children that keep the parent's height and centre y,
        /// then recurses until the children are at maxDepth.
        /// </summary>
        private void SubdivideQuad(QuadTreeNode node, int depth) {
            if (depth == maxDepth) {
                return;
            }
            // Child width equals the parent's x extent, and child centres sit a quarter of the
            // parent width away in x and z. Example: a root with x extent 512 gives children 512
            // wide, centred 256 off in each direction.
            float newSize = node.nodeBounds.extents.x;
            float extents = newSize / 2;
            //The 4 new children nodes, with bounds going from top-right clockwise.
            Bounds TR = new Bounds(node.nodeBounds.center + new Vector3(extents, 0, extents), new Vector3(newSize, node.nodeBounds.size.y, newSize));
            Bounds BR = new Bounds(node.nodeBounds.center + new Vector3(extents, 0, -extents), new Vector3(newSize, node.nodeBounds.size.y, newSize));
            Bounds BL = new Bounds(node.nodeBounds.center + new Vector3(-extents, 0, extents), new Vector3(newSize, node.nodeBounds.size.y, newSize));
            Bounds TL = new Bounds(node.nodeBounds.center + new Vector3(-extents, 0, -extents), new Vector3(newSize, node.nodeBounds.size.y, newSize));
            // The array order is TR, BR, BL, TL as built above. This order sets the leaf order and
            // therefore the culling sphere indices.
            node.children = new QuadTreeNode[4];
            node.children[0] = new QuadTreeNode(TR);
            node.children[1] = new QuadTreeNode(BR);
            node.children[2] = new QuadTreeNode(BL);
            node.children[3] = new QuadTreeNode(TL);
            node.hasChildren = true;
            depth++;
            // Only leaves are collected, four at a time per parent, in depth-first order.
            if (depth == maxDepth) { //If the next depth to subdivide is the max depth, stop the recursion.
                quadTreeNodes.Add(node.children[0]);
                quadTreeNodes.Add(node.children[1]);
                quadTreeNodes.Add(node.children[2]);
                quadTreeNodes.Add(node.children[3]);
                return;
            }
            for (int i = 0; i < 4; i++) {
                SubdivideQuad(node.children[i], depth);
            }
        }

        /// <summary>
        /// Passes the instance to the root, which descends by pos to a leaf.
        /// </summary>
        public void Insert(QuadTreePrototype prototype, Matrix4x4 trs, Vector3 pos, Quaternion rot, Vector3 scale) {
            node.Insert(prototype, trs, pos, rot, scale);
        }

        /// <summary>
        /// Visibility comes from the CullingGroup's last culling pass, not from cameraPlanes. The
        /// planes and the other arguments are used by each leaf for its own frustum test and
        /// distance banding.
        /// </summary>
        public void ProcessDrawCommands(Plane[] cameraPlanes, Vector3 cameraPosition, float distanceRange, Camera thisCamera) {
            for (int i = 0; i < cullingSpheres.Length; i++) {
                if (treeCullingGroup.IsVisible(i)) {
                    quadTreeNodes[i].ProcessDrawCommands(cameraPlanes, cameraPosition, distanceRange, thisCamera);
                }
            }
        }

        public void SetupImposters() {
            node.SetupImposters();
        }

        /// <summary>
        /// Releases only the CullingGroup. Node data and the leaf list are released by Cleanup, so
        /// both calls are needed to tear the tree down.
        /// </summary>
        public void Dispose() {
            if (treeCullingGroup != null) {
                treeCullingGroup.Dispose();
                treeCullingGroup = null;
            }
        }

        /// <summary>
        /// Cleans per-prototype data through the node tree, then empties the leaf list;
        /// cullingSpheres and the culling group are left as they are.
        /// </summary>
        public void Cleanup() {
            node.Cleanup();
            if (quadTreeNodes != null) {
                quadTreeNodes.Clear();
            }
        }

        /// <summary>
        /// Walks the leaf list rather than the tree, so it reaches only leaves. SetupImposters
        /// walks from the root and ends up at the same leaf data.
        /// </summary>
        internal void InitializeImposters() {
            for (int i = 0; i < quadTreeNodes.Count; i++) {
                quadTreeNodes[i].InitializeImposters();
            }
        }
    }
}
