/*
 * Holds the per-tick damage and heat of a burning effect and writes them to a save stream as two
 * ints.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>Damage and heat a burning effect deals each tick.</summary>
    [SerializableContract("ActorBurningEffectData")]
    public class ActorBurningEffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public int damagePerTick;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int heatPerTick;

        public int Size()
        {
            // Two ints, matching exactly what Save writes.
            return 2 * ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // Load reads back in this same order, damage then heat; changing the order on only one
            // side swaps the two values on reload.
            stream.PutInt(damagePerTick);
            stream.PutInt(heatPerTick);
        }

        public void Load(SerializationStream stream)
        {
            damagePerTick = stream.GetInt();
            heatPerTick = stream.GetInt();
        }

        public void LoadComplete()
        {
        }
    }
}
