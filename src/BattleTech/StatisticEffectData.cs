/*
 * Describes one statistic change that an effect applies, and writes it to and reads it from save
 * games by hand. Size, Save and Load must list the same fields in the same order: two bools, then
 * eleven strings. Each enum is stored by its name and parsed back by name. The two category
 * getters prefer the data-driven ID string and fall back to the name of the old enum value when no
 * ID is set.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A change to one statistic: which stat, by what value and operation, on which collection
    /// (the unit, its pilot, or some of its weapons or ammo boxes).
    /// </summary>
    [SerializableContract("StatisticEffectData")]
    public class StatisticEffectData : ISaveable
    {
        /// <summary>Whose statistics the effect changes.</summary>
        [SerializableEnum("TargetCollection")]
        public enum TargetCollection
        {
            NotSet,
            Unit,
            Pilot,
            Weapon,
            AmmoBox,
            SingleRandomWeapon,
            StrongestWeapon
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool appliesEachTick;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool effectsPersistAfterDestruction;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string statName;

        /// <summary>The value as text, read as the type named by modType.</summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string modValue;

        /// <summary>A type name Type.GetType resolves, e.g. "System.Single".</summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string modType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public TargetCollection targetCollection;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponCategory targetWeaponCategory;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponType targetWeaponType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public AmmoCategory targetAmmoCategory;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeaponSubType targetWeaponSubType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public StatCollection.StatOperation operation;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string targetAmmoCategoryID;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string targetWeaponCategoryID;

        /// <summary>The data-driven category named by the ID, or by the old enum when no ID is set.</summary>
        public WeaponCategoryValue TargetWeaponCategoryValue
        {
            // Example: with targetWeaponCategoryID empty, the lookup name is
            // targetWeaponCategory.ToString(); with an ID set, the enum field is ignored entirely.
            get { return WeaponCategoryEnumeration.GetWeaponCategoryByName(string.IsNullOrEmpty(targetWeaponCategoryID) ? targetWeaponCategory.ToString() : targetWeaponCategoryID); }
        }

        public AmmoCategoryValue TargetAmmoCategoryValue
        {
            // Same fallback as TargetWeaponCategoryValue, for ammo: the ID string wins, else the
            // old enum value's name.
            get { return AmmoCategoryEnumeration.GetAmmoCategoryByName(string.IsNullOrEmpty(targetAmmoCategoryID) ? targetAmmoCategory.ToString() : targetAmmoCategoryID); }
        }

        public int Size()
        {
            // Must match Save exactly: two bools, then eleven strings. Each enum counts as the
            // length of its name, since that is what Save writes.
            return 2 * ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
                + ZENVORIA.Util.Serialization.StorageSpaceString(statName)
                + ZENVORIA.Util.Serialization.StorageSpaceString(modValue)
                + ZENVORIA.Util.Serialization.StorageSpaceString(modType)
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetCollection.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponCategory.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetAmmoCategory.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponSubType.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(operation.ToString())
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetAmmoCategoryID)
                + ZENVORIA.Util.Serialization.StorageSpaceString(targetWeaponCategoryID);
        }

        public bool ShouldSave()
        {
            // Always true, so every effect's data goes into the save.
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // Order matters: Load reads back in this exact sequence. Adding or moving a field here
            // without doing the same in Load and Size corrupts every later read.
            stream.PutBool(appliesEachTick);
            stream.PutBool(effectsPersistAfterDestruction);
            stream.PutString(statName);
            stream.PutString(modValue);
            stream.PutString(modType);
            // Enums are written by name, not number, so reordering an enum keeps old saves
            // readable but renaming a member does not.
            stream.PutString(targetCollection.ToString());
            stream.PutString(targetWeaponCategory.ToString());
            stream.PutString(targetWeaponType.ToString());
            stream.PutString(targetAmmoCategory.ToString());
            stream.PutString(targetWeaponSubType.ToString());
            stream.PutString(operation.ToString());
            stream.PutString(targetAmmoCategoryID);
            stream.PutString(targetWeaponCategoryID);
        }

        public void Load(SerializationStream stream)
        {
            appliesEachTick = stream.GetBool();
            effectsPersistAfterDestruction = stream.GetBool();
            statName = stream.GetString();
            modValue = stream.GetString();
            modType = stream.GetString();
            // Enum.Parse throws ArgumentException when the stored name is not a member of the
            // enum, so a save holding a member that no longer exists fails to load here.
            targetCollection = (TargetCollection)Enum.Parse(typeof(TargetCollection), stream.GetString());
            targetWeaponCategory = (WeaponCategory)Enum.Parse(typeof(WeaponCategory), stream.GetString());
            targetWeaponType = (WeaponType)Enum.Parse(typeof(WeaponType), stream.GetString());
            targetAmmoCategory = (AmmoCategory)Enum.Parse(typeof(AmmoCategory), stream.GetString());
            targetWeaponSubType = (WeaponSubType)Enum.Parse(typeof(WeaponSubType), stream.GetString());
            operation = (StatCollection.StatOperation)Enum.Parse(typeof(StatCollection.StatOperation), stream.GetString());
            // The two ID strings come last, after all the enums, mirroring Save.
            targetAmmoCategoryID = stream.GetString();
            targetWeaponCategoryID = stream.GetString();
        }

        /// <summary>
        /// Nothing to resolve after loading: every field is plain data read directly in Load.
        /// </summary>
        public void LoadComplete()
        {
        }
    }
}
