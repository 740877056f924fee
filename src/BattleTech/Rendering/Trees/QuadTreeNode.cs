/*
 * Holds one box of the quadtree. Instances inserted by position end up in nodes without children,
 * grouped per prototype in QuadTreeData, and draw, imposter and cleanup calls are passed down the
 * child array to that data. ProcessDrawCommands frustum-tests the box and turns the camera's
 * horizontal distance into a band index and a blend weight. It then either passes these to its own
 * data or recurses into its children.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleTech.Rendering.Trees {
    internal class QuadTreeNode {
        internal Bounds nodeBounds;
        internal QuadTreeNode[] children;
        internal bool hasChildren;
        /// <summary>
        /// Created on the first Insert into a node without children and null everywhere else; the
        /// draw and setup methods check for that.
        /// </summary>
        internal Dictionary<QuadTreePrototype, QuadTreeData> dataDictionary;

        internal QuadTreeNode(Bounds bounds) {
            nodeBounds = bounds;
            children = null;
            hasChildren = false;
        }

        /// <summary>
        /// A node without children stores the instance under its prototype; otherwise the instance
        /// goes to the first child whose bounds contain pos. Containment also checks y, so a
        /// position inside no child's box is not stored.
        /// </summary>
        internal void Insert(QuadTreePrototype prototype, Matrix4x4 trs, Vector3 pos, Quaternion rot, Vector3 scale) {
            if (children == null) {
                // This node is a leaf, insert the object into this node's object dictionary.
                if (dataDictionary == null) {
                    dataDictionary = new Dictionary<QuadTreePrototype, QuadTreeData>();
                }
                if (!dataDictionary.TryGetValue(prototype, out QuadTreeData dataForPrototype)) {
                    dataForPrototype = new QuadTreeData(prototype);
                    dataForPrototype.Insert(trs, pos, rot, scale);
                    dataDictionary.Add(prototype, dataForPrototype);
                }
                else {
                    dataForPrototype.Insert(trs, pos, rot, scale);
                }
            }
            if (children != null) {
                for (int i = 0; i < children.Length; i++) {
                    if (children[i].nodeBounds.Contains(pos)) {
                        children[i].Insert(prototype, trs, pos, rot, scale);
                        break;
                    }
                }
            }
        }

        public void DrawImposters(Matrix4x4 trs, Camera thisCamera) {
            if (dataDictionary == null) {
                return;
            }
            foreach (var prototypeDataPair in dataDictionary) {
                prototypeDataPair.Value.DrawImposters(trs, thisCamera);
            }
        }

        internal void ProcessDrawCommands(Plane[] cameraPlanes, Vector3 cameraPosition, float distanceRange, Camera thisCamera) {
            // Boxes outside the camera frustum are skipped before any distance work.
            if (GeometryUtility.TestPlanesAABB(cameraPlanes, nodeBounds) == false) {
                return;
            }
            if (dataDictionary == null) {
                return;
            }
            // Trace with distanceRange 300 and a box 250 away: normalized 0.833, band 2, dt1 2.2,
            // dt = (2.5 - 2.2) / 0.8 = 0.375, smoothed to about 0.316. dt stays 0 over the first
            // 80% of each band and rises to 1 over its last 20%.
            float distanceToBounds = DistanceToBounds(cameraPosition);
            float normalizedDistance = distanceToBounds / distanceRange;
            int boundsDrawType = Mathf.FloorToInt(normalizedDistance * 3f);
            //We smooth the imposter switching by lerping a value between lod groups
            float dt1 = boundsDrawType + 1 - 0.8f;
            float dt2 = boundsDrawType + 1;
            float dt = normalizedDistance * 3f;
            dt = (dt - dt1) / (dt2 - dt1); //percentage between distance ranges
            dt = Mathf.SmoothStep(0, 1, dt);
            //Finished smoothing
            if (normalizedDistance > 1) {
                //We're fully in imposters, don't query children.
                foreach (var dtPair in dataDictionary) {
                    // Beyond distanceRange the band is 3 or more, and this node's data is drawn
                    // without looking at the children.
                    dtPair.Value.ProcessDrawCommands(dt, normalizedDistance, boundsDrawType, thisCamera, distanceRange);
                }
                return;
            }
            // Set when any child's band value differs from this node's band; the children are then
            // processed one by one, and otherwise this node's own data is drawn. A node without
            // children always draws its own data.
            bool drawTypeSame = false;
            if (children != null) {
                for (int i = 0; i < children.Length; i++) {
                    int boundsDrawCheck = Mathf.FloorToInt(children[i].DistanceToBounds(cameraPosition) * 3f);
                    if (boundsDrawCheck != boundsDrawType) {
                        drawTypeSame = true;
                        break;
                    }
                }
            }
            if (drawTypeSame) {
                for (int i = 0; i < children.Length; i++) {
                    children[i].ProcessDrawCommands(cameraPlanes, cameraPosition, distanceRange, thisCamera);
                }
            }
            else {
                foreach (var dtPair in dataDictionary) {
                    dtPair.Value.ProcessDrawCommands(dt, normalizedDistance, boundsDrawType, thisCamera, distanceRange);
                }
            }
        }

        internal void DrawTreeGizmos() {
        }

        internal void SetupImposters() {
            if (children == null) {
                if (dataDictionary == null) {
                    return;
                }
                foreach (var dtPair in dataDictionary) {
                    dtPair.Value.SetupImposters();
                }
            }
            else {
                for (int i = 0; i < children.Length; i++) {
                    children[i].SetupImposters();
                }
            }
        }

        /// <summary>
        /// Horizontal distance from position to the box centre minus the box's half-diagonal in x
        /// and z, clamped at 0; height is ignored. Example: extents of 64 by 64 give a radius of
        /// about 90.5, so a camera 200 away scores about 109.5.
        /// </summary>
        internal float DistanceToBounds(Vector3 position) {
            float radius = Mathf.Sqrt(Mathf.Pow(nodeBounds.extents.x, 2) + Mathf.Pow(nodeBounds.extents.z, 2));
            float distance = Vector3.Distance(new Vector3(position.x, 0, position.z), new Vector3(nodeBounds.center.x, 0, nodeBounds.center.z));
            return Mathf.Max(0, distance - radius);
        }

        /// <summary>
        /// Cleans every prototype's data in this node, then recurses into all children.
        /// </summary>
        internal void Cleanup() {
            if (dataDictionary != null) {
                foreach (var prototypeDataPair in dataDictionary) {
                    prototypeDataPair.Value.Cleanup();
                }
            }
            if (children != null) {
                for (int i = 0; i < children.Length; i++) {
                    children[i].Cleanup();
                }
            }
        }

        /// <summary>
        /// Works like SetupImposters, but skips null data entries.
        /// </summary>
        internal void InitializeImposters() {
            if (children == null && dataDictionary != null) {
                foreach (var prototypeDataPair in dataDictionary) {
                    if (prototypeDataPair.Value != null) {
                        prototypeDataPair.Value.SetupImposters();
                    }
                }
            }
            else if (children != null) {
                for (int i = 0; i < children.Length; i++) {
                    children[i].InitializeImposters();
                }
            }
        }
    }
}
