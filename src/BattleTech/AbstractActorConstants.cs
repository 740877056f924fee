/*
 * Holds fixed string keys in a static class so other code can share one spelling of each. The
 * first group, under the statistic header, holds statistic names; the second group holds effect
 * IDs. Because every member is a const, C# copies each value into any assembly that uses it when
 * that assembly is compiled. A changed value therefore reaches other assemblies only after they
 * are rebuilt. The class has no state and no methods, and nothing in it is computed at run time.
 */
using BattleTech.UI;
using FogOfWar;
using ZENVORIA.Collections;
using ZENVORIA.Extensions;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Localize;
using Newtonsoft.Json;
using ProtoBuf;
using UnityEngine;

namespace BattleTech
{
    public static class AbstractActorConstants
    {
        // DO NOT CHANGE STAT NAME VALUES BELOW
        public const string STAT_INDIRECTFIRE = "ToHitIndirectModifier";
        public const string STAT_ACCURACY = "AccuracyModifier";
        public const string STAT_CRITIMMUNITY = "CriticalHitImmunity";
        public const string STAT_CRITRECEIVEDMULT = "CriticalHitChanceReceivedMultiplier";
        public const string STAT_KNOCKDOWNIMMUNITY = "KnockdownImmunity";
        public const string STAT_CALLEDSHOTMULT = "CalledShotBonusMultiplier";
        public const string STAT_SHOOTAFTERSPRINT = "CanShootAfterSprinting";
        public const string STAT_MOVEAFTERSHOOT = "CanMoveAfterShooting";
        public const string STAT_WEAPONHEATMULT = "WeaponHeatMultiplier";
        public const string STAT_DRMULTALL = "DamageReductionMultiplierAll";
        public const string STAT_DRMULTMELEE = "DamageReductionMultiplierMelee";
        public const string STAT_DRMULTENERGY = "DamageReductionMultiplierEnergy";
        public const string STAT_DRMULTBALL = "DamageReductionMultiplierBallistic";
        public const string STAT_DRMULTMISSILE = "DamageReductionMultiplierMissile";
        public const string STAT_DRMULTAP = "DamageReductionMultiplierAntipersonnel";
        public const string STAT_IGNOREINJURIES = "IgnorePilotInjuries";
        public const string STAT_JUMPMULT = "JumpDistanceMultiplier";
        /// <summary>
        /// From here on, several constant names are worded differently from their values
        /// (STAT_TOBEHIT holds "ToHitThisActor"), so a text search for one will not find the other.
        /// </summary>
        public const string STAT_TOBEHIT = "ToHitThisActor";
        public const string STAT_TOBEHIT_BALLISTIC = "ToHitThisActorBallistic";
        public const string STAT_TOBEHIT_ENERGY = "ToHitThisActorEnergy";
        public const string STAT_TOBEHIT_MISSILE = "ToHitThisActorMissile";
        public const string STAT_TOBEHIT_SMALL = "ToHitThisActorSmall";
        public const string STAT_TOBEHIT_MELEE = "ToHitThisActorMelee";
        public const string STAT_TOBEHITDIRECT = "ToHitThisActorDirectFire";
        public const string STAT_TARGETDUMMY = "IsTargetingDummy";
        public const string STAT_AUTOBACKHIT = "GuaranteeNextBackHit";
        public const string STAT_UNHITTABLE = "GuaranteeUnhittable";
        public const string STAT_INDIRECTIMMUNE = "IsIndirectImmune";
        public const string STAT_HASACTIVEPROBE = "HasActiveProbe";
        public const string STAT_GHOSTEFFECTSTACKS = "GhostEffectStacks";
        /// <summary>
        /// The name speaks of an effect, while the value is "HasGhostSpotter"; callers receive only
        /// the value string.
        /// </summary>
        public const string STAT_GHOSTSPOTTEREFFECT = "HasGhostSpotter";
        public const string STAT_MORALEBONUS = "MoraleBonusGain";
        public const string STAT_HASPRECISIONSTRIKE = "PrecisionStrike";
        public const string STAT_MAXEVASIVE = "MaxEvasivePips";
        /// <summary>
        /// The constant name says stability, but the value says "DeferResetsInstability"; go by the
        /// value string when matching data.
        /// </summary>
        public const string STAT_DEFERSTABILITY = "DeferResetsInstability";
        public const string STAT_UPGRADEDGUARD = "GuardedIsUpgraded";
        public const string STAT_EVASIVESAFEFROMSENSORLOCK = "EvasiveSafeFromSensorLock";
        public const string STAT_ENTRENCHEDFROMMOVE = "GainEntrenchedOnNormalMove";
        public const string STAT_ISCOOLANTVENTING = "IsCoolantVenting";
        public const string STAT_PHASEMOD = "PhaseModifier";
        public const string STAT_PHASEMODSELF = "PhaseModifierSelf";
        // DO NOT CHANGE EFFECT IDS
        public const string ECMCOUNTER_GHOSTSPOTTER = "ECMCounter_GhostSpotterEffect";
        public const string ECMEFFECT_MISSILEDEFENSE = "ECMEffect_MissileDefense";
        public const string ECMEFFECT_INDIRECTIMMUNITY = "ECMEffect_IndirectImmunity";
        /// <summary>
        /// These two IDs differ only by the _Allies suffix, so an exact string match tells them
        /// apart, but a prefix match on the first would also catch the second.
        /// </summary>
        public const string ECMEFFECT_GHOSTEFFECT = "ECMStealth_GhostEffect";
        public const string ECMEFFECT_GHOSTEFFECT_ALLIES = "ECMStealth_GhostEffect_Allies";
    }
}
