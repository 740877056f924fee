/*
 * Stores when an effect triggers, which targets it reaches and within what range, and whether it
 * forces path or visibility rebuilds or shows in previews and panels, and serializes all of this
 * to a save stream. The four enum fields are written as their names and read back with Enum.Parse,
 * while the counts, the range and the flags use fixed-size ints, a float and bools. Save and Load
 * share one field order that differs from the constructor's parameter order, and Size counts the
 * same items.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>When an effect fires, on whom, and how it shows.</summary>
    [SerializableContract("EffectTargetingData")]
    public class EffectTargetingData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectTriggerType effectTriggerType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int triggerLimit;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int extendDurationOnTrigger;

        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectTargetType effectTargetType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float range;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool forcePathRebuild;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool forceVisRebuild;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool showInTargetPreview;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool showInStatusPanel;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool alsoAffectCreator;

        [SerializableMember(SerializationTarget.SaveGame)]
        public AbilityDef.SpecialRules specialRules;

        [SerializableMember(SerializationTarget.SaveGame)]
        public AuraEffectType auraEffectType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool hideApplicationFloatie;

        public bool effectTargetsCreator
        {
            // True only when the target type itself is Creator; alsoAffectCreator is not
            // consulted, so an effect aimed at others that also affects its creator reports false.
            get { return effectTargetType == EffectTargetType.Creator; }
        }

        /// <summary>
        /// Leaves every field at its type default, so each enum holds its zero value and
        /// triggerLimit, range and the flags start at zero or false.
        /// </summary>
        public EffectTargetingData()
        {
        }

        /// <summary>
        /// The parameter order groups trigger, rules and targeting values and follows neither the
        /// field order nor the save order; every value is stored as given.
        /// </summary>
        public EffectTargetingData(EffectTriggerType effectTriggerType, int triggerLimit, int extendDurationOnTrigger, AbilityDef.SpecialRules specialRules, AuraEffectType auraEffectType, EffectTargetType effectTargetType, bool alsoAffectCreator, float range, bool forcePathRebuild, bool forceVisRebuild, bool hideApplicationFloatie, bool showInTargetPreview, bool showInStatusPanel)
        {
            this.effectTriggerType = effectTriggerType;
            this.triggerLimit = triggerLimit;
            this.extendDurationOnTrigger = extendDurationOnTrigger;
            this.specialRules = specialRules;
            this.auraEffectType = auraEffectType;
            this.effectTargetType = effectTargetType;
            this.alsoAffectCreator = alsoAffectCreator;
            this.range = range;
            this.forcePathRebuild = forcePathRebuild;
            this.forceVisRebuild = forceVisRebuild;
            this.hideApplicationFloatie = hideApplicationFloatie;
            this.showInTargetPreview = showInTargetPreview;
            this.showInStatusPanel = showInStatusPanel;
        }

        public int Size()
        {
            // Enum costs depend on name length, so the total varies with the chosen members; the
            // fixed part is two ints (triggerLimit, extendDurationOnTrigger), one float (range)
            // and six bools.
            return ZENVORIA.Util.Serialization.StorageSpaceString(effectTriggerType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(effectTargetType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(specialRules.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(auraEffectType.ToString())
                + 2 * ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT
                + 6 * ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>Enums go by name, as in the other effect data.</summary>
        public void Save(SerializationStream stream)
        {
            // Each PutString here has a matching Enum.Parse in Load, and the ints, the float and
            // the bools must be read back in this same sequence.
            stream.PutString(effectTriggerType.ToString());
            stream.PutInt(triggerLimit);
            stream.PutInt(extendDurationOnTrigger);
            stream.PutString(effectTargetType.ToString());
            stream.PutFloat(range);
            stream.PutBool(forcePathRebuild);
            stream.PutBool(forceVisRebuild);
            stream.PutBool(showInTargetPreview);
            stream.PutBool(showInStatusPanel);
            stream.PutBool(alsoAffectCreator);
            stream.PutString(specialRules.ToString());
            stream.PutString(auraEffectType.ToString());
            stream.PutBool(hideApplicationFloatie);
        }

        public void Load(SerializationStream stream)
        {
            // Throws ArgumentException if the saved name is not a member of the current enum, so
            // renaming or removing a member breaks loading streams that still hold the old name.
            effectTriggerType = (EffectTriggerType)Enum.Parse(typeof(EffectTriggerType), stream.GetString());
            triggerLimit = stream.GetInt();
            extendDurationOnTrigger = stream.GetInt();
            effectTargetType = (EffectTargetType)Enum.Parse(typeof(EffectTargetType), stream.GetString());
            range = stream.GetFloat();
            forcePathRebuild = stream.GetBool();
            forceVisRebuild = stream.GetBool();
            showInTargetPreview = stream.GetBool();
            showInStatusPanel = stream.GetBool();
            alsoAffectCreator = stream.GetBool();
            specialRules = (AbilityDef.SpecialRules)Enum.Parse(typeof(AbilityDef.SpecialRules), stream.GetString());
            auraEffectType = (AuraEffectType)Enum.Parse(typeof(AuraEffectType), stream.GetString());
            hideApplicationFloatie = stream.GetBool();
        }

        public void LoadComplete()
        {
        }
    }
}
