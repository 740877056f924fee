/*
 * Each frame, in the editor as well as in play mode, snaps its object to the terrain grid. When
 * the position differs from the one stored at Start, or updateRaycastHitTest is set, it casts
 * downward rays over a square of cells centred on the object. For each cell it records the height,
 * steepness and guid of an obstruction into raycasthitInfo, with z in the outer loop and x in the
 * inner one.
 */
using System;
using BattleTech;
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class BuildingRayCastHitTester : MonoBehaviour
    {
        public bool updateRaycastHitTest;
        public BuildingRaycastHit[] raycasthitInfo = new BuildingRaycastHit[16];
        private ObstructionGameLogic buildingGameLogic;
        private Vector3 oldPosition;
        private Vector3 newPosition;
        public RaycastHit[] raycastHits;


        void Start()
        {
            newPosition = this.transform.position;
            oldPosition = newPosition;
        }

        void Update()
        {
            // Snapping comes before the comparison, so a drag that snaps back to the same grid
            // point does not start a new test.
            this.transform.position = SnapToTerrain.GetTerrainGridSnapPosition(this.transform.position);
            newPosition = this.transform.position;
            if (newPosition != oldPosition)
            {
                updateRaycastHitTest = true;
            }
            if (updateRaycastHitTest)
            {
                updateRaycastHitTest = false;
                UpdateRaycasts();
            }

        }

        private void UpdateRaycasts()
        {
            const float y = 1000.0f;
            
            // Rays start at a height of 1000 and point down, so nothing above that height is hit.
            Vector3 ori = new Vector3(0.0f, y, 0.0f);  
            Vector3 tmpStart = Vector3.zero;
            var tmpRaycast = new RaycastHit();
            Ray ray = new Ray();
            int idx = 0;
            // Offsets run from -cellSize/2 up to, but not including, cellSize/2 after integer
            // division, so a cellSize of 4 gives -2, -1, 0 and 1; cellSize squared entries are
            // written, which raycasthitInfo must be able to hold.
            for (int z = -MapMetaDataExporter.cellSize / 2; z < MapMetaDataExporter.cellSize / 2; ++z)
            {
                ori.z = this.transform.position.z + z;
                for (int x = -MapMetaDataExporter.cellSize / 2; x < MapMetaDataExporter.cellSize / 2; ++x)
                {
                    ori.x = this.transform.position.x + x;
                    
                    raycastHits = Physics.RaycastAll(ori, Vector3.down);
                
                    bool hitSomething = false;
                    // Each cell starts cleared, so a cell whose ray meets no obstruction reports
                    // height 0, steepness 0 and an empty guid.
                    raycasthitInfo[idx].buildingHeight = 0;
                    raycasthitInfo[idx].buildingSteepness = 0;
                    raycasthitInfo[idx].buildingGuid = String.Empty;
                    for(int i = 0;i < raycastHits.Length;++i) {
                        // Hits with no ObstructionGameLogic on the object or a parent are skipped;
                        // when several obstructions are hit, the last one in the returned array
                        // sets the cell's values.
                        var oglis = raycastHits [i].transform.GetComponentsInParent<ObstructionGameLogic>();
                        buildingGameLogic = oglis.Length > 0 ? oglis[0] : null;
                        if (buildingGameLogic == null) continue;    //No obstruction game logic => no obstruction
                        
                        if (buildingGameLogic.isBridge)
                        {
                            //We hit the bridge, do a ray towards the bottom area to test what building is at bottom
                            tmpStart.z = this.transform.position.z + z;
                            tmpStart.x = this.transform.position.x + x;
                            // The upward ray starts at height 0, because tmpStart.y is never set,
                            // and is tested only against the bridge's own collider up to the
                            // downward hit's height; on success the recorded height and slope
                            // become the bridge's underside.
                            ray.direction = Vector3.up;
                            ray.origin = tmpStart;
                            if (raycastHits[i].collider.Raycast(ray, out tmpRaycast, raycastHits[i].point.y))
                            {
                                raycastHits[i] = tmpRaycast;
                            }
                        }
                        
                        if (buildingGameLogic != null)
                        {
                            hitSomething = true;
                            var buildingNormal = raycastHits[i].normal;
                            raycasthitInfo[idx].buildingHeight = raycastHits[i].point.y;
                            // Steepness is the angle of the normal from vertical in degrees:
                            // normal (0,1,0) gives 0, a wall normal (1,0,0) gives 90, and (1,1,0)
                            // gives 45.
                            raycasthitInfo[idx].buildingSteepness = 90.0f - Mathf.Rad2Deg * Mathf.Atan2(buildingNormal.y, Mathf.Sqrt(buildingNormal.x * buildingNormal.x + buildingNormal.z * buildingNormal.z));
                            raycasthitInfo[idx].buildingGuid = buildingGameLogic.encounterObjectGuid; 
                        }
                        else if (!hitSomething)
                        {
                            raycasthitInfo[idx].buildingHeight = 0;
                            raycasthitInfo[idx].buildingSteepness = 0;
                            raycasthitInfo[idx].buildingGuid = String.Empty;
                        }
                    }
                    ++idx;
                }
            }
        }
    }
}
