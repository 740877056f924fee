using BattleTech;
using UnityEngine;

/// <summary>
/// Fires the weapon's shots one after another: each projectile flies from the emitter to its own hit position,
/// impacts, and the next one leaves; the effect completes after the last impact.
/// </summary>
public class BallisticEffect : WeaponEffect
{
    protected override int ImpactPrecacheCount => 3;

    public override void Fire(WeaponHitInfo hitInfo, int hitIndex = 0, int emitterIndex = 0)
    {
        base.Fire(hitInfo, hitIndex, emitterIndex);
        SetFlightTime();
        PlayPreFire();
    }

    /// <summary>Flight time is distance over speed, at most 4 s; no speed gives 1 s.</summary>
    private void SetFlightTime()
    {
        duration = projectileSpeed > 0f ? Vector3.Distance(startPos, endPos) / projectileSpeed : 1f;
        duration = Mathf.Clamp(duration, 0.01f, 4f);
        rate = 1f / duration;
    }

    protected override void OnPreFireComplete()
    {
        base.OnPreFireComplete();
        PlayProjectile();
    }

    protected override void PlayProjectile()
    {
        PlayMuzzleFlash();
        base.PlayProjectile();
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
            return;
        }
        PlayImpactAudio();
        PlayImpact();
        if (hitIndex + 1 < hitInfo.numberOfShots)
        {
            hitIndex++;
            endPos = hitInfo.hitPositions[hitIndex];
            SetFlightTime();
            PlayProjectile();
        }
        else
        {
            OnComplete();
        }
    }

    protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
    {
        base.OnImpact(weapon.DamagePerShotAdjusted(weapon.parent.occupiedDesignMask), weapon.StructureDamagePerShotAdjusted(weapon.parent.occupiedDesignMask));
    }
}
