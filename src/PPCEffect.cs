/*
 * Plays a PPC shot. Fire derives the travel duration from distance and projectileSpeed, caps it at
 * 4 seconds, sets rate to its inverse and starts pre-fire audio chosen by impact type. After
 * pre-fire, the muzzle flash and projectile play. Update then moves the projectile from startPos
 * to endPos while t is below 1, and then triggers impact and completion.
 */
using BattleTech;
using UnityEngine;

public class PPCEffect : WeaponEffect
{
	protected override int ImpactPrecacheCount => 3;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
	{
		base.Fire(hitInfo, hitIndex, emitterIndex);
		float distance = Vector3.Distance(startingTransform.position, endPos);
		if (projectileSpeed > 0f)
		{
			duration = distance / projectileSpeed;
		}
		else
		{
			duration = 1f;
		}
		// Example: distance 120 at speed 60 gives duration 2 and rate 0.5, while distance 600 is
		// capped to 4 and rate 0.25.
		if (duration > 4f)
		{
			duration = 4f;
		}
		rate = 1f / duration;
		PlayPreFire();
	}

	protected override void PlayPreFire()
	{
		base.PlayPreFire();
		if (weaponImpactType == AudioSwitch_weapon_type.ppc_snub)
		{
			WwiseManager.PostEvent(AudioEventList_ppc.ppc_snub_shoot, parentAudioObject);
		}
		else
		{
			WwiseManager.PostEvent(AudioEventList_ppc.ppc_shoot, parentAudioObject);
		}
	}

	protected override void PlayMuzzleFlash()
	{
		base.PlayMuzzleFlash();
	}

	protected override void PlayProjectile()
	{
		PlayMuzzleFlash();
		base.PlayProjectile();
	}

	protected override void PlayImpact()
	{
		base.PlayImpactAudio();
		base.PlayImpact();
		if (projectileParticles != null)
		{
			projectileParticles.Stop(withChildren: true);
		}
	}

	protected override void Update()
	{
		base.Update();
		if (currentState != WeaponEffectState.Firing)
		{
			return;
		}
		if (t < 1f)
		{
			currentPos = Vector3.Lerp(startPos, endPos, t);
			projectileTransform.position = currentPos;
		}
		if (!(t < 1f))
		{
			PlayImpact();
			OnComplete();
		}
	}

	protected override void OnPreFireComplete()
	{
		base.OnPreFireComplete();
		PlayProjectile();
	}

	protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
	{
		// The passed damage values are ignored. Each shot gets its own hitIndex and per-shot
		// damage adjusted for the parent's design mask.
		for (int i = 0; i < hitInfo.numberOfShots; i++)
		{
			hitIndex = i;
			base.OnImpact(weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask), weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask));
		}
	}

	protected override void OnComplete()
	{
		base.OnComplete();
	}

	public override void Reset()
	{
		base.Reset();
	}
}
