using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZENVORIA.Logging;

/// <summary>
/// Object pool depot.
/// </summary>
/// 	
namespace ZENVORIA.Pooling
{
	/// <summary>
	/// Owns the PrefabPools, finds them by name through poolMap, and drives their _Update each
	/// frame through pools.
	/// </summary>
	[AddComponentMenu("ZENVORIA/Pooling/Pool Manager")]
	public class PoolManager : LazySingletonBehavior<PoolManager>
	{
		static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("PoolManager");

		Dictionary<string, PrefabPool> poolMap = new Dictionary<string, PrefabPool>();

		List<PrefabPool> pools = new List<PrefabPool>();

		Dictionary<GameObject, object> despawnTickets = new Dictionary<GameObject, object>();

		protected override void Awake()
		{
			base.Awake();
			SingletonInit(false);
		}

		/// <summary>
		/// Creates a pool of a prefab.
		/// </summary>
		/// <returns>The PrefabPool created.</returns>
		/// <param name="prefab">Prefab to create pool from.</param>
		/// <typeparam name="T">Any class derived from Component</typeparam>
		public static PrefabPool CreatePool<T>(T prefab) where T : Component
		{
			return CreatePool(prefab.gameObject, 0);
		}

		/// <summary>
		/// Creates a pool of a prefab with a preallocated size.
		/// </summary>
		/// <returns>The PrefabPool created.</returns>
		/// <param name="prefab">Prefab to create prefab from.</param>
		/// <param name="preallocate">how large the pool should be allocated to.</param>
		/// <typeparam name="T">Any class derived from Component</typeparam>
		public static PrefabPool CreatePool<T>(T prefab, int preallocate) where T : Component
		{
			return CreatePool(prefab.gameObject, preallocate);
		}

		/// <summary>
		/// Creates a pool of a prefab
		/// </summary>
		/// <returns>The PrefabPool created.</returns>
		/// <param name="prefab">GameObject prefab.</param>
		public static PrefabPool CreatePool(GameObject prefab)
		{
			return CreatePool(prefab, 0);
		}

		/// <summary>
		/// Creates a pool of a prefab.
		/// </summary>
		/// <returns>The PrefabPool created.</returns>
		/// <param name="prefab">GameObject prefab.</param>
		/// <param name="preallocate">how large the pool should be allocated to.</param>
		public static PrefabPool CreatePool(GameObject prefab, int preallocate)
		{
			return InternalCreatePool(prefab, preallocate);
		}

		/// <summary>
		/// Returns the existing pool for the prefab's pool name, or makes one under the manager.
		/// Preallocation only grows: asking for 10 and later 5 keeps 10.
		/// </summary>
		internal static PrefabPool InternalCreatePool(GameObject prefab, int preallocate)
		{
			if (prefab == null)
			{
				throw new ArgumentNullException("prefab");
			}
			string poolName = GetPoolName(prefab);
			PrefabPool pp;
			if (!Instance.poolMap.TryGetValue(poolName, out pp))
			{
				// The object is kept inactive while fields are set, because Unity does not run
				// Awake on an inactive object. This way the PrefabPool has prefab and spawnBelow
				// before it starts. The object is named poolName, which is the key _Register uses.
				GameObject go = new GameObject(poolName);
				go.SetActive(false);
				go.transform.parent = Instance.transform;
				pp = go.AddComponent<PrefabPool>();
				pp.prefab = prefab;
				pp.spawnBelow = preallocate;
				go.SetActive(true);
			}
			else
			{
				if (pp.spawnBelow < preallocate)
				{
					pp.spawnBelow = preallocate;
				}
			}
			return pp;
		}

		/// <summary>
		/// Internal called by prefab pool to be registered into pool manager.
		/// </summary>
		/// <param name="pool">PrefabPool to be registered.</param>
		internal void _Register(PrefabPool pool)
		{
			// A duplicate name is logged but still added to pools. It keeps being updated, yet
			// lookups by name find only the first pool.
			if (!Instance.poolMap.ContainsKey(pool.name))
			{
				Instance.poolMap.Add(pool.name, pool);
			}
			else
			{
				logger.LogWarning("Duplicate PrefabPool: " + pool.name);
			}
			Instance.pools.Add(pool);
		}

		/// <summary>
		/// Internal called by prefab pool to unregister it's self from pool manager. This is called when the prefab pool destroys.
		/// </summary>
		/// <param name="pool">PrefabPool to be unregisterd.</param>
		internal void _Unregister(PrefabPool pool)
		{
			Instance.poolMap.Remove(pool.name);
			Instance.pools.Remove(pool);
		}

