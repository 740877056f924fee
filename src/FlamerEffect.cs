/*
 * Plays a flame stream whose prefab depends on whether the weapon's range has been extended past
 * its definition. Fire rearms a once-per-shot flag, so the impact VFX and damage overlay play only
 * on the first PlayImpact. The effect runs in two phases of one duration each. While firing,
 * Update aims the projectile at endPos; at t of 1 it applies damage and calls OnComplete, which
 * stops the flame and moves to WaitingForImpact. There t runs to 1 again before base.OnComplete
 * ends the effect.
 */
using BattleTech;
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using Combat.Constants;
using UnityEngine;

public class FlamerEffect : WeaponEffect
{
    /// <summary>
    /// Hit location value for which PlayImpact skips the crit comparison.
    /// </summary>
    private const int NoHitLocation = 65536;

    public GameObject standardProjectilePrefab;
    public GameObject extendedProjectilePrefab;

    public float impactTime = 0.35f;
    private bool playImpactVFX;

    protected override int ImpactPrecacheCount => 1;

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        // projectileSpeed is taken as the duration itself, computed once at Start: 2 gives rate
        // 0.5, and zero or less falls back to 1 with rate 1.
        this.duration = this.projectileSpeed;

        if (this.duration <= 0f)
        {
            this.duration = 1f;
        }

        this.rate = 1f / this.duration;
    }

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
    {
        // Extended when the weapon's current max range exceeds the max range in its definition.
        bool useExtended = weapon.MaxRange > weapon.weaponDef.MaxRange;
        this.projectilePrefab = useExtended ? this.extendedProjectilePrefab : this.standardProjectilePrefab;

        base.Fire(hitInfo, hitIndex, emitterIndex);

        this.playImpactVFX = true;
        PlayPreFire();
    }

    protected override void PlayPreFire()
    {
        base.PlayPreFire();
    }

    protected override void PlayMuzzleFlash()
    {
        base.PlayMuzzleFlash();
    }

    protected override void PlayProjectile()
    {
        base.PlayProjectile();
        PlayMuzzleFlash();
    
        WwiseManager.PostEvent(AudioEventList_flamer.flamer_start, projectileAudioObject);
    }

    protected override void PlayImpact()
    {
        if (this.playImpactVFX) {
            this.playImpactVFX = false;
            if (this.hitInfo.DidShotHitAnything(hitIndex) && !string.IsNullOrEmpty(this.impactVFXBase)) {
                string variation = "";
                AbstractActor attackTarget = Combat.FindActorByGUID(this.hitInfo.ShotTargetId(hitIndex));

                // The crit suffix needs a found target, a hit location other than the sentinel,
                // and adjusted per-shot damage above that location's armor. Otherwise a random
                // listed variation is used, or no suffix if the list is empty.
                if (attackTarget != null && this.hitInfo.ShotHitLocation(this.hitIndex) != NoHitLocation &&
                    this.weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask) > attackTarget.ArmorForLocation(this.hitInfo.ShotHitLocation(this.hitIndex))) {
                    variation = "_crit";
                } else if (this.impactVFXVariations != null && this.impactVFXVariations.Length > 0) {
                    int index = Random.Range(0, this.impactVFXVariations.Length);
                    variation = "_" + this.impactVFXVariations[index];
                }
                string name = string.Format("{0}{1}", this.impactVFXBase, variation);

                GameObject impactGO = this.weapon.parent.Combat.DataManager.PooledInstantiate(name, BattleTechResourceType.Prefab);
                if (impactGO == null) {
                    logger.LogError($"WeaponEffect.PlayImpact had an invalid VFX name: {name}");
                } else {
                    ParticleSystem impactParticles = impactGO.GetComponent<ParticleSystem>();
                    // The pooled system is stopped and cleared before it is moved to endPos and
                    // aimed back at the firing transform, which drops emissions left from an
                    // earlier use.
                    impactParticles.Stop(true);
                    impactParticles.Clear(true);
                    impactParticles.transform.position = this.endPos;
                    impactParticles.transform.LookAt(this.startingTransform.position);
                    BTCustomRenderer.SetVFXMultiplier(impactParticles);
                    impactParticles.Play(true);

                    AutoPoolObject apo = impactGO.GetComponent<AutoPoolObject>();
                    if (apo == null) {
                        apo = impactGO.AddComponent<AutoPoolObject>();
                    }
                    apo.Init(this.weapon.parent.Combat.DataManager, name, impactParticles);
                }
            }
            PlayImpactDamageOverlay();
        }
        // Runs on every call, outside the once-only block; the override ignores the zero
        // arguments.
        OnImpact(0, 0);
    }

    protected override void Update()
    {
        base.Update();

        if (currentState == WeaponEffectState.Firing)
        {
            this.projectileTransform.LookAt(this.endPos);

            if (t >= 1f)
            {
                OnImpact();
                OnComplete();
            }
        }

        if (currentState == WeaponEffectState.WaitingForImpact)
        {
            if (t <= 1f)
            {
                // In the waiting phase this class advances t itself, starting from the 0 that
                // OnComplete set.
                t += (this.rate * Combat.StackManager.GetProgressiveAttackDeltaTime(t));
            }

            if (t >= 1f)
            {
                base.OnComplete();
            }
        }
    }


    protected override void OnPreFireComplete() //Called when special muzzle-flipping is complete
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
    {
        for (int i = 0; i < this.hitInfo.numberOfShots; i++) {
            hitIndex = i;
            base.OnImpact(this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask), 
                this.weapon.StructureDamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask));
        }
    }

    protected override void OnComplete()
    {
        if (projectileParticles != null) {
            projectileParticles.Stop(true);
        }
        WwiseManager.PostEvent(AudioEventList_flamer.flamer_stop, projectileAudioObject);

        // base.OnComplete is not called here; the WaitingForImpact branch of Update calls it once
        // t climbs back to 1.
        t = 0f;
        currentState = WeaponEffectState.WaitingForImpact;
    }

    public override void Reset()
    {
        if (this.Active) {
			WwiseManager.PostEvent(AudioEventList_flamer.flamer_stop, projectileAudioObject);
        }
        base.Reset();
    }
}
