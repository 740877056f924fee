using UnityEngine;

namespace BattleTech {
	/// <summary>
	/// One prefab to place from the pool. Call Spawn before Cleanup, because Cleanup reads
	/// spawnedObject.
	/// </summary>
	public class ObjectSpawnData {

		public ObjectSpawnData(string prefabName, Vector3 worldPosition, Quaternion worldRotation, bool playFX, bool autoPoolObject) {
			this.prefabName = prefabName;
			this.worldPosition = worldPosition;
			this.worldRotation = worldRotation;
			this.keepPrefabRotation = false;
			this.playFX = playFX;
			this.autoPoolObject = autoPoolObject;
			this.spawnedObject = null;
		}

		/// <summary>
		/// This constructor is used when you want to force the usage of the prefabs' standard rotation,
		/// and not auto-correct the rotation to fit the world rotation given
		/// </summary>
		/// <param name="prefabName">Prefab name.</param>
		/// <param name="worldPosition">World position.</param>
		/// <param name="playFX">If set to <c>true</c> play effects.</param>
		/// <param name="autoPoolObject">If set to <c>true</c> auto pool this object.</param>
		public ObjectSpawnData(string prefabName, Vector3 worldPosition, bool playFX, bool autoPoolObject) {
			this.prefabName = prefabName;
			this.worldPosition = worldPosition;
			this.keepPrefabRotation = true;
			this.playFX = playFX;
			this.autoPoolObject = autoPoolObject;
			this.spawnedObject = null;
		}


		public void Spawn(CombatGameState Combat) {
			// With playFX set, the prefab root must carry a ParticleSystem.
			GameObject gameObject = Combat.DataManager.PooledInstantiate(prefabName, BattleTechResourceType.Prefab);
			gameObject.transform.position = this.worldPosition;

			// Disregard world rotation if keepPrefabRotation is set to true
			if (!keepPrefabRotation) {
				gameObject.transform.rotation = this.worldRotation;
			}

			if (playFX) {
				ParticleSystem component = gameObject.GetComponent<ParticleSystem>();
				// Stopping and clearing first keeps a reused pooled instance from carrying over
				// particles from its last use.
				component.Stop(true);
				component.Clear(true);
				component.transform.position = this.worldPosition;
				if (!keepPrefabRotation) {
					component.transform.rotation = this.worldRotation;
				}
				Rendering.BTCustomRenderer.SetVFXMultiplier(component);
				component.Play(true);
				if (autoPoolObject) {
					AutoPoolObject autoPoolObject = gameObject.GetComponent<AutoPoolObject>();
					// Pooled instances may already have this component from an earlier spawn, so
					// it is added only if missing.
					if (autoPoolObject == null) {
						autoPoolObject = gameObject.AddComponent<AutoPoolObject>();
					}
					autoPoolObject.Init(Combat.DataManager, prefabName, component);
				}
			}

			spawnedObject = gameObject;
		}


		public void Cleanup(CombatGameState Combat) {
			// With effects, pooling is left to AutoPoolObject and emission is stopped. Without
			// effects, the object returns to the pool straight away.
			if (playFX) {
				ParticleSystem component = spawnedObject.GetComponent<ParticleSystem>();	
				AutoPoolObject autoPoolObject = spawnedObject.GetComponent<AutoPoolObject>();
				if (autoPoolObject == null) {
					autoPoolObject = spawnedObject.AddComponent<AutoPoolObject>();
				}
				autoPoolObject.Init(Combat.DataManager, prefabName, component);
				component.Stop(true);
			} else {
				Combat.DataManager.PoolGameObject(prefabName, spawnedObject);
			}
		}

		public string prefabName;

		public Vector3 worldPosition;

		public Quaternion worldRotation;

		public bool playFX;

		public GameObject spawnedObject;
		public bool autoPoolObject;

		private bool keepPrefabRotation;
	}

}
