/*
 * Behaves as BallisticEffect, only precaching one impact effect.
 */
using UnityEngine;

public class GaussEffect : BallisticEffect
{
    protected override int ImpactPrecacheCount => 1;
}
