using BattleTech;
using System;
using UnityEngine;

/// <summary>
/// Like the burst effect, but travel time comes from distance over speed. All impacts play together
/// at the end.
/// </summary>
public class LBXEffect : WeaponEffect
{
    public GameObject accurateProjectilePrefab;
    public GameObject inaccurateProjectilePrefab;
    public String preFireSoundEvent;
    public String projectileSoundEvent;
    public String fireCompleteStopEvent;

    protected override int ImpactPrecacheCount => 5;

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();
    }

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0) {
        if (hitInfo.DidShotHitChosenTarget(hitIndex)) {
            projectilePrefab = accurateProjectilePrefab;
        } else {
            projectilePrefab = inaccurateProjectilePrefab;
        }

        base.Fire(hitInfo, hitIndex, emitterIndex);

        // For example, 300 units at 100 per second gives 3 s and a rate of about 0.33. 600 units
        // gives 6 s, which is capped to 4 s. Zero or negative speed gives 1 s.
        float distance = Vector3.Distance(startingTransform.position, endPos);
        if (projectileSpeed > 0f) {
            duration = distance / projectileSpeed;
        } else {
            duration = 1f;
        }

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

        if (!String.IsNullOrEmpty(preFireSoundEvent)) {
            WwiseManager.PostEvent(preFireSoundEvent, this.projectileAudioObject);
        }
    }

    protected override void PlayMuzzleFlash() {
        base.PlayMuzzleFlash();
    }

    protected override void PlayProjectile() {
        PlayMuzzleFlash();
        t = 0.0f;

        if (!String.IsNullOrEmpty(projectileSoundEvent)) {
            WwiseManager.PostEvent(projectileSoundEvent, this.projectileAudioObject);
        }

        base.PlayProjectile();
    }

    protected override void PlayImpact() {
        base.PlayImpactAudio(); //Handled by this class so OnComplete can stop the sound
        base.PlayImpact();
    }

    protected override void Update() {
        base.Update();

        if (currentState == WeaponEffectState.Firing) {
            // Each impact is played with hitIndex set to its shot first.
            if (t >= 1f) { //We're at the end of the sequence; last bullet has hit
                for (int i = 0; i < hitInfo.numberOfShots; i++) {
                    hitIndex = i;
                    PlayImpact();
                }
                //There's something in resolve.cs that wants the impact to be posted before hitInfo gets reset, and its waiting on an animator to do so.
                OnComplete();   //This signifies that we've completed all our shots; must be called after last PlayImpact()
            }
        }
    }

    protected override void OnPreFireComplete() //Called when special muzzle-flipping is complete
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    /// <summary>
    /// At the end of the sequence, the adjusted per-shot damage replaces the passed amounts.
    /// Earlier calls pass their values through unchanged.
    /// </summary>
    protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f) {
        float hitDamageAdjusted = weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask);		//This should always be applied
        float structureDamageAdjusted = weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask);
        if (t >= 1f) {  //We're at the end of the sequence; last bullet has hit
            base.OnImpact(hitDamageAdjusted, structureDamageAdjusted);
        } else {    //Middle-part; this tells us how much a bullet missed by
            base.OnImpact(hitDamage, structureDamage);
        }
    }

    protected override void OnComplete() {
        base.OnComplete();
        if (this.projectileParticles != null) {
            projectileParticles.Stop(true);
        }
        if (!String.IsNullOrEmpty(fireCompleteStopEvent)) {
            WwiseManager.PostEvent(fireCompleteStopEvent, this.projectileAudioObject);
        }
    }

    public override void Reset() {
        // Posted only while active, so an interrupted shot ends its sound.
        if (Active && !String.IsNullOrEmpty(fireCompleteStopEvent)) {
            WwiseManager.PostEvent(fireCompleteStopEvent, this.projectileAudioObject);
        }
        base.Reset();
    }
}
