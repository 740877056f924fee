using BattleTech;
using UnityEngine;
using ZENVORIA.Logging;

[WwiseSwitchList]
[WwiseManagedEnum]
public enum AudioSwitch_weapon_type
{
    ac_auto,
    ac_rotary,
    ac_single,
    ac10_rotary,
    ac10_single,
    ac2_ac5_auto,
    ac20_rotary,
    ac20_single,
    coil_large,
    coil_medium,
    coil_small,
    gauss,
    inferno,
    laser_large,
    laser_medium,
    laser_small,
    lbx_ac10,
    lbx_ac2,
    lbx_ac20,
    lbx_ac5,
    lrm,
    machinegun,
    narc,
    ppc,
    ppc_snub,
    pulse,
    srm
}

/// <summary>
/// Base of the visual part of a weapon's attack. WeaponRepresentation calls Fire with the attack's hit info; the
/// effect then plays pre-fire, projectile and impact, and it is what tells the attack sequence how the shot went:
/// once its projectile starts it publishes the weapon's pre-fire completion (so the next weapon of the group fires),
/// each impact publishes an AttackSequenceImpactMessage, and OnComplete publishes the damage resolution and the
/// weapon's completion. t runs from 0 to 1 through pre-fire (over preFireDuration) and again through flight (at
/// rate per second, sped up with the attack).
/// </summary>
public abstract class WeaponEffect : MonoBehaviour
{
    public enum WeaponEffectState
    {
        NotStarted,
        PreFiring,
        Firing,
        WaitingForImpact,
        Complete
    }

    public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("CombatLog.WeaponEffect");

    public GameObject projectilePrefab;
    public GameObject muzzleFlashVFXPrefab;
    public string impactVFXBase;
    public string[] impactVFXVariations;
    public AudioSwitch_weapon_type weaponImpactType;
    /// <summary>Flight speed; most subclasses turn it into the flight time.</summary>
    public float projectileSpeed = 100f;
    /// <summary>Seconds of pre-fire before the projectile starts; 0 starts it on the next frame.</summary>
    public float preFireDuration;
    public bool shotsDestroyFlimsyObjects;
    /// <summary>Set on effects driven by another effect (a launcher's missiles): they report impacts only.</summary>
    public bool subEffect;

    public bool FiringComplete;

    protected Weapon weapon;
    protected WeaponHitInfo hitInfo;
    protected int hitIndex;
    protected int emitterIndex;
    protected WeaponEffectState currentState;
    protected float t;
    protected float rate = 1f;
    protected float duration = 1f;
    protected Vector3 startPos;
    protected Vector3 endPos;
    protected Vector3 currentPos;
    protected Transform startingTransform;
    protected GameObject projectile;
    protected Transform projectileTransform;
    protected ParticleSystem projectileParticles;
    protected GameObject projectileMeshObject;
    protected GameObject projectileLightObject;
    protected AkGameObj parentAudioObject;
    protected AkGameObj projectileAudioObject;

    private GameObject projectileSource;
    private bool preFireReported;
    private bool completionReported;

    protected CombatGameState Combat => weapon != null ? weapon.parent.Combat : UnityGameInstance.BattleTechGame.Combat;

    /// <summary>Between Fire and completion.</summary>
    public bool Active => currentState != WeaponEffectState.NotStarted && currentState != WeaponEffectState.Complete;

    /// <summary>How many impact effects a weapon of this kind shows at once.</summary>
    protected virtual int ImpactPrecacheCount => 1;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public virtual void Init(Weapon weapon)
    {
        this.weapon = weapon;
        if (weapon.parent != null && weapon.parent.GameRep != null)
        {
            parentAudioObject = weapon.parent.GameRep.audioObject;
        }
        projectileAudioObject = GetComponent<AkGameObj>();
        if (projectileAudioObject == null)
        {
            projectileAudioObject = gameObject.AddComponent<AkGameObj>();
        }
    }

    /// <summary>
    /// Starts the shot at hitIndex from the weapon's emitter. Subclasses set their timing and call PlayPreFire.
    /// </summary>
    public virtual void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
    {
        this.hitInfo = hitInfo;
        this.hitIndex = hitIndex;
        this.emitterIndex = emitterIndex;
        FiringComplete = false;
        preFireReported = false;
        completionReported = false;
        t = 0f;
        startingTransform = transform;
        WeaponRepresentation weaponRep = weapon != null ? weapon.weaponRep : null;
        if (weaponRep != null && weaponRep.vfxTransforms != null && weaponRep.vfxTransforms.Length > 0)
        {
            startingTransform = weaponRep.vfxTransforms[emitterIndex % weaponRep.vfxTransforms.Length];
        }
        startPos = startingTransform.position;
        currentPos = startPos;
        endPos = (hitInfo.hitPositions != null && hitIndex < hitInfo.hitPositions.Length) ? hitInfo.hitPositions[hitIndex] : startPos;
        SetupProjectile();
        currentState = WeaponEffectState.NotStarted;
    }

