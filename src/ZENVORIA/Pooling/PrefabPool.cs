using UnityEngine;
using System.Collections.Generic;

namespace ZENVORIA.Pooling
{
	/// Container of prebuilt instances of a single prefab.
	public class PrefabPool : MonoBehaviour
	{
		public GameObject prefab;
		
		/// Allocate this many on Awake. Default: 0
		[Tooltip("Allocate this many on Awake. Default: 0")]
		public int preallocate = 0;

		/// Allocate this many when more are requested. Default: 1
		[Tooltip("Allocate this many when more are requested. Default: 1")]
		public int allocBlockSize = 1;
		
		/// Don't spawn more than this. -1 = infinite
		[Tooltip("Don't spawn more than this. -1 = infinite")]
		public int hardLimit = -1;

		/// Create if there are less than this many available. Default: 8
		[Tooltip("Create if there are less than this many available. Default: 8")]
		public int spawnBelow = 8;
		
		/// Create an instance every X seconds to fill the pool. Default: 0.5
		[Tooltip("Create an instance every X seconds to fill the pool. Default: 0.5")]
		public float spawnRate = 0.5f;
		
		/// Destroy instances when above this limit. Default: 8
		[Tooltip("Destroy instances when above this limit. Default: 8")]
		public int cullAbove = 8;
		
		/// Destroy instances every X seconds while above the cull limit. Default: 0.5
		[Tooltip("Destroy instances every X seconds while above the cull limit. Default: 0.5")]
		public float cullRate = 0.5f;

		/// Destroy this Pool when there are no more instances being tracked by it. Default: true
		[Tooltip("Destroy this Pool when there are no more instances being tracked by it. Default: true")]
		public bool destroyWhenEmpty = true;
		
		int nextId = 1;
		
		/// <summary>
		/// Instances handed out and not yet despawned or destroyed; together with pool.Count it is
		/// what the top-up, hard-limit and empty checks measure.
		/// </summary>
		int spawnCount = 0;
		List<GameObject> pool;
		
		float cullAccum;
		float spawnAccum;

		void Awake ()
		{
			// Capacity covers both the preallocated stock and the spare count _Update tops up
			// toward, so neither has to grow the list.
			pool = new List<GameObject>(Mathf.Max (preallocate, spawnBelow));

			// preallocate so we don't have to create it later
			Allocate (preallocate);

			// Both timers start at a random point in [0, 0.5] so pools created in the same frame
			// do not top up or cull on the same frames.
			spawnAccum = cullAccum = Random.value * 0.5f;
		}
		
		void OnDestroy ()
		{
			// clear things out a bit
			pool.Clear();
			pool = null;
			prefab = null;
		}

		void OnEnable()
		{
			PoolManager.Instance._Register(this);
		}
		void OnDisable()
		{
			// Singleton instance might not exist if we're destroying too
			if (PoolManager.HasInstance)
			{
				PoolManager.Instance._Unregister(this);
			}
		}
		
		protected void Allocate (int count)
		{
			// don't create above the hard limit
			if (hardLimit >= 0 && pool.Count+count > hardLimit) {
				// If the pool already holds more than hardLimit this goes negative, and the loop
				// below then creates nothing.
				count = hardLimit - pool.Count;
			}
			
			// keep instantiating until we're finished
			while (count-- > 0) {
				var go = GameObject.Instantiate (prefab);
				// Suffix numbers start at 1 and never repeat within this pool, so the third
				// instance created gets " #3".
				go.name = go.name + " #" + nextId++;
				
				// the object must start disabled so it doesn't treat itself as despawned
				go.SetActive (false);
				
				// assign parent
				ParentPrefabPool.Attach (go, this);
				
				// and put in the pool
				pool.Add (go);
			}
		}
		
		/// Retrieves an instance from the pool.
		GameObject _Take ()
		{
			// Create infrequently used instances if we have never hit the hardLimit
			if (hardLimit < 0 || spawnCount < hardLimit)
			{
				// create a new instance when the pool runs out
				if (pool.Count == 0) {
					// At least one instance is attempted even when allocBlockSize is zero or
					// negative.
					Allocate (Mathf.Max (allocBlockSize, 1));
					
					// we may have been unable to create any more, so return null
					// this totally sucks but it's your own fault for not setting limits
					if (pool.Count == 0)
						return null;
				}
				
				spawnCount++;
				// Taking from the end means removal never shifts the list.
				GameObject go = pool[pool.Count-1];
				pool.RemoveAt (pool.Count-1);
				
				return go;
			}

			// We have hit the hardLimit.
			return null;
		}
		
