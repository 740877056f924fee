/*
 * Fires a single projectile whose muzzle flash, projectile, impact audio type and shoot sound come
 * from one of three charge tiers, picked by the weapon's adjusted per-shot damage. Fire stores the
 * tier's assets in the shared fields before calling base.Fire, then times the flight from distance
 * and speed. Update slides the projectile from startPos to endPos as t goes to 1, then plays the
 * impact and completes. On impact, each shot in the hit info takes damage.
 */
using BattleTech;
using BattleTech.Rendering;
using Combat.Constants;
using UnityEngine;

public class COILEffect : WeaponEffect
{
    /// <summary>
    /// Replaced on every Fire by the tier switch, so this value only matters before the first shot.
    /// </summary>
    private AudioEventList_coil coilSound = AudioEventList_coil.coil_small_shoot;

    public GameObject muzzleFlashMinPrefab;
    public GameObject projectileMinPrefab;

    public GameObject muzzleFlashMedPrefab;
    public GameObject projectileMedPrefab;

    public GameObject muzzleFlashMaxPrefab;
    public GameObject projectileMaxPrefab;

    private int chargeLevel;

    protected override int ImpactPrecacheCount => 3;

    public override void Init(Weapon weapon)
    {
        base.Init(weapon);
        if (muzzleFlashMinPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(muzzleFlashMinPrefab.name);
        }
        if (projectileMinPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(projectileMinPrefab.name);
        }
        if (muzzleFlashMedPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(muzzleFlashMedPrefab.name);
        }
        if (projectileMedPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(projectileMedPrefab.name);
        }
        if (muzzleFlashMaxPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(muzzleFlashMaxPrefab.name);
        }
        if (projectileMaxPrefab != null)
        {
            Combat.DataManager.PrecachePrefabAsync(projectileMaxPrefab.name);
        }
    }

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
        float damage = weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
        // Max is tested first, so damage that meets both thresholds gives tier 2. Damage at or
        // above medium but below max gives 1, and anything lower gives 0.
        if (damage >= CombatUIConstants.COIL_Projectile_Charge_Max)
        {
            chargeLevel = 2;
        }
        else if (damage >= CombatUIConstants.COIL_Projectile_Charge_Med)
        {
            chargeLevel = 1;
        }
        else
        {
            chargeLevel = 0;
        }
        switch (chargeLevel)
        {
            case 1:
                muzzleFlashVFXPrefab = muzzleFlashMedPrefab;
                projectilePrefab = projectileMedPrefab;
                weaponImpactType = AudioSwitch_weapon_type.coil_medium;
                coilSound = AudioEventList_coil.coil_medium_shoot;
                break;
            case 2:
                muzzleFlashVFXPrefab = muzzleFlashMaxPrefab;
                projectilePrefab = projectileMaxPrefab;
                weaponImpactType = AudioSwitch_weapon_type.coil_large;
                coilSound = AudioEventList_coil.coil_large_shoot;
                break;
            default:
                muzzleFlashVFXPrefab = muzzleFlashMinPrefab;
                projectilePrefab = projectileMinPrefab;
                weaponImpactType = AudioSwitch_weapon_type.coil_small;
                coilSound = AudioEventList_coil.coil_small_shoot;
                break;
        }

        base.Fire(hitInfo, hitIndex, emitterIndex);

        float distance = Vector3.Distance(startingTransform.position, this.endPos);

        // Flight time is distance over speed: 300 units at speed 150 takes 2. A speed of zero or
        // less would divide by zero or give a negative time, so 1 is used instead.
        if (projectileSpeed > 0f)
        {
            duration = distance / projectileSpeed;
        }
        else
        {
            duration = 1f;
        }

        // Set a max duration
        if (duration > 4f)
        {
            duration = 4f;
        }

        // A 1000-unit shot at speed 100 gives 10, which is capped to 4, so rate is 0.25. Rate is
        // always the reciprocal of the final, capped duration.
        rate = 1f / duration;

        PlayPreFire();
    }

    protected override void PlayPreFire()
    {
        base.PlayPreFire();
        WwiseManager.PostEvent(coilSound, parentAudioObject);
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

        // Stopping the projectile's particles with their children ends its emission once it has
        // hit.
        if (projectileParticles != null) {
            projectileParticles.Stop(true);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (currentState == WeaponEffectState.Firing)
        {
            // At t of 0.5 the projectile sits halfway between startPos and endPos. Once t reaches
            // 1 the move is skipped and the projectile stays where the last frame left it.
            if (t < 1f)
            {
                this.currentPos = Vector3.Lerp(this.startPos, this.endPos, t);
                this.projectileTransform.position = this.currentPos;
            }

            if (t >= 1f)
            {
                PlayImpact();
                OnComplete();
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
        // The arguments are ignored: each shot index gets the adjusted per-shot damage and
        // structure damage. hitIndex is left at the last shot, and with zero shots no damage call
        // is made.
        for (int i = 0; i < this.hitInfo.numberOfShots; i++) {
            hitIndex = i;
            base.OnImpact(this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask), 
                this.weapon.StructureDamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask));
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
