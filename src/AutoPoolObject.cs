/*
 * Returns a spawned object to the DataManager pool under its prefab name once it is no longer
 * needed. The Init overload that is called picks the mode: a positive lifetime counts down, a
 * particle system is watched until it dies, and anything else waits for a manual Pool call.
 * LateUpdate advances the timer only while IsActive and runs the check for the chosen mode. Pool
 * clears IsActive so the checks stop.
 */
using BattleTech.Data;
using UnityEngine;

public class AutoPoolObject : MonoBehaviour {
	public enum PoolingType { Duration, Particle, Manual }


	public DataManager dataManager;
	public string prefabName;
	public float lifetime;

	private float t;
	private PoolingType poolingType;

	public ParticleSystem watcherParticleSystem;

	public bool IsActive;

	public void Init(DataManager dataManager, string prefabName, float lifetime) {
		this.dataManager = dataManager;
		this.prefabName = prefabName;
		this.lifetime = lifetime;

		if (lifetime > 0f) {
			this.poolingType = PoolingType.Duration;
		} else {
			this.poolingType = PoolingType.Manual;
		}

		this.t = 0f;

		// Manual mode starts inactive, so LateUpdate neither times nor pools it.
		this.IsActive = this.poolingType == PoolingType.Duration;
	}

	public void Init(DataManager dataManager, string prefabName, ParticleSystem particles) {
		this.dataManager = dataManager;
		this.prefabName = prefabName;
		this.watcherParticleSystem = particles;

		this.poolingType = PoolingType.Particle;

		this.t = 0f;
		this.IsActive = true;
	}

	public void LateUpdate() {
		if (!IsActive) {
			return;
		}

		this.t += Time.deltaTime;

		switch (poolingType) {
		case PoolingType.Duration:
			CheckDurationPooling();
			return;
		case PoolingType.Particle:
			CheckParticlePooling();
			return;
		}
	}

	/// <summary>
	/// The comparison is strict: with lifetime 2 and 0.5 s frames, t reaches 2.0 on the fourth
	/// frame and the object is pooled on the fifth, at 2.5.
	/// </summary>
	private void CheckDurationPooling() {
		// If we've exceeded our lifetime, pool the object
		if (t > lifetime) {
			Pool();
		}
	}

	private void CheckParticlePooling() {
		// If the particles have expired or we've exceeded 30 seconds of lifetime, pool the object
		if (watcherParticleSystem.IsAlive(true) == false || t > 30f) {
			Pool();
		}
	}

	public void Pool() {
		this.IsActive = false;

		if (dataManager != null) {
			dataManager.PoolGameObject(this.prefabName, this.gameObject);
			this.watcherParticleSystem = null;
		} else if (Application.isPlaying) {
			Debug.LogWarning("AutoPool has no reference to DataManager. Destroying Instead!");
			Destroy(gameObject);
		}
	}

	public void OnDestroy() {
		this.watcherParticleSystem = null;
	}
}