		/// Retrieves an instance from the pool.
		public GameObject SpawnObject ()
		{
			// Null when the hard limit is reached or nothing could be created; no spawn callbacks
			// run in that case.
			GameObject go = _Take();
			if (go != null)
			{
				// re-enable the object
				go.SetActive (true);
				
				// notify components it has been spawned
				go.BroadcastMessage ("OnObjectPoolSpawn", go, SendMessageOptions.DontRequireReceiver);
			}
			
			return go;
		}
		
		public GameObject SpawnObject (Transform parent, Vector3 position, Quaternion rotation)
		{
			GameObject go = _Take();
			if (go != null)
			{
				Transform tran = go.transform;
				Vector3 scale = tran.localScale;
				
				// Passing false makes the given position and rotation relative to the new parent
				// rather than the world.
				tran.SetParent (parent, false);
				tran.localPosition = position;
				tran.localRotation = rotation;
				
				// This setting of the local scale back to itself
				// is necessary to work around a transform bug with a scaled parent and not rotated child.
				// In this situation it screws the localScale up.
				// So we solved this _super_ weird bug by re-setting the scale. It works, don't question it!
				tran.localScale = scale;
				
				// re-enable the object
				go.SetActive (true);
				
				// notify components it has been spawned
				go.BroadcastMessage ("OnObjectPoolSpawn", go, SendMessageOptions.DontRequireReceiver);
			}
			
			return go;
		}
		
		public T SpawnObject<T>() where T : Component
		{
			GameObject go = SpawnObject ();
			if (go == null)
				return null;
				
			// GetComponent yields null when the spawned instance has no T.
			return go.GetComponent<T>();
		}
		
		public T SpawnObject<T>(Transform parent, Vector3 position, Quaternion rotation) where T : Component
		{
			GameObject go = SpawnObject (parent, position, rotation);
			if (go == null)
				return null;
				
			return go.GetComponent<T>();
		}
		
		/// Gives an object back to the pool to be reused.
		public void DespawnObject (GameObject go)
		{
			// If this object came from another pool we want to warn the user loudly.
			ParentPrefabPool parentPool = go.GetComponent<ParentPrefabPool>();
			// Objects with no pool record, or whose record has no pool, are accepted as this
			// pool's own.
			if (parentPool != null && parentPool.pool != null && parentPool.pool != this) {
				Debug.LogWarning ("Attempt to despawn object from different pool: " + go.name, go);
				return;
			}
			
			// disable spawning behaviors first
			go.SetActive (true);
			// BroadcastMessage reaches only active objects, so the object is switched on just long
			// enough for its components to hear the despawn, then switched off again.
			go.BroadcastMessage ("OnObjectPoolDespawn", SendMessageOptions.DontRequireReceiver);
			go.SetActive (false);
			
			if (hardLimit >= 0 && pool.Count >= hardLimit) {
				// there are too many so we need to destroy this one
				GameObject.Destroy (go);
			} else {
				// reenter into the pool
				spawnCount = Mathf.Max (spawnCount-1, 0);

				go.transform.SetParent (this.transform, false);
				pool.Add (go);
			}
		}
		
		public void DespawnObject<T>(T component) where T : Component
		{
			DespawnObject (component.gameObject);
		}
		
		internal void _Destroyed(GameObject go)
		{
			spawnCount = Mathf.Max (spawnCount-1, 0);
			
			// may be null if called during destruction
			if (pool != null)
				pool.Remove (go);
		}

		internal void _Update(float deltaTime)
		{
			int availableCount = pool.Count;

			// The branches are exclusive and checked in this order: culling spare stock wins over
			// topping up, and self-destruction is considered only when neither applies.
			if (availableCount > cullAbove && cullRate > 0) {
				cullAccum += deltaTime;

				int count = Mathf.FloorToInt(cullAccum / cullRate);
				if (count > 0) {
					// Destroy prefabs that are not being spawned anymore every X seconds.
					for (int index = 0; index < count; ++index) {
						// Remove instance at end to avoid shifting on every removal.
						GameObject instance = pool[pool.Count-1];
						pool.RemoveAt (pool.Count-1);
						Destroy (instance);
					}	

					cullAccum -= cullRate * count;
				}
			} else if (availableCount + spawnCount < spawnBelow && spawnRate > 0) {
				// Instances out in use count toward spawnBelow, so a busy pool does not keep
				// building spares on top of them.
				spawnAccum += deltaTime;

				int count = Mathf.FloorToInt(spawnAccum / spawnRate);
				if (count > 0) {
					// Allocate missed instances up to spawnBelow every X seconds.
					Allocate (count);

					spawnAccum -= spawnRate * count;
				}	
			} else if (destroyWhenEmpty && availableCount + spawnCount == 0) {
				// There is no more use for this pool, get destroyed.
				gameObject.SetActive(false);
				// Destroy takes effect only at the end of the frame; deactivating on the line
				// above runs OnDisable now, so the pool leaves PoolManager at once.
				Destroy (gameObject);
			}
		}
	}
}
