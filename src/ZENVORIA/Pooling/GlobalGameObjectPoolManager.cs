/*
 * Keeps one GameObjectPool per name in a static dictionary. A new pool's root object gets
 * DontDestroyOnLoad for application lifetime, a GameObjectPoolReference holding the pool, and a
 * destruction callback that removes the entry under the pool's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ZENVORIA.Pooling
{
	public static class GlobalGameObjectPoolManager
	{
		public static Dictionary<string, GameObjectPoolReference> globalPools = new Dictionary<string, GameObjectPoolReference>();

		public static GameObjectPool<T> GetOrCreateComponentPool<T>
		(
			string name,
			GameObjectPoolLifetime lifetime,
			GameObject sourcePrefab = null,
			Action<T> initializationMethod = null
		) where T : Component
		{
			if (globalPools.ContainsKey(name))
			{
				// The as cast yields null when the stored pool uses a different T; lifetime,
				// prefab and initializer of a repeat call are ignored.
				return globalPools[name].componentPool as GameObjectPool<T>;
			}

			var gameObjPool = new GameObjectPool<T>(name, sourcePrefab, initializationMethod);
			// Reading gameObject makes the pool build its named root object.
			var go = gameObjPool.gameObject;
			if (lifetime == GameObjectPoolLifetime.Application)
			{
				go.AddComponent<DontDestroyOnLoad>();
			}
			go.AddComponent<DestructionNotification>().SetDestructionCallback(GameObjectPoolDestroyed);

			var poolReference = go.AddComponent<GameObjectPoolReference>();
			poolReference.Init(gameObjPool, lifetime);

			globalPools.Add(name, poolReference);

			return gameObjPool;
		}

		static void GameObjectPoolDestroyed(GameObject gameObject)
		{
			var poolReference = gameObject.GetComponent<GameObjectPoolReference>();
			if (poolReference.lifetime == GameObjectPoolLifetime.Application)
			{
				Debug.Log(string.Format("Application Lifetime GameObjectPool({0}) is being destroyed. Application may be quitting.", poolReference.componentPool.name));
			}

			globalPools.Remove(poolReference.componentPool.name);
		}
	}
}
