/*
 * Fires a one-shot explosion effect each time a tracked particle system starts emitting. Update
 * watches trackedSystem's particle count and uses hasExploded as a latch, so Explode runs once per
 * burst. Explode knocks down flimsy destructible objects inside radius, restarts the wind zone
 * curve, plays the flare and adds a scorch decal. Explode is public, so it can also be called
 * directly without the latch.
 */
using BattleTech.Rendering;
using System;
using UnityEngine;

namespace BattleTech
{
    public class ExplosionImpulse : MonoBehaviour
    {
        public float radius = 100f;

        public float force = 100f;

        public BTWindZone windZone;
        public ExplosionFlareControl flareControl;

        public float upModifier = 1f;

        public float centerRadius = 1f;

        private bool hasExploded = false;

        public ParticleSystem trackedSystem;

        private bool spawnScorch = true;

		private void Update()
		{
			if (trackedSystem == null)
			{
				return;
			}
			// The latch re-arms only after the system has fully emptied, so a long burst triggers
			// one explosion rather than one per frame.
			if (this.hasExploded && this.trackedSystem.particleCount == 0)
			{
				this.hasExploded = false;
			}
			if (!this.hasExploded && this.trackedSystem.particleCount > 0)
			{
				this.hasExploded = true;
				this.Explode();
			}
		}

		public void Explode()
		{
			Vector3 position = base.transform.position;
			Collider[] colliders = Physics.OverlapSphere(position, this.radius);
			for (int i = 0; i < colliders.Length; i++)
			{
				DestructibleObject destructible = colliders[i].GetComponent<DestructibleObject>();
				if (destructible != null && destructible.isFlimsy)
				{
					// onUnitSphere has length 1, so each object's collapse origin sits exactly
					// centerRadius from the center in a random direction.
					Vector3 collapseOrigin = position + UnityEngine.Random.onUnitSphere * this.centerRadius;
					try
					{
						destructible.SimpleFlimsyCollapse(collapseOrigin, this.force, this.radius, this.upModifier);
					}
					catch (NullReferenceException ex)
					{
						Debug.LogError(ex);
					}
				}
			}
			if (this.windZone != null)
			{
				if (!this.windZone.enabled)
				{
					this.windZone.enabled = true;
				}
				this.windZone.PlayAnimCurve();
			}
			if (this.flareControl != null)
			{
				this.flareControl.PlayExplosion();
			}
			if (this.spawnScorch)
			{
				float scaleMult = UnityEngine.Random.Range(100f, 150f);
				// Both x and z are drawn from 0 to 1, so the scorch direction always falls in the
				// +x/+z quadrant before normalizing; the uniform scale is 100 to 150.
				Vector3 direction = new Vector3(UnityEngine.Random.Range(0f, 1f), 0f, UnityEngine.Random.Range(0f, 1f));
				FootstepManager.Instance.AddScorch(base.transform.position, direction.normalized, new Vector3(scaleMult, scaleMult, scaleMult), true);
			}
		}

		private void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawWireSphere(base.transform.position, this.radius);
		}
    }
}
