using System.Collections.Generic;
using BattleTech;
using UnityEngine;

/// <summary>
/// The weapon effect of a missile launcher: after pre-fire it launches one MissileEffect per shot, firingInterval
/// seconds apart, each reporting its own impact, and completes once every missile has landed.
/// </summary>
public class MissileLauncherEffect : WeaponEffect
{
    public bool isSRM;
    public float missileCurveStrength;
    public int missileCurveFrequency = 4;
    public float firingInterval = 0.1f;
    public GameObject missilePrefab;

    /// <summary>Indirect-fire arc shared by this volley's missiles; the first missile fills it.</summary>
    public List<Vector3> cachedIndirectFireArc = new List<Vector3>();

    private readonly List<MissileEffect> missiles = new List<MissileEffect>();
    private int missilesLaunched;
    private float launchTimer;
    private bool isIndirect;

    protected override int ImpactPrecacheCount => 14;

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
    {
        base.Fire(hitInfo, hitIndex, emitterIndex);
        cachedIndirectFireArc.Clear();
        missilesLaunched = 0;
        launchTimer = 0f;
        AttackDirector.AttackSequence sequence = Combat.AttackDirector.GetAttackSequence(hitInfo.attackSequenceId);
        isIndirect = sequence != null && sequence.indirectFire;
        PlayPreFire();
    }

    protected override void OnPreFireComplete()
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    protected override void PlayProjectile()
    {
        base.PlayProjectile();
        if (projectile != null)
        {
            projectile.SetActive(false);
        }
    }

    private MissileEffect GetMissile(int index)
    {
        while (missiles.Count <= index)
        {
            GameObject go = missilePrefab != null ? Instantiate(missilePrefab, transform) : new GameObject("missile");
            go.transform.parent = transform;
            MissileEffect missile = go.GetComponent<MissileEffect>() ?? go.AddComponent<MissileEffect>();
            missile.subEffect = true;
            missiles.Add(missile);
        }
        return missiles[index];
    }

    private void LaunchNext()
    {
        int count = Mathf.Max(1, weapon.weaponRep != null && weapon.weaponRep.vfxTransforms != null ? weapon.weaponRep.vfxTransforms.Length : 1);
        MissileEffect missile = GetMissile(missilesLaunched);
        missile.Init(weapon, this);
        missile.Fire(hitInfo, missilesLaunched, missilesLaunched % count, isIndirect);
        missilesLaunched++;
    }

    protected override void Update()
    {
        base.Update();
        if (currentState != WeaponEffectState.Firing)
        {
            return;
        }
        launchTimer -= Time.deltaTime;
        while (missilesLaunched < hitInfo.numberOfShots && launchTimer <= 0f)
        {
            LaunchNext();
            launchTimer += firingInterval;
        }
        if (missilesLaunched < hitInfo.numberOfShots)
        {
            return;
        }
        for (int i = 0; i < missilesLaunched; i++)
        {
            if (!missiles[i].FiringComplete)
            {
                return;
            }
        }
        OnComplete();
    }

    public override void Reset()
    {
        for (int i = 0; i < missiles.Count; i++)
        {
            missiles[i].Reset();
        }
        base.Reset();
    }
}

/// <summary>
/// Follows a moving sound source relative to the listener; the engine's audio does the pitch, so this only keeps
/// the two objects.
/// </summary>
public class DopplerEffect : MonoBehaviour
{
    private AkGameObj source;
    private GameObject listener;

    public void Init(AkGameObj source, GameObject listener)
    {
        this.source = source;
        this.listener = listener;
    }
}
