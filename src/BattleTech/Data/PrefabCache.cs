/*
 * Pools prefab assets and their instantiated GameObjects by string id. Callers register a prefab
 * with AddPrefabToPool, then PooledInstantiate hands back a parked instance if one exists or
 * clones the prefab otherwise. PoolGameObject parks an instance again, deactivated under a hidden
 * root. The pose of the first clone made for each id is recorded as an RST and reapplied to every
 * reused instance, so recycled objects drop whatever transform they had while in use.
 * PrecachePrefab fills the pool ahead of use, and the Remove and Clear methods destroy parked
 * instances.
 */
namespace BattleTech.Data
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class PrefabCache : MonoBehaviour
    {
        /// <summary>
        /// Parked, inactive instances per id; PooledInstantiate takes from the front and
        /// PoolGameObject appends at the back, so reuse is first-in first-out.
        /// </summary>
        private Dictionary<string, LinkedList<GameObject>> gameObjectPool = new Dictionary<string, LinkedList<GameObject>>();
        /// <summary>
        /// Source prefab or asset per id, cloned when no parked instance is available.
        /// </summary>
        private Dictionary<string, Object> prefabPool = new Dictionary<string, Object>();
        private Transform inactivePooledGameObjectRoot;

        /// <summary>
        /// Pose captured from the first clone of each id; entries are added once and no method here
        /// removes them.
        /// </summary>
        private Dictionary<string, RST> gameObjectRST = new Dictionary<string, RST>();

        private void Awake()
        {
            var poolRoot = new GameObject("PooledGameObjects");

            inactivePooledGameObjectRoot = poolRoot.transform;
            inactivePooledGameObjectRoot.SetParent(transform);
            // The root sits under this component's object and is itself inactive, so parked
            // children stay inactive in the hierarchy even if something reactivates them directly.
            poolRoot.SetActive(false);
        }

        /// <summary>
        /// A duplicate id keeps the first prefab; the new one is ignored.
        /// </summary>
        public void AddPrefabToPool(string id, Object prefab)
        {
            if (!prefabPool.ContainsKey(id))
            {
                prefabPool.Add(id, prefab);
            }
        }

        public bool IsPrefabInPool(string id)
        {
            return prefabPool.ContainsKey(id);
        }

        public Object GetPooledPrefab(string id)
        {
            return !prefabPool.ContainsKey(id) ? null : prefabPool[id];
        }

        /// <summary>
        /// Returns true if either a parked list or a prefab existed for the id. Both the parked
        /// instances and the prefab object itself go to Destroy, which Unity carries out at the end
        /// of the frame; instances already handed out are not tracked and survive.
        /// </summary>
        public bool RemovePooledPrefab(string id)
        {
            bool found = false;

            if (gameObjectPool.TryGetValue(id, out LinkedList<GameObject> instances))
            {
                found = true;

                gameObjectPool.Remove(id);

                foreach (var go in instances)
                {                    
                    Destroy(go);
                }

                instances.Clear();
            }

            if (prefabPool.TryGetValue(id, out Object prefab))
            {
                found = true;

                prefabPool.Remove(id);
                Destroy(prefab);
            }

            return found;
        }

        /// <summary>
        /// Reuse is skipped when forceInstantiate is true or the id's list is empty; then the
        /// prefab is cloned, and null comes back when no prefab is registered.
        /// </summary>
        public GameObject PooledInstantiate(string id,
            Vector3? position = null,
            Quaternion? rotation = null,
            Transform parent = null, bool forceInstantiate = false)
        {
            if (!forceInstantiate && gameObjectPool.TryGetValue(id, out LinkedList<GameObject> instances))
            {
                if (instances.Count > 0)
                {
                    var go = instances.First.Value;
                    instances.RemoveFirst();
                    // Detaching first makes the object a root, which
                    // SceneManager.MoveGameObjectToScene requires.
                    go.transform.SetParent(null);

                    // Restores the recorded pose, discarding whatever transform the instance had
                    // when it was parked.
                    gameObjectRST[id].Apply(go);

                    go.SetActive(true);
                    
                    // With a parent, the position and rotation arguments are ignored; SetParent's
                    // default keeps the restored pose in world space.
                    if (parent != null)
                    {
                        var current = go.scene;
                        var target = parent.gameObject.scene;
                        // The move is skipped when the parent lives in the DontDestroyOnLoad scene
                        // or a scene with the same name; scenes are compared by name, not
                        // identity.
                        if (current.name != target.name && target.name != "DontDestroyOnLoad")
                        {
                            SceneManager.MoveGameObjectToScene(go, parent.gameObject.scene);
                        }

                        go.transform.SetParent(parent);
                    }
                    else
                    {
                        go.transform.SetParent(null);

                        if (position != null)
                        {
                            go.transform.position = position.Value;
                        }

                        if (rotation != null)
                        {
                            go.transform.rotation = rotation.Value;
                        }

                        // Without a parent the object leaves the scene it was parked in and joins
                        // the active scene.
                        SceneManager.MoveGameObjectToScene(go, SceneManager.GetActiveScene());
                    }
                    return go;
                }
            }

            if (prefabPool.TryGetValue(id, out Object prefab))
            {
                GameObject go;
                
                if (position != null || rotation != null)
                {
                    // Either argument may be given alone; the missing one falls back to the
                    // prefab's own transform, so a position alone keeps the prefab's rotation.
                    var t = (prefab as GameObject).transform;
                    go = Instantiate(prefab,
                        position != null ? position.Value : t.position, 
                        rotation != null ? rotation.Value : t.rotation
                        ) as GameObject;
                }
                else
                {
                    go = Instantiate(prefab) as GameObject;
                }

                // Records the pose only for the first clone of this id; if position or rotation
                // were passed, that pose includes them and every later reuse restores it.
                CreateObjectRST(id, go);

                if (parent != null)
                {
                    var current = go.scene;
                    var target = parent.gameObject.scene;
                    if (current.name != target.name && target.name != "DontDestroyOnLoad")
                    {
                        SceneManager.MoveGameObjectToScene(go, parent.gameObject.scene);
                    }

                    go.transform.SetParent(parent);
                }
                else
                {
                    go.transform.SetParent(null);
                    SceneManager.MoveGameObjectToScene(go, SceneManager.GetActiveScene());
                }


                return go;                
            }

            return null;
        }

        /// <summary>
        /// Takes one instance through the normal path, which may reuse a parked one, then
        /// force-clones the rest and parks all of them; for example, count 3 parks the first
        /// instance plus two new clones. Returns false when nothing is registered for the id.
        /// </summary>
        public bool PrecachePrefab(string id, int count)
        {
            var firstInstance = this.PooledInstantiate(id);
            if (firstInstance != null)
            {
                for (var i = 0; i < count; i++)
                {
                    var instance = i == 0 ? firstInstance : this.PooledInstantiate(id, forceInstantiate: true);
                    this.PoolGameObject(id, instance);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        private void CreateObjectRST(string id, GameObject instance)
        {            
            if (!gameObjectRST.ContainsKey(id))
            {
                var rst = new RST(instance);
                gameObjectRST.Add(id, rst);    
            }
        }

        /// <summary>
        /// No duplicate check: parking the same object twice puts it in the list twice.
        /// </summary>
        public void PoolGameObject(string id, GameObject gameObj)
        {
            if (!gameObjectPool.TryGetValue(id, out LinkedList<GameObject> instances))
            {
                instances = new LinkedList<GameObject>();
                gameObjectPool.Add(id, instances);
            }

            instances.AddLast(gameObj);
            
            gameObj.SetActive(false);

            // SetParent keeps world position, so the parked object holds its last pose until reuse
            // reapplies the RST.
            gameObj.transform.SetParent(inactivePooledGameObjectRoot);
        }

        /// <summary>
        /// Unlike RemovePooledPrefab, prefabs are only dropped from the dictionary, not destroyed;
        /// parked instances are destroyed.
        /// </summary>
        public void Clear()
        {
            prefabPool.Clear();

            foreach (var list in gameObjectPool.Values)
            {
                foreach (var go in list)
                {
                    Destroy(go);
                }
                list.Clear();
            }

            gameObjectPool.Clear();
        }

        /// <summary>
        /// Same per-id effect as Clear: prefab references are dropped without being destroyed,
        /// parked instances are destroyed, and unknown names are skipped.
        /// </summary>
        public void ClearPrefabs(IEnumerable<string> prefabNames)
        {
            foreach (var prefabName in prefabNames)
            {
                prefabPool.Remove(prefabName);

                LinkedList<GameObject> instances = null;
                if (gameObjectPool.TryGetValue(prefabName, out instances))
                {
                    foreach (var go in instances)
                    {
                        Destroy(go);
                    }
                    instances.Clear();
                    gameObjectPool.Remove(prefabName);
                }
            }
        }

        /// <summary>
        /// Snapshot of an instance's pose: world rotation and position plus local scale, and for UI
        /// objects the RectTransform anchors and size.
        /// </summary>
        public struct RST
        {
            public Quaternion rotation;
            public Vector3 scale;
            public Vector3 position;
            public Vector2 anchorMin;
            public Vector2 anchorMax;
            public Vector2 sizeDelta;

            public RST(GameObject go)
            {
                var t = go.transform;
                rotation = t.rotation;
                scale = t.localScale;

                var rt = go.GetComponent<RectTransform>();
                if (rt != null)
                {
                    position = rt.position;
                    anchorMin = rt.anchorMin;
                    anchorMax = rt.anchorMax;
                    sizeDelta = rt.sizeDelta;
                }
                else
                {
                    // Non-UI objects get zero anchors and size, which Apply never writes to them.
                    position = t.position;
                    anchorMin = Vector2.zero;
                    anchorMax = Vector2.zero;
                    sizeDelta = Vector2.zero;
                }
            }

            public void Apply(GameObject go)
            {
                var t = go.transform;
                
                // Apply checks the target's own RectTransform, so the anchor and size fields are
                // written only to UI objects.
                var rt = go.GetComponent<RectTransform>();
                if (rt == null)
                {
                    t.position = position;
                }
                else
                {
                    rt.position = position;
                    rt.anchorMin = anchorMin;
                    rt.anchorMax = anchorMax;
                    rt.sizeDelta = sizeDelta;
                }

                t.rotation = rotation;
                t.localScale = scale;
            }
        }
    }
}
