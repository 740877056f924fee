/*
 * Records whether a pooled object is spawned and when, through its spawn and despawn handlers; Age
 * is game seconds since spawn, or -1 while not spawned.
 */
using UnityEngine;
using System;

namespace ZENVORIA.Pooling
{
	public class PoolableObject : MonoBehaviour
	{
		public string poolName;
		bool spawned;
		float spawnTime;

		public float Age
		{
			get
			{
				if (spawned)
				{
					return Time.time - this.spawnTime;
				}
				else
				{
					return -1;
				}
			}
		}

		public void OnObjectPoolSpawn ()
		{
			if (this.spawned)
			{
				// A second spawn without a despawn in between throws.
				throw new InvalidOperationException("Cannot re-spawn an already spawned object." + gameObject.name);
			}
			this.spawned = true;
			this.spawnTime = Time.time;
		}

		public void OnObjectPoolDespawn ()
		{
			this.spawned = false;
			StopAllCoroutines();
		}
	}
}
