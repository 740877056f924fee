/*
 * Draws an instant beam with a LineRenderer from startPos to endPos and applies damage the moment
 * the beam appears. Fire takes projectileSpeed as the beam's duration and starts the prefire.
 * OnPreFireComplete leads to PlayProjectile, which sets up the beam and light and then plays the
 * impact at once. While firing, Update fades the beam and light through laserAnim and repeats the
 * pulse sound. At t of 1, OnComplete collapses the beam and enters WaitingForImpact, where t runs
 * from 0 to 1 again before base.OnComplete ends the effect.
 */
using BattleTech;
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using Combat.Constants;
using System;
using UnityEngine;

//Base class for weapon effects that result in the generation of a beam of some sort (Target→Source vectors, for instance, to simulate shooting through cover)

public class LaserEffect : WeaponEffect
{
    /// <summary>
    /// Hit location value for which PlayImpact skips the crit comparison.
    /// </summary>
    private const int NoHitLocation = 65536;

    public string beamStartSFX;
    public string beamStopSFX;
    public string pulseSFX;             //Plays on a timer related to the fire rate of the weapon whose beam this is
    /// <summary>
    /// Measured in units of t, not seconds: 0.25 gives pulses at t of 0.25, 0.5 and 0.75 whatever
    /// the duration. Zero or less disables timed pulses.
    /// </summary>
    public float pulseDelay;
    /// <summary>
    /// The next t at which a pulse is due; SetupLaser resets it to pulseDelay on each shot.
    /// </summary>
    protected float pulseTime;
    public float lightIntensity = 3500000;
    public float lightRadius = 100f;

    protected Color[] laserColor = new Color[] { Color.white, Color.white};
    public AnimationCurve laserAnim;
    protected MaterialPropertyBlock mpb;
    protected LineRenderer beamRenderer;
    protected BTLight laserLight;
    protected ParticleSystem impactParticles;

    protected float laserAlpha;

    protected override int ImpactPrecacheCount => 1;

    protected override void Awake() {
        base.Awake();
    }

