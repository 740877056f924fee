using BattleTech;
using System;
using UnityEngine;

/// <summary>
/// Plays the whole burst as one projectile. The impacts for every shot play together once t reaches
/// 1.
/// </summary>
public class BurstBallisticEffect : WeaponEffect
{	
    //Note: This class derives from WeaponEffect, NOT BallisticEffect. It does things slightly differently.

    public float impactTime = 0.5f;
    private int bulletsFired;   //Used for keeping track of impact VFX

    public GameObject accurateProjectilePrefab;
    public GameObject inaccurateProjectilePrefab;
    public String preFireSoundEvent;
    public String projectileSoundEvent;
    public String fireCompleteStopEvent;

    private float floatieInterval;
    private float nextFloatie;

    protected override int ImpactPrecacheCount => 5;

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();

        // Fraction of the sequence per projectile. For example, 4 projectiles per shot gives 0.25.
        this.floatieInterval = 1f / weapon.ProjectilesPerShot;
    }

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0) {
        // Only the shot at hitIndex decides which prefab the whole burst uses.
        if (hitInfo.DidShotHitChosenTarget(hitIndex)) {
            projectilePrefab = accurateProjectilePrefab;
        }
        else {
            projectilePrefab = inaccurateProjectilePrefab;
        }

        // Cleared before base.Fire so the count covers only this burst's impacts.
        bulletsFired = 0;       //reset our bullet counter
        base.Fire(hitInfo, hitIndex, emitterIndex);

        this.nextFloatie = 0;

        // Keeps the inspector value within 0..1.
        impactTime = Mathf.Clamp01(impactTime);

        // projectileSpeed is used as the travel time itself, not as distance over speed. For
        // example, 6 is capped to 4 s, giving a rate of 0.25.
        duration = this.projectileSpeed;

        // Set a max duration
        if (duration > 4f) {
            duration = 4f;
        }

        rate = 1f / duration;

        PlayPreFire();
    }

    protected override void PlayPreFire() {
        base.PlayPreFire();
        // t restarts at pre-fire and again at launch, so travel time does not include the pre-fire
        // phase.
        t = 0.0f;

        if (!String.IsNullOrEmpty(preFireSoundEvent))
        {
            WwiseManager.PostEvent(preFireSoundEvent, this.projectileAudioObject);
        }
    }

    protected override void PlayMuzzleFlash() {
        base.PlayMuzzleFlash();
    }

    protected override void PlayProjectile() {
        this.PlayMuzzleFlash();
        t = 0.0f;

        if (!String.IsNullOrEmpty(projectileSoundEvent))
        {
            WwiseManager.PostEvent(projectileSoundEvent, this.projectileAudioObject);
        }

        base.PlayProjectile();
    }

    protected override void PlayImpact() {
        this.bulletsFired++;    //Used for keeping track of impact VFX
        base.PlayImpactAudio(); //Handled by this class so OnComplete can stop the sound

        base.PlayImpact();
    }

    protected override void Update() {
        base.Update();

        if (this.currentState == WeaponEffectState.Firing) {
            // Each impact is played with hitIndex set to its shot first, so each one reads its own
            // hit data.
            if (t >= 1f) {  //We're at the end of the sequence; last bullet has hit
                //Play impact for each bullet hit
                for (int i = 0; i < hitInfo.numberOfShots; i++) {
                    hitIndex = i;
                    PlayImpact();
                }
                //There's something in resolve.cs that wants the impact to be posted before hitInfo gets reset, and its waiting on an animator to do so.
                OnComplete();   //This signifies that we've completed all our shots; must be called after last PlayImpact()
            }
        }
    }

    protected override void OnPreFireComplete()	//Called when special muzzle-flipping is complete
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    /// <summary>
    /// At the end of the sequence, the passed damage is replaced by the adjusted per-shot damage
    /// for the parent's design mask. Earlier calls pass their values through unchanged.
    /// </summary>
    protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f) {
        float hitDamageAdjusted = weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask);		//Upgrades
        float structureDamageAdjusted = weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
        if (t >= 1f) {  //We're at the end of the sequence; last bullet has hit
            base.OnImpact(hitDamageAdjusted, structureDamageAdjusted);
        } else {    //Middle-part; this tells us how much a bullet missed by
            base.OnImpact(hitDamage, structureDamage);
        }
    }

    protected override void OnComplete() {
        base.OnComplete();

        //Stop any repeating sounds
        if (this.projectileParticles != null) {
            projectileParticles.Stop(true);
        }
        if (!String.IsNullOrEmpty(fireCompleteStopEvent))
        {
            WwiseManager.PostEvent(fireCompleteStopEvent, this.projectileAudioObject);
        }
    }

    /// <summary>
    /// The stop event is posted only while active, so a burst interrupted by re-firing does not
    /// leave its sound running.
    /// </summary>
    public override void Reset() {
	    //Also stop effect if called to re-fire midway through
        if (this.Active)
        {
            if (!String.IsNullOrEmpty(fireCompleteStopEvent))
            {
                WwiseManager.PostEvent(fireCompleteStopEvent, this.projectileAudioObject);
            }
        }
		base.Reset();
    }
}
