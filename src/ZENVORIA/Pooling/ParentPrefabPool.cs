using UnityEngine;

namespace ZENVORIA.Pooling
{
	// Cache the prefab pool reference.
	// This should be cheaper then a dictionary lookup and GetComponent.
	public class ParentPrefabPool : MonoBehaviour
	{
		// The pool that owns this object
		public PrefabPool pool;

		// Tell the owning pool that this object is gone.
		private void OnDestroy()
		{
			if (pool != null)
			{
				// Clearing the pool afterwards keeps a second OnDestroy from reporting the object
				// twice.
				pool._Destroyed(gameObject);
				pool = null;
			}
		}

		public static ParentPrefabPool Attach(GameObject go, PrefabPool pool)
		{
			// Reuses an existing marker so an object never carries two that disagree about their
			// pool.
			ParentPrefabPool p = go.GetComponent<ParentPrefabPool>();
			if (p == null)
			{
				p = go.AddComponent<ParentPrefabPool>();
			}
			p.pool = pool;
			return p;
		}
	}
}