    protected override void Start() {
        base.Start();
    }

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0) {
        base.Fire(hitInfo, hitIndex, emitterIndex);

        // projectileSpeed is taken as the beam duration; zero or less falls back to 1. For
        // example, a value of 0.5 gives rate 2.
        this.duration = projectileSpeed;
        if (duration <= 0f) {
            duration = 1f;
        }

        rate = 1f / duration;

        PlayPreFire();
    }

    protected void SetupLaser() {
        // The projectile must carry a LineRenderer. The beam ends set here stay in place until
        // OnComplete collapses them.
        this.beamRenderer = projectile.GetComponent<LineRenderer>();
        this.beamRenderer.SetPosition(0, this.startPos);
        this.beamRenderer.SetPosition(1, this.endPos);
        beamRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        beamRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
        // The Contains check keeps the renderer from being registered twice; OnComplete
        // unregisters it and sets the VFXOnly layer.
        if (VFXRenderer.HasInstance && !VFXRenderer.Instance.laserRenderers.Contains(beamRenderer)) {
            VFXRenderer.Instance.laserRenderers.Add(beamRenderer);
            this.beamRenderer.gameObject.layer = LayerMask.NameToLayer("Reflector");

        }
        this.laserLight = this.beamRenderer.GetComponentInChildren<BTLight>(true);
        if (this.laserLight != null) {
            if (!this.laserLight.gameObject.activeSelf) {
                this.laserLight.gameObject.SetActive(true);
            }
            if (!this.laserLight.enabled) {
                this.laserLight.enabled = true;
            }
            // The light is placed half the beam length back along local z and given the beam's
            // full length: a 40-unit beam puts it at local z of -20 with length 40.
            float beamLength = Vector3.Distance(this.startPos, this.endPos);
            this.laserLight.transform.localPosition = new Vector3(0f, 0f, -beamLength / 2);
            this.laserLight.transform.localRotation = Quaternion.identity;
            this.laserLight.length = Vector3.Distance(this.startPos, this.endPos);
            this.laserLight.RefreshLightSettings(true);
        }


        this.projectileTransform.parent = base.transform;
        this.projectileTransform.localPosition = Vector3.zero;
        this.projectileTransform.localRotation = Quaternion.identity;
        this.pulseTime = this.pulseDelay;
    }


    protected override void PlayPreFire()
    {
        base.PlayPreFire();
        if (!String.IsNullOrEmpty(beamStartSFX))
        {
            WwiseManager.PostEvent(beamStartSFX, this.parentAudioObject);
        }
    }

    protected override void PlayMuzzleFlash()
    {
        base.PlayMuzzleFlash();
    }

    protected override void PlayProjectile()
    {
        SetupLaser();
        PlayMuzzleFlash();

        if (!String.IsNullOrEmpty(pulseSFX))
        {
            WwiseManager.PostEvent(pulseSFX, this.parentAudioObject);
        }

        base.PlayProjectile();

        // The projectile is detached and moved to endPos, and the impact plays at once, so damage
        // lands when the beam appears rather than when it fades.
        projectileTransform.parent = null;
        projectileTransform.position = this.endPos;

        PlayImpact();
    }

    protected override void PlayImpact() {
        base.PlayImpactAudio();

        if (this.hitInfo.DidShotHitAnything(hitIndex) && !String.IsNullOrEmpty(this.impactVFXBase)) {
            if (impactParticles != null) {
                impactParticles.Stop(true);
            }

            string variation = "";
            AbstractActor attackTarget = Combat.FindActorByGUID(this.hitInfo.ShotTargetId(hitIndex));

            // The crit suffix needs a found target, a hit location other than the sentinel, and
            // adjusted per-shot damage above that location's armor. Otherwise a random listed
            // variation is used, or no suffix.
            if (attackTarget != null && this.hitInfo.ShotHitLocation(hitIndex) != NoHitLocation &&
                weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask) > attackTarget.ArmorForLocation(hitInfo.ShotHitLocation(hitIndex))) {
                variation = "_crit";
            } else if (impactVFXVariations != null && impactVFXVariations.Length > 0) {
                int index = UnityEngine.Random.Range(0, impactVFXVariations.Length);
                variation = "_" + impactVFXVariations[index];
            }
            string name = string.Format("{0}{1}", this.impactVFXBase, variation);

            GameObject impactGO = weapon.parent.Combat.DataManager.PooledInstantiate(name, BattleTechResourceType.Prefab);
            if (impactGO == null) {
                logger.LogError($"WeaponEffect.PlayImpact had an invalid VFX name: {name}");
            } else {
                // Kept in the field so the next impact and OnComplete can stop it. It is stopped
                // and cleared first so that earlier emissions of the pooled object are dropped.
                impactParticles = impactGO.GetComponent<ParticleSystem>();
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
                apo.Init(weapon.parent.Combat.DataManager, name, impactParticles);
            }
        }
        PlayImpactDamageOverlay();
        DestroyFlimsyObjects();
        // Zero arguments are passed because the override substitutes adjusted damage. With zero
        // shots no damage call is made and hitIndex keeps its value.
        for (int i = 0; i < this.hitInfo.numberOfShots; i++) {
            hitIndex = i;
            OnImpact(0, 0);
        }
    }

    protected override void DestroyFlimsyObjects() {
        if (!this.shotsDestroyFlimsyObjects) {
            return;
        }
        Vector3 direction = (this.endPos - this.startPos).normalized;
        // Sweeps a sphere of radius 2 from startPos along the whole beam, ignoring trigger
        // colliders.
        RaycastHit[] hits = Physics.SphereCastAll(this.startPos, 2f, direction, Vector3.Distance(this.startPos, this.endPos), -5, QueryTriggerInteraction.Ignore);
        // Unadjusted per-shot damage plus the constant: a 20-damage shot gives 20 plus
        // FlimsyDestructionForceMultiplier.
        float force = this.weapon.DamagePerShot + ResolutionConstants.FlimsyDestructionForceMultiplier;
        for (int i = 0; i < hits.Length; i++) {
            RaycastHit hit = hits[i];
            DestructibleObject destructible = hit.collider.gameObject.GetComponent<DestructibleObject>();
            DestructibleUrbanFlimsy urbanFlimsy = hit.collider.gameObject.GetComponent<DestructibleUrbanFlimsy>();
            // A collider with both components goes through both destruction paths; non-flimsy
            // destructibles are skipped.
            if (destructible != null && destructible.isFlimsy) {
                destructible.TakeDamage(hit.point, direction, force);
                destructible.Collapse(direction, force);
            }
            if (urbanFlimsy != null) {
                urbanFlimsy.PlayDestruction(direction, force);
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (currentState == WeaponEffectState.Firing)
        {
            if (t >= 1f)
            {
                // OnComplete resets t to 0 and changes state, yet the rest of this block still
                // runs this frame at t of 0. The waiting branch below also runs in the same frame
                // and starts advancing t.
                OnComplete();
            }

            if (laserAnim != null) {
                laserAlpha = laserAnim.Evaluate(t);
                this.laserColor[0].a = laserAlpha;
                this.laserColor[1].a = laserAlpha;
                beamRenderer.startColor = this.laserColor[0];
                beamRenderer.endColor = this.laserColor[1];

                if (this.laserLight != null) {
                    this.laserLight.intensity = laserAlpha * this.lightIntensity;
                    this.laserLight.radius = this.lightRadius;
                }
            }

            // Each time t passes pulseTime, the threshold moves up by one pulseDelay.
            if (pulseDelay > 0 && t >= this.pulseTime) {
                pulseTime += pulseDelay;

                if (!String.IsNullOrEmpty(pulseSFX)) {
                    WwiseManager.PostEvent(pulseSFX, this.parentAudioObject);
                }
            }

        }

        if (currentState == WeaponEffectState.WaitingForImpact)
        {
            if (t <= 1f) {
                // In the waiting phase this class advances t itself, giving a second pass of about
                // one duration.
                t += (this.rate * Combat.StackManager.GetProgressiveAttackDeltaTime(t));
            }

            if (t >= 1f)
            {
                base.OnComplete();
            }
        }
    }

    protected override void LateUpdate() {
        base.LateUpdate();
    }


    protected override void OnPreFireComplete()	//Called when special muzzle-flipping is complete
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
    {
        // The arguments are ignored; every call applies adjusted per-shot damage and structure
        // damage for the current hitIndex.
        base.OnImpact(this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask),
            this.weapon.StructureDamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask));
    }

    protected override void OnComplete()
    {
        if (!String.IsNullOrEmpty(beamStopSFX))
        {
            WwiseManager.PostEvent(beamStopSFX, this.parentAudioObject);
        }

        if (this.impactParticles != null) {
            impactParticles.Stop(true);
        }

        // Setting both ends to startPos collapses the beam to zero length.
        this.beamRenderer.SetPosition(0, this.startPos);
        this.beamRenderer.SetPosition(1, this.startPos);
        if (VFXRenderer.HasInstance && VFXRenderer.Instance.laserRenderers.Contains(beamRenderer)) {
            VFXRenderer.Instance.laserRenderers.Remove(beamRenderer);
            this.beamRenderer.gameObject.layer = LayerMask.NameToLayer("VFXOnly");
        }
        if (this.laserLight != null) {
            this.laserLight.intensity = 0;
        }
        // base.OnComplete is not called here; the WaitingForImpact branch of Update calls it once
        // t climbs back to 1.
        t = 0f;
        currentState = WeaponEffectState.WaitingForImpact;
    }

    public override void Reset()
    {
        if (this.Active)
        {
            // Posted only for an active effect, so a reset mid-beam stops the beam sound.
            if (!String.IsNullOrEmpty(beamStopSFX))
            {
                WwiseManager.PostEvent(beamStopSFX, this.parentAudioObject);
            }
        }
        base.Reset();
    }
}