		/// <summary>
		/// Returns the name of the pool a gameobject belongs to.
		/// </summary>
		/// <param name="obj">Object.</param>
		public static string GetPoolName(GameObject obj)
		{
			// A PoolableObject's poolName takes priority over the object's own name.
			PoolableObject itemPool = obj.GetComponent<PoolableObject>();
			if (itemPool == null)
			{
				return obj.name;
			}
			else
			{
				return itemPool.poolName;
			}
		}

		/// <summary>
		/// Returns true if a pool named poolName exists in the pool map, otherwise false.
		/// </summary>
		/// <returns><c>true</c>, if pool was hased, <c>false</c> otherwise.</returns>
		/// <param name="poolName">Pool name.</param>
		public static bool HasPool(string poolName)
		{
			return Instance.poolMap.ContainsKey(poolName);
		}

		public static bool TryGetPool(GameObject prefab, out PrefabPool pp)
		{
			return TryGetPool(GetPoolName(prefab), out pp);
		}

		public static bool TryGetPool(string poolName, out PrefabPool pp)
		{
			return Instance.poolMap.TryGetValue(poolName, out pp);
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Component
		{
			return Spawn(prefab.gameObject, parent, position, rotation).GetComponent<T>();
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
		{
			return Spawn(prefab.gameObject, null, position, rotation).GetComponent<T>();
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab, Transform parent, Vector3 position) where T : Component
		{
			return Spawn(prefab.gameObject, parent, position, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="position">Position.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab, Vector3 position) where T : Component
		{
			return Spawn(prefab.gameObject, null, position, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="parent">Parent.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab, Transform parent) where T : Component
		{
			return Spawn(prefab.gameObject, parent, Vector3.zero, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static T Spawn<T>(T prefab) where T : Component
		{
			return Spawn(prefab.gameObject, null, Vector3.zero, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Spawn the specified resource.
		/// </summary>
		/// <param name="prefabName">Name of an existing pool.</param>
		/// <typeparam name="T">Derived from Component type.</typeparam>
		public static T Spawn<T>(string prefabName) where T : Component
		{
			return Spawn(prefabName, null, Vector3.zero, Quaternion.identity).GetComponent<T>();
		}

		/// <summary>
		/// Spawn the specified prefabName, parent, position and rotation.
		/// </summary>
		/// <param name="prefabName">Prefab name.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		public static GameObject Spawn(string prefabName, Transform parent, Vector3 position, Quaternion rotation)
		{
			PrefabPool pp;
			// Lookup by name never creates a pool. An unknown name logs an error and gives null,
			// so the generic overload above then throws on GetComponent.
			if (!Instance.poolMap.TryGetValue(prefabName, out pp))
			{
				logger.LogError("Attempt to spawn unknown pooled object named: " + prefabName);
				return null;
			}
			return pp.SpawnObject(parent, position, rotation);
		}

		/// <summary>
		/// Spawns an object from pool. This will create the pool if it doesn't exist.
		/// </summary>
		/// <returns>Returns the spawned object.</returns>
		/// <param name="prefab">GameObject type prefab.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
		{
			PrefabPool pp;
			GameObject instance;
			string poolName = GetPoolName(prefab);
			// When no pool exists, a plain instance is made and no pool is registered. Each call
			// instantiates again.
			if (!Instance.poolMap.TryGetValue(poolName, out pp))
			{
				float startTime = Time.realtimeSinceStartup;
				instance = Instantiate(prefab);
				float endTime = Time.realtimeSinceStartup;
				// Logs instantiations over 10 ms. For example, 0.025 s is printed as 25ms.
				if (endTime - startTime > 0.01f)
				{
					logger.LogDebug(string.Format("Instantiating {0} is slow ({1:0.#}ms).", poolName, (endTime - startTime) * 1000), prefab);
				}

				// matching PrefabPool.SpawnObject
				Transform transform = instance.transform;
				// incase the instantiated prefab has a non zero pos/rot
				Vector3 localScale = transform.localScale;
				transform.SetParent(parent);
				transform.localPosition = position;
				transform.localRotation = rotation;
				transform.localScale = localScale;
				instance.BroadcastMessage("OnObjectPoolSpawn", instance, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				instance = pp.SpawnObject(parent, position, rotation);
				if (instance == null)
				{
					logger.LogWarning("Unable to spawn pooled object: " + prefab);
					return null;
				}
			}
			return instance;
		}

		/// <summary>
		/// Spawn the specified prefab, parent and position.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
		{
			return Spawn(prefab, parent, position, Quaternion.identity);
		}

		/// <summary>
		/// Spawn the specified prefab, position and rotation.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
		{
			return Spawn(prefab, null, position, rotation);
		}

		/// <summary>
		/// Spawn the specified prefab and parent.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		/// <param name="parent">Parent.</param>
		public static GameObject Spawn(GameObject prefab, Transform parent)
		{
			return Spawn(prefab, parent, Vector3.zero, Quaternion.identity);
		}

		/// <summary>
		/// Spawn the specified prefab and position.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		/// <param name="position">Position.</param>
		public static GameObject Spawn(GameObject prefab, Vector3 position)
		{
			return Spawn(prefab, null, position, Quaternion.identity);
		}

		/// <summary>
		/// Spawn the specified prefab.
		/// </summary>
		/// <param name="prefab">Prefab.</param>
		public static GameObject Spawn(GameObject prefab)
		{
			return Spawn(prefab, null, Vector3.zero, Quaternion.identity);
		}

		/// <summary>
		/// Despawn the compoent derived specified obj.
		/// </summary>
		/// <param name="obj">Object to be despawned.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static void Despawn<T>(T obj) where T : Component
		{
			Despawn(obj.gameObject);
		}

		/// <summary>
		/// Despawn the compoent derived specified obj after specified delaySeconds.
		/// </summary>
		/// <param name="obj">Object to be despawned.</param>
		/// <param name="delaySeconds">Delay seconds.</param>
		/// <typeparam name="T">Derived from Component.</typeparam>
		public static void Despawn<T>(T obj, float delaySeconds) where T : Component
		{
			Despawn(obj.gameObject, delaySeconds);
		}

		/// <summary>
		/// Despawn the specified object.
		/// </summary>
		/// <param name="obj">Object to be despawned.</param>
		public static void Despawn(GameObject obj)
		{
			Despawn(obj, 0);
		}

		/// <summary>
		/// Despawn the specified object after specified delaySeconds.
		/// </summary>
		/// <param name="obj">Object to be despawned.</param>
		/// <param name="delaySeconds">Delay seconds.</param>
		public static void Despawn(GameObject obj, float delaySeconds)
		{
			if (obj == null)
			{
				return;
			}

			// A positive delay reschedules the call on the manager, which later despawns with zero
			// delay. Zero or negative delays despawn at once.
			if (delaySeconds > 0)
			{
				// note: coroutine survives the 'obj' gameObject being SetActive(false)
				// this is because coroutines are based on MonoBehaviour, and it itself is not disabled.
				Instance.StartCoroutine(DespawnInSeconds(obj, delaySeconds));
				return;
			}

			if (HasInstance)
			{
				Instance.despawnTickets.Remove(obj);
			}

			// Only objects carrying ParentPrefabPool go back to a pool. All others are destroyed.
			var poolParent = obj.GetComponent<ParentPrefabPool>();

			if (poolParent != null)
			{
				poolParent.pool.DespawnObject(obj);
			}
			else
			{
				// Messages are not sent to inactive objects, so the object is activated first.
				// Destroy takes effect at the end of the frame, so the broadcast after it still
				// reaches the object.
				obj.SetActive(true);
				Destroy(obj);
				obj.BroadcastMessage("OnObjectPoolDespawn", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// If the object is destroyed during the wait it compares equal to null and Despawn
		/// returns. If it was despawned by other code meanwhile, the timer does nothing.
		/// </summary>
		static IEnumerator DespawnInSeconds(GameObject obj, float delaySeconds)
		{
			object ticket;
			if (!Instance.despawnTickets.TryGetValue(obj, out ticket))
			{
				ticket = new object();
				Instance.despawnTickets.Add(obj, ticket);
			}
			yield return new WaitForSeconds(delaySeconds);
			object current;
			if (!Instance.despawnTickets.TryGetValue(obj, out current) || current != ticket)
			{
				yield break;
			}
			Instance.despawnTickets.Remove(obj);
			PoolManager.Despawn(obj);
		}

		// Update is called once per frame
		void Update()
		{
			float deltaTime = Time.deltaTime;
			// Walking backwards means a pool removed from the list during its update does not
			// cause the next one to be skipped.
			for (int i = pools.Count - 1; i >= 0; i--)
			{
				pools[i]._Update(deltaTime);
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			pools.Clear();
			poolMap.Clear();
		}
	}
}
