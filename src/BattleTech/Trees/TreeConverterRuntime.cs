/*
 * Replaces the active terrain's painted trees with ordinary GameObjects when the component is
 * enabled. One proxy is instantiated per tree prototype, and each tree instance is cloned from its
 * prototype's proxy. Each clone is placed and scaled in world space and parented under
 * GAME/Parent_Terrain_Trees, which GetTreeParent finds or builds. The terrain's tree distance is
 * then set to 0 so the terrain stops drawing its own trees, and the proxies are destroyed.
 */
using UnityEngine;

namespace BattleTech.Trees {
    public class TreeConverterRuntime : MonoBehaviour {
        /// <summary>
        /// Returns the shared parent. When the path is missing, it reuses a root GAME object or
        /// creates one, then adds a new Parent_Terrain_Trees under it.
        /// </summary>
        public static GameObject GetTreeParent() {
            var parentTrees = GameObject.Find("GAME/Parent_Terrain_Trees");

            if (parentTrees == null) {
                GameObject parentGame = GameObject.Find("GAME");

                if (parentGame == null) {
                    parentGame = new GameObject("GAME");
                }

                parentTrees = new GameObject("Parent_Terrain_Trees");
                    
                // add the GAME object
                parentTrees.transform.parent = parentGame.transform;
            }
            return parentTrees;
        }

        void OnEnable() {
            Terrain terrain = Terrain.activeTerrain;
            
            if (terrain == null) {
                return;
            }

            TerrainData terrainData = terrain.terrainData;
            
            // With no terrain or no painted trees, the terrain is left untouched, including its
            // tree distance.
            if (terrainData.treeInstances.Length == 0) {
                return;
            }
                
            TreeInstance[] treeInstances = terrainData.treeInstances;
            TreePrototype[] treePrototypes = terrainData.treePrototypes;
            
            Debug.Log("There are " + terrainData.treeInstances.Length + " trees");

            var parent = GetTreeParent();
            
            // instantiate them all as the styles we plan to replace
            float startTime1 = Time.realtimeSinceStartup;
            // Indexed by prototype index so each tree instance can find its proxy; slots for
            // prototypes without a prefab stay null.
            GameObject[] proxyTreeInstances = new GameObject[ treePrototypes.Length ];
            for( int i = 0; i < treePrototypes.Length; i++ ) {
                if(treePrototypes[i].prefab == null) {
                    continue;
                }

                proxyTreeInstances[ i ] = Instantiate( treePrototypes[ i ].prefab );
                // DontSave keeps these temporary proxies out of saved scenes.
                proxyTreeInstances[ i ].hideFlags = HideFlags.DontSave;
            }
            float endTime1 = Time.realtimeSinceStartup;
            Debug.Log(Time.realtimeSinceStartup);
            Debug.Log("It took " + (endTime1-startTime1) + " seconds to instantiate " + proxyTreeInstances.Length + " tree prefabs");

            Vector3 terrainPos = terrain.GetPosition();
            
            // now loop through all the trees and copy the placement + terrain setup from their prototypes
            for (int i = 0; i < treeInstances.Length; i++) {
                TreeInstance instance = treeInstances[i];
                int treeIndex = instance.prototypeIndex;
                
                // figure out the position
                Vector3 tiPos = Vector3.zero; 
                // Instance positions are normalized to the terrain, so they are scaled by its size
                // and offset by its origin: x 0.25 on a terrain 1000 wide at x -500 gives world x
                // -250.
                tiPos.x = instance.position.x * terrainData.size.x + terrainPos.x;
                tiPos.y = instance.position.y * terrainData.size.y + terrainPos.y;
                tiPos.z = instance.position.z * terrainData.size.z + terrainPos.z;
                
                // figure out the scale
                Vector3 tiScale = Vector3.one;
                // Width scale is used for both horizontal axes, and height scale for y.
                tiScale.x = instance.widthScale;
                tiScale.y = instance.heightScale;
                tiScale.z = instance.widthScale;
                    
                // instantiate the prefab
                if (proxyTreeInstances[ treeIndex ] == null) {
                    continue;
                }
                GameObject prefabInstance = Instantiate(proxyTreeInstances[ treeIndex ]);
                    
                // place & parent it
                prefabInstance.transform.position = tiPos;
                prefabInstance.transform.localScale = tiScale;
                prefabInstance.transform.parent = parent.transform;
            }
            
            float endTime2 = Time.realtimeSinceStartup;
            Debug.Log(Time.realtimeSinceStartup);
            Debug.Log("It took " + (endTime2-endTime1) + " seconds to instantiate and place " + treeInstances.Length  + " trees");

            // set the terrain tree distance to 0 to shut off billboarded tree rendering since we'll instantiate everything in the world
            terrain.treeDistance = 0;
            
            // delete the proxy trees for good
            for( int i = 0; i < proxyTreeInstances.Length; i++ ) {
                // The placed trees are separate clones, so destroying the proxies leaves them in
                // the scene.
                Destroy( proxyTreeInstances[ i ] );
            }
                
            // null the proxy instance array
            proxyTreeInstances = null;
        }
    }
}
