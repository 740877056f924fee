/*
 * Carries the stat an instant modification targets plus integer and float amounts. Save writes
 * them in a fixed order: intMod, floatMod, then the stat's enum name as a string. Load reads the
 * same order back and parses the name into StatToMod, so the two methods must change together.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    [SerializableContract("InstantModEffectData")]
    public class InstantModEffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public StatToMod targetStat;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int intMod;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float floatMod;

        public InstantModEffectData()
        {
        }

        public InstantModEffectData(StatToMod targetStat, int intMod, float floatMod)
        {
            this.targetStat = targetStat;
            this.intMod = intMod;
            this.floatMod = floatMod;
        }

        public int Size()
        {
            // Sums one int, one float and the storage for the enum name string, matching the three
            // writes in Save.
            return 0 + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.StorageSpaceString(targetStat.ToString());
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            stream.PutInt(intMod);
            stream.PutFloat(floatMod);
            stream.PutString(targetStat.ToString());
        }

        public void Load(SerializationStream stream)
        {
            intMod = stream.GetInt();
            floatMod = stream.GetFloat();
            // Enum.Parse throws on a name that is not a StatToMod member, so renaming a member
            // breaks loading of saves written with the old name.
            targetStat = (StatToMod)Enum.Parse(typeof(StatToMod), stream.GetString());
        }

        public void LoadComplete()
        {
        }

		[SerializableEnum("StatToMod")]
        public enum StatToMod
        {
            NotSet,
            Stability,
            Heat
        }
    }
}
