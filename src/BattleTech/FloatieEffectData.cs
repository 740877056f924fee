/*
 * Selects which weapons, ammo or other parts of a target a floating-text effect refers to, and
 * serializes that choice to a save stream. The enum fields are written as their names, followed by
 * the two ID strings, and Load reads them back in the same order. The two value properties turn
 * either the ID string or, when it is empty, the enum name into a category value.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>Which of the target's parts a floating text effect is shown over.</summary>
    [SerializableContract("FloatieEffectData")]
    public class FloatieEffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public StatisticEffectData.TargetCollection targetCollection;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponCategory targetWeaponCategory;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponType targetWeaponType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public AmmoCategory targetAmmoCategory;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponSubType targetWeaponSubType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string targetAmmoCategoryID;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string targetWeaponCategoryID;

        public WeaponCategoryValue TargetWeaponCategoryValue
        {
            // A null or empty ID falls back to the enum's name, so data that sets only the enum
            // still resolves; when both are set, the ID string is used and the enum is ignored.
            get { return WeaponCategoryEnumeration.GetWeaponCategoryByName(string.IsNullOrEmpty(targetWeaponCategoryID) ? targetWeaponCategory.ToString() : targetWeaponCategoryID); }
        }

        public AmmoCategoryValue TargetAmmoCategoryValue
        {
            // Same rule as for weapons: the ID string takes precedence, and the AmmoCategory enum
            // name is used only when the ID is null or empty.
            get { return AmmoCategoryEnumeration.GetAmmoCategoryByName(string.IsNullOrEmpty(targetAmmoCategoryID) ? targetAmmoCategory.ToString() : targetAmmoCategoryID); }
        }

        public int Size()
        {
            // Five enum names plus the two ID strings; the total depends on the text lengths, so
            // it is computed from the current values on each call.
            return ZENVORIA.Util.Serialization.StorageSpaceString(targetCollection.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponCategory.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetAmmoCategory.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponSubType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetAmmoCategoryID)
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponCategoryID);
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // The five enums are written by name before the two IDs, and Load parses them in
            // exactly this order.
            stream.PutString(targetCollection.ToString());
            stream.PutString(targetWeaponCategory.ToString());
            stream.PutString(targetWeaponType.ToString());
            stream.PutString(targetAmmoCategory.ToString());
            stream.PutString(targetWeaponSubType.ToString());
            stream.PutString(targetAmmoCategoryID);
            stream.PutString(targetWeaponCategoryID);
        }

        public void Load(SerializationStream stream)
        {
            // Enum.Parse throws ArgumentException on a name that is no longer a member of the
            // enum, and the exception propagates out of EffectData.Load, which has no catch.
            targetCollection = (StatisticEffectData.TargetCollection)Enum.Parse(typeof(StatisticEffectData.TargetCollection), stream.GetString());
            targetWeaponCategory = (WeaponCategory)Enum.Parse(typeof(WeaponCategory), stream.GetString());
            targetWeaponType = (WeaponType)Enum.Parse(typeof(WeaponType), stream.GetString());
            targetAmmoCategory = (AmmoCategory)Enum.Parse(typeof(AmmoCategory), stream.GetString());
            targetWeaponSubType = (WeaponSubType)Enum.Parse(typeof(WeaponSubType), stream.GetString());
            targetAmmoCategoryID = stream.GetString();
            targetWeaponCategoryID = stream.GetString();
        }

        public void LoadComplete()
        {
        }
    }
}