    private void SetupProjectile()
    {
        if (projectile != null && projectileSource == projectilePrefab)
        {
            return;
        }
        if (projectile != null)
        {
            Destroy(projectile);
        }
        projectileSource = projectilePrefab;
        projectile = projectilePrefab != null ? Instantiate(projectilePrefab, transform) : new GameObject("projectile");
        projectile.transform.parent = transform;
        projectileTransform = projectile.transform;
        projectileParticles = projectile.GetComponent<ParticleSystem>();
        projectile.SetActive(false);
    }

    protected virtual void PlayPreFire()
    {
        currentState = WeaponEffectState.PreFiring;
        t = 0f;
    }

    protected virtual void PlayMuzzleFlash()
    {
        if (muzzleFlashVFXPrefab != null && startingTransform != null)
        {
            GameObject flash = Instantiate(muzzleFlashVFXPrefab, startingTransform.position, startingTransform.rotation);
            ParticleSystem particles = flash.GetComponent<ParticleSystem>();
            if (particles != null)
            {
                particles.Play(true);
            }
        }
    }

    /// <summary>Launches the projectile and lets the attack fire the group's next weapon.</summary>
    protected virtual void PlayProjectile()
    {
        currentState = WeaponEffectState.Firing;
        t = 0f;
        if (projectile != null)
        {
            projectile.SetActive(true);
            projectileTransform.position = startPos;
            if (projectileParticles != null)
            {
                projectileParticles.Play(true);
            }
        }
        if (!subEffect && !preFireReported)
        {
            preFireReported = true;
            Combat.MessageCenter.PublishMessage(new AttackSequenceWeaponPreFireCompleteMessage(hitInfo.stackItemUID, hitInfo.attackSequenceId, hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex));
        }
    }

    /// <summary>Shows the impact of the current shot and reports it.</summary>
    protected virtual void PlayImpact()
    {
        PlayImpactDamageOverlay();
        DestroyFlimsyObjects();
        OnImpact(0f, 0f);
    }

    protected virtual void PlayImpactAudio()
    {
        if (projectileAudioObject != null)
        {
            WwiseManager.SetSwitch(weaponImpactType, projectileAudioObject);
        }
    }

    protected virtual void PlayImpactDamageOverlay()
    {
    }

    protected virtual void DestroyFlimsyObjects()
    {
    }

    /// <summary>Called from Update once pre-fire has run its time; subclasses start the projectile here.</summary>
    protected virtual void OnPreFireComplete()
    {
    }

    /// <summary>Reports one impact of the shot at hitIndex with its damage.</summary>
    protected virtual void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
    {
        Combat.MessageCenter.PublishMessage(new AttackSequenceImpactMessage(hitInfo, hitIndex, hitDamage, structureDamage));
    }

    /// <summary>Ends the effect and lets the attack resolve the weapon's damage and go on.</summary>
    protected virtual void OnComplete()
    {
        currentState = WeaponEffectState.Complete;
        FiringComplete = true;
        if (projectile != null)
        {
            projectile.SetActive(false);
        }
        if (subEffect || completionReported)
        {
            return;
        }
        completionReported = true;
        if (!preFireReported)
        {
            preFireReported = true;
            Combat.MessageCenter.PublishMessage(new AttackSequenceWeaponPreFireCompleteMessage(hitInfo.stackItemUID, hitInfo.attackSequenceId, hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex));
        }
        Combat.MessageCenter.PublishMessage(new AttackSequenceResolveDamageMessage(hitInfo));
        Combat.MessageCenter.PublishMessage(new AttackSequenceWeaponCompleteMessage(hitInfo.stackItemUID, hitInfo.attackSequenceId, hitInfo.attackGroupIndex, hitInfo.attackWeaponIndex));
    }

    public virtual void Reset()
    {
        currentState = WeaponEffectState.NotStarted;
        t = 0f;
        FiringComplete = false;
        if (projectile != null)
        {
            projectile.SetActive(false);
        }
    }

    protected virtual void Update()
    {
        if (currentState == WeaponEffectState.PreFiring)
        {
            t = preFireDuration > 0f ? t + Time.deltaTime / preFireDuration : 1f;
            if (t >= 1f)
            {
                t = 1f;
                OnPreFireComplete();
            }
        }
        else if (currentState == WeaponEffectState.Firing && t < 1f)
        {
            t += rate * Combat.StackManager.GetProgressiveAttackDeltaTime(t);
        }
    }

    protected virtual void LateUpdate()
    {
    }
}
