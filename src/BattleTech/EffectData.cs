/*
 * Holds one effect's definition and deep-copies it by serializing into a byte buffer. Size totals
 * the bytes Save will write, and CreateCopy allocates exactly that many before saving and then
 * loading into a fresh instance. Each nested part goes through SavePart and LoadPart, which write
 * or read a presence flag before the part, so a null part stays null in the copy, while enums
 * travel as their names. Save and Load walk the fields in one shared order and Size counts the
 * same items, so adding a field means changing all three together.
 */
using System;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// The definition of one effect, as defs list it in their JSON: its type and nature, how long
    /// it lasts, whom it targets, and the data its type uses (statistic change, tags, floatie,
    /// burning, VFX, instant change, poor maintenance, active ability).
    /// </summary>
    [SerializableContract("EffectData")]
    public class EffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectDurationData durationData = new EffectDurationData();

        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectTargetingData targetingData = new EffectTargetingData();

        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectType effectType;

        [SerializableMember(SerializationTarget.SaveGame)]
        public BaseDescriptionDef Description = new BaseDescriptionDef();

        [SerializableMember(SerializationTarget.SaveGame)]
        public EffectNature nature;

        [SerializableMember(SerializationTarget.SaveGame)]
        public StatisticEffectData statisticData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public TagEffectData tagData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public FloatieEffectData floatieData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public ActorBurningEffectData actorBurningData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public VFXEffectData vfxData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public InstantModEffectData instantModData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public PoorlyMaintainedEffectData poorlyMaintainedEffectData;

        [SerializableMember(SerializationTarget.SaveGame)]
        public ActiveAbilityEffectData activeAbilityEffectData;

        /// <summary>A deep copy, made by saving and loading.</summary>
        public EffectData CreateCopy()
        {
            // The buffer is exactly Size() bytes, so Size must count every item Save writes; an
            // undercount leaves Save without room for its last items.
            SerializationStream stream = new SerializationStream(new byte[this.Size()]);
            this.Save(stream);
            // Rewinds to the start so Load reads the bytes just written; without it Load would
            // begin where Save stopped.
            stream.offset = 0;
            EffectData copy = new EffectData();
            copy.Load(stream);
            return copy;
        }

        public static EffectData CreateCopy(EffectData source)
        {
            // Calls the instance method directly, so a null source throws NullReferenceException.
            return source.CreateCopy();
        }

        private static int PartSize(ISaveable part)
        {
            // Every part costs one bool for its presence flag, plus its own size only when
            // present, mirroring SavePart.
            return ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + (part != null ? part.Size() : 0);
        }

        public int Size()
        {
            // Enum fields are counted by the length of their names because Save writes them with
            // PutString; only the total matters here, not the order.
            return PartSize(durationData) + PartSize(targetingData)
                + ZENVORIA.Util.Serialization.StorageSpaceString(effectType.ToString())
                + PartSize(Description)
                + ZENVORIA.Util.Serialization.StorageSpaceString(nature.ToString())
                + PartSize(statisticData) + PartSize(tagData) + PartSize(floatieData) + PartSize(actorBurningData)
                + PartSize(vfxData) + PartSize(instantModData) + PartSize(poorlyMaintainedEffectData) + PartSize(activeAbilityEffectData);
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>Each part is written after a flag saying whether it is present.</summary>
        private static void SavePart(SerializationStream stream, ISaveable part)
        {
            stream.PutBool(part != null);
            if (part != null)
            {
                part.Save(stream);
            }
        }

        private static T LoadPart<T>(SerializationStream stream) where T : class, ISaveable, new()
        {
            // A false flag yields null even for durationData, targetingData and Description, which
            // a new EffectData otherwise starts with non-null.
            if (!stream.GetBool())
            {
                return null;
            }
            T part = new T();
            part.Load(stream);
            return part;
        }

        public void Save(SerializationStream stream)
        {
            // This sequence is the format: Load reads the same sequence, and reordering one side
            // alone would make every later read pick up the wrong bytes.
            SavePart(stream, durationData);
            SavePart(stream, targetingData);
            stream.PutString(effectType.ToString());
            SavePart(stream, Description);
            stream.PutString(nature.ToString());
            SavePart(stream, statisticData);
            SavePart(stream, tagData);
            SavePart(stream, floatieData);
            SavePart(stream, actorBurningData);
            SavePart(stream, vfxData);
            SavePart(stream, instantModData);
            SavePart(stream, poorlyMaintainedEffectData);
            SavePart(stream, activeAbilityEffectData);
        }

        public void Load(SerializationStream stream)
        {
            durationData = LoadPart<EffectDurationData>(stream);
            targetingData = LoadPart<EffectTargetingData>(stream);
            // Enum.Parse throws ArgumentException when the saved name is not a member, so renaming
            // an EffectType or EffectNature member breaks loading data saved under the old name.
            effectType = (EffectType)Enum.Parse(typeof(EffectType), stream.GetString());
            Description = LoadPart<BaseDescriptionDef>(stream);
            nature = (EffectNature)Enum.Parse(typeof(EffectNature), stream.GetString());
            statisticData = LoadPart<StatisticEffectData>(stream);
            tagData = LoadPart<TagEffectData>(stream);
            floatieData = LoadPart<FloatieEffectData>(stream);
            actorBurningData = LoadPart<ActorBurningEffectData>(stream);
            vfxData = LoadPart<VFXEffectData>(stream);
            instantModData = LoadPart<InstantModEffectData>(stream);
            poorlyMaintainedEffectData = LoadPart<PoorlyMaintainedEffectData>(stream);
            activeAbilityEffectData = LoadPart<ActiveAbilityEffectData>(stream);
        }

        /// <summary>
        /// Nothing to finish after loading; every field is set inside Load.
        /// </summary>
        public void LoadComplete()
        {
        }
    }
}
