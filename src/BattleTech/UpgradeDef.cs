/*
 * Defines a chassis-upgrade component that carries a stat name plus a relative and an absolute
 * modifier, and folds a set of such upgrades into a stat collection. Instances come from the
 * constructor or from JSON through FromJSON, which fills in empty arrays where the JSON left
 * effect or variant data null. GenerateJSONTemplate serializes a default instance. The static
 * ApplyModifiers first totals the modifiers of all given upgrades for each stat name, then issues
 * every multiply call before any add call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech {
    public class UpgradeDef : MechComponentDef, ZENVORIA.Util.IJsonTemplated
    {

        public string StatName { get; private set; }
        public float RelativeModifier { get; private set; }
        public float AbsoluteModifier { get; private set; }

        public UpgradeDef() { }

        /// <summary>
        /// Passes Upgrade and ChassisUpgrade to the base, then assigns ComponentSubType from the
        /// componentSubType argument, so afterwards ComponentSubType holds the argument's value.
        /// </summary>
        public UpgradeDef(DescriptionDef description, string BonusValueA, string BonusValueB, int inventorySize,
            float tonnage, ChassisLocations allowedLocations, ChassisLocations disallowedLocations,
            ChassisLocations mountedLocation, MechComponentType componentSubType, float RelativeModifier,
            float AbsoluteModifier, EffectData[] effectData, ZENVORIA.Collections.TagSet componentTags, ComponentDamageLevel damageLevel = ComponentDamageLevel.Functional)
            : base(ComponentType.Upgrade, MechComponentType.ChassisUpgrade, effectData, componentTags, description,
                   BonusValueA, BonusValueB, "", inventorySize, tonnage, allowedLocations, disallowedLocations, false)
        {
            this.ComponentSubType = componentSubType;
            this.RelativeModifier = RelativeModifier;
            this.AbsoluteModifier = AbsoluteModifier;
        }

        public string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<UpgradeDef>(this);
        }

        public void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<UpgradeDef>(this, json);
            // If the JSON supplied no value, these arrays can be null here; replacing them with
            // empty arrays means later reads see zero entries instead of null.
            if (statusEffects == null) {
                statusEffects = new EffectData[0];
            }
            if (additionalData == null) {
                additionalData = new SerializableVariant[0];
            }
        }

        public string GenerateJSONTemplate()
        {
            // The template is an upgrade allowed in all locations, with inventory size 1, zero
            // tonnage and zero relative and absolute modifiers, serialized the same way ToJSON
            // serializes.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<UpgradeDef>(new UpgradeDef( new DescriptionDef(), "", "", 1,
                0f, ChassisLocations.All, ChassisLocations.None, ChassisLocations.None, MechComponentType.Functionality, 0.0f, 0.0f, new EffectData[0], new ZENVORIA.Collections.TagSet(), ComponentDamageLevel.Functional));
        }

        /// <summary>
        /// Every upgrade needs a non-null StatName, because a Dictionary throws on a null key.
        /// </summary>
        public static void ApplyModifiers(string upgradeSourceUid, int stackItemUID, StatCollection collection, IEnumerable<UpgradeDef> upgrades)
        {
            Debug.LogError("UpgradeDef ApplyModifiers. Is this still used with EffectData?");
            Dictionary<string, float> relMod = new Dictionary<string, float>();
            Dictionary<string, float> absMod = new Dictionary<string, float>();
            // Both dictionaries get an entry for each stat name seen, so the two passes below
            // visit the same stats. Relative modifiers multiply starting from 1 and absolute ones
            // add starting from 0. For example, upgrades with (1.1, 5) and (1.2, 3) on one stat
            // give 1.32 and 8. An empty upgrade list leaves both dictionaries empty, and nothing
            // is modified.
            foreach (UpgradeDef u in upgrades) {
                if (!relMod.ContainsKey(u.StatName)) relMod[u.StatName] = 1f;
                if (!absMod.ContainsKey(u.StatName)) absMod[u.StatName] = 0f;
                relMod[u.StatName] *= u.RelativeModifier;
                absMod[u.StatName] += u.AbsoluteModifier;
            }

            //process relative modifications first, so that the buff amount can be properly scalled by it
            foreach (string modstat in relMod.Keys) {
                // A missing stat is logged and skipped; the remaining stats are still processed.
                Statistic stat = collection.GetStatistic(modstat);
                if (stat == null) {
                    Debug.LogError("Collection did not contain statistic named " + modstat);
                } else {
                    // Int stats take the float factor through Int_Multiply_Float; stats of any
                    // other non-float type only produce a warning.
                    if (stat.CheckType(Variant.intType)) {
                        collection.ModifyStat<float>(upgradeSourceUid, stackItemUID, modstat, StatCollection.StatOperation.Int_Multiply_Float, relMod[modstat]);
                    } else if (stat.CheckType(Variant.floatType)) {
                        collection.ModifyStat<float>(upgradeSourceUid, stackItemUID, modstat, StatCollection.StatOperation.Float_Multiply, relMod[modstat]);
                    } else {
                        Debug.LogWarning("Upgrades cannot be applied to non-numerical statistics: " + modstat);
                    }
                }
            }

            //then the absolute modifications
            foreach (string modstat in absMod.Keys) {
                Statistic stat = collection.GetStatistic(modstat);
                if (stat == null) {
                    Debug.LogError("Collection did not contain statistic named " + modstat);
                } else {
                    if (stat.CheckType(Variant.intType)) {
                        // The summed offset is cast to int, which truncates toward zero: a total
                        // of 2.7 adds 2, and -1.5 adds -1.
                        collection.ModifyStat<int>(upgradeSourceUid, stackItemUID, modstat, StatCollection.StatOperation.Int_Add, (int)absMod[modstat]);
                    } else if (stat.CheckType(Variant.floatType)) {
                        collection.ModifyStat<float>(upgradeSourceUid, stackItemUID, modstat, StatCollection.StatOperation.Float_Add, absMod[modstat]);
                    } else {
                        Debug.LogWarning("Upgrades cannot be applied to non-numerical statistics: " + modstat);
                    }
                }
            }
        }

    }
}
