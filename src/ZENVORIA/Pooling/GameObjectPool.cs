/*
 * Keeps Unity components of type T for reuse, tracking items handed out in the active list and
 * reusable ones in the private pool list. GetOrCreateComponent takes the oldest pooled item or
 * builds a new object, from the prefab when one is given. PoolComponent moves an item back and
 * deactivates it. Each created object gets a DestructionNotification whose callback drops it from
 * either list once it is destroyed, and a lazily built root object, found or created by name,
 * backs the gameObject property.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ZENVORIA.Logging;

namespace ZENVORIA.Pooling
{
	public class GameObjectPool<T> : IGameObjectPoolBase where T : UnityEngine.Component
	{
		/// <summary>
		/// The root object is the parent of the cached holder transform; reading this finds or
		/// builds that hierarchy when needed.
		/// </summary>
		public UnityEngine.GameObject gameObject => poolParent.parent.gameObject;
		private Transform _poolParent;
		private Transform poolParent
		{ get
			{
				// Unity reports a destroyed object as null here, so a holder destroyed from
				// outside is looked up or rebuilt on the next access.
				if (_poolParent == null)
				{
					_poolParent = PoolParentCreationHelper();
				}
				return _poolParent;
			}
		}
		private string _name;
		/// <summary>
		/// Assignments are ignored; the name is fixed at construction.
		/// </summary>
		public string name { get => _name; set	{} }

		private List<T> pool = new List<T>();
		public List<T> active = new List<T>();

		private string tTypeName;
		GameObject sourcePrefab = null;

		ILog log;
		private Action<T> initializationMethod;

		public GameObjectPool(string name = null, GameObject sourcePrefab = null, Action<T> initializationMethod = null)
		{
			this.sourcePrefab = sourcePrefab;
			this.tTypeName = typeof(T).Name;
			this._name = name ?? Guid.NewGuid().ToString();
			log = ZENVORIA.Logging.Logger.GetLogger("ComponentPool<" + tTypeName + ">");
			this.initializationMethod = initializationMethod;
		}

		public T GetOrCreateComponent(Transform parent = null)
		{
			T item = null;
			if (pool.Count > 0)
			{
				item = pool[0];
				// Removing index 0 hands out the longest-pooled item first, at the cost of
				// shifting the rest of the list.
				pool.RemoveAt(0);

				// to check how null objects can exist in this list:
				// 1. manual destruction (not proper)
				if (item == null)
				{
					log.Log("Pooled Items contained NULL " + tTypeName);

					// We are OK to continue with this pool tho. Hopefully there are other things pooled.
					// Don't reset because this may have been caused by manual destruction!
				}
				else if (parent != null)
				{
					item.transform.SetParent(parent, false);
				}
			}

			// Reached when nothing was pooled or the dequeued item had been destroyed; in either
			// case a fresh object is built.
			if (item == null)
			{
				GameObject goo = null;
				if (sourcePrefab == null)
				{
					goo = new GameObject("Pooled " + tTypeName, typeof(T), typeof(DestructionNotification) );
				}
				else
				{
					goo = UnityEngine.Object.Instantiate(sourcePrefab);
					goo.AddComponent<DestructionNotification>();
					goo.transform.SetParent(parent, false);
				}
				item = goo.GetComponent<T>();
				if (initializationMethod != null)
				{
					initializationMethod.Invoke(item);
				}
				// The callback lets PooledObjectDestroyed remove this item from active or pool
				// once it is destroyed.
				goo.GetComponent<DestructionNotification>().SetDestructionCallback(PooledObjectDestroyed);
			}

			active.Add(item);
			item.gameObject.SetActive(true);

			return item;
		}

		public void PoolComponent(T component)
		{
			active.Remove(component);
			pool.Add(component);
			component.gameObject.SetActive(false);
		}

		public void ClearPooled ()
		{
			if (pool.Count > 0)
			{
				for (int i = pool.Count - 1; i >= 0; i--)
				{
					T component = pool[i];
					if (component != null)
					{
						UnityEngine.Object.Destroy(component.gameObject);
					}
				}
				pool.Clear();
			}
		}

		public void Clear()
		{
			// pool not should duplicated on active lists so we don't
			// have to check for active tables
			if (pool.Count > 0)
			{
				for (int i = pool.Count - 1; i >= 0; i--)
				{
					T component = pool[i];
					if (component != null)
					{
						UnityEngine.Object.Destroy(component.gameObject);
					}
				}
				pool.Clear();
			}

			if (active.Count > 0)
			{
				for (int i = active.Count - 1; i >= 0; i--)
				{
					T component = active[i];
					if (component != null)
					{
						UnityEngine.Object.Destroy(component.gameObject);
					}
				}
				active.Clear();
			}
		}

		public void PoolAllActive()
		{
			if (active.Count > 0)
			{
				for (int i = active.Count - 1; i >= 0; i--)
				{
					// Walking backward keeps indices valid while PoolComponent removes each item
					// from active.
					T component = active[i];
					PoolComponent(component);
				}
				active.Clear();
			}
		}

		private Transform PoolParentCreationHelper()
		{
			// For name "Enemies" and T Rigidbody this gives "Enemies -
			// ComponentPoolParent<Rigidbody>"; an empty name drops the prefix and separator.
			string poolParentName = string.Format("{0}ComponentPoolParent<{1}>", this.name + (string.IsNullOrEmpty(this.name) ? "" : " - "), tTypeName);
			Transform poolParentTransform = null;
			var poolParent = GameObject.Find(poolParentName);
			if (poolParent == null)
			{
				poolParent = new GameObject(poolParentName);
				poolParent.AddComponent<DestructionNotification>().SetDestructionCallback(PoolParentDestroyed);

				var objectsParent = new GameObject("PoolParent");
				objectsParent.transform.SetParent(poolParent.transform, false);
				objectsParent.SetActive(false);
				poolParentTransform = objectsParent.transform;
			}
			else
			{
				// A root found by name is taken to have the holder as its first child, as built in
				// the branch above.
				poolParentTransform = poolParent.transform.GetChild(0);
			}
			return poolParentTransform;
		}

		private void PoolParentDestroyed(GameObject destroyed)
		{
			_poolParent = null;
		}

		private void PooledObjectDestroyed(GameObject destroyed)
		{
			var comp = destroyed.GetComponent<T>();
			if (active.Contains(comp))
			{
				active.Remove(comp);
			}
			else if (pool.Contains(comp))
			{
				pool.Remove(comp);
			}
		}
	}
}
