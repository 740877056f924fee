/*
 * Stores an effect's duration, its stacking limits and the events that count its duration down,
 * and writes them to a save stream as fixed-size ints and bools.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// How long an effect lasts and how it stacks. A duration of -1 lasts until removed; a stack
    /// limit of -1 (or 0) puts no limit.
    /// </summary>
    [SerializableContract("EffectDurationData")]
    public class EffectDurationData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public int duration = -1;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ticksOnActivations;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool useActivationsOfTarget;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ticksOnEndOfRound;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool ticksOnMovements;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int stackLimit = -1;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool clearedWhenAttacked;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int uniqueEffectIdStackLimit = -1;

        /// <summary>
        /// Keeps the field defaults, so duration and both stack limits start at -1; LoadPart in
        /// EffectData builds through this constructor before calling Load.
        /// </summary>
        public EffectDurationData()
        {
        }

        /// <summary>
        /// The three ints come first here, unlike in Save; all eight values are stored as given,
        /// with no range checks.
        /// </summary>
        public EffectDurationData(int duration, int stackLimit, int uniqueEffectIdStackLimit, bool ticksOnActivations, bool useActivationsOfTarget, bool ticksOnEndOfRound, bool ticksOnMovements, bool clearedWhenAttacked)
        {
            this.duration = duration;
            this.stackLimit = stackLimit;
            this.uniqueEffectIdStackLimit = uniqueEffectIdStackLimit;
            this.ticksOnActivations = ticksOnActivations;
            this.useActivationsOfTarget = useActivationsOfTarget;
            this.ticksOnEndOfRound = ticksOnEndOfRound;
            this.ticksOnMovements = ticksOnMovements;
            this.clearedWhenAttacked = clearedWhenAttacked;
        }

        public int Size()
        {
            // Three ints (duration, stackLimit, uniqueEffectIdStackLimit) and five bools; the size
            // does not depend on the values, so every instance takes the same space.
            return 3 * ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + 5 * ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // Ints and bools interleave in this order, which Load repeats exactly; the stream
            // holds no field names, so any change here must be made in Load and Size too.
            stream.PutInt(duration);
            stream.PutBool(ticksOnActivations);
            stream.PutBool(useActivationsOfTarget);
            stream.PutBool(ticksOnEndOfRound);
            stream.PutBool(ticksOnMovements);
            stream.PutInt(stackLimit);
            stream.PutBool(clearedWhenAttacked);
            stream.PutInt(uniqueEffectIdStackLimit);
        }

        public void Load(SerializationStream stream)
        {
            duration = stream.GetInt();
            ticksOnActivations = stream.GetBool();
            useActivationsOfTarget = stream.GetBool();
            ticksOnEndOfRound = stream.GetBool();
            ticksOnMovements = stream.GetBool();
            stackLimit = stream.GetInt();
            clearedWhenAttacked = stream.GetBool();
            uniqueEffectIdStackLimit = stream.GetInt();
        }

        public void LoadComplete()
        {
        }
    }
}
